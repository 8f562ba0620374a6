#region Using directives

using Collections = System.Collections;
using DebuggerStepThrough = System.Diagnostics.DebuggerStepThroughAttribute;
using Regex = System.Text.RegularExpressions.Regex;
using SuppressMessageAttribute = System.Diagnostics.CodeAnalysis.SuppressMessageAttribute;
using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Collections.ObjectModel;
using Fensanix.Foundation;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets;
using Fensanix.Sbo.Logex.Data.Algorithms.ConsummationAlgorithms;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Generators.LocationController;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.ViewObjects;
using Fensanix.Sbo.Logex.Shared;
using DocumentRef = Fensanix.Foundation.Data.Sbo.DataObjects.DocumentRef;

#endregion

namespace Fensanix.Sbo.Logex.Data.Providers
{
    /// <summary>
    /// This class is a provider for TordeniaOseStorageLocation. It contains all the 
    /// properties and methods that are neccesary for this bussines object.
    /// </summary>
    public class TordeniaOseStorageLocationProvider : SboProvider
    {
        /// <summary>
        /// Logger shared by every instance; all messages are tagged with this provider's type.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Cached list of TordeniaConsumptionAlgorithms that are already instantiated
        /// </summary>
        private static readonly TordeniaDictionary<string, IConsumptionAlgorithm> s_listOfConsumptionAlgorithms =
            new TordeniaDictionary<string, IConsumptionAlgorithm>();

        /// <summary>
        /// cache of the string where we have all the code and objecttypes stored.
        /// Only needs to happen on start, because they can't be added manually anyway
        /// </summary>
        private static readonly TordeniaDictionary<string, string> s_listOfObjTypes = new TordeniaDictionary<string, string>();

        /// <summary>
        /// Location code to quality status code. Built lazily and rebuilt when older than ten
        /// minutes; see GetQualityStatusForLocationList.
        /// </summary>
        private static TordeniaDictionary<string, string> s_locationsWithQualityStatus;

        /// <summary>
        /// Starts at load time, but the null check on the dictionary still forces the first fill.
        /// </summary>
        private static DateTime s_lastUpdateOfLocationsWithQualityStatus = DateTime.Now;

        /// <summary>
        /// Scanned value to location code, kept for the process lifetime. Only values that matched
        /// exactly one location are stored, so misses are queried again on every scan.
        /// </summary>
        private static readonly TordeniaDictionary<string, string> s_listOfLocationCodesByScannedValue =
            new TordeniaDictionary<string, string>();
        

        /// <summary>
        /// Leaves Connection unset, so any member that queries the database needs Connection
        /// assigned first.
        /// </summary>
        public TordeniaOseStorageLocationProvider()
        {
        }

        public TordeniaOseStorageLocationProvider(TordeniaDbConnection conn)
        {
            // Connection must be set before the quality status cache is filled, because that query
            // reads Connection.DbTool.
            Connection = conn;
            // Fill cached list of locations with quality status
            GetQualityStatusForLocationList();
        }

        /// <summary>
        /// Check if a storage location exists and is active
        /// </summary>
        /// <param name="code">The code to check</param>
        /// <returns>True if the storage location with the given code exist and is active, false otherwise</returns>
        public bool CheckOseStorageLocationExistsAndIsActive(string code)
        {
            s_log.DebugFormat("Check if storage location with code '{0}' exists and is active", code);
            // The query is built with the connection's culture so the code literal matches the
            // database formatting.
            var query = SboCommands.GetQueryDoesOseStorageLocationExistsAndIsActive(code, Connection.DbCultureInfo);

            using (var recordset = SboRecordsetHelper.RunQuery(s_log, query, Connection))
            {
                var recCount = recordset.RecordCount;
                // Zero rows means unknown, one row is judged by its IsActive flag, and more than
                // one row breaks the uniqueness of codes and is raised as an error rather than
                // guessed.
                switch (recCount)
                {
                    case 0:
                        s_log.DebugFormat("Storage location with code '{0}' does not exist", code);
                        return false;
                    case 1:
                        // Only the exact value "Y" counts as active; any other value, including a
                        // different case, is treated as inactive.
                        if ((string)recordset["IsActive"] == "Y")
                        {
                            s_log.DebugFormat("Storage location with code '{0}' does exist and is active", code);
                            return true;
                        }
                        else
                        {
                            s_log.DebugFormat("Storage location with code '{0}' does exist but is not active", code);
                            return false;
                        }
                    default:
                        s_log.DebugFormat("'{0}' Storage locations found with code '{1}'", recCount, code);
                        throw new Fensanix.Foundation.FensanixException(Fensanix.Foundation.Data.Sbo.FensanixErrors.MoreThanOneBusinessObjectFound(
                            s_log, typeof(Fensanix.Sbo.Logex.Data.BusinessObjects.TordeniaOseGeneral).ToString(), recCount));
                }
            }
        }

