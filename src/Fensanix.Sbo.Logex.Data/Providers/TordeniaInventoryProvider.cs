/*
 * Reads, reports and moves warehouse stock by building query text through SboCommands and running
 * it on the provider's Connection, and exports stock files through an interface type that is
 * looked up at run time. GetFreeStock is the main read path: it works out an expiry cutoff date,
 * runs any HANA pre-queries, runs the combined free-stock query, and for custom orderings checks
 * the result against the same query without the custom code. The carrier, pallet and capacity
 * helpers build on GetFreeStock and on the LUID/SSCC inventory queries, and the move methods turn
 * query rows into the lines of a single move document. Static fields cache the carrier storage
 * location per requested location and the resolved export and inventory-controller types, and all
 * instances share them. Each export runs three transactions in order: create or load a monitor
 * record, write the files, then save or delete that record.
 */
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Reflection;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Extensions.Interfacing;
using Fensanix.Sbo.Logex.Data.Generators.InventoryController;
using Fensanix.Sbo.Logex.Data.SearchObjects;
using Fensanix.Sbo.Logex.Data.SearchParams;
using Fensanix.Sbo.Logex.Data.ViewObjects;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Text;
using System.Transactions;
using System.Reflection;
using Fensanix.Foundation;
using Fensanix.Foundation.Convertors;
using Fensanix.Foundation.Diagnostics;
using Validate = Fensanix.Foundation.Data.Sbo.Validate;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    public partial class TordeniaInventoryProvider : SboProvider
    {
        /// <summary>
        /// Shared by every instance. GetTordeniaStockInterface also locks on it, so it serves as a
        /// process-wide lock object as well as the logger.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// GetFreeStock compares enum values with &gt;=, so Detail and every grouping level
        /// declared after it run the HANA pre-queries; lower levels skip them.
        /// </summary>
        public const InventoryGroupingLevel MINIMUM_GROUPING_LEVEL_FOR_FREESTOCK_PRECACHING_HANA = InventoryGroupingLevel.Detail;

        /// <summary>
        /// Maps a requested storage location code to the location that carriers are taken from.
        /// AddLogisticCarrierOnExistingSSCC creates and fills it lazily, and nothing in this class
        /// removes entries, so the first answer for a location is reused for the rest of the
        /// process.
        /// </summary>
        private static TordeniaDictionary<string, string> s_listOfLocationsForLogCar;

        /// <summary>
        /// Leaves Connection unset. Every query method reads Connection, so the caller sets it
        /// before using the provider.
        /// </summary>
        public TordeniaInventoryProvider()
            : base()
        {
        }

        /// <summary>
        /// Every helper provider these methods create gets this same connection, so their queries
        /// all run on it.
        /// </summary>
        public TordeniaInventoryProvider(TordeniaDbConnection conn)
            : base()
        {
            Connection = conn;
        }

        /// <summary>
        /// Returns an open recordset of type T that the caller must dispose. The parameters object
        /// is changed in place: DateToGetExpiredStockToUse is set, GetExpiredStock may be nulled,
        /// and OrderByCustomCode may be cleared. A caller that reuses the object afterwards
        /// therefore sees those changed values.
        /// </summary>
        public T GetFreeStock<T>(GetFreeStockParams parameters) where T : SboRecordsetWrapper, new()
        {
            // Throws before any other work when parameters is null.
            Validate.IsNotNull(parameters, "GetFreeStockParameters");

            // The expiry cutoff is worked out only when GetExpiredStock has a value and the
            // grouping is not ItemQualityStatus. Otherwise DateToGetExpiredStockToUse keeps
            // whatever value the caller gave.
            if (parameters.GetExpiredStock.HasValue && parameters.GroupingLevel != InventoryGroupingLevel.ItemQualityStatus)
            {
                // Both values are required on this path. The .Value read further down depends on
                // DateToGetExpiredStock not being null.
                Validate.IsNotNull(parameters.DateToGetExpiredStock, "DateGetExpiredStock");
                Validate.IsNotNull(parameters.AddShelfLifeToDateToGetExpiredStock, "AddShelfLifeToDateToGetExpiredStock");

                // Shelf life comes from the first source that has it: a positive override, then
                // the per-item dictionary, then an item lookup in the database.
                if (parameters.AddShelfLifeToDateToGetExpiredStock == true)
                {
                    int? shelfLifeToAdd = null;
                    // An override of zero or less is ignored, so the code moves on to the
                    // dictionary.
                    if (parameters.ShelfLifeOverride.HasValue && parameters.ShelfLifeOverride.Value > 0)
                    {
                        shelfLifeToAdd = parameters.ShelfLifeOverride;
                    }
                    // The dictionary is keyed by item code. When the list is null or has no entry
                    // for the item, the database lookup below runs.
                    if (!shelfLifeToAdd.HasValue && parameters.ListOfShelfLifes != null && parameters.ListOfShelfLifes.ContainsKey(parameters.ItemCode))
                    {
                        shelfLifeToAdd = parameters.ListOfShelfLifes[parameters.ItemCode];
                    }
                    if (!shelfLifeToAdd.HasValue)
                    {
                        // Last resort. It uses the item, card and country codes, and it can still
                        // return no value, which leads to one of the fallbacks below.
                        TordeniaItemAllConnectionsProvider itemProvider = new TordeniaItemAllConnectionsProvider(Connection);
                        shelfLifeToAdd = itemProvider.GetShelfLifeInDays(parameters.ItemCode, parameters.CardCode, parameters.CountryCode);
                    }
                    if (shelfLifeToAdd.HasValue)
                    {
                        // The time of day is dropped before the days are added. For example, a
                        // date at 14:30 with 5 days of shelf life gives midnight of that day plus
                        // 5 days.
                        parameters.DateToGetExpiredStockToUse = (parameters.DateToGetExpiredStock.Value.Date).AddDays(shelfLifeToAdd.Value);
                    }
                    else if (parameters.GetExpiredStock.Value)
                    {
                        // There is no shelf life, but expired stock was asked for, so the cutoff
                        // is the current moment with its time part.
                        parameters.DateToGetExpiredStockToUse = DateTime.Now;
                    }
                    else
                    {
                        // There is no shelf life and GetExpiredStock is false, so the expiry
                        // filter is dropped entirely by nulling it.
                        parameters.GetExpiredStock = null;
                    }
                }
                else
                {
                    // Without shelf life added, the given date is used as it is, time part
                    // included.
                    parameters.DateToGetExpiredStockToUse = parameters.DateToGetExpiredStock;
                }
            }

            // The parameter dump walks the object two levels deep, so the message is only built
            // when debug logging is on.
            if (s_log.IsDebugEnabled)
            {
                StringBuilder logMessage = new StringBuilder();
                logMessage.AppendLine("GetFreeStock-Getting the free stock.");
                ReflectionHelper.DumpObject(null, "parameters", parameters, null, 2, logMessage);
                s_log.Debug(logMessage.ToString());
            }

            // On HANA at Detail grouping or higher, the pre-queries run first, in list order, on
            // the same connection, before the combined query. A null or empty list runs nothing.
            if ((Connection.DbTool.DbServerType == DbServerType.HANA) && (parameters.GroupingLevel >= MINIMUM_GROUPING_LEVEL_FOR_FREESTOCK_PRECACHING_HANA))
            {
                List<DbQueryBuilder> preQueries = SboCommands.GetFreeStockPreQueries_HANA(parameters, Connection.DbTool);
                if (preQueries != null && preQueries.Count > 0)
                {
                    foreach (DbQueryBuilder query in preQueries)
                    {
                        // These statements return no rows. An exception from any one of them stops
                        // GetFreeStock before the main query runs.
                        SboRecordsetHelper.RunQueryNoReturn(s_log, query, Connection);
                    }
                }
            }

            // The query is built from the parameters after the expiry fields above were updated,
            // so the computed cutoff reaches it.
            DbQueryBuilder combinedFreeStockQuery = SboCommands.GetCombinedFreeStock(parameters, Connection.DbTool);

            if (s_log.IsDebugEnabled)
            {
                s_log.DebugFormat("Freestock query = \r\n {0}", combinedFreeStockQuery);
            }

            // On success this is the recordset handed to the caller, who then owns it.
            T freeStock = SboRecordsetHelper.RunQuery<T>(s_log, combinedFreeStockQuery, Connection);

            // With custom-code ordering, the two view types below are checked by running the query
            // again without the custom code and requiring the custom result to be a subset of the
            // full one. Every other T skips this check.
            if (parameters.OrderBy == FreeStockOrderBy.Customized_Code && !string.IsNullOrEmpty(parameters.OrderByCustomCode))
            {
                if (typeof(T) == typeof(TordeniaGetFreeStockItemQualityStatusView) || typeof(T) == typeof(TordeniaGetFreeStockBatchNumberBestBeforeDateView))
                {
                    // Clearing the code makes the second query the uncustomized one. The change
                    // stays on the caller's parameters object.
                    parameters.OrderByCustomCode = null;
                    combinedFreeStockQuery = SboCommands.GetCombinedFreeStock(parameters, Connection.DbTool);

                    // The full result is only used for the check and is disposed when this block
                    // ends.
                    using (T fullFreeStock = SboRecordsetHelper.RunQuery<T>(s_log, combinedFreeStockQuery, Connection))
                    {
                        try
                        {
                            // On success the check rewinds freeStock to its first record, so the
                            // caller reads it from the start.
                            FreeStockSubsetValidation(fullFreeStock, freeStock);
                        }
                        catch
                        {
                            // The custom result is disposed before the exception is rethrown, so a
                            // failed check never leaves an open recordset behind.
                            if (freeStock != null)
                            {
                                freeStock.Dispose();
                            }
                            throw;
                        }
                    }
                }
            }
            
            return freeStock;
        }

        /// <summary>
        /// Loads every row of the full set into a map of key to (Quantity, QuantityUom2), then
        /// subtracts each subset row from its key. For example, full A=(10,5) with subset rows
        /// A=(6,3) and A=(5,1) leaves (-1,1) after the second row, so the check throws.
        /// </summary>
        private void FreeStockSubsetValidation(SboRecordsetWrapper freeStockSet, SboRecordsetWrapper freeStockSubset)
        {
            // A null result on either side is reported as a generic exception, which
            // GetFreeStock's catch turns into a dispose and rethrow.
            if (freeStockSet == null || freeStockSubset == null)
            {
                throw new Exception("The result of the free stock query is null.");
            }

            TordeniaDictionary<string, Tuple<double, double>> quantitiesInSet = new TordeniaDictionary<string, Tuple<double, double>>();
            string recordKey;

            // This reads the full set to its end and leaves it there. The set is disposed by the
            // caller right afterwards, so it is never rewound.
            while (!freeStockSet.EoF)
            {
                recordKey = GetKeyFromFreeStockRecord(freeStockSet);
                quantitiesInSet.Add(recordKey, GetQtyFromFreeStockRecord(freeStockSet));
                freeStockSet.MoveNext();
            }

            while (!freeStockSubset.EoF)
            {
                recordKey = GetKeyFromFreeStockRecord(freeStockSubset);

                // A subset key that is absent from the full result fails the check at once.
                if (!quantitiesInSet.ContainsKey(recordKey))
                {
                    throw new Exception("The result of the customized free stock query is not a subset of the original one.");                    
                }

                Tuple<double, double> quantities = GetQtyFromFreeStockRecord(freeStockSubset);
                // Tuple is immutable, so the remainder is stored as a new tuple that replaces the
                // old one.
                quantitiesInSet[recordKey] = new Tuple<double, double>(
                    quantitiesInSet[recordKey].Item1 - quantities.Item1, 
                    quantitiesInSet[recordKey].Item2 - quantities.Item2);
                
                // A negative remainder in either unit means the custom query returned more of that
                // key than the full query holds.
                if (quantitiesInSet[recordKey].Item1 < 0 || quantitiesInSet[recordKey].Item2 < 0)
                {
                    throw new Exception("The result of the customized free stock query is not a subset of the original one.");
                }

                freeStockSubset.MoveNext();
            }

            // Only the subset is rewound, because it is the recordset GetFreeStock returns to its
            // caller.
            freeStockSubset.MoveFirst();
        }

        /// <summary>
        /// Builds ItemCode|QualityStatusCode|Uom|ItemTransactionalInfoKey. When there is no
        /// transactional key, the string ends with the third pipe, so "A|Q|EA|42" and "A|Q|EA|" are
        /// different keys.
        /// </summary>
        private string GetKeyFromFreeStockRecord(SboRecordsetWrapper rs)
        {
            StringBuilder key = new StringBuilder();

            key.Append(rs.GetTypedValue<string>("ItemCode") + "|");
            key.Append(rs.GetTypedValue<string>("QualityStatusCode") + "|");
            key.Append(rs.GetTypedValue<string>("Uom") + "|");

            int? itemTransInfoKey = rs.GetTypedValue<int?>("ItemTransactionalInfoKey");
            if (itemTransInfoKey != null)
            {
                key.Append(itemTransInfoKey.Value.ToString());
            }

            return key.ToString();
        }

        /// <summary>
        /// Item1 holds Quantity and Item2 holds QuantityUom2, the pair FreeStockSubsetValidation
        /// subtracts.
        /// </summary>
        private Tuple<double, double> GetQtyFromFreeStockRecord(SboRecordsetWrapper rs)
        {
            return new Tuple<double,double>(rs.GetTypedValue<double>("Quantity"),  rs.GetTypedValue<double>("QuantityUom2"));
        }

        /// <summary>
        /// Uses the plain wrapper type. That is neither of the two view types, so the
        /// custom-ordering subset check never runs through this overload.
        /// </summary>
        public ISboRecordset GetFreeStock(GetFreeStockParams parameters)
        {
            return GetFreeStock<SboRecordsetWrapper>(parameters);
        }

        /// <summary>
        /// Wraps the single LUID and its master LUID through the private single-LUID overload.
        /// </summary>
        public void AddLogisticCarrierOnExistingSSCCForPickList(
            string storageLocationCode,
            string logisticCarrierCode,
            int? baseEntry,
            int? baseLine,
            int luid,
            int? masterLUID)
        {
            // Pick list carriers are linked to the pick list header type TORDENIA_PLHE.
            AddLogisticCarrierOnExistingSSCC(storageLocationCode, logisticCarrierCode, "TORDENIA_PLHE", baseEntry, baseLine, luid, masterLUID);
        }

        /// <summary>
        /// Single-LUID packing variant. It builds the one-entry map itself and then calls the map
        /// overload.
        /// </summary>
        public void AddLogisticCarrierOnExistingSSCCForPacking(
            string storageLocationCode,
            string logisticCarrierCode,
            int? baseEntry,
            int? baseLine,
            int luid,
            int? masterLUID)
        {
            // Key is the LUID that receives the carrier; the value is its master LUID, which may
            // be null.
            TordeniaDictionary<int, int?> luidToMasterLuidMap = new TordeniaDictionary<int, int?>();
            luidToMasterLuidMap.Add(luid, masterLUID);

            // Packing also uses the TORDENIA_PLHE base type.
            AddLogisticCarrierOnExistingSSCC(storageLocationCode, logisticCarrierCode, "TORDENIA_PLHE", baseEntry, baseLine, luidToMasterLuidMap);

        }

        /// <summary>
        /// Several LUIDs at once. Each key gets its own carrier line in one shared move document.
        /// </summary>
        public void AddLogisticCarrierOnExistingSSCCForPacking(            
            string storageLocationCode,
            string logisticCarrierCode,
            int? baseEntry,
            int? baseLine,
            TordeniaDictionary<int, int?> luidList)
        {
            AddLogisticCarrierOnExistingSSCC(storageLocationCode, logisticCarrierCode, "TORDENIA_PLHE", baseEntry, baseLine, luidList);
        }

        /// <summary>
        /// Production carriers link to the production order object type string instead of the
        /// pick-list header type.
        /// </summary>
        public void AddLogisticCarrierOnExistingSSCCForProduction(
            string storageLocationCode,
            string logisticCarrierCode,
            int? baseEntry,
            int? baseLine,
            int luid,
            int? masterLUID)
        {
            AddLogisticCarrierOnExistingSSCC(storageLocationCode, logisticCarrierCode, SboHelper.ConvertObjectTypeToString(SboObjectType.ProductionOrders), baseEntry, baseLine, luid, masterLUID);
        }

        /// <summary>
        /// Turns one LUID and master-LUID pair into a one-entry map so that all variants share the
        /// map overload.
        /// </summary>
        private void AddLogisticCarrierOnExistingSSCC(
            string storageLocationCode,
            string logisticCarrierCode,
            string baseType,
            int? baseEntry,
            int? baseLine,
            int luid,
            int? masterLUID)
        {
            TordeniaDictionary<int, int?> luidToMasterLuidMap = new TordeniaDictionary<int, int?>();
            luidToMasterLuidMap.Add(luid, masterLUID);

            AddLogisticCarrierOnExistingSSCC(storageLocationCode, logisticCarrierCode, baseType, baseEntry, baseLine, luidToMasterLuidMap);
        }

        /// <summary>
        /// Inside one transaction scope, finds free stock of the carrier item and adds one move
        /// line per LUID, moving quantity 1 of the carrier onto that LUID at storageLocationCode.
        /// Every line takes its source from the first row of the free-stock result, because the
        /// recordset is not advanced inside the loop. A null or empty carrier code adds nothing,
        /// but the scope still completes.
        /// </summary>
        private void AddLogisticCarrierOnExistingSSCC(
            string storageLocationCode,
            string logisticCarrierCode,
            string baseType,
            int? baseEntry,
            int? baseLine,
            TordeniaDictionary<int, int?> luidList)
        {
            // When an exception leaves this block before Complete, disposing the TransactionScope
            // rolls the move back.
            using (TransactionScope ts = TordeniaDbConnection.GetNewTransactionScope())
            {
                if (!string.IsNullOrEmpty(logisticCarrierCode))
                {
                    TordeniaQualityStatusProvider tordeniaQualityStatusProvider = new TordeniaQualityStatusProvider(Connection);
                    // Only carrier stock whose quality status may be shipped is considered.
                    ReadOnlyCollection<string> listOfQualStatusCodesCanBeShipped = tordeniaQualityStatusProvider.GetQualityStatusesCanBeShippedAsCollection();

                    TordeniaOseStorageLocationProvider tordeniaOseStorageLocationProvider = new TordeniaOseStorageLocationProvider(Connection);

                    // Created on first use. Later calls from any instance reuse the same
                    // dictionary.
                    if (s_listOfLocationsForLogCar == null)
                    {
                        s_listOfLocationsForLogCar = new TordeniaDictionary<string, string>();
                    }

                    // On the first request for a location, ask whether all carriers sit on one
                    // storage location. If they do, cache that location; if not, cache the
                    // requested location itself. For example, L1 with every carrier on C is cached
                    // as L1→C; otherwise it is cached as L1→L1.
                    if (!s_listOfLocationsForLogCar.ContainsKey(storageLocationCode))
                    {
                        TordeniaOseCompanyProvider oseCompanyProvider = new TordeniaOseCompanyProvider(Connection);
                        string logisticCarrierStorLocCodeTmp;
                        s_listOfLocationsForLogCar.Add(storageLocationCode, oseCompanyProvider.AreAllLogisticCarriersStoredOnOneStorageLocation(storageLocationCode, out logisticCarrierStorLocCodeTmp) ?
                                logisticCarrierStorLocCodeTmp : storageLocationCode);
                    }

                    // After the step above the key is always present, so the fallback to
                    // storageLocationCode does not change the result.
                    string logisticCarrierStorLocCode = s_listOfLocationsForLogCar.ContainsKey(storageLocationCode) ? s_listOfLocationsForLogCar[storageLocationCode] : storageLocationCode;
                    // Detail grouping at a pick location in FIFO order, so the first row is the
                    // carrier unit that is taken.
                    GetFreeStockParams logCarrierParams = new GetFreeStockParams();
                    logCarrierParams.IsPickLocation = true;
                    logCarrierParams.GroupingLevel = InventoryGroupingLevel.Detail;
                    logCarrierParams.ItemCode = logisticCarrierCode;
                    logCarrierParams.QualityStatusCodes = listOfQualStatusCodesCanBeShipped;
                    logCarrierParams.StorageLocationCode = logisticCarrierStorLocCode;
                    logCarrierParams.OrderBy = FreeStockOrderBy.FIFO;

                    // Detail grouping means that on HANA this call also runs the free-stock
                    // pre-queries.
                    using (TordeniaGetFreeStockDetailView inventory = GetFreeStock<TordeniaGetFreeStockDetailView>(logCarrierParams))
                    {
                        // Throwing here skips ts.Complete, so nothing in this scope is committed.
                        if (inventory.RecordCount <= 0)
                        {
                            throw new FensanixException(FensanixErrors.NotEnoughFreeStockOfLogisticCarrier(s_log, logisticCarrierCode));
                        }

                        if (!inventory.EoF)
                        {
                            TordeniaMoveProvider moveProvider = new TordeniaMoveProvider(Connection);
                            using (TordeniaMove move = moveProvider.GetNewBO())
                            {
                                foreach (int newLuid in luidList.Keys)
                                {
                                    // The master LUID is copied onto the line as is, including
                                    // null.
                                    int? newMasterLuid = luidList[newLuid];

                                    TordeniaMoveLine moveLine = moveProvider.GetNewAddedLine(move);
                                    TordeniaItemAllConnectionsProvider itemAllConnectionsProvider = new TordeniaItemAllConnectionsProvider(Connection);

                                    moveLine.BaseType = baseType;
                                    moveLine.BaseEntry = baseEntry;
                                    moveLine.BaseLine = baseLine;
                                    moveLine.ItemTransactionalInfoKey = inventory.ItemTransactionalInfoKey;
                                    moveLine.DestinationLogisticUnitIdentKey = newLuid;
                                    moveLine.DestinationStorageLocationCode = storageLocationCode;
                                    // The destination status comes from the location provider,
                                    // using the destination location and the carrier's current
                                    // status.
                                    moveLine.DestinationQualityStatusCode = tordeniaOseStorageLocationProvider.GetQualityStatusForLocation(moveLine.DestinationStorageLocationCode, inventory.QualityStatusCode);
                                    moveLine.ItemCode = logisticCarrierCode;

                                    TordeniaItemInfo logisticCarrierItemInfo = itemAllConnectionsProvider.GetCachedItemInfo(logisticCarrierCode);
                                    // When no cached item info exists, the description is left
                                    // unset and the line is still added.
                                    if(logisticCarrierItemInfo != null)
                                    {
                                        moveLine.ItemDescription = logisticCarrierItemInfo.Description;
                                    }
                                    // Exactly one carrier unit per LUID, with a quantity per unit
                                    // of 1 set below.
                                    moveLine.Quantity = 1;
                                    moveLine.SourceLogisticUnitIdentKey = inventory.LogUnitIdentKey;
                                    moveLine.SourceQualityStatusCode = inventory.QualityStatusCode;
                                    moveLine.SourceStorageLocationCode = inventory.StorageLocation;
                                    moveLine.SourceLogisticUnitIdentKey = inventory.LogUnitIdentKey;
                                    moveLine.IsLogisticCarrier = true;
                                    moveLine.Uom = inventory.Uom;
                                    moveLine.QuantityPerUom = 1;
                                    moveLine.MasterLUID = newMasterLuid;
                                }
                                // Saved once after the loop, so every carrier line for this call
                                // belongs to the same move document.
                                moveProvider.AddBO(move, true);
                            }
                        }
                    }
                }

                // Reached only when no exception occurred, so the moves and this scope commit
                // together.
                ts.Complete();
            }
        }

        /// <summary>
        /// Runs the optional pre-query first and then the report query built by
        /// GetInventoryReportQuery on the same connection. The returned view is an open recordset
        /// for the caller.
        /// </summary>
        public TordeniaInventoryReportView GetInventoryReport(InventoryReportParams parameters)
        {
            s_log.DebugFormat("Getting inventory report");

            TordeniaCommandProviderInternal cp = new TordeniaCommandProviderInternal(Connection);
            string preQuery;
            string query = GetInventoryReportQuery(parameters, out preQuery);
            // preQuery is only set on HANA when purchase delivery data is requested, so other
            // servers run just the report query.
            if (!string.IsNullOrEmpty(preQuery))
            {
                SboRecordsetHelper.RunQueryNoReturn(s_log, preQuery, Connection);
            }
            return cp.RunQuery<TordeniaInventoryReportView>(query);
        }

        /// <summary>
        /// Same as the overload below with column trimming turned off.
        /// </summary>
        public string GetInventoryReportQuery(
            InventoryReportParams parameters
            , out string preQuery)
        {
            return GetInventoryReportQuery(parameters, out preQuery, false);
        }

        /// <summary>
        /// Returns either the detail-view query or the general report query, and sets preQuery
        /// through the out parameter. preQuery starts as null so the out value is defined on every
        /// path.
        /// </summary>
        public string GetInventoryReportQuery(
            InventoryReportParams parameters
            , out string preQuery, bool trimLongColumnsTo20)
        {
            string addColumnGroupSetup = string.Empty;
            string viewName = string.Empty;
            preQuery = null;

            // Only the Detail grouping reads the inventory controller parameters. IC-ORDE supplies
            // the extra grouping columns (default empty). IC-VNDE supplies the view name (default
            // TORDENIA_INVENTORY_REPORT_DETAIL).
            if (parameters.GroupBy == InventoryReportGroupByParameter.Detail)
            {
                TordeniaDictionary<string, TordeniaParameterValue> parameterValueList = GetParametersInventoryController();
                addColumnGroupSetup = TordeniaParameterValueProvider.GetParameterValue<string>(parameterValueList, "IC-ORDE", string.Empty);
                viewName = TordeniaParameterValueProvider.GetParameterValue<string>(parameterValueList, "IC-VNDE", "TORDENIA_INVENTORY_REPORT_DETAIL");

            }

            // The returned statement must run before the report query. GetInventoryReport does
            // that when it sees a non-empty value.
            if (this.Connection.DbTool.DbServerType == DbServerType.HANA && parameters.IncludePurchaseDeliveryData)
            {
                preQuery = SboCommands.GetExecuteFirstPurchaseDeliveryNoteDocEntryInTmp(Connection);
            }

            // The view query needs Detail grouping, a non-empty view name and
            // UseViewForDetailQuery. viewName stays empty for every other grouping.
            // trimLongColumnsTo20 is only passed to the general query.
            if (parameters.GroupBy == InventoryReportGroupByParameter.Detail &&
                !string.IsNullOrEmpty(viewName) &&
                parameters.UseViewForDetailQuery)
            {
                return SboCommands.GetQueryInventoryReportDetail(parameters, viewName, addColumnGroupSetup, Connection.DbTool);
            }
            else
            {
                return SboCommands.GetQueryInventoryReport(parameters, addColumnGroupSetup, Connection.DbTool, trimLongColumnsTo20);
            }
        }

        /// <summary>
        /// Without an update lock and without a warehouse filter.
        /// </summary>
        public double GetStockQuantityExtended(
            string itemCode,
            int? itemTransactionalInfoKey,
            bool checkSpecificItemTransactionalInfoKey,
            string batchNumber,
            DateTime? bestBeforeDate,
            string locationCode,
            Collection<string> qualityStatusCodes,
            Int32? luid,
            bool checkSpecificBatchBestBefore,
            bool checkSpecificLUID,
            out double? quantityUom2)
        {
            return GetStockQuantityExtended(itemCode, itemTransactionalInfoKey, checkSpecificItemTransactionalInfoKey, batchNumber, bestBeforeDate, locationCode, qualityStatusCodes, luid, checkSpecificBatchBestBefore, checkSpecificLUID, false, out quantityUom2);
        }

        /// <summary>
        /// Without a warehouse filter.
        /// </summary>
        public double GetStockQuantityExtended(
            string itemCode,
            int? itemTransactionalInfoKey,
            bool checkSpecificItemTransactionalInfoKey,
            string batchNumber,
            DateTime? bestBeforeDate,
            string locationCode,
            Collection<string> qualityStatusCodes,
            Int32? luid,
            bool checkSpecificBatchBestBefore,
            bool checkSpecificLUID,
            bool updateLock,
            out double? quantityUom2)
        {
            return GetStockQuantityExtended(itemCode, itemTransactionalInfoKey, checkSpecificItemTransactionalInfoKey, batchNumber, bestBeforeDate, locationCode, qualityStatusCodes, luid, checkSpecificBatchBestBefore, checkSpecificLUID, updateLock, null, out quantityUom2);
        }

        /// <summary>
        /// Sums Quantity over every returned row. quantityUom2 starts at 0 for catch-weight items
        /// and at null otherwise, and then adds each non-null QuantityUom2. For example, rows (4,
        /// null) and (6, 2.5) give 10 and 2.5. A catch-weight item with no rows gives 0 and 0.
        /// </summary>
        public double GetStockQuantityExtended(
           string itemCode,
           int? itemTransactionalInfoKey,
           bool checkSpecificItemTransactionalInfoKey,
           string batchNumber,
           DateTime? bestBeforeDate,
           string locationCode,
           Collection<string> qualityStatusCodes,
           Int32? luid,
           bool checkSpecificBatchBestBefore,
           bool checkSpecificLUID,
           bool updateLock,
            string tordeniaWarehouseCode,
           out double? quantityUom2)
        {
            TordeniaItemAllConnectionsProvider itemAllConnectionsProvider = new TordeniaItemAllConnectionsProvider(Connection);
            // The item info is only read for the catch-weight flag. A null result makes the next
            // statement throw a NullReferenceException.
            TordeniaItemInfo itemInfo = itemAllConnectionsProvider.GetCachedItemInfo( itemCode);
          
            double result = 0d;
            quantityUom2 = itemInfo.IsCatchWeightItem ? new double?(0d) : null;
            string query = SboCommands.GetQueryGetQuantityForSpecificItemExtended(
                        itemCode
                        , itemTransactionalInfoKey
                        , checkSpecificItemTransactionalInfoKey
                        , batchNumber
                        , bestBeforeDate
                        , locationCode
                        , qualityStatusCodes
                        , luid
                        , checkSpecificBatchBestBefore
                        , checkSpecificLUID
                        , updateLock
                        , tordeniaWarehouseCode
                        , Connection.DbTool
                        );            

            // The recordset is disposed once the totals are summed.
            using (ISboRecordset rs = (new TordeniaCommandProviderInternal(Connection)).RunQuery(query))
            {
                while (!rs.EoF)
                {
                    result += Convert.ToDouble(rs["Quantity"]);
                    double? quantityUom2FromRS = rs.GetTypedValue<double?>("QuantityUom2");
                    if (quantityUom2FromRS != null)
                    {
                        // The first non-null value replaces null and later values add to it, so a
                        // non-catch-weight item keeps null until some row has a value.
                        quantityUom2 = quantityUom2.HasValue ? new double?(quantityUom2.Value + quantityUom2FromRS.Value) : quantityUom2FromRS;
                    }
                    rs.MoveNext();
                }
            }

            return result;
        }

        /// <summary>
        /// No quality status, no LUID, and no batch or LUID matching.
        /// </summary>
        public double GetStockQuantity(string itemCode, int? itemTransactionalInfoKey, bool checkSpecificItemTransactionalInfoKey, string batchNumber, DateTime? bestBeforeDate, string locationCode)
        {
            return GetStockQuantity(itemCode, itemTransactionalInfoKey, checkSpecificItemTransactionalInfoKey, batchNumber, bestBeforeDate, locationCode, null, null, false, false);
        }

        /// <summary>
        /// Without an update lock.
        /// </summary>
        public double GetStockQuantity(
            string itemCode,
            int? itemTransactionalInfoKey,
            bool checkSpecificItemTransactionalInfoKey,
            string batchNumber,
            DateTime? bestBeforeDate,            
            string locationCode,
            string qualityStatusCode,
            Int32? luid,
            bool checkSpecificBatchBestBefore,
            bool checkSpecificLUID)
        {
            return GetStockQuantity(itemCode, itemTransactionalInfoKey, checkSpecificItemTransactionalInfoKey, batchNumber, bestBeforeDate, locationCode, qualityStatusCode, luid, checkSpecificBatchBestBefore, checkSpecificLUID, false);
        }

        public double GetStockQuantity(
            string itemCode,
            int? itemTransactionalInfoKey,
            bool checkSpecificItemTransactionalInfoKey,
            string batchNumber,
            DateTime? bestBeforeDate,
            string locationCode,
            string qualityStatusCode,
            Int32? luid,
            bool checkSpecificBatchBestBefore,
            bool checkSpecificLUID,
            bool updateLock)
        {
            // A null or empty status is passed on as a null collection; otherwise it becomes a
            // one-item collection.
            Collection<string> qualityStatusCodes = null;
            if (!string.IsNullOrEmpty(qualityStatusCode))
            {
                qualityStatusCodes = new Collection<string>();
                qualityStatusCodes.Add(qualityStatusCode);
            }

            // The second-unit total is computed but not returned by this overload.
            double? quantityUom2;
            return GetStockQuantityExtended(itemCode, itemTransactionalInfoKey, checkSpecificItemTransactionalInfoKey, batchNumber, bestBeforeDate, locationCode, qualityStatusCodes, luid, checkSpecificBatchBestBefore, checkSpecificLUID, updateLock, out quantityUom2);
        }

        /// <summary>
        /// Same single-status wrapping as above, but the second-unit total is returned.
        /// </summary>
        public double GetStockQuantity(
            string itemCode,
            int? itemTransactionalInfoKey,
            bool checkSpecificItemTransactionalInfoKey,
            string batchNumber,
            DateTime? bestBeforeDate,
            string locationCode,
            string qualityStatusCode,
            Int32? luid,
            bool checkSpecificBatchBestBefore,
            bool checkSpecificLUID,
            bool updateLock,
            out double? quantityUom2)
        {
            Collection<string> qualityStatusCodes = null;
            if (!string.IsNullOrEmpty(qualityStatusCode))
            {
                qualityStatusCodes = new Collection<string>();
                qualityStatusCodes.Add(qualityStatusCode);
            }

            return GetStockQuantityExtended(itemCode, itemTransactionalInfoKey, checkSpecificItemTransactionalInfoKey, batchNumber, bestBeforeDate, locationCode, qualityStatusCodes, luid, checkSpecificBatchBestBefore, checkSpecificLUID, updateLock, out quantityUom2);
        }

        /// <summary>
        /// Looks up by LUID key alone, with no SSCC, item or status filter.
        /// </summary>
        public TordeniaInventoryView GetProductsOnSSCC(int luid)
        {
            s_log.DebugFormat("Getting products on sscc");

            TordeniaCommandProviderInternal cp = new TordeniaCommandProviderInternal(Connection);
            string query = SboCommands.GetQueryInventoryForLuid(
                luid, null, null, null, Connection.DbTool);
            return cp.RunQuery<TordeniaInventoryView>(query);
        }

        /// <summary>
        /// Looks up by master LUID. The boolean passed here is false, where
        /// GetNonExpiredProductsOnSSCC passes true in the same position.
        /// </summary>
        public TordeniaInventoryView GetProductsOnMasterSSCC(int masterLuid)
        {
            s_log.DebugFormat("Getting products on master sscc");

            TordeniaCommandProviderInternal cp = new TordeniaCommandProviderInternal(Connection);
            string query = SboCommands.GetQueryInventoryForLuid(
                null, null, null, null, false, masterLuid, Connection.DbTool);
            return cp.RunQuery<TordeniaInventoryView>(query);
        }

        /// <summary>
        /// Wraps the single key in an array so it shares the multi-key query.
        /// </summary>
        public TordeniaInventoryView GetInventoryForKey(int internalKey)
        {
            TordeniaCommandProviderInternal cp = new TordeniaCommandProviderInternal(Connection);

            string query = SboCommands.GetQueryInventoryForKey(new int[] { internalKey }, Connection.DbTool);
            return cp.RunQuery<TordeniaInventoryView>(query);
        }

        /// <summary>
        /// All keys go into one query and one result view.
        /// </summary>
        public TordeniaInventoryView GetInventoryForKeys(IList<int> inventoryKeyList)
        {
            TordeniaCommandProviderInternal cp = new TordeniaCommandProviderInternal(Connection);

            string query = SboCommands.GetQueryInventoryForKey(inventoryKeyList, Connection.DbTool);
            return cp.RunQuery<TordeniaInventoryView>(query);
        }

        /// <summary>
        /// SSCC only: no item or status filter.
        /// </summary>
        public TordeniaInventoryView GetProductsOnSSCC(string sscc)
        {
            return GetProductsOnSSCC(sscc, null);
        }

        public TordeniaInventoryView GetProductsOnSSCC(string sscc, string itemCode)
        {
            return GetProductsOnSSCC(sscc, itemCode, null);
        }

        public TordeniaInventoryView GetProductsOnSSCC(string sscc, string itemCode, Collection<string> listOfAllowedQualityStatuses)
        {
            s_log.DebugFormat("Getting products on sscc");

            TordeniaCommandProviderInternal cp = new TordeniaCommandProviderInternal(Connection);
            string query = SboCommands.GetQueryInventoryForLuid(null, sscc, itemCode, listOfAllowedQualityStatuses, Connection.DbTool);
            return cp.RunQuery<TordeniaInventoryView>(query);
        }

        /// <summary>
        /// Takes the LUID key, the SSCC, or both. The IsMonoLotPallet overloads call this.
        /// </summary>
        public TordeniaInventoryView GetProductsOnSSCC(int? luid, string sscc)
        {
            return GetProductsOnSSCC(luid, sscc, null, null);
        }

        public TordeniaInventoryView GetProductsOnSSCC(int? luid, string sscc, string itemCode, Collection<string> listOfAllowedQualityStatuses)
        {
            s_log.DebugFormat("Getting products on sscc");

            TordeniaCommandProviderInternal cp = new TordeniaCommandProviderInternal(Connection);
            string query = SboCommands.GetQueryInventoryForLuid(luid, sscc, itemCode, listOfAllowedQualityStatuses, Connection.DbTool);
            return cp.RunQuery<TordeniaInventoryView>(query);
        }

        /// <summary>
        /// Same query as GetProductsOnSSCC(sscc, itemCode, statuses) except that the boolean
        /// argument is true.
        /// </summary>
        public TordeniaInventoryView GetNonExpiredProductsOnSSCC(string sscc, string itemCode, Collection<string> listOfAllowedQualityStatuses)
        {
            s_log.DebugFormat("Getting products on sscc");

            TordeniaCommandProviderInternal cp = new TordeniaCommandProviderInternal(Connection);
            string query = SboCommands.GetQueryInventoryForLuid(null, sscc, itemCode, listOfAllowedQualityStatuses, true, null, Connection.DbTool);
            return cp.RunQuery<TordeniaInventoryView>(query);
        }

        /// <summary>
        /// The warehouse code goes into the TORDENIA warehouse position. The SBO warehouse and both
        /// document-reference filters are passed as null.
        /// </summary>
        public TordeniaInventoryView GetInventoryForFEFO(
            string storLocCode,
            string tordeniaWarehouseCode,
            Collection<string> itemCodes,
            Collection<string> batchNumbers,
            DateTime? bestBeforeDate,
            Int32? luid,
            IList<string> qualityStatusCodes,
            bool? fromPickLocation,
            bool onlyFromBin)
        {
            s_log.DebugFormat("Getting inventory");

            TordeniaCommandProviderInternal cp = new TordeniaCommandProviderInternal(Connection);
            string query = SboCommands.GetQueryInventoryForFEFO(
                storLocCode,
                tordeniaWarehouseCode,
                null,
                itemCodes,
                batchNumbers,
                bestBeforeDate,
                luid,
                qualityStatusCodes,
                fromPickLocation,
                onlyFromBin,
                null,
                null,
                Connection.DbTool
                );


            return cp.RunQuery<TordeniaInventoryView>(query);
        }

        /// <summary>
        /// The warehouse code here goes into the SBO warehouse position, and the TORDENIA warehouse
        /// position is null.
        /// </summary>
        public TordeniaInventoryView GetInventoryForFEFOExtended(
            string storLocCode,
            string sboWarehouseCode,
            string itemCode,
            Collection<string> batchNumbers,
            DateTime? bestBeforeDate,
            Int32? luid,
            Collection<string> qualityStatusCodes,
            bool? fromPickLocation,
            bool onlyFromBin,
            DocumentRef lockedByDocRefOrFree,
            DocumentRef docRefFilter,
            bool useStockFromNonTordeniaWarehouse)
        {
            s_log.DebugFormat("Getting inventory");

            TordeniaCommandProviderInternal cp = new TordeniaCommandProviderInternal(Connection);
            string query;
            // Stock from a non-TORDENIA warehouse is read with a query that takes only the SBO
            // warehouse and item. Location, batch, LUID, status and document filters are ignored
            // on this path.
            if (useStockFromNonTordeniaWarehouse)
            {
                query = SboCommands.GetInventoryForFEFOFromSboStock(
                    sboWarehouseCode,
                    itemCode,
                    Connection.DbTool                   
                    );
            }
            else
            {
                // A null or empty item code becomes a null list. A given code becomes a one-item
                // list.
                Collection<string> itemCodes = null;
                if (!string.IsNullOrEmpty(itemCode))
                {
                    itemCodes = new Collection<string>();
                    itemCodes.Add(itemCode);
                }
                query = SboCommands.GetQueryInventoryForFEFO(
                    storLocCode,
                    null,
                    sboWarehouseCode,
                    itemCodes,
                    batchNumbers,
                    bestBeforeDate,
                    luid,
                    qualityStatusCodes,
                    fromPickLocation,
                    onlyFromBin,
                    lockedByDocRefOrFree,
                    docRefFilter,
                    Connection.DbTool
                    );
            }


            return cp.RunQuery<TordeniaInventoryView>(query);
        }

        /// <summary>
        /// The FIFO counterpart of GetInventoryForFEFOExtended, with the same argument mapping for
        /// the SBO warehouse and the single item.
        /// </summary>
        public TordeniaInventoryView GetInventoryForFIFOExtended(
            string storLocCode,
            string sboWarehouseCode,
            string itemCode,
            Collection<string> batchNumbers,
            DateTime? bestBeforeDate,
            Int32? luid,
            Collection<string> qualityStatusCodes,
            bool? fromPickLocation,
            bool onlyFromBin,
            DocumentRef lockedByDocRefOrFree,
            DocumentRef docRefFilter,
            bool useStockFromNonTordeniaWarehouse)
        {
            s_log.DebugFormat("Getting inventory");

            TordeniaCommandProviderInternal cp = new TordeniaCommandProviderInternal(Connection);
            string query;

            // Stock from a non-TORDENIA warehouse uses the same FEFO SBO stock query even though this
            // method is FIFO. Every other filter is ignored on this path.
            if (useStockFromNonTordeniaWarehouse)
            {
                query = SboCommands.GetInventoryForFEFOFromSboStock(
                    sboWarehouseCode,
                    itemCode,
                    Connection.DbTool                  
                    );
            }
            else
            {
                // A null or empty item code becomes a null list. A given code becomes a one-item
                // list.
                Collection<string> itemCodes = null;
                if (!string.IsNullOrEmpty(itemCode))
                {
                    itemCodes = new Collection<string>();
                    itemCodes.Add(itemCode);
                }
                query = SboCommands.GetQueryInventoryForFIFO(
                    storLocCode,
                    null,
                    sboWarehouseCode,
                    itemCodes,
                    batchNumbers,
                    bestBeforeDate,
                    luid,
                    qualityStatusCodes,
                    fromPickLocation,
                    onlyFromBin,
                    lockedByDocRefOrFree,
                    docRefFilter,
                    Connection.DbTool
                    );
            }


            return cp.RunQuery<TordeniaInventoryView>(query);
        }

        /// <summary>
        /// The order string is passed straight into the replenishment query builder.
        /// </summary>
        public TordeniaInventoryView GetInventoryForFEFOForReplenishment(
            string replenishStorLocCode,
            string tordeniaWarehouseCode,
            string itemCode,
            Collection<string> qualityStatusCodes,
            string orderBy)
        {
            s_log.DebugFormat("Getting inventory for replenishment");

            TordeniaCommandProviderInternal cp = new TordeniaCommandProviderInternal(Connection);
            string query = SboCommands.GetQueryInventoryForFEFOReplenishment(
                replenishStorLocCode,
                tordeniaWarehouseCode,
                itemCode,
                qualityStatusCodes,
                orderBy,
                Connection.DbTool
                );

            return cp.RunQuery<TordeniaInventoryView>(query);
        }

        /// <summary>
        /// No document reference, no information text and no item filter.
        /// </summary>
        public void MoveInventoryToLocation(string sourceLocationCode, string destinationLocationCode)
        {
            MoveInventoryToLocation(sourceLocationCode, destinationLocationCode, null, null, null, null, null);
        }

        /// <summary>
        /// Builds one move document with one line per FEFO row at the source location and moves
        /// each row's full quantity. The document is only saved when at least one line exists.
        /// </summary>
        public void MoveInventoryToLocation(
            string sourceLocationCode,
            string destinationLocationCode,
            string baseType,
            int? baseEntry,
            int? baseLine,
            string information1,
            Collection<string> itemCodes)
        {
            // onlyFromBin is false, and itemCodes is passed through unchanged, so a null list
            // sends no item filter.
            using (TordeniaInventoryView view = GetInventoryForFEFO(sourceLocationCode, null, itemCodes, null, null, null, null, null, false))
            {
                TordeniaMoveProvider moveProvider = new TordeniaMoveProvider(Connection);
                TordeniaOseStorageLocationProvider oseStorLocProvider = new TordeniaOseStorageLocationProvider(Connection);

                using (TordeniaMove move = moveProvider.GetNewBO())
                {
                    while (!view.EoF)
                    {
                        TordeniaMoveLine moveLine = moveProvider.GetNewAddedLine(move);

                        moveLine.ItemTransactionalInfoKey = view.ItemTransactionalKey;
                        // Source and destination LUID are the same, so stock moves together with
                        // its logistic unit.
                        moveLine.DestinationLogisticUnitIdentKey = view.LUID;
                        // The destination status is worked out per row from the destination
                        // location and that row's current status.
                        moveLine.DestinationQualityStatusCode = oseStorLocProvider.GetQualityStatusForLocation(destinationLocationCode, view.QualityStatusCode);
                        moveLine.DestinationStorageLocationCode = destinationLocationCode;
                        moveLine.IsLogisticCarrier = false;
                        moveLine.ItemCode = view.ItemCode;
                        moveLine.ItemDescription = view.ItemName;
                        moveLine.Quantity = view.Quantity;
                        moveLine.SourceLogisticUnitIdentKey = view.LUID;
                        moveLine.SourceQualityStatusCode = view.QualityStatusCode;
                        moveLine.SourceStorageLocationCode = sourceLocationCode;
                        moveLine.QuantityPerUom = 1;
                        moveLine.Uom = view.Uom;
                        moveLine.MasterLUID = view.MasterLUID;
                        moveLine.Uom2 = view.Uom2;
                        moveLine.QuantityUom2 = view.QuantityUom2;
                        moveLine.Information1 = information1;
                        moveLine.BaseEntry = baseEntry;
                        moveLine.BaseLine = baseLine;
                        moveLine.BaseType = baseType;
                        view.MoveNext();
                    }

                    // An empty source location saves no document.
                    if (move.Lines.Count > 0)
                    {
                        moveProvider.AddBO(move);
                    }
                }
            }
        }

        /// <summary>
        /// Without a document filter and without base document fields on the lines.
        /// </summary>
        public void MoveItemsToLocation(string sourceLocationCode, string destinationLocationCode, Collection<string> listOfItemCodesToMove)
        {
            MoveItemsToLocation(sourceLocationCode, destinationLocationCode, listOfItemCodesToMove, null);
        }

        /// <summary>
        /// Makes two passes over one FEFO view. The first collects every LUID that carries a listed
        /// item. The second moves each row that is a listed item or sits on a collected LUID, so
        /// other items packed on the same unit go along with it. For example, with LUID 7 holding A
        /// and B and a list of {A}, both rows of LUID 7 move, while B alone on LUID 8 stays.
        /// </summary>
        public void MoveItemsToLocation(string sourceLocationCode, string destinationLocationCode, Collection<string> listOfItemCodesToMove, DocumentRef docRefFilter)
        {
            using (TordeniaInventoryView view = GetInventoryForFEFOExtended(sourceLocationCode, null, null, null, null, null, null, null, false, null, docRefFilter, false))
            {
                Collection<int> luidsToMove = new Collection<int>();
                // A null or empty list skips the first pass, and then no row matches in the second
                // pass either, so nothing is moved.
                if (listOfItemCodesToMove != null && listOfItemCodesToMove.Count > 0)
                {
                    while (!view.EoF)
                    {
                        if (listOfItemCodesToMove.Contains(view.ItemCode))
                        {
                            // A listed item with no LUID still moves in the second pass, but it
                            // adds no LUID. Each LUID is stored once.
                            if (view.LUID.HasValue && !luidsToMove.Contains(view.LUID.Value))
                            {
                                luidsToMove.Add(view.LUID.Value);
                            }
                        }
                        view.MoveNext();
                    }
                }

                // The first pass read the view to its end, so it has to be rewound before the
                // second pass.
                view.MoveFirst();

                TordeniaMoveProvider moveProvider = new TordeniaMoveProvider(Connection);
                TordeniaOseStorageLocationProvider oseStorLocProvider = new TordeniaOseStorageLocationProvider(Connection);

                using (TordeniaMove move = moveProvider.GetNewBO())
                {
                    while (!view.EoF)
                    {
                        // items in the list are moved, other stock only when it is on a LUID that is moved
                        if ((listOfItemCodesToMove != null && listOfItemCodesToMove.Contains(view.ItemCode)) ||
                            (view.LUID.HasValue && luidsToMove.Contains(view.LUID.Value)))
                        {
                            TordeniaMoveLine moveLine = moveProvider.GetNewAddedLine(move);

                            moveLine.ItemTransactionalInfoKey = view.ItemTransactionalKey;
                            moveLine.DestinationLogisticUnitIdentKey = view.LUID;
                            moveLine.DestinationStorageLocationCode = destinationLocationCode;
                            moveLine.DestinationQualityStatusCode = oseStorLocProvider.GetQualityStatusForLocation(moveLine.DestinationStorageLocationCode, view.QualityStatusCode);
                            moveLine.IsLogisticCarrier = false;
                            moveLine.ItemCode = view.ItemCode;
                            moveLine.ItemDescription = view.ItemName;
                            moveLine.Quantity = view.Quantity;
                            moveLine.SourceLogisticUnitIdentKey = view.LUID;
                            moveLine.SourceQualityStatusCode = view.QualityStatusCode;
                            moveLine.SourceStorageLocationCode = sourceLocationCode;
                            moveLine.QuantityPerUom = 1;
                            moveLine.Uom = view.Uom;
                            moveLine.Uom2 = view.Uom2;
                            moveLine.QuantityUom2 = view.QuantityUom2;
                            // With a filter, each line refers to the filter document's header
                            // only, because BaseLine is set to null.
                            if (docRefFilter != null)
                            {
                                moveLine.BaseEntry = docRefFilter.DocEntry;
                                moveLine.BaseLine = null;
                                moveLine.BaseType = docRefFilter.DocType;
                            }

                        }
                        view.MoveNext();
                    }

                    // When nothing matched, no document is saved.
                    if (move.Lines.Count > 0)
                    {
                        moveProvider.AddBO(move);
                    }
                }
            }
        }

        /// <summary>
        /// No item info, so 6 decimals are used. The full-pallet flag is checked, and the
        /// carrier-only rule is off.
        /// </summary>
        public bool IsFullMonoPallet(int luid, string itemCode, double quantity)
        {
            return IsFullMonoPallet(luid, itemCode, quantity, null);
        }

        public bool IsFullMonoPallet(int luid, string itemCode, double quantity, TordeniaItemInfo itemInfo)
        {
            return IsFullMonoPallet(luid, itemCode, quantity, itemInfo, true);
        }

        /// <summary>
        /// Turns off the single-row rule for carriers.
        /// </summary>
        public bool IsFullMonoPallet(int luid, string itemCode, double quantity, TordeniaItemInfo itemInfo, bool checkForFullPallet)
        {
            return IsFullMonoPallet(luid, itemCode, quantity, itemInfo, checkForFullPallet, false);
        }

        /// <summary>
        /// Returns true when every row on the LUID is itemCode or a carrier row (item equal to the
        /// carrier code with quantity 1) and the summed item quantity equals quantity rounded to
        /// the item's decimals. For example, rows A 40, A 20 and one carrier row give 60, which
        /// matches when quantity rounds to 60. An empty LUID sums to 0.
        /// </summary>
        public bool IsFullMonoPallet(int luid, string itemCode, double quantity, TordeniaItemInfo itemInfo, bool checkForFullPallet, bool includeCheckForLogisticCarrier)
        {
            using (TordeniaInventoryView view = GetProductsOnSSCC(luid))
            {
                double realQuantity = 0;
                bool isCarrier = false;
                // With this flag, a LUID with more than one row fails at once, so only a single
                // row can pass.
                if (includeCheckForLogisticCarrier && view.RecordCount > 1)
                {
                    return false;
                }

                while (!view.EoF)
                {
                    // With checkForFullPallet, one row not flagged "Y" is enough to fail.
                    if (checkForFullPallet && view.IsFullPallet != "Y")
                    {
                        return false;
                    }

                    // A row fails when it is another item that is not a carrier row, or another
                    // item that comes after a carrier row. The second case also rejects a second
                    // carrier row that follows the first.
                    if ((view.ItemCode != itemCode && !(view.ItemCode == view.LogisticCarrierCode && view.Quantity == 1)) ||
                        (view.ItemCode != itemCode && isCarrier))
                    {
                        // -1 marks a mismatch and stops the loop. The final comparison then fails
                        // for any quantity that is zero or more.
                        realQuantity = -1;
                        break;
                    }

                    // Carrier rows only set the flag and are not added to the item quantity.
                    if (view.ItemCode == view.LogisticCarrierCode && view.Quantity == 1)
                    {
                        isCarrier = true;
                    }
                    else
                    {
                        realQuantity += view.Quantity;                        
                    }
                    view.MoveNext();
                }

                int decimals = 6;
                if (itemInfo != null)
                {
                    decimals = itemInfo.UomDecimals;
                }

                // Only the requested quantity is rounded. The summed row quantities are compared
                // exactly as the query returned them.
                if (realQuantity == FormattingHelper.RoundSAPDecimal(quantity, decimals))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns true when the master LUID has rows and all non-carrier rows share one item code,
        /// which the first non-carrier row sets. A master LUID with only carrier rows also returns
        /// true, while one with no rows returns false.
        /// </summary>
        public bool IsMasterMonoPallet(int masterLuid)
        {
            string itemCode = null;
            using (TordeniaInventoryView view = GetProductsOnMasterSSCC(masterLuid))
            {
                if (!view.EoF)
                {
                    while (!view.EoF)
                    {
                        // The code stays null until a non-carrier row is seen, so carrier rows
                        // read before it never set it.
                        if (string.IsNullOrEmpty(itemCode))
                        {
                            if (!(view.ItemCode == view.LogisticCarrierCode && view.Quantity == 1))
                            {
                                itemCode = view.ItemCode;
                            }
                        }

                        if (view.ItemCode != itemCode && !(view.ItemCode == view.LogisticCarrierCode && view.Quantity == 1))
                        {
                            return false;
                        }
                        view.MoveNext();
                    }
                    return true;
                }
            }
            return false;
        }

        public bool IsMonoLotPallet(int? luid)
        {
            return IsMonoLotPallet(luid, null);
        }

        public bool IsMonoLotPallet(string sscc)
        {
            return IsMonoLotPallet(null, sscc);
        }

        /// <summary>
        /// By default lots are told apart by item transactional key rather than by batch number.
        /// </summary>
        public bool IsMonoLotPallet(int? luid, string sscc)
        {
            return IsMonoLotPallet(luid, sscc, true);
        }

        /// <summary>
        /// Returns false when there are no rows, more than one lot, or more than two item codes. It
        /// returns true for one item code, and for two codes only when one is the carrier with a
        /// total of exactly 1. For example, A on key 5 plus one carrier gives true, and A on keys 5
        /// and 6 gives false. Carrier rows count toward the lots too.
        /// </summary>
        public bool IsMonoLotPallet(int? luid, string sscc, bool limitOnItri)
        {
            using (TordeniaInventoryView view = GetProductsOnSSCC(luid, sscc))
            {

                if (view.RecordCount == 0)//is empty
                {
                    return false;
                }

                TordeniaDictionary<string, double> itemQuantites = new TordeniaDictionary<string, double>();

                //find all lot numbers 
                string logisticCarrierCode = null;
                List<string> batchNumbers = new List<string>();

                //you might have opened items and the same item won't have the same Itri if belongs to different lots
                while (!view.EoF)
                {
                    if (limitOnItri)
                    {
                        // With limitOnItri, a row without a transactional key adds no lot.
                        // Otherwise a row without a batch number adds none.
                        if (view.ItemTransactionalKey != null && !batchNumbers.Contains(view.ItemTransactionalKey.Value.ToString()))
                        {
                            batchNumbers.Add(view.ItemTransactionalKey.Value.ToString());
                        }
                    }
                    else if (!string.IsNullOrEmpty(view.BatchNumber) && !batchNumbers.Contains(view.BatchNumber))
                    {
                        batchNumbers.Add(view.BatchNumber);
                    }

                    // Taken from whichever row is read last, and the check after the loop uses
                    // that value.
                    logisticCarrierCode = view.LogisticCarrierCode;
                    if (!itemQuantites.ContainsKey(view.ItemCode))
                    {
                        itemQuantites.Add(view.ItemCode, 0);
                    }

                    // Quantities are summed per item code, so a carrier spread over several rows
                    // adds up to its total.
                    itemQuantites[view.ItemCode] += view.Quantity;

                    view.MoveNext();
                }

                if (batchNumbers.Count > 1)//check if the same Itri belongs to different lots
                {
                    return false;
                }
                if (itemQuantites.Count > 2)// More than an item + the corresponding carrier?
                {
                    return false;
                }
                // With a single code, this is true even when that code is the carrier.
                if (itemQuantites.Count == 1) //This case means no items on carrier
                {
                    return true;
                }
                else // assert there is a carrier on the pallet
                {
                    bool isLogisticCarrier = false;

                    foreach (string itemCode in itemQuantites.Keys)
                    {
                        // The carrier code must total exactly 1 for the pallet to count as one
                        // item plus one carrier.
                        if (itemCode == logisticCarrierCode && itemQuantites[itemCode] == 1)
                        {
                            isLogisticCarrier = true;
                        }
                    }

                    // There're 2 acceptable cases 1 logistic carrier or 1 item
                    if (isLogisticCarrier)
                    {
                        return true;
                    }
                }

            }
            return false;
        }

        /// <summary>
        /// Checks that the LUID holds only requested items plus at most one leading carrier row,
        /// and that each item's summed quantity equals the requested quantity for it, rounded. Only
        /// items found on the pallet are compared, so a requested item that is absent does not make
        /// it fail.
        /// </summary>
        public bool IsFullMixedPallet(int luid,
            TordeniaDictionary<string, double> itemQuantities,
            TordeniaDictionary<string, TordeniaItemInfo> itemInfos,
            bool checkForFullPallet)

        {
            // A plain list of the requested codes, used for the Contains checks below.
            List<string> itemsCodes = new List<string>();
            foreach (string itemCode in itemQuantities.Keys)
            {
                if (!itemsCodes.Contains(itemCode))
                {
                    itemsCodes.Add(itemCode);
                }
            }


            using (TordeniaInventoryView view = GetProductsOnSSCC(luid))
            {
                TordeniaDictionary<string, double> palletItemQuantities = new TordeniaDictionary<string, double>();
                bool isCarrier = false;
                while (!view.EoF)
                {
                    if (checkForFullPallet && view.IsFullPallet != "Y")
                    {
                        return false;
                    }

                    // Same rejection rule as IsFullMonoPallet: an unrequested non-carrier item, or
                    // an unrequested item after a carrier row.
                    if ((!(itemsCodes.Contains(view.ItemCode)) && !(view.ItemCode == view.LogisticCarrierCode && view.Quantity == 1)) ||
                        (!(itemsCodes.Contains(view.ItemCode)) && isCarrier))
                    {
                        // Null marks the mismatch, and the check after the loop then returns
                        // false.
                        palletItemQuantities = null;
                        break;
                    }

                    // Carrier rows are not added to the per-item totals.
                    if (view.ItemCode == view.LogisticCarrierCode && view.Quantity == 1)
                    {
                        isCarrier = true;
                    }
                    else if (palletItemQuantities.ContainsKey(view.ItemCode))
                    {
                        palletItemQuantities[view.ItemCode] += view.Quantity;
                    }
                    else
                    {
                        palletItemQuantities.Add(view.ItemCode, view.Quantity);
                    }

                    view.MoveNext();
                }

                if (palletItemQuantities != null)
                {
                    bool isFullMixedPallet = true;

                    foreach (KeyValuePair<string, double> itemQuantity in palletItemQuantities)
                    {
                        string itemCode = itemQuantity.Key;
                        double palletQuantity = itemQuantity.Value;

                        // Falls back to 6 decimals when itemInfos has no entry for the item.
                        int decimals = 6;
                        TordeniaItemInfo itemInfo;
                        if (itemInfos.TryGetValue(itemCode, out itemInfo))
                        {
                            decimals = itemInfo.UomDecimals;
                        }

                        // Only requested codes reach palletItemQuantities, so this lookup always
                        // finds its key.
                        double productsQuantity = itemQuantities[itemCode];
                        if (palletQuantity != FormattingHelper.RoundSAPDecimal(productsQuantity, decimals))
                        {
                            isFullMixedPallet = false;
                            break;
                        }
                    }

                    if (isFullMixedPallet)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Reads the first row only. A maximum of 0 or less means no limit. For example, with a
        /// maximum of 100, current stock of 80 and 25 to receive, 105 &gt; 100 returns true. No row
        /// returns false.
        /// </summary>
        public bool IsMaximumQuantityExceed(string itemCode, double qtyToReceive)
        {
            string query = SboCommands.GetQueryGetMaxQuantityForItem(itemCode, Connection.DbTool);
            using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, Connection, null))
            {
                if (!rs.EoF)
                {
                    double itemMaximumQuantity = rs.GetTypedValue<double>("U_TORDENIA_MQTY");

                    if (itemMaximumQuantity > 0 && rs.GetTypedValue<double>("Quantity") + qtyToReceive > itemMaximumQuantity)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Sums Quantity over the location's rows. maxQuantity stays null when there are no rows.
        /// </summary>
        public double GetCurrentQuantityForLocation(string locationCode, out double? maxQuantity)
        {
            double result = 0d;
            maxQuantity = null;
            double? quantityUom2 = null;

            string query = SboCommands.GetQueryGetStockForLocation(
               locationCode, Connection.DbTool);

            using (ISboRecordset rs = (new TordeniaCommandProviderInternal(Connection)).RunQuery(query))
            {
                while (!rs.EoF)
                {                                                            
                    // Overwritten on every row, so the value from the last row read is returned.
                    maxQuantity = rs.GetTypedValue<double?>("MaximumQuantity");
                    result += Convert.ToDouble(rs["Quantity"]);
                    double? quantityUom2FromRS = rs.GetTypedValue<double?>("QuantityUom2");
                    if (quantityUom2FromRS != null)
                    {
                        quantityUom2 = quantityUom2.HasValue ? new double?(quantityUom2.Value + quantityUom2FromRS.Value) : quantityUom2FromRS;
                    }
                    rs.MoveNext();
                }
            }

            return result;
        }

        /// <summary>
        /// Returns the remaining capacity, never negative, or -1 when the storage item query
        /// returns no row. For example, a maximum of 50 with 20 in stock gives 30, and with 60 in
        /// stock gives 0.
        /// </summary>
        public double GetMaximumQuantityForLocation(string locationCode, string itemCode)
        {
            double remMaxQty = -1;
            // The current quantity over every quality status and LUID of the item at this
            // location.
            double currentQty = GetStockQuantity(itemCode, null, false, null, null, locationCode, null, null, false, false);

            string query = SboCommands.GetQueryGetStorageItem(locationCode, itemCode, this.Connection.DbCultureInfo);
            using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, Connection, null))
            {
                if (!rs.EoF)
                {
                    double maxQty = (double)rs.GetTypedValue<double>("MaxNumberOfItems");
                    remMaxQty = maxQty - (Math.Min(currentQty, maxQty));
                }
            }
            return remMaxQty;
        }

        /// <summary>
        /// Returns the fixed-bin maximum from master data without subtracting current stock. It is
        /// null when no row exists.
        /// </summary>
        public double? GetMaximumQuantityMasterDataForLocation(string locationCode, string itemCode)
        {
            double? maxQty = null;

            string query = SboCommands.GetQueryGetStorageItemForFixedBin(locationCode, itemCode, this.Connection.DbCultureInfo);
            using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, Connection, null))
            {
                if (!rs.EoF)
                {
                    maxQty = (double)rs.GetTypedValue<double>("MaxNumberOfItems");
                }
            }
            return maxQty;
        }

        /// <summary>
        /// Builds a new instance from these fourteen properties. Passing null throws a
        /// NullReferenceException when the first property is read.
        /// </summary>
        public static InventoryItemInfo CopyInventoryItemInfo(InventoryItemInfo info)
        {
            InventoryItemInfo newInfo = new InventoryItemInfo()
            {
                BatchNumber = info.BatchNumber,
                BestBeforeDate = info.BestBeforeDate,
                ItemCode = info.ItemCode,
                ItemDescription = info.ItemDescription,
                ItemTransactionalInfoKey = info.ItemTransactionalInfoKey,
                LocationCode = info.LocationCode,
                LogisticUnitIdentKey = info.LogisticUnitIdentKey,
                QualityStatusCode = info.QualityStatusCode,
                Quantity = info.Quantity,
                SecondBatchNumber = info.SecondBatchNumber,
                SSCC = info.SSCC,
                Uom = info.Uom,
                QuantityUom2 = info.QuantityUom2,
                Uom2 = info.Uom2
            };
            return newInfo;
        }


        /// <summary>
        /// Set once per process when a lookup succeeds, and after that it is never read again from
        /// configuration.
        /// </summary>
        private static Type s_tordeniaStockInterface = null;
        /// <summary>
        /// Uses double-checked locking to resolve the type: the IPSTOCK property gives an
        /// extension, whose Type name goes to Type.GetType. Only the Type is cached, so each call
        /// creates a new instance. When resolution fails the field stays null, the lookup runs
        /// again next time, and Activator.CreateInstance throws ArgumentNullException, which the
        /// export try blocks record as an error.
        /// </summary>
        private static ITordeniaStockInterface GetTordeniaStockInterface(TordeniaDbConnection conn)
        {
            if (s_tordeniaStockInterface == null)
            {
                // s_log is static, so this lock excludes callers in every instance.
                lock (s_log)
                {
                    if (s_tordeniaStockInterface == null)
                    {
                        TordeniaPropertyProvider propProvider = new TordeniaPropertyProvider(conn);
                        TordeniaProperty prop = propProvider.GetBO("IPSTOCK");

                        TordeniaExtensionProvider extProvider = new TordeniaExtensionProvider(conn);
                        using (TordeniaExtension extension = extProvider.GetBO(prop.ExtensionCode))
                        {
                            if (extension != null)
                            {
                                string typeName = extension.Type;
                                // Type.GetType returns null instead of throwing when the name
                                // cannot be resolved, and that null is logged below.
                                s_tordeniaStockInterface = Type.GetType(typeName);
                                if (s_tordeniaStockInterface == null)
                                {
                                    s_log.ErrorFormat("The controller of type '{0}' can NOT be found.", typeName);
                                }
                            }
                            else
                            {
                                s_log.ErrorFormat("Export stock: No controller is set.");
                            }
                        }
                    }
                }
            }

            return (ITordeniaStockInterface)Activator.CreateInstance(s_tordeniaStockInterface);
        }


        /// <summary>
        /// Export a complete inventory document.
        /// </summary>
        public void ExportStock(int? intfLogDocEntry)
        {
            // The monitor is captured by all three transaction lambdas, so the object created or
            // loaded in the first is the one updated in the later two.
            TordeniaInterfaceMonitorProvider intfMonProv = new TordeniaInterfaceMonitorProvider(Connection);
            TordeniaInterfaceMonitor intfMon = null;

            // First transaction: create the interface monitor record (type TORDENIA_INVT), or load the
            // existing one and count a retry. It is committed before the export, so a failed
            // export still leaves a record.
            this.Connection.InvokeMethodInTransactionWithRetries((c, e) =>
            {

                // Without an entry a new monitor is added. With one, the existing record is loaded
                // and its retry count goes up.
                if (!intfLogDocEntry.HasValue)
                {
                    intfMon = intfMonProv.GetNewBO();
                    intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.New;
                    intfMon.Direction = TordeniaInterfaceMonitorDirection.Export;
                    intfMon.InterfaceTypeCode = "TORDENIA_INVT";
                    intfMonProv.AddBO(intfMon);
                }
                else
                {
                    intfMon = intfMonProv.GetBO(intfLogDocEntry.Value);
                    ++intfMon.NumberOfRetries;
                }
                return true;
            });


            // Captured by the second and third lambdas. It becomes false only when the stock
            // interface returns false.
            bool doExportDocument = true;

            // Exceptions are caught inside, so this lambda always returns true. The status and a
            // new line are set on the monitor object, and UpdateBO in the third step is the call
            // in this method that saves the monitor.
            Connection.InvokeMethodInTransactionWithRetries((connInDelegate, parameters) =>
            {
                try
                {
                    TordeniaConfigProvider configProvider = new TordeniaConfigProvider(connInDelegate);
                    // The output folder is the IM_O_PTH config value, converted through that
                    // entry's own convertor.
                    TordeniaConfig outputPathConfig = configProvider.GetBO("IM_O_PTH");

                    TordeniaConvertorProvider convProvider = new TordeniaConvertorProvider(connInDelegate);
                    IConvertor conv = convProvider.GetConvertor(outputPathConfig.ConvertorCode);

                    string outputPath = Convert.ToString(conv.ConvertStringToObject(outputPathConfig.ConfigValue));

                    // CreateDirectory does nothing when the folder already exists.
                    Directory.CreateDirectory(outputPath);

                    // The stock interface calls this delegate once for each file it produces.
                    if (GetTordeniaStockInterface(connInDelegate).Export(
                        connInDelegate,
                        delegate(string fileNameInDelegate, byte[] fileBytes, string customPath)
                        {
                            // Only the first file's name is recorded on the monitor.
                            if (String.IsNullOrEmpty(intfMon.FileName))
                            {
                                intfMon.FileName = fileNameInDelegate;
                            }
                            // A non-empty customPath replaces the configured folder for that file.
                            string exportFileName = Path.Combine(String.IsNullOrEmpty(customPath) ? outputPath : customPath, fileNameInDelegate);
                            // An existing file is left unchanged. Otherwise the bytes go to a .tmp
                            // file that is then renamed, so the final name only appears once the
                            // file is written in full.
                            if (!File.Exists(exportFileName))
                            {
                                File.WriteAllBytes(exportFileName + ".tmp", fileBytes);
                                File.Move(exportFileName + ".tmp", exportFileName);
                            }
                        }
                        ) == false)
                    {
                        // A false result leads to the monitor being deleted in the third step. The
                        // Processed status set below is therefore discarded.
                        doExportDocument = false;
                    }

                    intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.Processed;
                    TordeniaInterfaceMonitorLine intfMonLine = intfMonProv.GetNewAddedLine(intfMon, true);
                    intfMonLine.CreateDateTime = System.DateTime.Now;
                    intfMonLine.ProcessType = TordeniaInterfaceMonitorProcessType.Processed;
                }
                catch (System.Exception ex)
                {
                    // doExportDocument stays true here, so the Error status and the message are
                    // saved in the third step.
                    s_log.Error("", ex);
                    intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.Error;
                    TordeniaInterfaceMonitorLine intfMonLine = intfMonProv.GetNewAddedLine(intfMon, true);
                    intfMonLine.CreateDateTime = System.DateTime.Now;
                    intfMonLine.ProcessType = TordeniaInterfaceMonitorProcessType.Error;
                    intfMonLine.Message = ex.Message;
                }

                return true;
            });

            // The third transaction either saves the monitor with its new status and line, or
            // deletes it when the interface returned false.
            this.Connection.InvokeMethodInTransactionWithRetries((c, e) =>
            {
                if (doExportDocument)
                {
                    intfMonProv.UpdateBO(intfMon, false, false);
                }
                else
                {
                    //We delete the whole BO without saving the document.
                    intfMonProv.DeleteBO(intfMon);
                }
                return true;
            });

        }

        /// <summary>
        /// Same monitor handling as ExportStock; only the interface call and the monitor's type and
        /// linked entry differ.
        /// </summary>
        public void ExportStockMove(int moveDocEntry, int? intfLogDocEntry)
        {
            TordeniaInterfaceMonitorProvider intfMonProv = new TordeniaInterfaceMonitorProvider(Connection);
            TordeniaInterfaceMonitor intfMon = null;

            // Same three steps as ExportStock, for one move document. The monitor type is TORDENIA_MVHE
            // and it records the move's DocEntry.
            this.Connection.InvokeMethodInTransactionWithRetries((c, e) =>
            {

                // Without an entry a new monitor is added. With one, the existing record is loaded
                // and its retry count goes up.
                if (!intfLogDocEntry.HasValue)
                {
                    intfMon = intfMonProv.GetNewBO();
                    intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.New;
                    intfMon.Direction = TordeniaInterfaceMonitorDirection.Export;
                    intfMon.InterfaceTypeCode = "TORDENIA_MVHE";
                    //We save the move DocEntry.
                    intfMon.LinkedDocEntry = moveDocEntry;
                    intfMonProv.AddBO(intfMon);
                }
                else
                {
                    intfMon = intfMonProv.GetBO(intfLogDocEntry.Value);
                    ++intfMon.NumberOfRetries;
                }
                return true;
            });

            // Captured by the second and third lambdas. It becomes false only when ExportMove
            // returns false.
            bool doExportDocument = true;

            // Exceptions are caught inside, so this lambda always returns true. The status and
            // line set here are saved or discarded in the third step.
            Connection.InvokeMethodInTransactionWithRetries((connInDelegate, parameters) =>
            {
                try
                {
                    TordeniaConfigProvider configProvider = new TordeniaConfigProvider(connInDelegate);
                    TordeniaConfig outputPathConfig = configProvider.GetBO("IM_O_PTH");

                    TordeniaConvertorProvider convProvider = new TordeniaConvertorProvider(connInDelegate);
                    IConvertor conv = convProvider.GetConvertor(outputPathConfig.ConvertorCode);

                    // The output folder is the IM_O_PTH config value, converted through that
                    // entry's own convertor.
                    string outputPath = Convert.ToString(conv.ConvertStringToObject(outputPathConfig.ConfigValue));

                    Directory.CreateDirectory(outputPath);

                    // Passes the move's DocEntry, so the interface exports only that document.
                    // Each produced file comes back through the delegate.
                    if (GetTordeniaStockInterface(connInDelegate).ExportMove(
                        moveDocEntry,
                        connInDelegate,
                        delegate(string fileNameInDelegate, byte[] fileBytes, string customPath)
                        {
                            // Only the first file's name is recorded on the monitor.
                            if (String.IsNullOrEmpty(intfMon.FileName))
                            {
                                intfMon.FileName = fileNameInDelegate;
                            }
                            string exportFileName = Path.Combine(String.IsNullOrEmpty(customPath) ? outputPath : customPath, fileNameInDelegate);
                            // An existing file is left unchanged. Otherwise the bytes go to a .tmp
                            // file that is then renamed, so the final name only appears once the
                            // file is written in full.
                            if (!File.Exists(exportFileName))
                            {
                                File.WriteAllBytes(exportFileName + ".tmp", fileBytes);
                                File.Move(exportFileName + ".tmp", exportFileName);
                            }
                        }
                        ) == false)
                    {
                        // A false result leads to the monitor being deleted in the third step.
                        doExportDocument = false;
                    }

                    intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.Processed;
                    TordeniaInterfaceMonitorLine intfMonLine = intfMonProv.GetNewAddedLine(intfMon, true);
                    intfMonLine.CreateDateTime = System.DateTime.Now;
                    intfMonLine.ProcessType = TordeniaInterfaceMonitorProcessType.Processed;
                }
                catch (System.Exception ex)
                {
                    // doExportDocument stays true here, so the Error status and the message are
                    // saved in the third step.
                    s_log.Error("", ex);
                    intfMon.InterfaceStatus = TordeniaInterfaceMonitorStatus.Error;
                    TordeniaInterfaceMonitorLine intfMonLine = intfMonProv.GetNewAddedLine(intfMon, true);
                    intfMonLine.CreateDateTime = System.DateTime.Now;
                    intfMonLine.ProcessType = TordeniaInterfaceMonitorProcessType.Error;
                    intfMonLine.Message = ex.Message;
                }

                return true;
            });

            // The third transaction either saves the monitor with its new status and line, or
            // deletes it when ExportMove returned false.
            this.Connection.InvokeMethodInTransactionWithRetries((c, e) =>
            {
                if (doExportDocument)
                {
                    intfMonProv.UpdateBO(intfMon, false, false);
                }
                else
                {
                    //We delete the whole BO without saving the document.
                    intfMonProv.DeleteBO(intfMon);
                }
                return true;
            });

        }

        /// <summary>
        /// Grouping is ItemQualityStatus, so GetFreeStock skips the expiry cutoff. The ordering is
        /// not the custom one, so the subset check does not run either. The result should be one
        /// row for the item and status. For example, 12 free units with quantityPerUom 6 give an
        /// openQuantity of 72.
        /// </summary>
        public bool CheckFreeStockItem(string tordeniaWarehouseCode, string itemCode, string qualityStatusCode, double quantityPerUom,
            GetFreeStockParams baseFreeStockParams, out double openQuantity)
        {
            GetFreeStockParams freeStockParams = new GetFreeStockParams();
            freeStockParams.ItemCode = itemCode;
            freeStockParams.GroupingLevel = InventoryGroupingLevel.ItemQualityStatus;
            freeStockParams.QualityStatusCodes.Add(qualityStatusCode);
            freeStockParams.TordeniaWarehouseCode = tordeniaWarehouseCode;
            freeStockParams.OrderBy = FreeStockOrderBy.FEFO_LUID_PickProduction;
            // Only the two exclusion flags are taken from the base parameters.
            if (baseFreeStockParams != null)
            {
                freeStockParams.ExcludeLostAndFound = baseFreeStockParams.ExcludeLostAndFound;
                freeStockParams.ExcludeDisallowedLocations = baseFreeStockParams.ExcludeDisallowedLocations;
            }
            // Set before the query so that the no-row case returns 0.
            openQuantity = 0;
            using (TordeniaGetFreeStockItemQualityStatusView view = GetFreeStock<TordeniaGetFreeStockItemQualityStatusView>(freeStockParams))
            {
                switch (view.RecordCount)
                {
                    case 0:
                        //item not found
                        return false;
                    case 1:
                        openQuantity = view.Quantity * quantityPerUom;
                        return true;
                    default:
                        // More than one row for a single item and status is treated as an error
                        // rather than summed.
                        throw new FensanixException(FensanixErrors.FreeStockForPickListReturnsMoreThanOneRow(s_log, itemCode, qualityStatusCode));
                }
            }
        }

        /// <summary>
        /// Sums Quantity over every Detail row. The caller's parameters object is changed in place
        /// by GetFreeStock.
        /// </summary>
        public double GetFreeQuantity(GetFreeStockParams freeStockParams)
        {
            double currentFreeQuantity = 0;

            using (TordeniaGetFreeStockDetailView view = GetFreeStock<TordeniaGetFreeStockDetailView>(freeStockParams))
            {
                while (!view.EoF)
                {
                    double viewQuantity = view.Quantity;
                    currentFreeQuantity += viewQuantity;
                    view.MoveNext();
                }
            }

            return currentFreeQuantity;
        }

        /// <summary>
        /// Selects the same carrier stock as AddLogisticCarrierOnExistingSSCC, but it skips the
        /// static location cache and saves nothing. It returns source details for one carrier unit.
        /// No destination location or LUID is set.
        /// </summary>
        public MoveItemInfo GetMoveItemInfoForFreeLogisticCarrier(string storageLocationCode, string logisticCarrierCode)
        {
            MoveItemInfo info;
            TordeniaQualityStatusProvider tordeniaQualityStatusProvider = new TordeniaQualityStatusProvider(Connection);
            ReadOnlyCollection<string> listOfQualStatusCodesCanBeShipped = tordeniaQualityStatusProvider.GetQualityStatusesCanBeShippedAsCollection();

            TordeniaOseCompanyProvider oseCompanyProvider = new TordeniaOseCompanyProvider(Connection);
            string logisticCarrierStorLocCode;
            // When the answer is false, the out value is replaced by the requested location.
            if (!oseCompanyProvider.AreAllLogisticCarriersStoredOnOneStorageLocation(storageLocationCode, out logisticCarrierStorLocCode))
            {
                logisticCarrierStorLocCode = storageLocationCode;
            }

            GetFreeStockParams logCarrierParams = new GetFreeStockParams();
            logCarrierParams.IsPickLocation = true;
            logCarrierParams.GroupingLevel = InventoryGroupingLevel.Detail;
            logCarrierParams.ItemCode = logisticCarrierCode;
            logCarrierParams.QualityStatusCodes = listOfQualStatusCodesCanBeShipped;
            logCarrierParams.StorageLocationCode = logisticCarrierStorLocCode;
            logCarrierParams.OrderBy = FreeStockOrderBy.FIFO;

            using (TordeniaGetFreeStockDetailView inventory = GetFreeStock<TordeniaGetFreeStockDetailView>(logCarrierParams))
            {
                // No free carrier stock is an error and not an empty result.
                if (inventory.EoF)
                {
                    throw new FensanixException(FensanixErrors.NotEnoughFreeStockOfLogisticCarrier(s_log, logisticCarrierCode));
                }

                info = new MoveItemInfo();
                info.ItemCode = logisticCarrierCode;
                info.ItemTransactionalInfoKey = inventory.ItemTransactionalInfoKey;
                info.SourceLocationCode = inventory.StorageLocation;
                info.SourceLogisticUnitIdentKey = inventory.LogUnitIdentKey;
                info.SourceQualityStatusCode = inventory.QualityStatusCode;
                info.DestinationQualityStatusCode = inventory.QualityStatusCode;
                info.Quantity = 1;
                info.Uom = inventory.Uom;
                info.QuantityPerUom = 1;
                info.IsLogisticCarrier = true;
                TordeniaItemAllConnectionsProvider itemAllConnectionsProvider = new TordeniaItemAllConnectionsProvider(Connection);
                // The description is read without a null check, so a missing item info throws
                // here.
                TordeniaItemInfo logisticCarrierItemInfo = itemAllConnectionsProvider.GetCachedItemInfo( logisticCarrierCode);
                info.ItemDescription = logisticCarrierItemInfo.Description;
            }

            return info;
        }

        /// <summary>
        /// Returns the StorLocCode from the first row, or null when the LUID is found nowhere.
        /// </summary>
        public string GetLocationOfLUID(int luid)
        {
            string query = SboCommands.GetLocationOfLuid(luid, this.Connection.DbCultureInfo);
            string locationCode = null;
            using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, Connection, null))
            {
                if (!rs.EoF)
                {
                    locationCode = rs.GetTypedValue<string>("StorLocCode");
                }
            }
            return locationCode;
        }

        /// <summary>
        /// Set once per process when a lookup succeeds, and shared by every instance.
        /// </summary>
        private static Type s_inventoryControllerType = null;

        /// <summary>
        /// Returns the INVCTRL parameter values keyed by parameter code. GetInventoryReportQuery
        /// reads IC-ORDE and IC-VNDE from it.
        /// </summary>
        public TordeniaDictionary<string, TordeniaParameterValue> GetParametersInventoryController()
        {
            TordeniaParameterValueProvider tordeniaParameterValueProvider = new TordeniaParameterValueProvider(Connection);
            return tordeniaParameterValueProvider.GetParameterValuesAsDictionary("INVCTRL",
                true, true, true, true);
        }

        /// <summary>
        /// Resolves the controller type with double-checked locking: the INVCTRL property gives an
        /// extension, whose Type name goes to Type.GetType. Each call returns a new instance bound
        /// to this connection. When resolution fails it returns null, and the next call tries
        /// again.
        /// </summary>
        public IInventoryController GetInventoryController()
        {
            if (s_inventoryControllerType == null)
            {
                lock (this)
                {
                    if (s_inventoryControllerType == null)
                    {
                        TordeniaPropertyProvider propProvider = new TordeniaPropertyProvider(Connection);
                        TordeniaProperty prop = propProvider.GetBO("INVCTRL");

                        TordeniaExtensionProvider extProvider = new TordeniaExtensionProvider(Connection);
                        using (TordeniaExtension extension = extProvider.GetBO(prop.ExtensionCode))
                        {
                            if (extension != null)
                            {
                                string typeName = extension.Type;
                                // Type.GetType returns null instead of throwing for an unknown
                                // name, and that is logged below.
                                s_inventoryControllerType = Type.GetType(typeName);
                                if (s_inventoryControllerType == null)
                                {
                                    s_log.ErrorFormat("Inventory controller - The Inventory controller of type '{0}' can NOT be found.", typeName);
                                }
                            }
                            else
                            {
                                s_log.ErrorFormat("Inventory Controller - No Inventory controller is set.");
                            }
                        }
                    }
                }
            }
            if (s_inventoryControllerType != null)
            {
                IInventoryController ic = (IInventoryController)Activator.CreateInstance(s_inventoryControllerType);
                // The instance is bound to this provider's connection before it is returned.
                ic.Connection = Connection;
                return ic;
            }

            return null;
        }
    }
}
