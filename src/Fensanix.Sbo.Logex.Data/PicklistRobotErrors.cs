/*
 * Builds error objects for failures in picklist processing by passing the caller's log, a fixed
 * numeric code and a fixed message to FensanixErrors.CreateError. The methods share no state and
 * depend on no call order.
 */
using Fensanix.Foundation;
using Fensanix.Foundation.Diagnostics;

namespace Fensanix.Sbo.Garratec.Data
{
    /// <summary>
    /// Factory for the picklist process errors; each call builds a new error through
    /// FensanixErrors.CreateError with the given log and a fixed code from 9000111 to 9000117, so
    /// codes stay unique within this class.
    /// </summary>
    public static class PicklistRobotErrors
    {
        /// <summary>
        /// The command, query and transaction cases get separate codes (9000111, 9000112, 9000113),
        /// so a caller can tell from the code alone which kind of SQL call lacked a method name.
        /// </summary>
        public static FensanixError MissingMethodNameForSQLCommand(ILog log) => 
            FensanixErrors.CreateError(log, 9000111, "There was no method name specified for processing a SQL command!");

        public static FensanixError MissingMethodNameForSQLQuery(ILog log) =>
            FensanixErrors.CreateError(log, 9000112, "There was no method name specified for processing a SQL query!");

        public static FensanixError MissingMethodNameForSQLTransaction(ILog log) =>
            FensanixErrors.CreateError(log, 9000113, "There was no method name specified for processing a SQL transaction!");

        /// <summary>
        /// Codes 9000114, 9000115 and 9000117 all report absent in-transaction data; only the
        /// picklist data set being processed differs.
        /// </summary>
        public static FensanixError MissingInTransactDataForDynamicPicklistLocation(ILog log) =>
            FensanixErrors.CreateError(log, 9000114, "There were no in-transaction data supplied when processing the list of dynamic picklist locations!");

        public static FensanixError MissingInTransactDataForOpenUnpickedPickListLines(ILog log) =>
            FensanixErrors.CreateError(log, 9000115, "There were no in-transaction data supplied when processing the inventory what is needed for open unpicked picklist lines!");

        /// <summary>
        /// This is the only error here about a null value rather than missing data or a missing
        /// method name.
        /// </summary>
        public static FensanixError SourceStoreLocationCodeIsNUll(ILog log) =>
            FensanixErrors.CreateError(log, 9000116, "The source store location code cannot be NULL!");

        /// <summary>
        /// Its code follows the null-location error, so the codes run in declaration order, not
        /// grouped by kind.
        /// </summary>
        public static FensanixError MissingInTransactDataForStocksAvailForOpenUnpickedPickListLines(ILog log) =>
            FensanixErrors.CreateError(log, 9000117, "There were no in-transaction data supplied when processing all the available inventories what are needed for open unpicked picklist lines!");


    }
}