        /// <summary>
        /// Returns null when the code is unknown, when its type string is empty, when the provider
        /// finds nothing, or when the element is not a storage location. A returned object is owned
        /// by the caller, who must dispose it.
        /// </summary>
        public TordeniaOseStorageLocationBase GetOseStorageLocationByCode(string code)
        {
            s_log.DebugFormat("Getting OSE storage location with code '{0}'", code);

            //step 1: Find object type of storagelocation, can be done once per session since it's cached (objttype will never change)
            if (!s_listOfObjTypes.ContainsKey(code))
            {
                // Runs only on a cache miss, so each code costs at most one type lookup for the
                // process lifetime, until ClearCache.
                var query = SboCommands.GetQueryGetOSETypeFromCode(code, Connection.DbCultureInfo);

                using (var recordset = SboRecordsetHelper.RunQuery(s_log, query, Connection))
                {
                    var recCount = recordset.RecordCount;
                    switch (recCount)
                    {
                        case 0:
                            s_log.DebugFormat("No OSE storage location found with code '{0}'", code);
                            // A miss is cached as null so unknown codes are not queried again; a
                            // location created later stays invisible until ClearCache is called.
                            s_listOfObjTypes.Add(code, null);
                            break;
                        case 1:
                            s_log.DebugFormat("OSE base found with code '{0}'", code);
                            s_listOfObjTypes.Add(code, Convert.ToString(recordset["BusinessObjectType"]));
                            break;
                        default:
                            s_log.DebugFormat("'{0}' OSE storage locations found with code '{1}'", recCount, code);
                            // A duplicate code throws before anything is cached, so the next call
                            // queries again.
                            throw new Fensanix.Foundation.FensanixException(Fensanix.Foundation.Data.Sbo.FensanixErrors.MoreThanOneBusinessObjectFound(
                                s_log, typeof(Fensanix.Sbo.Logex.Data.BusinessObjects.TordeniaOseGeneral).ToString(), recCount));
                    }
                }
            }

            //step 2: instantiate class from string objtype if not null
            if (s_listOfObjTypes.ContainsKey(code))
            {
                // Null or empty means the earlier lookup found nothing; no provider is resolved in
                // that case.
                string theType = s_listOfObjTypes[code];
                if (!string.IsNullOrEmpty(theType))
                {
                    // The stored value is an assembly-qualified type name resolved by reflection;
                    // if it cannot be resolved, Type.GetType returns null.
                    var provider = SboBusinessObjectHelper.GetProvider(Type.GetType(theType));
                    provider.Connection = Connection;
                    var oseObj = (TordeniaOseBase) provider.GetBaseBO(code);

                    if (oseObj != null)
                    {
                        if (oseObj is TordeniaOseStorageLocationBase)
                            return (TordeniaOseStorageLocationBase) oseObj;
                        s_log.InfoFormat(
                            "The OSE element with code '{0}' is no storage location so NULL is returned", code);
                        // Disposed here because this method creates the object and no caller will
                        // receive it.
                        oseObj.Dispose();
                    }
                }
            }

            return null;
        }



        /// <summary>
        /// Indicates whether the item with the given code and quantity can be stored on the storage location with the given code.
        /// </summary>
        /// <param name="storageLocationCode">The code of the storage location.</param>
        /// <param name="itemCode">The code of the item.</param>
        /// <param name="itemQuantityItriKeysBatchNums">Information about item and transaction to check if they can be stored</param>
        /// <returns>True of the item can be stored on the storage location, false otherwise.</returns>
        public bool CanItemBeStoredOnStorageLocation(string storageLocationCode, string itemCode, TordeniaStorageLocationCanItemBeStoredInfo itemQuantityItriKeysBatchNums)
        {
            // Capacity 1, because the single-item overload wraps exactly one entry.
            var dict = new TordeniaDictionary<string, TordeniaStorageLocationCanItemBeStoredInfo>(1);
            dict.Add(itemCode, itemQuantityItriKeysBatchNums);
            return CanItemsBeStoredOnStorageLocation(storageLocationCode, dict);
        }

        public bool CanItemBeStoredOnStorageLocation(TordeniaOseStorageLocationBase storageLocation, string itemCode, TordeniaStorageLocationCanItemBeStoredInfo itemQuantityItriKeysBatchNums)
        {
            var dict = new TordeniaDictionary<string, TordeniaStorageLocationCanItemBeStoredInfo>(1);
            dict.Add(itemCode, itemQuantityItriKeysBatchNums);
            return CanItemsBeStoredOnStorageLocation(storageLocation, dict);
        }

        public bool CanItemsBeStoredOnStorageLocation(string storageLocationCode, IList<MoveItemInfo> moveItemInfoList)
        {
            // Move lines are merged per item code: two lines of 5 and 3 for the same item become
            // one requirement of 8, and their ITRI keys are collected into one list.
            var tordeniaRequirement = new TordeniaDictionary<string, TordeniaStorageLocationCanItemBeStoredInfo>();
            foreach (var moveInfo in moveItemInfoList)
            {
                TordeniaStorageLocationCanItemBeStoredInfo requirement;
                if (tordeniaRequirement.TryGetValue(moveInfo.ItemCode, out requirement))
                {
                    requirement.Quantity = requirement.Quantity + moveInfo.Quantity;
                }
                else
                {
                    // Batch numbers are never passed on from move lines; only quantity and ITRI
                    // keys reach the check.
                    requirement = new TordeniaStorageLocationCanItemBeStoredInfo(moveInfo.Quantity, null,
                        null);
                    tordeniaRequirement.Add(moveInfo.ItemCode, requirement);
                }
                if (moveInfo.ItemTransactionalInfoKey != null)
                {
                    // The ITRI list is created only when a line carries a key, so items without
                    // keys keep a null list.
                    if (requirement.ItriKeys == null)
                    {
                        requirement.ItriKeys = new List<int>();
                    }
                    requirement.ItriKeys.Add(moveInfo.ItemTransactionalInfoKey.Value);
                }
            }
            return CanItemsBeStoredOnStorageLocation(storageLocationCode, tordeniaRequirement);
        }

