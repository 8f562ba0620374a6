
/*
 * Code and Name column constants for the view that returns route templates for a card code,
 * ship-to code and weekday.
 */
namespace Fensanix.Sbo.Logex.Data.ViewObjects.Definitions.Views
{
  public static class TordeniaGetRouteTemplatesForCardCodeShipToCodeAndWeekdayViewDefinition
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
    }
  }
}
