
/*
 * Code and Name column constants for the quality statuses view, with the same values as the other
 * code-name lists here.
 */
namespace Fensanix.Sbo.Logex.Data.ViewObjects.Definitions.Views
{
  public static class TordeniaGetAllQualityStatusesViewDefinition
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
