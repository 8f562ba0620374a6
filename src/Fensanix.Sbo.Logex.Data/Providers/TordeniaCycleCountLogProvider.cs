/*
 * Exposes cycle count log operations for storage locations and hands each one to an implementation
 * that is chosen once per provider instance. That choice reads a parameter value looked up by two
 * codes: the exact text "True" selects CycleCountLogImpl, and any other result selects
 * CycleCountLogImplEmpty. Every instance method opens a new transaction scope, enlists Connection
 * in the ambient transaction, calls the cached implementation and completes the scope before
 * returning. Methods that take a collection of locations skip all database work when it is null or
 * empty. UpdateBO derives the header status from the line statuses before handing the document to
 * the base provider.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Providers.CycleCountLog;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    public class TordeniaCycleCountLogProvider : TordeniaDocumentProvider<TordeniaCycleCountLog, TordeniaCycleCountLogLine>
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Filled on the first read of CycleCountImpl and never cleared, so a parameter change made
        /// after that read is not picked up by this instance.
        /// </summary>
        private ICycleCountLogImpl m_cycleCountImpl;

        public TordeniaCycleCountLogProvider() { }
        /// <summary>
        /// Use this constructor or assign Connection before calling any method, because every
        /// method enlists Connection in its transaction.
        /// </summary>
        public TordeniaCycleCountLogProvider(TordeniaDbConnection conn)
        {
            Connection = conn;
        }

        #region Properties

        private ICycleCountLogImpl CycleCountImpl
        {
            get
            {
                if (m_cycleCountImpl != null) { return m_cycleCountImpl; }
                // The parameter lookup runs only on this first access, usually inside the caller's
                // own transaction scope. Both implementations receive the same connection and this
                // provider.
                return m_cycleCountImpl =
                    IsStockCountRegistrationEnabled() ?
                    CycleCountLogImpl.GetInstance(Connection, this) :
                    CycleCountLogImplEmpty.GetInstance(Connection, this);
            }
        }
        #endregion

        #region General
        private bool IsStockCountRegistrationEnabled()
        {
            // Reads the parameter inside its own scope so that the lookup is enlisted on
            // Connection like the other calls.
            using (var transaction = TordeniaDbConnection.GetNewTransactionScope())
            {
                Connection.EnlistTransaction(System.Transactions.Transaction.Current);

                TordeniaParameterValueProvider tordeniaParameterValueProvider = new TordeniaParameterValueProvider(Connection);

                var parameterValue =
                    tordeniaParameterValueProvider.GetParameterValueByFilteringOnCodes(
                        "DECCC.CC-SCR",
                        "DEFAULT"
                        );

                // A missing parameter or a null value gives null here, which compares unequal and
                // yields false. The comparison is ordinal and case-sensitive, so "true" or "TRUE"
                // also yields false.
                bool res = parameterValue?.ParameterValue == "True";

                // Without Complete, disposing the scope rolls the transaction back, so every
                // method completes the scope before returning.
                transaction.Complete();
                return res;
            }
        }

        #endregion

        #region CycleCounting

        public bool GetJobNameFieldVisibility()
        {
            using (var transaction = TordeniaDbConnection.GetNewTransactionScope())
            {
                Connection.EnlistTransaction(System.Transactions.Transaction.Current);
                bool res = CycleCountImpl.GetJobNameFieldVisibility();
                transaction.Complete();
                return res;
            }
        }

        /// <summary>
        /// The optional jobName is passed unchanged to the selected implementation, which decides
        /// how it combines with userName.
        /// </summary>
        public string GetJobName(string userName, string jobName = null)
        {
            using (var transaction = TordeniaDbConnection.GetNewTransactionScope())
            {
                Connection.EnlistTransaction(System.Transactions.Transaction.Current);
                string res= CycleCountImpl.GetJobName(userName, jobName);
                transaction.Complete();
                return res;
            }
        }

        /// <summary>
        /// Static and independent of the parameter: it always calls CycleCountLogImpl, even on an
        /// instance that uses the empty implementation.
        /// </summary>
        public static string GenerateJobName(string userName, string jobName = null)
        {
            return CycleCountLogImpl.GenerateJobName(userName, jobName);
        }

        public void AddLogForLocationsIfNeeded(
            System.Collections.Generic.ICollection<string> locations, bool withTask, string jobName = null)
        {
            // A null or empty collection returns at once, without opening a transaction or
            // resolving the implementation.
            if (locations != null && locations.Count > 0)
            {
                using (var transaction = TordeniaDbConnection.GetNewTransactionScope())
                {
                    Connection.EnlistTransaction(System.Transactions.Transaction.Current);
                    CycleCountImpl.AddLogForLocationsIfNeeded(locations, withTask, jobName);
                    transaction.Complete();
                }
            }
        }

        /// <summary>
        /// Each SetLogsTo method follows the same pattern and differs only in the header status
        /// code it passes to UpdateLogsStatus.
        /// </summary>
        public bool SetLogsToPartiallyCounted(
            System.Collections.Generic.ICollection<string> locations)
        {

            if (locations != null && locations.Count > 0)
            {
                using (var transaction = TordeniaDbConnection.GetNewTransactionScope())
                {
                    Connection.EnlistTransaction(System.Transactions.Transaction.Current);
                    bool res = CycleCountImpl.UpdateLogsStatus(locations, TordeniaCycleCountLogStatusCodes.PartiallyCounted);
                    transaction.Complete();
                    return res;
                }
            }
            else
            {
                // An empty request counts as success, so callers get true when there was nothing
                // to update.
                return true;
            }

        }
        public bool SetLogsToCounted(
            System.Collections.Generic.ICollection<string> locations)
        {
            if (locations != null && locations.Count > 0)
            {
                using (var transaction = TordeniaDbConnection.GetNewTransactionScope())
                {
                    Connection.EnlistTransaction(System.Transactions.Transaction.Current);
                    bool res = CycleCountImpl.UpdateLogsStatus(locations, TordeniaCycleCountLogStatusCodes.Counted);
                    transaction.Complete();
                    return res;
                }
            }
            else
            {
                return true;
            }

        }
        public bool SetLogsToPartiallyProcessed(
            System.Collections.Generic.ICollection<string> locations)
        {
            if (locations != null && locations.Count > 0)
            {
                using (var transaction = TordeniaDbConnection.GetNewTransactionScope())
                {
                    Connection.EnlistTransaction(System.Transactions.Transaction.Current);
                    bool res = CycleCountImpl.UpdateLogsStatus(locations, TordeniaCycleCountLogStatusCodes.PartiallyProcessed);
                    transaction.Complete();
                    return res;
                }
            }
            else
            {
                return true;
            }
        }
        /// <summary>
        /// Updates the header status to Removed. UpdateBO never derives this status, so it is only
        /// set through this call.
        /// </summary>
        public bool SetLogsToRemoved(
            System.Collections.Generic.ICollection<string> locations)
        {
            if (locations != null && locations.Count > 0)
            {
                using (var transaction = TordeniaDbConnection.GetNewTransactionScope())
                {
                    Connection.EnlistTransaction(System.Transactions.Transaction.Current);
                    bool res = CycleCountImpl.UpdateLogsStatus(locations, TordeniaCycleCountLogStatusCodes.Removed);
                    transaction.Complete();
                    return res;
                }
            }
            else
            {
                return true;
            }
        }
        public bool SetLogsToClosed(
            System.Collections.Generic.ICollection<string> locations)
        {
            if (locations != null && locations.Count > 0)
            {
                using (var transaction = TordeniaDbConnection.GetNewTransactionScope())
                {
                    Connection.EnlistTransaction(System.Transactions.Transaction.Current);
                    bool res = CycleCountImpl.UpdateLogsStatus(locations, TordeniaCycleCountLogStatusCodes.Closed);
                    transaction.Complete();
                    return res;
                }
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// This method has no guard on its inputs: location, the item list and deviceID go to the
        /// implementation as given, and the return value is the implementation's result.
        /// </summary>
        public bool AddLogLinesIfNeeded(
            string location,
            System.Collections.Generic.ICollection<CycleCountInventoryItemInfo>
                cycleCountInventoryItemInfos,
            int cycleCountKey,
            string deviceID
            )
        {
            using (var transaction = TordeniaDbConnection.GetNewTransactionScope())
            {
                Connection.EnlistTransaction(System.Transactions.Transaction.Current);
                bool res = CycleCountImpl.AddLogLinesIfNeeded(location, cycleCountInventoryItemInfos, cycleCountKey, deviceID);
                transaction.Complete();
                return res;
            }
        }

        public bool UpdateLogCycleCountKey(
            string location,
            int cycleCountKey
            )
        {
            using (var transaction = TordeniaDbConnection.GetNewTransactionScope())
            {
                Connection.EnlistTransaction(System.Transactions.Transaction.Current);
                // Reuses AddLogLinesIfNeeded with null item infos and a null device ID, so only
                // the location and the new cycle count key are supplied.
                bool res = CycleCountImpl.AddLogLinesIfNeeded(location, null, cycleCountKey, null);
                transaction.Complete();
                return res;
            }
        }

        public bool UpdateLogsAfterProcessingCycleCount(
            System.Collections.Generic.ICollection<CycleCountInventoryItemInfo> cycleCountInventoryItemInfos
            )
        {
            using (var transaction = TordeniaDbConnection.GetNewTransactionScope())
            {
                Connection.EnlistTransaction(System.Transactions.Transaction.Current);
                bool res = CycleCountImpl.UpdateLogsAfterProcessingCycleCount(cycleCountInventoryItemInfos);
                transaction.Complete();
                return res;
            }
        }
        /// <summary>
        /// Passes addLines and the status filter through unchanged. The implementation decides
        /// whether lines are loaded and how a null status collection is treated.
        /// </summary>
        public System.Collections.Generic.List<TordeniaCycleCountLog> GetLogsForLocations(System.Collections.Generic.ICollection<string> locations, bool addLines, System.Collections.Generic.ICollection<TordeniaCycleCountLogStatusCodes> statuses)
        {
            if (locations != null && locations.Count > 0)
            {
                using (var transaction = TordeniaDbConnection.GetNewTransactionScope())
                {
                    Connection.EnlistTransaction(System.Transactions.Transaction.Current);
                    var res = CycleCountImpl.GetLogsForLocations(locations, addLines, statuses);
                    transaction.Complete();
                    return res;
                }
            }
            else
            {
                // An empty list rather than null is returned, so callers can enumerate the result
                // without a null check.
                return new List<TordeniaCycleCountLog>();
            }
        }

        /// <summary>
        /// Unlike the collection-based methods, this has no empty check: the location goes to the
        /// implementation as given, inside a transaction.
        /// </summary>
        public bool DiscardLogForLocation(string location)
        {
            using (var transaction = TordeniaDbConnection.GetNewTransactionScope())
            {
                Connection.EnlistTransaction(System.Transactions.Transaction.Current);
                bool res = CycleCountImpl.DiscardLogForLocation(location);
                transaction.Complete();
                return res;
            }
        }

        /// <summary>
        /// fullPalletCount is nullable and is passed through unchanged, so null reaches the
        /// implementation as null.
        /// </summary>
        public bool SetFullPalletCountForLogBeforeExecutingCount(string location, int? fullPalletCount)
        {
            using (var transaction = TordeniaDbConnection.GetNewTransactionScope())
            {
                Connection.EnlistTransaction(System.Transactions.Transaction.Current);
                bool res = CycleCountImpl.SetFullPalletCountForLogBeforeExecutingCount(location, fullPalletCount);
                transaction.Complete();
                return res;
            }
        }

        #endregion

        #region Provider methods

        /// <summary>
        /// Sets the header status from the line statuses, then persists through the base provider
        /// with the same arguments. A null or empty Lines collection leaves Status unchanged. The
        /// checks run in order and the first match wins. If no rule matches, for example a mix of
        /// Counted and Discarded or any line with another status, Status keeps its current value.
        /// </summary>
        public override void UpdateBO(TordeniaCycleCountLog bo, bool onlyUpdateHeader, bool baseDocumentIsClosing)
        {
            if (bo.Lines?.Count > 0)
            {
                // All lines Counted gives Counted, and all lines Closed gives Closed.
                if (bo.Lines.All(x => x.Status == TordeniaCycleCountLogLineStatusCodes.Counted))
                {
                    bo.Status = TordeniaCycleCountLogStatusCodes.Counted;
                }
                else if (bo.Lines.All(x => x.Status == TordeniaCycleCountLogLineStatusCodes.Closed))
                {
                    bo.Status = TordeniaCycleCountLogStatusCodes.Closed;
                }
                else if (bo.Lines.All(x => x.Status == TordeniaCycleCountLogLineStatusCodes.Discarded))
                {
                    bo.Status = TordeniaCycleCountLogStatusCodes.Discarded;
                }
                else if (bo.Lines.All(x => x.Status == TordeniaCycleCountLogLineStatusCodes.Discarded || x.Status == TordeniaCycleCountLogLineStatusCodes.Closed))
                {
                    bo.Status = TordeniaCycleCountLogStatusCodes.Closed;
                }
                else if (bo.Lines.All(x => x.Status == TordeniaCycleCountLogLineStatusCodes.Counted || x.Status == TordeniaCycleCountLogLineStatusCodes.Closed))
                {
                    bo.Status = TordeniaCycleCountLogStatusCodes.PartiallyProcessed;
                }
            }

            // The base call runs whether or not a status was derived, so the header is always
            // saved with whatever Status it ends up holding.
            base.UpdateBO(bo, onlyUpdateHeader, baseDocumentIsClosing);
        }

        #endregion
    }
}
