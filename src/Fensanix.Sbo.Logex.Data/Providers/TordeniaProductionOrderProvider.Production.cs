/*
 * Production-side helpers for a production order: finding an order's DocEntry by DocNum, measuring
 * free stock, and building and posting production receipts and issues. Receipts and issues are
 * built by filling a new XML document through DocumentInfoHelper and are posted through the
 * receipt or issue provider on the SBO connection. An optional consumption controller type is read
 * from a property and its extension, and is kept in a static field shared by every instance.
 * Consumption derives each lined-up ingredient's quantity from the produced quantity and passes
 * the list to ConsumeUsingLockedItems. Production splits a quantity over logistic units, and the
 * single-unit ProduceExtended wraps the list overload.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reflection;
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
using Fensanix.Sbo.Logex.Data.Generators.OnConsumeForProductionController;
using Fensanix.Sbo.Logex.Data.SearchObjects;
using Fensanix.Sbo.Logex.Data.SearchParams;
using Fensanix.Sbo.Logex.Data.Utilities;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    /// <summary>
    /// Receipts, issues and the helpers around them that the production pieces of this provider
    /// share.
    /// </summary>
    public partial class TordeniaProductionOrderProvider
    {
        /// <summary>
        /// Shared by all instances and set at most once after a successful lookup; it stays null
        /// while no property, extension or resolvable type is found.
        /// </summary>
        private static Type s_onConsumeForProductionControllerType = null;

        /// <summary>
        /// The DocEntry of the production order with the given DocNum; null when there is none.
        /// </summary>
        public int? GetDocEntryForDocNum(int docNum)
        {
            // The query is built for the connection's DbTool, and the recordset is disposed on
            // every path, including the early return.
            using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, SboCommands.GetQueryGetProductionOrderDocEntryForDocNum(docNum, this.Connection.DbTool), this.Connection))
            {
                if (!rs.EoF)
                {
                    // Only the first row is read, so if a DocNum matched several orders the first
                    // returned row decides.
                    return rs.GetTypedValue<int>("DocEntry");
                }
            }
            // An empty result gives null rather than 0.
            return null;
        }

        #region Free stock

        /// <summary>
        /// How much of the given stock (warehouse, item, quality status, transactional info, and
        /// when given logistic unit and location) is still free, in units of
        /// <paramref name="quantityPerUom"/>; true when anything is free.
        /// </summary>
        public bool CheckFreeStockAll(string tordeniaWarehouseCode, string itemCode, string qualityStatusCode, int? itemTransactionalInfoKey, double quantityPerUom,
            out double availableQuantity, int? luid, string storageLocationCode)
        {
            var freeStockParams = new GetFreeStockParams();
            freeStockParams.ItemCode = itemCode;
            // Detail grouping with a single quality status narrows the free quantity to exactly
            // this stock combination.
            freeStockParams.GroupingLevel = InventoryGroupingLevel.Detail;
            freeStockParams.QualityStatusCodes.Add(qualityStatusCode);
            freeStockParams.TordeniaWarehouseCode = tordeniaWarehouseCode;
            freeStockParams.ItemTransactionalInfoKey = itemTransactionalInfoKey;
            freeStockParams.LogisticUnitIdentificationKey = luid;
            // The flag is set whether or not luid has a value, so the luid passed in is applied as
            // given.
            freeStockParams.ForceSpecificLogisticUnitIdentificationKey = true;
            freeStockParams.StorageLocationCode = storageLocationCode;
            // FEFO_LUID_PickProduction fixes the ordering the inventory provider uses for this
            // query.
            freeStockParams.OrderBy = FreeStockOrderBy.FEFO_LUID_PickProduction;

            // The free quantity is multiplied by quantityPerUom; for example, 12 free with
            // quantityPerUom 0.5 gives 6.
            availableQuantity = new TordeniaInventoryProvider(this.Connection).GetFreeQuantity(freeStockParams) * quantityPerUom;
            // Zero or a negative product returns false, though the out value still carries it.
            return availableQuantity > 0;
        }

        #endregion

        #region Receipts and issues

        /// <summary>
        /// Builds the production receipt document from the document info; serial numbers come back
        /// per receipt line.
        /// </summary>
        private TordeniaXmlProductionReceipt ConvertDocumentInfoToTordeniaXmlProductionReceipt(DocumentInfo documentInfo, TordeniaDictionary<string, TordeniaItemInfo> itemInfosCache,
            out TordeniaDictionary<int, TordeniaDictionary<string, SerialNumberDetails>> listOfSerialNumbersByLineNum)
        {
            TordeniaDictionary<int, TordeniaDictionary<string, Collection<ReasonInfo>>> listOfReasons;
            var receipt = new TordeniaXmlProductionReceipt();
            // The new head row must exist before the helper fills it and the line, batch and
            // serial rows of the same business object.
            TordeniaBOMBODocumentRow head = receipt.GetNewAddedDocument();
            DocumentInfoHelper.ConvertDocumentInfoToNewStructure(documentInfo, head, receipt.BO.Document_Lines, receipt.BO.BatchNumbers, receipt.BO.SerialNumbers, this.Connection,
                itemInfosCache, false, receipt.BO.AdmInfo.Object, out listOfSerialNumbersByLineNum, out listOfReasons);
            return receipt;
        }

        /// <summary>
        /// Posts the production receipt in the ERP.
        /// </summary>
        private DocumentRef AddProductionReceipt(TordeniaXmlProductionReceipt receipt)
        {
            // A new receipt provider is created per call on the SBO connection, not the Tordenia
            // connection.
            return new TordeniaProductionReceiptProvider(this.SboConnection).AddProductionReceipt(receipt, null);
        }

        /// <summary>
        /// Builds the production issue document from the document info; serial numbers come back
        /// per issue line.
        /// </summary>
        private TordeniaXmlProductionIssue ConvertDocumentInfoToTordeniaXmlProductionIssue(DocumentInfo documentInfo, TordeniaDictionary<string, TordeniaItemInfo> itemInfosCache,
            out TordeniaDictionary<int, TordeniaDictionary<string, SerialNumberDetails>> listOfSerialNumbersByLineNum)
        {
            TordeniaDictionary<int, TordeniaDictionary<string, Collection<ReasonInfo>>> listOfReasons;
            var issue = new TordeniaXmlProductionIssue();
            // The head row is created first, as for receipts, so the helper has a document row to
            // fill.
            TordeniaBOMBODocumentRow head = issue.GetNewAddedDocument();
            DocumentInfoHelper.ConvertDocumentInfoToNewStructure(documentInfo, head, issue.BO.Document_Lines, issue.BO.BatchNumbers, issue.BO.SerialNumbers, this.Connection,
                itemInfosCache, false, issue.BO.AdmInfo.Object, out listOfSerialNumbersByLineNum, out listOfReasons);
            return issue;
        }

        /// <summary>
        /// Posts the production issue in the ERP.
        /// </summary>
        private DocumentRef AddProductionIssue(TordeniaXmlProductionIssue issue)
        {
            // A new issue provider is created per call on the SBO connection.
            return new TordeniaProductionIssueProvider(this.SboConnection).AddProductionIssue(issue, null);
        }

        #endregion

        #region Consumption

        /// <summary>
        /// The on-consume-for-production controller set on property "OCFPCTRL", or null when none
        /// is set or its type cannot be found. The type is resolved once per process.
        /// </summary>
        private IOnConsumeForProductionController GetOnConsumeForProductionController(TordeniaDbConnection conn)
        {
            // The first check skips the lock once the type is known, so later calls only create an
            // instance.
            if (s_onConsumeForProductionControllerType == null)
            {
                // s_log serves as the lock object; the second check stops a thread that waited on
                // the lock from resolving the type again.
                lock (s_log)
                {
                    if (s_onConsumeForProductionControllerType == null)
                    {
                        TordeniaProperty property = new TordeniaPropertyProvider(conn).GetBO("OCFPCTRL");
                        if (property == null || string.IsNullOrEmpty(property.ExtensionCode))
                        {
                            // Returning here leaves the static type null, so the property is read
                            // again on the next call.
                            return null;
                        }

                        using (TordeniaExtension ext = new TordeniaExtensionProvider(conn).GetBO(property.ExtensionCode))
                        {
                            if (ext != null)
                            {
                                // A type name that does not resolve leaves the field null, so the
                                // error is logged again on each later call.
                                s_onConsumeForProductionControllerType = TypeResolver.GetType(ext.Type);
                                if (s_onConsumeForProductionControllerType == null)
                                {
                                    s_log.ErrorFormat("GetOnConsumeForProductionController - The on consume for production controller of type '{0}' can NOT be found.", ext.Type);
                                }
                            }
                        }
                    }
                }
            }

            if (s_onConsumeForProductionControllerType != null)
            {
                // Each call creates a new controller instance from the cached type; it needs a
                // parameterless constructor.
                var controller = (IOnConsumeForProductionController)Activator.CreateInstance(s_onConsumeForProductionControllerType);
                // The connection is the caller's, not the provider's own.
                controller.Connection = conn;
                return controller;
            }
            return null;
        }

        /// <summary>
        /// Items with SAP serial numbers tracked per location are consumed from a logistic unit
        /// without serial numbers given: they get the serial numbers in stock on that unit, as many
        /// as the used quantity.
        /// </summary>
        private IList<ConsumeItemInfo> ReCreateConsumeListForItemsWithSapSerialAndTrackLocation(IList<ConsumeItemInfo> consumeList)
        {
            // Item info comes through the cached lookup on the Tordenia connection, while serial
            // numbers are read through the SBO connection.
            var itemProvider = new TordeniaItemAllConnectionsProvider(this.Connection);
            var serialNumberProvider = new TordeniaSerialNumberProvider(this.SboConnection);
            var result = new List<ConsumeItemInfo>();
            foreach (ConsumeItemInfo consumeItem in consumeList)
            {
                TordeniaItemInfo itemInfo = itemProvider.GetCachedItemInfo(consumeItem.ItemCode);
                // Only serial-managed, location-tracked items consumed from a known logistic unit
                // with a positive quantity and no serial numbers yet are changed; all others pass
                // through untouched.
                if (itemInfo != null && itemInfo.HasSAPSerialNumber && itemInfo.TrackLocationSerialNumber && consumeItem.LogisticUnitIdentKey.HasValue
                    && consumeItem.QuantityUsed > 0 && (consumeItem.ListOfSerialNumbersUsed == null || consumeItem.ListOfSerialNumbersUsed.Count == 0))
                {
                    // All serial numbers in stock on the logistic unit are requested, and the loop
                    // below takes as many as it needs.
                    TordeniaDictionary<string, SerialNumberDetails> serialNumbersOnLuid = serialNumberProvider.GetSerialNumberKeyList(consumeItem.ItemCode, (Collection<string>)null, null, false, true, consumeItem.LogisticUnitIdentKey);
                    var serialNumbersUsed = new TordeniaDictionary<string, SerialNumberDetails>();
                    if (serialNumbersOnLuid != null)
                    {
                        foreach (KeyValuePair<string, SerialNumberDetails> serialNumber in serialNumbersOnLuid)
                        {
                            // The limit truncates QuantityUsed: 2.7 takes 2 serial numbers, and
                            // 0.5 takes none, leaving an empty dictionary.
                            if (serialNumbersUsed.Count >= (int)consumeItem.QuantityUsed)
                            {
                                break;
                            }
                            serialNumbersUsed.Add(serialNumber.Key, serialNumber.Value);
                        }
                    }
                    // The item is changed in place, so the caller's list objects also carry the
                    // new serial numbers; a null lookup result still assigns an empty dictionary.
                    consumeItem.ListOfSerialNumbersUsed = serialNumbersUsed;
                }
                // Every input item is added in its original order, changed or not.
                result.Add(consumeItem);
            }
            return result;
        }

        /// <summary>
        /// Consumes, for <paramref name="quantityProduced"/> of the order, each lined-up ingredient
        /// from its lined-up location in the ratio of the order (line planned quantity over order
        /// planned quantity), releasing its locks; what is consumed is added to
        /// <paramref name="alreadyConsumedWithinTransaction"/>.
        /// </summary>
        private void ConsumeLinedUpLocations(int productionOrderDocEntry, double quantityProduced, bool? consumeLinedUpLocations,
            ref List<InventoryItemInfo> alreadyConsumedWithinTransaction, ref List<InventoryItemInfo> alreadyProducedWithinTransaction)
        {
            using (TordeniaProductionOrder order = this.GetBO(productionOrderDocEntry))
            {
                // A non-positive planned quantity returns early, which also keeps the division
                // below from using zero.
                if (order == null || order.PlannedQuantity <= 0)
                {
                    return;
                }

                // Keyed by order line number, each line keeps only the first lined-up location the
                // query returns for it.
                var linedUpLocations = new TordeniaDictionary<int, string>();
                using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, SboCommands.GetLinedUpLocations(order.ProductionLineCode, order.DocEntry), this.Connection))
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

                var consumeList = new Collection<ConsumeItemInfo>();
                foreach (TordeniaProductionOrderLine line in order.Lines)
                {
                    string linedUpLocationCode;
                    // Lines not marked as lined up, or with no lined-up location row, are not
                    // consumed here.
                    if (line.HasToBeLinedUp && linedUpLocations.TryGetValue(line.LineNum, out linedUpLocationCode))
                    {
                        // The line's share scales with what was produced; line planned 20, order
                        // planned 10 and 3 produced give 6.
                        double quantity = line.PlannedQuantity * quantityProduced / order.PlannedQuantity;
                        // A zero or negative share is skipped so nothing with no quantity is
                        // consumed.
                        if (quantity <= 0)
                        {
                            continue;
                        }

                        consumeList.Add(new ConsumeItemInfo
                        {
                            ItemCode = line.ItemCode,
                            LocationCode = linedUpLocationCode,
                            QuantityUsed = quantity,
                            LineNum = line.LineNum
                        });
                        // Recorded before ConsumeUsingLockedItems runs; with a null list nothing
                        // is recorded.
                        alreadyConsumedWithinTransaction?.Add(new InventoryItemInfo
                        {
                            ItemCode = line.ItemCode,
                            LocationCode = linedUpLocationCode,
                            Quantity = quantity
                        });
                    }
                }

                // An empty list makes no consume call at all.
                if (consumeList.Count > 0)
                {
                    this.ConsumeUsingLockedItems(order.ProductionLineCode, productionOrderDocEntry, consumeList, true);
                }
            }
        }

        #endregion

        #region Produce

        /// <summary>
        /// Splits the quantity over <paramref name="splitInNrOfLogUnits"/> logistic units (at least
        /// one): each gets the quantity divided and rounded to the item's decimals, the last one the
        /// rest; the second-unit quantity is split in the same ratio and the serial numbers are
        /// handed out in order.
        /// </summary>
        private List<InventoryItemInfo> GetSplittedLogisticUnitsQuantities(double quantityToProduce, double? quantityUom2ToProduce, int splitInNrOfLogUnits,
            TordeniaItemInfo itemInfo, Collection<string> listOfSerialNumbers)
        {
            // A split count of zero or less is treated as one unit.
            int numberOfUnits = Math.Max(1, splitInNrOfLogUnits);
            // Every unit except the last gets this rounded share; 9 over 3 units with 0 decimals
            // gives 3 each.
            double quantityPerUnit = FormattingHelper.RoundSAPDecimal(quantityToProduce / numberOfUnits, itemInfo.UomDecimals);
            var result = new List<InventoryItemInfo>();
            // The last unit gets what is left after the rounded shares, so the units add up to the
            // full quantity; 10 over 3 units with 2 decimals gives 3.33, 3.33 and 3.34.
            double quantityLeft = quantityToProduce;
            double? quantityUom2Left = quantityUom2ToProduce;
            int serialNumberIndex = 0;
            for (int unit = 1; unit <= numberOfUnits; unit++)
            {
                // Only the last unit rounds the remainder, which absorbs the rounding of the
                // others.
                double quantity = unit < numberOfUnits ? quantityPerUnit : FormattingHelper.RoundSAPDecimal(quantityLeft, itemInfo.UomDecimals);
                var produceItem = new InventoryItemInfo
                {
                    ItemCode = itemInfo.ItemCode,
                    Quantity = quantity
                };

                if (quantityUom2ToProduce.HasValue)
                {
                    // Earlier units take the second quantity in proportion; the last takes what is
                    // left. With 5 over quantities 3.33, 3.33 and 3.34 out of 10, that gives
                    // 1.665, 1.665 and 1.67. A zero quantity to produce gives the first unit all
                    // of it and the rest none.
                    produceItem.QuantityUom2 = unit < numberOfUnits && quantityToProduce != 0
                        ? quantityUom2ToProduce.Value * quantity / quantityToProduce
                        : quantityUom2Left;
                    // The running remainder is what the last unit receives.
                    quantityUom2Left -= produceItem.QuantityUom2;
                }

                if (listOfSerialNumbers != null && listOfSerialNumbers.Count > 0)
                {
                    produceItem.ListOfSerialNumbers = new Collection<string>();
                    // Serial numbers are handed out in list order, filling each earlier unit up to
                    // its quantity; the last unit takes all that remain. For example, 10 serial
                    // numbers over units of 3, 3 and 3 give 3, 3 and 4.
                    while (serialNumberIndex < listOfSerialNumbers.Count && (produceItem.ListOfSerialNumbers.Count < quantity || unit == numberOfUnits))
                    {
                        produceItem.ListOfSerialNumbers.Add(listOfSerialNumbers[serialNumberIndex]);
                        serialNumberIndex++;
                    }
                }

                // Subtracting the quantity actually assigned keeps the remainder exact for the
                // last unit.
                quantityLeft -= quantity;
                result.Add(produceItem);
            }
            return result;
        }

        /// <summary>
        /// Produces <paramref name="quantityToProduce"/> on one logistic unit and returns its
        /// identifier (null when none was used).
        /// </summary>
        public int? ProduceExtended(int productionOrderDocEntry, double quantityToProduce,
            string outputLocationCode, string warehouseCode, string logisticCarrierCode,
            int? luid, bool setLUID, bool? consumeLinedUpLocations,
            Collection<ItemTransactionalPackagingTypeInfo> listOfPackagingTypes, int? currentProductionBatch, TordeniaDictionary<string, GeneratedBatchAndBestBeforeDateInfo> batchInfo,
            Collection<string> listOfSerialNumbers, Collection<ItemTransactionalBatchAttributeInfo> listOfTransactionalBatchAttributeInfos,
            double? quantityUom2ToProduce, int? lineNumByProduct, ref List<InventoryItemInfo> alreadyConsumedWithinTransaction,
            ref List<InventoryItemInfo> alreadyProducedWithinTransaction, out List<int> createdReceipts)
        {
            // One entry carries the quantity, second quantity and serial numbers; no item code is
            // set here.
            var listOfItemsToProduce = new List<InventoryItemInfo>
            {
                new InventoryItemInfo
                {
                    Quantity = quantityToProduce,
                    QuantityUom2 = quantityUom2ToProduce,
                    ListOfSerialNumbers = listOfSerialNumbers
                }
            };

            // The list overload does the producing; logistic unit, batch and lined-up settings
            // pass through unchanged.
            List<int> createdLuids = this.ProduceExtended(productionOrderDocEntry, listOfItemsToProduce, outputLocationCode, warehouseCode, logisticCarrierCode, luid, setLUID,
                consumeLinedUpLocations, listOfPackagingTypes, currentProductionBatch, batchInfo, listOfTransactionalBatchAttributeInfos, lineNumByProduct,
                ref alreadyConsumedWithinTransaction, ref alreadyProducedWithinTransaction, out createdReceipts);

            // Only the first created logistic unit is returned; a null or empty list gives null.
            return createdLuids != null && createdLuids.Count > 0 ? createdLuids[0] : (int?)null;
        }

        #endregion
    }
}
