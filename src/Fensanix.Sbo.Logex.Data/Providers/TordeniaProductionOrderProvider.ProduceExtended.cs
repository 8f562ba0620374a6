/*
 * Builds and posts one production receipt for a production order, together with the stock records
 * around it, inside a single transaction scope. For a normal order, each item to produce becomes
 * one receipt line, either for the order's own item or for the by-product line picked by
 * lineNumByProduct. For a Special order, each item becomes one line per non-manual component line,
 * with the quantity scaled by planned quantities. Batch numbers, second batch numbers and
 * best-before dates come from batchInfo or are generated. The posted receipt then drives
 * serial-number links, logistic carriers on the LUIDs used, and the batch values written back to
 * the order. The caller's ref lists carry what has been consumed and produced so far in the same
 * transaction.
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
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.XmlSerializing;
using Fensanix.Sbo.Logex.Data.DataObjects;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    public partial class TordeniaProductionOrderProvider : SboProductionOrderProvider<TordeniaProductionOrder,
        TordeniaProductionOrderLine>
    {
        #region Public methods

        #region Production Methods
        /// <summary>
        /// Produces the given items for the production order, generating batch numbers where needed.
        /// </summary>
        /// <param name="productionOrderDocEntry">Key (doc entry) of the production order.</param>
        /// <param name="listOfItemsToProduce">To be produced inventory items.</param>
        /// <param name="outputLocationCode">Target location code.</param>
        /// <param name="warehouseCode">Target warehouse code.</param>
        /// <param name="logisticCarrierCode">The logistic carrier code.</param>
        /// <param name="luid">LUID to put on which the produced item will be stored.</param>
        /// <param name="setLUID">If the LUID parameter is not set, should the LUID of the production order be used to put the production receipt on?</param>
        /// <param name="consumeLinedUpLocations">If we need to consume the lined up items.</param>
        /// <param name="listOfPackagingTypes">The list of packaging types to attach to the produced item.</param>
        /// <param name="currentProductionBatch">The current production batch.</param>
        /// <param name="batchInfo">The batch information.</param>
        /// <param name="listOfTransactionalBatchAttributeInfos">The list of transactional batch attribute infos.</param>
        /// <param name="lineNumByProduct">The line of the BOM table which has been selected by the user.</param>
        /// <param name="alreadyConsumedWithinTransaction">The list of already consumed articles in the SP if we are at Serial/Batch</param>
        /// <param name="alreadyProducedWithinTransaction">The list of already produced articles in the SP if we are at Serial/Batch</param>
        /// <param name="createdReceipts">The list of created artile receipt doc entries</param>
        /// <returns>The ID's of the created LUIDs.</returns>
        public List<int> ProduceExtended(int productionOrderDocEntry, List<InventoryItemInfo> listOfItemsToProduce,
            string outputLocationCode, string warehouseCode, string logisticCarrierCode,
            int? luid, bool setLUID, bool? consumeLinedUpLocations,
            Collection<ItemTransactionalPackagingTypeInfo> listOfPackagingTypes, int? currentProductionBatch, TordeniaDictionary<string, GeneratedBatchAndBestBeforeDateInfo> batchInfo, Collection<ItemTransactionalBatchAttributeInfo> listOfTransactionalBatchAttributeInfos,
            int? lineNumByProduct, ref List<InventoryItemInfo> alreadyConsumedWithinTransaction,
            ref List<InventoryItemInfo> alreadyProducedWithinTransaction, out List<int> createdReceipts)
        {
            // Collects each distinct LUID the produced stock is put on. It is the method's return
            // value and also feeds the logistic-carrier step after the receipt is posted.
            List<int> createdLuIds = new List<int>();
            // The out list is assigned before anything else, so it is set even when the order is
            // not found. After a successful run it holds the doc entry of the one receipt this
            // call adds.
            createdReceipts = new List<int>();
            // Every read and write below runs inside this scope. Complete is only reached at the
            // very end, so an exception from a serial-number check, the receipt add or any
            // provider leaves the scope uncompleted.
            using (TransactionScope transactionScope = TordeniaDbConnection.GetNewTransactionScope())
            {
                // The order loaded here is used for every line and for the final batch write-back.
                // It is disposed only after UpdateBO has run.
                using (TordeniaProductionOrder tordeniaProductionOrder = GetBO(productionOrderDocEntry))
                {
                    // When no order exists for the doc entry, nothing is produced. The scope is
                    // still completed, and the method returns an empty LUID list and an empty
                    // receipt list.
                    if (tordeniaProductionOrder != null)
                    {
                        #region Init methods
                        // These providers are created once per call and shared by all lines. All
                        // of them use the same Connection, so their work falls inside the
                        // surrounding transaction scope.
                        TordeniaItemTransactionalInfoProviderBase itemTransactionalInfoProviderBase = new TordeniaItemTransactionalInfoProviderBase(Connection);
                        TordeniaItemTransactionalPackagingTypeProvider itemTransactionalPackagingTypeProvider = new TordeniaItemTransactionalPackagingTypeProvider(Connection);
                        TordeniaItemAllConnectionsProvider itemAllConnectionsProvider = new TordeniaItemAllConnectionsProvider(Connection);
                        TordeniaItemTransactionalBatchAttributeProvider itemTransactionalBatchAttributeProvider = new TordeniaItemTransactionalBatchAttributeProvider(Connection);
                        TordeniaSerialNumberProvider serialNumberProvider = new TordeniaSerialNumberProvider(Connection);
                        TordeniaSerialNumberLinkToDocumentProvider serialNumberLinkToDocumentProvider =
                            new TordeniaSerialNumberLinkToDocumentProvider(Connection);
                        #endregion
                        #region Local variablles
                        // Maps item code to item info for main-product and by-product lines only,
                        // keeping the first info seen per code. It is handed to
                        // ConvertDocumentInfoToTordeniaXmlProductionReceipt. Component lines of
                        // Special orders never add to it.
                        TordeniaDictionary<string, TordeniaItemInfo> itemDic = new TordeniaDictionary<string, TordeniaItemInfo>();
                        DocumentInfo documentInfo = new DocumentInfo();
                        // The receipt header carries the order's production run. The run quantity
                        // starts at zero and is summed per item further down, but only when the
                        // main product is produced.
                        documentInfo.ProductionRun = tordeniaProductionOrder.ProductionRun;
                        documentInfo.ProductionRunQuantity = 0;
                        // Filled by the XML conversion with serial numbers per receipt line index.
                        // After posting, it decides which serial-number link records are written.
                        TordeniaDictionary<int, TordeniaDictionary<string, SerialNumberDetails>> someDictionary;
                        TordeniaXmlProductionReceipt tordeniaXmlProductionReceipt;
                        #endregion

                        #region Consume lined-up locations (if needed)
                        // A null consumeLinedUpLocations counts as true here, and it is passed on
                        // unchanged to ConsumeLinedUpLocations.
                        if (!consumeLinedUpLocations.HasValue || consumeLinedUpLocations.Value)
                        {
                            if (tordeniaProductionOrder.Type != SboProductionOrderType.Special)
                            {
                                // The total quantity to produce is what gets consumed from
                                // lined-up locations, e.g. items of 10 and 5 consume for 15.
                                // Consumption only runs for non-Special orders when no by-product
                                // line is selected, so producing a by-product never consumes
                                // lined-up stock.
                                double sumOfItemStandardQty = 0;
                                foreach (InventoryItemInfo item in listOfItemsToProduce)
                                    sumOfItemStandardQty += item.Quantity;

                                if (!lineNumByProduct.HasValue)
                                    ConsumeLinedUpLocations(productionOrderDocEntry, sumOfItemStandardQty, consumeLinedUpLocations, ref alreadyConsumedWithinTransaction, ref alreadyProducedWithinTransaction);
                            }
                        }
                        #endregion

                        #region Lines
                        // Each item is handled on its own. For a normal order it yields exactly
                        // one receipt line. For a Special order it yields one line per non-manual
                        // component line.
                        foreach (InventoryItemInfo produceItem in listOfItemsToProduce)
                        {
                            #region Local variables
                            TordeniaItemInfo item;
                            #endregion
                            #region ProductionRunQuantity
                            // By-product receipts do not add to the production run quantity.
                            // Main-product items do, e.g. two items of 4 and 6 give a run quantity
                            // of 10.
                            if (!lineNumByProduct.HasValue)
                                documentInfo.ProductionRunQuantity += produceItem.Quantity;
                            #endregion
                            #region Create for production lines already processed
                            // The deep copy keeps the caller's item unchanged. The copy is given
                            // the resolved item, batch, LUID and SSCC values and is then appended
                            // to alreadyProducedWithinTransaction.
                            InventoryItemInfo currentInventoryItemInfo = RuntimeHelper.DeepCopy(produceItem);
                            #endregion
                            #region Calculate LUID
                            // LUID rule: with setLUID, a supplied LUID that no longer exists is
                            // dropped, and a missing one is replaced by a newly generated logistic
                            // unit. Because this runs per item, luid null with two items yields
                            // two new LUIDs. Without setLUID, any supplied luid is ignored and the
                            // stock goes on no LUID.
                            int? myLuid = luid;
                            TordeniaLogisticUnitIDProvider luIdProvider = new TordeniaLogisticUnitIDProvider(Connection);
                            if (setLUID)
                            {
                                if (myLuid.HasValue)
                                {
                                    using (var luId = luIdProvider.GetBO(myLuid.Value))
                                    {
                                        if (luId == null)
                                            myLuid = null;
                                    }
                                }

                                if (!myLuid.HasValue)
                                    myLuid = luIdProvider.GenerateNewLogisticUnit();
                            }
                            else
                                myLuid = null;
                            #endregion

                            TordeniaOseProvider oseProvider = new TordeniaOseProvider(Connection);
                            // The warehouse is resolved from warehouseCode. When that is empty,
                            // outputLocationCode is used as the lookup key instead.
                            TordeniaOseWarehouseInfo warehouseInfo = !String.IsNullOrEmpty(warehouseCode) ? oseProvider.GetTordeniaWarehouseInfo(warehouseCode) : oseProvider.GetTordeniaWarehouseInfo(outputLocationCode);

                            // Normal and by-product production build one line for the produced
                            // item. Special orders build lines from the order's component lines
                            // instead.
                            if (tordeniaProductionOrder.Type != SboProductionOrderType.Special)
                            {
                                #region LUID list
                                // The Contains check keeps the list distinct when several items
                                // share the same supplied LUID.
                                if (myLuid.HasValue && !createdLuIds.Contains(myLuid.Value))
                                    createdLuIds.Add(myLuid.Value);
                                #endregion

                                #region Create document line

                                // BaseLine is the selected by-product line, or null when the
                                // order's main item is produced.
                                DocumentLineInfo documentLine = new DocumentLineInfo
                                {
                                    BaseType = SboLinkDocumentType.ProductionOrder,
                                    BaseEntry = tordeniaProductionOrder.DocEntry,
                                    BaseLine = lineNumByProduct               };
                                // The item code defaults to the order's item. When a by-product
                                // line is selected, the first order line with that LineNum
                                // supplies the code. If no line matches, the order's item is kept.
                                string itemCode = tordeniaProductionOrder.ItemCode;
                                if (lineNumByProduct.HasValue)
                                {
                                    foreach (TordeniaProductionOrderLine pol in tordeniaProductionOrder.Lines)
                                    {
                                        if (pol.LineNum == lineNumByProduct.Value)
                                        {
                                            itemCode = pol.ItemCode;
                                            break;
                                        }
                                    }
                                }
                                // Besides the quality status, this call returns the item's master
                                // info through the out parameter. Every batch, serial and
                                // catch-weight decision below depends on that info.
                                documentLine.QualityStatusCode = itemAllConnectionsProvider.GetQualityStatusCodeProduction(itemCode, out item);

                                // Set it in the generated InventoryItemInfo objects
                                currentInventoryItemInfo.QualityStatusCode = documentLine.QualityStatusCode;
                                currentInventoryItemInfo.ItemInfo = item;
                                // Only the first info per item code is stored, so several items of
                                // the same code share one entry.
                                if (!itemDic.ContainsKey(itemCode))
                                {
                                    itemDic.Add(itemCode, item);
                                }

                                #region Batch number 1
                                // batchInfo is read with the resolved item code, so for a
                                // by-product line it is the by-product's entry that supplies batch
                                // values.
                                if (item.HasBatchnumber)
                                {
                                    // An empty batch number in batchInfo makes each such line
                                    // generate its own number. The generated value is not written
                                    // back to batchInfo, so it is neither reused by later lines
                                    // nor saved on the order. The reportSbo flag is discarded.
                                    if (string.IsNullOrEmpty(batchInfo[itemCode].BatchNumber))
                                    {
                                        bool reportSbo;
                                        documentLine.BatchNumber1 = GenerateBatchNumberForProduction(productionOrderDocEntry, out reportSbo);
                                    }
                                    else
                                    {
                                        documentLine.BatchNumber1 = batchInfo[itemCode].BatchNumber;
                                    }

                                    // Set it in the generated InventoryItemInfo objects
                                    currentInventoryItemInfo.BatchNumber = documentLine.BatchNumber1;
                                }
                                #endregion
                                #region Batch number 2
                                if (item.HasSecondBatchNumber)
                                {
                                    // The second batch number is copied from batchInfo as is, with
                                    // no generation when it is empty.
                                    documentLine.BatchNumber2 = batchInfo[itemCode].BatchNumber2;

                                    // Set it in the generated InventoryItemInfo objects
                                    currentInventoryItemInfo.SecondBatchNumber = documentLine.BatchNumber2;
                                }
                                #endregion
                                #region Best before date
                                if (item.HasBestBeforeDate)
                                {
                                    // A best-before date in batchInfo wins. Otherwise one is
                                    // generated. If generation also yields none, the line and the
                                    // copy carry no date.
                                    DateTime? BestBeforeDate = batchInfo[itemCode].BestBeforeDate.HasValue ? batchInfo[itemCode].BestBeforeDate : null;
                                    if (!BestBeforeDate.HasValue)
                                    {
                                        bool reportSbo;
                                        BestBeforeDate = GenerateBestBeforeDateForProduction(productionOrderDocEntry, out reportSbo);
                                    }

                                    if (BestBeforeDate.HasValue)
                                    {
                                        documentLine.BestBeforeDate = BestBeforeDate;

                                        // Set it in the generated InventoryItemInfo objects
                                        currentInventoryItemInfo.BestBeforeDate = BestBeforeDate;
                                    }
                                }
                                #endregion

                                // A transactional info key exists only for items with batch,
                                // second batch or best-before tracking. It is reused in the
                                // serial-number calls below.
                                int? itemTransactionalInfoKey = null;
                                if (item.HasBatchnumber || item.HasBestBeforeDate || item.HasSecondBatchNumber)
                                {
                                    // An existing key for this exact item, batches and date
                                    // combination is reused as is. Packaging types and batch
                                    // attributes are attached only on the branch where the lookup
                                    // found nothing and a key had to be obtained through
                                    // GetCreateItemTransactionalInfoKey.
                                    itemTransactionalInfoKey = itemTransactionalInfoProviderBase.GetItemTransactionalInfoKey(itemCode, documentLine.BatchNumber1, documentLine.BatchNumber2, documentLine.BestBeforeDate);
                                    if (!itemTransactionalInfoKey.HasValue)
                                    {
                                        itemTransactionalInfoKey = itemTransactionalInfoProviderBase.GetCreateItemTransactionalInfoKey(itemCode, documentLine.BatchNumber1, documentLine.BatchNumber2, documentLine.BestBeforeDate);
                                        if (itemTransactionalInfoKey.HasValue && listOfPackagingTypes != null)
                                        {
                                            // One packaging-type record is added per entry in the
                                            // list, all tied to the same transactional info key.
                                            foreach (ItemTransactionalPackagingTypeInfo itemTransactionalPackagingTypeInfo in listOfPackagingTypes)
                                            {
                                                using (TordeniaItemTransactionalPackagingType packagingType = itemTransactionalPackagingTypeProvider.GetNewBO())
                                                {
                                                    packagingType.ItemTransactionalInfoKey = itemTransactionalInfoKey.Value;
                                                    packagingType.PackagingTypeCode = itemTransactionalPackagingTypeInfo.PackagingTypeCode;
                                                    packagingType.Quantity = itemTransactionalPackagingTypeInfo.Quantity;
                                                    itemTransactionalPackagingTypeProvider.AddBO(packagingType);
                                                }
                                            }
                                        }

                                        if (itemTransactionalInfoKey.HasValue && listOfTransactionalBatchAttributeInfos != null && listOfTransactionalBatchAttributeInfos.Count > 0)
                                        {
                                            // Batch attributes are only written when at least one
                                            // is supplied. An empty collection is skipped.
                                            itemTransactionalBatchAttributeProvider.AddUpdateBatchAttributes(listOfTransactionalBatchAttributeInfos, itemTransactionalInfoKey.Value);
                                        }
                                    }
                                }
                                #region LUID, SSCC
                                // The line and the copy carry the resolved LUID, which is null
                                // when setLUID was false.
                                documentLine.LogisticUnitIdentKey = myLuid;
                                currentInventoryItemInfo.LogisticUnitIdentKey = myLuid;

                                // With a LUID, prepared components for the order are added to it
                                // where needed. Its SSCC is then read and copied onto the line and
                                // the copy.
                                if (myLuid != null)
                                {
                                    // If there are already prepared components, we have to add it again...
                                    TordeniaProductionOrderPreparedComponentProvider provider = new TordeniaProductionOrderPreparedComponentProvider(Connection);
                                    provider.AddComponentIfNeeded(myLuid.Value, productionOrderDocEntry);

                                    // SSCC
                                    documentLine.SSCC = luIdProvider.GetSSCCByLUID(myLuid.Value);

                                    // Set it in the generated InventoryItemInfo objects
                                    currentInventoryItemInfo.SSCC = documentLine.SSCC;
                                }
                                #endregion
                                // The quantity comes from the caller's item, and QuantityPerUom is
                                // fixed at 1 just below.
                                documentLine.Quantity = produceItem.Quantity;
                                #region Calculate dataetys with catch weight items
                                // For catch-weight items, the second-unit quantity is passed
                                // through from the caller, while the unit comes from the item
                                // master.
                                if (item.IsCatchWeightItem)
                                {
                                    documentLine.QuantityUom2 = produceItem.QuantityUom2;
                                    documentLine.Uom2 = item.Uom2;

                                    // Set it in the generated InventoryItemInfo objects
                                    currentInventoryItemInfo.QuantityUom2 = documentLine.QuantityUom2;
                                    currentInventoryItemInfo.Uom2 = documentLine.Uom2;
                                }
                                #endregion
                                documentLine.QuantityPerUom = 1;
                                documentLine.StorageLocationCode = outputLocationCode;
                                currentInventoryItemInfo.LocationCode = outputLocationCode;
                                // The receipt line gets the SBO warehouse code, while the
                                // serial-number checks below use the Tordenia warehouse code from
                                // the same lookup.
                                documentLine.WarehouseCode = warehouseInfo.SboWarehouseCode;
                                // Supplied serial numbers are validated first, and any non-null
                                // error collection aborts the whole call. The quantity may not be
                                // below the serial count: quantity 2 with 3 serials throws,
                                // quantity 3 with 2 serials passes.
                                if (produceItem.ListOfSerialNumbers != null)
                                {
                                    Collection<FensanixError> errors = serialNumberProvider.IsSerialNumberAllowed(((int)SboLinkDocumentType.ProductionOrder).ToString(), null, null, produceItem.ListOfSerialNumbers, itemTransactionalInfoKey, true, warehouseInfo.TordeniaWarehouseCode, null, null, outputLocationCode, tordeniaProductionOrder.DocEntry, ((int)SboLinkDocumentType.ProductionOrder).ToString(), tordeniaProductionOrder.ItemCode, myLuid, null, null);
                                    if (errors != null)
                                        throw new FensanixException(FensanixErrors.SerialNumberAlreadyInStock(s_log, null, errors));

                                    if (produceItem.Quantity < produceItem.ListOfSerialNumbers.Count)
                                        throw new FensanixException(FensanixErrors.SerialNumberQuantityDoesNotMatch(s_log, tordeniaProductionOrder.ItemCode, produceItem.Quantity, produceItem.ListOfSerialNumbers.Count, errors));

                                    // Serial keys are looked up or created for the order's item
                                    // code. The LUID is passed only when the item tracks serial
                                    // numbers by location.
                                    TordeniaDictionary<string, SerialNumberDetails> myDic = serialNumberProvider.GetCreateSerialNumberKeyList(
                                        tordeniaProductionOrder.ItemCode,
                                        produceItem.ListOfSerialNumbers, itemTransactionalInfoKey, true, true,
                                        (item.TrackLocationSerialNumber ? myLuid : null), warehouseInfo.TordeniaWarehouseCode, null);
                                    
                                    documentLine.ListOfSerialNumbers = myDic;
                                }
                                else if (item.HasSerialNumber || item.HasSAPSerialNumber)
                                {
                                    #region Create serial numbers for the production order
                                    if (tordeniaProductionOrder.SerialNumberManagementMethod == TordeniaSerialNumberManagementMethod.Pool)
                                    {
                                        // Serials are reserved from the order's pool for the
                                        // quantity cast to int. Getting fewer back than the
                                        // produced quantity throws.
                                        TordeniaDictionary<string, SerialNumberDetails> myDic = serialNumberProvider.ReserveSerialNumbersForDocument((int) produceItem.Quantity, tordeniaProductionOrder.SerialNumberPoolCode, tordeniaProductionOrder.ItemCode, ((int)SboLinkDocumentType.ProductionOrder).ToString(), tordeniaProductionOrder.DocEntry);
                                        if (myDic.Count < produceItem.Quantity)
                                            throw new FensanixException(FensanixErrors.NotEnoughSerialNumbersInThePool(s_log, tordeniaProductionOrder.ItemCode, tordeniaProductionOrder.SerialNumberPoolCode, (int)produceItem.Quantity));

                                        documentLine.ListOfSerialNumbers = myDic;

                                        // Mark them as used and create the serial numbers in stock...
                                        serialNumberProvider.TakeOnStockAndUnlinkSerialNumbers(((int)SboLinkDocumentType.ProductionOrder).ToString(), tordeniaProductionOrder.DocEntry, itemTransactionalInfoKey, item.TrackLocationSerialNumber ? myLuid : null, (int) produceItem.Quantity);
                                    }
                                    #endregion
                                }
                                #region ItemCode, ItemDescription
                                // The resolved code goes on the line and the copy. It is cleared
                                // again on the XML rows that are based on the production order.
                                documentLine.ItemCode = itemCode;
                                documentLine.ItemDescription = item.Description;

                                // Set it in the generated InventoryItemInfo objects
                                currentInventoryItemInfo.ItemCode = itemCode;
                                currentInventoryItemInfo.ItemDescription = item.Description;
                                #endregion
                                #region ProductionRun, ProductionBatch
                                documentLine.ProductionRun = tordeniaProductionOrder.ProductionRun;
                                // Without a current production batch, the line is booked as
                                // production batch 1.
                                documentLine.ProductionBatch = (currentProductionBatch.HasValue ? currentProductionBatch.Value : 1);
                                #endregion
                                documentInfo.DocumentLines.Add(documentLine);

                                // Only main-product and by-product lines reach the caller's
                                // produced list. Special-order component lines are not added.
                                alreadyProducedWithinTransaction.Add(currentInventoryItemInfo);
                                #endregion
                            }
                            else
                            {
                                #region Create for each BOM issue typed lines with RM items
                                #region Build LUID dictionary for already lined up locations
                                // Lined-up locations of the order's production line are read once
                                // per item. Only the first location returned per order line number
                                // is kept.
                                string sql = SboCommands.GetLinedUpLocations(tordeniaProductionOrder.ProductionLineCode, tordeniaProductionOrder.DocEntry);

                                TordeniaDictionary<int, string> lineLuidDic = new TordeniaDictionary<int, string>();
                                using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, sql, Connection))
                                {
                                    while (rs.EoF == false)
                                    {
                                        if (!lineLuidDic.ContainsKey(rs.GetTypedValue<int>("ProductionOrderLineNum")))
                                            lineLuidDic.Add(rs.GetTypedValue<int>("ProductionOrderLineNum"), rs.GetTypedValue<string>("LinedUpLocationCode"));
                                        rs.MoveNext();
                                    }
                                }
                                #endregion

                                #region Children lines
                                // For Special orders, every component line whose issue method is
                                // not Manual becomes a receipt line.
                                foreach (TordeniaProductionOrderLine productionOrderLine in tordeniaProductionOrder.Lines)
                                {
                                    if (productionOrderLine.IssueType != SboIssueMethod.Manual)
                                    {
                                        #region Create document line

                                        DocumentLineInfo documentLine = new DocumentLineInfo();
                                        documentLine.BaseType = SboLinkDocumentType.ProductionOrder;
                                        documentLine.BaseEntry = tordeniaProductionOrder.DocEntry;
                                        documentLine.BaseLine = productionOrderLine.LineNum;
                                        TordeniaItemInfo tordeniaItem;
                                        // The item info returned here drives batch, date and
                                        // catch-weight handling for this component line. It is not
                                        // added to itemDic.
                                        documentLine.QualityStatusCode = itemAllConnectionsProvider.GetQualityStatusCodeProduction(productionOrderLine.ItemCode, out tordeniaItem);
                                        string itemCode = productionOrderLine.ItemCode;
                                        #region Batch number 1
                                        if (tordeniaItem.HasBatchnumber)
                                        {
                                            if (string.IsNullOrEmpty(batchInfo[itemCode].BatchNumber))
                                            {
                                                bool reportSbo;
                                                documentLine.BatchNumber1 = GenerateBatchNumberForProduction(productionOrderDocEntry, out reportSbo);
                                            }
                                            else
                                            {
                                                documentLine.BatchNumber1 = batchInfo[itemCode].BatchNumber;
                                            }
                                        }
                                        #endregion
                                        #region Batch number 2
                                        if (tordeniaItem.HasSecondBatchNumber)
                                        {
                                            documentLine.BatchNumber2 = batchInfo[itemCode].BatchNumber2;
                                        }
                                        #endregion
                                        #region Best before date
                                        if (tordeniaItem.HasBestBeforeDate)
                                        {
                                            DateTime? BestBeforeDate = batchInfo[itemCode].BestBeforeDate.HasValue ? batchInfo[itemCode].BestBeforeDate : null;
                                            if (!BestBeforeDate.HasValue)
                                            {
                                                bool reportSbo;
                                                BestBeforeDate = GenerateBestBeforeDateForProduction(productionOrderDocEntry, out reportSbo);
                                            }

                                            if (BestBeforeDate.HasValue)
                                            {
                                                documentLine.BestBeforeDate = BestBeforeDate;
                                            }
                                        }
                                        #endregion

                                        if (tordeniaItem.HasBatchnumber || tordeniaItem.HasBestBeforeDate || tordeniaItem.HasSecondBatchNumber)
                                        {
                                            // On this path a transactional info key is only looked
                                            // up or created when packaging types are supplied.
                                            // Without them, no key, packaging record or batch
                                            // attribute is handled for the line, and the key is
                                            // not used outside this block.
                                            if (listOfPackagingTypes != null)
                                            {
                                                int? itemTransactionalInfoKey = itemTransactionalInfoProviderBase.GetItemTransactionalInfoKey(productionOrderLine.ItemCode, documentLine.BatchNumber1, documentLine.BatchNumber2, documentLine.BestBeforeDate);
                                                if (!itemTransactionalInfoKey.HasValue)
                                                {
                                                    itemTransactionalInfoKey = itemTransactionalInfoProviderBase.GetCreateItemTransactionalInfoKey(productionOrderLine.ItemCode, documentLine.BatchNumber1, documentLine.BatchNumber2, documentLine.BestBeforeDate);
                                                    if (itemTransactionalInfoKey.HasValue && listOfPackagingTypes != null)
                                                    {
                                                        foreach (ItemTransactionalPackagingTypeInfo itemTransactionalPackagingTypeInfo in listOfPackagingTypes)
                                                        {
                                                            using (TordeniaItemTransactionalPackagingType packagingType = itemTransactionalPackagingTypeProvider.GetNewBO())
                                                            {
                                                                packagingType.ItemTransactionalInfoKey = itemTransactionalInfoKey.Value;
                                                                packagingType.PackagingTypeCode = itemTransactionalPackagingTypeInfo.PackagingTypeCode;
                                                                packagingType.Quantity = itemTransactionalPackagingTypeInfo.Quantity;
                                                                itemTransactionalPackagingTypeProvider.AddBO(packagingType);
                                                            }
                                                        }
                                                    }

                                                    if (itemTransactionalInfoKey.HasValue && listOfTransactionalBatchAttributeInfos != null && listOfTransactionalBatchAttributeInfos.Count > 0)
                                                    {
                                                        itemTransactionalBatchAttributeProvider.AddUpdateBatchAttributes(listOfTransactionalBatchAttributeInfos, itemTransactionalInfoKey.Value);
                                                    }
                                                }


                                            }
                                        }
                                        documentLine.LogisticUnitIdentKey = myLuid;
                                        // The produced quantity is scaled by the line's share of
                                        // the order's planned quantity, e.g. producing 10 with a
                                        // line planned at 50 on an order planned at 100 gives 5.
                                        documentLine.Quantity = produceItem.Quantity * (productionOrderLine.PlannedQuantity / tordeniaProductionOrder.PlannedQuantity);
                                        documentLine.QuantityPerUom = 1;
                                        #region Calculate dataetys with catch weight items
                                        if (tordeniaItem.IsCatchWeightItem)
                                        {
                                            // The second-unit quantity is derived from the scaled
                                            // piece quantity rather than taken from the caller.
                                            documentLine.QuantityUom2 = TordeniaItemAllConnectionsProvider.CalculateWeightFromPieces(documentLine.Quantity, tordeniaItem);
                                            documentLine.Uom2 = tordeniaItem.Uom2;
                                        }
                                        #endregion
                                        // A line that must be lined up and has a known lined-up
                                        // location is booked there without a LUID, replacing the
                                        // LUID set above. Other lines use the output location, and
                                        // their LUID is recorded for the carrier step.
                                        if (productionOrderLine.HasToBeLinedUp && lineLuidDic.ContainsKey(productionOrderLine.LineNum))
                                        {
                                            // Use the lined up location
                                            documentLine.StorageLocationCode = lineLuidDic[productionOrderLine.LineNum];

                                            // Don't use LUID for lined up
                                            documentLine.LogisticUnitIdentKey = null;
                                        }
                                        else
                                        {
                                            // LUID +1
                                            if (myLuid != null && !createdLuIds.Contains(myLuid.Value))
                                                createdLuIds.Add(myLuid.Value);

                                            documentLine.StorageLocationCode = outputLocationCode;
                                        }

                                        // Component lines take the warehouse, production run and
                                        // batch in the same way as main-product lines.
                                        documentLine.WarehouseCode = warehouseInfo.SboWarehouseCode;
                                        documentLine.ItemCode = productionOrderLine.ItemCode;
                                        documentLine.ItemDescription = tordeniaItem.Description;
                                        documentLine.ProductionRun = tordeniaProductionOrder.ProductionRun;
                                        documentLine.ProductionBatch = (currentProductionBatch.HasValue ? currentProductionBatch.Value : 1);
                                        documentInfo.DocumentLines.Add(documentLine);
                                        #endregion
                                    }
                                }
                                #endregion
                                #endregion
                            }
                        }
                        #endregion

                        // Convert the DocumentInfo to TordeniaXmlProductionReceipt
                        tordeniaXmlProductionReceipt = ConvertDocumentInfoToTordeniaXmlProductionReceipt(documentInfo, itemDic, out someDictionary);

                        #region Extend it if post-process
                        // After conversion, every row of a non-Special main-product receipt gets
                        // transaction type "C". Rows based on the production order have their item
                        // code and description cleared.
                        foreach (TordeniaBOMBODocumentLinesRow row in tordeniaXmlProductionReceipt.BO.Document_Lines)
                        {
                            if (!lineNumByProduct.HasValue && tordeniaProductionOrder.Type != SboProductionOrderType.Special)
                                row.TransactionType = "C";

                            if (row.BaseType == (int)SboLinkDocumentType.ProductionOrder)
                            {
                                row.ItemCode = null;
                                row.ItemDescription = null;
                            }
                        }
                        #endregion

                        // Add the product receipt document to SAP.
                        var addedPr = AddProductionReceipt(tordeniaXmlProductionReceipt);
                        // Each call adds a single receipt, so this list ends up with one doc
                        // entry.
                        createdReceipts.Add(addedPr.DocEntry);

                        // Each serial number per receipt line gets a link record to the posted
                        // receipt and that line index. A number appearing on several lines is
                        // linked each time but reported once in the single SerialNumbersAdded
                        // call.
                        if (someDictionary != null && someDictionary.Count > 0)
                        {
                            Collection<string> listOfSerialNumbers = new Collection<string>();
                            foreach (int i in someDictionary.Keys)
                            {
                                foreach (string serialNumber in someDictionary[i].Keys)
                                {
                                    using (TordeniaSerialNumberLinkToDocument serialNumberLinkToDocument = serialNumberLinkToDocumentProvider.GetNewBO())
                                    {
                                        serialNumberLinkToDocument.BaseEntry = addedPr.DocEntry;
                                        serialNumberLinkToDocument.BaseLine = i;
                                        serialNumberLinkToDocument.BaseType = ((int) SboLinkDocumentType.ProductionReceipt).ToString();
                                        serialNumberLinkToDocument.SerialKey = someDictionary[i][serialNumber].TordeniaInternalKey;
                                        serialNumberLinkToDocumentProvider.AddBO(serialNumberLinkToDocument);

                                        if (!listOfSerialNumbers.Contains(serialNumber))
                                        {
                                            // If we have multiple same serial numbers on the document, we just want to add it to SerialNumber.Added once.
                                            listOfSerialNumbers.Add(serialNumber);
                                        }
                                    }
                                }
                            }

                            // The reference points the added serial numbers at the posted receipt
                            // by its type and doc entry.
                            DocumentRef documentReference = new DocumentRef(((int)SboLinkDocumentType.ProductionReceipt).ToString(), addedPr.DocEntry);
                            serialNumberProvider.SerialNumbersAdded(listOfSerialNumbers, documentReference);

                        }

                        #region Create incoming SSCC for each LUIDs
                        // Logistic carriers are attached only when a carrier code is given and at
                        // least one LUID was recorded. There is one call per LUID, all at the
                        // output location.
                        if (!String.IsNullOrEmpty(logisticCarrierCode) && createdLuIds.Count > 0)
                        {
                            TordeniaInventoryProvider ipr = new TordeniaInventoryProvider(Connection);
                            foreach (int id in createdLuIds)
                            {
                                ipr.AddLogisticCarrierOnExistingSSCCForProduction(outputLocationCode, logisticCarrierCode, tordeniaProductionOrder.DocEntry, null, id, null);
                            }
                        }
                        #endregion

                        #region Save batch numbers
                        // For non-Special orders, batch values are written back from the entry for
                        // the order's own item, even when a by-product was produced. Only values
                        // flagged for saving and not empty are copied. The order is updated only
                        // when at least one was copied, and generated batch numbers are never
                        // saved here.
                        if (tordeniaProductionOrder.Type != SboProductionOrderType.Special)
                        {
                            string itemCode = tordeniaProductionOrder.ItemCode;
                            bool saveBatchOrBestBeforeDate = false;
                            if (batchInfo[itemCode].SaveBatchNumberOnProductionOrder && !string.IsNullOrEmpty(batchInfo[itemCode].BatchNumber))
                            {
                                tordeniaProductionOrder.BatchNumber = batchInfo[itemCode].BatchNumber;
                                saveBatchOrBestBeforeDate = true;
                            }
                            if (batchInfo[itemCode].SaveBatchNumber2OnProductionOrder && !string.IsNullOrEmpty(batchInfo[itemCode].BatchNumber2))
                            {
                                tordeniaProductionOrder.BatchNumber2 = batchInfo[itemCode].BatchNumber2;
                                saveBatchOrBestBeforeDate = true;
                            }
                            if (batchInfo[itemCode].SaveBestBeforeDateOnProductionOrder && batchInfo[itemCode].BestBeforeDate.HasValue)
                            {
                                tordeniaProductionOrder.BestBeforeDate = batchInfo[itemCode].BestBeforeDate.Value;
                                saveBatchOrBestBeforeDate = true;
                            }

                            if (saveBatchOrBestBeforeDate)
                            {
                                UpdateBO(tordeniaProductionOrder, false, false);
                            }
                        }
                        #endregion
                    }
                }

                // The scope is completed only after the receipt, serial links, carriers and
                // write-back have all run without throwing.
                transactionScope.Complete();
            }
            // The list is empty when the order was missing or when no line ended up with a LUID,
            // for example when setLUID is false or all Special-order lines were lined up.
            return createdLuIds;
        }
        #endregion
        #endregion
    }
}
