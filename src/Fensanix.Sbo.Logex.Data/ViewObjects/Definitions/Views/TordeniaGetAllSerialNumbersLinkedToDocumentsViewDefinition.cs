
/*
 * Column names for the view of serial numbers linked to documents. Three groups of fields stand
 * next to each other: the Base* columns, the batch and best-before fields, and the serial number
 * columns. Several nested classes have names that differ from their values, so callers should read
 * NAME rather than relying on the class name. As with every definition here, the values are const
 * and are compiled into the code that uses them.
 */
namespace Fensanix.Sbo.Logex.Data.ViewObjects.Definitions.Views
{
  public static class TordeniaGetAllSerialNumbersLinkedToDocumentsViewDefinition
  {
    
    public static class Columns
    {
      /// <summary>
      /// BaseDocNum, BaseEntry, BaseLine and BaseType are four separate columns, and each value
      /// matches its class name.
      /// </summary>
      public static class BaseDocNum
      {
        public const string NAME = "BaseDocNum";
      }
      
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

      /// <summary>
      /// The numbered classes map to different strings: BatchNumber1 gives "BatchNumber" and
      /// BatchNumber2 gives "InternalBatchNumber". The inventory detail traceability definition
      /// uses the same pair.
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
      
      public static class CodeBars
      {
        public const string NAME = "CodeBars";
      }
      
      public static class Information1
      {
        public const string NAME = "Information1";
      }

      public static class Information2
      {
        public const string NAME = "Information2";
      }
      
      public static class InternalKey
      {
        public const string NAME = "InternalKey";
      }
      
      public static class ItemCode
      {
        public const string NAME = "ItemCode";
      }

      public static class ItemDescription
      {
        public const string NAME = "ItemDescription";
      }
      
      public static class LineNum
      {
        public const string NAME = "LineNum";
      }
      
      /// <summary>
      /// OriginalSerialNumber, SAPSerialNumber, SerialKey and SerialNumber are four distinct
      /// columns. Choosing the wrong constant still compiles, because every one of them is a
      /// string.
      /// </summary>
      public static class OriginalSerialNumber
      {
        public const string NAME = "OriginalSerialNumber";
      }
      
      public static class Quantity
      {
        public const string NAME = "Quantity";
      }
      
      public static class SAPSerialNumber
      {
        public const string NAME = "SAPSerialNumber";
      }

      public static class SerialKey
      {
        public const string NAME = "SerialKey";
      }

      public static class SerialNumber
      {
        public const string NAME = "SerialNumber";
      }
    }
  }
}
