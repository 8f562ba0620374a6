/*
 * Turns a list of consumed items into goods-issue documents against a production order and, for
 * step lists, also books receipts for intermediate and leftover output products. Consume sorts
 * each entry's used and wasted quantities into up to three document buffers: used material, wasted
 * material and time registration. It adds one issue per non-empty buffer and returns the created
 * DocEntry values. ConsumeAndProduceStepList runs Consume, then ProduceIntermediateProducts, then
 * ProduceOutputProducts inside one outer transaction scope. Output rows can take their batch and
 * best-before date from the same consume list, so the call order matters.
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
using Fensanix.Sbo.Logex.Data.DataObjects.Definitions;
using Fensanix.Sbo.Logex.Data.Utilities;
using SAPbobsCOM;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Transactions;


namespace Fensanix.Sbo.Logex.Data.Providers
{
    /// <summary>
    /// provides methods for getting a collection of <see cref="TordeniaProductionOrder"/> objects and peforming data access operations over <see cref="TordeniaProductionOrder"/> objects   
    /// </summary>
    public partial class TordeniaProductionOrderProvider : SboProductionOrderProvider<TordeniaProductionOrder, TordeniaProductionOrderLine>
    {
        /// <summary>
        /// Consumes the specified product order doc entry.
        /// </summary>
        /// <param name="productionOrderDocEntry">The product order doc entry.</param>
        /// <param name="consumeList">The consume list.</param>
        public CreatedIssues Consume(int productionOrderDocEntry, IList<ConsumeItemInfo> consumeList, bool isTimeRegistration)
        {
            // Starts empty; each issue DocEntry is set only when that kind of issue is actually
            // added, so a caller can see which documents were created.
            CreatedIssues createdIssues=new CreatedIssues();

            // A null list returns the empty result at once, before the controller hook runs or any
            // transaction is opened.
            if (consumeList == null)
            {
                return createdIssues;
            }

            // Only non-time-registration calls have their list rebuilt through
            // ReCreateConsumeListForItemsWithSapSerialAndTrackLocation; time-registration lists
            // are used exactly as passed in.
            if (isTimeRegistration == false)
            {
                consumeList = this.ReCreateConsumeListForItemsWithSapSerialAndTrackLocation(consumeList);
            }

            // The controller may be null, so the hook is optional; when it exists it sees the
            // final list (after any rebuild) before any document is built.
            var controller = this.GetOnConsumeForProductionController(this.SboConnection);
            controller?.BeforeCreatingIssues(productionOrderDocEntry, consumeList);

            // All reads, serial updates and issue postings below run in one scope; Complete is
            // reached only if nothing throws, and disposing a System.Transactions scope without
            // Complete rolls it back.
            using (var scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                // If no order exists for the DocEntry, nothing is posted, but the scope still
                // completes and the empty result is returned.
                using (TordeniaProductionOrder tordeniaOrder = this.GetBO(productionOrderDocEntry))
                {
                    if (tordeniaOrder != null)
                    {
                        // The item, serial and OSE providers are created once per call and reused
                        // for every entry in the list.
                        TordeniaItemAllConnectionsProvider tordeniaItemProvider = new TordeniaItemAllConnectionsProvider(this.Connection);
                        TordeniaSerialNumberProvider serialNumberProvider = new TordeniaSerialNumberProvider(this.SboConnection);
                        // Filled as an out argument by each conversion below; each conversion
                        // overwrites the value left by the one before.
                        TordeniaDictionary<int, TordeniaDictionary<string, SerialNumberDetails>> listOfSerialNumbersResetToStockConsumeDic = null;

                        // Keyed by item code, so an item listed several times is stored once; the
                        // first lookup result is kept, and it is later passed to every issue
                        // conversion.
                        TordeniaDictionary<string, TordeniaItemInfo> itemsDic = new TordeniaDictionary<string, TordeniaItemInfo>();
                        // Three separate buffers, one per issue kind, so each non-empty buffer
                        // becomes its own production issue document.
                        DocumentInfo issueUsedMaterialDI = new DocumentInfo();
                        DocumentInfo issueWastedMaterialDI = new DocumentInfo();
                        DocumentInfo issueTimeRegistrationDI = new DocumentInfo();

                        // Resolves storage location codes to OSE warehouse info, which holds the
                        // SBO warehouse code used on the lines.
                        var oseProvider = new TordeniaOseProvider(this.Connection);
                        foreach (var consumeItem in consumeList)
                        {
                            // Can be null for an unknown item code; the code below falls back to
                            // the entry's own Warehouse and skips the serial checks in that case.
                            var item = tordeniaItemProvider.GetCachedItemInfo(consumeItem.ItemCode);
                            if (!itemsDic.ContainsKey(consumeItem.ItemCode))
                            {
                                itemsDic.Add(consumeItem.ItemCode, item);
                            }

                            // Shared between the used and wasted branches of the same entry, so a
                            // warehouse looked up for the used line is reused for the waste line.
                            TordeniaOseWarehouseInfo tordeniaWarehouseInfo = null;

                            // One entry can yield two lines: a used line and a waste line, each
                            // built only when its rounded quantity is positive.
                            double used = consumeItem.QuantityUsed;
                            double wasted = consumeItem.QuantityWaste;
                            // Quantities are rounded with Qty6DecPlaces before the check, so a
                            // value that rounds to zero produces no line.
                            if (FormattingHelper.RoundSAPDecimal(used, TordeniaConstants.Qty6DecPlaces) > 0)
                            {
                                var documentLineInfo = new DocumentLineInfo();

                                // The base link to the order is set for plain material lines, or
                                // for any line when the order is not Special. Example: a resource
                                // on a Special order gets no BaseEntry or BaseType and later goes
                                // to the time-registration issue.
                                if ((!consumeItem.IsResource && (item == null || !item.UseForTimeRegistration)) || tordeniaOrder.Type != SboProductionOrderType.Special)
                                {
                                    documentLineInfo.BaseEntry = tordeniaOrder.DocEntry;
                                    documentLineInfo.BaseType = SboLinkDocumentType.ProductionOrder;
                                    // BaseLine is only ever set for non-Special orders; Special
                                    // orders keep the base entry but no base line.
                                    if (tordeniaOrder.Type != SboProductionOrderType.Special)
                                    {
                                        // An explicit LineNum wins; otherwise the line is looked
                                        // up by item code on the order.
                                        documentLineInfo.BaseLine = consumeItem.LineNum ?? this.GetLineNumFromItemCode(tordeniaOrder, consumeItem.ItemCode); ;
                                    }
                                }
                                // Optional fields are copied only when present, so the line's own
                                // defaults stay in place for missing values.
                                if (consumeItem.BestBeforeDate != null)
                                {
                                    documentLineInfo.BestBeforeDate = consumeItem.BestBeforeDate.Value;
                                }
                                if (string.IsNullOrEmpty(consumeItem.BatchNumber1) == false)
                                {
                                    documentLineInfo.BatchNumber1 = consumeItem.BatchNumber1;
                                }
                                if (string.IsNullOrEmpty(consumeItem.BatchNumber2) == false)
                                {
                                    documentLineInfo.BatchNumber2 = consumeItem.BatchNumber2;
                                }
                                if (consumeItem.LogisticUnitIdentKey!=null)
                                {
                                    documentLineInfo.LogisticUnitIdentKey = consumeItem.LogisticUnitIdentKey.Value;
                                }
                                // SSCC is always copied on used lines, unlike the waste branch,
                                // where it is copied only when a logistic unit key is present.
                                documentLineInfo.SSCC = consumeItem.SSCC;
                                documentLineInfo.QualityStatusCode = consumeItem.QualityStatusCode;
                                documentLineInfo.Quantity = used;
                                documentLineInfo.QuantityPerUom = 1;
                                // An empty location is stored as null here; the waste branch
                                // copies LocationCode as it is.
                                documentLineInfo.StorageLocationCode = string.IsNullOrEmpty(consumeItem.LocationCode) ? null : consumeItem.LocationCode;
                                documentLineInfo.QuantityUom2 = consumeItem.QuantityUom2Used;
                                // An unknown item gets an empty second unit of measure rather than
                                // null.
                                documentLineInfo.Uom2 = (item is null) ? "" : item.Uom2;

                                // The warehouse comes from one of three sources: the order line
                                // for SBO-stock-only items, the OSE mapping of the storage
                                // location for other known items, or the entry's own Warehouse for
                                // unknown items.
                                if (item != null)
                                {
                                    // The loop does not break, so when the item appears on several
                                    // order lines the last matching line's warehouse is used; with
                                    // no match the warehouse stays unset.
                                    if (consumeItem.SboStockOnly)
                                    {
                                        foreach (TordeniaProductionOrderLine tordeniaLine in tordeniaOrder.Lines)
                                        {
                                            if (tordeniaLine.ItemCode == consumeItem.ItemCode)
                                            {
                                                documentLineInfo.WarehouseCode = tordeniaLine.Warehouse;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Only this branch fills tordeniaWarehouseInfo, which lets
                                        // the waste branch skip a second lookup for the same
                                        // entry.
                                        tordeniaWarehouseInfo = oseProvider.GetTordeniaWarehouseInfo(documentLineInfo.StorageLocationCode);
                                        documentLineInfo.WarehouseCode = tordeniaWarehouseInfo.SboWarehouseCode;
                                    }
                                }
                                else
                                {
                                    // The item cache gave no info, so the warehouse given on the
                                    // consume entry is taken as it stands.
                                    documentLineInfo.WarehouseCode = consumeItem.Warehouse;
                                }

                                documentLineInfo.ItemCode = consumeItem.ItemCode;
                                documentLineInfo.ItemDescription = consumeItem.ItemDescription;
                                // The same dictionary of serial numbers is assigned to the line;
                                // its keys are the serial numbers checked and reconciled below.
                                documentLineInfo.ListOfSerialNumbers = consumeItem.ListOfSerialNumbersUsed;

                                if (item != null)
                                    {
                                        // Serials managed only on the Tordenia side (no SAP serial
                                        // number) are handled by calling SetInStock with false for
                                        // the TordeniaInternalKey of each used serial.
                                        if (item.HasSAPSerialNumber == false && consumeItem.ListOfSerialNumbersUsed != null && consumeItem.ListOfSerialNumbersUsed.Count > 0)
                                        {
                                            var listOfTordeniaInternalKeysToUpdate = new Collection<int>();
                                            foreach (var serialNumberDetail in consumeItem.ListOfSerialNumbersUsed.Values)
                                            {
                                                listOfTordeniaInternalKeysToUpdate.Add(serialNumberDetail.TordeniaInternalKey);
                                            }

                                            // This write runs inside the outer transaction scope,
                                            // so it is rolled back if a later issue posting
                                            // throws.
                                            serialNumberProvider.SetInStock(listOfTordeniaInternalKeysToUpdate, false);
                                        }

                                        // SAP-serialized items managed on every transaction need
                                        // one serial per unit and every serial must exist in SAP
                                        // before the issue is posted.
                                        if (item.HasSAPSerialNumber && item.ManageMethod == SboItemManageMethod.OnEveryTransaction)
                                        {
                                            // The serial count is compared with the double
                                            // quantity. Example: 3 serials with quantity 3 pass; 3
                                            // serials with quantity 2.5 or 4 throw, and nothing is
                                            // posted.
                                            if (documentLineInfo.ListOfSerialNumbers.Keys.Count != documentLineInfo.Quantity)
                                            {
                                                throw new Exception(string.Format("Number of existing serial numbers ({0}) does not match the quantity to issue ({1}) for item {2}",
                                                    documentLineInfo.ListOfSerialNumbers.Keys.Count, documentLineInfo.Quantity, documentLineInfo.ItemCode));
                                            }

                                            // Copied into a new list so that removing found
                                            // serials does not change the line's serial
                                            // dictionary.
                                            var serialNumbersToIssue = new List<string>(documentLineInfo.ListOfSerialNumbers.Keys); //to preserve keys
                                            // Every serial returned by this query as an existing
                                            // DistNumber is removed, leaving only serials unknown
                                            // to SAP. Example: issuing A, B and C when the query
                                            // returns A and C leaves only B.
                                            var commandText = SboCommands.GetQueryGetExistingSAPSerialNumbers(consumeItem.ItemCode, serialNumbersToIssue, this.Connection.DbCultureInfo, this.Connection.DbTool);
                                            using (ISboRecordset recordset = SboRecordsetHelper.RunQuery(s_log, commandText, this.Connection, null))
                                            {
                                                // The recordset is read forward until EoF; MoveNext
                                                // at the end of the loop body moves to the next row.
                                                while (recordset.EoF == false)
                                                {
                                                    var distNumber = recordset.GetTypedValue<string>("DistNumber");
                                                    if (serialNumbersToIssue.Contains(distNumber))
                                                    {
                                                        serialNumbersToIssue.Remove(distNumber);
                                                    }
                                                    recordset.MoveNext();
                                                }
                                            }

                                            // Holds distinct AbsEntry values; duplicates returned
                                            // by the query are skipped.
                                            var producedSNdocuments = new List<int>();
                                            // Only when some serials are missing are document
                                            // references looked up, with the number of missing
                                            // serials passed to the query, and then handed to
                                            // UpdateSerialNumbers along with those serials.
                                            if (serialNumbersToIssue.Count > 0)
                                            {
                                                commandText = SboCommands.GetQueryGetDocumentReferencesToUpdateSerialNumbers(consumeItem.ItemCode, documentLineInfo.WarehouseCode, serialNumbersToIssue.Count, this.Connection.DbCultureInfo, this.Connection.DbTool);
                                                using (ISboRecordset recordset = SboRecordsetHelper.RunQuery(s_log, commandText, this.Connection, null))
                                                {
                                                    while (recordset.EoF == false)
                                                    {
                                                        var absEntry = recordset.GetTypedValue<int>("AbsEntry");
                                                        // Several rows can share one AbsEntry, so each value
                                                        // is added only once.
                                                        if (producedSNdocuments.Contains(absEntry) == false)
                                                        {
                                                            producedSNdocuments.Add(absEntry);
                                                        }
                                                        recordset.MoveNext();
                                                    }
                                                }

                                                // The SAP serial provider uses the SBO connection,
                                                // while the queries above use the data connection.
                                                SboSerialNumberDetailProvider serialNumberProviderSAP = new SboSerialNumberDetailProvider(this.SboConnection);
                                                serialNumberProviderSAP.UpdateSerialNumbers(producedSNdocuments, serialNumbersToIssue, true);
                                            }
                                        }
                                    }

                                    // Resource and time-registration lines go to the
                                    // time-registration issue only on Special orders; on other
                                    // orders they join the used-material issue like plain
                                    // material.
                                    if (consumeItem.IsResource || (item != null && item.UseForTimeRegistration))
                                    {
                                        // This matches the base-link rule above: the lines sent
                                        // here on a Special order are the ones left without
                                        // BaseEntry.
                                        if (tordeniaOrder.Type == SboProductionOrderType.Special)
                                        {
                                            issueTimeRegistrationDI.DocumentLines.Add(documentLineInfo);
                                        }
                                        else
                                        {
                                            issueUsedMaterialDI.DocumentLines.Add(documentLineInfo);
                                        }
                                    }
                                    else
                                    {
                                        issueUsedMaterialDI.DocumentLines.Add(documentLineInfo);
                                    }
                                    
                                    // These Tordenia tracking fields are assigned after the line
                                    // has been added to its buffer, and they are the same for all
                                    // three issue kinds apart from IsWaste.
                                    documentLineInfo.ProductionBatch = tordeniaOrder.CurrentProductionBatch;
                                    documentLineInfo.IsWaste = false;
                                    documentLineInfo.TordeniaBaseEntry = tordeniaOrder.DocEntry;
                                    // The link type is stored as the numeric enum value formatted
                                    // as an invariant-culture string.
                                    documentLineInfo.TordeniaBaseType = Convert.ToInt32(SboLinkDocumentType.ProductionOrder).ToString(CultureInfo.InvariantCulture);
                                    // The Tordenia base line is set whenever the line is a
                                    // resource or time-registration line, or the order is not
                                    // Deviated; only plain material lines on a Deviated order are
                                    // left without it.
                                    if (consumeItem.IsResource || (item != null && item.UseForTimeRegistration) || tordeniaOrder.Type != SboProductionOrderType.Special)
                                    {
                                        documentLineInfo.TordeniaBaseLine = consumeItem.LineNum ?? this.GetLineNumFromItemCode(tordeniaOrder, consumeItem.ItemCode);
                                    }
                            }
                            // Unlike the used branch, every waste line is always linked to the
                            // order and always goes to the wasted-material issue, even for
                            // resources.
                            if (FormattingHelper.RoundSAPDecimal(wasted, TordeniaConstants.Qty6DecPlaces) > 0)
                            {
                                var documentLineInfo = new DocumentLineInfo();

                                // BaseEntry and BaseType are set with no condition here, while
                                // BaseLine still depends on the order not being Special.
                                documentLineInfo.BaseEntry = tordeniaOrder.DocEntry;
                                documentLineInfo.BaseType = SboLinkDocumentType.ProductionOrder;
                                if (tordeniaOrder.Type != SboProductionOrderType.Special)
                                {
                                    documentLineInfo.BaseLine = consumeItem.LineNum ?? this.GetLineNumFromItemCode(tordeniaOrder, consumeItem.ItemCode); ;
                                }
                                if (consumeItem.BestBeforeDate != null)
                                {
                                    documentLineInfo.BestBeforeDate = consumeItem.BestBeforeDate;
                                }
                                if (string.IsNullOrEmpty(consumeItem.BatchNumber1) == false)
                                {
                                    documentLineInfo.BatchNumber1 = consumeItem.BatchNumber1;
                                }
                                if (string.IsNullOrEmpty(consumeItem.BatchNumber2) == false)
                                {
                                    documentLineInfo.BatchNumber2 = consumeItem.BatchNumber2;
                                }
                                // SSCC is copied only together with the logistic unit key, so a
                                // waste line without a key carries no SSCC.
                                if (consumeItem.LogisticUnitIdentKey != null)
                                {
                                    documentLineInfo.LogisticUnitIdentKey = consumeItem.LogisticUnitIdentKey;
                                    documentLineInfo.SSCC = consumeItem.SSCC;
                                }
                                documentLineInfo.QualityStatusCode = consumeItem.QualityStatusCode;
                                documentLineInfo.Quantity = wasted;
                                documentLineInfo.QuantityPerUom = 1;
                                // The location code is copied unchanged, so an empty string stays
                                // empty instead of becoming null.
                                documentLineInfo.StorageLocationCode = consumeItem.LocationCode;
                                documentLineInfo.QuantityUom2 = consumeItem.QuantityUom2Waste;
                                documentLineInfo.Uom2 = (item is null) ? "" : item.Uom2;

                                // The warehouse lookup runs only if the used branch did not
                                // already fill tordeniaWarehouseInfo; for unknown items and
                                // SBO-stock-only items it is looked up here from the location.
                                if (tordeniaWarehouseInfo == null)
                                {
                                    tordeniaWarehouseInfo = oseProvider.GetTordeniaWarehouseInfo(documentLineInfo.StorageLocationCode);
                                }

                                // The waste warehouse always comes from the OSE mapping, never
                                // from the order line or from the entry's Warehouse.
                                documentLineInfo.WarehouseCode = tordeniaWarehouseInfo.SboWarehouseCode;
                                documentLineInfo.ItemCode = consumeItem.ItemCode;
                                documentLineInfo.ItemDescription = consumeItem.ItemDescription;
                                // Added before the tracking fields below are set, just as on the
                                // used path.
                                issueWastedMaterialDI.DocumentLines.Add(documentLineInfo);

                                // IsWaste is true here, which is the only tracking value that
                                // differs from the used line.
                                documentLineInfo.ProductionBatch = tordeniaOrder.CurrentProductionBatch;
                                documentLineInfo.IsWaste = true;
                                documentLineInfo.TordeniaBaseEntry = tordeniaOrder.DocEntry;
                                documentLineInfo.TordeniaBaseType = Convert.ToInt32(SboLinkDocumentType.ProductionOrder).ToString(CultureInfo.InvariantCulture);
                                if (consumeItem.IsResource || (item != null && item.UseForTimeRegistration) || tordeniaOrder.Type != SboProductionOrderType.Special)
                                {
                                    // An explicit LineNum wins; otherwise the line number is
                                    // looked up on the order by item code.
                                    documentLineInfo.TordeniaBaseLine = consumeItem.LineNum ?? this.GetLineNumFromItemCode(tordeniaOrder, consumeItem.ItemCode);
                                }
                            }
                        }

                        // Set once any issue is posted, so SetNextRun runs only when at least one
                        // document was created.
                        bool areProductionSteps = false;
                        // Issues are posted in a fixed order: used material, then wasted material,
                        // then time registration; a failure stops the later ones and rolls back
                        // the scope.
                        if (issueUsedMaterialDI.DocumentLines.Count > 0)
                        {
                            // The item dictionary built in the loop is passed to the conversion.
                            var xmlIssueUsedMaterial = this.ConvertDocumentInfoToTordeniaXmlProductionIssue(issueUsedMaterialDI, itemsDic, out listOfSerialNumbersResetToStockConsumeDic);
                            // Item code and description are cleared only on lines that point to
                            // the production order; unlinked lines keep them.
                            this.RemoveItemDetailsFromIssue(xmlIssueUsedMaterial);
                            DocumentRef docRef = this.AddProductionIssue(xmlIssueUsedMaterial);
                            createdIssues.IssueUsedMaterialDocEntry = docRef.DocEntry;
                            areProductionSteps = true;
                        }

                        if (issueWastedMaterialDI.DocumentLines.Count > 0)
                        {
                            // Same three steps as for used material: convert with the shared item
                            // dictionary, clear item details on linked lines, then post.
                            var xmlIssueWastedMaterial = this.ConvertDocumentInfoToTordeniaXmlProductionIssue(issueWastedMaterialDI, itemsDic, out listOfSerialNumbersResetToStockConsumeDic);
                            this.RemoveItemDetailsFromIssue(xmlIssueWastedMaterial);
                            DocumentRef docRef = this.AddProductionIssue(xmlIssueWastedMaterial);
                            createdIssues.IssueWastedMaterialDocEntry = docRef.DocEntry;
                            areProductionSteps = true;
                        }

                        if (issueTimeRegistrationDI.DocumentLines.Count > 0)
                        {
                            // Only Special orders can fill this buffer, because other orders send
                            // resource lines to the used-material issue.
                            var xmlIssueTimeRegistration = this.ConvertDocumentInfoToTordeniaXmlProductionIssue(issueTimeRegistrationDI, itemsDic, out listOfSerialNumbersResetToStockConsumeDic);
                            this.RemoveItemDetailsFromIssue(xmlIssueTimeRegistration);
                            DocumentRef docRef = this.AddProductionIssue(xmlIssueTimeRegistration);
                            createdIssues.IssueTimeRegistrationDocEntry = docRef.DocEntry;
                            areProductionSteps = true;
                        }

                        // Runs inside the same scope as the postings, so it is undone together
                        // with them on failure.
                        if (areProductionSteps)
                        {
                            this.SetNextRun(productionOrderDocEntry);
                        }
                    }
                }
                // Reached even when the order was not found, so that case commits an empty
                // transaction rather than throwing.
                scope.Complete();
            }

            // Issue kinds that had no lines leave their DocEntry property at its default.
            return createdIssues;
        }

        /// <summary>
        /// Removes the details of the item
        /// </summary>
        private void RemoveItemDetailsFromIssue(TordeniaXmlProductionIssue issue)
        {
            // Works on the serialized business object, so it must run after conversion and before
            // AddProductionIssue.
            foreach (var line in issue.BO.Document_Lines)
            {
                // BaseType is stored as a long on the XML line, so the enum is cast before
                // comparing.
                if (line.BaseType == (long)SboLinkDocumentType.ProductionOrder)
                {
                    line.ItemCode = null;
                    line.ItemDescription = null;
                }
            }
        }

        /// <summary>
        /// Consumes and produce list.
        /// </summary>
        /// <param name="productionOrderDocEntry">The product order doc entry.</param>
        /// <param name="consumeList">The consume list.</param>
        /// <param name="listOfIntermediateProducts">The intermediate produce dico.</param>
        /// <param name="outputListToProduce">The list of output products.</param>
        /// <param name="outputLocationCode">The output location code.</param>
        /// <param name="warehouseCode">The warehouse code.</param>
        /// <returns>Collection of <see cref="int"/>.</returns>
        public Collection<int> ConsumeAndProduceStepList(int productionOrderDocEntry, Collection<ConsumeItemInfo> consumeList, TordeniaDictionary<string, double> listOfIntermediateProducts, Collection<ProductionOrderStepListOutput> outputListToProduce, string outputLocationCode, string warehouseCode)
        {
            // Consume, then intermediate receipts, then output receipts; each step opens its own
            // scope from GetNewTransactionScope inside this outer one.
            Collection<int> retCollection = new Collection<int>();

            // Complete is called only after all three steps return; an exception in any step skips
            // it, and disposing the outer scope without Complete rolls it back.
            using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                //Consume
                this.Consume(productionOrderDocEntry, consumeList, false);

                //Intermediate  
                this.ProduceIntermediateProducts(productionOrderDocEntry, listOfIntermediateProducts, outputLocationCode, warehouseCode);

                //Output
                this.ProduceOutputProducts(productionOrderDocEntry, outputListToProduce, outputLocationCode, warehouseCode, consumeList);
                // The same consumeList object given to Consume is passed to the output step, so
                // output rows can take batch and date values from it.
                scope.Complete();
            }

            return retCollection;
        }

        private void ProduceIntermediateProducts(int productionOrderDocEntry, TordeniaDictionary<string, double> listOfIntermediateProducts, string outputLocationCode, string warehouseCode)
        {
            // The warehouse lookup below runs before the scope opens and resolves warehouseCode
            // once, so every intermediate line gets the same SBO warehouse.
            var tordeniaItemProvider = new TordeniaItemAllConnectionsProvider(this.Connection);
            var oseProvider = new TordeniaOseProvider(this.Connection);
            // warehouseCode is passed where a storage location code is passed elsewhere in this
            // file; the result supplies SboWarehouseCode for all lines.
            TordeniaOseWarehouseInfo tordeniaOseWarehouseInfoObject = oseProvider.GetTordeniaWarehouseInfo(warehouseCode);

            // A missing order leaves the receipt unbuilt, but the scope still completes.
            using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                using (TordeniaProductionOrder tordeniaOrder = this.GetBO(productionOrderDocEntry))
                {
                    if (tordeniaOrder != null)
                    {
                        var productionReceiptProvider = new TordeniaProductionReceiptProvider(this.SboConnection);

                        // One receipt collects every intermediate product; GetNewAddedDocument
                        // prepares the business object before lines are added.
                        var selectedXmlProductionReceipt = new TordeniaXmlProductionReceipt();
                        selectedXmlProductionReceipt.GetNewAddedDocument();

                        // These three accumulators start null and are passed by ref to each
                        // AddDocumentLineInfoToBOMBO call, so state built for one line carries
                        // over to the next.
                        TordeniaDictionary<int, TordeniaDictionary<string, SerialNumberDetails>> listOfSerialNumbersResetToStockConsumeDic = null;
                        TordeniaDictionary<int, TordeniaDictionary<string, Collection<ReasonInfo>>> listOfReasons = null;
                        TordeniaDictionary<string, TordeniaBOMBODocumentLinesRow> consumptionLines = null;
                        // Each entry maps an item code to the quantity to receive; an empty
                        // dictionary adds no lines and so no receipt.
                        foreach (var item in listOfIntermediateProducts)
                        {
                            var documentLineInfo = new DocumentLineInfo();
                            TordeniaItemInfo itemInfo;
                            // The quality status and the item info used below both come from this
                            // one call.
                            documentLineInfo.QualityStatusCode = tordeniaItemProvider.GetQualityStatusCodeProduction(item.Key, out itemInfo);

                            bool dateWasGenerated;
                            // A batch number is generated per line only when the item is
                            // batch-managed; the date-generated flag is not used.
                            if (itemInfo.HasBatchnumber)
                            {
                                documentLineInfo.BatchNumber1 = this.GenerateBatchNumberForProduction(productionOrderDocEntry, out dateWasGenerated);
                            }

                            // A best-before date is likewise generated from the production order
                            // only when the item needs one.
                            if (itemInfo.HasBestBeforeDate)
                            {
                                documentLineInfo.BestBeforeDate = this.GenerateBestBeforeDateForProduction(productionOrderDocEntry, out dateWasGenerated);
                            }

                            documentLineInfo.ItemCode = itemInfo.ItemCode;
                            documentLineInfo.ItemDescription = itemInfo.Description;
                            documentLineInfo.Quantity = item.Value;
                            documentLineInfo.QuantityPerUom = 1;
                            // Quantities are taken in the item's inventory unit, with
                            // QuantityPerUom fixed at 1.
                            documentLineInfo.Uom = itemInfo.InventoryUom;
                            documentLineInfo.StorageLocationCode = outputLocationCode;
                            // All lines share the output storage location and the warehouse
                            // resolved before the scope.
                            documentLineInfo.WarehouseCode = tordeniaOseWarehouseInfoObject.SboWarehouseCode;

                            // The object type of the receipt business object is passed as an int;
                            // the returned row is the line just added, so the order references can
                            // be set on it.
                            TordeniaBOMBODocumentLinesRow currentLine = DocumentInfoHelper.AddDocumentLineInfoToBOMBO(
                                                                    documentLineInfo,
                                                                    (int)selectedXmlProductionReceipt.BO.AdmInfo.Object,
                                                                    selectedXmlProductionReceipt.BO.Document_Lines,
                                                                    null, //listOfSelectedMappedFieldDescriptions,
                                                                    null, //listOfSelectedItemCustomFields,
                                                                    this.Connection,
                                                                    null,
                                                                    ref listOfSerialNumbersResetToStockConsumeDic,
                                                                    ref listOfReasons,
                                                                    ref consumptionLines,
                                                                    true);
                            // Links the receipt line back to the order by DocEntry.
                            currentLine.U_TORDENIA_PRDE = tordeniaOrder.DocEntry;
                            // The order line number is found by item code, because the
                            // intermediate dictionary carries no line numbers.
                            currentLine.U_TORDENIA_PRDL = this.GetLineNumFromItemCode(tordeniaOrder, item.Key);
                        }

                        // A receipt is posted only when at least one line was added.
                        if (selectedXmlProductionReceipt.BO.Document_Lines.Count > 0)
                        {
                            productionReceiptProvider.AddProductionReceipt(selectedXmlProductionReceipt, null);
                        }
                    }
                }

                // Reached even when the order was not found.
                scope.Complete();
            }
        }

        private void ProduceOutputProducts(int productionOrderDocEntry, Collection<ProductionOrderStepListOutput> listOfOutputProducts, string outputLocationCode, string warehouseCode, Collection<ConsumeItemInfo> consumeList)
        {
            var tordeniaItemProvider = new TordeniaItemAllConnectionsProvider(this.Connection);
            var oseProvider = new TordeniaOseProvider(this.Connection);
            // Resolved once from warehouseCode before the scope opens, just as for intermediate
            // products.
            TordeniaOseWarehouseInfo tordeniaOseWarehouseInfoObject = oseProvider.GetTordeniaWarehouseInfo(warehouseCode);

            using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                using (TordeniaProductionOrder tordeniaOrder = this.GetBO(productionOrderDocEntry))
                {
                    if (tordeniaOrder != null)
                    {
                        var productionReceiptProvider = new TordeniaProductionReceiptProvider(this.SboConnection);

                        var selectedXmlProductionReceipt = new TordeniaXmlProductionReceipt();
                        selectedXmlProductionReceipt.GetNewAddedDocument();

                        TordeniaDictionary<int, TordeniaDictionary<string, SerialNumberDetails>> listOfSerialNumbersResetToStockConsumeDic = null;
                        TordeniaDictionary<int, TordeniaDictionary<string, Collection<ReasonInfo>>> listOfReasons = null;
                        TordeniaDictionary<string, TordeniaBOMBODocumentLinesRow> consumptionLines = null;

                        foreach (var outputRow in listOfOutputProducts)
                        {
                            // Only Rest rows become receipt lines here; rows of other types are
                            // skipped.
                            if (outputRow.Type == ProductionOrderStepListOutputType.Rest)
                            {
                                var documentLineInfo = new DocumentLineInfo();
                                TordeniaItemInfo itemInfo;
                                // Gives the quality status and the item info that decide whether a
                                // date and batch are needed.
                                documentLineInfo.QualityStatusCode = tordeniaItemProvider.GetQualityStatusCodeProduction(outputRow.ItemCode, out itemInfo);

                                // Stays null unless a date or batch is needed; once found it
                                // serves both, so the list is searched at most once per row.
                                ConsumeItemInfo item = null;
                                // The best-before date comes from the consumed entry found for
                                // OutputForItemCode; if none is found it falls back to the output
                                // item's production best-before date.
                                if (itemInfo.HasBestBeforeDate)
                                {
                                    item = this.GetEarliestBestBeforeDateOrBatchFromList(outputRow.OutputForItemCode, consumeList);
                                    // Example: if the consumed entry for the OutputForItemCode has
                                    // a best-before date, the Rest output takes that date; if no
                                    // entry is found or its date is null, the item provider's
                                    // production date is used.
                                    documentLineInfo.BestBeforeDate = item?.BestBeforeDate ?? tordeniaItemProvider.GetProductionBestBeforeDate(outputRow.ItemCode);
                                }

                                // Batch-managed output reuses the batch of the consumed entry
                                // found for OutputForItemCode, so leftover stock keeps the batch
                                // of the material it came from.
                                if (itemInfo.HasBatchnumber)
                                {
                                    // Searched here only when the best-before branch did not
                                    // already run the search.
                                    if (item == null)
                                    {
                                        item = this.GetEarliestBestBeforeDateOrBatchFromList(outputRow.OutputForItemCode, consumeList);
                                    }

                                    // With no matching consumed entry, a new batch is generated
                                    // from the production order instead.
                                    if (item == null)
                                    {
                                        bool dateWasGenerated;
                                        documentLineInfo.BatchNumber1 = this.GenerateBatchNumberForProduction(productionOrderDocEntry, out dateWasGenerated);
                                    }
                                    else
                                    {
                                        // Copies BatchNumber1 as it stands on the consumed entry.
                                        documentLineInfo.BatchNumber1 = item.BatchNumber1;
                                    }
                                }

                                documentLineInfo.ItemCode = outputRow.ItemCode;
                                documentLineInfo.ItemDescription = itemInfo.Description;
                                documentLineInfo.Quantity = outputRow.Quantity;
                                documentLineInfo.QuantityPerUom = 1;
                                documentLineInfo.Uom = itemInfo.InventoryUom;
                                documentLineInfo.StorageLocationCode = outputLocationCode;
                                documentLineInfo.WarehouseCode = tordeniaOseWarehouseInfoObject.SboWarehouseCode;

                                // Uses the same by-ref accumulators across all Rest rows of this
                                // receipt.
                                TordeniaBOMBODocumentLinesRow currentLine = DocumentInfoHelper.AddDocumentLineInfoToBOMBO(
                                                                        documentLineInfo,
                                                                        (int)selectedXmlProductionReceipt.BO.AdmInfo.Object,
                                                                        selectedXmlProductionReceipt.BO.Document_Lines,
                                                                        null, //listOfSelectedMappedFieldDescriptions,
                                                                        null, //listOfSelectedItemCustomFields,
                                                                        this.Connection,
                                                                        null,
                                                                        ref listOfSerialNumbersResetToStockConsumeDic,
                                                                        ref listOfReasons,
                                                                        ref consumptionLines,
                                                                        true);

                                // Only the order DocEntry is set on output lines; unlike
                                // intermediate lines, no order line number is set.
                                currentLine.U_TORDENIA_PRDE = tordeniaOrder.DocEntry;
                            }
                        }

                        // With no Rest rows there are no lines, and no receipt is posted.
                        if (selectedXmlProductionReceipt.BO.Document_Lines.Count > 0)
                        {
                            productionReceiptProvider.AddProductionReceipt(selectedXmlProductionReceipt, null);
                        }
                    }
                }
                // Completes this inner scope; the data is committed only if the outer scope in
                // ConsumeAndProduceStepList also completes.
                scope.Complete();
            }
        }
    }
}
