/*
 * Checks FileHelper's loading and saving of .sieve files, SieveCollection's DataTable round trip
 * and ColorHelper.FromHex. Each test writes its own uniquely named temporary file. Sample builds
 * the same four-line collection for the loading, saving and table tests.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

using MIBERIO.Sieve.Data.Helpers;
using MIBERIO.Sieve.Data.Models;
using Xunit;

namespace Tests
{
    public class SieveTests
    {
        /// <summary>
        /// With no lines this still creates an empty file, which the saving tests use as an
        /// existing target.
        /// </summary>
        static string SieveFile(params string[] lines)
        {
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".sieve");
            File.WriteAllLines(path, lines);
            return path;
        }

        /// <summary>
        /// Fields are quoted and separated by semicolons. The third line has a non-numeric diameter
        /// and is expected to be dropped, and the [basecolor] line is expected under key -1.
        /// </summary>
        static SieveCollection Sample() => FileHelper.LoadOldSieveFile(SieveFile(
            "\"1.2349\";\"1.2346\";\"+1.2\";\"-16776961\";\"10.555\"",
            "\"2\";\"0.03\";\"+2\";\"-256\"",
            "\"not a number\";\"1\";\"x\";\"-1\";\"1\"",
            "\"[basecolor]\";\"-3308225\";\"\";\"\""));

        static void AssertSameRows(SieveCollection expected, SieveCollection actual)
        {
            // Key lists are compared first, so the loop below can index actual by every expected
            // key without a missing key.
            Assert.Equal(expected.Keys.OrderBy(k => k), actual.Keys.OrderBy(k => k));
            foreach (var key in expected.Keys)
            {
                var (e, a) = (expected[key], actual[key]);
                Assert.Equal((e.Diameter, e.Carats, e.Description, e.HexColor, e.Price), (a.Diameter, a.Carats, a.Description, a.HexColor, a.Price));
            }
        }

        [Fact]
        public void LoadingRoundsEachLineAndKeepsTheBaseColorUnderMinusOne()
        {
            var sieve = Sample();
            Assert.Equal(new[] { -1M, 1.23M, 2M }, sieve.Keys.OrderBy(k => k));
            var row = sieve[1.23M];
            // Traced: diameter 1.2349 becomes 1.23 at two decimals, carats 1.2346 becomes 1.235 at
            // three, and price 10.555 becomes 10.56. A line without a fifth field gives price 0.
            Assert.Equal((1.23M, 1.235M, "+1.2", "0000FF", 10.56M), (row.Diameter, row.Carats, row.Description, row.HexColor, row.Price));
            Assert.Equal(("FFFF00", 0M), (sieve[2M].HexColor, sieve[2M].Price));
            Assert.Equal(("CD853F", 0M), (sieve[-1M].HexColor, sieve[-1M].Carats));
        }

        [Theory]
        [InlineData(".sieve", false)]
        [InlineData(".txt", true)]
        public void LoadingAMissingOrForeignFileShowsTheMessageAndGivesNothing(string extension, bool exists)
        {
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + extension);
            if (exists) File.WriteAllText(path, "\"1\";\"0.01\";\"+1\";\"-1\";\"1\"");
            string caption = null;
            // A WinForms timer ticks only while messages are pumped, so it fires inside the dialog
            // the loader is expected to show. Each tick keeps the caption of every open form and
            // closes it, letting LoadOldSieveFile return instead of blocking the test.
            var timer = new System.Windows.Forms.Timer { Interval = 300 };
            timer.Tick += (s, e) =>
            {
                foreach (var form in Application.OpenForms.Cast<Form>().ToList())
                {
                    caption = form.Text;
                    form.Close();
                }
            };
            timer.Start();
            var sieve = FileHelper.LoadOldSieveFile(path);
            timer.Stop();
            Assert.Empty(sieve);
            Assert.Equal("Error loading file", caption);
        }

        [Fact]
        public void SavingToAStreamOrAFileReadsBackTheSameRows()
        {
            var culture = Thread.CurrentThread.CurrentCulture;
            // Under de-DE the decimal separator is a comma, so the round trip shows whether saving
            // and loading depend on the current culture. The finally block restores the culture
            // for the tests that follow.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                var sieve = Sample();
                var color = ColorHelper.FromHex(sieve[-1M].HexColor);
                var stream = new MemoryStream();
                FileHelper.SaveSieveFile(stream, sieve, color);
                var path = SieveFile();
                // The stream overload's bytes are loaded back through a file, since loading takes
                // a path.
                File.WriteAllBytes(path, stream.ToArray());
                AssertSameRows(sieve, FileHelper.LoadOldSieveFile(path));
                // Saving by path overwrites the empty file SieveFile already created.
                FileHelper.SaveSieveFile(path, sieve, color);
                AssertSameRows(sieve, FileHelper.LoadOldSieveFile(path));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void SavingRefusesNothingToSaveOrNowhereToSaveIt()
        {
            var sieve = Sample();
            // The stream overload throws ArgumentNullException itself, while the path overload
            // wraps the cause in a plain Exception. An empty collection or a blank path gives
            // ArgumentNullException inside, and a path to no existing file gives
            // ArgumentException.
            Assert.Throws<ArgumentNullException>(() => FileHelper.SaveSieveFile(new MemoryStream(), new SieveCollection(), Color.Red));
            Assert.Throws<ArgumentNullException>(() => FileHelper.SaveSieveFile((Stream)null, sieve, Color.Red));
            Assert.IsType<ArgumentNullException>(Assert.Throws<Exception>(() => FileHelper.SaveSieveFile(SieveFile(), new SieveCollection(), Color.Red)).InnerException);
            Assert.IsType<ArgumentNullException>(Assert.Throws<Exception>(() => FileHelper.SaveSieveFile(" ", sieve, Color.Red)).InnerException);
            Assert.IsType<ArgumentException>(Assert.Throws<Exception>(() => FileHelper.SaveSieveFile(SieveFile() + ".new", sieve, Color.Red)).InnerException);
        }

        [Fact]
        public void DataTableReadsBackTheSameRows()
        {
            var sieve = Sample();
            AssertSameRows(sieve, SieveCollection.LoadFromDataTable(sieve.GetDataTable()));
            Assert.Throws<ArgumentNullException>(() => SieveCollection.LoadFromDataTable(null));
        }

        [Theory]
        [InlineData("#0000FF", 255, 0, 0, 255)]
        [InlineData("#0000FF80", 128, 0, 0, 255)]
        [InlineData("", 0, 255, 255, 255)]
        [InlineData("#00F", 0, 255, 255, 255)]
        [InlineData("#GG0000", 0, 255, 255, 255)]
        public void HexGivesItsColorAndBadTextTransparent(string hex, int a, int r, int g, int b)
        {
            // ToArgb compares only the packed value, since Color equality also weighs whether a
            // color is named.
            Assert.Equal(Color.FromArgb(a, r, g, b).ToArgb(), ColorHelper.FromHex(hex).ToArgb());
        }
    }
}
