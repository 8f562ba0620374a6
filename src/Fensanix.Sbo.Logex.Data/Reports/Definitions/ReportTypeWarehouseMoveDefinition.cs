/*
 * Holds parameter names for warehouse move reports: a move document entry and a stock transfer
 * document entry, each with NAME and NAME_HANA forms.
 */
namespace Fensanix.Sbo.Logex.Data.Reports.Definitions
{
    public static class ReportTypeWarehouseMoveDefinition
    {
        public static class Parameters
        {
            public static class MoveDocentry
            {
                public const string NAME = "@moveDocEntry";
                public const string NAME_HANA = "P_MOVEDOCENTRY";
            }

            /// <summary>
            /// This is a separate parameter from MoveDocentry, with its own pair of names.
            /// </summary>
            public static class StockTransferDocEntry
            {
                public const string NAME = "@stockTransferDocEntry";
                public const string NAME_HANA = "P_STOCKTRANSFERDOCENTRY";
            }
        }
    }
}
