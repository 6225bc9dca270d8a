#region Using
using System;
using System.IO;
using System.Globalization;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using Miberio.Sieve.Data;
using MIBERIO.Sieve.Data.Models;
#endregion
namespace MIBERIO.Sieve.Data.Helpers
{
  /// <summary>
  /// File helper data class.
  /// Implements functionality for loading and saving 
  /// sieve files.
  /// </summary>
  public static class FileHelper
  {
    /// <summary>
    /// Loads an old version of a sieve file.
    /// </summary>
    /// <returns>The old sieve file.</returns>
    /// <param name="filename">Filename.</param>
    public static SieveCollection LoadOldSieveFile(string filename)
    {
      // A missing file or wrong extension shows a message and returns this empty collection
      // instead of throwing.
      SieveCollection result = new SieveCollection();
      try
      {
        // The extension check is case-sensitive, so ".SIEVE" is rejected.
        if (File.Exists(filename) 
            && Path.GetExtension(filename) == ".sieve")
        {
          foreach (string sieveLine in File.ReadAllLines(filename))
          {
            // Lines that do not parse are skipped by Add; an empty or blank file gives an empty
            // collection.
            result.Add(sieveLine);
          }
        }
        else MessageBox.Show("The specified file is not valid", "Error loading file", MessageBoxButtons.OK);

        return result;
      }
      catch(Exception ex)
      {
        // Push the exception up the chain...
        throw new Exception("LoadOldSieveFile(): " + ex.Message, ex);
      }
    }

    /// <summary>
    /// Saves the sieve file.
    /// </summary>
    /// <param name="stream">Stream.</param>
    /// <param name="collection">Collection.</param>
    public static void SaveSieveFile(Stream stream, SieveCollection collection, Color matColor)
    {
      // Validate our data
      if (collection == null || collection.Count == 0) throw new ArgumentNullException(nameof(collection));
      // An empty collection is rejected with ArgumentNullException even though it is not null.
      if (stream == null) throw new ArgumentNullException(nameof(stream));

      // Save it
      using (StreamWriter writer = new StreamWriter(stream))
      {
        // Write each line of our sieve file
        foreach (var item in collection)
        {
          // Skip negative keys (the background color entry is internal)
          if (item.Key >= 0.0M)
          {
            StringBuilder builder = new StringBuilder();
            // Numbers are written with a dot, as loading parses them with US culture.
            builder.Append("\"" + item.Value.Diameter.ToString(CultureInfo.InvariantCulture) + "\";");
            builder.Append("\"" + item.Value.Carats.ToString(CultureInfo.InvariantCulture) + "\";");
            builder.Append("\"" + item.Value.Description + "\";");
            // Hex is turned back into a signed ARGB integer so Add can parse it with int.TryParse.
            string hexColor = ColorHelper.FromHex(item.Value.HexColor).ToArgb().ToString();
            builder.Append("\"" + hexColor + "\";");
            builder.Append("\"" + item.Value.Price.ToString(CultureInfo.InvariantCulture) + "\"");
            writer.WriteLine(builder.ToString());
          }
        }

        // Make our footer
        // Write the info for our background color
        StringBuilder footer = new StringBuilder();
        footer.Append("\"[basecolor]\";");
        // The footer puts the color in field 1, where Add looks for it on a "[basecolor]" line.
        footer.Append("\"" + matColor.ToArgb().ToString() + "\";");
        footer.Append("\"\";\"\"");
        writer.WriteLine(footer.ToString());
      }
    }

    /// <summary>
    /// Overwrites an existing file only; a path that does not exist is rejected rather than
    /// created.
    /// </summary>
    public static void SaveSieveFile(string filename, SieveCollection collection, Color matColor)
    {
      try
      {
        if (collection == null || collection.Count == 0) throw new ArgumentNullException(nameof(collection));
        if (string.IsNullOrWhiteSpace(filename)) throw new ArgumentNullException(nameof(filename));
        // All validation failures here are rewrapped by the catch below as a plain Exception.
        if (!File.Exists(filename)) throw new ArgumentException("SaveSieveFile(): file does not exist", filename);

        // Save it
        using (StreamWriter writer = new StreamWriter(filename))
        {
          // Write each line of our sieve file
          foreach (var item in collection)
          {
            // Skip negative keys (the background color entry is internal)
            if (item.Key >= 0.0M)
            {
              StringBuilder builder = new StringBuilder();
              builder.Append("\"" + item.Value.Diameter.ToString(CultureInfo.InvariantCulture) + "\";");
              builder.Append("\"" + item.Value.Carats.ToString(CultureInfo.InvariantCulture) + "\";");
              builder.Append("\"" + item.Value.Description + "\";");
              string hexColor = ColorHelper.FromHex(item.Value.HexColor).ToArgb().ToString();
              builder.Append("\"" + hexColor + "\";");
              builder.Append("\"" + item.Value.Price.ToString(CultureInfo.InvariantCulture) + "\"");
              writer.WriteLine(builder.ToString());
            }
          }

          // Write the info for our background color
          string bgColor = matColor.ToArgb().ToString();
          // Same footer layout as the stream overload, keeping both outputs readable by Add.
          writer.WriteLine("\"[basecolor]\";\"" + bgColor + "\";\"\";\"\"");
        }
      }
      catch(Exception ex)
      {
        // Push the exception up the chain...
        throw new Exception("SaveSieveFile(): " + ex.Message, ex);
      }
    }
  }
}
