
/*
 * Names the inventory report view through the outer NAME and maps its columns to const strings,
 * read as Columns.X.NAME. A query can therefore combine TordeniaInventoryReportViewDefinition.NAME
 * with the column constants. The outer NAME and each inner NAME are separate constants, and the
 * nesting keeps Columns.Quantity.NAME apart from the view name. Because the values are const, they
 * are compiled into referencing assemblies, so callers must be rebuilt after a change.
 */
namespace Fensanix.Sbo.Logex.Data.ViewObjects.Definitions.Views
{
  /// <summary>
  /// View name and columns for the inventory report view. Here BatchNumber1 and BatchNumber2 are
  /// the real column names, unlike the traceability views.
  /// </summary>
  public static class TordeniaInventoryReportViewDefinition
  {
    /// <summary>
    /// This is the database object name of the view, not derived from the class name, so it must
    /// match the view exactly.
    /// </summary>
    public const string NAME =
      "TORDENIA_INVENTORY_REPORT";
    
    public static class Columns
    {      
      /// <summary>
      /// BarCode and CodeBars are both columns of this view, so the two spellings are not aliases
      /// of one another.
      /// </summary>
      public static class BarCode
      {
        public const string NAME = "BarCode";
      }
      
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
      
      public static class CardCode
      {
        public const string NAME = "CardCode";
      }
      
      public static class CardName
      {
        public const string NAME = "CardName";
      }
      
      public static class CodeBars
      {
        public const string NAME = "CodeBars";
      }
      
      /// <summary>
      /// DocDate, DocEntry and DocNum are separate document columns. DocEntry and DocNum are
      /// different strings and cannot be swapped in a filter.
      /// </summary>
      public static class DocDate
      {
        public const string NAME = "DocDate";
      }
      
      public static class DocEntry
      {
        public const string NAME = "DocEntry";
      }
      
      public static class DocNum
      {
        public const string NAME = "DocNum";
      }
      
      public static class InternalKey
      {
        public const string NAME = "InternalKey";
      }
      
      /// <summary>
      /// Column string is the short ERP name InvntryUom.
      /// </summary>
      public static class InventoryUom
      {
        public const string NAME = "InvntryUom";
      }
      
      public static class IsFullPallet
      {
        public const string NAME = "IsFullPallet";
      }
      
      public static class ItemCode
      {
        public const string NAME = "ItemCode";
      }
      
      /// <summary>
      /// Column string is the short ERP name ItmsGrpCod.
      /// </summary>
      public static class ItemGroupCode
      {
        public const string NAME = "ItmsGrpCod";
      }
      
      public static class ItemName
      {
        public const string NAME = "ItemName";
      }

      public static class ItemTransactionalInfoKey
      {
        public const string NAME = "ItemTransactionalInfoKey";
      }

      /// <summary>
      /// LUID with SSCC, and MasterLUID with MasterSSCC, come as separate column pairs. The unit's
      /// own keys and the master keys are therefore read independently.
      /// </summary>
      public static class LUID
      {
        public const string NAME = "LUID";
      }
      
      public static class MasterLUID
      {
        public const string NAME = "MasterLUID";
      }
      
      public static class MasterSSCC
      {
        public const string NAME = "MasterSSCC";
      }
      
      /// <summary>
      /// TordeniaWarehouse and Warehouse are separate columns for the add-on's warehouse and the
      /// ERP warehouse.
      /// </summary>
      public static class TordeniaWarehouse
      {
        public const string NAME = "TordeniaWarehouse";
      }
      
      public static class QualityStatus
      {
        public const string NAME = "QualityStatus";
      }

      public static class Quantity
      {
        public const string NAME = "Quantity";
      }
      
      /// <summary>
      /// QuantityUom2 pairs with Uom2 below. Quantity has no Uom column in this view, only
      /// InvntryUom.
      /// </summary>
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
      
      public static class StorLocName
      {
        public const string NAME = "StorLocName";
      }
      
      /// <summary>
      /// SupplierLogisticUnitID is a column of its own, distinct from LUID and MasterLUID.
      /// </summary>
      public static class SupplierLogisticUnitID
      {
        public const string NAME = "SupplierLogisticUnitID";
      }
      
      public static class Uom2
      {
        public const string NAME = "Uom2";
      }
      
      public static class Warehouse
      {
        public const string NAME = "Warehouse";
      }
    }
  }
}
