/*
 * Posts one production receipt for a production order inside a single transaction scope and
 * returns the logistic unit IDs it used. It first optionally consumes lined-up locations, then
 * turns each item to produce into receipt lines. For a normal order that is one line per item, for
 * the finished product or the by-product line given by lineNumByProduct. For a disassembly order
 * it is one line per non-backflushed component. Batch numbers, best before dates, transactional
 * info keys, logistic units, SSCCs and serial numbers are resolved along the way. After posting,
 * it links serial numbers to the receipt, attaches a logistic carrier to each collected unit, and
 * may write batch data back onto the order.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Transactions;
using Fensanix.Foundation;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.XmlSerializing;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Licensing;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.XmlSerializing;
using Fensanix.Sbo.Logex.Data.DataObjects;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    public partial class TordeniaProductionOrderProvider : SboProductionOrderProvider<TordeniaProductionOrder, TordeniaProductionOrderLine>
    {
        #region Methods

        /// <summary>
        /// Produces the items of one production order into a single receipt. The two ref lists are
        /// shared with the rest of the caller's transaction. Consumed items are passed on to
        /// ConsumeLinedUpLocations, and every produced finished or by-product line is appended to
        /// alreadyProducedWithinTransaction. The return value lists each distinct logistic unit ID
        /// used. createdReceipts gets the DocEntry of the posted receipt, or stays empty when the
        /// order is not found.
        /// </summary>
        public List<int> ProduceExtended(
            int productionOrderDocEntry,
            List<InventoryItemInfo> listOfItemsToProduce,
            string outputLocationCode,
            string warehouseCode,
            string logisticCarrierCode,
            int? luid,
            bool setLUID,
            bool? consumeLinedUpLocations,
            Collection<ItemTransactionalPackagingTypeInfo> listOfPackagingTypes,
            int? currentProductionBatch,
            TordeniaDictionary<string, GeneratedBatchAndBestBeforeDateInfo> batchInfo,
            Collection<ItemTransactionalBatchAttributeInfo> listOfTransactionalBatchAttributeInfos,
            int? lineNumByProduct,
            ref List<InventoryItemInfo> alreadyConsumedWithinTransaction,
            ref List<InventoryItemInfo> alreadyProducedWithinTransaction,
            out List<int> createdReceipts)
        {
            // Distinct logistic unit IDs placed on produced lines. The list is returned to the
            // caller and also drives the logistic carrier step after posting.
            List<int> lulIDs = new List<int>();
            // Holds at most one entry, because the method posts a single receipt per call.
            List<int> docEntries = new List<int>();

            // All database work below shares this scope. If any exception is thrown before
            // Complete, the scope is disposed uncompleted and the enlisted work is rolled back, so
            // a failed serial check leaves no half-posted receipt behind.
            using (TransactionScope transactionScope = TordeniaDbConnection.GetNewTransactionScope())
            {
                using (TordeniaProductionOrder order = this.GetBO(productionOrderDocEntry))
                {
                    // An unknown DocEntry is not an error. The scope is completed with nothing
                    // done, and both the out list and the return value are empty.
                    if (order == null)
                    {
                        transactionScope.Complete();
                        createdReceipts = docEntries;
                        return lulIDs;
                    }

                    // These providers share the order's connection, so their reads and writes run
                    // inside the same transaction scope.
                    var transactionalInfoProvider =
                        new TordeniaItemTransactionalInfoProviderBase(this.Connection);
                    var transactionalPackagingTypeProvider =
                        new TordeniaItemTransactionalPackagingTypeProvider(this.Connection);
                    var generalItemProvider
                        = new TordeniaItemAllConnectionsProvider(this.Connection);
                    var transactionalBatchAttributeProvider
                        = new TordeniaItemTransactionalBatchAttributeProvider(connection: this.Connection);
                    var serialNumberProvider = new TordeniaSerialNumberProvider(this.Connection);
                    var serialNumberDocumentProvider
                        = new TordeniaSerialNumberLinkToDocumentProvider(this.Connection);

                    // Item info per produced item code, keeping the first info seen for each code.
                    // It is handed to the receipt conversion together with the document lines.
                    TordeniaDictionary<string, TordeniaItemInfo> listOfExistingProducts = new TordeniaDictionary<string, TordeniaItemInfo>();

                    DocumentInfo documentInfo = new DocumentInfo();
                    documentInfo.ProductionRun = order.ProductionRun;
                    // Starts at zero and is summed per item below, but only when the finished
                    // product itself is produced.
                    documentInfo.ProductionRunQuantity = 0d;

                    // A null consumeLinedUpLocations counts the same as true. Only an explicit
                    // false skips consumption.
                    if (!consumeLinedUpLocations.HasValue || consumeLinedUpLocations.Value)
                    {
                        // Disassembly orders never consume lined-up locations here. Their
                        // components are received as output in the else-branch further down.
                        if (order.Type != SboProductionOrderType.Disassembly)
                        {
                            double totalQty = 0;
                            // Sums all item quantities, so consumption covers the whole receipt in
                            // one call. For example, items of 5, 5 and 2 give totalQty 12.
                            foreach (InventoryItemInfo productToProduce in listOfItemsToProduce)
                            {
                                totalQty += productToProduce.Quantity;
                            }

                            // Consumption only runs when the finished product is produced. A
                            // by-product receipt with lineNumByProduct set consumes nothing.
                            if (!lineNumByProduct.HasValue)
                            {
                                ConsumeLinedUpLocations(productionOrderDocEntry, totalQty,
                                    consumeLinedUpLocations, ref alreadyConsumedWithinTransaction,
                                    ref alreadyProducedWithinTransaction);
                            }
                        }
                    }

                    // Both variables are passed by ref into GetQualityStatusCodeProduction. The
                    // call fills them, and their values carry over from one loop iteration to the
                    // next.
                    TordeniaItemInfo itemInfo = null;
                    TordeniaItemInfo itemInfoOwnYield = null;
                    foreach (InventoryItemInfo detailItemInformation in listOfItemsToProduce)
                    {
                        // By-product quantities are kept out of the production run quantity. Only
                        // finished product quantities add to it.
                        if (!lineNumByProduct.HasValue)
                        {
                            documentInfo.ProductionRunQuantity += detailItemInformation.Quantity;
                        }

                        // The result of DeepCopy is enriched with batch, location, SSCC and item
                        // data and then recorded in alreadyProducedWithinTransaction. The caller's
                        // detailItemInformation is only read.
                        InventoryItemInfo nonXmlDetailInfo = RuntimeHelper.DeepCopy(detailItemInformation);
                        // Resets to the caller's luid on every item. When luid is null and setLUID
                        // is true, each item therefore gets its own newly generated logistic unit.
                        int? lulID = luid;

                        TordeniaLogisticUnitIDProvider logisticUnitProvider = new TordeniaLogisticUnitIDProvider(this.Connection);
                        // With setLUID false no logistic unit is used at all, even if luid was
                        // given.
                        if (setLUID)
                        {
                            if (lulID != null)
                            {
                                using (TordeniaLogisticUnitID existingLul = logisticUnitProvider.GetBO(lulID.Value))
                                {
                                    // A luid that does not resolve to an existing logistic unit is
                                    // dropped, and a new one is generated in its place.
                                    if (existingLul == null)
                                    {
                                        //LUID doesn't exists, generate new one
                                        lulID = null;
                                    }
                                }
                            }
                            if (lulID == null)
                            {
                                lulID = logisticUnitProvider.GenerateNewLogisticUnit();
                            }
                        }
                        else
                        {
                            lulID = null;
                        }

                        TordeniaOseProvider oseProvider = new TordeniaOseProvider(this.Connection);
                        TordeniaOseWarehouseInfo inStockWarehouse;
                        // The warehouse comes from warehouseCode when it is set. Otherwise it is
                        // resolved from outputLocationCode.
                        if (!string.IsNullOrEmpty(warehouseCode))
                        {
                            inStockWarehouse = oseProvider.GetTordeniaWarehouseInfo(warehouseCode);
                        }
                        else
                        {
                            inStockWarehouse = oseProvider.GetTordeniaWarehouseInfo(outputLocationCode);
                        }

                        if (order.Type != SboProductionOrderType.Disassembly)
                        {
                            // Records each logistic unit ID once. When luid is reused across items
                            // it appears a single time.
                            if (lulID != null && !lulIDs.Contains(lulID.Value))
                            {
                                lulIDs.Add(lulID.Value);
                            }

                            // BaseLine stays null for the finished product and points at the order
                            // line when a by-product is produced.
                            DocumentLineInfo orderDocumentLineInfo = new DocumentLineInfo
                                                                         {
                                                                             BaseType = SboLinkDocumentType.OrderLine,
                                                                             BaseEntry = order.DocEntry,
                                                                             BaseLine = lineNumByProduct
                                                                         }; 
                            string itemCode = order.ItemCode;
                            // For a by-product the item code comes from the order line with that
                            // LineNum. If no line matches, the order's own ItemCode is kept.
                            if (lineNumByProduct.HasValue)
                            {
                                foreach (TordeniaProductionOrderLine l in order.Lines)
                                {
                                    if (l.LineNum == lineNumByProduct.Value)
                                    {
                                        itemCode = l.ItemCode;
                                        break;
                                    }
                                }
                            }
                            // Returns the quality status code for production and fills itemInfo by
                            // ref. Every itemInfo use below depends on this call.
                            orderDocumentLineInfo.QualityStatusCode =
                                generalItemProvider.GetQualityStatusCodeProduction(itemCode, ref itemInfo);
                            nonXmlDetailInfo.QualityStatusCode = orderDocumentLineInfo.QualityStatusCode;
                            nonXmlDetailInfo.ItemInfo = itemInfo;
                            if (!listOfExistingProducts.ContainsKey(itemCode))
                            {
                                listOfExistingProducts.Add(itemCode, itemInfo);
                            }

                            bool generate;
                            // The batch number from batchInfo wins. Only when it is null or empty
                            // is a new one generated for the order. This generated value is not
                            // written back to the order at the end, because that step reads
                            // batchInfo only.
                            if (itemInfo.HasBatchnumber)
                            {
                                orderDocumentLineInfo.BatchNumber1 = string.IsNullOrEmpty(batchInfo[itemCode].BatchNumber) ?
                                    GenerateBatchNumberForProduction(productionOrderDocEntry, out generate) :
                                    batchInfo[itemCode].BatchNumber;
                                nonXmlDetailInfo.BatchNumber = orderDocumentLineInfo.BatchNumber1;
                            }

                            // The second batch number is never generated. It is taken from
                            // batchInfo as it is, so it may be empty.
                            if (itemInfo.HasSecondBatchNumber)
                            {
                                orderDocumentLineInfo.BatchNumber2 = batchInfo[itemCode].BatchNumber2;
                                nonXmlDetailInfo.SecondBatchNumber = orderDocumentLineInfo.BatchNumber2;
                            }

                            // The best before date from batchInfo is used when present, otherwise
                            // a generated one. If both are null the line gets no date.
                            if (itemInfo.HasBestBeforeDate)
                            {
                                DateTime? date = batchInfo[itemCode].BestBeforeDate;
                                DateTime? bbd = date ?? this.GenerateBestBeforeDateForProduction(productionOrderDocEntry, out generate);
                                if (bbd.HasValue)
                                {
                                    orderDocumentLineInfo.BestBeforeDate = bbd;
                                    nonXmlDetailInfo.BestBeforeDate = bbd;
                                }
                            }

                            int? itemTransactionalInfoKey = null;

                            // A transactional info key is only resolved for items with batch or
                            // best before date tracking. Other items keep a null key, which is
                            // passed on to the serial number calls.
                            if (itemInfo.HasBatchnumber || itemInfo.HasBestBeforeDate || itemInfo.HasSecondBatchNumber)
                            {
                                itemTransactionalInfoKey = transactionalInfoProvider.GetItemTransactionalInfoKey(
                                    itemItemCode: itemCode,itemBatchNumber1: orderDocumentLineInfo.BatchNumber1, itemBatchNumber2: orderDocumentLineInfo.BatchNumber2, itemBestBeforeDate: orderDocumentLineInfo.BestBeforeDate);

                                // Packaging types and batch attributes are written only when the
                                // key had to be newly created. An existing combination of item,
                                // batches and date keeps whatever packaging it already has.
                                if (!itemTransactionalInfoKey.HasValue)
                                {
                                    itemTransactionalInfoKey =
                                        transactionalInfoProvider.GetCreateItemTransactionalInfoKey(
                                            itemItemCode: itemCode, itemBatchNumber1: orderDocumentLineInfo.BatchNumber1,
                                            itemBatchNumber2: orderDocumentLineInfo.BatchNumber2,
                                            itemBestBeforeDate: orderDocumentLineInfo.BestBeforeDate);

                                    if (itemTransactionalInfoKey.HasValue && listOfPackagingTypes != null)
                                    {
                                        // Adds one packaging record per supplied packaging type,
                                        // each tied to the new transactional info key.
                                        foreach (ItemTransactionalPackagingTypeInfo packagingInfo in listOfPackagingTypes)
                                        {
                                            using (TordeniaItemTransactionalPackagingType boPackaging =
                                                transactionalPackagingTypeProvider.GetNewBO())
                                            {
                                                boPackaging.ItemTransactionalInfoKey = itemTransactionalInfoKey.Value;
                                                boPackaging.PackagingTypeCode = packagingInfo.PackagingTypeCode;
                                                boPackaging.Quantity = packagingInfo.Quantity;
                                                transactionalPackagingTypeProvider.AddBO(boPackaging);
                                            }
                                        }
                                    }

                                    if (itemTransactionalInfoKey.HasValue && listOfTransactionalBatchAttributeInfos != null
                                                    && listOfTransactionalBatchAttributeInfos.Count > 0)
                                    {
                                        transactionalBatchAttributeProvider.AddUpdateBatchAttributes(listOfTransactionalBatchAttributeInfos, itemTransactionalInfoKey.Value);
                                    }
                                }
                            }

                            orderDocumentLineInfo.LogisticUnitIdentKey = lulID;
                            nonXmlDetailInfo.LogisticUnitIdentKey = lulID;
                            // Each used logistic unit is registered as a prepared component of
                            // this order, and its SSCC is copied onto both the receipt line and
                            // the produced-item record.
                            if (lulID.HasValue)
                            {
                                TordeniaProductionOrderPreparedComponentProvider productionOrderPreparedComponentProvider = new TordeniaProductionOrderPreparedComponentProvider(this.Connection);
                                productionOrderPreparedComponentProvider.AddComponentIfNeeded(lulID.Value, productionOrderDocEntry);
                                orderDocumentLineInfo.SSCC = logisticUnitProvider.GetSSCCByLUID(lulID.Value);
                                nonXmlDetailInfo.SSCC = orderDocumentLineInfo.SSCC;
                            }

                            orderDocumentLineInfo.Quantity = detailItemInformation.Quantity;
                            // Catch weight items also carry the second-unit quantity from the
                            // input and the unit from item master data.
                            if (itemInfo.IsCatchWeightItem)
                            {
                                orderDocumentLineInfo.QuantityUom2 = detailItemInformation.QuantityUom2;
                                orderDocumentLineInfo.Uom2 = itemInfo.Uom2;
                                nonXmlDetailInfo.QuantityUom2 = orderDocumentLineInfo.QuantityUom2;
                                nonXmlDetailInfo.Uom2 = orderDocumentLineInfo.Uom2;
                            }
                            orderDocumentLineInfo.QuantityPerUom = 1;
                            orderDocumentLineInfo.StorageLocationCode = outputLocationCode;
                            nonXmlDetailInfo.LocationCode = outputLocationCode;
                            // The receipt line uses the ERP warehouse code of the resolved
                            // warehouse. Serial checks below use the internal warehouse code
                            // instead.
                            orderDocumentLineInfo.WarehouseCode = inStockWarehouse.SboWarehouseCode;

                            // Explicit serial numbers take precedence over pool reservation. When
                            // the caller supplies a list, no pool reservation happens even for
                            // pool-managed orders.
                            if (detailItemInformation.ListOfSerialNumbers != null)
                            {
                                Collection<FensanixError> incorrectSerNumsOnWhse =
                                    serialNumberProvider.IsSerialNumberAllowed(((int)SboDocumentObject.ProductionOrder).ToString(), null, null, detailItemInformation.ListOfSerialNumbers, itemTransactionalInfoKey, true, inStockWarehouse.TordeniaWarehouseCode, null, null, outputLocationCode, order.DocEntry, ((int)SboDocumentObject.ProductionOrder).ToString(), order.ItemCode, lulID, null, null);
                                // Any non-null result means some serial numbers are not allowed,
                                // and the whole production fails.
                                if (incorrectSerNumsOnWhse != null)
                                {
                                    throw new FensanixException(FensanixErrors.SerialNumberAlreadyInStock(s_log, parameter: null, errorDetails: incorrectSerNumsOnWhse));
                                }
                                else if (detailItemInformation.Quantity < detailItemInformation.ListOfSerialNumbers.Count)
                                {
                                    throw new FensanixException(FensanixErrors.SerialNumberQuantityDoesNotMatch(s_log, itemCode: order.ItemCode, quantity: detailItemInformation.Quantity, countOfSerialNumbers: detailItemInformation.ListOfSerialNumbers.Count, errorDetails: incorrectSerNumsOnWhse));
                                }

                                // Creates or fetches the key for each serial number. The logistic
                                // unit is only attached when the item tracks serial number
                                // locations.
                                orderDocumentLineInfo.ListOfSerialNumbers = serialNumberProvider.GetCreateSerialNumberKeyList(
                                    order.ItemCode, detailItemInformation.ListOfSerialNumbers, itemTransactionalInfoKey, true, true, itemInfo.TrackLocationSerialNumber ? lulID : null, inStockWarehouse.TordeniaWarehouseCode, null);
                            }
                            else if (itemInfo.HasSerialNumber || itemInfo.HasSAPSerialNumber)
                            {
                                // Without explicit serials, numbers are drawn only for
                                // pool-managed orders. Under any other management method the line
                                // gets no serial numbers here.
                                if (order.SerialNumberManagementMethod == TordeniaSerialNumberManagementMethod.SerialNumberPool)
                                {
                                    // The needed count is the quantity cast to int, so fractions
                                    // are truncated. For example, 4.9 reserves 4 numbers.
                                    TordeniaDictionary<string, SerialNumberDetails> serialNumberKeys = serialNumberProvider.ReserveSerialNumbersForDocument(numberOfNeededSerialNumbers: (int)detailItemInformation.Quantity, code: order.SerialNumberPoolCode, itemCode: order.ItemCode, documentBaseType: ((int)SboDocumentObject.ProductionOrder).ToString(), baseEntry: order.DocEntry);
                                    // A pool that cannot supply the full count aborts the
                                    // production and rolls back the scope.
                                    if (serialNumberKeys.Count < detailItemInformation.Quantity)
                                    {
                                        throw new FensanixException(FensanixErrors.NotEnoughSerialNumbersInThePool(s_log, order.ItemCode, order.SerialNumberPoolCode, (int)detailItemInformation.Quantity));
                                    }

                                    orderDocumentLineInfo.ListOfSerialNumbers = serialNumberKeys;

                                    // Puts the reserved numbers on stock for this order, with the
                                    // logistic unit only when locations are tracked.
                                    serialNumberProvider.TakeOnStockAndUnlinkSerialNumbers(((int)SboDocumentObject.ProductionOrder).ToString(), order.DocEntry, itemTransactionalInfoKey, itemInfo.TrackLocationSerialNumber ? lulID : null, (int)detailItemInformation.Quantity);
                                }
                            }

                            orderDocumentLineInfo.ItemCode = itemCode;
                            orderDocumentLineInfo.ItemDescription = itemInfo.Description;
                            nonXmlDetailInfo.ItemCode = itemCode;
                            nonXmlDetailInfo.ItemDescription = itemInfo.Description;

                            orderDocumentLineInfo.ProductionRun = order.ProductionRun;
                            // A missing production batch number defaults to batch 1.
                            orderDocumentLineInfo.ProductionBatch = currentProductionBatch ?? 1;
                            documentInfo.DocumentLines.Add(orderDocumentLineInfo);
                            // Only finished and by-product lines are recorded as produced in the
                            // transaction. Disassembly output lines are not added to this list.
                            alreadyProducedWithinTransaction.Add(nonXmlDetailInfo);
                        }
                        else
                        {
                            // Disassembly: the lined-up location for each order line is read once
                            // per input item. If a line has several locations, only the first row
                            // returned is kept.
                            string linedUpLocationsQuery = SboCommands.GetLinedUpLocations(order.ProductionLineCode, order.DocEntry);
                            TordeniaDictionary<int, string> linedUpLocations = new TordeniaDictionary<int, string>();
                            using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, linedUpLocationsQuery, this.Connection))
                            {
                                while (!rs.EoF)
                                {
                                    if (!linedUpLocations.ContainsKey(rs.GetTypedValue<int>("ProductionOrderLineNum")))
                                    {
                                        linedUpLocations.Add(rs.GetTypedValue<int>("ProductionOrderLineNum"), rs.GetTypedValue<string>("LinedUpLocationCode"));
                                    }
                                    rs.MoveNext();
                                }
                            }

                            foreach (TordeniaProductionOrderLine ownYieldLine in order.Lines)
                            {
                                // Every non-backflushed component line becomes a receipt line, so
                                // one input item yields as many output lines as there are such
                                // component lines.
                                if (ownYieldLine.IssueType != SboIssueMethod.Backflush)
                                {
                                    DocumentLineInfo orderDocumentLineInfoOwnYield = new DocumentLineInfo();
                                    orderDocumentLineInfoOwnYield.BaseType = SboLinkDocumentType.OrderLine;
                                    orderDocumentLineInfoOwnYield.BaseEntry = order.DocEntry;
                                    orderDocumentLineInfoOwnYield.BaseLine = ownYieldLine.LineNum;
                                    orderDocumentLineInfoOwnYield.QualityStatusCode =
                                        generalItemProvider.GetQualityStatusCodeProduction(ownYieldLine.ItemCode, ref itemInfoOwnYield);
                                    string itemCode = ownYieldLine.ItemCode;
                                    if (itemInfoOwnYield.HasBatchnumber)
                                    {
                                        // Batch and date resolution follows the same rules as for
                                        // the finished product. The values are not copied to any
                                        // produced-item record here.
                                        orderDocumentLineInfoOwnYield.BatchNumber1 = string.IsNullOrEmpty(batchInfo[itemCode].BatchNumber) ?
                                            GenerateBatchNumberForProduction(productionOrderDocEntry, out bool generate) :
                                            batchInfo[itemCode].BatchNumber;
                                    }

                                    if (itemInfoOwnYield.HasSecondBatchNumber)
                                    {
                                        orderDocumentLineInfoOwnYield.BatchNumber2 = batchInfo[itemCode].BatchNumber2;
                                    }

                                    if (itemInfoOwnYield.HasBestBeforeDate)
                                    {
                                        DateTime? date = batchInfo[itemCode].BestBeforeDate;
                                        DateTime? bbd = date ?? this.GenerateBestBeforeDateForProduction(productionOrderDocEntry, out bool generate);
                                        if (bbd.HasValue)
                                        {
                                            orderDocumentLineInfoOwnYield.BestBeforeDate = bbd;
                                        }
                                    }

                                    if (itemInfoOwnYield.HasBatchnumber || itemInfoOwnYield.HasBestBeforeDate || itemInfoOwnYield.HasSecondBatchNumber)
                                    {
                                        // In this branch the key is only looked up and created
                                        // when packaging types are supplied. It serves only to
                                        // attach packaging and batch attributes to a newly created
                                        // record and is not set on the line.
                                        if (listOfPackagingTypes != null)
                                        {
                                            int? itemTransactionalInfoKey = transactionalInfoProvider.GetItemTransactionalInfoKey(
                                                        itemItemCode: ownYieldLine.ItemCode,
                                                        itemBatchNumber1: orderDocumentLineInfoOwnYield.BatchNumber1,
                                                        itemBatchNumber2: orderDocumentLineInfoOwnYield.BatchNumber2,
                                                        itemBestBeforeDate: orderDocumentLineInfoOwnYield.BestBeforeDate);

                                            if (!itemTransactionalInfoKey.HasValue)
                                            {
                                                itemTransactionalInfoKey =
                                                    transactionalInfoProvider.GetCreateItemTransactionalInfoKey(
                                                        itemItemCode: ownYieldLine.ItemCode,
                                                        itemBatchNumber1: orderDocumentLineInfoOwnYield.BatchNumber1,
                                                        itemBatchNumber2: orderDocumentLineInfoOwnYield.BatchNumber2,
                                                        itemBestBeforeDate: orderDocumentLineInfoOwnYield.BestBeforeDate);

                                                if (itemTransactionalInfoKey.HasValue && listOfPackagingTypes != null)
                                                {
                                                    foreach (ItemTransactionalPackagingTypeInfo packagingInfo in listOfPackagingTypes)
                                                    {
                                                        using (TordeniaItemTransactionalPackagingType boPackaging =
                                                            transactionalPackagingTypeProvider.GetNewBO())
                                                        {
                                                            boPackaging.ItemTransactionalInfoKey =
                                                                itemTransactionalInfoKey.Value;
                                                            boPackaging.PackagingTypeCode = packagingInfo.PackagingTypeCode;
                                                            boPackaging.Quantity = packagingInfo.Quantity;
                                                            transactionalPackagingTypeProvider.AddBO(boPackaging);
                                                        }
                                                    }
                                                }
                                                if (itemTransactionalInfoKey.HasValue && listOfTransactionalBatchAttributeInfos != null
                                                    && listOfTransactionalBatchAttributeInfos.Count > 0)
                                                {
                                                    transactionalBatchAttributeProvider.AddUpdateBatchAttributes(listOfTransactionalBatchAttributeInfos, itemTransactionalInfoKey.Value);
                                                }
                                            }
                                        }
                                    }
                                    orderDocumentLineInfoOwnYield.LogisticUnitIdentKey = lulID;
                                    // The component quantity scales with the ratio of planned
                                    // quantities. For example, 10 produced with a line planned at
                                    // 4 and an order planned at 20 gives 10 × 4 / 20 = 2.
                                    orderDocumentLineInfoOwnYield.Quantity =
                                        detailItemInformation.Quantity * (ownYieldLine.PlannedQuantity / order.PlannedQuantity);
                                    orderDocumentLineInfoOwnYield.QuantityPerUom = 1;
                                    if (itemInfoOwnYield.IsCatchWeightItem)
                                    {
                                        // For catch weight components the second-unit quantity is
                                        // derived from the piece count, not taken from the input.
                                        orderDocumentLineInfoOwnYield.QuantityUom2 = TordeniaItemAllConnectionsProvider.CalculateWeightFromPieces(orderDocumentLineInfoOwnYield.Quantity, itemInfoOwnYield);
                                        orderDocumentLineInfoOwnYield.Uom2 = itemInfoOwnYield.Uom2;
                                    }

                                    // A component that must be lined up goes to its lined-up
                                    // location without a logistic unit. Its lulID is then neither
                                    // used on the line nor collected for the return value.
                                    if (ownYieldLine.HasToBeLinedUp && linedUpLocations.ContainsKey(ownYieldLine.LineNum))
                                    {
                                        orderDocumentLineInfoOwnYield.StorageLocationCode = linedUpLocations[ownYieldLine.LineNum];
                                        orderDocumentLineInfoOwnYield.LogisticUnitIdentKey = null;
                                    }
                                    else
                                    {
                                        // Only components received at the output location
                                        // contribute their logistic unit to the returned list.
                                        if (lulID != null && !lulIDs.Contains(lulID.Value))
                                        {
                                            lulIDs.Add(lulID.Value);
                                        }

                                        orderDocumentLineInfoOwnYield.StorageLocationCode = outputLocationCode;
                                    }

                                    orderDocumentLineInfoOwnYield.WarehouseCode = inStockWarehouse.SboWarehouseCode;
                                    orderDocumentLineInfoOwnYield.ItemCode = ownYieldLine.ItemCode;
                                    orderDocumentLineInfoOwnYield.ItemDescription = itemInfoOwnYield.Description;

                                    orderDocumentLineInfoOwnYield.ProductionRun = order.ProductionRun;
                                    orderDocumentLineInfoOwnYield.ProductionBatch = currentProductionBatch ?? 1;

                                    documentInfo.DocumentLines.Add(orderDocumentLineInfoOwnYield);
                                }
                            }
                        }
                    }

                    // Converts the collected lines into the receipt XML object. It also returns
                    // the serial numbers per receipt line, which are needed after posting to link
                    // them to the new document.
                    TordeniaXmlProductionReceipt receipt =
                        ConvertDocumentInfoToTordeniaXmlProductionReceipt(documentInfo, listOfExistingProducts, out TordeniaDictionary<int, TordeniaDictionary<string, SerialNumberDetails>> listOfSerialNumbersByLine);

                    foreach (TordeniaBOMBODocumentLinesRow line in receipt.BO.Document_Lines)
                    {
                        // TransactionType "C" is set on every line only when the finished product
                        // of a non-disassembly order is produced. By-product and disassembly
                        // receipts leave it untouched.
                        if (lineNumByProduct == null && order.Type != SboProductionOrderType.Disassembly)
                        {
                            line.TransactionType = "C";
                        }
                        // Lines based on the production order have their item code and description
                        // cleared before posting.
                        if (line.BaseType == (int)SboDocumentObject.ProductionOrder)
                        {
                            line.ItemCode = null;
                            line.ItemDescription = null;
                        }
                    }

                    // Posts the receipt. Its DocEntry is needed for the serial number links and is
                    // what the caller receives through createdReceipts.
                    DocumentRef docRef = this.AddProductionReceipt(receipt);
                    docEntries.Add(docRef.DocEntry);

                    if (listOfSerialNumbersByLine != null && listOfSerialNumbersByLine.Count > 0)
                    {
                        Collection<string> serialKeyCollection = new Collection<string>();
                        // Links each serial key to the posted receipt under the goods receipt
                        // document type and its line. Distinct keys are also collected for a
                        // single SerialNumbersAdded call.
                        foreach (int baseLine in listOfSerialNumbersByLine.Keys)
                        {
                            foreach (string serialKey in listOfSerialNumbersByLine[baseLine].Keys)
                            {
                                using (TordeniaSerialNumberLinkToDocument boSerialNumberLinkToDocument =
                                    serialNumberDocumentProvider.GetNewBO())
                                {
                                    boSerialNumberLinkToDocument.BaseEntry = docRef.DocEntry;
                                    boSerialNumberLinkToDocument.BaseLine = baseLine;
                                    boSerialNumberLinkToDocument.BaseType =
                                        ((int)SboDocumentObject.InventoryGoodsReceipt).ToString();
                                    boSerialNumberLinkToDocument.SerialKey =
                                        listOfSerialNumbersByLine[baseLine][serialKey].TordeniaInternalKey;
                                    serialNumberDocumentProvider.AddBO(boSerialNumberLinkToDocument);
                                    // The same key may appear under several lines. It gets a link
                                    // per line but is reported only once.
                                    if (!serialKeyCollection.Contains(serialKey))
                                    {
                                        serialKeyCollection.Add(serialKey);
                                    }
                                }
                            }
                        }
                        DocumentRef incomeDoc = new DocumentRef((
    (int)SboDocumentObject.InventoryGoodsReceipt).ToString(), docRef.DocEntry);
                        // Runs once for all distinct keys, with the receipt as the incoming
                        // document.
                        serialNumberProvider.SerialNumbersAdded(serialKeyCollection, incomeDoc);
                    }

                    // A logistic carrier is only attached when a carrier code is given and at
                    // least one logistic unit was collected. The attachment is done for each
                    // collected unit.
                    if (!string.IsNullOrEmpty(logisticCarrierCode) && lulIDs.Count > 0)
                    {
                        TordeniaInventoryProvider inventoryProvider = new TordeniaInventoryProvider(Connection);
                        foreach (int currentLulID in lulIDs)
                        {
                            inventoryProvider.AddLogisticCarrierOnExistingSSCCForProduction(
                            outputLocationCode, logisticCarrierCode, order.DocEntry, null, currentLulID, null);
                        }
                    }

                    // For non-disassembly orders, batch data is written back to the order from the
                    // entry for the order's own ItemCode. This holds even when a by-product was
                    // produced.
                    if (order.Type != SboProductionOrderType.Disassembly)
                    {
                        string itemCode = order.ItemCode;
                        bool orderChanged = false;
                        // Each field is written back only when its save flag is set and batchInfo
                        // holds a value. Generated batch numbers and dates are never written back.
                        if (batchInfo[itemCode].SaveBatchNumberOnProductionOrder
                            && !string.IsNullOrEmpty(batchInfo[itemCode].BatchNumber))
                        {
                            order.BatchNumber = batchInfo[itemCode].BatchNumber;
                            orderChanged = true;
                        }

                        if (batchInfo[itemCode].SaveBatchNumber2OnProductionOrder
                            && !string.IsNullOrEmpty(batchInfo[itemCode].BatchNumber2))
                        {
                            order.BatchNumber2 = batchInfo[itemCode].BatchNumber2;
                            orderChanged = true;
                        }

                        if (batchInfo[itemCode].SaveBestBeforeDateOnProductionOrder
                            && batchInfo[itemCode].BestBeforeDate != null)
                        {
                            order.BestBeforeDate = batchInfo[itemCode].BestBeforeDate.Value;
                            orderChanged = true;
                        }

                        // The order is updated only when at least one field changed, which avoids
                        // a needless update.
                        if (orderChanged)
                        {
                            this.UpdateBO(order);
                        }
                    }
                }

                // Reached only when nothing above threw, so the consumption, receipt, links and
                // order update commit together.
                transactionScope.Complete();
            }

            // createdReceipts is assigned on both exits, as an out parameter requires. Here it
            // holds the one posted receipt.
            createdReceipts = docEntries;
            return lulIDs;
        }

        #endregion
    }
}
