using System;
using System.Reflection;
using System.Transactions;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    /// <summary>
    /// Provider for <see cref="TordeniaCycleCount" /> records (completed and skipped counts) and the
    /// cycle count settings they rest on.
    /// </summary>
    public class TordeniaCycleCountProviderBase : TordeniaDataInternalKeyProvider<TordeniaCycleCount>
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public TordeniaCycleCountProviderBase()
        {
            // do nothing
        }

        public TordeniaCycleCountProviderBase(TordeniaDbConnection conn)
        {
            Connection = conn;
        }

        /// <summary>
        /// Parameters of the cycle count controller set on the CCCTRL property.
        /// </summary>
        public TordeniaDictionary<string, TordeniaParameterValue> GetParametersCycleCountController()
        {
            TordeniaParameterValueProvider tordeniaParameterValueProvider = new TordeniaParameterValueProvider(Connection);
            return tordeniaParameterValueProvider.GetParameterValuesAsDictionary("CCCTRL",
                true, true, true, true);
        }

        /// <summary>
        /// True when a cycle count books differences on the 'Lost and Found' location (CC-TCC).
        /// </summary>
        public bool IsLostAndFoundMode()
        {
            string cycleCountType = TordeniaParameterValueProvider.GetParameterValue(GetParametersCycleCountController(), "CC-TCC", TordeniaCycleCountTypeCodes.LOST_AND_FOUND);
            return cycleCountType == TordeniaCycleCountTypeCodes.LOST_AND_FOUND;
        }

        /// <summary>
        /// The quality status the location imposes, or the default one when it imposes none.
        /// </summary>
        public string GetQualityStatusForLocation(string defaultQualityStatusCode, string locationCode)
        {
            TordeniaOseStorageLocationProvider locationProvider = new TordeniaOseStorageLocationProvider(Connection);
            return locationProvider.GetQualityStatusForLocation(locationCode, defaultQualityStatusCode);
        }

        /// <summary>
        /// The last count (not skipped) of the location with its user: columns CreateDateTime and
        /// U_NAME; EoF when the location was never counted.
        /// </summary>
        public ISboRecordset GetLastCountOperation(string locationCode)
        {
            string query = SboCommands.GetQueryGetLastCountedOperation(locationCode, Connection.DbCultureInfo);
            return SboRecordsetHelper.RunQuery(s_log, query, Connection);
        }

        /// <summary>
        /// Records the count of the location, clears its count flag and lock, and returns the key
        /// of the new count record.
        /// </summary>
        public int SetLocationCounted(string locationCode, TordeniaOtherOperationForCycleCountType otherOperationType, string cycleCountType, double difference)
        {
            using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                TordeniaOseStorageLocationGeneralProvider locationProvider = new TordeniaOseStorageLocationGeneralProvider(Connection);
                using (TordeniaOseStorageLocationGeneral location = locationProvider.GetBO(locationCode))
                {
                    if (location != null && (location.NeedsToBeCounted || location.LockedBy != null))
                    {
                        location.NeedsToBeCounted = false;
                        location.LockedBy = null;
                        locationProvider.UpdateBO(location);
                    }
                }

                int key;
                using (TordeniaCycleCount bo = GetNewBO())
                {
                    bo.StorageLocationCode = locationCode;
                    bo.OtherOperationType = otherOperationType;
                    bo.CycleCountType = cycleCountType;
                    bo.Difference = difference;
                    bo.SkippedCount = false;
                    key = Int32.Parse(AddBO(bo));
                }

                scope.Complete();
                return key;
            }
        }
    }
}
