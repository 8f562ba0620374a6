
/*
 * Column names for the traceability view: the batch number, best-before date, item code and item
 * name.
 */
namespace Fensanix.Sbo.Logex.Data.ViewObjects.Definitions.Views
{
  public static class TordeniaGetTraceabilityViewDefinition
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
      
      public static class ItemCode
      {
        public const string NAME = "ItemCode";
      }

      public static class ItemName
      {
        public const string NAME = "ItemName";
      }
    }
  }
}
