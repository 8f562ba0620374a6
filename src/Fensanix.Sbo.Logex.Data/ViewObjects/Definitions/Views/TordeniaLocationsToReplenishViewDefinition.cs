
/*
 * Names the locations-to-replenish view and its columns. The columns give an item and storage
 * location together with min and max item counts, quantities on the location, on replenishment
 * orders and on pick lists, and three replenish quantity columns.
 */
namespace Fensanix.Sbo.Logex.Data.ViewObjects.Definitions.Views
{
  public static class TordeniaLocationsToReplenishViewDefinition
  {
    
    /// <summary>
    /// This is the view's own name, kept apart from the Columns.X.NAME column constants.
    /// </summary>
    public const string NAME =
      "TORDENIA_LOCATIONS_TO_REPLENISH";
   
    public static class Columns
    {
      public static class ItemCode
      {
        public const string NAME = "ItemCode";
      }

      public static class MaxNumberOfItems
      {
        public const string NAME = "MaxNumberOfItems";
      }

      public static class MinNumberOfItems
      {
        public const string NAME = "MinNumberOfItems";
      }

      public static class PickListQuantity
      {
        public const string NAME = "PickListQuantity";
      }

      public static class QtyOnRepOrder
      {
        public const string NAME = "QtyOnRepOrder";
      }

      public static class QtyOnStorLoc
      {
        public const string NAME = "QtyOnStorLoc";
      }
      
      /// <summary>
      /// QtyToReplenish, QtyToReplenishPickList and ReplenishQty are three separate columns;
      /// picking the wrong one still compiles, because each is a string.
      /// </summary>
      public static class QtyToReplenish
      {
        public const string NAME = "QtyToReplenish";
      }
      
      public static class QtyToReplenishPickList
      {
        public const string NAME = "QtyToReplenishPickList";
      }

      public static class ReplenishQty
      {
        public const string NAME = "ReplenishQty";
      }

      public static class StorLocCode
      {
        public const string NAME = "StorLocCode";
      }
    }
  }
}
