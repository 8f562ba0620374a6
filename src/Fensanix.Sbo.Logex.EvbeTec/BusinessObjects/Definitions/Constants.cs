
/*
 * Holds shared string constants: one extension code, and the three column names of a view that
 * pairs each sales order with its proposal and pick list document entries.
 */
namespace Fensanix.Sbo.Logex.EvbeTec.BusinessObjects.Definitions
{
    /// <summary>
    /// Must equal PickListRobot.IDs.ExtCode.
    /// </summary>
    public static class TordeniaExtensionCodesCFL
    {
        public const string PICKLIST_ROBOT = "CFL_PLRB";
    }
}

namespace Fensanix.Sbo.Logex.EvbeTec.ViewObjects.Definitions.Views
{
    /// <summary>
    /// Column names must match the aliases in GetAllOpenSalesOrdersThatNeedToBeClosed.
    /// </summary>
    public static class TordeniaCloseSalesOrderViewDefinitionCFL
    {
        /// <summary>
        /// Each column gets its own nested class holding a NAME constant, so code writes
        /// Columns.SalesOrderDocEntry.NAME instead of repeating the literal.
        /// </summary>
        public static class Columns
        {
            public static class SalesOrderDocEntry
            {
                public const string NAME = "SalesOrderDocEntry";
            }
            public static class ProposalDocEntry
            {
                public const string NAME = "ProposalDocEntry";
            }
            public static class PickListDocEntry
            {
                public const string NAME = "PickListDocEntry";
            }
        }
    }
}
