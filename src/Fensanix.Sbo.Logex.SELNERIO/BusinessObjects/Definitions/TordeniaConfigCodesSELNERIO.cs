/*
 * Gives the configuration codes, each with a Dutch description, for the SELNERIO gross, net and
 * landed-cost purchase price lists. Each nested class pairs a NAME code with its DESCRIPTION.
 */
namespace Fensanix.Sbo.Logex.SELNERIO.BusinessObjects.Definitions
{
	public static class TordeniaConfigCodesSELNERIO
	{
    #region Constants, Enums & Structs

    public static class GrossPurchasePriceList
    {
      public const string NAME = "SELNERIO_GPPL";
      public const string DESCRIPTION = "Bruto aankoop prijslijst";
    }

    public static class NetPurchasePriceList
    {
      public const string NAME = "SELNERIO_NPPL";
      public const string DESCRIPTION = "Netto aankoop prijslijst";
    }

    public static class LandedCostPurchasePriceList
    {
      public const string NAME = "SELNERIO_LPPL";
      public const string DESCRIPTION = "Landed costs aankoop prijslijst";
    }
    #endregion
	}
}
