#region Using
using System;
using System.Drawing;
using System.Globalization;
#endregion
namespace MIBERIO.Sieve.Data.Helpers
{
  /// <summary>
  /// Color helper data class.
  /// Provides conversions from Hex colors to Argb
  /// colors.
  /// </summary>
  public static class ColorHelper
  {
    /// <summary>
    /// Converts a hex color to an ARGB color.
    /// </summary>
    /// <returns>The hex.</returns>
    /// <param name="color">Color.</param>
    public static Color FromHex(string color)
    {
      try
      {
        // Empty or null input maps to Transparent instead of throwing.
        if (string.IsNullOrEmpty(color)) return Color.Transparent;
        string hexColor = color.Replace("#", string.Empty);
        NumberStyles styles = NumberStyles.HexNumber;

        // Digits are read as RRGGBB with an optional trailing alpha pair, so "#0000FF80" gives
        // blue at alpha 128.
        int red = int.Parse(hexColor.Substring(0,2), styles);
        int green = int.Parse(hexColor.Substring(2, 2), styles);
        int blue = int.Parse(hexColor.Substring(4, 2), styles);
        int alpha = 255;
        if (hexColor.Length == 8) alpha = int.Parse(hexColor.Substring(6, 2), styles);

        return Color.FromArgb(alpha, red, green, blue);
      }
      catch
      {
        // Any malformed hex, such as fewer than six digits or non-hex characters, also yields
        // Transparent.
        return Color.Transparent;
      }
    }
  }
}
