/*
 * Looks up, lists and validates warehouse records and links each one to an SBO warehouse code, and
 * resolves the special storage locations (logistic carriers, returnable items, lost and found)
 * configured per warehouse. Two static dictionaries cache code lookups in each direction and are
 * shared by every instance in the process. CheckBO runs the base checks first, then reuses the
 * uncached SBO-to-TORDENIA lookup to enforce that an SBO warehouse is assigned to one warehouse
 * only, then checks each configured storage location. Every query method reads this.Connection, so
 * a connection must be set before any of them is called.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Diagnostics;
using System.Data.SqlClient;
using System.Reflection;
using Fensanix.Foundation.Collections;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Sbo.Logex.Data.ViewObjects;
using Fensanix.Sbo.Logex.Data.Utilities;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    /// <summary>
    /// Class for WHS handling
    /// </summary>
    public class TordeniaOseWarehouseProvider : TordeniaOseBaseProvider<TordeniaOseWarehouse>
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Cache from SBO warehouse code to TORDENIA warehouse code; a null value records a lookup
        /// that found no match. Entries are only ever added, never replaced or removed.
        /// </summary>
        private static readonly TordeniaDictionary<string, string> s_listOfTordeniaWhsBySboWhs = new TordeniaDictionary<string, string>();
        /// <summary>
        /// Reverse cache from TORDENIA warehouse code to SBO warehouse code, kept under the same
        /// add-only rule.
        /// </summary>
        private static readonly TordeniaDictionary<string, string> s_listOfSboWhsByTordeniaWhs = new TordeniaDictionary<string, string>();
        #region Constructors
        public TordeniaOseWarehouseProvider() : base() { }

        /// <summary>
        /// The parameterless constructor leaves Connection as the base sets it; this one sets it
        /// directly so the provider can share an existing connection.
        /// </summary>
        public TordeniaOseWarehouseProvider(TordeniaDbConnection conn) : base()
        {
            this.Connection = conn;
        }
        #endregion

        #region Public Methods
        /// <summary>
        ///  Returns all active warehouses
        /// </summary>
        public TordeniaGetAllOseWarehousesView GetAllOseWarehouses()
        {
            s_log.DebugFormat("Getting all ose warehouses");

            TordeniaCommandProviderInternal srp = new TordeniaCommandProviderInternal(this.Connection);
            // Null is passed where the overload below passes false and a list of visible warehouse
            // codes, and false where it passes its managed-only flag.
            string query = SboCommands.GetQueryGetAllOseWarehouses(null, null, false, this.Connection.DbCultureInfo);
            
            return srp.RunQuery<TordeniaGetAllOseWarehousesView>(query);
        }

        /// <summary>
        ///  Returns all active warehouses managed by pmn, sbo and who are not consolidation
        /// </summary>
        public TordeniaGetAllOseWarehousesView GetAllOseWarehousesNotCancelled()
        {
            // Not limited to the current user; the next overload then adds the managed-only
            // default of true.
            return this.GetAllOseWarehousesNotCancelled(false);
        }

        /// <summary>
        ///  Returns all active warehouses managed by pmn, sbo and who are not consolidation
        /// </summary>
        public TordeniaGetAllOseWarehousesView GetAllOseWarehousesNotCancelled(bool limitOnUser)
        {
            // This defaults to warehouses managed by TORDENIA only.
            return this.GetAllOseWarehousesNotCancelled(limitOnUser, true);
        }

        public TordeniaGetAllOseWarehousesView GetAllOseWarehousesNotCancelled(bool limitOnUser, bool onlyManagedByTordenia)
        {
            s_log.DebugFormat("Getting all ose warehouses");
            // Stays empty when limitOnUser is false, so an empty key collection rather than null
            // reaches the query builder.
            SortedList<string, string> sboWarehouseCodesSortedByWhsCode = new SortedList<string, string>();
            if(limitOnUser)
            {
                TordeniaUserProvider userProvider = new TordeniaUserProvider();
                // Replaces the empty list with the SBO warehouses visible to the current SBO user,
                // keyed by warehouse code.
                sboWarehouseCodesSortedByWhsCode = TordeniaUserProviderCommon.GetVisibleSboWarehouses(SboHelper.SboUsername, null, this.Connection);
            }
            TordeniaCommandProviderInternal srp = new TordeniaCommandProviderInternal(this.Connection);
            // For example, if the user sees warehouses "01" and "02", those two keys are passed to
            // the query; with limitOnUser false, no keys are passed.
            string query = SboCommands.GetQueryGetAllOseWarehouses(false, sboWarehouseCodesSortedByWhsCode.Keys, onlyManagedByTordenia, this.Connection.DbCultureInfo);

            return srp.RunQuery<TordeniaGetAllOseWarehousesView>(query);
        }
        #endregion

        #region Validation methods
        protected override void CheckBO(Collection<FensanixError> errors, TordeniaOseWarehouse bo, bool baseDocumentIsClosing)
        {
            // Base checks run first; every check here adds to the same error collection, except
            // the automation checks below, which throw.
            base.CheckBO(errors, bo, baseDocumentIsClosing);

            // Uses the uncached lookup, so the mapping is read from the database each time. If SBO
            // warehouse "01" already maps to "W1" and bo.Code is "W2", a uniqueness error is
            // added; if it maps to "W2" itself, nothing is added. This call throws if several
            // warehouses share the SBO code.
            string tordeniaWhsCodeForSboWhs = this.GetTordeniaWarehouseCodeForSboWarehouse(bo.SboWarehouseCode);
            if (!String.IsNullOrEmpty(tordeniaWhsCodeForSboWhs) && tordeniaWhsCodeForSboWhs != bo.Code)
            {
                errors.Add(FensanixErrors.SboWarehouseAssignedMustBeUnique(s_log, bo.SboWarehouseCode));
            }

            // Adds an error when the SBO warehouse code is not found in SBO.
            string sboWhsCheck = SboCommands.GetSboWarehouses(bo.SboWarehouseCode, this.Connection.DbCultureInfo);
            using (var rsWhs = SboRecordsetHelper.RunQuery(s_log, sboWhsCheck, this.Connection))
            {
                if (rsWhs.RecordCount == 0)
                {
                    errors.Add(FensanixErrors.SboWarehouseDoesNotExist(s_log, bo.SboWarehouseCode));
                }
            }

            // Each of the three location checks follows one pattern: the location must exist,
            // belong to this warehouse by case-sensitive ordinal comparison, and be active,
            // otherwise an error is added. If it is also used as a warehouse automation location,
            // an exception is thrown, which ends validation, so any later location checks do not
            // run.
            if(!String.IsNullOrEmpty(bo.StorageLocationCodeLogisticCarriers))
            {
                TordeniaOseStorageLocationProvider locationProvider = new TordeniaOseStorageLocationProvider(this.Connection);
                // The loaded location object is disposed when the using block ends.
                using (var locBo = locationProvider.GetOseStorageLocationByCode(bo.StorageLocationCodeLogisticCarriers))
                {
                    if(locBo == null || String.CompareOrdinal(locBo.TordeniaWarehouseCode, bo.Code) != 0 || !locBo.IsActive )
                    {
                        errors.Add(FensanixErrors.StorageLocationCanNotBeFoundInWarehouse(s_log, bo.Code, bo.StorageLocationCodeLogisticCarriers));
                    }
                }

                TordeniaOseWarehouseAutomationProvider waProvider = new TordeniaOseWarehouseAutomationProvider(this.Connection);
                if(waProvider.ContainsLocationForWA(new List<string>() { bo.StorageLocationCodeLogisticCarriers }))
                {
                    throw new FensanixException(FensanixErrors.LogisticCarriersStorageLocationForWarehouseCannotExistAsLocationForWarehouseAutomation(s_log, bo.StorageLocationCodeLogisticCarriers));
                }
            }

            if (!String.IsNullOrEmpty(bo.StorageLocationCodeReturnableItem))
            {
                TordeniaOseStorageLocationProvider locationProvider = new TordeniaOseStorageLocationProvider(this.Connection);
                using (var locBo = locationProvider.GetOseStorageLocationByCode(bo.StorageLocationCodeReturnableItem))
                {
                    if (locBo == null || String.CompareOrdinal(locBo.TordeniaWarehouseCode, bo.Code) != 0 || !locBo.IsActive)
                    {
                        errors.Add(FensanixErrors.StorageLocationCanNotBeFoundInWarehouse(s_log, bo.Code, bo.StorageLocationCodeReturnableItem));
                    }
                }

                TordeniaOseWarehouseAutomationProvider waProvider = new TordeniaOseWarehouseAutomationProvider(this.Connection);
                if (waProvider.ContainsLocationForWA(new List<string>() { bo.StorageLocationCodeReturnableItem }))
                {
                    throw new FensanixException(FensanixErrors.ReturnableItemStorageLocationForWarehouseCannotExistAsLocationForWarehouseAutomation(s_log, bo.StorageLocationCodeReturnableItem));
                }

            }

            if (!String.IsNullOrEmpty(bo.StorageLocationCodeLostAndFound))
            {
                TordeniaOseStorageLocationProvider locationProvider = new TordeniaOseStorageLocationProvider(this.Connection);
                using (var locBo = locationProvider.GetOseStorageLocationByCode(bo.StorageLocationCodeLostAndFound))
                {
                    // The lost and found location has one extra rule: it may not be a pick
                    // location.
                    if (locBo == null || String.CompareOrdinal(locBo.TordeniaWarehouseCode, bo.Code) != 0 || !locBo.IsActive || locBo.IsPickLocation)
                    {
                        errors.Add(FensanixErrors.StorageLocationCanNotBeTheLostAndFoundLocationInWarehouse(s_log, bo.Code, bo.StorageLocationCodeLostAndFound));
                    }
                }

                TordeniaOseWarehouseAutomationProvider waProvider = new TordeniaOseWarehouseAutomationProvider(this.Connection);
                if (waProvider.ContainsLocationForWA(new List<string>() { bo.StorageLocationCodeLostAndFound }))
                {
                    throw new FensanixException(FensanixErrors.LostAndFoundStorageLocationForWarehouseCannotExistAsLocationForWarehouseAutomation(s_log, bo.StorageLocationCodeLostAndFound));
                }

            }
        }
        #endregion

        #region Bo copy
        public override void Copy(TordeniaOseWarehouse source, TordeniaOseWarehouse destination)
        {
            // Base fields are copied first; only the SBO code and the three storage location codes
            // are added here.
            base.Copy(source, destination);
            destination.SboWarehouseCode = source.SboWarehouseCode;
            destination.StorageLocationCodeLogisticCarriers = source.StorageLocationCodeLogisticCarriers;
            destination.StorageLocationCodeReturnableItem = source.StorageLocationCodeReturnableItem;
            destination.StorageLocationCodeLostAndFound = source.StorageLocationCodeLostAndFound;
        }
        #endregion

        #region static methods
        /// <summary>
        /// Method to get storage location for logistic carriers for some location
        /// </summary>
        /// <param name="locationCode">Current location code</param>
        public string GetStorageLocationForLogisticCarriersForLocation(string locationCode)
        {
            TordeniaOseCompanyProvider companyProvider = new TordeniaOseCompanyProvider(this.Connection);
            // The warehouse's logistic carriers location is returned only when the company stores
            // logistic carriers on one location; otherwise the result is null even if the
            // warehouse has one configured.
            if (companyProvider.GetCompanyInfo().AreLogisticCarriersStoredOnOneLocation)
            {
                TordeniaOseProvider oseProvider = new TordeniaOseProvider(this.Connection);
                TordeniaOseWarehouseInfo whsInfo = oseProvider.GetTordeniaWarehouseInfo(locationCode);
                if (whsInfo != null)
                {
                    return whsInfo.StorageLocationCodeLogisticCarriers;
                }
            }

            return null;
        }

        /// <summary>
        /// Method to get storage location for returnable items for some location
        /// </summary>
        /// <param name="locationCode">Current location code</param>
        /// <param name="whInfo">Out parameters - warehouse with given location</param>
        public string GetStorageLocationForReturnableItems(string locationCode, out TordeniaOseWarehouseInfo whInfo)
        {
            TordeniaOseCompanyProvider companyProvider = new TordeniaOseCompanyProvider(this.Connection);
            // Set before the check so the out value is null whenever the feature gate below is not
            // met.
            whInfo = null;
            // Returnable item locations apply when inventory is continuous or the company uses
            // inventory for returnable items. In every other case the method returns null and
            // whInfo stays null, the same result as an unknown location.
            if (TordeniaItemAllConnectionsProvider.IsContinuousInventory(this.Connection) || companyProvider.UseInventoryReturnableItems())
            {
                var oseProvider = new TordeniaOseProvider(this.Connection);
                whInfo = oseProvider.GetTordeniaWarehouseInfo(locationCode);
                if (whInfo != null)
                {
                    return whInfo.StorageLocationCodeReturnableItem;
                }
            }

            return null;
        }

        /// <summary>
        /// Method to get storage location for returnable items for some location
        /// </summary>
        /// <param name="locationCode">Current location code</param>
        public string GetStorageLocationForReturnableItems(string locationCode)
        {
            TordeniaOseWarehouseInfo whInfo;
            // Same result as the overload above; the warehouse info is discarded.
            return GetStorageLocationForReturnableItems(locationCode, out whInfo);
        }

        /// <summary>
        /// Method to get storage location for lost and found for some location
        /// </summary>
        /// <param name="locationCode">Current location code</param>
        /// <param name="whInfo">Out parameters - warehouse with given location</param>
        public string GetStorageLocationForLostAndFound(string locationCode, out TordeniaOseWarehouseInfo whInfo)
        {
            // Unlike the other two lookups, no company setting gates this one; the location is
            // returned whenever the warehouse info is found.
            var oseProvider = new TordeniaOseProvider(this.Connection);
            whInfo = oseProvider.GetTordeniaWarehouseInfo(locationCode);
            if(whInfo != null)
            {
                return whInfo.StorageLocationCodeLostAndFound;
            }

            return null;
        }

        /// <summary>
        /// Method to get active warehouse code of element
        /// </summary>
        public String GetWarehouseOfElement(String oseCode)
        {
            TordeniaOseGeneralProvider oseGeneralProvider = new TordeniaOseGeneralProvider(this.Connection);
            // Resolution is done entirely by the general provider, which may serve it from its own
            // static cache.
            return oseGeneralProvider.GetWarehouseOfElement(oseCode);
        }

        /// <summary>
        /// Method to clear static dictionary list of warehouses by osee code
        /// </summary>
        public static void ClearListOfWhsByOse(bool useCacheForListOfWhsByOse)
        {
            // Static and process-wide: the general provider's cache is cleared, then the flag
            // deciding whether it is used is set, so the next lookups start from an empty cache.
            TordeniaOseGeneralProvider.ClearListOfWhsByOse();
            TordeniaOseGeneralProvider.UseCacheForListOfWhsByOse = useCacheForListOfWhsByOse;
        }

        public String GetTordeniaWarehouseCodeForSboWarehouse(String sboWarehouseCode)
        {
            // Defaults to an uncached lookup, so the database is always queried.
            return this.GetTordeniaWarehouseCodeForSboWarehouse(sboWarehouseCode, false);
        }

        public String GetTordeniaWarehouseCodeForSboWarehouse(String sboWarehouseCode, Boolean getCachedData)
        {
            // A cached value is returned only when getCachedData is true and the key is present;
            // otherwise the query runs. Its result is added only when the key is absent, so an
            // existing entry is never updated: a later uncached call returns the fresh value, but
            // cached calls keep getting the first stored one.
            if (!s_listOfTordeniaWhsBySboWhs.ContainsKey(sboWarehouseCode) || !getCachedData)
            {
                string query = SboCommands.GetQueryGetTordeniaWarehouseForSboWarehouse(sboWarehouseCode, localizationSuffix: this.Connection.DbCultureInfo);
                using (var rs = SboRecordsetHelper.RunQuery(s_log, query, this.Connection))
                {
                    // Zero rows caches and returns null, one row caches and returns the code, and
                    // more rows throw without caching anything.
                    switch (rs.RecordCount)
                    {
                        case 0:
                            s_log.DebugFormat("No OSE object location found with sbo code '{0}'", sboWarehouseCode);
                            if (!s_listOfTordeniaWhsBySboWhs.ContainsKey(sboWarehouseCode))
                            {
                                s_listOfTordeniaWhsBySboWhs.Add(sboWarehouseCode, null);
                            }
                            return null;
                        case 1:
                            s_log.DebugFormat("Tordenia WHS element found with sbo code '{0}'", sboWarehouseCode);
                            if (!s_listOfTordeniaWhsBySboWhs.ContainsKey(sboWarehouseCode))
                            {
                                // The TORDENIA code is read from the "Code" column and converted
                                // to a string; it is read again for the return value.
                                s_listOfTordeniaWhsBySboWhs.Add(sboWarehouseCode, Convert.ToString(rs["Code"]));
                            }
                            return Convert.ToString(rs["Code"]);
                        default:
                            s_log.DebugFormat("'{0}' warehouses elements found with sbo code '{1}'",
                                rs.RecordCount, sboWarehouseCode);
                            // Several TORDENIA warehouses sharing one SBO code break the
                            // one-to-one mapping, so this throws instead of picking one.
                            throw new FensanixException(Fensanix.Foundation.Data.Sbo.FensanixErrors.MoreThanOneBusinessObjectFound(
                                s_log, typeof(TordeniaOseWarehouse).ToString(), rs.RecordCount));
                    }
                }
            }
            else
            {
                // May return null when an earlier lookup found no match and cached that result.
                return s_listOfTordeniaWhsBySboWhs[sboWarehouseCode];
            }
        }

        public String GetSboWarehouseCodeForTordeniaWarehouse(String tordeniaWarehouseCode)
        {
            // Defaults to an uncached lookup, so the database is always queried.
            return this.GetSboWarehouseCodeForTordeniaWarehouse(tordeniaWarehouseCode, false);
        }

        public String GetSboWarehouseCodeForTordeniaWarehouse(String tordeniaWarehouseCode, Boolean getCachedData)
        {
            // This follows the same caching rule as the SBO-to-TORDENIA lookup. Null results are cached
            // too, and existing entries are never overwritten.
            if (!s_listOfSboWhsByTordeniaWhs.ContainsKey(tordeniaWarehouseCode) || !getCachedData)
            {
                string query = SboCommands.GetQueryGetSboWarehouseForTordeniaWarehouse(tordeniaWarehouseCode, this.Connection.DbCultureInfo);
                using (var rs = SboRecordsetHelper.RunQuery(s_log, query, this.Connection))
                {
                    switch (rs.RecordCount)
                    {
                        case 0:
                            s_log.DebugFormat("No OSE warehouse found with tordenia code '{0}'", tordeniaWarehouseCode);
                            if(!s_listOfSboWhsByTordeniaWhs.ContainsKey(tordeniaWarehouseCode))
                            {
                                s_listOfSboWhsByTordeniaWhs.Add(tordeniaWarehouseCode, null);
                            }
                            return null;
                        case 1:
                            s_log.DebugFormat("Sbo warehouse found with tordenia warehouse code '{0}'", tordeniaWarehouseCode);
                            if (!s_listOfSboWhsByTordeniaWhs.ContainsKey(tordeniaWarehouseCode))
                            {
                                // The SBO code is read from the "SboWhsCode" column of the single
                                // result row.
                                s_listOfSboWhsByTordeniaWhs.Add(tordeniaWarehouseCode, Convert.ToString(rs["SboWhsCode"]));
                            }
                            return Convert.ToString(rs["SboWhsCode"]);
                        // More than one SBO warehouse for one TORDENIA code breaks the one-to-one
                        // mapping, so this throws.
                        default:
                            s_log.DebugFormat("'{0}' warehouses elements found with tordenia code '{1}'",
                                rs.RecordCount, tordeniaWarehouseCode);
                            throw new FensanixException(Fensanix.Foundation.Data.Sbo.FensanixErrors.MoreThanOneBusinessObjectFound(
                                s_log, typeof(TordeniaOseWarehouse).ToString(), rs.RecordCount));
                    }
                }
            }
            else
            {
                // May return null when an earlier lookup found no match and cached that result.
                return s_listOfSboWhsByTordeniaWhs[tordeniaWarehouseCode];
            }
        }

        /// <summary>
        /// Determines whether the specified location code contains location for warehouse.
        /// </summary>
        /// <param name="locationCode">The location code.</param>
        /// <returns>
        ///   <c>true</c> if the specified location code contains location for warehouse; otherwise, <c>false</c>.
        /// </returns>
        public Boolean ContainsLocationForWarehouse(String locationCode)
        {
            // Builds a query for warehouses that use the given location code.
            string query = SboCommands.GetQueryGetWarehousesForLocation(locationCode, this.Connection.DbCultureInfo);
            using (var rs = SboRecordsetHelper.RunQuery(s_log, query, this.Connection))
            {
                // EoF is false when at least one row came back, so any match, even several, gives
                // true.
                return !rs.EoF;
            }
        }
        #endregion
    }
}
