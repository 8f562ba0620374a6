/*
 * Manages cycle count registrations stored under internal keys: removing them by location or by a
 * list of keys, checking whether a location has any, flagging open lines for recount and closing
 * lines. Removal by location runs two delete queries and discards the location's cycle count log
 * within one transaction scope. Removal by key runs one delete query and then removes each
 * registration's serial-number links through a shared link provider. RemoveLinkedSerialNumbers is
 * the common step, and flagging a line for recount also uses it, so a recounted line starts with
 * no linked serial numbers. Every helper provider created here reuses this provider's Connection.
 */
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.DataObjects;
using System.Collections.ObjectModel;
using System.Reflection;
using System.Transactions;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    public class TordeniaCycleCountRegistrationProvider : TordeniaDataInternalKeyProvider<TordeniaCycleCountRegistration>
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public TordeniaCycleCountRegistrationProvider()
            : base()
        {
        }

        public TordeniaCycleCountRegistrationProvider(TordeniaDbConnection conn)
            : base()
        {
            base.Connection = conn;
        }

        public void RemoveRegistrations(string locationCode)
        {
            using (TransactionScope tr = TordeniaDbConnection.GetNewTransactionScope())
            {
                // Serial-number rows are deleted before the registrations, and both queries are
                // built from the location code. The log discard joins the same scope.
                // tr.Complete() is reached only if all three steps succeed; otherwise the scope is
                // disposed without completing.
                string query = SboCommands.DeleteRegistrationsFromSerialNumbers(locationCode, base.Connection.DbCultureInfo);
                SboRecordsetHelper.RunQueryNoReturn(s_log, query, base.Connection);
                query = SboCommands.GetQueryDeleteRegistrations(locationCode, base.Connection.DbCultureInfo);
                SboRecordsetHelper.RunQueryNoReturn(s_log, query, base.Connection);
                TordeniaCycleCountLogProvider clProvider = new TordeniaCycleCountLogProvider(base.Connection);
                clProvider.DiscardLogForLocation(locationCode);
                tr.Complete();
            }
        }

        public void RemoveRegistrations(Collection<int> listOfRegistrationsToRemove)
        {
            // A null or empty list does nothing, so no transaction is opened and no query runs.
            if (listOfRegistrationsToRemove != null && listOfRegistrationsToRemove.Count > 0)
            {
                // One link provider is created here and shared by every per-key deletion in the
                // loop below.
                TordeniaSerialNumberLinkToDocumentProvider provider = new TordeniaSerialNumberLinkToDocumentProvider(base.Connection);
                using (TransactionScope tr = TordeniaDbConnection.GetNewTransactionScope())
                {
                    // The registrations are deleted in a single query first, and their links are
                    // then removed key by key inside the same scope.
                    string query = SboCommands.GetQueryDeleteRegistrations(listOfRegistrationsToRemove, base.Connection.DbTool);
                    SboRecordsetHelper.RunQueryNoReturn(s_log, query, base.Connection);
                    foreach (int registrationKey in listOfRegistrationsToRemove)
                    {
                        RemoveLinkedSerialNumbers(registrationKey, provider);
                    }
                    tr.Complete();
                }
            }
        }

        /// <summary>
        /// Loads every serial-number link that matches the registration key into a disposable
        /// collection and deletes the links one at a time through the given provider.
        /// </summary>
        private void RemoveLinkedSerialNumbers(int registrationKey, TordeniaSerialNumberLinkToDocumentProvider seldProv)
        {
            var whereClause = SboCommands.GetWhereClauseGetSerialNumberLinksForRegistrationKey(registrationKey, base.Connection.DbTool);
            using (var detailsSeld = new CollectionWithDispose<TordeniaSerialNumberLinkToDocument>())
            {
                seldProv.GetBOsByWhereClause(s_log, whereClause, null, -1, true, detailsSeld, false);

                foreach (var detailSeld in detailsSeld)
                {
                    seldProv.DeleteBO(detailSeld);
                }
            }
        }

        /// <summary>
        /// Returns true when the registrations query for the location yields at least one record.
        /// The recordset is disposed before the scope completes.
        /// </summary>
        public bool OpenRegistrations(string locationCode)
        {
            bool result;
            using (TransactionScope tr = TordeniaDbConnection.GetNewTransactionScope())
            {
                string query = SboCommands.GetQueryGetRegistrations(locationCode, base.Connection.DbCultureInfo);
                using (Foundation.Data.Sbo.BusinessObjects.ISboRecordset recordSet = SboRecordsetHelper.RunQuery(s_log, query, base.Connection))
                {
                    result = recordSet.RecordCount > 0;
                }
                tr.Complete();
            }
            return result;
        }

        /// <summary>
        /// Each entry's CycleCountRegistrationKey must have a value. Only registrations still in
        /// Open status are switched to RecountNeeded, saved and stripped of their serial-number
        /// links. Lines in any other status are left untouched.
        /// </summary>
        public void SetRecountForRegistrationLine(Collection<CycleCountInventoryItemInfo> registrationList)
        {
            TordeniaSerialNumberLinkToDocumentProvider seldProv = new TordeniaSerialNumberLinkToDocumentProvider(base.Connection);
            foreach (CycleCountInventoryItemInfo regInfo in registrationList)
            {
                TordeniaCycleCountRegistration registration = GetBO(regInfo.CycleCountRegistrationKey.Value);
                if (registration.LineStatus == TordeniaCycleCountRegistrationLineStatusCodes.Open)
                {
                    registration.LineStatus = TordeniaCycleCountRegistrationLineStatusCodes.RecountNeeded;
                    UpdateBO(registration);
                    RemoveLinkedSerialNumbers(regInfo.CycleCountRegistrationKey.Value, seldProv);
                }
            }
        }

        /// <summary>
        /// Marks the registration Closed and returns its parent count key, or its own key when it
        /// has no parent. For example, closing key 42 with ParentCountKey 17 returns 17, and with
        /// no parent it returns 42.
        /// </summary>
        public int CloseOriginalRegistration(int regInternalKey)
        {
            TordeniaCycleCountRegistration registration = GetBO(regInternalKey);
            registration.LineStatus = TordeniaCycleCountRegistrationLineStatusCodes.Closed;
            UpdateBO(registration);
            if (registration.ParentCountKey == null)
            {
                return regInternalKey;
            }
            return registration.ParentCountKey.Value;
        }
    }
}
