/*
 * Posts consumption against a production order and, for step lists, the receipts that follow it.
 * Consume sorts each consume entry's used quantity into either an issue-for-production document or
 * a time-registration document, and its waste quantity into a separate waste document. It then
 * posts each document that received lines and returns their doc entries. ConsumeAndProduceStepList
 * runs Consume first, then a receipt for intermediate products, then a receipt for output
 * products, all inside one outer transaction scope. The output receipt reuses the caller's consume
 * list to pick batch numbers and best-before dates. Each posting method opens its own transaction
 * scope and completes it only when it finishes without an exception.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Transactions;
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

namespace Fensanix.Sbo.Logex.Data.Providers
{
    /// <summary>
    /// Provides methods for managing production orders within SAP.
    /// </summary>
    public partial class TordeniaProductionOrderProvider : SboProductionOrderProvider<TordeniaProductionOrder, TordeniaProductionOrderLine>
    {
        /// <summary>
        /// Consume on production order.
        /// </summary>
        /// <param name="productionOrderDocEntry">The production order doc entry.</param>
        /// <param name="consumeList">The consume list.</param>
        /// <returns></returns>
        public CreatedIssues Consume(int productionOrderDocEntry, IList<ConsumeItemInfo> consumeList, bool isTimeRegistration)
        {
            // The result starts empty, and a doc entry is filled in only for a document that is
            // actually posted. A null list returns here before any hook or transaction runs. An
            // empty list still opens the scope, but it creates nothing and skips SetNextRun.
            CreatedIssues createdDocs = new CreatedIssues();
            if (consumeList == null) { return createdDocs; }
            //If it is Time consumption, do not change the Consume list. Simply, consume needed quantity.
            if (!isTimeRegistration)
            {
                //This line recreates new consume list, because when issuing material from the warehouse, it does not need to read serial
                //numbers and track locations from the items that admit serial numbers or track locations in SAP.
                consumeList = ReCreateConsumeListForItemsWithSapSerialAndTrackLocation(consumeList);
            }

            // The hook runs before the transaction scope opens and receives the list after any
            // rebuild above. When no controller is returned, the null-conditional call skips it.
            GetOnConsumeForProductionController(SboConnection)?.BeforeCreatingIssues(productionOrderDocEntry, consumeList);

            // Every serial-number update and document post below runs inside this scope. An
            // exception, such as the serial count mismatch further down, leaves the scope without
            // Complete, so the work done in it is not committed.
            using (TransactionScope ts = TordeniaDbConnection.GetNewTransactionScope())
            {
                // When GetBO returns null, the scope still completes and the empty result is
                // returned with no documents posted.
                using (TordeniaProductionOrder productionOrderBO = GetBO(productionOrderDocEntry))
                {
                    if (productionOrderBO != null)
                    {
                        TordeniaItemAllConnectionsProvider itemProvider = new TordeniaItemAllConnectionsProvider(Connection);
                        TordeniaSerialNumberProvider snProvider = new TordeniaSerialNumberProvider((TordeniaDbConnection)SboConnection);
                        TordeniaDictionary<int, TordeniaDictionary<string, SerialNumberDetails>> existingSnTimeRegistration;
                        // Maps each item code to the item info fetched first for it, so a
                        // duplicate item code in the list is not added twice. A null info is
                        // stored as well. The same map is passed to every document conversion
                        // after the loop.
                        TordeniaDictionary<string, TordeniaItemInfo> itemInfoList = new TordeniaDictionary<string, TordeniaItemInfo>();
                        // Used and wasted material go to two separate issue documents, so one
                        // consume entry can add a line to each.
                        DocumentInfo documentIssueUsedMaterial = new DocumentInfo();
                        DocumentInfo documentIssueWastedMaterial = new DocumentInfo();
                        //For time registration
                        DocumentInfo documentTimeRegistration = new DocumentInfo();
                        // Resolves storage location codes to warehouse info for used lines that
                        // are not SBO-stock-only, and for waste lines.
                        TordeniaOseProvider wareHouseProvider = new TordeniaOseProvider(Connection);

                        // Each entry is handled twice and independently: its used quantity may add
                        // a line to the issue or time-registration document, and its waste
                        // quantity may add a line to the waste document.
                        foreach (ConsumeItemInfo consume in consumeList)
                        {
                            //Get item info and cache it into itemInfoList
                            TordeniaItemInfo itemInfo = itemProvider.GetCachedItemInfo(consume.ItemCode);
                            if (!itemInfoList.ContainsKey(consume.ItemCode))
                            {
                                itemInfoList.Add(consume.ItemCode, itemInfo);
                            }

                            // Reset for every entry. It is set only on the used path of a
                            // non-SBO-stock-only item that has item info, and the waste path
                            // reuses it when present.
                            TordeniaOseWarehouseInfo onProdWarehouse = null;

                            // Rounding is used only for the greater-than-zero tests. The stored
                            // line quantities are these raw values.
                            double issuedQuantity = consume.QuantityUsed;
                            double wastedQuantity = consume.QuantityWaste;
                            //A positive issue occurs when there is a positive quantity.
                            if (FormattingHelper.RoundSAPDecimal(issuedQuantity) > 0)
                            {
                                // The base link to the order is set only for lines that do not go
                                // to time registration. For example, a resource on a Standard
                                // order gets no BaseEntry and goes to time registration. The same
                                // resource on a non-Standard order gets BaseEntry, BaseType and
                                // BaseLine and goes to the issue document.
                                DocumentLineInfo positiveIssue = new DocumentLineInfo();
                                // if item is resource, it goes to time registration document = time registration
                                // if item is not resource and has time registration checkbox checked - it goes to time registration and not to Issue For Production
                                // if item is not time registration, it goes to issue for production, unless it is ordinary production
                                if (!((consume.IsResource || (itemInfo != null && itemInfo.UseForTimeRegistration)) && productionOrderBO.Type == SboProductionOrderType.Standard))
                                {
                                    positiveIssue.BaseEntry = productionOrderBO.DocEntry;
                                    positiveIssue.BaseType = SboLinkDocumentType.ProductionOrder;

                                    // Standard-order issue lines carry only the order entry. For
                                    // other order types a LineNum supplied by the caller is used,
                                    // and without one the order line is looked up by item code.
                                    if (productionOrderBO.Type != SboProductionOrderType.Standard)
                                    {
                                        positiveIssue.BaseLine = consume.LineNum ?? GetLineNumFromItemCode(productionOrderBO, consume.ItemCode);
                                    }
                                }
                                // Optional values are copied only when present, so empty batch
                                // numbers and missing dates leave the line defaults untouched.
                                if (consume.BestBeforeDate.HasValue) { positiveIssue.BestBeforeDate = consume.BestBeforeDate.Value; }
                                if (!string.IsNullOrEmpty(consume.BatchNumber1)) { positiveIssue.BatchNumber1 = consume.BatchNumber1; }
                                if (!string.IsNullOrEmpty(consume.BatchNumber2)) { positiveIssue.BatchNumber2 = consume.BatchNumber2; }
                                if (consume.LogisticUnitIdentKey.HasValue)
                                {
                                    positiveIssue.LogisticUnitIdentKey = consume.LogisticUnitIdentKey.Value;
                                }
                                positiveIssue.SSCC = consume.SSCC;
                                positiveIssue.QualityStatusCode = consume.QualityStatusCode;
                                positiveIssue.Quantity = issuedQuantity;
                                positiveIssue.QuantityPerUom = 1.0;
                                // An empty location becomes null before the warehouse lookup
                                // below. The waste line copies the location without this step.
                                positiveIssue.StorageLocationCode = string.IsNullOrEmpty(consume.LocationCode) ? null : consume.LocationCode;
                                positiveIssue.QuantityUom2 = consume.QuantityUom2Used;
                                // Without item info the second unit of measure is an empty string
                                // rather than null.
                                positiveIssue.Uom2 = itemInfo == null ? "" : itemInfo.Uom2;
                                if (itemInfo != null)
                                {
                                    // For SBO-stock-only items the warehouse comes from the order
                                    // line with the same item code. If several lines match, the
                                    // last one wins. If none match, WarehouseCode keeps its
                                    // default.
                                    if (consume.SboStockOnly)
                                    {
                                        //Note: do-s not need to get warehouse info for consumption, because it is OSE item type
                                        //and warehouse is there already.
                                        foreach (TordeniaProductionOrderLine line in productionOrderBO.Lines)
                                        {
                                            if (line.ItemCode == consume.ItemCode)
                                            {
                                                positiveIssue.WarehouseCode = line.Warehouse;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        onProdWarehouse = wareHouseProvider.GetTordeniaWarehouseInfo(positiveIssue.StorageLocationCode);
                                        positiveIssue.WarehouseCode = onProdWarehouse.SboWarehouseCode;
                                    }
                                }
                                else
                                {
                                    // Without item info there is no warehouse lookup, and the
                                    // warehouse given by the caller is used as is.
                                    positiveIssue.WarehouseCode = consume.Warehouse;
                                }
                                positiveIssue.ItemCode = consume.ItemCode;
                                positiveIssue.ItemDescription = consume.ItemDescription;
                                positiveIssue.ListOfSerialNumbers = consume.ListOfSerialNumbersUsed;

                                if (itemInfo != null)
                                {
                                    // For items without SAP serial numbers, the internal serial
                                    // keys that were used are marked as not in stock through the
                                    // serial provider. This happens inside the transaction scope
                                    // and before any document is posted.
                                    if (!itemInfo.HasSAPSerialNumber && consume.ListOfSerialNumbersUsed != null && consume.ListOfSerialNumbersUsed.Count > 0)
                                    {
                                        Collection<int> serialNumbers = new Collection<int>();
                                        foreach (SerialNumberDetails snDetails in consume.ListOfSerialNumbersUsed.Values)
                                        {
                                            serialNumbers.Add(snDetails.TordeniaInternalKey);
                                        }
                                        snProvider.SetInStock(serialNumbers, false);
                                    }

                                    //Handle explicit SAPSerialNumber - if it doesn't exist in warehouse, add it in time registration - IMS serial number has been already added
                                    if (itemInfo.HasSAPSerialNumber && itemInfo.ManageMethod == SboItemManageMethod.ByElectronicSerialNumber)
                                    {
                                        // Electronic SAP serials must match the quantity exactly:
                                        // 3 serials with quantity 3 pass, while 3 serials with
                                        // quantity 2.5 or 4 throw and roll back the scope.
                                        if (positiveIssue.ListOfSerialNumbers.Keys.Count != positiveIssue.Quantity)
                                        {
                                            throw new Exception(string.Format("Number of existing serial numbers ({0}) does not match the quantity to issue ({1}) for item {2}", positiveIssue.ListOfSerialNumbers.Keys.Count, positiveIssue.Quantity, positiveIssue.ItemCode));
                                        }

                                        // Starts from every requested serial and removes each one
                                        // the query reports as existing. Example: requested A, B
                                        // and C, with the query returning A and C, leaves only B
                                        // to handle.
                                        List<string> noExistingNumbers = new List<string>(positiveIssue.ListOfSerialNumbers.Keys);
                                        string query = SboCommands.GetQueryGetExistingSAPSerialNumbers(consume.ItemCode, noExistingNumbers, Connection.DbCultureInfo, Connection.DbTool);

                                        using (ISboRecordset recordset = SboRecordsetHelper.RunQuery(s_log, query, Connection))
                                        {
                                            while (!recordset.EoF)
                                            {
                                                string serialNumber = recordset.GetTypedValue<string>("DistNumber");
                                                if (noExistingNumbers.Contains(serialNumber))
                                                {
                                                    noExistingNumbers.Remove(serialNumber);
                                                }
                                                recordset.MoveNext();
                                            }
                                        }

                                        // Collects distinct AbsEntry values from a query built
                                        // from the item code, the warehouse chosen above and the
                                        // number of missing serials. UpdateSerialNumbers is then
                                        // called with these references and the missing serials.
                                        // The query needs WarehouseCode, so the warehouse must be
                                        // set before this block runs.
                                        List<int> documentReferences = new List<int>();
                                        if (noExistingNumbers.Count > 0)
                                        {
                                            query = SboCommands.GetQueryGetDocumentReferencesToUpdateSerialNumbers(consume.ItemCode, positiveIssue.WarehouseCode, noExistingNumbers.Count, Connection.DbCultureInfo, Connection.DbTool);
                                            using (ISboRecordset recordset = SboRecordsetHelper.RunQuery(s_log, query, Connection))
                                            {
                                                while (!recordset.EoF)
                                                {
                                                    int documentReference = recordset.GetTypedValue<int>("AbsEntry");
                                                    if (!documentReferences.Contains(documentReference))
                                                    {
                                                        documentReferences.Add(documentReference);
                                                    }
                                                    recordset.MoveNext();
                                                }
                                            }

                                            SboSerialNumberDetailProvider sboSerialNumberDetailProvider = new SboSerialNumberDetailProvider(SboConnection);
                                            sboSerialNumberDetailProvider.UpdateSerialNumbers(documentReferences, noExistingNumbers, true);
                                        }
                                    }
                                }

                                // if item is resource, it goes to time registration document = time registration
                                // if item is not resource and has time registration checkbox checked - it goes to time registration and not to Issue For Production
                                // if item is not time registration, it goes to issue for production, unless it is ordinary production
                                if ((consume.IsResource || (itemInfo != null && itemInfo.UseForTimeRegistration)) && productionOrderBO.Type == SboProductionOrderType.Standard)
                                {
                                    // This test is the exact inverse of the routing test above.
                                    // Time-registration lines therefore never carry the BaseEntry
                                    // link, and issue lines carry it whenever one was set.
                                    documentTimeRegistration.DocumentLines.Add(positiveIssue);
                                }
                                else
                                {
                                    documentIssueUsedMaterial.DocumentLines.Add(positiveIssue);
                                }

                                //Data for TORDENIA production batch completion during time registration
                                positiveIssue.ProductionBatch = productionOrderBO.CurrentProductionBatch;
                                // These values are set after the line has been added to its
                                // document but before any document is converted. The conversion
                                // happens only after the loop ends.
                                positiveIssue.IsWaste = false;
                                positiveIssue.TordeniaBaseEntry = productionOrderBO.DocEntry;
                                positiveIssue.TordeniaBaseType = "202";
                                // Unlike the routing test, this is an OR. TordeniaBaseLine is set for
                                // any resource or time-registration item and for every
                                // non-ordinary order, so only plain material lines on an ordinary
                                // order leave it unset.
                                if (consume.IsResource || (itemInfo != null && itemInfo.UseForTimeRegistration) || productionOrderBO.Type != SboProductionOrderType.Standard)
                                {
                                    positiveIssue.TordeniaBaseLine = consume.LineNum ?? GetLineNumFromItemCode(productionOrderBO, consume.ItemCode);
                                }
                            }

                            //The waste occurs independently from the positive issue
                            if (FormattingHelper.RoundSAPDecimal(wastedQuantity) > 0)
                            {
                                // Unlike the used line, a waste line always links to the order,
                                // even for resources or time-registration items, and it always
                                // goes to the waste document.
                                DocumentLineInfo wasteIssue = new DocumentLineInfo();
                                wasteIssue.BaseEntry = productionOrderBO.DocEntry;
                                wasteIssue.BaseType = SboLinkDocumentType.ProductionOrder;
                                //Line num = 0 -> only for the ordinary production order
                                if (productionOrderBO.Type != SboProductionOrderType.Standard)
                                {
                                    // As for used lines, BaseLine is set only for non-Standard
                                    // orders.
                                    wasteIssue.BaseLine = consume.LineNum ?? GetLineNumFromItemCode(productionOrderBO, consume.ItemCode);
                                }
                                if (consume.BestBeforeDate.HasValue) { wasteIssue.BestBeforeDate = consume.BestBeforeDate.Value; }
                                if (!string.IsNullOrEmpty(consume.BatchNumber1)) { wasteIssue.BatchNumber1 = consume.BatchNumber1; }
                                if (!string.IsNullOrEmpty(consume.BatchNumber2)) { wasteIssue.BatchNumber2 = consume.BatchNumber2; }
                                // SSCC is copied only together with a logistic unit key, whereas
                                // the used line copies SSCC unconditionally.
                                if (consume.LogisticUnitIdentKey.HasValue)
                                {
                                    wasteIssue.LogisticUnitIdentKey = consume.LogisticUnitIdentKey.Value;
                                    wasteIssue.SSCC = consume.SSCC;
                                }
                                wasteIssue.QualityStatusCode = consume.QualityStatusCode;
                                wasteIssue.Quantity = wastedQuantity;
                                wasteIssue.QuantityPerUom = 1.0;
                                // The location is copied without turning an empty string into
                                // null.
                                wasteIssue.StorageLocationCode = consume.LocationCode;
                                wasteIssue.QuantityUom2 = consume.QuantityUom2Waste;
                                wasteIssue.Uom2 = itemInfo == null ? "" : itemInfo.Uom2;
                                // Reuses the warehouse found for the used line when there was one.
                                // Otherwise it looks the warehouse up by the waste location. So an
                                // SBO-stock-only item can issue used quantity from the order
                                // line's warehouse and waste from the location's warehouse.
                                if (onProdWarehouse == null)
                                {
                                    onProdWarehouse = wareHouseProvider.GetTordeniaWarehouseInfo(wasteIssue.StorageLocationCode);
                                }
                                wasteIssue.WarehouseCode = onProdWarehouse.SboWarehouseCode;
                                wasteIssue.ItemCode = consume.ItemCode;
                                wasteIssue.ItemDescription = consume.ItemDescription;
                                //Waste should contain only quantity and no serial numbers
                                documentIssueWastedMaterial.DocumentLines.Add(wasteIssue);

                                //Data for TORDENIA production batch completion during time registration
                                wasteIssue.ProductionBatch = productionOrderBO.CurrentProductionBatch;
                                wasteIssue.IsWaste = true;
                                wasteIssue.TordeniaBaseEntry = productionOrderBO.DocEntry;
                                wasteIssue.TordeniaBaseType = "202";
                                if (consume.IsResource || (itemInfo != null && itemInfo.UseForTimeRegistration) || productionOrderBO.Type != SboProductionOrderType.Standard)
                                {
                                    // As for the used line, a LineNum supplied by the caller wins;
                                    // otherwise the order line is looked up by item code.
                                    wasteIssue.TordeniaBaseLine = consume.LineNum ?? GetLineNumFromItemCode(productionOrderBO, consume.ItemCode);
                                }
                            }
                        }

                        // Documents are posted in a fixed order: used material, then waste, then
                        // time registration. Each is converted with the shared item info map,
                        // stripped of item details and posted. If a later post fails, the earlier
                        // posts are in the same uncompleted scope.
                        bool newDocumentCreated = false;
                        if (documentIssueUsedMaterial.DocumentLines.Count > 0)
                        {
                            TordeniaXmlProductionIssue doc = ConvertDocumentInfoToTordeniaXmlProductionIssue(documentIssueUsedMaterial, itemInfoList, out existingSnTimeRegistration);
                            RemoveItemDetailsFromIssue(doc);
                            DocumentRef documentRef = AddProductionIssue(doc);
                            createdDocs.IssueUsedMaterialDocEntry = documentRef.DocEntry;
                            newDocumentCreated = true;
                        }
                        if (documentIssueWastedMaterial.DocumentLines.Count > 0)
                        {
                            TordeniaXmlProductionIssue doc = ConvertDocumentInfoToTordeniaXmlProductionIssue(documentIssueWastedMaterial, itemInfoList, out existingSnTimeRegistration);
                            RemoveItemDetailsFromIssue(doc);
                            DocumentRef documentRef = AddProductionIssue(doc);
                            createdDocs.IssueWastedMaterialDocEntry = documentRef.DocEntry;
                            newDocumentCreated = true;
                        }
                        if (documentTimeRegistration.DocumentLines.Count > 0)
                        {
                            TordeniaXmlProductionIssue doc = ConvertDocumentInfoToTordeniaXmlProductionIssue(documentTimeRegistration, itemInfoList, out existingSnTimeRegistration);
                            RemoveItemDetailsFromIssue(doc);
                            DocumentRef documentRef = AddProductionIssue(doc);
                            createdDocs.IssueTimeRegistrationDocEntry = documentRef.DocEntry;
                            newDocumentCreated = true;
                        }
                        // The next run is set only when at least one document was posted in this
                        // call.
                        if (newDocumentCreated)
                        {   //Set next run
                            SetNextRun(productionOrderDocEntry);
                        }
                    }
                }
                // Reached only when nothing above threw, including the case where the order was
                // not found.
                ts.Complete();
            }
            return createdDocs;
        }
        
        /// <summary>
        /// Clears the item code and description on lines whose BaseType is 202, so only quantity
        /// and the other fields are sent for them. Lines with any other BaseType keep their item
        /// details.
        /// </summary>
        private static void RemoveItemDetailsFromIssue(TordeniaXmlProductionIssue issue)
        {
            foreach (TordeniaBOMBODocumentLinesRow line in issue.BO.Document_Lines)
            {
                //When issuing for Production, item details are not needed in H.T. movement document, because here all details
                //are taken from TPMX_SN in the ledger - here we should only have quantity.
                if (line.BaseType == 202)
                {
                    line.ItemCode = null;
                    line.ItemDescription = null;
                }
            }
        }

        /// <summary>
        /// Passes false for time registration, so Consume rebuilds its own copy of the list. The
        /// caller's collection is left unchanged and is later passed to ProduceOutputProducts for
        /// its batch and date search. The three steps must run in this order: consume, then
        /// intermediate products, then output products.
        /// </summary>
        public Collection<int> ConsumeAndProduceStepList(int productionOrderDocEntry, Collection<ConsumeItemInfo> consumeList, TordeniaDictionary<string, double> listOfIntermediateProducts, Collection<ProductionOrderStepListOutput> outputListToProduce, string outputLocationCode, string warehouseCode)
        {
            Collection<int> docEntries = new Collection<int>();
            // Each inner call opens its own scope inside this one. Complete is reached only after
            // all three calls return without an exception.
            using (TransactionScope ts = TordeniaDbConnection.GetNewTransactionScope())
            {
                Consume(productionOrderDocEntry, consumeList, false);

                ProduceIntermediateProducts(productionOrderDocEntry, listOfIntermediateProducts, outputLocationCode, warehouseCode);

                ProduceOutputProducts(productionOrderDocEntry, outputListToProduce, outputLocationCode, warehouseCode, consumeList);
                
                ts.Complete();
            }
            return docEntries;
        }

        /// <summary>
        /// Builds one production receipt with one line per entry in the dictionary, which maps item
        /// code to quantity. The warehouse is resolved once from warehouseCode before the
        /// transaction, and every line uses it.
        /// </summary>
        private void ProduceIntermediateProducts(int productionOrderDocEntry, TordeniaDictionary<string, double> listOfIntermediateProducts, string outputLocationCode, string warehouseCode)
        {
            TordeniaItemAllConnectionsProvider itemProvider = new TordeniaItemAllConnectionsProvider(Connection);
            TordeniaOseWarehouseInfo onProdWarehouse = new TordeniaOseProvider(Connection).GetTordeniaWarehouseInfo(warehouseCode);

            using (TransactionScope ts = TordeniaDbConnection.GetNewTransactionScope())
            {
                using (TordeniaProductionOrder productionOrderBO = GetBO(productionOrderDocEntry))
                {
                    if (productionOrderBO != null)
                    {
                        TordeniaProductionReceiptProvider receiptProvider = new TordeniaProductionReceiptProvider((TordeniaDbConnection)SboConnection);

                        TordeniaXmlProductionReceipt document = new TordeniaXmlProductionReceipt();
                        document.GetNewAddedDocument();

                        // These lists start as null and are passed by ref to every
                        // AddDocumentLineInfoToBOMBO call, so whatever the helper stores in them
                        // carries over from line to line.
                        TordeniaDictionary<int, TordeniaDictionary<string, SerialNumberDetails>> list = null;
                        TordeniaDictionary<int, TordeniaDictionary<string, Collection<ReasonInfo>>> listReasons = null;
                        TordeniaDictionary<string, TordeniaBOMBODocumentLinesRow> onSerialBatchReasonLines = null;
                        // Passed by ref to GetQualityStatusCodeProduction and read immediately
                        // after it. The same variable carries over from one iteration to the next.
                        TordeniaItemInfo itemInfo = null;

                        foreach (KeyValuePair<string, double> intermediateProduct in listOfIntermediateProducts)
                        {
                            DocumentLineInfo documentLineInfo = new DocumentLineInfo();
                            documentLineInfo.QualityStatusCode = itemProvider.GetQualityStatusCodeProduction(intermediateProduct.Key, ref itemInfo);

                            if (itemInfo.HasBatchnumber)
                            {
                                // The batch number and best-before date are generated per order,
                                // and the isNew flags are discarded.
                                documentLineInfo.BatchNumber1 = GenerateBatchNumberForProduction(productionOrderDocEntry, out bool isNew);
                            }
                            if (itemInfo.HasBestBeforeDate)
                            {
                                documentLineInfo.BestBeforeDate = GenerateBestBeforeDateForProduction(productionOrderDocEntry, out bool isNew);
                            }
                            documentLineInfo.ItemCode = itemInfo.ItemCode;
                            documentLineInfo.ItemDescription = itemInfo.Description;
                            documentLineInfo.Quantity = intermediateProduct.Value;
                            documentLineInfo.QuantityPerUom = 1.0;
                            documentLineInfo.Uom = itemInfo.InventoryUom;
                            documentLineInfo.StorageLocationCode = outputLocationCode;
                            documentLineInfo.WarehouseCode = onProdWarehouse.SboWarehouseCode;
                            // Appends the line to the receipt's own line collection and returns
                            // the added row, so the order link can be written onto it.
                            TordeniaBOMBODocumentLinesRow addedLine = DocumentInfoHelper.AddDocumentLineInfoToBOMBO(documentLineInfo, (int)document.BO.AdmInfo.Object, document.BO.Document_Lines, null, null, Connection, null, ref list, ref listReasons, ref onSerialBatchReasonLines, true);

                            //Fill the link to production order
                            addedLine.U_TORDENIA_PRDE = productionOrderBO.DocEntry;
                            // Intermediate lines link to both the order entry and the order line
                            // found by item code. Output lines link only to the entry.
                            addedLine.U_TORDENIA_PRDL = GetLineNumFromItemCode(productionOrderBO, intermediateProduct.Key);
                        }

                        // When the dictionary is empty, nothing is posted and the scope still
                        // completes.
                        if (document.BO.Document_Lines.Count > 0)
                        {
                            receiptProvider.AddProductionReceipt(document, null);
                        }
                    }
                }
                ts.Complete();
            }
        }

        /// <summary>
        /// Builds one production receipt with a line only for outputs of type Rest; outputs of any
        /// other type are skipped. The warehouse is resolved once from warehouseCode, and every
        /// line uses it.
        /// </summary>
        private void ProduceOutputProducts(int productionOrderDocEntry, Collection<ProductionOrderStepListOutput> listOfOutputProducts, string outputLocationCode, string warehouseCode, Collection<ConsumeItemInfo> consumeList)
        {
            TordeniaItemAllConnectionsProvider itemProvider = new TordeniaItemAllConnectionsProvider(Connection);
            TordeniaOseWarehouseInfo onProdWarehouse = new TordeniaOseProvider(Connection).GetTordeniaWarehouseInfo(warehouseCode);

            using (TransactionScope ts = TordeniaDbConnection.GetNewTransactionScope())
            {
                using (TordeniaProductionOrder productionOrderBO = GetBO(productionOrderDocEntry))
                {
                    if (productionOrderBO != null)
                    {
                        TordeniaProductionReceiptProvider receiptProvider = new TordeniaProductionReceiptProvider((TordeniaDbConnection)SboConnection);

                        TordeniaXmlProductionReceipt document = new TordeniaXmlProductionReceipt();
                        document.GetNewAddedDocument();

                        // As in the intermediate receipt, these lists start as null and accumulate
                        // across the AddDocumentLineInfoToBOMBO calls.
                        TordeniaDictionary<int, TordeniaDictionary<string, SerialNumberDetails>> existingSnTimeRegistration = null;
                        TordeniaDictionary<int, TordeniaDictionary<string, Collection<ReasonInfo>>> listReasons = null;
                        TordeniaDictionary<string, TordeniaBOMBODocumentLinesRow> onSerialBatchReasonLines = null;
                        TordeniaItemInfo onProdItem = null;

                        foreach (ProductionOrderStepListOutput outputProduct in listOfOutputProducts)
                        {
                            if (outputProduct.Type == ProductionOrderStepListOutputType.Rest)
                            {
                                DocumentLineInfo documentLineInfo = new DocumentLineInfo();
                                // Fills onProdItem by ref, and its flags decide which of the date
                                // and batch steps below run.
                                documentLineInfo.QualityStatusCode = itemProvider.GetQualityStatusCodeProduction(outputProduct.ItemCode, ref onProdItem);
                                ConsumeItemInfo earliestBestBeforeDateOrBatchFromList = null;
                                // Takes the entry that GetEarliestBestBeforeDateOrBatchFromList
                                // selects from the consume list for OutputForItemCode. If no entry
                                // is found, or its date is null, the item's production best-before
                                // date is used instead.
                                if (onProdItem.HasBestBeforeDate)
                                {
                                    earliestBestBeforeDateOrBatchFromList = GetEarliestBestBeforeDateOrBatchFromList(outputProduct.OutputForItemCode, consumeList);
                                    documentLineInfo.BestBeforeDate = earliestBestBeforeDateOrBatchFromList?.BestBeforeDate ?? itemProvider.GetProductionBestBeforeDate(outputProduct.ItemCode);
                                }
                                if (onProdItem.HasBatchnumber)
                                {
                                    // The consume list is searched only if the date step did not
                                    // already search it. If it still finds nothing, a batch number
                                    // is generated for the order; otherwise the found entry's
                                    // first batch number is copied.
                                    if (earliestBestBeforeDateOrBatchFromList == null) //Search for the earliest batch number
                                    {
                                        earliestBestBeforeDateOrBatchFromList = GetEarliestBestBeforeDateOrBatchFromList(outputProduct.OutputForItemCode, consumeList);
                                    }
                                    if (earliestBestBeforeDateOrBatchFromList == null)
                                    {
                                        documentLineInfo.BatchNumber1 = GenerateBatchNumberForProduction(productionOrderDocEntry, out bool isNew);
                                    }
                                    else
                                    {
                                        documentLineInfo.BatchNumber1 = earliestBestBeforeDateOrBatchFromList.BatchNumber1;
                                    }
                                }
                                documentLineInfo.ItemCode = outputProduct.ItemCode;
                                documentLineInfo.ItemDescription = onProdItem.Description;
                                documentLineInfo.Quantity = outputProduct.Quantity;
                                documentLineInfo.QuantityPerUom = 1.0;
                                documentLineInfo.Uom = onProdItem.InventoryUom;
                                documentLineInfo.StorageLocationCode = outputLocationCode;
                                documentLineInfo.WarehouseCode = onProdWarehouse.SboWarehouseCode;
                                // Adds the line to the receipt through the same helper and shared
                                // ref lists as the intermediate receipt.
                                TordeniaBOMBODocumentLinesRow addedDocumentLine = DocumentInfoHelper.AddDocumentLineInfoToBOMBO(documentLineInfo, (int)document.BO.AdmInfo.Object, document.BO.Document_Lines, null, null, Connection, null, ref existingSnTimeRegistration, ref listReasons, ref onSerialBatchReasonLines, true);
                                //Fill the link to production order
                                addedDocumentLine.U_TORDENIA_PRDE = productionOrderBO.DocEntry;
                            }
                        }

                        // When no Rest outputs were given, no receipt is posted and the scope
                        // still completes.
                        if (document.BO.Document_Lines.Count > 0)
                        {
                            receiptProvider.AddProductionReceipt(document, null);
                        }
                    }
                }
                ts.Complete();
            }
        }
    }
}
