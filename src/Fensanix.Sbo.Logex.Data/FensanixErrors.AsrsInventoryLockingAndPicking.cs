/*
 * Builds typed FensanixError values for automated storage setup, bin deletion, inventory locking
 * and pick list updates. Each method forwards a numeric code, a composite format template and its
 * arguments to the shared factory in Fensanix.Foundation and returns what it produces. The
 * arguments fill the numbered placeholders by position, so {0} takes the first argument after the
 * template. Each method in this file uses a distinct numeric code.
 */
using Fensanix.Foundation;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.BusinessObjects;

namespace Fensanix.Sbo.Logex.Data
{
    public static partial class FensanixErrors
    {
        /// <summary>
        /// Takes the storage item code, which fills {0} so the message names the item whose input
        /// location is invalid.
        /// </summary>
        public static FensanixError InputLocationMustBeDefined(ILog log, string oseStorageItemCode)
        {
            // The global:: prefix is needed because this class has the same name as the one in
            // Fensanix.Foundation. Without it, FensanixErrors.CreateError would resolve to this
            // partial class instead of the shared factory.
            return global::Fensanix.Foundation.FensanixErrors.CreateError(log, 3000464, "Valid input location must be defined for the storage item with code '{0}'.", oseStorageItemCode);
        }

        /// <summary>
        /// Internal, so only code in this assembly can raise it; it reports one error covering both
        /// the missing input location and the missing output location.
        /// </summary>
        internal static FensanixError ASRSLocationsNotCorrectlySet(ILog log, string asrsCode)
        {
            return global::Fensanix.Foundation.FensanixErrors.CreateError(log, 3000144, "The automated storage with code '{0}' cannot be active because the in- or output location is not set.", asrsCode);
        }

        /// <summary>
        /// One error covers two cases, empty folders and folders used more than once, so callers
        /// cannot tell from the code which case failed.
        /// </summary>
        internal static FensanixError FoldersAreNotCorrectlySet(ILog log, string asrsCode)
        {
            return global::Fensanix.Foundation.FensanixErrors.CreateError(log, 3000463, "The automated storage with code '{0}' cannot be active because the folders are empty or used more than once.", asrsCode);
        }

        /// <summary>
        /// Argument order matters: binCode fills {0} and asrs fills {1}, so deleting bin B1 used by
        /// storage S1 reads "bin with code 'B1' ... with code 'S1'".
        /// </summary>
        internal static FensanixError BinIsUsedInASRS(ILog log, string binCode, string asrs)
        {
            return global::Fensanix.Foundation.FensanixErrors.CreateError(log, 3000465, "You can not delete bin with code '{0}' because it is used by an Automated Storage System with code '{1}'.", binCode, asrs);
        }

        /// <summary>
        /// The template puts {1} before {0}, so binCode appears first in the text although it is
        /// the second argument; with oseBinCode O1 and binCode L1 the message reads "location with
        /// code 'L1' ... ose bin with code 'O1'".
        /// </summary>
        internal static FensanixError LocationIsAlreadyAdded(ILog log, string oseBinCode, string binCode)
        {
            return global::Fensanix.Foundation.FensanixErrors.CreateError(log, 3000466, "The location with code '{1}' is added more than once on the ose bin with code '{0}'.", oseBinCode, binCode);
        }

        /// <summary>
        /// Takes no arguments, so the message carries no quantity and the caller must show the
        /// figures elsewhere if needed.
        /// </summary>
        public static FensanixError InventoryLocking_NotEnoughFreeStock(ILog log)
        {
            return global::Fensanix.Foundation.FensanixErrors.CreateError(log, 3000501, "There is not enough free stock. Please enter a new quantity.");
        }

        /// <summary>
        /// Has no placeholders; only the log and the code are passed with the fixed text.
        /// </summary>
        public static FensanixError InventoryLocking_MultipleSalesDocumentsFilledIn(ILog log)
        {
            return global::Fensanix.Foundation.FensanixErrors.CreateError(log, 3000502, "Multiple sales documents filled in, please only fill in 1.");
        }

        /// <summary>
        /// Error 3000503 for the sales order case; the sales invoice case below uses 3000504, so
        /// the two stay apart in logs.
        /// </summary>
        public static FensanixError InventoryLocking_NoOpenSalesOrderLineNotFound(ILog log)
        {
            return global::Fensanix.Foundation.FensanixErrors.CreateError(log, 3000503, "No open sales order line found");
        }

        public static FensanixError InventoryLocking_NoOpenSalesInvoiceLineNotFound(ILog log)
        {
            return global::Fensanix.Foundation.FensanixErrors.CreateError(log, 3000504, "No open sales invoice line found");
        }

        public static FensanixError InventoryLocking_NoCardCode(ILog log)
        {
            return global::Fensanix.Foundation.FensanixErrors.CreateError(log, 3000505, "Please enter a customer.");
        }

        /// <summary>
        /// qty is the quantity still open to lock and fills {0}, and qtyToLock is the request and
        /// fills {1}; with qty 5 and qtyToLock 8 the text reads "'5' ... is lower than the quantity
        /// '8'".
        /// </summary>
        public static FensanixError InventoryLocking_QuantityToLockTooLarge(ILog log, double qty, double qtyToLock)
        {
            return global::Fensanix.Foundation.FensanixErrors.CreateError(log, 3000506, "The quantity '{0}' available to lock on the sales order is lower than the quantity '{1}' you are trying to lock. Please enter a lower quantity.", qty, qtyToLock);
        }

