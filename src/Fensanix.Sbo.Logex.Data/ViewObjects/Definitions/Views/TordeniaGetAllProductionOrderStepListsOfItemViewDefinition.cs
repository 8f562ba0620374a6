
/*
 * Two column names, Description and InternalKey, for the view that lists production order step
 * lists of an item.
 */
namespace Fensanix.Sbo.Logex.Data.ViewObjects.Definitions.Views
{
  public static class TordeniaGetAllProductionOrderStepListsOfItemViewDefinition
  {
    public static class Columns
    {
      public static class Description
      {
        public const string NAME = "Description";
      }
      
      public static class InternalKey
      {
        public const string NAME = "InternalKey";
      }
    }
  }
}
