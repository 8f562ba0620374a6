namespace Fensanix.Sbo.Logex.SELNERIO.BusinessObjects
{
  /// <summary>
  /// Types of Tordenia price settings
  /// </summary>
  public enum TordeniaPriceSettingSELNERIO
  {
    /// <summary>
    /// Values start at 1; they correspond to the "Stuk" and "1000" column strings.
    /// </summary>
    Stuk = 1,
    Thousand = 2
  }
}