        /// <summary>
        /// Reports a concurrent change to the pick list and names it by DocEntry in {0}.
        /// </summary>
        public static FensanixError AnotherUserChangedThePickList(ILog log, int plDocEntry)
        {
            return global::Fensanix.Foundation.FensanixErrors.CreateError(log, 3000511, "Cannot update the pick list with docentry '{0}' because the pick list has recently changed.", plDocEntry);
        }

        /// <summary>
        /// Covers both a line that is not open and one that is not ready under the same code.
        /// </summary>
        public static FensanixError NoOpenPickListLineFoundToUpdate(ILog log, int plDocEntry)
        {
            return global::Fensanix.Foundation.FensanixErrors.CreateError(log, 3000512, "Cannot update the pick list with docentry '{0}' because the status of the specified line is not open or not ready.", plDocEntry);
        }

        public static FensanixError CannotUpdateMultiplePickListLines(ILog log, int plDocEntry)
        {
            return global::Fensanix.Foundation.FensanixErrors.CreateError(log, 3000517, "Cannot update the pick list,  because multiple lines were identified.", plDocEntry);
        }

        /// <summary>
        /// Used when the picked quantity and the count of serial numbers differ; both DocEntry and
        /// LineNum go into the text.
        /// </summary>
        public static FensanixError PickingQuantityDiscrepancy(ILog log, int plDocEntry, int plLineNum)
        {
            return global::Fensanix.Foundation.FensanixErrors.CreateError(log, 3000513, "Cannot pick the pick list line (DocEntry '{0}', LineNum: {1}) because the specified quantity and the number of serial numbers differ.", plDocEntry, plLineNum);
        }

        /// <summary>
        /// The status value is passed as the third argument and fills {2}, after DocEntry and
        /// LineNum.
        /// </summary>
        public static FensanixError CannotPickBecauseOfLineStatus(ILog log, int plDocEntry, int plLineNum, TordeniaPickListStatus lineStatus)
        {
            return global::Fensanix.Foundation.FensanixErrors.CreateError(log, 3000514, "Cannot update the pick list line (DocEntry '{0}', LineNum: {1}) because of the status {2}.", plDocEntry, plLineNum, lineStatus);
        }

        /// <summary>
        /// Names the line by DocEntry {0} and LineNum {1} so the message points to the exact line
        /// that would be overpicked.
        /// </summary>
        public static FensanixError CannotOverpickPickListLine(ILog log, int plDocEntry, int plLineNum)
        {
            return global::Fensanix.Foundation.FensanixErrors.CreateError(log, 3000515, "Cannot overpick the pick list line (DocEntry '{0}', LineNum: {1}).", plDocEntry, plLineNum);
        }

        /// <summary>
        /// Raised for a skip on a line that is already picked; the two numbers fill {0} and {1}.
        /// </summary>
        public static FensanixError CannotSkipPickListLineWhichIsAlreadyPicked(ILog log, int plDocEntry, int plLineNum)
        {
            return global::Fensanix.Foundation.FensanixErrors.CreateError(log, 3000516, "Cannot skip the pick list line (DocEntry '{0}', LineNum: {1}), because it is picked.", plDocEntry, plLineNum);
        }

        /// <summary>
        /// Does not include the rejected quantity itself, only the line's DocEntry and LineNum.
        /// </summary>
        public static FensanixError NoValidQuantityForPicking(ILog log, int plDocEntry, int plLineNum)
        {
            return global::Fensanix.Foundation.FensanixErrors.CreateError(log, 3000518, "Cannot pick the pick list line (DocEntry '{0}', LineNum: {1}), because the given quantity is invalid.", plDocEntry, plLineNum);
        }

        /// <summary>
        /// Separate from the free text case below: this one is for no reason code at all.
        /// </summary>
        public static FensanixError SkipPickingMissingReasonCode(ILog log, int plDocEntry, int plLineNum)
        {
            return global::Fensanix.Foundation.FensanixErrors.CreateError(log, 3000519, "Cannot skip the pick list line (DocEntry '{0}', LineNum: {1}), because no given reason code.", plDocEntry, plLineNum);
        }

        /// <summary>
        /// reasonCode fills {2}, so the message names the reason code that needs free text.
        /// </summary>
        public static FensanixError SkipPickingMissingReasonFreeText(ILog log, int plDocEntry, int plLineNum, string reasonCode)
        {
            return global::Fensanix.Foundation.FensanixErrors.CreateError(log, 3000520, "Cannot skip the pick list line (DocEntry '{0}', LineNum: {1}), because the given reason code '{2}' requires reason free text.", plDocEntry, plLineNum, reasonCode);
        }

        /// <summary>
        /// Reports missing picking information for one line, identified by DocEntry {0} and LineNum
        /// {1}.
        /// </summary>
        public static FensanixError NoPickingInformationFound(ILog log, int plDocEntry, int plLineNum)
        {
            return global::Fensanix.Foundation.FensanixErrors.CreateError(log, 3000521, "Picking information not found for the pick list line (DocEntry '{0}', LineNum: {1}).", plDocEntry, plLineNum);
        }
    }
}
