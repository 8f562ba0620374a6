
/*
 * Column names for the inventory detail traceability view, which is the widest definition in this
 * folder. It covers batch numbers, card and document fields, creation date and time, logistic unit
 * keys, quantities with units, quality status, storage location, transaction type and user.
 * Several class names differ from their values, so callers should always go through NAME.
 */
namespace Fensanix.Sbo.Logex.Data.ViewObjects.Definitions.Views
{
  public static class TordeniaInventoryDetailTraceabilityViewDefinition
  {    
    public static class Columns
    {      
      public static class BaseType
      {
        public const string NAME = "BaseType";
      }
      
      /// <summary>
      /// BatchNumber1 yields "BatchNumber" and BatchNumber2 yields "InternalBatchNumber", the same
      /// pair as the serial numbers definition.
      /// </summary>
      public static class BatchNumber1
      {
        public const string NAME = "BatchNumber";
      }
      
      public static class BatchNumber2
      {
        public const string NAME = "InternalBatchNumber";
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
      
      public static class CreateDate
      {
        public const string NAME = "CreateDate";
      }
      
      public static class CreateTime
      {
        public const string NAME = "CreateTime";
      }
      
      public static class DocEntry
      {
        public const string NAME = "DocEntry";
      }
      
      public static class DocNum
      {
        public const string NAME = "DocNum";
      }
      
      public static class LogUnitIdentKey
      {
        public const string NAME = "LogUnitIdentKey";
      }
      
      /// <summary>
      /// The long class name maps to the short value "MasterLUID", which is the value the move
      /// lines definition exposes under the class MasterLUID.
      /// </summary>
      public static class MasterLogisticUnitIdentificationKey
      {
        public const string NAME = "MasterLUID";
      }
      
      public static class MasterSSCC
      {
        public const string NAME = "MasterSSCC";
      }
      
      public static class QualityStatusCode
      {
        public const string NAME = "QualityStatusCode";
      }
      
      public static class Quantity
      {
        public const string NAME = "Quantity";
      }
      
      /// <summary>
      /// Quantity, QuantityPerUom and QuantityUom2 are three separate columns, paired with the Uom
      /// and Uom2 unit columns.
      /// </summary>
      public static class QuantityPerUom
      {
        public const string NAME = "QuantityPerUom";
      }
      
      public static class QuantityUom2
      {
        public const string NAME = "QuantityUom2";
      }

      public static class ReasonName
      {
        public const string NAME = "ReasonName";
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
      /// TransType and TransTypeName are two columns, and each value matches its class name.
      /// </summary>
      public static class TransType
      {
        public const string NAME = "TransType";
      }

      public static class TransTypeName
      {
        public const string NAME = "TransTypeName";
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
      /// The value is the upper-case "USER_CODE", not "UserCode".
      /// </summary>
      public static class UserCode
      {
        public const string NAME = "USER_CODE";
      }
    }
  }
}
