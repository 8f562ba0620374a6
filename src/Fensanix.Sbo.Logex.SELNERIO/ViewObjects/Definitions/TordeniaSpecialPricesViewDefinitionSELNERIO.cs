/*
 * Names the SELNERIO special prices view and its twelve columns as constants, so code can refer to
 * them by constant. Every column NAME equals its class name.
 */
namespace Fensanix.Sbo.Logex.SELNERIO.ViewObjects.Definitions
{
  public static class TordeniaSpecialPricesViewDefinitionSELNERIO
  {
    #region Constants, Enums & Structs

    public const string NAME = "TORDENIA_SELNERIO_SPECIAL_PRICES";
    public const string DESCR = "The special prices view for SELNERIO";

    public static class Columns
    {
      public static class CardCode
      {
        public const string NAME = "CardCode";
      }

      public static class Currency
      {
        public const string NAME = "Currency";
      }

      /// <summary>
      /// The Date_ and Header_ groups each have Discount, Price and PriceList columns, while the
      /// Quantity_ group has only Discount and Price.
      /// </summary>
      public static class Date_Discount
      {
        public const string NAME = "Date_Discount";
      }

      public static class Date_Price
      {
        public const string NAME = "Date_Price";
      }

      public static class Date_PriceList
      {
        public const string NAME = "Date_PriceList";
      }

      public static class Header_Discount
      {
        public const string NAME = "Header_Discount";
      }

      public static class Header_Price
      {
        public const string NAME = "Header_Price";
      }

      public static class Header_PriceList
      {
        public const string NAME = "Header_PriceList";
      }

      public static class ItemCode
      {
        public const string NAME = "ItemCode";
      }

      public static class Quantity
      {
        public const string NAME = "Quantity";
      }

      public static class Quantity_Discount
      {
        public const string NAME = "Quantity_Discount";
      }

      public static class Quantity_Price
      {
        public const string NAME = "Quantity_Price";
      }
    }

    #endregion
  }
}
