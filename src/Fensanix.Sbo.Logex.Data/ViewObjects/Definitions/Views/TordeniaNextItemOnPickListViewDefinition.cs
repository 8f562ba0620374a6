
/*
 * Maps each column of the next-item-on-pick-list view to a const string, read as Columns.X.NAME.
 * Every class name here equals its column string. For example, Columns.DestinationStorLocCode.NAME
 * is "DestinationStorLocCode", not the "DestStorLocCode" used in the move views. Referencing
 * assemblies embed these const values at compile time, so they must be rebuilt after a string
 * changes.
 */
namespace Fensanix.Sbo.Logex.Data.ViewObjects.Definitions.Views
{
  /// <summary>
  /// Column names of the next-item-on-pick-list view, giving the item, unit, location and
  /// quantities for the next pick.
  /// </summary>
  public static class TordeniaNextItemOnPickListViewDefinition
  {
    public static class Columns
    {
      public static class BatchNumber
      {
        public const string NAME = "BatchNumber";
      }
      
      public static class BestBeforeDate
      {
        public const string NAME = "BestBeforeDate";
      }
      
      /// <summary>
      /// The business partner column here is CustomerCode, not CardCode as in the pick-list
      /// proposal and route-template views.
      /// </summary>
      public static class CustomerCode
      {
        public const string NAME = "CustomerCode";
      }

      /// <summary>
      /// CustomItemDescription and ItemDescription are separate columns, so the custom text is read
      /// independently of the item description.
      /// </summary>
      public static class CustomItemDescription
      {
        public const string NAME = "CustomItemDescription";
      }
      
      public static class DestinationStorLocCode
      {
        public const string NAME = "DestinationStorLocCode";
      }
      
      public static class DocEntry
      {
        public const string NAME = "DocEntry";
      }
      
      /// <summary>
      /// InventoryUom is spelled out in full here, while the inventory report view uses the short
      /// form InvntryUom.
      /// </summary>
      public static class InventoryUom
      {
        public const string NAME = "InventoryUom";
      }
      
      public static class IsLogisticCarrier
      {
        public const string NAME = "IsLogisticCarrier";
      }
      
      /// <summary>
      /// ItemBarcode is this view's barcode column; the view has no CodeBars or BarCode column.
      /// </summary>
      public static class ItemBarcode
      {
        public const string NAME = "ItemBarcode";
      }
      
      public static class ItemCode
      {
        public const string NAME = "ItemCode";
      }
      
      public static class ItemDescription
      {
        public const string NAME = "ItemDescription";
      }
      
      public static class ItemTransactionalInfoKey
      {
        public const string NAME = "ItemTransactionalInfoKey";
      }
      
      /// <summary>
      /// LogisticUnitIdentKey is this view's unit key string. Other views use LUID or
      /// LogUnitIdentKey, so these constants cannot be swapped across views.
      /// </summary>
      public static class LogisticUnitIdentKey
      {
        public const string NAME = "LogisticUnitIdentKey";
      }
      
      public static class MasterLUID
      {
        public const string NAME = "MasterLUID";
      }
      
      public static class MasterSSCC
      {
        public const string NAME = "MasterSSCC";
      }
      
      public static class MoveToWarehouse
      {
        public const string NAME = "MoveToWarehouse";
      }
      
      public static class PickListDueDate
      {
        public const string NAME = "PickListDueDate";
      }
      
      /// <summary>
      /// Pick-list lines are keyed here by PickListLineID, not by LineNum.
      /// </summary>
      public static class PickListLineID
      {
        public const string NAME = "PickListLineID";
      }
      
      /// <summary>
      /// PickListType has a separate PickListTypeDescription column, so the type and its text are
      /// read with different constants.
      /// </summary>
      public static class PickListType
      {
        public const string NAME = "PickListType";
      }
        
      public static class PickListTypeDescription
      {
        public const string NAME = "PickListTypeDescription";
      }
      
      public static class QualityStatusCode
      {
        public const string NAME = "QualityStatusCode";
      }
      
      public static class Quantity
      {
        public const string NAME = "Quantity";
      }
      
      public static class QuantityPerUom
      {
        public const string NAME = "QuantityPerUom";
      }
      
      /// <summary>
      /// Quantity is the amount to pick and QuantityPicked the amount done; both also have a Uom2
      /// variant.
      /// </summary>
      public static class QuantityPicked
      {
        public const string NAME = "QuantityPicked";
      }
      
      public static class QuantityPickedUom2
      {
        public const string NAME = "QuantityPickedUom2";
      }
      
      public static class QuantityUom2
      {
        public const string NAME = "QuantityUom2";
      }
      
      /// <summary>
      /// RouteKey, Sequence and ShipToAddress share their spelling with the route-template stop and
      /// pick-list proposal views.
      /// </summary>
      public static class RouteKey
      {
        public const string NAME = "RouteKey";
      }
      
      public static class SSCC
      {
        public const string NAME = "SSCC";
      }
      
      public static class Sequence
      {
        public const string NAME = "Sequence";
      }
      public static class ShipToAddress
      {
        public const string NAME = "ShipToAddress";
      }
      
      public static class StorLocCode
      {
        public const string NAME = "StorLocCode";
      }
      
      /// <summary>
      /// Uom goes with Quantity and QuantityPicked, and Uom2 goes with QuantityUom2 and
      /// QuantityPickedUom2.
      /// </summary>
      public static class Uom
      {
        public const string NAME = "Uom";
      }
      
      public static class Uom2
      {
        public const string NAME = "Uom2";
      }
    }
  }
}
