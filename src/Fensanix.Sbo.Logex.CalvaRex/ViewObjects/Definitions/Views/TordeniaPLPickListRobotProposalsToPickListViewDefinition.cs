/*
 * Holds this view's single column name; ProposalDocEntry maps to the column DocEntry.
 */
namespace Fensanix.Sbo.Logex.CalvaRex.ViewObjects.Definitions.Views
{
    public static class TordeniaPLPickListRobotProposalsToPickListViewDefinition
    {
        public static class Columns
        {
            public static class ProposalDocEntry
            {
                public const string NAME = "DocEntry";
            }
        }
    }
}