        /// <summary>
        /// Indicates whether the items with the given codes and quantities can be stored on the location with the given code.
        /// </summary>
        /// <param name="storageLocationCode">The code of the storage location.</param>
        /// <param name="itemCodesQuantityItriKeysBatchNums">The codes and quantities of the items</param>
        /// <returns>True if the items can be stored on the storage location, false otherwise.</returns>
        public bool CanItemsBeStoredOnStorageLocation(string storageLocationCode, TordeniaDictionary<string, TordeniaStorageLocationCanItemBeStoredInfo> itemCodesQuantityItriKeysBatchNums)
        {
            // A fresh provider is built on the same connection. Its constructor also refreshes the
            // quality status cache when that cache is stale.
            var prov = new TordeniaOseStorageLocationProvider(Connection);
            using (var storageLocation = prov.GetOseStorageLocationByCode(storageLocationCode))
            {
                return CanItemsBeStoredOnStorageLocation(storageLocation, itemCodesQuantityItriKeysBatchNums);
            }
        }

        /// <summary>
        /// Indicates whether the items with the given codes and quantities can be stored on the location.
        /// </summary>
        /// <param name="storageLocation">The storage location.</param>
        /// <param name="itemCodesQuantityItriKeysBatchNums">The codes and quantities of the items</param>
        /// <returns>True if the items can be stored on the storage location, false otherwise.</returns>
        public bool CanItemsBeStoredOnStorageLocation(TordeniaOseStorageLocationBase storageLocation, TordeniaDictionary<string, TordeniaStorageLocationCanItemBeStoredInfo> itemCodesQuantityItriKeysBatchNums)
        {
            // An unknown or non-storage location is reported as unable to store, not as an error.
            if (storageLocation == null)
            {
                return false;
            }

            var storageLocationCode = storageLocation.Code;

            //get all the item info on these items so for each item the types of all parents can be queried without extra queries
            var provItemInfo = new TordeniaItemAllConnectionsProvider(Connection);
            var provOseZone = new Fensanix.Sbo.Logex.Data.Providers.TordeniaOseZoneProvider(Connection);

            // The dictionary keys are already unique, so the Contains check only guards the copy.
            var itemCodeCollection = new Collection<string>();
            foreach (var itemCode in itemCodesQuantityItriKeysBatchNums.Keys)
            {
                if (!itemCodeCollection.Contains(itemCode))
                {
                    itemCodeCollection.Add(itemCode);
                }
            }

            // Items missing from the cached item info are never checked, so they cannot make the
            // result false.
            var listInfoAboutItems = provItemInfo.GetCachedItemInfoInDictionary(itemCodeCollection);
            // This becomes true only when the company keeps all logistic carriers on one location
            // and that location is this one.
            var storageLocationIsForLogisticCarriers = false;

            var provOseCompany = new Fensanix.Sbo.Logex.Data.Providers.TordeniaOseCompanyProvider(Connection);
            string companyCode;
            if (provOseCompany.AreAllLogisticCarriersStoredOnOneStorageLocation(storageLocationCode, out companyCode) &&
                string.CompareOrdinal(storageLocationCode, companyCode) == 0)
            {
                storageLocationIsForLogisticCarriers = true;
            }

            // Every check runs even after a failure, so each item's Status is filled in before the
            // combined result is returned.
            var canBeStored = true;

            //find provider of this storagelocation so the storagelocation provider can be used for the checks
            var providerStorageLocation = SboBusinessObjectHelper.GetProvider(storageLocation.GetType());
            // The resolved provider needs this connection before the location-specific check below
            // can query.
            providerStorageLocation.Connection = Connection;
            // Only providers that implement ITordeniaStorageLocationProvider can judge a location; any
            // other provider makes every item fail.
            if (!(providerStorageLocation is ITordeniaStorageLocationProvider))
            {
                //not a valid storagelocation providerc
                return false;
            }

            foreach (var info in listInfoAboutItems.Values)
            {
                s_log.DebugFormat("Checking if item '{0}' can be stored on storage location with code '{1}'",
                                  info.ItemCode, storageLocationCode);
                
                // Logistic carriers skip every check here, so they can always be stored as far as
                // this method decides.
                if (!info.IsLogisticCarrier)
                {
                    if (storageLocationIsForLogisticCarriers)
                    {
                        // The item's Status is written into the caller's dictionary as a side
                        // effect of the check.
                        itemCodesQuantityItriKeysBatchNums[info.ItemCode].Status =
                            TordeniaStorageLocationCanItemBeStored.LocationIsForLogisticCarriers;
                        canBeStored = false;
                    }

                    if (!((ITordeniaStorageLocationProvider) providerStorageLocation).CanItemBeStoredOnStorageLocation(
                        storageLocation, info.ItemCode, itemCodesQuantityItriKeysBatchNums[info.ItemCode]))
                        canBeStored = false;

                    //If item has zones configured, and location is assigned to a zone, then the intersection of those two zonetype lists should cover all zonetypes of the item
                    if (info.ListOfZoneTypes != null && info.ListOfZoneTypes.Count > 0)
                    {
                        if (storageLocation.TordeniaZoneCode != null)
                        {
                            var zoneTypeList =
                                provOseZone.GetCachedZoneTypesForZone(storageLocation.TordeniaZoneCode);
                            // Every zone type of the item must be present on the zone. For
                            // example, an item needing {A, B} on a zone with {A, C} intersects to
                            // {A}; the count is 1 rather than 2, so the item is rejected. A zone
                            // with no known types also rejects.
                            if (zoneTypeList == null || info.ListOfZoneTypes.Intersect(zoneTypeList).Count() != info.ListOfZoneTypes.Count)
                            {
                                s_log.DebugFormat(
                                    "The item with code '{0}' can NOT be stored on location with code '{1}' because the zone types don't match",
                                    info.ItemCode, storageLocationCode);
                                canBeStored = false;
                            }
                        }
                        else
                        {
                            // An item that requires zone types cannot go on a location outside any
                            // zone.
                            s_log.DebugFormat(
                                "The item with code '{0}' can NOT be stored on location with code '{1}' because the location is not in zone",
                                info.ItemCode, storageLocationCode);
                            canBeStored = false;
                        }
                    }
                }
            }
            return canBeStored;
        }

