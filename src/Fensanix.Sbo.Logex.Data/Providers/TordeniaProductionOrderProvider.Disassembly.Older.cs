/*
 * Posts the output of a disassembly production order as one production receipt, inside a single
 * transaction. For each requested logistic unit it keeps, generates or clears a logistic unit key.
 * It then matches every item on the unit to an order line by line number and builds one document
 * line with batch data, transactional info, storage location and serial numbers. All lines go into
 * one DocumentInfo, which is converted to an XML receipt and added once. Serial-number links,
 * logistic carriers and any batch values copied onto the order header are written afterwards, the
 * links using the new receipt's DocEntry.
 */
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
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.XmlSerializing;
using Fensanix.Sbo.Logex.Data.DataObjects;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Transactions;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    public partial class TordeniaProductionOrderProvider : SboProductionOrderProvider<TordeniaProductionOrder, TordeniaProductionOrderLine>
    {
        /// <summary>
        /// Returns the logistic unit keys whose lines were stored at the output location, each key
        /// once, and passes the created receipt entries out through createdReceipts. If the order
        /// is not found, nothing is written, the transaction still completes and both collections
        /// come back empty. The disassembly type check only runs inside the receipt loop, so it is
        /// reached only when listOfReceipt has at least one entry.
        /// </summary>
        public Collection<int> ReceiveDisassembly(int productionOrderDocEntry, Collection<ProductionReceiptLogisticUnitInfo> listOfReceipt, string outputLocationCode, string warehouseCode, int? currentProductionBatch, out Collection<int> createdReceipts)
        {
            // Filled only for lines that go to the output location, not to a lined-up location,
            // and only when the unit has a key.
            var newLogisticUnits = new Collection<int>();
            // Receives one entry, because all receipts are merged into a single added document.
            var createdReceiptEntries = new Collection<int>();
            // Maps a logistic unit key to its carrier code. The first code seen for a key is kept
            // and later codes for the same key are ignored.
            var listOfLogisticCarrier = new TordeniaDictionary<int, string>();

            // Generated logistic units, transactional info, packaging types, the receipt, serial
            // links, carriers and the order update commit together only if trans.Complete is
            // reached. An exception thrown anywhere below leaves the scope uncompleted.
            using (TransactionScope trans = TordeniaDbConnection.GetNewTransactionScope())
            {
                using (TordeniaProductionOrder productionOrder = GetBO(productionOrderDocEntry))
                {
                    if (productionOrder != null)
                    {
                        var itemTransactionalInfoProvider = new TordeniaItemTransactionalInfoProviderBase(Connection);
                        var itemTransactionalBatchAttributeProvider = new TordeniaItemTransactionalBatchAttributeProvider(Connection);
                        var itemTransactionalPackagingTypeProvider = new TordeniaItemTransactionalPackagingTypeProvider(Connection);
                        var itemProvider = new TordeniaItemAllConnectionsProvider(Connection);
                        var seriaNumberProvider = new TordeniaSerialNumberProvider(Connection);
                        var serialNumberLinkToDocumentProvider = new TordeniaSerialNumberLinkToDocumentProvider(Connection);
                        var logisticUnitIDProvider = new TordeniaLogisticUnitIDProvider(Connection);
                        // Caches item info per item code, keeping the first value seen. It is
                        // handed to the XML conversion along with the document.
                        var itemsInfo = new TordeniaDictionary<string, TordeniaItemInfo>();
                        // Set when any item copies a batch number, second batch number or
                        // best-before date onto the order header, so the order is saved only once
                        // at the end.
                        var mustBeSaved = false;
                        // Filled by reference in GetQualityStatusCodeProduction for each matched
                        // line. The rest of that line's steps read the item flags, Uom2 and
                        // description from it.
                        TordeniaItemInfo itemUDTInfo = default(TordeniaItemInfo);

                        // A single DocumentInfo gathers the lines from every logistic unit, which
                        // is why only one receipt is posted.
                        var documentInfo = new DocumentInfo() { ProductionRun = productionOrder.ProductionRun };

                        // Builds a map from order line number to its lined-up location. When the
                        // query returns several rows for one line number, only the first row's
                        // location is kept.
                        string query = SboCommands.GetLinedUpLocations(productionOrder.ProductionLineCode, productionOrder.DocEntry);
                        var locationsForLinedUpItem = new TordeniaDictionary<int, string>();
                        using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, base.Connection, null))
                        {
                            while (!rs.EoF)
                            {
                                if (!locationsForLinedUpItem.ContainsKey(rs.GetTypedValue<int>("ProductionOrderLineNum")))
                                {
                                    locationsForLinedUpItem.Add(rs.GetTypedValue<int>("ProductionOrderLineNum"), rs.GetTypedValue<string>("LinedUpLocationCode"));
                                }

                                rs.MoveNext();
                            }
                        }

                        foreach (ProductionReceiptLogisticUnitInfo productionReceipt in listOfReceipt)
                        {
                            // When a key is requested, a supplied key is kept only if its record
                            // exists; otherwise a new unit is generated. For example, LUID 17 with
                            // no stored record is cleared and replaced by a fresh key. When no key
                            // is requested, any supplied key is dropped, so the unit's lines carry
                            // no logistic unit.
                            if (productionReceipt.SetLUID)
                            {
                                if (productionReceipt.LUID.HasValue)
                                {
                                    using (TordeniaLogisticUnitID tordeniaLogisticUnitID = logisticUnitIDProvider.GetBO(productionReceipt.LUID.Value))
                                    {
                                        if (tordeniaLogisticUnitID == null)
                                        {
                                            productionReceipt.LUID = null;
                                        }
                                    }
                                }

                                if (!productionReceipt.LUID.HasValue)
                                {
                                    productionReceipt.LUID = logisticUnitIDProvider.GenerateNewLogisticUnit(null);
                                }
                            }
                            else
                            {
                                productionReceipt.LUID = null;
                            }

                            // Resolves the warehouse from warehouseCode when it is non-empty,
                            // otherwise from outputLocationCode. Its SBO code goes on the lines,
                            // and its own code is used for the serial-number checks.
                            TordeniaOseWarehouseInfo tordeniaOseWarehouse = new TordeniaOseProvider(Connection).GetTordeniaWarehouseInfo(!string.IsNullOrEmpty(warehouseCode) ? warehouseCode : outputLocationCode);

                            if (productionOrder.Type != SboProductionOrderType.Disassembly)
                            {
                                throw new FensanixException(FensanixErrors.ProductionOrderIsNotDissasembly(s_log, productionOrderDocEntry));
                            }

                            // Each item is compared against every order line by LineNum. An item
                            // whose ProductionOrderLineNum matches no order line adds no document
                            // line. linedLocation records whether any item of this unit was placed
                            // at the output location.
                            foreach (ProductionReceiptItemInfo productionReceiptItemInfo in productionReceipt.ItemsOnLogisticUnit)
                            {
                                bool linedLocation = false;
                                foreach (TordeniaProductionOrderLine productionOrderLine in productionOrder.Lines)
                                {
                                    if (productionOrderLine.LineNum == productionReceiptItemInfo.ProductionOrderLineNum)
                                    {
                                        // Defaults to the method's output location. A non-empty
                                        // per-item LinedUpLocation overrides it, both for the
                                        // line's location and for the serial check.
                                        string outputLocation = outputLocationCode;
                                        string itemCode = productionOrderLine.ItemCode;

                                        if (!string.IsNullOrEmpty(productionReceiptItemInfo.LinedUpLocation))
                                        {
                                            outputLocation = productionReceiptItemInfo.LinedUpLocation;
                                        }

                                        // The base fields tie the receipt line back to the order
                                        // and line it is produced from.
                                        var documentLineInfo = new DocumentLineInfo()
                                        {
                                            BaseType = SboLinkDocumentType.ProductionOrder,
                                            BaseEntry = productionOrder.DocEntry,
                                            BaseLine = productionOrderLine.LineNum
                                        };

                                        documentLineInfo.QualityStatusCode = itemProvider.GetQualityStatusCodeProduction(itemCode, ref itemUDTInfo);

                                        if (!itemsInfo.ContainsKey(itemCode))
                                        {
                                            itemsInfo.Add(itemCode, itemUDTInfo);
                                        }

                                        bool isCreated;

                                        // Uses the supplied batch number or, when it is empty, one
                                        // generated from the order. The isCreated result is not
                                        // used.
                                        if (itemUDTInfo.HasBatchnumber)
                                        {
                                            documentLineInfo.BatchNumber1 = string.IsNullOrEmpty(productionReceiptItemInfo.BatchInfo.BatchNumber) ? GenerateBatchNumberForProduction(productionOrderDocEntry, out isCreated) : productionReceiptItemInfo.BatchInfo.BatchNumber;
                                        }
                                        if (itemUDTInfo.HasSecondBatchNumber)
                                        {
                                            documentLineInfo.BatchNumber2 = productionReceiptItemInfo.BatchInfo.BatchNumber2;
                                        }

                                        if (itemUDTInfo.HasBestBeforeDate)
                                        {
                                            // Uses the supplied best-before date or a generated
                                            // one. If neither yields a value, the line is left
                                            // without a date.
                                            DateTime? bestBeforeDate = productionReceiptItemInfo.BatchInfo.BestBeforeDate ?? GenerateBestBeforeDateForProduction(productionOrderDocEntry, out isCreated);

                                            if (bestBeforeDate.HasValue)
                                            {
                                                documentLineInfo.BestBeforeDate = bestBeforeDate;
                                            }
                                        }

                                        // The transactional info key identifies the item, batch
                                        // and date combination and is looked up first. Packaging
                                        // types and batch attributes are written only when a new
                                        // key had to be created, so an existing combination gets
                                        // no new packaging types or attributes from this receipt.
                                        int? tordeniaTransactionalInfoKey = null;
                                        if (itemUDTInfo.HasBatchnumber || itemUDTInfo.HasBestBeforeDate || itemUDTInfo.HasSecondBatchNumber)
                                        {
                                            tordeniaTransactionalInfoKey = itemTransactionalInfoProvider.GetItemTransactionalInfoKey(itemCode, documentLineInfo.BatchNumber1, documentLineInfo.BatchNumber2, documentLineInfo.BestBeforeDate);
                                            if (tordeniaTransactionalInfoKey == null)
                                            {
                                                tordeniaTransactionalInfoKey = itemTransactionalInfoProvider.GetCreateItemTransactionalInfoKey(itemCode, documentLineInfo.BatchNumber1, documentLineInfo.BatchNumber2, documentLineInfo.BestBeforeDate, null);
                                                if (tordeniaTransactionalInfoKey.HasValue)
                                                {
                                                    if (productionReceiptItemInfo.ListOfPackagingTypes != null)
                                                    {
                                                        foreach (ItemTransactionalPackagingTypeInfo packagingTypeInfo in productionReceiptItemInfo.ListOfPackagingTypes)
                                                        {
                                                            using (TordeniaItemTransactionalPackagingType transPackagingType = itemTransactionalPackagingTypeProvider.GetNewBO())
                                                            {
                                                                transPackagingType.ItemTransactionalInfoKey = tordeniaTransactionalInfoKey.Value;
                                                                transPackagingType.PackagingTypeCode = packagingTypeInfo.PackagingTypeCode;
                                                                transPackagingType.Quantity = packagingTypeInfo.Quantity;

                                                                itemTransactionalPackagingTypeProvider.AddBO(transPackagingType);
                                                            }
                                                        }
                                                    }
                                                }

                                                // Batch attributes are written only for a newly
                                                // created key and only when the list has entries.
                                                if (tordeniaTransactionalInfoKey.HasValue && productionReceiptItemInfo.ListOfBatchAttributes != null && productionReceiptItemInfo.ListOfBatchAttributes.Count > 0)
                                                {
                                                    itemTransactionalBatchAttributeProvider.AddUpdateBatchAttributes(productionReceiptItemInfo.ListOfBatchAttributes, tordeniaTransactionalInfoKey.Value);
                                                }
                                            }
                                        }

                                        // The unit's key is set here and cleared again below when
                                        // the line goes to a lined-up location.
                                        documentLineInfo.LogisticUnitIdentKey = productionReceipt.LUID;
                                        documentLineInfo.Quantity = productionReceiptItemInfo.Quantity;
                                        // The quantity is taken per single unit of measure, with
                                        // the factor fixed at 1.0.
                                        documentLineInfo.QuantityPerUom = 1.0;
                                        documentLineInfo.Uom2 = itemUDTInfo.Uom2;
                                        documentLineInfo.QuantityUom2 = productionReceiptItemInfo.QuantityUom2;

                                        // A line that must be lined up and has a location from the
                                        // query is stored there without a logistic unit. Every
                                        // other line goes to outputLocation, and its unit key is
                                        // recorded for the return value.
                                        if (productionOrderLine.HasToBeLinedUp && locationsForLinedUpItem.ContainsKey(productionOrderLine.LineNum))
                                        {
                                            documentLineInfo.StorageLocationCode = locationsForLinedUpItem[productionOrderLine.LineNum];
                                            documentLineInfo.LogisticUnitIdentKey = null;
                                        }
                                        else
                                        {
                                            linedLocation = true;

                                            documentLineInfo.StorageLocationCode = outputLocation;
                                            if (productionReceipt.LUID.HasValue && !newLogisticUnits.Contains(productionReceipt.LUID.Value))
                                            {
                                                newLogisticUnits.Add(productionReceipt.LUID.Value);
                                            }
                                        }

                                        documentLineInfo.WarehouseCode = tordeniaOseWarehouse.SboWarehouseCode;

                                        // Any non-null error collection from the availability
                                        // check aborts the whole receipt. The quantity must then
                                        // be at least the serial count: quantity 3 with 4 serials
                                        // throws, while quantity 5 with 4 serials passes.
                                        if (productionReceiptItemInfo.ListOfSerialNumbers != null)
                                        {
                                            Collection<FensanixError> availabilityErrors = seriaNumberProvider.IsSerialNumberAllowed("202", null, null, productionReceiptItemInfo.ListOfSerialNumbers, tordeniaTransactionalInfoKey, true, tordeniaOseWarehouse.TordeniaWarehouseCode, null, null, outputLocation, productionOrder.DocEntry, "202", itemCode, productionReceipt.LUID, null, null);

                                            if (availabilityErrors != null)
                                            {
                                                throw new FensanixException(FensanixErrors.SerialNumberAlreadyInStock(s_log, null, availabilityErrors));
                                            }

                                            if (productionReceiptItemInfo.Quantity < productionReceiptItemInfo.ListOfSerialNumbers.Count)
                                            {
                                                throw new FensanixException(FensanixErrors.SerialNumberQuantityDoesNotMatch(s_log, itemCode, productionReceiptItemInfo.Quantity, productionReceiptItemInfo.ListOfSerialNumbers.Count, availabilityErrors));
                                            }

                                            // Creates or fetches the keys for the serial numbers.
                                            // The logistic unit is attached to them only when the
                                            // item tracks serial-number location.
                                            documentLineInfo.ListOfSerialNumbers = seriaNumberProvider.GetCreateSerialNumberKeyList(itemCode, productionReceiptItemInfo.ListOfSerialNumbers, tordeniaTransactionalInfoKey, true, true, itemUDTInfo.TrackLocationSerialNumber ? productionReceipt.LUID : null, tordeniaOseWarehouse.TordeniaWarehouseCode, null);
                                        }

                                        documentLineInfo.ItemCode = itemCode;
                                        documentLineInfo.ItemDescription = itemUDTInfo.Description;

                                        documentInfo.DocumentLines.Add(documentLineInfo);

                                        documentLineInfo.ProductionRun = productionOrder.ProductionRun;
                                        // Falls back to batch 1 when no current production batch
                                        // is given.
                                        documentLineInfo.ProductionBatch = currentProductionBatch ?? 1;

                                        // Header values are copied only when the flag is set and
                                        // the value is non-empty. A later item in the loop
                                        // overwrites what an earlier one wrote.
                                        if (productionReceiptItemInfo.BatchInfo.SaveBatchNumberOnProductionOrder && !string.IsNullOrEmpty(productionReceiptItemInfo.BatchInfo.BatchNumber))
                                        {
                                            productionOrder.BatchNumber = productionReceiptItemInfo.BatchInfo.BatchNumber;
                                            mustBeSaved = true;
                                        }

                                        if (productionReceiptItemInfo.BatchInfo.SaveBatchNumber2OnProductionOrder && !string.IsNullOrEmpty(productionReceiptItemInfo.BatchInfo.BatchNumber2))
                                        {
                                            productionOrder.BatchNumber2 = productionReceiptItemInfo.BatchInfo.BatchNumber2;
                                            mustBeSaved = true;
                                        }

                                        if (productionReceiptItemInfo.BatchInfo.SaveBestBeforeDateOnProductionOrder)
                                        {
                                            if (productionReceiptItemInfo.BatchInfo.BestBeforeDate.HasValue)
                                            {
                                                productionOrder.BestBeforeDate = productionReceiptItemInfo.BatchInfo.BestBeforeDate.Value;
                                                mustBeSaved = true;
                                            }
                                        }
                                    }
                                }

                                // A carrier is registered only when at least one item of this unit
                                // went to the output location, a carrier code is given and the
                                // unit has a key.
                                if (linedLocation && !string.IsNullOrEmpty(productionReceipt.LogisticCarrierCode) && productionReceipt.LUID.HasValue)
                                {
                                    if (!listOfLogisticCarrier.ContainsKey(productionReceipt.LUID.Value))
                                    {
                                        listOfLogisticCarrier.Add(productionReceipt.LUID.Value, productionReceipt.LogisticCarrierCode);
                                    }
                                }
                            }
                        }

                        // Besides the XML receipt, the conversion returns a map from document line
                        // number to serial number string to its details. These are used to link
                        // serials once the receipt exists.
                        TordeniaXmlProductionReceipt xmlProductionReceipt = ConvertDocumentInfoToTordeniaXmlProductionReceipt(documentInfo, itemsInfo, out TordeniaDictionary<int, TordeniaDictionary<string, SerialNumberDetails>> listOfLineSerialNumkeys);

                        // Every line based on the production order is sent without an item code or
                        // description. Lines with any other base type keep theirs.
                        foreach (TordeniaBOMBODocumentLinesRow line in xmlProductionReceipt.BO.Document_Lines)
                        {
                            if (line.BaseType == (int)SboLinkDocumentType.ProductionOrder)
                            {
                                line.ItemCode = null;
                                line.ItemDescription = null;
                            }
                        }

                        // The DocEntry of the added receipt is needed for the serial links and the
                        // return value, so these steps must follow it.
                        DocumentRef docRef = AddProductionReceipt(xmlProductionReceipt);
                        createdReceiptEntries.Add(docRef.DocEntry);

                        // Writes one link record per line and serial, based on the new receipt.
                        // Each serial string is collected once, even if it appears on several
                        // lines, before SerialNumbersAdded is called for the whole set.
                        if (listOfLineSerialNumkeys != null && listOfLineSerialNumkeys.Count > 0)
                        {
                            Collection<string> serialNumbers = new Collection<string>();
                            foreach (int lineNum in listOfLineSerialNumkeys.Keys)
                            {
                                foreach (string serial in listOfLineSerialNumkeys[lineNum].Keys)
                                {
                                    using (TordeniaSerialNumberLinkToDocument transaction = serialNumberLinkToDocumentProvider.GetNewBO())
                                    {
                                        transaction.BaseEntry = docRef.DocEntry;
                                        transaction.BaseLine = lineNum;
                                        transaction.BaseType = "59";
                                        transaction.SerialKey = listOfLineSerialNumkeys[lineNum][serial].TordeniaInternalKey;

                                        serialNumberLinkToDocumentProvider.AddBO(transaction);

                                        if (!serialNumbers.Contains(serial))
                                        {
                                            serialNumbers.Add(serial);
                                        }
                                    }
                                }
                            }

                            var documentReference = new DocumentRef("202", docRef.DocEntry);
                            seriaNumberProvider.SerialNumbersAdded(serialNumbers, documentReference);
                        }

                        // One carrier is added per registered unit key. It always uses
                        // outputLocationCode, not a per-item lined-up location.
                        foreach (int lUID in listOfLogisticCarrier.Keys)
                        {
                            var inventoryProvider = new TordeniaInventoryProvider(base.Connection);
                            inventoryProvider.AddLogisticCarrierOnExistingSSCCForProduction(outputLocationCode, listOfLogisticCarrier[lUID], productionOrder.DocEntry, null, lUID, null);
                        }

                        // The order header is updated only when some item copied batch values onto
                        // it.
                        if (mustBeSaved)
                        {
                            UpdateBO(productionOrder, false, false);
                        }
                    }
                }

                // Also reached when the order was not found, committing an empty unit of work.
                trans.Complete();
            }

            // Assigned only after the transaction scope has closed normally; when an exception is
            // thrown, the method exits before this line.
            createdReceipts = createdReceiptEntries;
            return newLogisticUnits;
        }
    }
}
