
/*
 * Names the view of logistic units to be unpicked through NAME and DESCR, and maps its columns to
 * const strings read as Columns.X.NAME. Apart from the move and pick-list key pairs, rows carry
 * base-document columns (BaseEntry, BaseLine and BaseType) and route columns (RouteEntry and
 * RouteKey). Referencing assemblies embed these const strings at compile time and must be rebuilt
 * after any value changes.
 */
namespace Fensanix.Sbo.Logex.Data.ViewObjects.Definitions.Views
{
  /// <summary>
  /// View name, description and columns for logistic units to be unpicked. Columns cover base
  /// document, move, pick list and route.
  /// </summary>
  public static class TordeniaLUIDToBeUnpickedViewDefinition
  {    
    /// <summary>
    /// This is the database object name of the view, kept separate from DESCR.
    /// </summary>
    public const string NAME = "TORDENIA_LUID_TO_BE_UNPICKED";

    /// <summary>
    /// DESCR is a separate descriptive string. NAME, not DESCR, holds the view's object name.
    /// </summary>
    public const string DESCR = "The Tordenia luid to be unpicked view";
    
    public static class Columns
    {
      /// <summary>
      /// BaseEntry and BaseLine come with a BaseType column, so the base entry can be read together
      /// with its type.
      /// </summary>
      public static class BaseEntry
      {
        public const string NAME = "BaseEntry";
      }

      public static class BaseLine
      {
        public const string NAME = "BaseLine";
      }

      public static class BaseType
      {
        public const string NAME = "BaseType";
      }

      public static class CardCode
      {
        public const string NAME = "CardCode";
      }

      public static class CardName
      {
        public const string NAME = "CardName";
      }

      /// <summary>
      /// Here the class name keeps the short spelling DestStorLocCode. In the move views the same
      /// string sits under DestinationStorageLocationCode.
      /// </summary>
      public static class DestStorLocCode
      {
        public const string NAME = "DestStorLocCode";
      }

      public static class DueDate
      {
        public const string NAME = "DueDate";
      }

      public static class ItemCode
      {
        public const string NAME = "ItemCode";
      }
      
      public static class ItemTransactionalInfoKey
      {
        public const string NAME = "ItemTransactionalInfoKey";
      }

      public static class LUID
      {
        public const string NAME = "LUID";
      }

      /// <summary>
      /// The class is MasterLuid but the column is MasterLUID.
      /// </summary>
      public static class MasterLuid
      {
        public const string NAME = "MasterLUID";
      }

      public static class MasterSSCC
      {
        public const string NAME = "MasterSSCC";
      }

      /// <summary>
      /// Move and pick-list rows are each identified by a DocEntry with a LineNum.
      /// </summary>
      public static class MoveDocEntry
      {
        public const string NAME = "MoveDocEntry";
      }

      public static class MoveLineNum
      {
        public const string NAME = "MoveLineNum";
      }

      /// <summary>
      /// MoveToWarehouse and TordeniaWhsCode are two separate warehouse columns; use the constant
      /// for the warehouse the query needs.
      /// </summary>
      public static class MoveToWarehouse
      {
        public const string NAME = "MoveToWarehouse";
      }

      public static class PickListDocEntry
      {
        public const string NAME = "PickListDocEntry";
      }

      public static class PickListLineNum
      {
        public const string NAME = "PickListLineNum";
      }

      public static class PickListStatus
      {
        public const string NAME = "PickListStatus";
      }

      /// <summary>
      /// PickListType, PickObjType and PickListStatus are three distinct columns.
      /// </summary>
      public static class PickListType
      {
        public const string NAME = "PickListType";
      }

      public static class PickObjType
      {
        public const string NAME = "PickObjType";
      }

      public static class TordeniaWhsCode
      {
        public const string NAME = "TordeniaWhsCode";
      }

      /// <summary>
      /// Priority, RouteKey and Sequence are separate columns on each unit to unpick.
      /// </summary>
      public static class Priority
      {
        public const string NAME = "Priority";
      }

      public static class QualityStatus
      {
        public const string NAME = "QualityStatus";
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
      /// Quantity pairs with Uom. QuantityUom2 has no Uom2 column in this view.
      /// </summary>
      public static class QuantityUom2
      {
        public const string NAME = "QuantityUom2";
      }

      public static class RouteEntry
      {
        public const string NAME = "RouteEntry";
      }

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

      public static class ShipToCode
      {
        public const string NAME = "ShipToCode";
      }

      /// <summary>
      /// StorLocCode and DestStorLocCode are distinct columns here, so neither can stand in for the
      /// other.
      /// </summary>
      public static class StorLocCode
      {
        public const string NAME = "StorLocCode";
      }

      public static class Uom
      {
        public const string NAME = "Uom";
      }
    }
  }
}