        /// <summary>
        /// Retrieves available items of the given item for the storage location with given code. Item selection sorting and quantity 
        /// locking mechanism is defined in the consumption algorithm defined in the locations group.
        /// Method returns items to be consumed in collection. Vital fields for the verification process are included in the InventoryItemInfo
        /// structure.
        /// </summary>
        /// <param name="storLocCode">Storage location for which the available items are to be retrieved</param>
        /// <param name="sboWhsCode">SBO warehouse code</param>
        /// <param name="itemCode">The item code of the item for which the available items are to be retrieved.</param>
        /// <param name="batchNumber">The batch number of the items.</param>
        /// <param name="bestBeforeDate">The best before date of the items.</param>
        /// <param name="luid">The LUID of the items</param>
        /// <param name="qualityStatusCode">Quality status code of the items</param>
        /// <param name="quantity">The maximum quantity to be consumed calculated from bom or final product.</param>
        /// <param name="useStockFromNonTordeniaWarehouse">True or false if the warehouse is required.</param>
        /// <param name="isFullQuantity">Returns bool flag indicating whether there is enough quantity for be consumed.</param>
        /// <returns>Collection of item informations that have available quantity and are going to be consumed. Each item is with 
        /// it's quantity to be consumed so it won't exceed the total maximum item quantity.</returns>
        public Collection<InventoryItemInfo> GetItemsToConsume(string storLocCode, string sboWhsCode,
            string itemCode, string batchNumber, DateTime? bestBeforeDate, int? luid, string qualityStatusCode,
            double quantity, bool useStockFromNonTordeniaWarehouse, out bool isFullQuantity)
        {
            // An empty batch number or quality status means no filter, so null collections are
            // passed instead of lists holding an empty string.
            Collection<string> batchNumbers = null;
            if (!String.IsNullOrEmpty(batchNumber))
            {
                batchNumbers = new Collection<string>();
                batchNumbers.Add(batchNumber);
            }
            Collection<string> qualityStatusCodes = null;
            if (!String.IsNullOrEmpty(qualityStatusCode))
            {
                qualityStatusCodes = new Collection<string>();
                qualityStatusCodes.Add(qualityStatusCode);
            }

            // The lock reference is null here, so the algorithm applies no document lock from this
            // overload.
            return GetItemsToConsumeExtended(storLocCode, sboWhsCode, itemCode, batchNumbers, bestBeforeDate, luid,
                qualityStatusCodes, null, quantity, useStockFromNonTordeniaWarehouse, out isFullQuantity);
        }

        /// <summary>
        /// Retrieves available items of the given item for the storage location with given code. Item selection sorting and quantity 
        /// locking mechanism is defined in the consumption algorithm defined in the locations group.
        /// Method returns items to be consumed in collection. Vital fields for the verification process are included in the InventoryItemInfo
        /// structure.
        /// </summary>
        /// <param name="storLocCode">Storage location for which the available items are to be retrieved</param>
        /// <param name="sboWhsCode">SBO warehouse code</param>
        /// <param name="itemCode">The item code of the item for which the available items are to be retrieved.</param>
        /// <param name="batchNumbers">The batch number of the items.</param>
        /// <param name="bestBeforeDate">The best before date of the items.</param>
        /// <param name="luid">The LUID of the items</param>
        /// <param name="qualityStatusCodes">Quality status code of the items</param>
        /// <param name="lockedByDocRefOrFree">If supplied then consumation algorithm will own or check this doc ref of lock.</param>
        /// <param name="quantity">The maximum quantity to be consumed calculated from bom or final product.</param>
        /// <param name="useStockFromNonTordeniaWarehouse">True or false if the warehouse is required.</param>
        /// <param name="isFullQuantity">Returns bool flag indicating whether there is enough quantity for be consumed.</param>
        /// <returns>Collection of item informations that have available quantity and are going to be consumed. Each item is with 
        /// it's quantity to be consumed so it won't exceed the total maximum item quantity.</returns>
        public Collection<InventoryItemInfo> GetItemsToConsumeExtended(string storLocCode, string sboWhsCode,
            string itemCode, Collection<string> batchNumbers, DateTime? bestBeforeDate, int? luid,
            Collection<string> qualityStatusCodes, DocumentRef lockedByDocRefOrFree, double quantity,
            bool useStockFromNonTordeniaWarehouse, out bool isFullQuantity)
        {
            // With no per-call cache, the algorithm comes only from the static per-location cache.
            return GetItemsToConsumeExtended(storLocCode, sboWhsCode, itemCode, batchNumbers, bestBeforeDate, luid,
                qualityStatusCodes, lockedByDocRefOrFree, quantity, useStockFromNonTordeniaWarehouse, out isFullQuantity, null);
        }


