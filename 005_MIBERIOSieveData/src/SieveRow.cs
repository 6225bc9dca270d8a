namespace Miberio.Sieve.Data
{
  /// <summary>
  /// Plain data holder for one sieve table line; a row keyed by a negative diameter carries the
  /// background color rather than a stone.
  /// </summary>
  public class SieveRow
  {
    /// <summary>
    /// Gets or sets the display color as a hex string
    /// </summary>
    public string HexColor { get; set; }

    /// <summary>
    /// Gets or sets the diameter of the stone cell
    /// </summary>
    public decimal Diameter { get; set; }

    /// <summary>
    /// Gets or sets the weight of the stone cell
    /// </summary>
    public decimal Carats { get; set; }

    /// <summary>
    /// Gets or sets a sieve ID
    /// </summary>
    public string Description { get; set; }

    /// <summary>
    /// Gets or sets the price (per carat)
    /// </summary>
    public decimal Price { get; set; }

  }
}
