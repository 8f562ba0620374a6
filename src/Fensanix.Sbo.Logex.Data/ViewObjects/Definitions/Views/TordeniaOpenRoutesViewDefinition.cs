
/*
 * Column names for the open routes view: a description, a document entry, the number of logistic
 * units, a warehouse code and a route date.
 */
namespace Fensanix.Sbo.Logex.Data.ViewObjects.Definitions.Views
{
  public static class TordeniaOpenRoutesViewDefinition
  {
    public static class Columns
    {
      public static class Description
      {
        public const string NAME = "Description";
      }
      
      public static class DocEntry
      {
        public const string NAME = "DocEntry";
      }
      
      public static class NrOfLogUnits
      {
        public const string NAME = "NrOfLogUnits";
      }
      
      /// <summary>
      /// TordeniaWhsCode is the same string as in the items-to-replenish definition.
      /// </summary>
      public static class TordeniaWhsCode
      {
        public const string NAME = "TordeniaWhsCode";
      }
      
      public static class RouteDate
      {
        public const string NAME = "RouteDate";
      }
    }
  }
}
