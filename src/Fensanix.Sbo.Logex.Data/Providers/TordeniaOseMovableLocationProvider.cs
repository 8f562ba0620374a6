using System;
using System.Collections.ObjectModel;
using System.Reflection;
using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.ViewObjects;
using Validate = Fensanix.Foundation.Data.Sbo.Validate;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    /// <summary>
    /// This class contain functions to communicate with the database.
    /// </summary>
    public class TordeniaOseMovableLocationProvider : TordeniaOseStorageLocationBaseProvider<TordeniaOseMovableLocation>
    {
        public TordeniaOseMovableLocationProvider() { }

        /// <summary>
        /// Creates the provider on the given connection
        /// </summary>
        /// <param name="conn">TordeniaDbConnection: conn</param>
        public TordeniaOseMovableLocationProvider(TordeniaDbConnection conn)
        {
            Connection = conn;
        }
        
        public override TordeniaOseMovableLocation GetNewBO()
        {
            return base.GetNewBO();
        }


        /// <summary>
        /// Only after the base checks pass is the location required to be a movable location; a
        /// location of another type makes Validate throw instead of returning false.
        /// </summary>
        public override bool CanItemBeStoredOnStorageLocation(TordeniaOseStorageLocationBase storageLocation, string itemCode, TordeniaStorageLocationCanItemBeStoredInfo itemQuantityItriKeysBatchNums)
        {
            bool returnVal = base.CanItemBeStoredOnStorageLocation(storageLocation: storageLocation, itemCode: itemCode, itemQuantityItriKeysBatchNums: itemQuantityItriKeysBatchNums);

            if (returnVal == false)
                return false;

            // Throw an exception if the given storage location is not of the required type
            Validate.IsOfType(storageLocation, "StorageLocationObject", typeof (TordeniaOseMovableLocation));

            s_log.DebugFormat("The item with code '{0}' can be stored on movable location with code '{1}'.", itemCode, storageLocation.Code);
            return true;
        }

        /// <summary>
        /// Get the active movable locations of warehouse
        /// </summary>
        /// <param name="oseTordeniaWarehouseCode">Warehouse Code</param>
        /// <returns>Active movable locations of warehouse Code</returns>
        public TordeniaOseStorageLocationView GetAllActiveMovableLocationsOfWarehouse(string oseTordeniaWarehouseCode)
        {
            s_log.DebugFormat("Getting all movable locations of fensanix warehouse '{0}'", oseTordeniaWarehouseCode);

            string query = SboCommands.GetQueryGetAllMovableLocationsOfWarehouse(oseTordeniaWarehouseCode: oseTordeniaWarehouseCode, active: true, cultureDatabase: this.Connection.DbCultureInfo);
            
            return SboRecordsetHelper.RunQuery<TordeniaOseStorageLocationView>(s_log, query, Connection);
        }

        /// <summary>
        /// Get the movable locations of warehouse
        /// </summary>
        /// <param name="oseTordeniaWarehouseCode">Warehouse Code</param>
        /// <returns>Movable locations of warehouse Code</returns>
        public TordeniaOseStorageLocationView GetAllMovableLocationsOfWarehouse(string oseTordeniaWarehouseCode)
        {
            s_log.DebugFormat("Getting all movable locations of fensanix warehouse '{0}'", oseTordeniaWarehouseCode);

            // Passing null for the active flag returns movable locations whether active or not.
            string query = SboCommands.GetQueryGetAllMovableLocationsOfWarehouse(oseTordeniaWarehouseCode, null, this.Connection.DbCultureInfo);

            return SboRecordsetHelper.RunQuery<TordeniaOseStorageLocationView>(s_log, query, Connection);
        }


        /// <summary>
        /// Copy source to destination
        /// </summary>
        /// <param name="source"></param>
        /// <param name="destination"></param>
        public void CopyMovableLocation (TordeniaOseMovableLocation source, TordeniaOseMovableLocation destination)
        {
            // An existing code on the destination is kept so that copying never renames a location
            // that already has one; only name, parent and active flag are always overwritten.
            if (string.IsNullOrEmpty(destination.Code))
            { 
                destination.Code = source.Code;
            }
            destination.Name = source.Name;
            destination.ParentCode = source.ParentCode;
            destination.IsActive = source.IsActive;
        }


        /// <summary>
        /// Checks if the location is an active movable location
        /// </summary>
        /// <param name="locationCode">Location Code</param>
        /// <returns>true if the location is movable; false if it is not</returns>
        public bool IsMoveableLocation(string locationCode)
        {
            // The static list is rebuilt on every call, so it is shared across all instances and
            // threads and only holds the result of the latest call.
            s_listOfMoveableLocations = new Collection<string>();

            // Passing null as warehouse code lists the active movable locations without
            // restricting them to one warehouse, so the check is across all warehouses.
            using (TordeniaOseStorageLocationView dataView = this.GetAllActiveMovableLocationsOfWarehouse(null))
            {
                while (!dataView.EoF)
                {
                    s_listOfMoveableLocations.Add(dataView.Code);
                    dataView.MoveNext();
                }
            }
            // The comparison is an exact, case-sensitive string match; inactive movable locations
            // return false.
            return s_listOfMoveableLocations.Contains(locationCode);
        }

        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private static Collection<string> s_listOfMoveableLocations;
    }
}
