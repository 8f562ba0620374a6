/*
 * LocationController ranks storage locations in a destination warehouse for items that are being
 * moved or put away. GetSuggestedLocations reads extension parameters and the warehouse setting,
 * then refreshes three static caches through SetCachedData: zone codes, quality statuses allowed
 * on pick locations, and fixed items per location. It then runs a chain of queries for zone types,
 * the oldest batch, fixed locations, the first put-away zone and candidate storage locations. Each
 * candidate row goes into one of four buckets: empty fixed, other, used or source locations. The
 * buckets are joined in that order to form the result. The caches are static, so all instances
 * share them, and they are reloaded together once two hours have passed;
 * IsLocationAllowedForFixedItems reads the fixed-items cache, so SetCachedData must run before it.
 */
using KnownDataSets = Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SlimScreen.Interfaces.Definitions;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Fensanix.Sbo.Logex.Data.Generators.LocationController
{
    /// <summary>
    /// Provides methods for suggesting storage locations.
    /// </summary>
    public class LocationController : SboProvider, ILocationController
    {
        #region Fields
        /// <summary>
        /// A static instance of the logger that will write logs to a file.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Time when the cached data was refreshed.
        /// </summary>
        private static DateTime s_dtCache = DateTime.Now;

        /// <summary>
        /// Cached codes of all zones.
        /// </summary>
        private static Collection<string> s_listOfZones;

        /// <summary>
        /// Cached quality statuses that can be put on a pick location.
        /// </summary>
        private static Collection<string> s_listOfQualityStatussesAllowedOnPickLocation;

        /// <summary>
        /// Cached fixed items per location code.
        /// </summary>
        private static TordeniaDictionary<string, Collection<string>> s_fixedItems;
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the LocationController class.
        /// </summary>
        public LocationController() { }

        /// <summary>
        /// Initializes a new instance of the LocationController class.
        /// </summary>
        /// <param name="conn">Holds a connection to the database.</param>
        public LocationController(TordeniaDbConnection conn) { this.Connection = conn; }
        #endregion

        #region Methods
        /// <summary>
        /// Gets the suggested locations for the items to move.
        /// </summary>
        /// <param name="parameters">Extension parameters.</param>
        /// <param name="locationRequestType">Type of the location request.</param>
        /// <param name="request">The location suggestion request.</param>
        /// <param name="destinationTordeniaWhsCode">Destination warehouse code.</param>
        /// <param name="usingSuggestions">Indicates whether location suggestions are used.</param>
        /// <param name="listOfLocationInfosAsDictionary">The suggested locations by location code.</param>
        /// <returns>The suggested locations, or null when no suggestions are used.</returns>
        public Collection<LocationInfo> GetSuggestedLocations(TordeniaDictionary<string, TordeniaParameterValue> parameters, LocationRequestType locationRequestType, LocationSuggestionRequest request, string destinationTordeniaWhsCode, out bool usingSuggestions, out TordeniaDictionary<string, LocationInfo> listOfLocationInfosAsDictionary)
        {
            // The result stays null on both early returns, and so does the out dictionary, so
            // callers get null rather than an empty collection when suggestions are off.
            Collection<LocationInfo> suggestedLocations = null;
            listOfLocationInfosAsDictionary = null;
            // Replaced by an empty collection so that the later Contains checks need no null test;
            // this changes the caller's request object.
            if (request.ListOfExcludedLocationCodes == null)
            {
                request.ListOfExcludedLocationCodes = new Collection<string>();
            }

            // Default ordering puts locations without inventory rows first, because a count of 0
            // sorts as 0. Missing zone sequences are pushed last through 999999999. Location
            // sequence is negated when the zone's descending flag is 'Y', and code breaks ties.
            // Example: sequences 10 and 20 in a descending zone become -10 and -20, so 20 is
            // listed first.
            string defaultOrderByClause = "CASE COUNT( \"TORDENIA_INVT\".\"InternalKey\" ) WHEN 0 THEN 0 ELSE 1 END, ISNULL(\"PAZ\".\"Sequence\", 999999999),CASE WHEN \"PAZ\".\"SortPickSequenceDescending\" = 'Y' THEN \"TORDENIA_OSSL\".\"Sequence\" *-1 ELSE \"TORDENIA_OSSL\".\"Sequence\"  END,\"TORDENIA_OSSL\".\"Code\"";
            // The same clause with IFNULL in place of ISNULL is used for HANA servers; every other
            // server type keeps the ISNULL form.
            if (this.Connection.ConnectionStringObject.ServerType == SboServerType.HANA)
            {
                defaultOrderByClause = "CASE COUNT( \"TORDENIA_INVT\".\"InternalKey\" ) WHEN 0 THEN 0 ELSE 1 END, IFNULL(\"PAZ\".\"Sequence\", 999999999),CASE WHEN \"PAZ\".\"SortPickSequenceDescending\" = 'Y' THEN \"TORDENIA_OSSL\".\"Sequence\" *-1 ELSE \"TORDENIA_OSSL\".\"Sequence\"  END,\"TORDENIA_OSSL\".\"Code\"";
            }

            // The out value is assigned here so it holds a value before either early return; the
            // parameter defaults to false when absent.
            usingSuggestions = TordeniaParameterValueProvider.GetParameterValue<bool>(parameters, "LC-USL", false);
            bool allowToSuggestEmptyFixedPickLocation = TordeniaParameterValueProvider.GetParameterValue<bool>(parameters, "LC-ASEFP", true);
            bool allowToSuggestPickLocations = false;
            bool hasQualityStatusNotAllowedOnPickLocation = false;
            bool forceFirstSuggestedLocation = true;
            string orderByClause = null;

            // Move-type requests and put-away each read their own parameter set. Any other request
            // type keeps pick locations disallowed, forcing on and orderByClause null, and that
            // null clause is passed to the candidate query.
            switch (locationRequestType)
            {
                case LocationRequestType.AdHocMove:
                case LocationRequestType.AdHocPartialMove:
                case LocationRequestType.MoveOrder:
                    allowToSuggestPickLocations = TordeniaParameterValueProvider.GetParameterValue<bool>(parameters, "LC-ASPM", false);
                    forceFirstSuggestedLocation = TordeniaParameterValueProvider.GetParameterValue<bool>(parameters, "LC-FFSLM", true);
                    orderByClause = TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "LC-OBM", defaultOrderByClause);
                    break;
                case LocationRequestType.PutAway:
                    allowToSuggestPickLocations = TordeniaParameterValueProvider.GetParameterValue<bool>(parameters, "LC-ASPP", false);
                    forceFirstSuggestedLocation = TordeniaParameterValueProvider.GetParameterValue<bool>(parameters, "LC-FFSLP", true);
                    orderByClause = TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "LC-OBPA", defaultOrderByClause);
                    break;
            }

            // With the parameter off, the method returns null before doing any database work.
            if (!usingSuggestions)
            {
                return suggestedLocations;
            }

            // The destination warehouse's own setting can still turn suggestions off, and it
            // overwrites the out value read from the parameters.
            TordeniaOseProvider oseProvider = new TordeniaOseProvider(this.Connection);
            TordeniaOseWarehouseInfo warehouseInfo = oseProvider.GetTordeniaWarehouseInfo(destinationTordeniaWhsCode);
            usingSuggestions = warehouseInfo.UseLocationSuggestions;
            if (!usingSuggestions)
            {
                return suggestedLocations;
            }

            TordeniaOseStorageLocationProvider storageLocationProvider = new TordeniaOseStorageLocationProvider(this.Connection);
            TordeniaItemAllConnectionsProvider itemProvider = new TordeniaItemAllConnectionsProvider(this.Connection);
            // These four collections are the buckets that are joined at the end, and the
            // dictionary indexes every accepted location by its code.
            Collection<LocationInfo> otherLocations = new Collection<LocationInfo>();
            listOfLocationInfosAsDictionary = new TordeniaDictionary<string, LocationInfo>();
            Collection<string> itemCodes = new Collection<string>();
            Collection<string> sourceLocationCodes = new Collection<string>();
            Collection<LocationInfo> sourceLocations = new Collection<LocationInfo>();
            Collection<string> emptyFixedLocationCodes = new Collection<string>();
            Collection<LocationInfo> emptyFixedLocations = new Collection<LocationInfo>();
            Collection<LocationInfo> usedLocations = new Collection<LocationInfo>();
            Collection<string> fixedLocationCodes = new Collection<string>();
            Collection<int> destinationLogUnitKeys = new Collection<int>();
            Collection<string> storageLocationTypes = new Collection<string>();

            // Must run before the loop below, which reads the quality status cache, and before
            // IsLocationAllowedForFixedItems reads the fixed-items cache.
            SetCachedData();

            foreach (MoveItemInfo itemToMove in request.ListOfItemsToMove)
            {
                if (!itemCodes.Contains(itemToMove.ItemCode))
                {
                    itemCodes.Add(itemToMove.ItemCode);
                }
                if (!sourceLocationCodes.Contains(itemToMove.SourceLocationCode))
                {
                    sourceLocationCodes.Add(itemToMove.SourceLocationCode);
                }
                // A line without a destination logistic unit is recorded as -1. For
                // AdHocPartialMove such lines are not counted. Example: lines with no key, no key
                // and key 7 give {7} (count 1) in a partial move, but {-1, 7} (count 2) for other
                // types. Only the count reaches the candidate query.
                int logUnitKey = itemToMove.DestinationLogisticUnitIdentKey ?? -1;
                if (!destinationLogUnitKeys.Contains(logUnitKey) && (locationRequestType != LocationRequestType.AdHocPartialMove || logUnitKey != -1))
                {
                    destinationLogUnitKeys.Add(logUnitKey);
                }
                // One line with a destination status outside the cached list flags the whole
                // request. Lines without a destination status never set the flag.
                if (!string.IsNullOrEmpty(itemToMove.DestinationQualityStatusCode) && !s_listOfQualityStatussesAllowedOnPickLocation.Contains(itemToMove.DestinationQualityStatusCode))
                {
                    hasQualityStatusNotAllowedOnPickLocation = true;
                }
            }

            // Keyed by item code; later lookups by itemToMove.ItemCode and singleItemCode index
            // this dictionary directly, so each code must be present in it.
            TordeniaDictionary<string, TordeniaItemInfo> itemInfos = itemProvider.GetCachedItemInfoInDictionary(itemCodes);
            string singleItemCode = null;
            MoveItemInfo singleItemToMove = null;
            foreach (TordeniaItemInfo itemInfo in itemInfos.Values)
            {
                // Logistic carriers are left out both of the storage location type list and of the
                // single-item-code check below.
                if (!string.IsNullOrEmpty(itemInfo.ItemStorageLocationType) && !itemInfo.IsLogisticCarrier && !storageLocationTypes.Contains(itemInfo.ItemStorageLocationType))
                {
                    storageLocationTypes.Add(itemInfo.ItemStorageLocationType);
                }
                if (!itemInfo.IsLogisticCarrier)
                {
                    if (string.IsNullOrEmpty(singleItemCode) || itemInfo.ItemCode == singleItemCode)
                    {
                        singleItemCode = itemInfo.ItemCode;
                    }
                    else
                    {
                        singleItemCode = null;
                    }
                }
            }
            // singleItemToMove stays set only when exactly one request line is a non-carrier item.
            // Example: a carrier line plus one line of item A keeps A's line. Two lines of A clear
            // it and stop the loop, and so does a request with no non-carrier line at all.
            foreach (MoveItemInfo itemToMove in request.ListOfItemsToMove)
            {
                if (!itemInfos[itemToMove.ItemCode].IsLogisticCarrier)
                {
                    if (singleItemToMove == null)
                    {
                        singleItemToMove = itemToMove;
                    }
                    else
                    {
                        singleItemToMove = null;
                        break;
                    }
                }
            }

            // The zone type codes of all requested items are gathered here so they can be passed
            // to the candidate location query.
            Collection<string> zoneTypeCodes = new Collection<string>();
            string query = SboCommands.GetZoneTypesForItems(itemCodes, this.Connection.DbTool);
            using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, this.Connection, (List<KeyValuePair<string, object>>)null))
            {
                while (!rs.EoF)
                {
                    zoneTypeCodes.Add(rs.GetTypedValue<string>("ZoneTypeCode"));
                    rs.MoveNext();
                }
            }

            bool canSuggestEmptyFixedLocation = false;
            // Empty fixed locations are considered only when the parameter allows it, one
            // non-carrier line and a single item code remain, and no line carries a quality status
            // that is barred from pick locations.
            if (allowToSuggestEmptyFixedPickLocation && !string.IsNullOrEmpty(singleItemCode) && singleItemToMove != null && !hasQualityStatusNotAllowedOnPickLocation)
            {
                TordeniaItemInfo singleItemInfo = itemInfos[singleItemCode];
                // For batch- or best-before-tracked items, the first row of the oldest-batch query
                // decides. The row's InternalKey must equal the line's transactional info key; a
                // line without a key fails this check. No row at all allows the empty fixed
                // location.
                if (singleItemInfo.HasBatchnumber || singleItemInfo.HasSecondBatchNumber || singleItemInfo.HasBestBeforeDate)
                {
                    query = SboCommands.GetOldestBatchOnBulkLocationForLocationSuggestions(destinationTordeniaWhsCode, singleItemCode, this.Connection.DbTool);
                    using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, this.Connection, (List<KeyValuePair<string, object>>)null))
                    {
                        if (!rs.EoF)
                        {
                            // The check reads and compares singleItemToMove; a line without a
                            // transactional info key cannot use an empty fixed location.
                            if (singleItemToMove.ItemTransactionalInfoKey.HasValue)
                            {
                                canSuggestEmptyFixedLocation = rs.GetTypedValue<int>("InternalKey") == singleItemToMove.ItemTransactionalInfoKey.Value;
                            }
                            else
                            {
                                canSuggestEmptyFixedLocation = false;
                            }
                        }
                        else
                        {
                            canSuggestEmptyFixedLocation = true;
                        }
                    }
                }
                else
                {
                    // Items without batch or best-before tracking may use an empty fixed location
                    // once the outer checks have passed.
                    canSuggestEmptyFixedLocation = true;
                }
            }

            // A row with an empty ItemCode is an empty fixed location. It becomes a candidate only
            // when allowed and not excluded. Every row's code, excluded or not, goes into
            // fixedLocationCodes.
            query = SboCommands.GetFixedLocations(destinationTordeniaWhsCode, itemCodes, this.Connection.DbTool);
            using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, this.Connection, (List<KeyValuePair<string, object>>)null))
            {
                while (!rs.EoF)
                {
                    string locationCode = rs.GetTypedValue<string>("Code");
                    if (canSuggestEmptyFixedLocation && string.IsNullOrEmpty(rs.GetTypedValue<string>("ItemCode")) && !request.ListOfExcludedLocationCodes.Contains(locationCode))
                    {
                        emptyFixedLocationCodes.Add(locationCode);
                    }
                    fixedLocationCodes.Add(locationCode);
                    rs.MoveNext();
                }
            }

            // The first-suggestion window starts open only when no empty fixed location was found.
            // Otherwise the empty fixed locations take the front of the list, and the locations
            // after them start out not allowed when forcing is on.
            bool isFirstSuggestion = emptyFixedLocationCodes.Count == 0;
            // With no fixed locations, each item's default location in the destination warehouse
            // is used instead. Values found in the cached zone list are skipped, because those are
            // zones rather than locations.
            if (fixedLocationCodes.Count == 0)
            {
                foreach (string itemCode in itemCodes)
                {
                    string defaultLocationCode;
                    if (itemInfos[itemCode].DefaultWarehouseLocationOrZone.TryGetValue(destinationTordeniaWhsCode, out defaultLocationCode) && !s_listOfZones.Contains(defaultLocationCode))
                    {
                        fixedLocationCodes.Add(defaultLocationCode);
                    }
                }
            }
            // When the first-put-away-zone query returns no row for the collected codes, all of
            // them are dropped, so the candidate query receives no fixed locations.
            if (fixedLocationCodes.Count > 0)
            {
                query = SboCommands.GetFirstPutAwayZone(fixedLocationCodes, this.Connection.DbTool);
                using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, this.Connection, (List<KeyValuePair<string, object>>)null))
                {
                    if (rs.EoF)
                    {
                        fixedLocationCodes.Clear();
                    }
                }
            }

            // A barred quality status overrides the pick-location parameter read in the switch.
            if (hasQualityStatusNotAllowedOnPickLocation)
            {
                allowToSuggestPickLocations = false;
            }

            // Row order from this query decides the order of locations within each bucket, since
            // rows are appended as they are read.
            query = SboCommands.GetStorageLocationForSuggestedLocations(destinationTordeniaWhsCode, zoneTypeCodes, allowToSuggestPickLocations, orderByClause, emptyFixedLocationCodes, fixedLocationCodes, destinationLogUnitKeys.Count, storageLocationTypes, this.Connection.DbTool);
            using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, this.Connection, (List<KeyValuePair<string, object>>)null))
            {
                while (!rs.EoF)
                {
                    string locationCode = rs.GetTypedValue<string>(KnownDataSets.LocationDataSet.Columns.CODE.Name);
                    int? freeSpaceForLogUnits = rs.GetTypedValue<int?>(KnownDataSets.LocationDataSet.Columns.FREE_SPACE_FOR_LOG_UNITS.Name);
                    // A code is accepted only once. Excluded locations are skipped, and so are
                    // locations fixed to items other than the requested non-carrier items.
                    if (!listOfLocationInfosAsDictionary.ContainsKey(locationCode) && !request.ListOfExcludedLocationCodes.Contains(locationCode) && IsLocationAllowedForFixedItems(locationCode, itemInfos))
                    {
                        LocationInfo locationInfo = new LocationInfo();
                        // With forcing on, only rows accepted while the window is open are
                        // allowed. The window closes once a location lands in otherLocations.
                        // Example: with no empty fixed locations, the first "other" location and
                        // any source or used rows read before it are allowed, and all later rows
                        // are not.
                        locationInfo.AllowedSuggestedLocation = isFirstSuggestion || !forceFirstSuggestedLocation;
                        locationInfo.BlockMoveWhenNotEmpty = rs.GetTypedValue<string>("BlockMoveWhenNotEmpty") == "Y";
                        locationInfo.FreeSpaceForLogUnits = freeSpaceForLogUnits;
                        // IS_EMPTY is converted to a string and compared with "1", so any other
                        // value, null included, counts as not empty.
                        locationInfo.IsEmpty = Convert.ToString(rs[KnownDataSets.LocationDataSet.Columns.IS_EMPTY.Name]) == "1";
                        locationInfo.LocationCode = locationCode;
                        locationInfo.LocationName = rs.GetTypedValue<string>(KnownDataSets.LocationDataSet.Columns.DESCRIPTION.Name);
                        locationInfo.TordeniaWhsCode = rs.GetTypedValue<string>(KnownDataSets.LocationDataSet.Columns.WAREHOUSECODE.Name);
                        locationInfo.TordeniaWhsName = rs.GetTypedValue<string>(KnownDataSets.LocationDataSet.Columns.WAREHOUSENAME.Name);
                        locationInfo.SboWhsCode = rs.GetTypedValue<string>("SboWhsCode");

                        bool canBeStored = true;
                        // The provider's storage check runs only until the first location has gone
                        // into otherLocations; later rows skip it. A failing row is not added to
                        // the dictionary or to any bucket.
                        if (otherLocations.Count == 0 && !storageLocationProvider.CanItemsBeStoredOnStorageLocation(locationInfo.LocationCode, request.ListOfItemsToMove))
                        {
                            canBeStored = false;
                        }
                        if (canBeStored)
                        {
                            listOfLocationInfosAsDictionary.Add(locationInfo.LocationCode, locationInfo);
                            // A location matching several buckets goes into the first that
                            // applies: empty fixed, then source, then used, then other. Empty
                            // fixed locations are always allowed, whatever the forcing setting.
                            if (emptyFixedLocationCodes.Contains(locationInfo.LocationCode))
                            {
                                locationInfo.AllowedSuggestedLocation = true;
                                emptyFixedLocations.Add(locationInfo);
                            }
                            else if (sourceLocationCodes.Contains(locationInfo.LocationCode))
                            {
                                sourceLocations.Add(locationInfo);
                            }
                            else if (request.ListOfUsedLocationCodes != null && request.ListOfUsedLocationCodes.Contains(locationInfo.LocationCode))
                            {
                                usedLocations.Add(locationInfo);
                            }
                            else
                            {
                                // Only a placement among the other locations closes the
                                // first-suggestion window.
                                isFirstSuggestion = false;
                                otherLocations.Add(locationInfo);
                            }
                        }
                    }
                    rs.MoveNext();
                }
            }

            // The final order is empty fixed, other, used, then source locations, so the source
            // locations come last.
            suggestedLocations = new Collection<LocationInfo>();
            foreach (LocationInfo locationInfo in emptyFixedLocations)
            {
                suggestedLocations.Add(locationInfo);
            }
            foreach (LocationInfo locationInfo in otherLocations)
            {
                suggestedLocations.Add(locationInfo);
            }
            foreach (LocationInfo locationInfo in usedLocations)
            {
                suggestedLocations.Add(locationInfo);
            }
            foreach (LocationInfo locationInfo in sourceLocations)
            {
                suggestedLocations.Add(locationInfo);
            }
            return suggestedLocations;
        }

        /// <summary>
        /// Checks whether the location may hold the items when it has fixed items.
        /// </summary>
        /// <param name="locationCode">Location code.</param>
        /// <param name="listOfItemInfos">Item infos by item code.</param>
        /// <returns>True when the items are allowed on the location.</returns>
        private static bool IsLocationAllowedForFixedItems(string locationCode, TordeniaDictionary<string, TordeniaItemInfo> listOfItemInfos)
        {
            // A location without an entry in the fixed-items cache accepts any items. One with an
            // entry rejects the request when any non-carrier item is missing from its list.
            // Example: L fixed to {A} rejects a request with A and B. An entry whose rows all had
            // an empty ItemCode has an empty list and rejects every non-carrier item.
            if (s_fixedItems.ContainsKey(locationCode))
            {
                foreach (TordeniaItemInfo itemInfo in listOfItemInfos.Values)
                {
                    if (!itemInfo.IsLogisticCarrier && !s_fixedItems[locationCode].Contains(itemInfo.ItemCode))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Fills or refreshes the cached data.
        /// </summary>
        private void SetCachedData()
        {
            // The cache expires two hours after the last refresh. s_dtCache starts when the type
            // is first used, so the first expiry comes two hours after that; caches that are still
            // null load regardless.
            bool isCacheExpired = s_dtCache.AddHours(2d) < DateTime.Now;
            SetFixedItems(isCacheExpired);
            SetZones(isCacheExpired);
            SetQualityStatusAllowedOnPick(isCacheExpired);
            // The timestamp moves only after all three loads return. If a load throws, the
            // timestamp stays and the next call tries the reload again.
            if (isCacheExpired)
            {
                s_dtCache = DateTime.Now;
            }
        }

        /// <summary>
        /// Fills the cached quality statuses that can be put on a pick location.
        /// </summary>
        /// <param name="isCacheExpired">Indicates whether the cache has expired.</param>
        private void SetQualityStatusAllowedOnPick(bool isCacheExpired)
        {
            // Reloaded when the cache is missing or expired; the provider is asked for the
            // statuses that carry the CanBePutOnPickLocation flag.
            if (s_listOfQualityStatussesAllowedOnPickLocation == null || isCacheExpired)
            {
                TordeniaQualityStatusProvider qualityStatusProvider = new TordeniaQualityStatusProvider(this.Connection);
                s_listOfQualityStatussesAllowedOnPickLocation = qualityStatusProvider.GetQualityStatusesAsCollection("CanBePutOnPickLocation");
            }
        }

        /// <summary>
        /// Fills the cached fixed items per location.
        /// </summary>
        /// <param name="isCacheExpired">Indicates whether the cache has expired.</param>
        private void SetFixedItems(bool isCacheExpired)
        {
            // Every location row becomes a key, even when its ItemCode is empty, so such a
            // location gets an empty item list that IsLocationAllowedForFixedItems checks against.
            if (s_fixedItems == null || isCacheExpired)
            {
                string query = SboCommands.GetAllFixedItems(this.Connection.DbTool);
                using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, this.Connection, (List<KeyValuePair<string, object>>)null))
                {
                    s_fixedItems = new TordeniaDictionary<string, Collection<string>>();
                    while (!rs.EoF)
                    {
                        string locationCode = rs.GetTypedValue<string>("Code");
                        string itemCode = rs.GetTypedValue<string>("ItemCode");
                        if (!s_fixedItems.ContainsKey(locationCode))
                        {
                            s_fixedItems.Add(locationCode, new Collection<string>());
                        }
                        if (!string.IsNullOrEmpty(itemCode))
                        {
                            s_fixedItems[locationCode].Add(itemCode);
                        }
                        rs.MoveNext();
                    }
                }
            }
        }

        /// <summary>
        /// Fills the cached zone codes.
        /// </summary>
        /// <param name="isCacheExpired">Indicates whether the cache has expired.</param>
        private void SetZones(bool isCacheExpired)
        {
            // The zone codes only serve to keep zones out of the default-location fallback in
            // GetSuggestedLocations.
            if (s_listOfZones == null || isCacheExpired)
            {
                string query = SboCommands.GetAllZones(this.Connection.DbTool);
                using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, this.Connection, (List<KeyValuePair<string, object>>)null))
                {
                    s_listOfZones = new Collection<string>();
                    while (!rs.EoF)
                    {
                        s_listOfZones.Add(rs.GetTypedValue<string>("Code"));
                        rs.MoveNext();
                    }
                }
            }
        }
        #endregion

        #region Nested types
        /// <summary>
        /// Provides constants for identifying the extension groups.
        /// </summary>
        public static class Grouping
        {
            /// <summary>
            /// Extension group identifier for general extension group.
            /// </summary>
            public const string General = "General";
        }

        /// <summary>
        /// Provides constants for identifying the extension properties.
        /// </summary>
        public static class IDs
        {
            /// <summary>
            /// Contains an identifier for the extension code.
            /// </summary>
            public const string ExtCode = "LOCCONTR";

            /// <summary>
            /// Contains an identifier for the extension parameter "Use suggested locations".
            /// </summary>
            public const string ExtParamUseSuggestedLocations = ExtCode + ".LC-USL";

            /// <summary>
            /// Contains an identifier for the extension parameter "Force first suggested location during put away".
            /// </summary>
            public const string ExtParamForceFirstSuggestedLocationDuringPutAway = ExtCode + ".LC-FFSLP";

            /// <summary>
            /// Contains an identifier for the extension parameter "Force first suggested location during moves".
            /// </summary>
            public const string ExtParamForceFirstSuggestedLocationDuringMoves = ExtCode + ".LC-FFSLM";

            /// <summary>
            /// Contains an identifier for the extension parameter "Allow to suggest empty fixed pick location".
            /// </summary>
            public const string ExtParamAllowToSuggestEmptyFixedPickLocation = ExtCode + ".LC-ASEFP";

            /// <summary>
            /// Contains an identifier for the extension parameter "Allow to suggest pick locations during put away".
            /// </summary>
            public const string ExtParamAllowToSuggestPickLocationsDuringPutAway = ExtCode + ".LC-ASPP";

            /// <summary>
            /// Contains an identifier for the extension parameter "Allow to suggest pick locations during moves".
            /// </summary>
            public const string ExtParamAllowToSuggestPickLocationsDuringMoves = ExtCode + ".LC-ASPM";

            /// <summary>
            /// Contains an identifier for the extension parameter "Order by clause for put away".
            /// </summary>
            public const string ExtParamOrderByClausePutAway = ExtCode + ".LC-OBPA";

            /// <summary>
            /// Contains an identifier for the extension parameter "Order by clause for moves".
            /// </summary>
            public const string ExtParamOrderByClauseMoves = ExtCode + ".LC-OBM";
        }
        #endregion
    }
}
