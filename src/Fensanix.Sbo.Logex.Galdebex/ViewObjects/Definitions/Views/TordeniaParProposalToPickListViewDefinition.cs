namespace Fensanix.Sbo.Logex.Galdebex.ViewObjects.Definitions.Views
{
    /// <summary>
    /// Name constants for the TORDENIA_PAR_PROPOSALS_TO_PICK_LIST view; NAME must match the view created
    /// by AddUpdateScript.
    /// </summary>
    public static class TordeniaParProposalToPickListViewDefinition
    {
        public const string NAME = "TORDENIA_PAR_PROPOSALS_TO_PICK_LIST";

        public static class Columns
        {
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
