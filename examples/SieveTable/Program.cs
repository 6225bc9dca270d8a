// Prints a .sieve file as a table headed in the user's language, and saves it to a second, existing file
// when one is named.
using System;
using System.Linq;

using Miberio.Sieve.Data;
using MIBERIO.Sieve.Data.Helpers;
using MIBERIO.Translations.Lib.Resources;

namespace SieveTable
{
    static class Program
    {
        static void Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.WriteLine("Usage: SieveTable.exe file.sieve [existing file to save to]");
                return;
            }
            var collection = FileHelper.LoadOldSieveFile(args[0]);
            Console.WriteLine("{0,-10}{1,-10}{2,-16}{3}", Translation.Diameter, Translation.Carats, Translation.Description, Translation.Color);
            foreach (var row in collection.Values.Where(r => r.Diameter >= 0).OrderBy(r => r.Diameter))
                Console.WriteLine("{0,-10}{1,-10}{2,-16}#{3}", row.Diameter, row.Carats, row.Description, row.HexColor);
            collection.TryGetValue(-1M, out SieveRow basecolor);
            Console.WriteLine(Translation.MaterialColor + ": #" + basecolor?.HexColor);
            if (args.Length > 1)
                FileHelper.SaveSieveFile(args[1], collection, ColorHelper.FromHex(basecolor?.HexColor));
        }
    }
}
