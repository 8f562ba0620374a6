/*
 * Constants for the SYROTO proposals-to-pick-list view: the view name and its CardCode, DocEntry
 * and TordeniaWhsCode column names, spelled the same as in the open sales orders view definition.
 */
namespace Fensanix.Sbo.Logex.SYROTO.ViewObjects.Definitions.Views
{
    internal class TordeniaProposalToPickListSYROTOViewDefinition
    {
        public const string NAME = "TORDENIA_SYROTO_PROPOSALS_TO_PICK_LIST";

        public class Columns
        {
            public static class CardCode
            {
                public const string NAME = "CardCode";
            }

            public static class DocEntry
            {
                public const string NAME = "DocEntry";
            }

            public static class TordeniaWhsCode
            {
                public const string NAME = "TordeniaWhsCode";
            }
        }
    }
}