        /// <summary>
        /// Retrieves available items of the given item for the storage location with given code. Item selection sorting and quantity 
        /// locking mechanism is defined in the consumption algorithm defined in the locations group.
        /// Method returns items to be consumed in collection. Vital fields for the verification process are included in the InventoryItemInfo
        /// structure.
        /// </summary>
        /// <param name="storLocCode">Storage location for which the available items are to be retrieved</param>
        /// <param name="sboWhsCode">SBO warehouse code</param>
        /// <param name="itemCode">The item code of the item for which the available items are to be retrieved.</param>
        /// <param name="batchNumbers">The batch number of the items.</param>
        /// <param name="bestBeforeDate">The best before date of the items.</param>
        /// <param name="luid">The LUID of the items</param>
        /// <param name="qualityStatusCodes">Quality status code of the items</param>
        /// <param name="lockedByDocRefOrFree">If supplied then consumation algorithm will own or check this doc ref of lock.</param>
        /// <param name="quantity">The maximum quantity to be consumed calculated from bom or final product.</param>
        /// <param name="useStockFromNonTordeniaWarehouse">True or false if the warehouse is required.</param>
        /// <param name="isFullQuantity">Returns bool flag indicating whether there is enough quantity for be consumed.</param>
        /// <param name="consumptionAlgorithmsCached">Cached consumption algorithms to reuse across multiple calls.</param>
        /// <returns>Collection of item informations that have available quantity and are going to be consumed. Each item is with 
        /// it's quantity to be consumed so it won't exceed the total maximum item quantity.</returns>
        public Collection<InventoryItemInfo> GetItemsToConsumeExtended(string storLocCode, string sboWhsCode,
            string itemCode, Collection<string> batchNumbers, DateTime? bestBeforeDate, int? luid,
            Collection<string> qualityStatusCodes, DocumentRef lockedByDocRefOrFree, double quantity,
            bool useStockFromNonTordeniaWarehouse, out bool isFullQuantity, TordeniaDictionary<string, IConsumptionAlgorithm> consumptionAlgorithmsCached)
        {
            // Set first because the out parameter must be assigned even when no algorithm is
            // found.
            isFullQuantity = false;
            IConsumptionAlgorithm consumptionAlgorithm;
            if (consumptionAlgorithmsCached == null)
            {
                // Without a caller cache, the static per-location cache in GetConsumptionAlgorithm
                // is used directly.
                consumptionAlgorithm = GetConsumptionAlgorithm(storLocCode);
            }
            else if (!consumptionAlgorithmsCached.TryGetValue(storLocCode, out consumptionAlgorithm))
            {
                consumptionAlgorithm = GetConsumptionAlgorithm(storLocCode);
                // Stored under the location code, including a null result, so later calls with the
                // same cache skip the lookup.
                consumptionAlgorithmsCached?.Add(storLocCode, consumptionAlgorithm);
            }
            if (consumptionAlgorithm != null)
            {
                // Algorithm instances are shared through the caches, so the connection is
                // reassigned on every call before use.
                lock (consumptionAlgorithm)
                {
                    consumptionAlgorithm.Connection = Connection;
                    return consumptionAlgorithm.GetItemsToConsume(storLocCode, sboWhsCode, itemCode, batchNumbers, bestBeforeDate, luid, qualityStatusCodes, lockedByDocRefOrFree, quantity, useStockFromNonTordeniaWarehouse, out isFullQuantity);
                }
            }
            else
            {
                // Null means no algorithm could be created; callers must handle null as well as an
                // empty collection. isFullQuantity stays false.
                return null;
            }
        }

        /// <summary>
        /// Gets the active storage locations to be put into TordeniaOseStorageLocationProvider.
        /// </summary>
        /// <param name="tordeniaWarehouseCode">The tordenia warehouse code.</param>
        /// <returns></returns>
        public TordeniaActiveStorageLocationsView GetActiveStorageLocations(string tordeniaWarehouseCode)
        {
            // Returns a view object filled from one query, with no caching.
            var command = new TordeniaCommandProviderInternal(Connection);
            return command.RunQuery<Fensanix.Sbo.Logex.Data.ViewObjects.TordeniaActiveStorageLocationsView>(
                    SboCommands.GetQueryGetAllActiveStorageLocations(tordeniaWarehouseCode,
                                                                     Connection.DbCultureInfo));
        }

        /// <summary>
        /// Gets the active locations where the lineup can take place
        /// </summary>
        /// <param name="tordeniaWarehouseCode"></param>
        /// <returns></returns>
        public TordeniaActiveStorageLocationsView GetActiveCanBeLinedUpStorageLocations(string tordeniaWarehouseCode)
        {
            var command = new TordeniaCommandProviderInternal(Connection);
            return command.RunQuery<Fensanix.Sbo.Logex.Data.ViewObjects.TordeniaActiveStorageLocationsView>(
                    SboCommands.GetQueryGetAllActiveCanBeLinedUpStorageLocations(tordeniaWarehouseCode,
                                                                     Connection.DbCultureInfo));
        }

