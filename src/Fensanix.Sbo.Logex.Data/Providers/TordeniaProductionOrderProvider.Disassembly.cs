/*
 * Posts one production receipt for a disassembly production order from a list of logistic units,
 * each carrying received items. Inside one transaction scope it loads the order, reads the
 * lined-up location of each order line, and then walks every logistic unit and item. For each of
 * these it resolves or generates the LUID, matches the item to an order line, and builds a receipt
 * line with batch data, transactional info, storage location and serial numbers. All lines are
 * then converted to one XML receipt and posted. Afterwards it links serial numbers, registers
 * logistic carriers and, if requested, saves batch data back on the order, before completing the
 * transaction.
 */
using System;
using System.Collections.Generic;
using Fensanix.Foundation.Common;
using System.Collections.ObjectModel;
using Fensanix.Foundation;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.XmlSerializing;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.XmlSerializing;
using Fensanix.Sbo.Logex.Data.DataObjects;
using SAPbobsCOM;
using Document = SAPbobsCOM.Document;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    /// <summary>
    /// Provider class for Fensanix Produciton Order data management.
    /// </summary>
    public partial class TordeniaProductionOrderProvider : SboProductionOrderProvider<TordeniaProductionOrder, TordeniaProductionOrderLine>
    {
        /// <summary>
        /// Receive disassembly.
        /// </summary>
        /// <param name="productionOrderDocEntry">Production order doc entry.</param>
        /// <param name="listOfReceipt">List of production receipt logistic unit info.</param>
        /// <param name="outputLocationCode">Output location code.</param>
        /// <param name="warehouseCode">Warehouse code.</param>
        /// <param name="currentProductionBatch">Current production batch.</param>
        /// <param name="createdReceipts">Created receipts.</param>
        /// <returns>Returns a Collection of int.</returns>
        public Collection<int> ReceiveDisassembly(int productionOrderDocEntry, Collection<ProductionReceiptLogisticUnitInfo> listOfReceipt, string outputLocationCode, string warehouseCode, int? currentProductionBatch, out Collection<int> createdReceipts)
        {
            // Returned to the caller; holds each LUID once, and only LUIDs whose items went to a
            // location that is not a lined-up location.
            var logisticUnitsForPrinting = new Collection<int>();
            // Maps LUID to logistic carrier code; it is read only after the receipt is posted, to
            // register each carrier on its unit.
            var receivedLUIDs = new TordeniaDictionary<int, string>(); //LUID for logistic carrier
            // Assigned before the transaction so the out parameter is set even when the order is
            // not found; at most one receipt entry is added per call.
            createdReceipts = new Collection<int>();
            // Every write below (new LUIDs, transactional info, the receipt, serial links,
            // carriers, the order update) runs in this scope, and an exception thrown anywhere
            // before Complete leaves it uncompleted.
            using (var transaction = TordeniaDbConnection.GetNewTransactionScope())
            {
                // The order BO stays open until the end of this block, so the UpdateBO call near
                // the end still uses the same instance that was changed in the item loop.
                using (var productionOrder = GetBO(productionOrderDocEntry))
                {
                    // When the order is not found, nothing is posted, but the transaction still
                    // completes and both collections are returned empty.
                    if (null != productionOrder)
                    {
                        // These providers are built once per call on the same connection and
                        // reused for every logistic unit and item.
                        var itemInfoPrv = new TordeniaItemTransactionalInfoProviderBase(Connection);
                        var itemTransactionalBatchAttributeProvider = new TordeniaItemTransactionalBatchAttributeProvider(Connection);
                        var itemTransactionalPackagingTypeProvider = new TordeniaItemTransactionalPackagingTypeProvider(Connection);
                        var itemProvider = new TordeniaItemAllConnectionsProvider(Connection);
                        var serialNumberProvider = new TordeniaSerialNumberProvider(Connection);
                        var serialNumberLinkToDocumentProvider = new TordeniaSerialNumberLinkToDocumentProvider(Connection);
                        var luidProvider = new TordeniaLogisticUnitIDProvider(Connection);
                        // Item info per item code, filled from the first line seen for each code;
                        // it is passed to the XML conversion together with the document.
                        TordeniaDictionary<string, TordeniaItemInfo> itemInfos = new TordeniaDictionary<string, TordeniaItemInfo>();
                        // Set when any item asks to store batch data on the order, so the order is
                        // updated once at the end instead of per item.
                        bool saveBatch = false;
                        // One DocumentInfo collects the lines of all logistic units, so the whole
                        // list becomes a single production receipt.
                        var docInfo = new DocumentInfo();
                        docInfo.ProductionRun = productionOrder.ProductionRun;
                        string query = SboCommands.GetLinedUpLocations(productionOrder.ProductionLineCode, productionOrder.DocEntry);

                        // Maps order line number to its lined-up location code; only lines listed
                        // here can take the lined-up path below.
                        TordeniaDictionary<int, string> linedUpLocations = new TordeniaDictionary<int, string>();
                        using (var records = SboRecordsetHelper.RunQuery(s_log, query, Connection, null))
                        {
                            while (!records.EoF)
                            {
                                // If the query returns several rows for one line number, the first
                                // row's location is kept and later ones are ignored.
                                if (!linedUpLocations.ContainsKey(records.GetTypedValue<int>("ProductionOrderLineNum")))
                                {
                                    linedUpLocations.Add(records.GetTypedValue<int>("ProductionOrderLineNum"), records.GetTypedValue<string>("LinedUpLocationCode"));
                                }

                                // Advancing the recordset is what ends the loop at EoF.
                                records.MoveNext();
                            }
                        }

                        foreach (ProductionReceiptLogisticUnitInfo receiptLu in listOfReceipt)
                        {
                            //Identify the locations
                            if (receiptLu.SetLUID)
                            {
                                // A supplied LUID that no longer resolves to a logistic unit is
                                // dropped here so that a new one is generated below.
                                if (receiptLu.LUID.HasValue)
                                {
                                    using (TordeniaLogisticUnitID luBO = luidProvider.GetBO(receiptLu.LUID.Value))
                                    {
                                        if (null == luBO)
                                        {
                                            receiptLu.LUID = null;
                                        }
                                    }
                                }

                                // Covers both cases, no LUID supplied and a stale LUID cleared
                                // above.
                                if (!receiptLu.LUID.HasValue)
                                {
                                    // The new LUID is written back onto the caller's object, so
                                    // the passed list shows the generated units after the call.
                                    receiptLu.LUID = luidProvider.GenerateNewLogisticUnit();
                                }
                            }
                            else
                            {
                                // Without SetLUID any supplied LUID is discarded and the unit's
                                // items are received as loose items.
                                receiptLu.LUID = null;
                            }

                            // A non-empty warehouseCode takes precedence; otherwise
                            // outputLocationCode is used as the key for the warehouse lookup.
                            var kvWarehouse = new TordeniaOseProvider(Connection).GetTordeniaWarehouseInfo(!string.IsNullOrEmpty(warehouseCode) ? warehouseCode : outputLocationCode);

                            // The check runs once per logistic unit, after its LUID has been
                            // resolved; throwing here leaves the transaction uncompleted.
                            if (productionOrder.Type != SboProductionOrderType.Disassembly)
                            {
                                throw new FensanixException(FensanixErrors.ProductionOrderIsNotDissasembly(s_log, productionOrderDocEntry));
                            }

                            // Each item is matched to order lines by ProductionOrderLineNum; an
                            // item that matches no line adds nothing to the receipt.
                            foreach (ProductionReceiptItemInfo receiptItem in receiptLu.ItemsOnLogisticUnit)
                            {
                                // Reset for each item; it becomes true only when a matched line
                                // takes the non-lined-up branch, and it gates carrier registration
                                // below.
                                bool isLinedUpLocationSet = false;
                                foreach (TordeniaProductionOrderLine productionOrderLine in productionOrder.Lines)
                                {
                                    if (productionOrderLine.LineNum == receiptItem.ProductionOrderLineNum)
                                    {
                                        // Starts from the output location; a LinedUpLocation given
                                        // on the receipt item replaces it.
                                        string locationStock = outputLocationCode;
                                        string itemCode = productionOrderLine.ItemCode;
                                        
                                        //if linedup location is given as parameter for production receipt
                                        if (!string.IsNullOrEmpty(receiptItem.LinedUpLocation))
                                        {
                                            locationStock = receiptItem.LinedUpLocation;
                                        }

                                        // DocumentLineInfo represents product row on LU in Receipt from production doc, can't use BatchedWHItemQtyInfo here
                                        var docLine = new DocumentLineInfo
                                        {
                                            BaseType = SboLinkDocumentType.ProductionOrder,
                                            BaseEntry = productionOrder.DocEntry,
                                            BaseLine = productionOrderLine.LineNum,
                                        };
                                        TordeniaItemInfo itemInfo;
                                        // Returns the quality status for the line and, through the
                                        // out parameter, the item info whose flags decide which
                                        // batch fields apply.
                                        docLine.QualityStatusCode = itemProvider.GetQualityStatusCodeProduction(itemCode, out itemInfo); 

                                        if (!itemInfos.ContainsKey(itemCode))
                                        {
                                            itemInfos.Add(itemCode, itemInfo);
                                        }

                                        bool isBatchNumberGenerated;
                                        // A batch number from the input wins; only an empty one is
                                        // replaced by a number generated for this production
                                        // order.
                                        if (itemInfo.HasBatchnumber)
                                        {
                                            docLine.BatchNumber1 = string.IsNullOrEmpty(receiptItem.BatchInfo.BatchNumber) ? GenerateBatchNumberForProduction(productionOrderDocEntry, out isBatchNumberGenerated) : receiptItem.BatchInfo.BatchNumber;
                                        }

                                        if (itemInfo.HasSecondBatchNumber)
                                        {
                                            // The second batch number is taken as given, with no
                                            // generation fallback.
                                            docLine.BatchNumber2 = receiptItem.BatchInfo.BatchNumber2;
                                        }

                                        if (itemInfo.HasBestBeforeDate)
                                        {
                                            // The input best-before date wins, otherwise one is
                                            // generated; the line keeps its default when both are
                                            // null.
                                            DateTime? bestBeforeDate = receiptItem.BatchInfo.BestBeforeDate != null ? receiptItem.BatchInfo.BestBeforeDate : GenerateBestBeforeDateForProduction(productionOrderDocEntry, out isBatchNumberGenerated);
                                            if (bestBeforeDate != null)
                                            {
                                                docLine.BestBeforeDate = bestBeforeDate;
                                            }
                                        }

                                        // Stays null for items that track none of batch number,
                                        // second batch number or best-before date, and is then
                                        // passed as null to the serial number calls.
                                        int? transactionalInfoKey = null;
                                        if (itemInfo.HasBatchnumber || itemInfo.HasBestBeforeDate || itemInfo.HasSecondBatchNumber)
                                        {
                                            // An existing key for this exact item, batch and date
                                            // combination is reused; only when none exists is a
                                            // new one created.
                                            transactionalInfoKey = itemInfoPrv.GetItemTransactionalInfoKey(itemCode, docLine.BatchNumber1, docLine.BatchNumber2, docLine.BestBeforeDate);
                                            if (null == transactionalInfoKey)
                                            {
                                                transactionalInfoKey = itemInfoPrv.GetCreateItemTransactionalInfoKey(itemCode, docLine.BatchNumber1, docLine.BatchNumber2, docLine.BestBeforeDate, null);
                                                // Packaging types and batch attributes are stored
                                                // only for a newly created key, so an existing
                                                // combination keeps the values it already has.
                                                if (transactionalInfoKey.HasValue && receiptItem.ListOfPackagingTypes != null)
                                                {
                                                    foreach (ItemTransactionalPackagingTypeInfo packagingType in receiptItem.ListOfPackagingTypes)
                                                    {
                                                        // Each packaging type becomes its own BO tied to the
                                                        // new transactional info key.
                                                        using (TordeniaItemTransactionalPackagingType packagingInfoBOType = itemTransactionalPackagingTypeProvider.GetNewBO())
                                                        {
                                                            packagingInfoBOType.ItemTransactionalInfoKey = transactionalInfoKey.Value;
                                                            packagingInfoBOType.PackagingTypeCode = packagingType.PackagingTypeCode;
                                                            packagingInfoBOType.Quantity = packagingType.Quantity;
                                                            itemTransactionalPackagingTypeProvider.AddBO(packagingInfoBOType);
                                                        }
                                                    }
                                                }

                                                //In case there are attributes, update them
                                                if (transactionalInfoKey.HasValue && receiptItem.ListOfBatchAttributes != null && receiptItem.ListOfBatchAttributes.Count > 0)
                                                {
                                                    itemTransactionalBatchAttributeProvider.AddUpdateBatchAttributes(receiptItem.ListOfBatchAttributes, transactionalInfoKey.Value);
                                                }
                                            }
                                        }

                                        // The LUID is assigned first and then cleared again if the
                                        // line is lined up.
                                        docLine.LogisticUnitIdentKey = receiptLu.LUID;
                                        docLine.Quantity = receiptItem.Quantity;
                                        // QuantityPerUom is fixed at 1, so Quantity is taken as
                                        // the quantity in the item's unit.
                                        docLine.QuantityPerUom = 1;
                                        docLine.Uom2 = itemInfo.Uom2;
                                        docLine.QuantityUom2 = receiptItem.QuantityUom2;

                                        //Check if the item needs lining up
                                        //If lining up is needed, we shouldn't assign a logistic unit
                                        if (productionOrderLine.HasToBeLinedUp && linedUpLocations.ContainsKey(productionOrderLine.LineNum))
                                        {
                                            docLine.StorageLocationCode = linedUpLocations[productionOrderLine.LineNum];
                                            docLine.LogisticUnitIdentKey = null;
                                        }
                                        else
                                        {
                                            // Non-lined-up path, taken when the line is not
                                            // flagged or has no queried location.
                                            isLinedUpLocationSet = true;
                                            docLine.StorageLocationCode = locationStock; //If there is no LUID (, it is a loose item) then we use loose item location. With LUIDs we use the default location for items on LUIDs.
                                            // The Contains check keeps each LUID once even when
                                            // several items on the same unit reach this branch.
                                            if (receiptLu.LUID.HasValue && !logisticUnitsForPrinting.Contains(receiptLu.LUID.Value))
                                            {
                                                logisticUnitsForPrinting.Add(receiptLu.LUID.Value);
                                            }
                                        }

                                        docLine.WarehouseCode = kvWarehouse.SboWarehouseCode;

                                        if (receiptItem.ListOfSerialNumbers != null)
                                        {
                                            // A non-null result holds the validation messages and
                                            // aborts the receipt; the literal "202" is the same
                                            // code later used to build the transaction reference
                                            // for the serial numbers.
                                            var errorMessages = serialNumberProvider.IsSerialNumberAllowed("202", null, null, receiptItem.ListOfSerialNumbers, transactionalInfoKey, true, kvWarehouse.TordeniaWarehouseCode, null, null, locationStock, productionOrder.DocEntry, "202", itemCode, receiptLu.LUID, null, null);
                                            if (errorMessages != null)
                                            {
                                                throw new FensanixException(FensanixErrors.SerialNumberAlreadyInStock(s_log, null, errorMessages));
                                            }

                                            // More serial numbers than quantity is rejected, while
                                            // fewer is accepted: quantity 5 with 3 serials passes,
                                            // and quantity 2 with 3 serials throws.
                                            if (receiptItem.Quantity < receiptItem.ListOfSerialNumbers.Count)
                                            {
                                                throw new FensanixException(FensanixErrors.SerialNumberQuantityDoesNotMatch(s_log, itemCode, receiptItem.Quantity, receiptItem.ListOfSerialNumbers.Count, errorMessages));
                                            }

                                            // The LUID is passed for the serial keys only when the
                                            // item tracks serial numbers by location; otherwise
                                            // null is passed.
                                            docLine.ListOfSerialNumbers = serialNumberProvider.GetCreateSerialNumberKeyList(itemCode, receiptItem.ListOfSerialNumbers, transactionalInfoKey, true, true, !itemInfo.TrackLocationSerialNumber ? null : receiptLu.LUID, kvWarehouse.TordeniaWarehouseCode, null);
                                        }

                                        docLine.ItemCode = itemCode;
                                        docLine.ItemDescription = itemInfo.Description;
                                        docInfo.DocumentLines.Add(docLine);
                                        docLine.ProductionRun = productionOrder.ProductionRun;
                                        // A missing production batch defaults to 1.
                                        docLine.ProductionBatch = currentProductionBatch ?? 1;
                                        // Each item that asks for it overwrites the order's batch
                                        // number, so the last such item in the loop decides the
                                        // saved value.
                                        if (receiptItem.BatchInfo.SaveBatchNumberOnProductionOrder && !string.IsNullOrEmpty(receiptItem.BatchInfo.BatchNumber))
                                        {
                                            productionOrder.BatchNumber = receiptItem.BatchInfo.BatchNumber;
                                            saveBatch = true;
                                        }

                                        if (receiptItem.BatchInfo.SaveBatchNumber2OnProductionOrder && !string.IsNullOrEmpty(receiptItem.BatchInfo.BatchNumber2))
                                        {
                                            productionOrder.BatchNumber2 = receiptItem.BatchInfo.BatchNumber2;
                                            saveBatch = true;
                                        }

                                        if (receiptItem.BatchInfo.SaveBestBeforeDateOnProductionOrder)
                                        {
                                            // Only a best-before date supplied in the input is
                                            // saved on the order; a generated date is not.
                                            DateTime? bestBeforeDate = receiptItem.BatchInfo.BestBeforeDate;
                                            if (bestBeforeDate != null)
                                            {
                                                productionOrder.BestBeforeDate = bestBeforeDate.Value;
                                                saveBatch = true;
                                            }
                                        }
                                    }
                                }

                                // A carrier is registered only for a unit that has a LUID and a
                                // carrier code, and only when the item just processed took the
                                // non-lined-up branch.
                                if (isLinedUpLocationSet && !string.IsNullOrEmpty(receiptLu.LogisticCarrierCode) && receiptLu.LUID != null)
                                {
                                    // The first carrier code seen for a LUID is kept.
                                    if (!receivedLUIDs.ContainsKey((int)receiptLu.LUID))
                                    {
                                        receivedLUIDs.Add((int)receiptLu.LUID, receiptLu.LogisticCarrierCode);
                                    }
                                }
                            }
                        }

                        TordeniaDictionary<int, TordeniaDictionary<string, SerialNumberDetails>> serialNumbers;
                        // Converts all collected lines; serialNumbers comes back keyed by receipt
                        // line number, then by serial number, and is used to link serials after
                        // posting.
                        var receiptTordeniaXmlDocument = ConvertDocumentInfoToTordeniaXmlProductionReceipt(docInfo, itemInfos, out serialNumbers);
                        foreach (TordeniaBOMBODocumentLinesRow line in receiptTordeniaXmlDocument.BO.Document_Lines)
                        {
                            // Every line built above has a production order base, so each of them
                            // is sent without item code and description, while any other line
                            // keeps its values.
                            if (line.BaseType == (int)SboLinkDocumentType.ProductionOrder)
                            {
                                line.ItemCode = null;
                                line.ItemDescription = null;
                            }
                        }

                        // The receipt is posted once for all logistic units, and its DocEntry is
                        // reported through createdReceipts.
                        DocumentRef productionReceipt = AddProductionReceipt(receiptTordeniaXmlDocument);
                        createdReceipts.Add(productionReceipt.DocEntry);

                        if (serialNumbers != null && serialNumbers.Keys.Count > 0)
                        {
                            Collection<string> addedSerialNumbers = new Collection<string>();
                            foreach (int lineNumber in serialNumbers.Keys)
                            {
                                foreach (var serialNumber in serialNumbers[lineNumber].Keys)
                                {
                                    // One link row is written per serial number and receipt line,
                                    // pointing at the new receipt entry with the literal base type
                                    // "59" and the serial's internal key.
                                    using (var serialNumberAssociationBO = serialNumberLinkToDocumentProvider.GetNewBO())
                                    {
                                        serialNumberAssociationBO.BaseEntry = productionReceipt.DocEntry;
                                        serialNumberAssociationBO.BaseLine = lineNumber;
                                        serialNumberAssociationBO.BaseType = "59";
                                        serialNumberAssociationBO.SerialKey = serialNumbers[lineNumber][serialNumber].TordeniaInternalKey;
                                        serialNumberLinkToDocumentProvider.AddBO(serialNumberAssociationBO);
                                        // Dedupes serial numbers across lines, so the notification
                                        // below lists each serial once.
                                        if (!addedSerialNumbers.Contains(serialNumber))
                                        {
                                            addedSerialNumbers.Add(serialNumber);
                                        }
                                    }
                                }
                            }

                            // The notification reference uses the same "202" code as the serial
                            // validation, together with the new receipt's DocEntry.
                            var transactionInfo = new DocumentRef("202", productionReceipt.DocEntry);
                            serialNumberProvider.SerialNumbersAdded(addedSerialNumbers, transactionInfo);
                        }

                        foreach (var luid in receivedLUIDs.Keys)
                        {
                            var inventoryProvider = new TordeniaInventoryProvider(Connection);
                            // The carrier is added at outputLocationCode, even when a separate
                            // warehouseCode was passed to the call.
                            inventoryProvider.AddLogisticCarrierOnExistingSSCCForProduction(outputLocationCode, receivedLUIDs[luid], productionOrder.DocEntry, null, luid, null);
                        }

                        if (saveBatch)
                        {
                            // A single update stores whatever batch number, second batch number
                            // and best-before date the item loop placed on the order.
                            UpdateBO(productionOrder);
                        }
                    }
                }

                // Reached only when no exception was thrown, so a failure anywhere above leaves
                // the scope uncompleted.
                transaction.Complete();
            }
            // LUIDs are returned in the order they were first placed at a non-lined-up location.
            return logisticUnitsForPrinting;
        }
    }
}
