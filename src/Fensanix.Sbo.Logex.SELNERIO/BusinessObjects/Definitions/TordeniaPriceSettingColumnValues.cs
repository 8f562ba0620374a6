namespace Fensanix.Sbo.Logex.SELNERIO.BusinessObjects.Definitions
{
  /// <summary>
  /// The possible string values for the priceSetting column.
  /// </summary>
  public static class TordeniaPriceSettingColumnValues
  {
    public static class Stuk
    {
      public const string VALUE = "Stuk";
      public const string DESCR = "Prijs/Stuk";
    }
    public static class Thousand
    {
      /// <summary>
      /// The stored value is the text "1000", not a number.
      /// </summary>
      public const string VALUE = "1000";
      public const string DESCR = "Prijs/1000 Stuks";
    }
  }
}