        /// <summary>
        /// Get locations that can be destination in ASRS proccesses as destination or transfer or landing
        /// </summary>
        /// <param name="tordeniaWarehouseCode"></param>
        /// <returns></returns>
        public TordeniaActiveStorageLocationsView GetActiveCanBeInputLocationForASRS(string tordeniaWarehouseCode, string asrsCode, string parent)
        {
            var command = new TordeniaCommandProviderInternal(Connection);
            return command.RunQuery<Fensanix.Sbo.Logex.Data.ViewObjects.TordeniaActiveStorageLocationsView>(
                    SboCommands.GetQueryGetAllActiveCanBeInputLocationForASRS(tordeniaWarehouseCode, asrsCode, parent,
                                                                     Connection.DbTool));
        }

        /// <summary>
        /// Same as the input variant, but with no ASRS code filter.
        /// </summary>
        public TordeniaActiveStorageLocationsView GetActiveCanBeOutputLocationForASRS(string tordeniaWarehouseCode, string parent)
        {
            var command = new TordeniaCommandProviderInternal(Connection);
            return command.RunQuery<Fensanix.Sbo.Logex.Data.ViewObjects.TordeniaActiveStorageLocationsView>(
                    SboCommands.GetQueryGetAllActiveCanBeOutputLocationForASRS(tordeniaWarehouseCode, parent,
                                                                     Connection.DbTool));
        }

        /// <summary>
        /// Get locations that can be destination in ASRS proccesses as destination or transfer or landing for replenishment proccess
        /// </summary>
        /// <param name="tordeniaWarehouseCode"></param>
        /// <returns></returns>
        public TordeniaActiveStorageLocationsView GetActiveCanBeInputLocationForASRSReplenishment(string tordeniaWarehouseCode, string asrsCode)
        {
            var command = new TordeniaCommandProviderInternal(Connection);
            return command.RunQuery<Fensanix.Sbo.Logex.Data.ViewObjects.TordeniaActiveStorageLocationsView>(
                    SboCommands.GetQueryGetAllActiveCanBeInputLocationForASRSReplenishment(tordeniaWarehouseCode, asrsCode,
                                                                     Connection.DbTool));
        }

        #region Code for retrieving consumption algorithms

        /// <summary>
        /// Retrieves instance of consumption algorithm object for given location.
        /// </summary>
        /// <param name="locationCode">Location code of location for which the consumption algorithm is to be retrieved.</param>
        /// <returns>Consumption algorithm defined in the storage location group.</returns>
        IConsumptionAlgorithm GetConsumptionAlgorithm(string locationCode)
        {
            // An empty location code gets a new FEFO instance each time and bypasses the cache.
            if (string.IsNullOrEmpty(locationCode))
            {
                return new FEFOConsummationAlgorithm();
            }

            // The algorithm is cached per location for the process lifetime and is not cleared by
            // ClearCache.
            if (!s_listOfConsumptionAlgorithms.ContainsKey(locationCode))
            {
                IConsumptionAlgorithm consumptionAlgorithm = null;
                var query = SboCommands.GetConsumptionAlgorithmFromSiloTank(locationCode, Connection.DbTool);

                using (var recordset = SboRecordsetHelper.RunQuery(s_log, query, Connection))
                {

                    // A location with no group algorithm row falls back to FEFO. A row whose
                    // extension is missing or whose type cannot be resolved caches null instead.
                    if (!recordset.EoF)
                    {
                        var prov = new TordeniaExtensionProvider(Connection);
                        // The column name is spelled as it appears in the query result and must
                        // stay in step with it.
                        using (var extension = prov.GetBO(recordset.GetTypedValue<string>("ConsummationAlgorithm")))
                        {
                            if (extension != null)
                            {
                                var clazzType = extension.Type;
                                Type type = Type.GetType(clazzType);
                                if (type == null)
                                {
                                    s_log.ErrorFormat("Consumption - The consumption algorithm of type '{0}' can NOT be found.", clazzType);
                                }
                                else
                                {
                                    // The type needs a public parameterless constructor and must
                                    // implement IConsumptionAlgorithm, or creation throws and
                                    // nothing is cached.
                                    consumptionAlgorithm =
                                        (IConsumptionAlgorithm)Activator.CreateInstance(type);
                                }
                            }
                        }
                    }
                    else
                    {
                        consumptionAlgorithm =
                            new FEFOConsummationAlgorithm();
                    }
                }
                // A null result is cached too, so a misconfigured location is logged once and then
                // returns null silently.
                s_listOfConsumptionAlgorithms.Add(locationCode, consumptionAlgorithm);
            }
            return s_listOfConsumptionAlgorithms[locationCode];
        }

        #endregion

        #region cachereset

        /// <summary>
        /// Only the code-to-type cache is reset; algorithms, quality statuses, scanned values and
        /// the controller type stay cached.
        /// </summary>
        public static void ClearCache()
        {
            s_listOfObjTypes.Clear();
        }

        #endregion

        /// <summary>
        /// These three members delegate to the general storage location provider on the same
        /// connection.
        /// </summary>
        public bool IsLocationLocked(string locationCode)
        {
            var p = new TordeniaOseStorageLocationGeneralProvider(Connection);
            return p.IsLocationLocked(locationCode);
        }

