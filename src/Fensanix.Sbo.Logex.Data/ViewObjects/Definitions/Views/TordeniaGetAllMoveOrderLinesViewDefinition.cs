
/*
 * Maps each column of the move-order-lines view to a const string, read as Columns.X.NAME. Several
 * strings differ from their class names. BatchNumber1 holds "BatchNumber", and the destination and
 * source classes hold shortened Dest and Src forms; for example,
 * Columns.SourceStorageLocationCode.NAME is "SrcStorLocCode". Always take the column from the
 * constant, not from the class name.
 */
namespace Fensanix.Sbo.Logex.Data.ViewObjects.Definitions.Views
{
  /// <summary>
  /// Column names of the move-order-lines view. Unlike the move-lines view it has a single
  /// QualityStatusCode and a SrcMasterLogUnitIdentKey instead of MasterLUID.
  /// </summary>
  public static class TordeniaGetAllMoveOrderLinesViewDefinition
  {
    
    public static class Columns
    {
      /// <summary>
      /// The class is BatchNumber1 but the column is BatchNumber, and this view has no BatchNumber2
      /// class.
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
      /// The column is spelled Dscription, as in the move-lines view.
      /// </summary>
      public static class Description
      {
        public const string NAME = "Dscription";
      }
      
      /// <summary>
      /// DestLogUnitIdentKey and DestStorLocCode form the destination pair. The matching source
      /// pair, SrcLogUnitIdentKey and SrcStorLocCode, appears further down.
      /// </summary>
      public static class DestinationLogisticUnitIdentificationKey
      {
        public const string NAME = "DestLogUnitIdentKey";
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
      
      public static class OpenQty
      {
        public const string NAME = "OpenQty";
      }
      
      public static class QualityStatusCode
      {
        public const string NAME = "QualityStatusCode";
      }

      public static class Quantity
      {
        public const string NAME = "Quantity";
      }
      
      public static class SourceLogisticUnitIdentificationKey
      {
        public const string NAME = "SrcLogUnitIdentKey";
      }
      
      /// <summary>
      /// Column string is SrcMasterLogUnitIdentKey, shorter than the class name.
      /// </summary>
      public static class SourceMasterLogisticUnitIdentificationKey
      {
        public const string NAME = "SrcMasterLogUnitIdentKey";
      }

      public static class SourceStorageLocationCode
      {
        public const string NAME = "SrcStorLocCode";
      }
      
      /// <summary>
      /// Unlike the move-lines view, this view also exposes StockLevel and Uom.
      /// </summary>
      public static class StockLevel
      {
        public const string NAME = "StockLevel";
      }
      
      public static class Uom
      {
        public const string NAME = "Uom";
      }
    }
  }
}
