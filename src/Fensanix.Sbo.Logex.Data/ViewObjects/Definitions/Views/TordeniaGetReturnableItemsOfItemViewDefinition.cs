
/*
 * Column names for the view of returnable items of an item. Several class names differ from the
 * column strings they expose: ItemCode maps to "Code", ParentItemCode to "Father", and the VAT
 * group classes map to short column names.
 */
namespace Fensanix.Sbo.Logex.Data.ViewObjects.Definitions.Views
{
  public static class TordeniaGetReturnableItemsOfItemViewDefinition
  {
    public static class Columns
    {
      public static class Currency
      {
        public const string NAME = "Currency";
      }

      public static class IsReturnableItem
      {
        /// <summary>
        /// Maps to the user-defined field U_TORDENIA_RETR.
        /// </summary>
        public const string NAME = "U_TORDENIA_RETR";
      }

      public static class ItemCode
      {
        /// <summary>
        /// The class is ItemCode but the value is "Code", unlike the ItemCode definitions
        /// elsewhere, which yield "ItemCode".
        /// </summary>
        public const string NAME = "Code";
      }

      public static class ParentItemCode
      {
        /// <summary>
        /// ParentItemCode reads the "Father" column.
        /// </summary>
        public const string NAME = "Father";
      }

      public static class Price
      {
        public const string NAME = "Price";
      }
      
      public static class Quantity
      {
        public const string NAME = "Quantity";
      }

      public static class TreeType
      {
        public const string NAME = "TreeType";
      }

      /// <summary>
      /// Each VAT group class exposes its column string exactly as written here, and callers must
      /// use NAME to obtain it.
      /// </summary>
      public static class VatGroupPurchase
      {
        public const string NAME = "VatGroupPu";
      }

      public static class VatGroupSales
      {
        public const string NAME = "VatGourpSa";
      }
    }
  }
}