        public bool BlockedMoveWhenNotEmpty(string locationCode)
        {
            var p = new TordeniaOseStorageLocationGeneralProvider(Connection);
            return p.BlockedMoveWhenNotEmpty(locationCode);
        }

        public bool DirectConsumptionLinedUpLocation(string locationCode)
        {
            var p = new TordeniaOseStorageLocationGeneralProvider(Connection);
            return p.DirectConsumptionLinedUpLocation(locationCode);
        }

        public Collection<string> GetActivePickLocationsAsCollection()
        {
            var locations = new Collection<string>();
            // Only the Code column is read; the order is whatever the query returns.
            var query = SboCommands.GetQueryGetAllActivePickLocations(Connection.DbCultureInfo);
            using (var recordset = SboRecordsetHelper.RunQuery(s_log, query, Connection))
            {
                while (!recordset.EoF)
                {
                    locations.Add(recordset.GetTypedValue<string>("Code"));
                    recordset.MoveNext();
                }
            }
            return locations;
        }

        public TordeniaDictionary<string, string> GetQualityStatusForLocationList()
        {
            // Refreshed when the cache is missing or older than ten minutes. For example, a fill
            // at 10:00 is served until just after 10:10.
            if (s_locationsWithQualityStatus == null ||
                s_lastUpdateOfLocationsWithQualityStatus < DateTime.Now.AddMinutes(-10))
            {
                // HANA compares codes case-sensitively, so the lookup matches case exactly there;
                // other servers ignore case.
                s_locationsWithQualityStatus =
                    new TordeniaDictionary<string, string>(Connection.DbTool.DbServerType == DbServerType.HANA
                                                          ? StringComparer.Ordinal
                                                          : StringComparer.OrdinalIgnoreCase);
                // The timestamp is set before the query, so a query failure still leaves a new,
                // empty dictionary in place until the next refresh.
                s_lastUpdateOfLocationsWithQualityStatus = DateTime.Now;
                var query = SboCommands.GetLocationsWithQualityStatus(Connection.DbTool);
                using (var recordset = SboRecordsetHelper.RunQuery(s_log, query, Connection))
                {
                    while (!recordset.EoF)
                    {
                        // Add throws on a duplicate code, including codes that differ only in case
                        // on servers that ignore case.
                        s_locationsWithQualityStatus.Add(recordset.GetTypedValue<string>("Code"),
                                                         recordset.GetTypedValue<string>("QualityStatusCode"));
                        recordset.MoveNext();
                    }
                }
            }
            return s_locationsWithQualityStatus;
        }

        public string GetQualityStatusForLocation(string locationCode, string defaultQualityStatus)
        {
            GetQualityStatusForLocationList();
            // Locations with no configured quality status get the caller's default.
            if (!s_locationsWithQualityStatus.ContainsKey(locationCode))
            {
                return defaultQualityStatus;
            }
            return s_locationsWithQualityStatus[locationCode];
        }

        /// <summary>
        /// Returns null when the location's provider does not implement
        /// ITordeniaStorageLocationProvider.
        /// </summary>
        public TordeniaLinkLocationPutAwayZone GetNewPutAwayZone(TordeniaOseStorageLocationBase ose)
        {
            var provider = SboBusinessObjectHelper.GetProvider(ose.GetType());
            provider.Connection = Connection;

            return (provider as ITordeniaStorageLocationProvider)?.GetNewPutAwayZone(ose);
        }

        public Collection<LocationInfo> GetSuggestedLocations(
            Fensanix.Sbo.Logex.Data.Generators.LocationController.LocationRequestType locationRequestType,
            LocationSuggestionRequest request, string destinationTordeniaWhsCode, out bool usingSuggestions,
            out TordeniaDictionary<string, LocationInfo> listOfLocationInfosAsDictionary)
        {
            usingSuggestions = false;
            listOfLocationInfosAsDictionary = null;

            ILocationController controller = GetLocationController();

            var parameters = GetParametersLocationController();
            Collection<LocationInfo> returnData = null;
            // With no controller or no parameters the result is null and usingSuggestions stays
            // false, so callers must handle null.
            if (controller != null && parameters != null)
            {
                returnData = controller.GetSuggestedLocations(parameters, locationRequestType,
                    request, destinationTordeniaWhsCode, out usingSuggestions,
                    out listOfLocationInfosAsDictionary);
            }

            return returnData;
        }

        private static Type s_locationControllerType = null;

        /// <summary>
        /// Only the resolved type is cached. Each call creates a new controller bound to this
        /// provider's connection.
        /// </summary>
        public ILocationController GetLocationController()
        {
            if (s_locationControllerType == null)
            {
                // The check is repeated inside the lock so only one thread loads the type. The
                // lock is on this instance, so threads using different providers are not
                // serialized.
                lock (this)
                {
                    if (s_locationControllerType == null)
                    {
                        //Find TordeniaPropery from property table first, because the location controller is not on the warehouse level
                        var prop = ((SboBOProvider<TordeniaProperty>) 
                                                        new TordeniaPropertyProvider(Connection)).GetBO("LCTRL");

                        var prov = new TordeniaExtensionProvider(Connection);

                        using (var extension = prov.GetBO(prop.ExtensionCode))
                        {
                            if (extension != null)
                            {
                                var clazzType = extension.Type;
                                // If the type cannot be resolved, it stays null and the lookup
                                // runs again on the next call.
                                s_locationControllerType = Type.GetType(clazzType);
                                if (s_locationControllerType == null)
                                {
                                    s_log.ErrorFormat("Location controller - The location controller of type '{0}' can NOT be found.", clazzType);
                                }
                            }
                            else
                            {
                                s_log.ErrorFormat("Location controller - No location controller is set.");
                            }
                        }
                    }
                }
            }

            if (s_locationControllerType != null)
            {
                // The type must have a public parameterless constructor and implement
                // ILocationController.
                ILocationController controller = (ILocationController) Activator.CreateInstance(s_locationControllerType);
                controller.Connection = Connection;
                return controller;
            }
            else
            {
                return null;
            }
        }

