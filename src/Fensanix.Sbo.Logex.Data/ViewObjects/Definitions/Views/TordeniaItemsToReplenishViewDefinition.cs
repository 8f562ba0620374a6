
/*
 * Names the items-to-replenish view and its columns. The columns hold an estimated monthly sales
 * quantity, a maximum quantity on pick locations, an open pick list quantity, a quantity on order,
 * a quantity on pick location and a warehouse code.
 */
namespace Fensanix.Sbo.Logex.Data.ViewObjects.Definitions.Views
{
  public static class TordeniaItemsToReplenishViewDefinition
  {
    /// <summary>
    /// This is the view's own name, used by callers that need the view rather than one of its
    /// columns.
    /// </summary>
    public const string NAME =
      "TORDENIA_ITEMS_TO_REPLENISH";
    
    public static class Columns
    {
      public static class EstimatedSalesQuantityByMonth
      {
        public const string NAME = "EstimatedSalesQuantityByMonth";
      }

      public static class ItemCode
      {
        public const string NAME = "ItemCode";
      }
      
      public static class MaximumQuantityOnPickLocations
      {
        public const string NAME = "MaximumQuantityOnPickLocations";
      }
      
      public static class OpenQuantityOnPickList
      {
        public const string NAME = "OpenQuantityOnPickList";
      }
      
      /// <summary>
      /// TordeniaWhsCode is the same string as the column of that name in the open routes
      /// definition.
      /// </summary>
      public static class TordeniaWhsCode
      {
        public const string NAME = "TordeniaWhsCode";
      }
      
      public static class QuantityOnOrder
      {
        public const string NAME = "QuantityOnOrder";
      }
      
      public static class QuantityOnPickLocation
      {
        public const string NAME = "QuantityOnPickLocation";
      }
    }
  }
}
