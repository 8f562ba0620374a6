
/*
 * Column names for the route templates view: the shared Code and Name strings plus a Weekday
 * column.
 */
namespace Fensanix.Sbo.Logex.Data.ViewObjects.Definitions.Views
{
  public static class TordeniaGetAllRouteTemplatesViewDefinition
  {

    public static class Columns
    {
      public static class Code
      {
        public const string NAME = "Code";
      }
      
      public static class Name
      {
        public const string NAME = "Name";
      }
      
      public static class Weekday
      {
        public const string NAME = "Weekday";
      }
    }
  }
}