        public TordeniaDictionary<string, TordeniaParameterValue> GetParametersLocationController()
        {
            var prov = new TordeniaParameterValueProvider(Connection);

            // The parameter key matches the property key used to find the controller.
            return prov.GetParameterValuesAsDictionary("LCTRL", true, true, true, true);
        }

        /// <summary>
        /// Converts list of me location infos to the location data set.
        /// </summary>
        /// <param name="list">List to convert.</param>
        /// <returns>Location data set that can be sent to the device.</returns>
        public static DataSet ConvertLocationInfoListToLocationDataSet(Collection<LocationInfo> list)
        {
            var dataSet = new DataSet();
            // The table name "Location" is expected by the device side.
            dataSet.Tables.Add("Location");

            // Add columns that Extended Logistics knows
            foreach (var colDef in Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets.LocationDataSet.Columns.ALL)
            {
                // Only the first declared type of each column definition is used.
                dataSet.Tables["Location"].Columns.Add(colDef.Name, colDef.Types[0]);
            }

            // Add additional columns
            dataSet.Tables["Location"].Columns.Add(
                Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets.LocationDataSet.Columns.
                    FREE_SPACE_FOR_LOG_UNITS.Name,
                Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets.LocationDataSet.Columns.
                    FREE_SPACE_FOR_LOG_UNITS.Types[0]);
            dataSet.Tables["Location"].Columns.Add(
                Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets.LocationDataSet.Columns.IS_EMPTY.
                    Name,
                Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets.LocationDataSet.Columns.IS_EMPTY.
                    Types[0]);


            // Stored as "Y" or "N" text rather than a boolean, to match the device format.
            dataSet.Tables["Location"].Columns.Add("BlockMoveWhenNotEmpty", typeof (string));

            // A null list gives a table with columns but no rows.
            if (list != null)
            {
                foreach (LocationInfo loc in list)
                {
                    var dsRow = dataSet.Tables["Location"].Rows.Add();
                    dsRow[Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets.LocationDataSet.Columns.CODE.Name] = loc.LocationCode;
                    dsRow[Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets.LocationDataSet.Columns.DESCRIPTION.Name] = loc.LocationName;
                    // A missing free space leaves the cell as DBNull rather than zero.
                    if (loc.FreeSpaceForLogUnits != null)
                    {
                        dsRow[Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets.LocationDataSet.Columns.FREE_SPACE_FOR_LOG_UNITS.Name] = loc.FreeSpaceForLogUnits;
                    }
                    dsRow[Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets.LocationDataSet.Columns.IS_EMPTY.Name] = loc.IsEmpty;
                    dsRow[Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets.LocationDataSet.Columns.WAREHOUSECODE.Name] = loc.TordeniaWhsCode;
                    dsRow[Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets.LocationDataSet.Columns.WAREHOUSENAME.Name] = loc.TordeniaWhsName;
                    dsRow["BlockMoveWhenNotEmpty"] = loc.BlockMoveWhenNotEmpty ? "Y" : "N";
                }
            }

            return dataSet;
        }


        #region Barcode - pre implementation

        public string GetLocationCodeFromScannedValue(string scannedCode)
        {
            return GetLocationCodeFromScannedValue(scannedCode, scannedCode);
        }

        public string GetLocationCodeFromScannedValue(string scannedCode, string defaultCode)
        {
            // Empty scans return the default with no query.
            if (string.IsNullOrEmpty(scannedCode)) return defaultCode;
            if (!s_listOfLocationCodesByScannedValue.ContainsKey(scannedCode))
            {
                string query = SboCommands.GetLocationCodeFromScannedValue(scannedCode, Connection.DbTool);
                using (var recordset = SboRecordsetHelper.RunQuery(s_log, query, Connection))
                {
                    // Only a unique match is cached. Zero or several matches return the default
                    // and are queried again on the next scan.
                    if (recordset.RecordCount == 1)
                    {
                        s_listOfLocationCodesByScannedValue.Add(scannedCode, recordset.GetTypedValue<string>("Code"));
                    }
                    else if (recordset.RecordCount > 1)
                    {
                        s_log.InfoFormat("Scanned code {0} returned multiple location rows. This should not be possible. So returning the default code '{1}'.", scannedCode, defaultCode);
                        return defaultCode;
                    }
                    else
                    {
                        return defaultCode;
                    }
                }
            }

            // After the block above, a miss has already returned, so this branch normally finds
            // the cached entry.
            return s_listOfLocationCodesByScannedValue.ContainsKey(scannedCode)
                       ? s_listOfLocationCodesByScannedValue[scannedCode]
                       : defaultCode;
        }

        #endregion
    }
}
