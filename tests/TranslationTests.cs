/*
 * Checks the resource class Translation through reflection: it counts the string properties,
 * requires each one to hold text, and shows that switching to Italian still returns the English
 * text.
 */
using System.Globalization;
using System.Linq;

using MIBERIO.Translations.Lib.Resources;
using Xunit;

namespace Tests
{
    public class TranslationTests
    {
        [Fact]
        public void EveryTextIsThereAndOtherLanguagesFallBackToIt()
        {
            var texts = typeof(Translation).GetProperties().Where(p => p.PropertyType == typeof(string)).ToList();
            Assert.Equal(39, texts.Count);
            Assert.All(texts, p => Assert.False(string.IsNullOrWhiteSpace((string)p.GetValue(null)), p.Name));
            Assert.Equal("Save as", Translation.Save_as);
            Translation.Culture = new CultureInfo("it-IT");
            try
            {
                Assert.Equal("Diameter", Translation.Diameter);
            }
            finally
            {
                // Culture is static, so it is reset even on failure to keep other tests on the
                // default language.
                Translation.Culture = null;
            }
        }
    }
}
