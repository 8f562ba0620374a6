/*
 * Answers questions about storage locations by running a query and checking what comes back, and
 * keeps a per-location lock recorded as an SBO user key. The lock and unlock methods each load the
 * record by code inside a transaction scope, change LockedBy, save the record and then complete
 * the scope. New records get fixed default flags. Every query and update goes through Connection.
 */
using Microsoft.CodeAnalysis.Operations;
using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using System.Reflection;
using System.Transactions;
using static System.Net.Mime.MediaTypeNames;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    internal class TordeniaOseStorageLocationGeneralProvider : TordeniaUserTableMasterDataProvider<TordeniaOseStorageLocationGeneral>
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public TordeniaOseStorageLocationGeneralProvider() : base()
        {
        }

        /// <summary>
        /// Assigns the given connection after the base constructor runs, so this provider's queries
        /// and updates use it.
        /// </summary>
        public TordeniaOseStorageLocationGeneralProvider(TordeniaDbConnection conn) : base()
        {
            Connection = conn;
        }

        /// <summary>
        /// A new location starts active, is not a pick location and has sequence 0, on top of
        /// whatever the base record provides.
        /// </summary>
        public override TordeniaOseStorageLocationGeneral GetNewBO()
        {
            TordeniaOseStorageLocationGeneral item = base.GetNewBO();

            item.IsActive = true;
            item.IsPickLocation = false;
            item.Sequence = 0;

            return item;
        }

        public bool IsLocationLocked(string locationCode)
        {
            // A null or empty code counts as not locked, and no query is run.
            if (string.IsNullOrEmpty(locationCode))
                return false;

            var qry = SboCommands.GetQueryGetLockedLocations(locationCode, Connection.DbCultureInfo);

            using (ISboRecordset recordset = SboRecordsetHelper.RunQuery(s_log, qry, Connection))
            {
                // Any returned row means the location is locked; the row contents are not read.
                return recordset.RecordCount > 0;
            }
        }

        /// <summary>
        /// A record already locked by the current user is not written again. A lock held by another
        /// user throws, and an unknown code changes nothing but still completes the scope.
        /// </summary>
        public void LockLocation(string locationCode)
        {
            using (TransactionScope ts = TordeniaDbConnection.GetNewTransactionScope())
            {
                using (TordeniaOseStorageLocationGeneral bo = GetBO(locationCode))
                {
                    if (bo != null)
                    {
                        if (bo.LockedBy.HasValue)
                        {
                            if (bo.LockedBy.Value != Connection.InternalKeySboUser)
                                throw new FensanixException(FensanixErrors.LockedLocationCannotBeLockedByAnotherUser(s_log, locationCode, Connection.InternalKeySboUser, bo.LockedBy.Value));
                        }
                        else
                        {
                            bo.LockedBy = Connection.InternalKeySboUser;
                            UpdateBO(bo);
                        }

                    }
                }

                // This is reached only when nothing threw, so a foreign lock or a failed update
                // leaves the scope incomplete.
                ts.Complete();
            }
        }

        public void UnlockLocation(string locationCode)
        {
            using (TransactionScope ts = TordeniaDbConnection.GetNewTransactionScope())
            {
                using (TordeniaOseStorageLocationGeneral bo = GetBO(locationCode))
                {
                    if (bo != null)
                    {
                        // Any holder's lock is cleared, not only the current user's.
                        if (bo.LockedBy != null)
                        {
                            bo.LockedBy = null;
                            UpdateBO(bo);
                        }
                        else
                        {
                            s_log.WarnFormat("Tried to unlock location '{0}', but it was not locked.", locationCode);
                        }
                    }
                }

                ts.Complete();
            }
        }

        public bool BlockedMoveWhenNotEmpty(string locationCode)
        {
            if (string.IsNullOrEmpty(locationCode))
                return false;

            var qry = SboCommands.GetQueryGetBlockedWhenNotEmptyLocationsWithStock(locationCode, Connection.DbCultureInfo);

            // Any returned row makes the answer true. An empty code returns false without
            // querying.
            using (ISboRecordset recordset = SboRecordsetHelper.RunQuery(s_log, qry, Connection))
            {
                return recordset.RecordCount > 0;
            }
        }

        public bool DirectConsumptionLinedUpLocation(string locationCode)
        {
            if (string.IsNullOrEmpty(locationCode))
                return false;

            var qry = SboCommands.GetDirectConsumptionLinedUpLocation(locationCode, Connection.DbCultureInfo);

            using (ISboRecordset recordset = SboRecordsetHelper.RunQuery(s_log, qry, Connection))
            {
                // Only the first row is read. An empty result, or any value other than "Y", gives
                // false.
                if (!recordset.EoF)
                    return recordset.GetTypedValue<string>("DirectConsumptionOnProductionManager") == "Y";
            }

            return false;
        }
    }
}
