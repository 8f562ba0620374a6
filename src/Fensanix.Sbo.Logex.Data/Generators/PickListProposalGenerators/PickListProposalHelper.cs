/*
 * Builds and inspects pick list proposal data against free stock. Two lookup methods find a
 * proposal line matching a source document line, item, batch key, quality status, unit and
 * logistic unit, or append a new line when none matches. The GetFreeStock overloads turn their
 * arguments into GetFreeStockParams and run the inventory query; the first can also spread each
 * batch's locked quantity over the returned rows. GetFullStockStatus walks that free stock to
 * decide whether the quantity still to reserve is fully or partly covered. Every provider is built
 * from the base Connection. GetSalesDocumentEntriesForCustomerAddress lists the distinct sales
 * orders and invoices for a customer address.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.ComponentModel;

using Fensanix.Foundation;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Data.SearchObjects;
using Fensanix.Sbo.Logex.Data.SearchParams;
using Fensanix.Sbo.Logex.Data.ViewObjects;
using Validate = Fensanix.Foundation.Data.Sbo.Validate;

namespace Fensanix.Sbo.Logex.Data.Generators.PickListProposalGenerators
{
    public partial class PickListProposalHelper : PickListProposalHelperBase
    {
        /// <summary>
        /// Static, so one set is shared by every instance of the helper in the process.
        /// </summary>
        private static HashSet<string> s_setOfDisallowedLocations;

        public event ProgressChangedEventHandler ProgressChanged;

        public PickListProposalHelper() { }

        /// <summary>
        /// The connection goes to the base class; every provider created below is built from
        /// base.Connection.
        /// </summary>
        public PickListProposalHelper(TordeniaDbConnection conn)
            : base(conn)
        { }

        /// <summary>
        /// Gets the proposal line for locked quantity
        /// </summary>
        private TordeniaPickListProposalLine GetProposalLineForLockedQuantity(TordeniaPickListProposalProviderBase rsProv, TordeniaPickListProposal plProposal, ISboRecordset rs, string objType, int docEntry, int lineNum, string itemCode, string uom, double quantityPerUom, int? luid, TordeniaItemInfo itemInfo)
        {
            // Item info is needed only for the catch weight check on a new line, but it is fetched
            // before the scan whenever the caller passes null.
            if (itemInfo == null)
            {
                itemInfo = new TordeniaItemAllConnectionsProvider(base.Connection).GetCachedItemInfo(itemCode);
            }
            // Linear scan over the proposal lines that returns the first line matching every
            // criterion below, so each stock combination maps to at most one line per source
            // document line.
            foreach (TordeniaPickListProposalLine tordeniaPickListProposalLine in (Collection<TordeniaPickListProposalLine>)plProposal.Lines)
            {
                int? comparedValue = tordeniaPickListProposalLine.BaseEntry;
                int wantedValue = docEntry;
                // & binds tighter than &&, so this reads (value equal & HasValue) && type equal; a
                // line whose BaseEntry is null never matches, even when docEntry is 0.
                if (comparedValue.GetValueOrDefault() == wantedValue & comparedValue.HasValue && tordeniaPickListProposalLine.BaseType == objType)
                {
                    comparedValue = tordeniaPickListProposalLine.BaseLine;
                    wantedValue = lineNum;
                    if (comparedValue.GetValueOrDefault() == wantedValue & comparedValue.HasValue && tordeniaPickListProposalLine.ItemCode == itemCode)
                    {
                        comparedValue = tordeniaPickListProposalLine.ItemTransactionalInfoKey;
                        // Batch key and quality status come from the recordset's current row, so
                        // the caller must have positioned rs on the stock row being reserved.
                        int? transactionalInfoKey = rs.GetTypedValue<int?>("ItemTransactionalInfoKey");
                        // Nullable match: both null counts as equal, while null against 0 does
                        // not, because HasValue must agree too.
                        if (comparedValue.GetValueOrDefault() == transactionalInfoKey.GetValueOrDefault() && comparedValue.HasValue == transactionalInfoKey.HasValue)
                        {
                            string qualityStatusCode = tordeniaPickListProposalLine.QualityStatusCode;
                            string stockQualityStatusCode = rs.GetTypedValue<string>("QualityStatusCode");
                            if (qualityStatusCode == stockQualityStatusCode && tordeniaPickListProposalLine.Uom == uom && tordeniaPickListProposalLine.QuantityPerUom == quantityPerUom)
                            {
                                bool forceBatch = tordeniaPickListProposalLine.ForceBatch;
                                transactionalInfoKey = rs.GetTypedValue<int?>("ItemTransactionalInfoKey");
                                // The stock row forces a batch when it has a transactional info
                                // key and its InvLockLevel is not "Q". For example, key 17 with
                                // any other lock level gives true, so only lines with ForceBatch
                                // true match; a null key gives false.
                                if (forceBatch == (transactionalInfoKey.HasValue && 'Q'.ToString() != rs.GetTypedValue<string>("InvLockLevel")))
                                {
                                    transactionalInfoKey = tordeniaPickListProposalLine.LogisticUnitIdentKey;
                                    comparedValue = luid;
                                    // Logistic unit keys must agree the same way: both null, or
                                    // both set and equal.
                                    if (transactionalInfoKey.GetValueOrDefault() == comparedValue.GetValueOrDefault() & transactionalInfoKey.HasValue == comparedValue.HasValue)
                                    {
                                        return tordeniaPickListProposalLine;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // No line matched, so the provider appends a new one to the proposal and its key
            // fields are filled from the arguments and the current stock row.
            TordeniaPickListProposalLine newAddedLine = rsProv.GetNewAddedLine(plProposal);
            newAddedLine.BaseType = objType;
            newAddedLine.BaseEntry = new int?(docEntry);
            newAddedLine.BaseLine = new int?(lineNum);
            newAddedLine.ItemCode = itemCode;
            newAddedLine.ItemTransactionalInfoKey = rs.GetTypedValue<int?>("ItemTransactionalInfoKey");
            newAddedLine.QualityStatusCode = rs.GetTypedValue<string>("QualityStatusCode");
            newAddedLine.Uom = uom;
            newAddedLine.QuantityPerUom = quantityPerUom;
            // The new line takes its logistic unit from the luid argument, as the match above
            // compares against it.
            newAddedLine.LogisticUnitIdentKey = luid;
            // For catch weight items the second-unit quantity starts at zero instead of null, and
            // its unit comes from the item info.
            if (itemInfo.IsCatchWeightItem)
            {
                newAddedLine.QuantityUom2 = new double?(0.0);
                newAddedLine.Uom2 = itemInfo.Uom2;
            }
            int? stockTransactionalInfoKey = rs.GetTypedValue<int?>("ItemTransactionalInfoKey");
            // Uses the same rule as the match above, so a later call for the same stock row finds
            // this line instead of adding another.
            newAddedLine.ForceBatch = stockTransactionalInfoKey.HasValue && 'Q'.ToString() != rs.GetTypedValue<string>("InvLockLevel");
            return newAddedLine;
        }

        /// <summary>
        /// Gets the proposal line
        /// </summary>
        private TordeniaPickListProposalLine GetProposalLine(TordeniaPickListProposalProviderBase rsProv, TordeniaPickListProposal plProposal, TordeniaGetFreeStockBatchNumberBestBeforeDateView notExpiredStock, string objType, int docEntry, int lineNum, string itemCode, string uom, double quantityPerUom, int? luid, TordeniaItemInfo itemInfo)
        {
            // Same item info fallback as in the locked-quantity variant.
            if (itemInfo == null)
            {
                itemInfo = new TordeniaItemAllConnectionsProvider(base.Connection).GetCachedItemInfo(itemCode);
            }
            // Same matching as GetProposalLineForLockedQuantity, except that batch key and quality
            // status come from the current row of the free stock view and ForceBatch is not
            // compared.
            foreach (TordeniaPickListProposalLine tordeniaPickListProposalLine in (Collection<TordeniaPickListProposalLine>)plProposal.Lines)
            {
                int? comparedValue = tordeniaPickListProposalLine.BaseEntry;
                int wantedValue = docEntry;
                if (comparedValue.GetValueOrDefault() == wantedValue & comparedValue.HasValue && tordeniaPickListProposalLine.BaseType == objType)
                {
                    comparedValue = tordeniaPickListProposalLine.BaseLine;
                    wantedValue = lineNum;
                    if (comparedValue.GetValueOrDefault() == wantedValue & comparedValue.HasValue && tordeniaPickListProposalLine.ItemCode == itemCode)
                    {
                        comparedValue = tordeniaPickListProposalLine.ItemTransactionalInfoKey;
                        int? transactionalInfoKey = notExpiredStock.ItemTransactionalInfoKey;
                        // Both null or both equal counts as a match, as in the locked variant.
                        if (comparedValue.GetValueOrDefault() == transactionalInfoKey.GetValueOrDefault() && comparedValue.HasValue == transactionalInfoKey.HasValue)
                        {
                            string qualityStatusCode = tordeniaPickListProposalLine.QualityStatusCode;
                            string stockQualityStatusCode = notExpiredStock.QualityStatusCode;
                            if (qualityStatusCode == stockQualityStatusCode && tordeniaPickListProposalLine.Uom == uom && tordeniaPickListProposalLine.QuantityPerUom == quantityPerUom)
                            {
                                transactionalInfoKey = tordeniaPickListProposalLine.LogisticUnitIdentKey;
                                comparedValue = luid;
                                // The logistic unit must match as nullable values, so a line
                                // without a logistic unit matches only a null luid.
                                if (transactionalInfoKey.GetValueOrDefault() == comparedValue.GetValueOrDefault() & transactionalInfoKey.HasValue == comparedValue.HasValue)
                                {
                                    return tordeniaPickListProposalLine;
                                }
                            }
                        }
                    }
                }
            }
            // New line for this stock combination. ForceBatch is not set here, so it keeps
            // whatever value GetNewAddedLine gives it.
            TordeniaPickListProposalLine newAddedLine = rsProv.GetNewAddedLine(plProposal);
            newAddedLine.BaseType = objType;
            newAddedLine.BaseEntry = new int?(docEntry);
            newAddedLine.BaseLine = new int?(lineNum);
            newAddedLine.ItemCode = itemCode;
            newAddedLine.ItemTransactionalInfoKey = notExpiredStock.ItemTransactionalInfoKey;
            newAddedLine.QualityStatusCode = notExpiredStock.QualityStatusCode;
            newAddedLine.Uom = uom;
            newAddedLine.QuantityPerUom = quantityPerUom;
            newAddedLine.LogisticUnitIdentKey = luid;
            if (itemInfo.IsCatchWeightItem)
            {
                newAddedLine.QuantityUom2 = new double?(0.0);
                newAddedLine.Uom2 = itemInfo.Uom2;
            }
            return newAddedLine;
        }

        /// <summary>
        /// Gets the full stock status
        /// </summary>
        private TordeniaPickListProposalStockStatus GetFullStockStatus(IList<string> qualityStatusesThatCanBeShipped, string tordeniaWarehouseCode, TordeniaPickListProposal routeStop, DateTime docDueDate, string itemCode, double leftQuantityToReserve, string batchNumber, int? luid, TordeniaPickListProposalStockStatus initialStockStatus, TordeniaDictionary<string, int?> listOfShelfLifes, FreeStockOrderBy orderBy, int? ignoreDocEntry, int? ignoreDocLine, string ignoreDocType, TordeniaDictionary<string, Collection<BatchAttributeSelectionInfo>> listOfBatchAttributes,int? shelfLifeOverride, string countryCode, TordeniaItemInfo itemInfo)
        {
            // Only items with a best before date are recomputed; any other item returns
            // initialStockStatus unchanged.
            if (itemInfo.HasBestBeforeDate)
            {
                string countryCode2 = null;
                // The country code is passed to the free stock query only for a production order
                // with an entry, or a sales order or invoice with both entry and line; in every
                // other case it stays null.
                switch (ignoreDocType)
                {
                    case SboObjectTypes.ProductionOrder:
                        if (!ignoreDocEntry.HasValue) break;
                        countryCode2 = countryCode;
                        break;
                    case SboObjectTypes.SalesInvoice:
                    case SboObjectTypes.SalesOrder:
                        if (ignoreDocEntry.HasValue && ignoreDocLine.HasValue)
                        {
                            countryCode2 = countryCode;
                        }
                        break;
                    default:
                        break;
                }
            
                bool is_GroupingLevelBatchNumberBestBeforeDate_PrioritizedByPickLocations_OrderedByFEFOPickLocation;
                // notExpiredStock is false here, so the query asks for expired stock as well. The
                // custom order code is empty, serial ordering is the default, and the out flag is
                // not read afterwards.
                using (var view = GetFreeStock(qualityStatusesThatCanBeShipped, tordeniaWarehouseCode, itemCode, routeStop.CardCode, countryCode2, shelfLifeOverride, 
                    docDueDate, batchNumber, luid, false, listOfShelfLifes, orderBy, "", FreeStockSerialNumberOrderBy.Default, ignoreDocEntry, ignoreDocLine, ignoreDocType, listOfBatchAttributes, out is_GroupingLevelBatchNumberBestBeforeDate_PrioritizedByPickLocations_OrderedByFEFOPickLocation))
                {
                    // An empty view falls through to initialStockStatus.
                    if (view.RecordCount > 0)
                    {
                        double totalQuantity = 0.0;

                        // Running total over the rows in query order. With 10 left to reserve and
                        // rows of 4, 5 and 3, the total goes 4, 9, 12 and returns All at the third
                        // row; with only 4 and 5 it ends at 9 and returns Partially.
                        while (!view.EoF)
                        {
                            totalQuantity += view.Quantity;

                            // When leftQuantityToReserve is zero or negative, the first row
                            // already satisfies this and All is returned.
                            if (totalQuantity >= leftQuantityToReserve)
                            {
                                // Returning inside the using block still disposes the view.
                                return TordeniaPickListProposalStockStatus.All;
                            }

                            view.MoveNext();
                        }

                        // A total of exactly zero is neither All nor Partially, so
                        // initialStockStatus is kept.
                        if (totalQuantity < leftQuantityToReserve && totalQuantity > 0)
                        {
                            return TordeniaPickListProposalStockStatus.Partially;
                        }
                    }
                }
            }    

            return initialStockStatus;
        }

        /// <summary>
        /// Gets the free stock
        /// </summary>
        private TordeniaGetFreeStockBatchNumberBestBeforeDateView GetFreeStock(IList<string> qualityStatusesThatCanBeShipped, string tordeniaWarehouseCode, string itemCode, string cardCode, string countryCode,int? shelfLifeOveride, DateTime dueDate, string batchNumber, int? luid, bool notExpiredStock, TordeniaDictionary<string, int?> listOfShelfLifes, FreeStockOrderBy orderBy, string orderByCustomCode, FreeStockSerialNumberOrderBy serialNumberOrderBy, int? ignoreDocEntry, int? ignoreDocLine, string ignoreDocType, TordeniaDictionary<string, Collection<BatchAttributeSelectionInfo>> listOfBatchAttributes,out bool is_GroupingLevelBatchNumberBestBeforeDate_PrioritizedByPickLocations_OrderedByFEFOPickLocation)
        {
            // Stays false unless the pick location prioritisation branch below is taken.
            is_GroupingLevelBatchNumberBestBeforeDate_PrioritizedByPickLocations_OrderedByFEFOPickLocation = false;
            TordeniaInventoryProvider data = new TordeniaInventoryProvider(base.Connection);
            // Defaults to batch number and best before date grouping, and always adds the shelf
            // life to the expiry reference date.
            GetFreeStockParams getFreeStockParams = new GetFreeStockParams
            {
                GroupingLevel = InventoryGroupingLevel.BatchNumberBestBeforeDate,
                ItemCode = itemCode,
                CardCode = cardCode,
                CountryCode = countryCode,
                ShelfLifeOverride = shelfLifeOveride,
                DateToGetExpiredStock = new DateTime?(dueDate),
                QualityStatusCodes = qualityStatusesThatCanBeShipped,
                TordeniaWarehouseCode = tordeniaWarehouseCode,
                GetExpiredStock = new bool?(!notExpiredStock),
                AddShelfLifeToDateToGetExpiredStock = new bool?(true),
                IgnoreDocEntry = ignoreDocEntry,
                IgnoreDocLine = ignoreDocLine,
                IgnoreDocType = ignoreDocType,
                OrderBy = orderBy,
                OrderByCustomCode = orderByCustomCode,
                SerialNumberOrderBy = serialNumberOrderBy,
                ConstantColumns = new GetFreeStockConstantColumns(cardCode, ignoreDocType, ignoreDocEntry, ignoreDocLine),
                BatchNumber = batchNumber,
                BatchNumberForTotalTable = batchNumber,
                ListOfShelfLifes = listOfShelfLifes
            };
            // This changes only the local orderBy, which the next condition reads, so serial
            // number ordering also switches the grouping to Detail; the params object still holds
            // the caller's order until the assignment further down.
            if (serialNumberOrderBy == FreeStockSerialNumberOrderBy.UseSerialNumber)
            {
                orderBy = FreeStockOrderBy.InWhRcptDateShelfFef_ExpDate_ItemCode_BatchNum_LuIdent_SerNum;
            }
            // A given logistic unit, or any logistic-unit or serial-number ordering, needs
            // row-level detail; otherwise LogisticUnitIdentificationKey is left unset.
            if ((luid.HasValue || orderBy == FreeStockOrderBy.LogisticUnit_ItemCode_BatchNumber_SerialNumber) || orderBy == FreeStockOrderBy.LogisticUnitASC_NonLogisticUnit || orderBy == FreeStockOrderBy.NonLogisticUnitASC_LogisticUnit || orderBy == FreeStockOrderBy.InWhRcptDateShelfFef_ExpDate_ItemCode_BatchNum_LuIdent_SerNum)
            {
                getFreeStockParams.LogisticUnitIdentificationKey = luid;
                getFreeStockParams.GroupingLevel = InventoryGroupingLevel.Detail;
            }
            if (getFreeStockParams.SerialNumberOrderBy == FreeStockSerialNumberOrderBy.UseSerialNumber)
            {
                getFreeStockParams.OrderBy = FreeStockOrderBy.InWhRcptDateShelfFef_ExpDate_ItemCode_BatchNum_LuIdent_SerNum;
            }
            // This overload always excludes lost-and-found stock and disallowed locations.
            getFreeStockParams.ExcludeLostAndFound = true;
            getFreeStockParams.ExcludeDisallowedLocations = true;
            getFreeStockParams.ListOfBatchAttributes = listOfBatchAttributes;

            // The PLPGEN parameter values are read again on every call.
            TordeniaDictionary<string, TordeniaParameterValue> parameters = new TordeniaParameterValueProvider(Connection).GetParameterValuesAsDictionary("PLPGEN", true, true, true, true);

            // Only with the default ordering is pick location prioritisation taken from parameter
            // PPGG-PBP, and it is false when the parameter is absent.
            if (getFreeStockParams.OrderBy == default(FreeStockOrderBy))
            {
                getFreeStockParams.PrioritizeByPickLocations = TordeniaParameterValueProvider.GetParameterValue<bool>(parameters, "PPGG-PBP", false);
            }

            var rs = data.GetFreeStock<TordeniaGetFreeStockBatchNumberBestBeforeDateView>(getFreeStockParams);
            var itemInfo = new TordeniaItemAllConnectionsProvider(Connection).GetCachedItemInfo(itemCode);

            // The locked quantity is spread over the rows only when the grouping stayed at batch
            // level, prioritisation is on and the ordering is still the default.
            if (getFreeStockParams.GroupingLevel == InventoryGroupingLevel.BatchNumberBestBeforeDate 
                && getFreeStockParams.PrioritizeByPickLocations 
                && getFreeStockParams.OrderBy == default(FreeStockOrderBy)
            )
            {
                is_GroupingLevelBatchNumberBestBeforeDate_PrioritizedByPickLocations_OrderedByFEFOPickLocation = true;

                // Applies only to batch-managed items that returned at least one row.
                if (!rs.EoF && itemInfo.HasBatchnumber)
                {
                    // Tracks the locked quantity per batch transactional key, so rows of the same
                    // batch at different pick locations share one remaining amount.
                    TordeniaDictionary<int, QuantityCalcOnBatchHelper> quantitesByTranInfoKey = new TordeniaDictionary<int, QuantityCalcOnBatchHelper>();

                    while (!rs.EoF)
                    {
                        QuantityCalcOnBatchHelper quants;
                        if (!quantitesByTranInfoKey.TryGetValue(rs.ItemTransactionalInfoKey.Value, out quants))
                        {
                            // The first row seen for a batch key supplies that batch's locked
                            // quantities, both as the original amount and as the amount still to
                            // deduct.
                            quants = new QuantityCalcOnBatchHelper { origLockedQty = rs.LockedQuantity, remainingLockedQty = rs.LockedQuantity, origLockedQtyUom2 = rs.LockedQuantityUom2, remainingLockedQtyUom2 = rs.LockedQuantityUom2 };
                            quantitesByTranInfoKey.Add(rs.ItemTransactionalInfoKey.Value, quants);
                        }

                        // Each row gets the batch's original locked quantity added back, and then
                        // loses as much of the remaining locked quantity as it can hold. With 5
                        // locked, a row of 3 becomes 8 and then 3, leaving 0 to deduct; the next
                        // row of 4 becomes 9 and loses nothing.
                        rs.Quantity += quants.origLockedQty;
                        double substractedQty = Math.Min(rs.Quantity, quants.remainingLockedQty);
                        rs.Quantity -= substractedQty;
                        quants.remainingLockedQty -= substractedQty;

                        // The second unit is adjusted only on rows that carry it, using its own
                        // remaining locked amount.
                        if (rs.QuantityUom2.HasValue)
                        {
                            rs.QuantityUom2 += quants.origLockedQtyUom2;
                            double substractedQtyUom2 = Math.Min(rs.QuantityUom2.GetValueOrDefault(), quants.remainingLockedQtyUom2);
                            rs.QuantityUom2 -= substractedQtyUom2;
                            quants.remainingLockedQtyUom2 -= substractedQtyUom2;
                        }

                        rs.MoveNext();
                    }
                    // The recordset is rewound so the caller reads from the first row.
                    rs.MoveFirst();
                }
            }

            return rs;
        }

        /// <summary>
        /// Gets the free stock
        /// </summary>
        private TordeniaGetFreeStockBatchNumberBestBeforeDateView GetFreeStock(IList<string> qualityStatusesThatCanBeShipped, string tordeniaWarehouseCode, string itemCode, string cardCode, string countryCode, int? shelfLifeOveride, DateTime dueDate, string batchNumber, int? luid, bool notExpiredStock, TordeniaDictionary<string, int?> listOfShelfLifes, FreeStockOrderBy orderBy, 
            FreeStockSerialNumberOrderBy serialNumberOrderBy, int? ignoreDocEntry, int? ignoreDocLine, string ignoreDocType, TordeniaDictionary<string, Collection<BatchAttributeSelectionInfo>> listOfBatchAttributes, bool excludeDisallowedLocations, bool addShelfLifeToDateToGetExpiredStock)
        {
            // Unlike the overload above, this one sets no custom order code or constant columns,
            // takes the disallowed-location and shelf life flags from the caller, reads no
            // parameters and leaves the rows as the query returns them.
            TordeniaInventoryProvider data = new TordeniaInventoryProvider(base.Connection);
            GetFreeStockParams getFreeStockParams = new GetFreeStockParams
            {
                GroupingLevel = InventoryGroupingLevel.BatchNumberBestBeforeDate,
                ItemCode = itemCode,
                CardCode = cardCode,
                CountryCode = countryCode,
                ShelfLifeOverride = shelfLifeOveride,
                DateToGetExpiredStock = new DateTime?(dueDate),
                QualityStatusCodes = qualityStatusesThatCanBeShipped,
                TordeniaWarehouseCode = tordeniaWarehouseCode,
                GetExpiredStock = new bool?(!notExpiredStock),
                AddShelfLifeToDateToGetExpiredStock = new bool?(addShelfLifeToDateToGetExpiredStock),
                IgnoreDocEntry = ignoreDocEntry,
                IgnoreDocLine = ignoreDocLine,
                IgnoreDocType = ignoreDocType,
                OrderBy = orderBy,
                SerialNumberOrderBy = serialNumberOrderBy,
                BatchNumber = batchNumber,
                BatchNumberForTotalTable = batchNumber,
                ListOfShelfLifes = listOfShelfLifes
            };
            // Same ordering and grouping rules as the first overload: serial number ordering or
            // any logistic-unit criterion switches the grouping to Detail.
            if (serialNumberOrderBy == FreeStockSerialNumberOrderBy.UseSerialNumber)
            {
                orderBy = FreeStockOrderBy.InWhRcptDateShelfFef_ExpDate_ItemCode_BatchNum_LuIdent_SerNum;
            }
            if ((luid.HasValue || orderBy == FreeStockOrderBy.LogisticUnit_ItemCode_BatchNumber_SerialNumber) || orderBy == FreeStockOrderBy.LogisticUnitASC_NonLogisticUnit || orderBy == FreeStockOrderBy.NonLogisticUnitASC_LogisticUnit || orderBy == FreeStockOrderBy.InWhRcptDateShelfFef_ExpDate_ItemCode_BatchNum_LuIdent_SerNum)
            {
                getFreeStockParams.LogisticUnitIdentificationKey = luid;
                getFreeStockParams.GroupingLevel = InventoryGroupingLevel.Detail;
            }
            if (getFreeStockParams.SerialNumberOrderBy == FreeStockSerialNumberOrderBy.UseSerialNumber)
            {
                getFreeStockParams.OrderBy = FreeStockOrderBy.InWhRcptDateShelfFef_ExpDate_ItemCode_BatchNum_LuIdent_SerNum;
            }
            getFreeStockParams.ExcludeLostAndFound = true;
            // The caller decides here; the first overload always excludes disallowed locations.
            getFreeStockParams.ExcludeDisallowedLocations = excludeDisallowedLocations;
            getFreeStockParams.ListOfBatchAttributes = listOfBatchAttributes;
            return data.GetFreeStock<TordeniaGetFreeStockBatchNumberBestBeforeDateView>(getFreeStockParams);
        }

        public Collection<DocumentRef> GetSalesDocumentEntriesForCustomerAddress(string customer, string shipToAddress)
        {
            // The collection is created before validation, but an empty customer or address throws
            // before any query runs.
            Collection<DocumentRef> collection = new Collection<DocumentRef>();
            Validate.IsNotNullOrEmpty(customer, "customer");
            Validate.IsNotNullOrEmpty(shipToAddress, "shipToAddress");
            TordeniaCommandProviderInternal prov = new TordeniaCommandProviderInternal(base.Connection);

            // A sales order with several matching lines yields several rows, so Contains, using
            // DocumentRef equality, skips repeats.
            string query = SboCommands.GetQueryGetAllSalesOrderLinesForBusinessPartnerAndShipToAddress(customer, shipToAddress, base.Connection.DbTool);
            using (var rs = prov.RunQuery<TordeniaSalesOrderLinesWithNotLockedQuantityView>(query))
            {
                while (!rs.EoF)
                {
                    var doc = new DocumentRef(SboObjectType.SalesOrder, rs.DocEntry);

                    if (!collection.Contains(doc))
                    {
                        collection.Add(doc);
                    }
                    rs.MoveNext();
                }
            }

            // Invoice lines are read into the same view type; orders come first in the result and
            // invoices after them.
            query = SboCommands.GetQueryGetAllSalesInvoiceLinesForBusinessPartnerAndShipToAddress(customer, shipToAddress, base.Connection.DbTool);
            using (var rs = prov.RunQuery<TordeniaSalesOrderLinesWithNotLockedQuantityView>(query))
            {
                while (!rs.EoF)
                {
                    DocumentRef doc = new DocumentRef(SboObjectType.SalesInvoice, rs.DocEntry);

                    if (!collection.Contains(doc))
                    {
                        collection.Add(doc);
                    }

                    rs.MoveNext();
                }
            }

            // Empty when neither query returned a row.
            return collection;
        }
    }
}
