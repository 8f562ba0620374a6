
/*
 * Holds the column names of the move-lines view as nested static classes, each with one string
 * constant, so callers can write Columns.ItemCode.NAME instead of repeating a literal. The
 * constants are const fields, so their values are copied into each calling assembly at compile
 * time, and changing one means rebuilding those callers. Unlike a few other definitions here, no
 * constant for the view's own name is declared.
 */
namespace Fensanix.Sbo.Logex.Data.ViewObjects.Definitions.Views
{
  public static class TordeniaGetAllMoveLinesViewDefinition
  {

    public static class Columns
    {
      /// <summary>
      /// The class name carries a numeric suffix but the value does not: Columns.BatchNumber1.NAME
      /// yields "BatchNumber", the same string used by the other BatchNumber1 and BatchNumber
      /// definitions.
      /// </summary>
      public static class BatchNumber1
      {
        public const string NAME = "BatchNumber";
      }

      public static class BestBeforeDate
      {
        public const string NAME = "BestBeforeDate";
      }

      public static class CodeBars
      {
        public const string NAME = "CodeBars";
      }

      /// <summary>
      /// The value is "Dscription", not the class name, so code matching result columns must use
      /// NAME.
      /// </summary>
      public static class Description
      {
        public const string NAME = "Dscription";
      }

      public static class DestinationLogisticUnitIdentificationKey
      {
        public const string NAME = "DestLogUnitIdentKey";
      }

      public static class DestinationQualityStatusCode
      {
        public const string NAME = "DestQualityStatusCode";
      }

      public static class DestinationStorageLocationCode
      {
        public const string NAME = "DestStorLocCode";
      }

      public static class ItemCode
      {
        public const string NAME = "ItemCode";
      }
      
      public static class ItemTransactionalInfoKey
      {
        public const string NAME = "ItemTransactionalInfoKey";
      }

      public static class LineNum
      {
        public const string NAME = "LineNum";
      }

      /// <summary>
      /// The value is "MasterLUID", which is the same string that the inventory detail traceability
      /// definition exposes as MasterLogisticUnitIdentificationKey.
      /// </summary>
      public static class MasterLUID
      {
        public const string NAME = "MasterLUID";
      }

      public static class OpenQty
      {
        public const string NAME = "OpenQty";
      }

      public static class Quantity
      {
        public const string NAME = "Quantity";
      }

      public static class SourceLogisticUnitIdentificationKey
      {
        public const string NAME = "SrcLogUnitIdentKey";
      }

      public static class SourceQualityStatusCode
      {
        public const string NAME = "SrcQualityStatusCode";
      }

      public static class SourceStorageLocationCode
      {
        public const string NAME = "SrcStorLocCode";
      }
    }
  }
}
