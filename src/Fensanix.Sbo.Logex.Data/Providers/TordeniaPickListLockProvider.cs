/*
 * Keeps lock rows for pick lists, keyed by the pick list document entry and the connection's
 * internal user key. LockPickList and UnlockPickList each run inside a transaction scope and first
 * look up existing rows through GetLockPickListByUser, which fills a disposable collection from a
 * where clause. Locking adds a row only when the current user has none. Unlocking deletes the
 * current user's rows, or every user's rows when asked.
 */
using System.Reflection;
using System.Transactions;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.BusinessObjects;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    public class TordeniaPickListLockProvider : TordeniaDataInternalKeyProvider<TordeniaPickListLock>
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public TordeniaPickListLockProvider() { }

        public TordeniaPickListLockProvider(TordeniaDbConnection conn) { Connection = conn; }

        public void LockPickList(int pickListDocEntry)
        {
            using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                int user = Connection.InternalKeySboUser;
                // Only this user's locks are checked, so another user holding the same pick list
                // does not stop a row being added here.
                var pickLists = GetLockPickListByUser(pickListDocEntry, user);
                if (pickLists.Count > 0)
                {
                    // The found rows are disposed here because they are not returned. The scope
                    // still completes even though nothing changed.
                    pickLists.ClearItemsWithDispose();
                    s_log.WarnFormat("Picklist with docentry '{0}' is already locked for user with key '{1}'",
                        pickListDocEntry, user);
                    scope.Complete();
                    return;
                }
                using (var pickListLock = GetNewBO())
                {
                    pickListLock.PickListDocEntry = pickListDocEntry;
                    AddBO(pickListLock);
                }
                scope.Complete();
            }
        }

        /// <param name="allUsers"> If true, we'll unlock the picklist for all users. If false, we only remove our locks.</param>
        public void UnlockPickList(int pickListDocEntry, bool allUsers)
        {
            using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                // For the all-users case a null user goes to the where-clause builder; with
                // allUsers false and user key 7, only rows for 7 are deleted.
                int? user = allUsers ? null : (int?)Connection.InternalKeySboUser;
                var pickLists = GetLockPickListByUser(pickListDocEntry, user);
                if (pickLists.Count == 0)
                {
                    s_log.WarnFormat("Picklist with docentry '{0}' is not locked for user with key '{1}', but the system tries to unlock it!",
                        pickListDocEntry, user);
                    // Returning without Complete rolls the scope back, which discards nothing
                    // because no change was made.
                    return;
                }
                foreach (var pickListLock in pickLists)
                {
                    DeleteBO(pickListLock);
                }
                pickLists.ClearItemsWithDispose();
                scope.Complete();
            }
        }

        public CollectionWithDispose<TordeniaPickListLock> GetLockPickListByUser(int pickListDocEntry, int? user)
        {
            // The caller owns the returned collection and must dispose its items, as both callers
            // here do with ClearItemsWithDispose.
            CollectionWithDispose<TordeniaPickListLock> pickListsToReturn = new CollectionWithDispose<TordeniaPickListLock>();
            TordeniaInternalBusinessObjectHelper.GetBOsByWhereClause(s_log, Connection,
                typeof(TordeniaPickListLock), SboCommands.GetWhereClauseGetPickListLockByUser(pickListDocEntry, user, Connection.DbCultureInfo), null, false, pickListsToReturn);
            return pickListsToReturn;
        }
    }
}
