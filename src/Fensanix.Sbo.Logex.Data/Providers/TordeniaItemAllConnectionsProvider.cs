/*
 * Loads item master data through SQL queries on the provider's Connection and turns each result
 * row into an item-info object, with packaging types, barcodes, zone types, batch attributes and
 * default warehouse locations attached from separate queries. A static, process-wide cache of item
 * infos is cleared when a cache method runs and the cache is more than a day old. That cache backs
 * the single-item lookups for shelf life, return-reason flags, quality status codes and rounding.
 * Shelf life is resolved in stages: item with partner and country, then partner and country, then
 * the item's own default. Quality status reception controllers and best-before-date generators
 * come from extension records whose type names are loaded by reflection and instantiated per call.
 * Static helpers convert and check catch-weight quantities using the item's decimal settings.
 */
using KnownDataSets = Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets;
using Fensanix.Foundation;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Convertors;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.GS1;
using Fensanix.Foundation.SlimScreen.Interfaces.Definitions;
using Fensanix.Foundation.SlimScreen.Interfaces.Definitions.DataObjects;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Generators.BestBeforeDateGenerators;
using Fensanix.Sbo.Logex.Data.Generators.QualityStatusReceptionController;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Reflection;
using Validate = Fensanix.Foundation.Data.Sbo.Validate;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    /// <summary>
    /// The only instance state is the inherited Connection; every field declared here is static, so
    /// the item cache and the resolved controller types are shared by all instances in the process,
    /// whatever connection each uses.
    /// </summary>
    public class TordeniaItemAllConnectionsProvider : SboProvider, ITordeniaItemProvider
    {
        /// <summary>
        /// Shared logger, passed to every SboRecordsetHelper.RunQuery call and to the
        /// FensanixErrors helpers when an item is not found.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Maps an item code to the quality status reception controller Type resolved for it.
        /// GetQualityStatusCodeReceptionController fills it lazily, and only after a successful
        /// resolution. Nothing in this class clears it, unlike the item-info cache, so a controller
        /// change on an item is not seen while the process runs.
        /// </summary>
        private static readonly TordeniaDictionary<string, Type> s_qualityStatusReceptionControllerType = new TordeniaDictionary<string, Type>();

        /// <summary>
        /// Leaves Connection unset; it must be assigned before any query method is called, because
        /// every lookup reads Connection for its command, culture or DbTool.
        /// </summary>
        public TordeniaItemAllConnectionsProvider()
        {
        }

        /// <summary>
        /// Binds the provider to the given connection; all queries and helper providers created by
        /// this instance then use it.
        /// </summary>
        public TordeniaItemAllConnectionsProvider(TordeniaDbConnection conn)
        {
            Connection = conn;
        }

        /// <summary>
        /// Resolves shelf life in days for many items at once. Stage one looks for item, partner
        /// and country rules. Items still open after that get the partner-level value if one
        /// exists, otherwise each item's default column. In the result, a key with a null value
        /// means the item is known to have no shelf life. Items found by no query are absent
        /// altogether, so callers must check ContainsKey rather than index directly.
        /// </summary>
        public TordeniaDictionary<string, int?> GetShelfLifesInDictionary(List<string> itemCodes, string cardCode, string countryCode)
        {
            
            TordeniaDictionary<string, int?> retVal = new TordeniaDictionary<string, int?>();
            List<string> searchedItemCodes = new List<string>();
            string qry;

            // Copies the codes so resolved items can be removed from the working list without
            // changing the caller's list.
            foreach (string itemCode in itemCodes)
            {
                searchedItemCodes.Add(itemCode);
            }

            // The item/partner/country query runs when either code is present. With both empty the
            // method goes straight to the partner-level and item-default stages.
            if (!string.IsNullOrEmpty(countryCode) || !string.IsNullOrEmpty(cardCode))
            {
                // Search for a shelflife which depends on item, bp, and country
                qry = SboCommands.GetQueryGetShelfLivesItemBusinessPartnerAndCountryCode(itemCodes, cardCode, countryCode, Connection.DbTool);

                using (var dr = Connection.CreateCommand(qry).ExecuteReader())
                {
                    while (dr.Read())
                    {
                        string currentItemCode = dr["ItemCode"] as string;
                        // The first row per item wins and later rows for the same item are
                        // ignored, so the row order produced by the query decides precedence
                        // between overlapping rules.
                        if (!retVal.ContainsKey(currentItemCode))
                        {
                            int? shelflife = SystemInt32Convertor.ObjectToIntOrNull(dr["ShelfLife"]);
                            if (shelflife != null)
                            {
                                // A stored 0 becomes null, yet the item still counts as resolved
                                // and is dropped from later stages. A database null was already
                                // skipped above, which leaves the item open. Example: ShelfLife 0
                                // gives retVal[item] = null; ShelfLife NULL gives no entry, so the
                                // next stage is tried.
                                retVal.Add(currentItemCode, shelflife == 0 ? (int?)null : shelflife.Value);
                                // List.Remove drops only the first occurrence. The ContainsKey
                                // checks in the later stages keep any duplicate code from being
                                // added twice.
                                searchedItemCodes.Remove(currentItemCode);
                            }
                        }
                    }
                }
            }

            // Runs whenever any item is still unresolved, including the case where stage one was
            // skipped because both codes were empty.
            if (searchedItemCodes.Count > 0)
            {
                // Search for a shelflife which depends on bp, and country
                qry = SboCommands.GetQueryGetShelfLivesBusinessPartnerAndCountryCode(cardCode, countryCode, Connection.DbTool);
                // Only the first row of the partner-level query is read; it yields one value
                // shared by every remaining item.
                int? commonShelfLifeFromSBO = null;
                using (var drShared = Connection.CreateCommand(qry).ExecuteReader())
                {
                    if (drShared.Read())
                    {
                        commonShelfLifeFromSBO = SystemInt32Convertor.ObjectToIntOrNull(drShared["U_ShelfLf"]);
                    }
                }

                // The partner value is added as read for every remaining item, without the
                // zero-to-null mapping used in the other two stages. In that case the item-default
                // query is not run at all.
                if (commonShelfLifeFromSBO != null)
                {
                    foreach (string itemCode in searchedItemCodes)
                    {
                        if (!retVal.ContainsKey(itemCode))
                        {
                            retVal.Add(itemCode, commonShelfLifeFromSBO);
                        }
                    }
                }
                else
                {
                    // Search for a shelflife which depends only on item
                    qry = SboCommands.GetQueryGetDefaultShelfLivesByItems(searchedItemCodes, Connection.DbTool);
                    // Queries only the still-unresolved codes. Null and 0 both map to null here,
                    // so every item returned by this query gets an entry. Example: U_TORDENIA_SLID
                    // 30 gives 30; 0 or NULL gives null.
                    using (var dr = Connection.CreateCommand(qry).ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            var currentItemCode = dr["ItemCode"] as string;
                            if (!retVal.ContainsKey(currentItemCode))
                            {
                                int? shelfLife = SystemInt32Convertor.ObjectToIntOrNull(dr["U_TORDENIA_SLID"]);
                                retVal.Add(currentItemCode, (shelfLife == null || shelfLife == 0) ? (int?)null : shelfLife.Value);
                                searchedItemCodes.Remove(currentItemCode);
                            }
                        }
                    }
                }

            }


            return retVal;
        }

        /// <summary>
        /// Returns null straight away for items without a best-before date. Otherwise the two
        /// partner-based overrides are tried, and only when a card code is given. A country code on
        /// its own therefore never triggers them, unlike in GetShelfLifesInDictionary, which runs
        /// its first stage when either code is set. The item's own shelf life, taken from the
        /// cached item info, is the final fallback.
        /// </summary>
        public int? GetShelfLifeInDays(string itemCode, string cardCode, string countryCode)
        {
            Validate.IsNotNull(itemCode, "ItemCode");

            var itemInfos = GetCachedItemInfo(itemCode);

            if (!itemInfos.HasBestBeforeDate)
            {
                return null;
            }

            if (!string.IsNullOrEmpty(cardCode))
            {
                // A helper provider on the same connection, created per call.
                var tordeniaShelfLifeItemBusinessPartnerProvider = new TordeniaShelfLifeItemBusinessPartnerProvider(Connection);
                var shelfLifeOfItemBusinessPartnerAndCountry = tordeniaShelfLifeItemBusinessPartnerProvider.GetShelfLifeOfItemBusinessPartnerAndCountryCode(itemCode, cardCode, countryCode);
                if (shelfLifeOfItemBusinessPartnerAndCountry.HasValue)
                {
                    return shelfLifeOfItemBusinessPartnerAndCountry;
                }

                // The partner and country rule applies only when no item-specific rule exists for
                // this partner and country.
                var shelfLifeOfBusinessPartnerAndCountry = tordeniaShelfLifeItemBusinessPartnerProvider.GetShelfLifeOfBusinessPartnerAndCountryCode(cardCode, countryCode);
                if (shelfLifeOfBusinessPartnerAndCountry.HasValue)
                {
                    return shelfLifeOfBusinessPartnerAndCountry;
                }
            }

            return itemInfos.ShelfLifeInDays;
        }

        /// <summary>
        /// Not cached: every call queries the database and builds the item afresh. The result is
        /// null when the query returns no row for the code.
        /// </summary>
        public TordeniaItemInfo GetItemInfo(string itemCode)
        {
            var itemCodes = new Collection<string> { itemCode };
            var itemInfos = GetItemInfos(itemCodes);

            return itemInfos.Count > 0 ? itemInfos[0] : null;
        }

        /// <summary>
        /// Works with GetBaseComponent as a mutually recursive pair that follows an item's
        /// base-component chain, using count as the depth reached so far. Example chain A to B to
        /// C, started with count 0: GetItemInfoWithBaseComponent(A,0) calls GetBaseComponent(A,0),
        /// which calls GetItemInfoWithBaseComponent(B,1). That in turn reaches
        /// GetItemInfoWithBaseComponent(C,2). C is returned as B.BaseItemInfo, and B as
        /// A.BaseItemInfo. Returns null when the item itself is not found.
        /// </summary>
        public TordeniaItemInfo GetItemInfoWithBaseComponent(string itemCode, int count)
        {
            var itemCodes = new Collection<string> { itemCode };
            var itemInfos = GetItemInfos(itemCodes);
            if (itemInfos.Count == 0)
            {
                return null;
            }

            // Depth guard. From count 100 on, the chain is not followed and the item is returned
            // with its stored flag and no BaseItemInfo, which also ends cyclic chains such as A to
            // B to A.
            if (count < 100)
            {
                if (itemInfos[0].ScanBaseComponent)
                {
                    var commonItemInfo = GetBaseComponent(itemInfos[0].ItemCode, count);
                    // A null result means no base component row exists or the base item itself was
                    // not found. The flag is then cleared, so callers can treat ScanBaseComponent
                    // as meaning that BaseItemInfo is set.
                    if (commonItemInfo != null)
                    {
                        itemInfos[0].ScanBaseComponent = true;
                        itemInfos[0].BaseItemInfo = commonItemInfo;
                    }
                    else
                    {
                        itemInfos[0].ScanBaseComponent = false;
                    }
                }
            }

            return itemInfos[0];
        }

        /// <summary>
        /// Reads the first base-component row for the item and builds that component, with its own
        /// base chain, through GetItemInfoWithBaseComponent. The assignment inside the call passes
        /// count + 1 as the new depth. Returns null when the query yields no row.
        /// </summary>
        public TordeniaItemInfo GetBaseComponent(string itemCode, int count)
        {
            string query = SboCommands.GetQueryGetBaseComponent(itemCode, Connection.DbCultureInfo);
            using (var rs = SboRecordsetHelper.RunQuery(s_log, query, Connection))
            {
                if (!rs.EoF)
                {
                    // delegate the tail work to GetItemInfoWithBaseComponent() which is recursive and will handle multiple levels of base components
                    return GetItemInfoWithBaseComponent(rs.GetTypedValue<string>("Code"), count = count + 1);
                }
            }

            return null;
        }


        /// <summary>
        /// Runs four queries for the same item codes, one after another, each recordset closed
        /// before the next opens. It returns barcodes of the inventory unit of measure per item and
        /// fills the three out dictionaries with zone types, batch attribute definitions and
        /// warehouse-to-default-location-or-zone maps. Items without rows in a query get no key in
        /// that dictionary, which is why FillItemInfo checks with ContainsKey or TryGetValue.
        /// </summary>
        public TordeniaDictionary<string, Collection<string>> GetItemExtraInfo(IList<string> itemCodes, out TordeniaDictionary<string, List<string>> listOfZoneTypes, out TordeniaDictionary<string, TordeniaDictionary<string, BatchAttributeInfo>> listOfBatchAttributes, out TordeniaDictionary<string, TordeniaDictionary<string, string>> listOfDefaultWarehouseLocations)
        {
            var listOfInventoryUomBarcodes = new TordeniaDictionary<string, Collection<string>>();

            var query = SboCommands.GetItemBarcodesForInventoryUom(itemCodes, Connection.DbTool);
            using (var rs = SboRecordsetHelper.RunQuery(s_log, query, Connection))
            {
                while (!rs.EoF)
                {
                    string itemCode = rs.GetTypedValue<string>("ItemCode");
                    string barcode = rs.GetTypedValue<string>("BcdCode");

                    if (!listOfInventoryUomBarcodes.ContainsKey(itemCode))
                    {
                        listOfInventoryUomBarcodes.Add(itemCode, new Collection<string>());
                    }
                    // Barcodes are appended in row order and duplicates are kept; FillItemInfo
                    // later skips any barcode already mapped for the item.
                    listOfInventoryUomBarcodes[itemCode].Add(barcode);

                    rs.MoveNext();
                }
            }

            listOfZoneTypes = new TordeniaDictionary<string, List<string>>();

            query = SboCommands.GetZoneTypesForItems(itemCodes, Connection.DbTool);

            using (var rs = SboRecordsetHelper.RunQuery(s_log, query, Connection))
            {
                while (!rs.EoF)
                {
                    string itemCode = rs.GetTypedValue<string>("ItemCode");
                    string zoneType = rs.GetTypedValue<string>("ZoneTypeCode");

                    if (!listOfZoneTypes.ContainsKey(itemCode))
                    {
                        listOfZoneTypes.Add(itemCode, new List<string>());
                    }
                    listOfZoneTypes[itemCode].Add(zoneType);

                    rs.MoveNext();
                }
            }


            listOfBatchAttributes = new TordeniaDictionary<string, TordeniaDictionary<string, BatchAttributeInfo>>();

            query = SboCommands.GetQueryGetAllBatchAttributeTypes(itemCodes, Connection.DbTool);

            using (var rs = SboRecordsetHelper.RunQuery(s_log, query, Connection))
            {
                while (!rs.EoF)
                {
                    string itemCode = rs.GetTypedValue<string>("ItemCode");
                    string code = rs.GetTypedValue<string>("Code");

                    var batchAttributeInfo = new BatchAttributeInfo();
                    batchAttributeInfo.Code = code;
                    batchAttributeInfo.ConvertorCode = rs.GetTypedValue<string>("U_Convertor");
                    batchAttributeInfo.Name = rs.GetTypedValue<string>("Name");

                    if (!listOfBatchAttributes.ContainsKey(itemCode))
                    {
                        listOfBatchAttributes.Add(itemCode, new TordeniaDictionary<string, BatchAttributeInfo>());
                    }
                    // Inner key is the attribute code, so each attribute appears once per item
                    // with its convertor code and display name.
                    listOfBatchAttributes[itemCode].Add(code, batchAttributeInfo);

                    rs.MoveNext();
                }
            }


            listOfDefaultWarehouseLocations = new TordeniaDictionary<string, TordeniaDictionary<string, string>>();

            query = SboCommands.GetQueryGetItemDefaultWarehouseLocations(itemCodes, Connection.DbCultureInfo);

            using (var rs = SboRecordsetHelper.RunQuery(s_log, query, Connection))
            {
                while (!rs.EoF)
                {
                    string itemCode = rs.GetTypedValue<string>("ItemCode");
                    string tordeniaWhsCode = rs.GetTypedValue<string>("TordeniaWhsCode");
                    string defaultLocationZone = rs.GetTypedValue<string>("DefaultLocationZone");

                    if (!listOfDefaultWarehouseLocations.ContainsKey(itemCode))
                    {
                        listOfDefaultWarehouseLocations.Add(itemCode, new TordeniaDictionary<string, string>());
                    }
                    // Inner key is the warehouse code; the value is the default location or zone
                    // used by GetWarehouseDefaultLocationOrZone.
                    listOfDefaultWarehouseLocations[itemCode].Add(tordeniaWhsCode, defaultLocationZone);

                    rs.MoveNext();
                }
            }

            return listOfInventoryUomBarcodes;
        }

        /// <summary>
        /// Uncached bulk load. Extra info for all codes is fetched first, then one item query is
        /// walked row by row. The loop depends on FillItemInfo consuming all rows of one item and
        /// leaving the cursor on that item's last row, so the MoveNext here lands on the next
        /// item's first row. The result follows query row order, and codes with no item row are
        /// simply missing.
        /// </summary>
        public Collection<TordeniaItemInfo> GetItemInfos(Collection<string> itemCodes)
        {
            TordeniaDictionary<string, List<string>> listOfZoneTypes;
            TordeniaDictionary<string, TordeniaDictionary<string, BatchAttributeInfo>> listOfBatchAttributesForItems;
            TordeniaDictionary<string, TordeniaDictionary<string, string>> listOfDefaultWarehouseLocations;

            var listOfInventoryUomBarcodes = GetItemExtraInfo(itemCodes, out listOfZoneTypes, out listOfBatchAttributesForItems, out listOfDefaultWarehouseLocations);

            var retVal = new Collection<TordeniaItemInfo>();
            var query = SboCommands.GetQueryGetItemInfos(itemCodes, Connection);
            using (var rs = SboRecordsetHelper.RunQuery(s_log, query, Connection))
            {
                while (!rs.EoF)
                {
                    TordeniaItemInfo itemInfo = FillItemInfo(rs, listOfInventoryUomBarcodes, listOfZoneTypes, listOfBatchAttributesForItems, listOfDefaultWarehouseLocations);
                    retVal.Add(itemInfo);
                    
                    // FillItemInfo can leave the recordset at EoF after walking an item's last
                    // packaging rows, so the cursor is advanced only when a row remains.
                    if (!rs.EoF)
                    {
                        rs.MoveNext();
                    }
                }

                return retVal;
            }
        }




        /// <summary>
        /// Like GetItemInfos but backed by the static cache: only codes not yet cached are queried,
        /// and newly found items are added to the cache. Codes that are not found are not cached,
        /// so they are queried again on the next call, unlike GetCachedItemInfo, which caches a
        /// null. A code cached as null by GetCachedItemInfo appears in the result with a null
        /// value.
        /// </summary>
        public TordeniaDictionary<string, TordeniaItemInfo> GetCachedItemInfoInDictionary(IList<string> itemCodes)
        {
            // Drops null codes before any lookup; the parameter is replaced with a filtered copy,
            // so the caller's list is untouched.
            itemCodes = itemCodes.Where(x => x != null).ToList();
            // Expiry is checked before reading the cache, so a day-old cache is cleared before the
            // cached/uncached split is made.
            CheckResetCachedItemInfo();

            var retVal = new TordeniaDictionary<string, TordeniaItemInfo>();
            var searchedItemCodes = new Collection<string>();
            foreach (string itemCode in itemCodes)
            {
                if (!s_cachedItemInfos.ContainsKey(itemCode))
                {
                    searchedItemCodes.Add(itemCode);
                }
            }

			if (searchedItemCodes.Count > 0)
			{
				TordeniaDictionary<string, List<string>> listOfZoneTypes;
				TordeniaDictionary<string, TordeniaDictionary<string, BatchAttributeInfo>> listOfBatchAttributesForItems;
				TordeniaDictionary<string, TordeniaDictionary<string, string>> listOfDefaultWarehouseLocations;

				var listOfInventoryUomBarcodes = GetItemExtraInfo(searchedItemCodes, out listOfZoneTypes, out listOfBatchAttributesForItems, out listOfDefaultWarehouseLocations);

				var query = SboCommands.GetQueryGetItemInfos(searchedItemCodes, Connection);
				using (var rs = SboRecordsetHelper.RunQuery(s_log, query, Connection))
				{
					while (!rs.EoF)
					{
						// When an item is already cached its rows are not filled. Its extra
						// packaging rows, which FillItemInfo would normally consume, are then
						// passed over one at a time by the MoveNext below, each failing or passing
						// this same check.
						if (!s_cachedItemInfos.ContainsKey(rs.GetTypedValue<string>("ItemCode")))
						{
							TordeniaItemInfo itemInfo = FillItemInfo(rs, listOfInventoryUomBarcodes, listOfZoneTypes, listOfBatchAttributesForItems, listOfDefaultWarehouseLocations);
							s_cachedItemInfos.Add(itemInfo.ItemCode, itemInfo);
						}

						if (!rs.EoF)
						{
							rs.MoveNext();
						}
					}
				}
			}

            // Builds the result in input order from the cache; a code listed twice is added once.
            foreach (string itemCode in itemCodes)
            {
                if (s_cachedItemInfos.ContainsKey(itemCode) && !retVal.ContainsKey(itemCode))
                {
                    retVal.Add(itemCode, s_cachedItemInfos[itemCode]);
                }
            }
            return retVal;
        }

        /// <summary>
        /// Uncached bulk load keyed by the ItemCode column rather than the input strings. Because
        /// the dictionary ignores case under the invariant culture, callers can look items up with
        /// codes whose case differs from the database value.
        /// </summary>
        public TordeniaDictionary<string, TordeniaItemInfo> GetItemInfosInDictionary(IList<string> itemCodes)
        {
            TordeniaDictionary<string, List<string>> listOfZoneTypes;
            TordeniaDictionary<string, TordeniaDictionary<string, BatchAttributeInfo>> listOfBatchAttributes;
            TordeniaDictionary<string, TordeniaDictionary<string, string>> listOfDefaultWarehouseLocations;

            var listOfInventoryUomBarcodes = GetItemExtraInfo(itemCodes, out listOfZoneTypes, out listOfBatchAttributes, out listOfDefaultWarehouseLocations);

            var retVal = new TordeniaDictionary<string, TordeniaItemInfo>(StringComparer.InvariantCultureIgnoreCase);
            var query = SboCommands.GetQueryGetItemInfos(itemCodes, Connection);
            using (var rs = SboRecordsetHelper.RunQuery(s_log, query, Connection))
            {
                while (!rs.EoF)
                {
                    TordeniaItemInfo itemInfo = FillItemInfo(rs, listOfInventoryUomBarcodes, listOfZoneTypes, listOfBatchAttributes, listOfDefaultWarehouseLocations);
                    retVal.Add(itemInfo.ItemCode, itemInfo);
                    if (!rs.EoF)
                    {
                        rs.MoveNext();
                    }
                }

                return retVal;
            }
        }

        /// <summary>
        /// Builds one item from the current row. The recordset must be grouped by item code and,
        /// within an item, by packaging type, because grouping is detected only by comparing
        /// adjacent rows. On return the cursor rests on the item's last row, or at EoF, so the
        /// caller's single MoveNext reaches the next item. Returns null only when called at EoF.
        /// The four lookup dictionaries may be null, in which case their parts are skipped.
        /// </summary>
        private static TordeniaItemInfo FillItemInfo(ISboRecordset rs, TordeniaDictionary<string, Collection<string>> listOfInventoryUomBarcodes, TordeniaDictionary<string, List<string>> listOfZoneTypesByItemCode, TordeniaDictionary<string, TordeniaDictionary<string, BatchAttributeInfo>> listOfBatchAttributes, TordeniaDictionary<string, TordeniaDictionary<string, string>> listOfDefaultWarehouseLocations)
        { 
            TordeniaItemInfo itemInfo = null;

            if (!rs.EoF)
            {
                // Convertors are created per item row; each maps raw column values to the enum or
                // boolean the property expects.
                var booleanConvertor = new SboBooleanConvertor();
                var tordeniaUomToUseConvertor = new TordeniaUomToUseConvertor();
                var tordeniaGs1MeasureTypeConvertor = new TordeniaGS1MeasureTypeConvertor();
                var sboItemManageMethodConvertor = new SboItemManageMethodConvertor();
                var itemCodesConvertor = new TordeniaCatchWeightPriceCalculationConvertor();
                var barcodeTypeConvertor = new TordeniaBarcodeTypeConvertor();

                itemInfo = new TordeniaItemInfo();
                itemInfo.Description = rs.GetTypedValue<string>("ItemName");
                itemInfo.CodeBars = rs.GetTypedValue<string>("CodeBars");
                itemInfo.ItemCode = rs.GetTypedValue<string>("ItemCode");
                itemInfo.IsLogisticCarrier =(bool)booleanConvertor.ConvertColumnToBOProperty(rs["U_TORDENIA_LOCA"]);
                itemInfo.IsLogisticUnit = (bool)booleanConvertor.ConvertColumnToBOProperty(rs["U_TORDENIA_LOUN"]);
				itemInfo.IsReturnableItem = (bool)booleanConvertor.ConvertColumnToBOProperty(rs["U_TORDENIA_RETR"]);
                itemInfo.HasBestBeforeDate = (bool)booleanConvertor.ConvertColumnToBOProperty(rs["U_TORDENIA_HBBD"]);
                itemInfo.IsInventoryItem = (bool)booleanConvertor.ConvertColumnToBOProperty(rs["InvntItem"]);
				itemInfo.HasBatchnumber = (bool)booleanConvertor.ConvertColumnToBOProperty(rs["ManBtchNum"]);
                itemInfo.ItemLabelReportKey = rs.GetTypedValue<int?>("U_TORDENIA_ILRP");
                itemInfo.NumberOfCopiesItemLabel = rs.GetTypedValue<int>("U_TORDENIA_ILRC");
                itemInfo.NeedsReasonForPurchaseReturn = (bool)booleanConvertor.ConvertColumnToBOProperty(rs["U_TORDENIA_NRSN"]);
				itemInfo.NeedsReasonForSalesReturn = (bool)booleanConvertor.ConvertColumnToBOProperty(rs["U_TORDENIA_NRSR"]);
				itemInfo.QualityStatusCodeProduction = rs.GetTypedValue<string>("U_TORDENIA_QSPR");
				itemInfo.QuarantinedQualityStatusCodeReception = rs.GetTypedValue<string>("U_TORDENIA_QSCR");
                itemInfo.ReleasedQualityStatusCodeReception = rs.GetTypedValue<string>("U_TORDENIA_RQSR");
                itemInfo.QualityStatusCodeReceptionController = rs.GetTypedValue<string>("U_TORDENIA_QSRC");
                itemInfo.QualityStatusCodeSalesReturn = rs.GetTypedValue<string>("U_TORDENIA_QSSR");				
                // Same column as the item-default stage of GetShelfLifesInDictionary, but read
                // here as an int, with no zero-to-null mapping.
                itemInfo.ShelfLifeInDays = rs.GetTypedValue<int>("U_TORDENIA_SLID");
                itemInfo.ShelfLifeInDaysReception = rs.GetTypedValue<int>("U_TORDENIA_SLDR");
				itemInfo.ScanBaseComponent = (bool)booleanConvertor.ConvertColumnToBOProperty(rs["U_TORDENIA_SBCP"]);
				itemInfo.ExpiryDefinitionCodeForProduction = rs.GetTypedValue<string>("U_TORDENIA_EXDP");
                itemInfo.ExpiryDefinitionCodeForReception = rs.GetTypedValue<string>("U_TORDENIA_EXDR");
				itemInfo.InventoryUom = rs.GetTypedValue<string>("InvntryUom");
				itemInfo.SalesUom = rs.GetTypedValue<string>("SalUnitMsr");
				itemInfo.PurchaseUom = rs.GetTypedValue<string>("BuyUnitMsr");
                itemInfo.NumberOfItemsPerPurchaseUnit = rs.GetTypedValue<double>("NumInBuy");
                itemInfo.NumberOfItemsPerSalesUnit = rs.GetTypedValue<double>("NumInSale");
				itemInfo.SalesBarcode = rs.GetTypedValue<string>("U_TORDENIA_SBCO");
	            itemInfo.PurchaseBarcode = rs.GetTypedValue<string>("U_TORDENIA_PBCO");
				itemInfo.PrintItemLabel = (bool)booleanConvertor.ConvertColumnToBOProperty(rs["U_TORDENIA_PILR"]);
				itemInfo.PrintItemLabelPicking = (bool)booleanConvertor.ConvertColumnToBOProperty(rs["U_TORDENIA_PILP"]);
				itemInfo.DefaultWeightForPiece = rs.GetTypedValue<double>("U_TORDENIA_DQUM");
				itemInfo.DefaultQuantityUom2ToUom = rs.GetTypedValue<double>("U_TORDENIA_DQU2");
                itemInfo.Uom2 = rs.GetTypedValue<string>("U_TORDENIA_UOM2");
                itemInfo.CorrectStockUom = (bool)booleanConvertor.ConvertColumnToBOProperty(rs["U_TORDENIA_CSUM"]);
                itemInfo.CorrectStockUom2 = (bool)booleanConvertor.ConvertColumnToBOProperty(rs["U_TORDENIA_CSU2"]);
                // Derived rather than read: a second unit of measure is in use exactly when its
                // code is non-empty.
                itemInfo.UseUom2 = !string.IsNullOrEmpty(itemInfo.Uom2);
                itemInfo.UomGroupEntry = rs.GetTypedValue<int>("UgpEntry");
                itemInfo.UomToUseForPurchase = (TordeniaUomToUse)tordeniaUomToUseConvertor.ConvertColumnToBOProperty(rs["U_TORDENIA_UMPU"]);
                itemInfo.UomToUseForInventoryTransitions = (TordeniaUomToUse)tordeniaUomToUseConvertor.ConvertColumnToBOProperty(rs["U_TORDENIA_UMIT"]);
                itemInfo.UomToUseForSales = (TordeniaUomToUse)tordeniaUomToUseConvertor.ConvertColumnToBOProperty(rs["U_TORDENIA_UMSA"]);
                itemInfo.UomDecimals = rs.GetTypedValue<int>("U_TORDENIA_UOMD");
                itemInfo.Uom2Decimals = rs.GetTypedValue<int>("U_TORDENIA_UM2D");
                itemInfo.HasSecondBatchNumber = (bool)booleanConvertor.ConvertColumnToBOProperty(rs["U_TORDENIA_HBN2"]);
                itemInfo.PackingRemarks = rs.GetTypedValue<string>("U_TORDENIA_PREM");

                // The picture path is BitmapPath and the file name joined with no separator added.
                // Example: BitmapPath "C:\img\" and "a.jpg" give "C:\img\a.jpg", whereas "C:\img"
                // would give "C:\imga.jpg".
                if (!string.IsNullOrEmpty(rs.GetTypedValue<string>("PicturName")))
                {
                    itemInfo.PictureName = rs.GetTypedValue<string>("BitmapPath") + rs.GetTypedValue<string>("PicturName");
                }

                if (!string.IsNullOrEmpty(rs.GetTypedValue<string>("U_TORDENIA_PIMG")))
                {
                    itemInfo.PackingImage = rs.GetTypedValue<string>("BitmapPath") + rs.GetTypedValue<string>("U_TORDENIA_PIMG");
                }
                itemInfo.VendorItemDescription = rs.GetTypedValue<string>("U_TORDENIA_VIDE");
                itemInfo.CustomItemDescription = rs.GetTypedValue<string>("U_TORDENIA_CUDE");
                itemInfo.HasNoValue = (bool)booleanConvertor.ConvertColumnToBOProperty(rs["U_TORDENIA_HNVA"]);
                itemInfo.LowestSellablePackagingType = rs.GetTypedValue<string>("U_TORDENIA_LSPT");
                itemInfo.HasSerialNumber = (bool)booleanConvertor.ConvertColumnToBOProperty(rs["U_TORDENIA_HSER"]);
				itemInfo.DefaultLogisticCarrierPicking = rs.GetTypedValue<string>("U_TORDENIA_DLCS");
				itemInfo.DefaultLogisticCarrierProduction = rs.GetTypedValue<string>("U_TORDENIA_DLCP");
                itemInfo.TrackLocationSerialNumber = (bool)booleanConvertor.ConvertColumnToBOProperty(rs["U_TORDENIA_TLSN"]);
				itemInfo.IsManagedByFensanix = (bool)booleanConvertor.ConvertColumnToBOProperty(rs["U_TORDENIA_IMBP"]);
                itemInfo.AdditionalPickForProductionPercentage = rs.GetTypedValue<int>("U_TORDENIA_APPP");
                itemInfo.AllowedProductionDeviationPercentage = rs.GetTypedValue<int>("U_TORDENIA_APDP");
                itemInfo.DefaultProductionQuantity = rs.GetTypedValue<double>("U_TORDENIA_DPQT");
                itemInfo.DefaultQuantityOnLogisticUnit = rs.GetTypedValue<double>("U_TORDENIA_DQLU");
				itemInfo.SerialNumberFormat = rs.GetTypedValue<string>("U_TORDENIA_SNFO");
                // Rounded with UomDecimals, which must already be set above for the rounding to
                // use the item's setting.
                itemInfo.BulkPickQuantity = rs.GetTypedValue<double>("U_TORDENIA_BUPQ").RoundSAPDecimal(itemInfo.UomDecimals);
                itemInfo.HasSAPSerialNumber = (bool)booleanConvertor.ConvertColumnToBOProperty(rs.GetTypedValue<string>("ManSerNum"));
                itemInfo.ManageMethod = (SboItemManageMethod)sboItemManageMethodConvertor.ConvertColumnToBOProperty(rs["MngMethod"]);
                itemInfo.UseForTimeRegistration = (bool)booleanConvertor.ConvertColumnToBOProperty(rs.GetTypedValue<string>("U_TORDENIA_UFTR"));
                itemInfo.AskQtyOnItemLabelPrinting = (bool)booleanConvertor.ConvertColumnToBOProperty(rs.GetTypedValue<string>("U_TORDENIA_AQIL"));
                itemInfo.CreateSsccOnReception = (bool)booleanConvertor.ConvertColumnToBOProperty(rs.GetTypedValue<string>("U_TORDENIA_CSOR"));

                itemInfo.IsCatchWeightItem = (bool)booleanConvertor.ConvertColumnToBOProperty(rs.GetTypedValue<string>("U_TORDENIA_ICAW"));
                itemInfo.UomGS1MeasureType = (TordeniaItemGS1MeasureType)tordeniaGs1MeasureTypeConvertor.ConvertColumnToBOProperty(rs["U_TORDENIA_UMMT"]);
                itemInfo.Uom2GS1MeasureType = (TordeniaItemGS1MeasureType)tordeniaGs1MeasureTypeConvertor.ConvertColumnToBOProperty(rs["U_TORDENIA_U2MT"]);
                itemInfo.CatchWeightScanWeightForEachCase = (bool)booleanConvertor.ConvertColumnToBOProperty(rs.GetTypedValue<string>("U_TORDENIA_CWSC"));
                itemInfo.CatchWeightQuantityInCase = rs.GetTypedValue<double>("U_TORDENIA_CWQC");
                itemInfo.PickingRecordsWeightDetails = (bool)booleanConvertor.ConvertColumnToBOProperty(rs.GetTypedValue<string>("U_TORDENIA_PRWD"));
                itemInfo.ThreePLInboundPrice = rs.GetTypedValue<double>("U_TORDENIA_3PIP");
                itemInfo.ThreePLOutboundPrice = rs.GetTypedValue<double>("U_TORDENIA_3POP");
                itemInfo.CatchWeightWeightTolerancePercentage = rs.GetTypedValue<double>("U_TORDENIA_CWTO");
                itemInfo.CatchWeightPriceCalculationForSales = (TordeniaCatchWeightPriceCalculation)itemCodesConvertor.ConvertColumnToBOProperty(rs["U_TORDENIA_PCSA"]);
                itemInfo.CatchWeightPriceCalculationForPurchase = (TordeniaCatchWeightPriceCalculation)itemCodesConvertor.ConvertColumnToBOProperty(rs["U_TORDENIA_PCPU"]);
                itemInfo.PrintItemLabelsBasedOnPackagingTypes = (bool)booleanConvertor.ConvertColumnToBOProperty(rs["U_TORDENIA_PIBP"]);
                itemInfo.AddNonInventoryItemOnPickList = (bool)booleanConvertor.ConvertColumnToBOProperty(rs["U_TORDENIA_NIOP"]);
                itemInfo.ForceSerialNumberCycleCount = (bool)booleanConvertor.ConvertColumnToBOProperty(rs["U_TORDENIA_FSNC"]);
                itemInfo.BarcodeType = (TordeniaBarcodeTypes)barcodeTypeConvertor.ConvertColumnToBOProperty(rs.GetTypedValue<string>("U_TORDENIA_BCTY"));
                itemInfo.ItemStorageLocationType = rs.GetTypedValue<string>("U_TORDENIA_ISLT");
                itemInfo.WeightCaptureNeededPurchase = booleanConvertor.ConvertColumnToBooleanBOProperty(rs["U_TORDENIA_WCRE"]);
                itemInfo.TreeType = rs.GetTypedValue<string>("TreeType");
                // The column is a count; any positive value marks the item as versioned.
                itemInfo.IsBeasVersionedItem = rs.GetTypedValue<int>("IsBeasVersionedItem") > 0;
                itemInfo.WeightCaptureNeededProduction = booleanConvertor.ConvertColumnToBooleanBOProperty(rs["U_TORDENIA_WCPR"]);

                itemInfo.RemainingQuantityByDefault = rs.GetTypedValue<string>("U_TORDENIA_RQBD");
                // Packaging rows are gathered only when the item's first row carries a packaging
                // type code. Example rows: (A,P1,b1), (A,P1,b2), (A,P2,b3), (B,...).
                // FillPackagingType takes b1 and b2 and leaves the cursor on row two; MoveNext
                // goes to row three. P2 takes b3, then MoveNext reaches B, which ends the loop.
                // Stepping back then leaves row three for the caller.
                if (!string.IsNullOrEmpty(rs.GetTypedValue<string>("PackagingTypeCode")))
                {
                    while (!rs.EoF && rs.GetTypedValue<string>("ItemCode") == itemInfo.ItemCode)
                    {
                        itemInfo.ListOfPackagingTypes.Add(FillPackagingType(rs, itemInfo.ItemCode));
                        if (!rs.EoF)
                        {
                            rs.MoveNext();
                        }
                    }
                    // Steps back onto this item's last row so the caller's MoveNext lands on the
                    // next item. At EoF there is nothing to step back from, and the caller's EoF
                    // check ends its loop.
                    if (!rs.EoF)
                    {
                        rs.MovePrevious();
                    }
                }

				
                // Packaging barcodes are mapped first to their pack quantity, so a barcode also
                // listed for the inventory unit keeps the pack quantity. Example: barcode X on a
                // box of 12 maps to 12, not 1.
                if (itemInfo.ListOfPackagingTypes.Count > 0)
                {
                    foreach (var packagingType in itemInfo.ListOfPackagingTypes)
                    {
                        foreach (var barcode in packagingType.Barcodes)
                        {
                            itemInfo.BarcodesAndUomQuantities.Add(barcode, packagingType.Quantity);
                        }
                    }
                }

                if (listOfInventoryUomBarcodes != null && listOfInventoryUomBarcodes.ContainsKey(itemInfo.ItemCode))
                {
                    // Inventory-unit barcodes map to quantity 1 and are added only when no
                    // packaging type already claimed them.
                    foreach (string barcode in listOfInventoryUomBarcodes[itemInfo.ItemCode])
                    {
                        if (!itemInfo.BarcodesAndUomQuantities.ContainsKey(barcode))
                        {
                            itemInfo.BarcodesAndUomQuantities.Add(barcode, 1);
                        }
                    }
                }

                if (listOfZoneTypesByItemCode != null && listOfZoneTypesByItemCode.ContainsKey(itemInfo.ItemCode))
                {
                    itemInfo.ListOfZoneTypes = listOfZoneTypesByItemCode[itemInfo.ItemCode];
                }

                TordeniaDictionary<string, BatchAttributeInfo> listOfBatchAttributesForCurrent;
                if (listOfBatchAttributes != null && listOfBatchAttributes.TryGetValue(itemInfo.ItemCode, out listOfBatchAttributesForCurrent))
                {
                    itemInfo.ListOfBatchAttributes = listOfBatchAttributesForCurrent;
                }

                TordeniaDictionary<string, string> listOfDefaultWarehouseLocationForCurrent;
                if (listOfDefaultWarehouseLocations != null && listOfDefaultWarehouseLocations.TryGetValue(itemInfo.ItemCode, out listOfDefaultWarehouseLocationForCurrent))
                {
                    itemInfo.DefaultWarehouseLocationOrZone = listOfDefaultWarehouseLocationForCurrent;
                }
            }

            return itemInfo;
        }



        /// <summary>
        /// Reads one packaging type from the current row. When the row has a barcode, it keeps
        /// consuming consecutive rows with the same item and packaging type, collecting their
        /// barcodes. It then steps back one row, so the caller's MoveNext moves to the next
        /// packaging type or item. Without a barcode, exactly one row is read and the cursor stays
        /// put.
        /// </summary>
        private static TordeniaItemPackagingTypeInfo FillPackagingType(ISboRecordset rs, string currentItemCode)
        {
            var itemPackagingTypeInfo = new TordeniaItemPackagingTypeInfo();
            var barcodeTypeConvertor = new TordeniaBarcodeTypeConvertor();
            var booleanConvertor = new SboBooleanConvertor();
            itemPackagingTypeInfo.ItemCode = rs.GetTypedValue<string>("ItemCode");
            itemPackagingTypeInfo.PackagingTypeCode = rs.GetTypedValue<string>("PackagingTypeCode");
            itemPackagingTypeInfo.PackagingTypeName = rs.GetTypedValue<string>("UomName");
            itemPackagingTypeInfo.Quantity = rs.GetTypedValue<double>("Quantity");
            itemPackagingTypeInfo.BarcodeType = (TordeniaBarcodeTypes)barcodeTypeConvertor.ConvertColumnToBOProperty(rs.GetTypedValue<string>("U_TORDENIA_BCTY"));

            itemPackagingTypeInfo.AskDuringReception = (bool)booleanConvertor.ConvertColumnToBOProperty(rs.GetTypedValue<string>("AskDuringReception"));
            itemPackagingTypeInfo.HideDuringEnteringQuantity = (bool)booleanConvertor.ConvertColumnToBOProperty(rs.GetTypedValue<string>("HideDuringEnteringQuantity"));
            itemPackagingTypeInfo.ItemLabelReportKey = rs.GetTypedValue<int?>("ItemLabelReportKey");
            // Copies the count only when the column is not null; otherwise ItemLabelNumberOfCopies
            // keeps the value TordeniaItemPackagingTypeInfo starts with.
            if (rs.GetTypedValue<int?>("ItemLabelReportNumberOfCopies") != null)
            {
                itemPackagingTypeInfo.ItemLabelNumberOfCopies = rs.GetTypedValue<int?>("ItemLabelReportNumberOfCopies").Value;
            }

				if (!string.IsNullOrEmpty(rs.GetTypedValue<string>("BcdCode")))
            {
                while (!rs.EoF && rs.GetTypedValue<string>("ItemCode") == currentItemCode && rs.GetTypedValue<string>("PackagingTypeCode") == itemPackagingTypeInfo.PackagingTypeCode)
                {
                    itemPackagingTypeInfo.Barcodes.Add(rs.GetTypedValue<string>("BcdCode"));
                    rs.MoveNext();
                }
                if (!rs.EoF)
                {
                    rs.MovePrevious();
                }
            }
            return itemPackagingTypeInfo;
        }

        /// <summary>
        /// Uses the cache and answers false for an unknown item, whereas the sales-return variant
        /// below throws for an unknown item.
        /// </summary>
        public bool DoesItemNeedReasonForPurchaseReturn(string itemCode)
        {
            Validate.IsNotNull(itemCode, "ItemCode");
            var itemInfo = GetCachedItemInfo(itemCode);
            return itemInfo != null && itemInfo.NeedsReasonForPurchaseReturn;
        }

		public bool DoesItemNeedReasonForSalesReturn(string itemCode)
		{
			Validate.IsNotNull(itemCode, "ItemCode");
			var itemInfo = GetCachedItemInfo(itemCode);
            if (itemInfo == null) throw new FensanixException(FensanixErrors.ItemNotFoundWithCode(s_log, itemCode));
            return itemInfo.NeedsReasonForSalesReturn;
		}

        /// <summary>
        /// Gives the default location or zone configured for the item in that warehouse, or null
        /// when the item has no entry for it.
        /// </summary>
        public string GetWarehouseDefaultLocationOrZone(string itemCode, string tordeniaWarehouse)
        {
            string location;
            return GetCachedItemInfo(itemCode).DefaultWarehouseLocationOrZone.TryGetValue(tordeniaWarehouse, out location) ? location : null;
        }

		/// <summary>
		/// The item's own production status wins when it is not null; otherwise the company default
		/// is returned. An empty string on the item is returned as is, because only null triggers
		/// the fallback. itemInfo is handed back so callers can reuse the cached item without a
		/// second lookup.
		/// </summary>
		public string GetQualityStatusCodeProduction(string itemCode, out TordeniaItemInfo itemInfo)
		{
            itemInfo = GetCachedItemInfo(itemCode);
            if (itemInfo == null) throw new FensanixException(FensanixErrors.ItemNotFoundWithCode(s_log, itemCode));

			if (itemInfo.QualityStatusCodeProduction != null)
			{
				s_log.DebugFormat("Returning quality status for production '{0}' for item with code '{1}'.", itemInfo.QualityStatusCodeProduction, itemCode);
				return itemInfo.QualityStatusCodeProduction;
			}

		    var tordeniaOseCompanyProvider = new TordeniaOseCompanyProvider(Connection);
			var ose = tordeniaOseCompanyProvider.GetCompanyInfo();

			s_log.DebugFormat("Returning quality status for production '{0}' for item with code '{1}'. This is the default defined on company.", ose.DefaultQualityStatusCodeProduction, itemCode);
			return ose.DefaultQualityStatusCodeProduction;
		}

        /// <summary>
        /// A status stored on the document identified by docEntry overrides the item or company
        /// status, but only when it is non-empty.
        /// </summary>
        public string GetQualityStatusCodeProduction(string itemCode, int docEntry, out TordeniaItemInfo itemInfo)
        {
            string qualityStatusCodeProduction = null;
            // Fills itemInfo, throws when the item does not exist, and gives the item or company
            // status used when the document has none.
            string itemQualityStatusCodeProduction = GetQualityStatusCodeProduction(itemCode, out itemInfo);

            string query = SboCommands.GetStatusCodeProduction(docEntry, Connection.DbCultureInfo, Connection.DbTool);
            using (var rs = SboRecordsetHelper.RunQuery(s_log, query, Connection))
            {
                // Every row overwrites the value, so with several rows the last one decides, even
                // when it is empty and an earlier row had a status.
                while (!rs.EoF)
                {
                    qualityStatusCodeProduction = rs.GetTypedValue<string>("U_TORDENIA_QYSC");
                    rs.MoveNext();
                }
            }

            if (!string.IsNullOrEmpty(qualityStatusCodeProduction))
            {
                s_log.DebugFormat("Returning quality status for production '{0}' for doc entry '{1}'. This is the default defined on company.", qualityStatusCodeProduction, docEntry);
                return qualityStatusCodeProduction;
            }

            s_log.DebugFormat("Returning quality status for production '{0}' for item with code '{1}'.", itemQualityStatusCodeProduction, itemCode);
            return itemQualityStatusCodeProduction;
        }

        /// <summary>
        /// A non-null itemInfo from the caller is used as is and no lookup happens. Otherwise the
        /// cached item is fetched and written back through ref, so the caller can reuse it. Returns
        /// null when no controller type could be resolved for the item or company.
        /// </summary>
        private string GetQualityStatusCodeReceptionInternal(string itemCode, string batchNumber, string cardCode, ref TordeniaItemInfo itemInfo)
        {
            if (itemInfo == null)
            {
                itemInfo = GetCachedItemInfo(itemCode);
                if (itemInfo == null) throw new FensanixException(FensanixErrors.ItemNotFoundWithCode(s_log, itemCode));
            }

            IQualityStatusReceptionController rqsc = GetQualityStatusCodeReceptionController(itemInfo);

            return rqsc?.GetQualityStatusCodeForReception(null, itemInfo, batchNumber, cardCode);
        }

		public string GetQualityStatusCodeReception(string itemCode, string batchNumber, string cardCode, ref TordeniaItemInfo itemInfo)
		{
            return GetQualityStatusCodeReceptionInternal(itemCode, batchNumber, cardCode, ref itemInfo);            
		}

        /// <summary>
        /// Company-level controller code and Type, cached statically for the life of the process
        /// and independent of the daily item-cache reset.
        /// </summary>
        private static string s_companyQualityStatusCodeReceptionControllerCode = null;
        private static Type s_companyQualityStatusCodeReceptionController = null;

        /// <summary>
        /// Reads the QSRECC property only while the cached code is null or empty, so an empty
        /// extension code is looked up again on every call.
        /// </summary>
        private string GetCompanyQualityStatusCodeReceptionControllerCode()
        {
            if (string.IsNullOrEmpty(s_companyQualityStatusCodeReceptionControllerCode))
            {               
                var propertyProvider = new TordeniaPropertyProvider(Connection);
                var qSRECCProperty = propertyProvider.GetBO("QSRECC");
                s_companyQualityStatusCodeReceptionControllerCode = qSRECCProperty.ExtensionCode;
            }
            return s_companyQualityStatusCodeReceptionControllerCode;
        }

        /// <summary>
        /// The Type is cached only after a successful resolution. A missing extension or an unknown
        /// type name is logged, and resolution is attempted again on the next call.
        /// </summary>
        private Type GetCompanyQualityStatusCodeReceptionController()
        {
            if (s_companyQualityStatusCodeReceptionController == null)
            {
                string qualityStatusCodeReceptionControllerCode = GetCompanyQualityStatusCodeReceptionControllerCode();
                
                // A using statement accepts a null resource and skips Dispose, so the null check
                // inside handles an unknown extension code.
                using (var tordeniaExtension = new TordeniaExtensionProvider(Connection).GetBO(qualityStatusCodeReceptionControllerCode))
                {
                    if (tordeniaExtension != null)
                    {
                        string qualityStatusCodeReceptionControllerName = tordeniaExtension.Type;
                        // Type.GetType resolves a name that is not assembly-qualified only in the
                        // calling assembly and the core library, so the extension's Type string
                        // generally has to carry the assembly name.
                        var qualityStatusReceptionControllerType = Type.GetType(qualityStatusCodeReceptionControllerName);
                        if (qualityStatusReceptionControllerType == null)
                        {
                            s_log.ErrorFormat("Quality status reception controller - The controller of type '{0}' can NOT be found.", qualityStatusCodeReceptionControllerName);
                        }
                        else
                        {
                            s_companyQualityStatusCodeReceptionController = qualityStatusReceptionControllerType;
                        }
                    }
                    else
                    {
                        s_log.ErrorFormat("Quality status reception controller - No controller is set.");
                    }
                }
            }
            return s_companyQualityStatusCodeReceptionController;
        }

        /// <summary>
        /// Resolves the controller type per item. The item's own controller code takes precedence;
        /// an empty code falls back to the company controller. The resolved Type is stored in the
        /// static per-item map. The second ContainsKey inside the lock stops two calls that take
        /// the lock in turn from resolving and adding the same item twice. The lock is taken on
        /// this instance. A fresh controller instance, bound to this provider's connection, is
        /// created on every call.
        /// </summary>
        private IQualityStatusReceptionController GetQualityStatusCodeReceptionController(TordeniaItemInfo itemInfo)
        {
            if (!s_qualityStatusReceptionControllerType.ContainsKey(itemInfo.ItemCode))
            {
                lock (this)
                {
                    if (!s_qualityStatusReceptionControllerType.ContainsKey(itemInfo.ItemCode))
                    {
                        if (string.IsNullOrEmpty(itemInfo.QualityStatusCodeReceptionController))
                        {
                            var type = GetCompanyQualityStatusCodeReceptionController();
                            if (type != null)
                            {
                                s_qualityStatusReceptionControllerType.Add(itemInfo.ItemCode, type);
                            }
                        }
                        else
                        {
                            string qualityStatusCodeReceptionControllerCode = itemInfo.QualityStatusCodeReceptionController;
                            using (var tordeniaExtension = new TordeniaExtensionProvider(Connection).GetBO(qualityStatusCodeReceptionControllerCode))
                            {
                                if (tordeniaExtension != null)
                                {
                                    string qualityStatusCodeReceptionControllerName = tordeniaExtension.Type;
                                    var qualityStatusReceptionControllerType = Type.GetType(qualityStatusCodeReceptionControllerName);
                                    if (qualityStatusReceptionControllerType == null)
                                    {
                                        s_log.ErrorFormat("Quality status reception controller - The controller of type '{0}' can NOT be found.", qualityStatusCodeReceptionControllerName);
                                    }
                                    else
                                    {
                                        s_qualityStatusReceptionControllerType.Add(itemInfo.ItemCode, qualityStatusReceptionControllerType);
                                    }
                                }
                                else
                                {
                                    s_log.ErrorFormat("Quality status reception controller - No controller is set.");
                                }
                            }
                        }
                    }
                }
            }

            if (s_qualityStatusReceptionControllerType.ContainsKey(itemInfo.ItemCode))
            {
                // Activator.CreateInstance needs a public parameterless constructor on the
                // configured type, and the cast throws InvalidCastException if the type does not
                // implement IQualityStatusReceptionController.
                var qualityStatusReceptionController = (IQualityStatusReceptionController)Activator.CreateInstance(s_qualityStatusReceptionControllerType[itemInfo.ItemCode]);
                qualityStatusReceptionController.Connection = Connection;
                return qualityStatusReceptionController;
            }

            return null;
        }

		/// <summary>
		/// Same rule as the production status: a non-null item value wins, otherwise the company
		/// default; an unknown item throws.
		/// </summary>
		public string GetQualityStatusCodeSalesReturn(string itemCode)
		{
            var itemInfo = GetCachedItemInfo(itemCode);
            if (itemInfo == null) throw new FensanixException(FensanixErrors.ItemNotFoundWithCode(s_log, itemCode));

			if (itemInfo.QualityStatusCodeSalesReturn != null)
			{
				s_log.DebugFormat("Returning quality status for sales return '{0}' for item with code '{1}'.", itemInfo.QualityStatusCodeSalesReturn, itemCode);
				return itemInfo.QualityStatusCodeSalesReturn;
			}

		    var tordeniaOseCompanyProvider = new TordeniaOseCompanyProvider(Connection);
			var ose = tordeniaOseCompanyProvider.GetCompanyInfo();

			s_log.DebugFormat("Returning quality status for sales return '{0}' for item with code '{1}'. This is the default defined on company.", ose.DefaultQualityStatusCodeSalesReturn, itemCode);
			return ose.DefaultQualityStatusCodeSalesReturn;
		}

        /// <summary>
        /// The generator type comes from the company's production best-before-date extension and is
        /// instantiated on every call, with no type caching. The result stays null, and
        /// isUserAllowedToChange stays false, when no extension is configured or its type cannot be
        /// loaded; otherwise both come from the generator.
        /// </summary>
        public DateTime? GetProductionBestBeforeDate(string itemCode, out bool isUserAllowedToChange)
        {
            isUserAllowedToChange = false;
            DateTime? productionBestBeforeDate = null;

            var tordeniaOseCompanyProvider = new TordeniaOseCompanyProvider(Connection);
            var ose = tordeniaOseCompanyProvider.GetCompanyInfo();
            using (var tordeniaExtension = new TordeniaExtensionProvider(Connection).GetBO(ose.BestBeforeDateGeneratorCodeProduction))
            {
                if (tordeniaExtension != null)
                {
                    string bestBeforeDateGeneratorConfigValue = tordeniaExtension.Type;
                    var bestBeforeDateType = Type.GetType(bestBeforeDateGeneratorConfigValue);
                    if (bestBeforeDateType == null)
                    {
                        s_log.ErrorFormat("GenerateBestBeforeDate - The best before date of type '{0}' can NOT be found. So the best before date will be NULL.", bestBeforeDateGeneratorConfigValue);
                    }
                    else
                    {
                        var bestBeforeDateGenerator = (IBestBeforeDateGenerator)Activator.CreateInstance(bestBeforeDateType);
                        bestBeforeDateGenerator.Connection = Connection;
                        productionBestBeforeDate = bestBeforeDateGenerator.GenerateProductionBestBeforeDate(itemCode, out isUserAllowedToChange);
                        s_log.DebugFormat("GenerateBestBeforeDate - The best before date of type '{0}' returned '{1}' for best before date.", bestBeforeDateGeneratorConfigValue, productionBestBeforeDate);
                    }
                }
            }

            return productionBestBeforeDate;
        }

        /// <summary>
        /// Falls back to the current local date and time, including the time of day, when no
        /// generator produced a date.
        /// </summary>
        public DateTime GetProductionBestBeforeDate(string itemCode)
        {
            var retVal = DateTime.Now;
            bool isUserAllowedToChange;
            var bestBeforeDate = GetProductionBestBeforeDate(itemCode, out isUserAllowedToChange);
            if (bestBeforeDate != null)
            {
                retVal = bestBeforeDate.Value;
            }

            return retVal;
        }

        /// <summary>
        /// Uses the dedicated sales barcode only when a sales unit holds other than exactly one
        /// item. Example: NumInSale 12 gives SalesBarcode; 1 gives the general CodeBars.
        /// </summary>
        public static string GetSalesBarcode(TordeniaItemInfo itemInfo)
        {
            return itemInfo.NumberOfItemsPerSalesUnit != 1 ? itemInfo.SalesBarcode : itemInfo.CodeBars;
        }

        /// <summary>
        /// Same rule for purchasing: NumInBuy other than exactly 1 selects PurchaseBarcode,
        /// otherwise CodeBars.
        /// </summary>
        public static string GetPurchaseBarcode(TordeniaItemInfo itemInfo)
        {
            return itemInfo.NumberOfItemsPerPurchaseUnit != 1 ? itemInfo.PurchaseBarcode : itemInfo.CodeBars;
        }

        /// <summary>
        /// Cache-first single lookup. A code that is not found is stored with a null value, so
        /// repeated lookups of a missing item do not query again until the cache is cleared.
        /// Entries are keyed only by item code, so providers on different connections share them.
        /// </summary>
        public TordeniaItemInfo GetCachedItemInfo(string itemCode)
        {
            CheckResetCachedItemInfo();
            
            if (!s_cachedItemInfos.ContainsKey(itemCode))
            {
                s_cachedItemInfos.Add(itemCode, GetItemInfo(itemCode));
            }
            return s_cachedItemInfos[itemCode];
        }

		public bool IsLogisticCarrier(string itemCode)
		{
			var itemInfo = GetCachedItemInfo(itemCode);
			return itemInfo != null && itemInfo.IsLogisticCarrier;
		}

        /// <summary>
        /// Process-wide item cache and the time it was last expired, used by
        /// CheckResetCachedItemInfo.
        /// </summary>
        private static readonly TordeniaDictionary<string, TordeniaItemInfo> s_cachedItemInfos = new TordeniaDictionary<string, TordeniaItemInfo>();
        private static DateTime s_cacheCreateTime = DateTime.Now;

        /// <summary>
        /// Clears the items only. s_cacheCreateTime keeps its value, so the daily expiry schedule
        /// is unchanged, and the controller type caches are not touched.
        /// </summary>
        public static void ResetCachedItemInfo()
        {
            s_cachedItemInfos.Clear();
        }

        /// <summary>
        /// Expiry happens only when a cache method calls this; there is no timer. Example: with the
        /// time stamp set on Monday at 08:00, the first call after Tuesday 08:00 clears the cache
        /// and restarts the clock.
        /// </summary>
        public static void CheckResetCachedItemInfo()
        {
            if (s_cacheCreateTime < DateTime.Now.AddDays(-1))
            {
                ResetCachedItemInfo();
                s_cacheCreateTime = DateTime.Now;
            }
        }

        public double RoundQuantity(string itemCode, double quantity)
        {
            var itemInfo = GetCachedItemInfo(itemCode);
            return RoundQuantity(itemInfo, quantity);
        }

        /// <summary>
        /// Rounds to the item's UomDecimals, or to 6 decimals when the item info is null, such as
        /// for an unknown code from the cache.
        /// </summary>
        public static double RoundQuantity(TordeniaItemInfo itemInfo, double quantity)
        {
            return quantity.RoundSAPDecimal(itemInfo == null ? 6 : itemInfo.UomDecimals);
        }

        public static bool IsContinuousInventory(TordeniaDbConnection connection)
        {
            return StartUpValues.GetStartUpValues(connection).ContinuousStockManagement;
        }

        /// <summary>
        /// Converts the recordset to a DataSet and returns its first table; the recordset is
        /// disposed once the conversion is done.
        /// </summary>
        public DataTable GetVatInfo(string itemCode)
        {
            string query = SboCommands.GetItemVatInfo(itemCode, Connection.DbCultureInfo, Connection.DbTool);
            using (var rs = SboRecordsetHelper.RunQuery(s_log, query, Connection))
            {
                return SboRecordsetHelper.ConvertRecordsetToDataSet(s_log, rs).Tables[0];
            }
        }

        /// <summary>
        /// Same lookup, with the ItriKey that was actually used discarded.
        /// </summary>
        public Collection<PackagingTypeInfo> GetTransactionalPackagingTypes(int? itriKey, string batchNumber, string itemCode)
        {
            int? tempItriKey;

            return GetTransactionalPackagingTypes(itriKey, batchNumber, itemCode, out tempItriKey);
        }

        /// <summary>
        /// Collects packaging types only from rows sharing the first ItriKey seen and stops at the
        /// first row with another key, so the query's row order decides which key is used.
        /// usedItriKey reports that key, or null when there are no rows. Example rows (7,P1,b1),
        /// (7,P1,b2), (7,P2,no barcode), (9,P1,b3) give usedItriKey 7, with P1 holding b1 and b2
        /// and P2 holding none.
        /// </summary>
        public Collection<PackagingTypeInfo> GetTransactionalPackagingTypes(int? itriKey, string batchNumber, string itemCode, out int? usedItriKey)
        {
            var retVal = new Collection<PackagingTypeInfo>();
            var packagingTypes = new TordeniaDictionary<string, PackagingTypeInfo>();

            string query = SboCommands.GetTransactionalPackagingTypes(itriKey, batchNumber, itemCode);
            using (var rs = SboRecordsetHelper.RunQuery(s_log, query, Connection))
            {
                usedItriKey = null;
                while (!rs.EoF)
                {
                    if (usedItriKey != null)
                    {
                        if (usedItriKey.Value != Convert.ToInt32(rs.GetTypedValue<int>("ItriKey")))
                        {
                            break;
                        }
                    }
                    else
                    {
                        usedItriKey = Convert.ToInt32(rs.GetTypedValue<int>("ItriKey"));
                    }

                    string packTypeCode = rs.GetTypedValue<string>("PackagingTypeCode");
                    if (!packagingTypes.ContainsKey(packTypeCode))
                    {
                        packagingTypes.Add(packTypeCode, new PackagingTypeInfo());
                    }
                    // Rows with the same packaging code merge into one entry: barcodes accumulate,
                    // while name, quantity and the hide flag are overwritten, so the last row's
                    // values win.
                    PackagingTypeInfo packagingType = packagingTypes[packTypeCode];
                    string barcode = rs.GetTypedValue<string>("BcdCode");
                    if (!string.IsNullOrEmpty(barcode))
                    {
                        packagingType.Barcode.Add(barcode);
                    }
                    packagingType.PackagingTypeCode = packTypeCode;
                    packagingType.PackagingTypeName = rs.GetTypedValue<string>("UomName");
                    packagingType.QuantityPerPack = rs.GetTypedValue<double>("Quantity");

                    // Only the exact string "Y" counts as true; null, empty or any other value,
                    // including "y", gives false.
                    packagingType.HideDuringEnteringQuantity = rs.GetTypedValue<string>("HideDuringEnteringQuantity") == "Y";

					
                    rs.MoveNext();
                }
            }

            foreach (var packagingType in packagingTypes.Values)
            {
                retVal.Add(packagingType);
            }

            return retVal;
        }

        /// <summary>
        /// Returns null for items that are not catch-weight; otherwise pieces times
        /// DefaultWeightForPiece, rounded to Uom2Decimals. Example: 3 pieces at 0.25 give 0.75.
        /// </summary>
        public static double? CalculateWeightFromPieces(double pieces, TordeniaItemInfo itemInfo)
        {
            Validate.IsNotNull(itemInfo, "itemInfo");

            if (itemInfo.IsCatchWeightItem)
            {
                return (pieces * itemInfo.DefaultWeightForPiece).RoundSAPDecimal(itemInfo.Uom2Decimals);
            }
            return null;
        }

        /// <summary>
        /// Items that are not catch-weight always fail the check, while a tolerance of 100 percent
        /// or more always passes. Otherwise the rounded weight must lie within the min and max
        /// bounds, both inclusive. Example: 10 pieces at 0.5 with 10 percent tolerance expect 5.0,
        /// so the bounds are 4.5 and 5.5. A weight of 5.4 passes and 5.6 fails.
        /// </summary>
        public static bool IsCatchWeightWithinTolerance(double pieces, double weight, TordeniaItemInfo itemInfo)
        {
            Validate.IsNotNull(itemInfo, "itemInfo");

            if (itemInfo.IsCatchWeightItem)
            {
                if (itemInfo.CatchWeightWeightTolerancePercentage >= 100)
                {
                    return true;
                }

                var maxWeight = GetMaximumWeightForCatchWeightItem(pieces, itemInfo);
                var minWeight = GetMinimumWeightForCatchWeightItem(pieces, itemInfo);

                if (maxWeight == null || minWeight == null)
                {
                    return true;
                }

                return !(weight.RoundSAPDecimal(itemInfo.Uom2Decimals) > maxWeight) && !(weight.RoundSAPDecimal(itemInfo.Uom2Decimals) < minWeight);
            }
            return false;
        }

        /// <summary>
        /// Returns null for unlimited tolerance (100 percent or more) and 0 for items that are not
        /// catch-weight. Otherwise it adds the tolerance share to the expected weight, which was
        /// already rounded. Example: expected 5.0 with 10 percent gives 5.5. weight has a value
        /// here because CalculateWeightFromPieces returns null only for items that are not
        /// catch-weight.
        /// </summary>
        public static double? GetMaximumWeightForCatchWeightItem(double pieces, TordeniaItemInfo itemInfo)
        {
            Validate.IsNotNull(itemInfo, "itemInfo");

            if (itemInfo.IsCatchWeightItem)
            {
                if (itemInfo.CatchWeightWeightTolerancePercentage >= 100)
                {
                    return null;
                }

                var weight = CalculateWeightFromPieces(pieces, itemInfo);

                // ReSharper disable once PossibleInvalidOperationException
                double weightValue = weight.Value;
                return weightValue + weightValue * itemInfo.CatchWeightWeightTolerancePercentage / 100;
            }
            return 0;
        }
        /// <summary>
        /// Mirror of the maximum: null for 100 percent or more, 0 for items that are not
        /// catch-weight, otherwise the expected weight less the tolerance share. Example: expected
        /// 5.0 with 10 percent gives 4.5. Since 100 percent is excluded, the bound stays positive
        /// for a positive expected weight.
        /// </summary>
        public static double? GetMinimumWeightForCatchWeightItem(double pieces, TordeniaItemInfo itemInfo)
        {
            Validate.IsNotNull(itemInfo, "itemInfo");

            if (itemInfo.IsCatchWeightItem)
            {
                if (itemInfo.CatchWeightWeightTolerancePercentage >= 100)
                {
                    return null;
                }

                var weight = CalculateWeightFromPieces(pieces, itemInfo);

                // ReSharper disable once PossibleInvalidOperationException
                double weightValue = weight.Value;
                return weightValue - weightValue * itemInfo.CatchWeightWeightTolerancePercentage / 100;
            }
            return 0;
        }

        /// <summary>
        /// Divides the weight by DefaultWeightForPiece and rounds to UomDecimals. A positive weight
        /// whose result rounds to 0 is raised to the smallest step the decimals allow. Example:
        /// with 2 decimals that step is 0.01. Double division does not throw, so a
        /// DefaultWeightForPiece of 0 gives infinity for a positive weight.
        /// </summary>
        public static double? CalculatePiecesFromWeight(double weight, TordeniaItemInfo itemInfo)
        {
            Validate.IsNotNull(itemInfo, "itemInfo");

            if (itemInfo.IsCatchWeightItem)
            {
                var pieces = (weight / itemInfo.DefaultWeightForPiece).RoundSAPDecimal(itemInfo.UomDecimals);
                if (pieces == 0 && weight > 0)
                {
                    pieces = 1.0 / Math.Pow(10, itemInfo.UomDecimals);
                }
                return pieces;
            }
            return null;
        }

        public string GetCountryCode(string objType, int docEntry, int lineNum, bool isShippingAddress)
        {
            // Only production orders, sales orders and sales invoices are supported; any other
            // object type gives null.
            switch (objType)
            {
                case SboObjectTypes.ProductionOrder:
                    return GetCountryCodeForProductionOrder(docEntry, true);
                case SboObjectTypes.SalesOrder:
                    return GetCountryCodeForSalesOrderLine(docEntry, lineNum, true);
                case SboObjectTypes.SalesInvoice:
                    return GetCountryCodeForSalesInvoiceLine(docEntry, lineNum, true);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Reads the Country column of the first row. The result is null when no row matches or the
        /// column is a database null, because as string yields null for DBNull.
        /// </summary>
        public string GetCountryCodeForSalesOrderLine(int docentry, int lineNumber, bool isShippingAddress)
        {
            string country = null;
            string query = SboCommands.GetQueryGetCountryCodeForSalesOrderLine(docentry, lineNumber, isShippingAddress, Connection.DbCultureInfo, Connection.DbTool);

            using (var dr = Connection.CreateCommand(query).ExecuteReader())
            {
                if (dr.Read())
                {
                    country = dr["Country"] as string;
                }
            }
            return country;
        }

        public string GetCountryCodeForSalesInvoiceLine(int docentry, int lineNumber, bool isShippingAddress)
        {
            string country = null;
            string query = SboCommands.GetQueryGetCountryCodeForSalesInvoiceLine(docentry, lineNumber, isShippingAddress, Connection.DbCultureInfo, Connection.DbTool);

            using (var dr = Connection.CreateCommand(query).ExecuteReader())
            {
                if (dr.Read())
                {
                    country = dr["Country"] as string;
                }
            }
            return country;
        }

        public string GetCountryCodeForProductionOrder(int productionOrderDocEntry, bool isShippingAddress)
        {
            string country = null;
            // Looks the production order up by its DocEntry alone; the country comes from the
            // first row, with the same null handling as the sales variants.
            string query = SboCommands.GetQueryGetCountryCodeForProductionOder(productionOrderDocEntry, Connection.DbCultureInfo, Connection.DbTool);

            using (var dr = Connection.CreateCommand(query).ExecuteReader())
            {
                if (dr.Read())
                {
                    country = dr["Country"] as string;
                }
            }
            return country;
        }

        /// <summary>
        /// Prepared-statement parameters are substituted into the SQL text before the command runs,
        /// because it goes through Connection.CreateCommand rather than the recordset helper. Each
        /// row adds one version string, and a database null adds a null entry.
        /// </summary>
        public List<string> GetBeasItemVersions(string itemCode)
        {
            var itemVersions = new List<string>();

            string query = SboRecordsetHelper.ReplacePreparedStatementParametersToValues(SboCommands.GetQueryGetBeasItemVersions(itemCode, Connection.DbTool));
            using (var dr = Connection.CreateCommand(query).ExecuteReader())
            {
                while (dr.Read())
                {
                    string itemVersion = dr[KnownDataSets.StringValueDataSet.Columns.STRING_VALUE.Name] as string;
                    itemVersions.Add(itemVersion);
                }
            }

            return itemVersions;
        }

        /// <summary>
        /// The BEAS item version stored on an existing batch of the item; null when the batch does
        /// not exist or has no version.
        /// </summary>
        public string GetExistingBeasItemVersion(string itemCode, string batchNumber)
        {
            // Only the first row is read; the value is taken before the using block disposes the
            // recordset.
            using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, SboCommands.GetQueryGetExistingBeasItemVersion(itemCode, batchNumber, Connection.DbTool), Connection))
            {
                return rs.EoF ? null : rs.GetTypedValue<string>(KnownDataSets.StringValueDataSet.Columns.STRING_VALUE.Name);
            }
        }

    }
}
