
/*
 * Maps each column of the movements detail traceability view to a const string, read as
 * Columns.X.NAME. Several class names expand the stored spelling. For example,
 * Columns.SourceStorageLocationCode.NAME is "SrcStorLocCode" and
 * Columns.MasterLogisticUnitIdentificationKey.NAME is "MasterLUID". Code must use the constants
 * rather than the class names as columns.
 */
namespace Fensanix.Sbo.Logex.Data.ViewObjects.Definitions.Views
{
  /// <summary>
  /// Column names of the movements detail traceability view, holding source and destination for
  /// each move.
  /// </summary>
  public static class TordeniaMovementsDetailTraceabilityViewDefinition
  {
    
    public static class Columns
    {      
      public static class BatchNumber1
      {
        public const string NAME = "BatchNumber";
      }
      
      /// <summary>
      /// The class is BatchNumber2 but the column is InternalBatchNumber.
      /// </summary>
      public static class BatchNumber2
      {
        public const string NAME = "InternalBatchNumber";
      }
      
      public static class BestBeforeDate
      {
        public const string NAME = "BestBeforeDate";
      }
      
      /// <summary>
      /// CreateDate and CreateTime are separate columns rather than one timestamp.
      /// </summary>
      public static class CreateDate
      {
        public const string NAME = "CreateDate";
      }
      
      public static class CreateTime
      {
        public const string NAME = "CreateTime";
      }
      
      /// <summary>
      /// The destination key and location here have matching source columns further down. Keep the
      /// Dest and Src constants together when selecting one end of a move.
      /// </summary>
      public static class DestinationLogisticUnitIdentificationKey
      {
        public const string NAME = "DestLogUnitIdentKey";
      }
      
      public static class DestinationStorageLocationCode
      {
        public const string NAME = "DestStorLocCode";
      }
      
      public static class DocEntry
      {
        public const string NAME = "DocEntry";
      }
      
      /// <summary>
      /// DstSSCC and SrcSSCC hold SSCCs beside the shortened destination and source key columns.
      /// </summary>
      public static class DstSSCC
      {
        public const string NAME = "DstSSCC";
      }
      
      /// <summary>
      /// Information1 is the only information column in this view, whereas the serial-number view
      /// also has Information2.
      /// </summary>
      public static class Information1
      {
        public const string NAME = "Information1";
      }
      
      /// <summary>
      /// MasterLUID and MasterSSCC give the master unit's keys, alongside the source and
      /// destination keys.
      /// </summary>
      public static class MasterLogisticUnitIdentificationKey
      {
        public const string NAME = "MasterLUID";
      }
      
      public static class MasterSSCC
      {
        public const string NAME = "MasterSSCC";
      }
      
      /// <summary>
      /// ObjType is a separate column that is read alongside DocEntry.
      /// </summary>
      public static class ObjType
      {
        public const string NAME = "ObjType";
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
      /// QuantityUom2 pairs with Uom2, and Quantity pairs with Uom. QuantityPerUom is a third
      /// quantity column.
      /// </summary>
      public static class QuantityUom2
      {
        public const string NAME = "QuantityUom2";
      }
      
      public static class SourceLogisticUnitIdentificationKey
      {
        public const string NAME = "SrcLogUnitIdentKey";
      }
      
      public static class SourceStorageLocationCode
      {
        public const string NAME = "SrcStorLocCode";
      }
      
      public static class SrcSSCC
      {
        public const string NAME = "SrcSSCC";
      }
      
      public static class Uom
      {
        public const string NAME = "Uom";
      }
      
      public static class Uom2
      {
        public const string NAME = "Uom2";
      }
      
      /// <summary>
      /// The column is upper case with an underscore, USER_CODE.
      /// </summary>
      public static class UserCode
      {
        public const string NAME = "USER_CODE";
      }
    }
  }
}
