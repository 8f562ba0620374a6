
/*
 * Names the inventory view through the outer NAME and maps its columns to const strings, read as
 * Columns.X.NAME. Unlike the inventory report view, it carries InventoryKey, IsReadyForShipping,
 * LogisticCarrierCode, Uom and the decimal-place columns. It has no document or business partner
 * columns.
 */
namespace Fensanix.Sbo.Logex.Data.ViewObjects.Definitions.Views
{
  /// <summary>
  /// View name and columns for the inventory view used for stock lookups.
  /// </summary>
  public static class TordeniaInventoryViewDefinition
  {    
    /// <summary>
    /// This is the database object name of the view. It is independent of the class name, so
    /// renaming the class does not change which view is queried.
    /// </summary>
    public const string NAME =
      "TORDENIA_INVENTORY";
    
    public static class Columns
    {      
      public static class BarCode
      {
        public const string NAME = "BarCode";
      }
      
      /// <summary>
      /// The column strings keep the 1 and 2 suffixes, and this view has no InternalBatchNumber
      /// column.
      /// </summary>
      public static class BatchNumber1
      {
        public const string NAME = "BatchNumber1";
      }
      public static class BatchNumber2
      {
        public const string NAME = "BatchNumber2";
      }
      public static class BestBeforeDate
      {
        public const string NAME = "BestBeforeDate";
      }

      /// <summary>
      /// InventoryKey is a key column of this view with no counterpart in the inventory report
      /// view.
      /// </summary>
      public static class InventoryKey
      {
        public const string NAME = "InventoryKey";
      }

      public static class IsFullPallet
      {
        public const string NAME = "IsFullPallet";
      }

      public static class IsReadyForShipping
      {
        public const string NAME = "IsReadyForShipping";
      }

      public static class ItemCode
      {
        public const string NAME = "ItemCode";
      }

      public static class ItemName
      {
        public const string NAME = "ItemName";
      }

      /// <summary>
      /// Column is ItemTransactionalKey, without the Info part used in the other views.
      /// </summary>
      public static class ItemTransactionalKey
      {
        public const string NAME = "ItemTransactionalKey";
      }

      /// <summary>
      /// LUID and MasterLUID are separate columns. SSCC exists only for the unit itself; there is
      /// no MasterSSCC here.
      /// </summary>
      public static class LUID
      {
        public const string NAME = "LUID";
      }

      public static class LogisticCarrierCode
      {
        public const string NAME = "LogisticCarrierCode";
      }

      public static class MasterLUID
      {
        public const string NAME = "MasterLUID";
      }

      public static class QualityStatus
      {
        public const string NAME = "QualityStatus";
      }

      public static class Quantity
      {
        public const string NAME = "Quantity";
      }

      public static class QuantityUom2
      {
        public const string NAME = "QuantityUom2";
      }

      public static class SSCC
      {
        public const string NAME = "SSCC";
      }

      public static class StorLocCode
      {
        public const string NAME = "StorLocCode";
      }

      /// <summary>
      /// Uom pairs with Quantity, and Uom2 pairs with QuantityUom2.
      /// </summary>
      public static class Uom
      {
        public const string NAME = "Uom";
      }

      public static class Uom2
      {
        public const string NAME = "Uom2";
      }

      /// <summary>
      /// UomDecimals and Uom2Decimals give the decimal places for Quantity and QuantityUom2.
      /// </summary>
      public static class Uom2Decimals
      {
        public const string NAME = "Uom2Decimals";
      }

      public static class UomDecimals
      {
        public const string NAME = "UomDecimals";
      }

      public static class Warehouse
      {
        public const string NAME = "Warehouse";
      }
    }
  }
}
