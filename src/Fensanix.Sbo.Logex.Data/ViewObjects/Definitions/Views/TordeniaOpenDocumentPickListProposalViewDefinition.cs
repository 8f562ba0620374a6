
/*
 * Holds a single column name, HasPickList, for the open document pick list proposal view.
 */
namespace Fensanix.Sbo.Logex.Data.ViewObjects.Definitions.Views
{
  public static class TordeniaOpenDocumentPickListProposalViewDefinition
  {
    public static class Columns
    {
      public static class HasPickList
      {
        public const string NAME = "HasPickList";
      }
    }
  }
}
