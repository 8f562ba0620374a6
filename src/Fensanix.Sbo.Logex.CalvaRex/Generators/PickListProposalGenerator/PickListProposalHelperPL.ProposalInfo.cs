/*
 * Gathers per-line information used to explain pick list proposals on SBO documents. Each
 * ShowInfoOfProposalWhy_ method runs one line query for its document kind, turns the matching rows
 * into CheckProposalInfo entries carrying the remaining quantity and warehouse codes, and then
 * calls ShowInfoOfPickListProposal to append entries read from the pick list proposal status query
 * for the same lines. CheckProposalInfos takes such a list and fills every entry in place with
 * country code, shelf life override, shippable quality statuses, batch attributes, free-stock
 * ordering and shelf lives. It then hands the list to ShowInfoOfProposalReasons. All queries run
 * through SboRecordsetHelper on the shared Connection, and every recordset is disposed by a using
 * block.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using System.Linq;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors;
using Fensanix.Foundation.Collections;
using Fensanix.Sbo.Logex.Data.SearchParams;
using Fensanix.Sbo.Logex.CalvaRex.Providers;

namespace Fensanix.Sbo.Logex.CalvaRex.Generators.PickListProposalGenerator
{
    public partial class PickListProposalHelperPL : SboProvider
    {
        #region Private Methods

        /// <summary>
        /// Appends to the caller's listOfProposalInfo instead of returning a new list, so the
        /// caller's document-line rows come first and these status rows follow them. One status
        /// query runs per entry in listOfDocLines, so the number of queries grows with the number
        /// of requested lines.
        /// </summary>
        private void ShowInfoOfPickListProposal(List<DocumentLineRef> listOfDocLines, List<CheckProposalInfo> listOfProposalInfo, string objectType)
        {
            foreach (DocumentLineRef dlref in listOfDocLines)
            {
                // The query is built from a single line reference plus the database culture and
                // tool, so each iteration reads only the status rows tied to that one line.
                string queryStatusFromDocument = Fensanix.Sbo.Logex.Data.SboCommands.GetQueryGetPickListProposalStatusFromDoc(dlref, Connection.DbCultureInfo, Connection.DbTool);
                using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, queryStatusFromDocument, Connection))
                {
                    if (!rs.EoF)
                    {
                        while (!rs.EoF)
                        {
                            // BaseEntry and BaseLine are the key compared against the requested
                            // lines. A row where either is null fails the match below and is
                            // skipped.
                            int? docEntry = rs.GetTypedValue<int?>("BaseEntry");
                            int? lineNum = rs.GetTypedValue<int?>("BaseLine");
                            // A row is kept when its (BaseEntry, BaseLine) pair equals some
                            // requested reference. For example, with references (10,0) and (10,2),
                            // a row with 10/2 is kept and a row with 10/1 is dropped.
                            if (listOfDocLines.Count <= 0 || (docEntry.HasValue && lineNum.HasValue && listOfDocLines.Count(dlr => dlr.DocEntry == docEntry && dlr.LineNum == lineNum) > 0))
                            {
                                CheckProposalInfo proposablelem = new CheckProposalInfo();
                                proposablelem.DocEntry = docEntry;
                                proposablelem.LineNum = lineNum;
                                // VisOrder is one-based: BaseLine 0 gives 1, and a null BaseLine
                                // falls back to -1 so the result is 0.
                                proposablelem.VisOrder = (lineNum ?? -1) + 1;
                                proposablelem.ObjectType = objectType;
                                // Here the row's Quantity and OpenQty become Quantity and
                                // QuantityOnProposal, whereas the document rows built by the
                                // callers always set QuantityOnProposal to 0.
                                proposablelem.Quantity = rs.GetTypedValue<double>("Quantity");
                                proposablelem.QuantityOnProposal = rs.GetTypedValue<double>("OpenQty");
                                proposablelem.ItemCode = rs.GetTypedValue<string>("ItemCode");
                                proposablelem.CardCode = rs.GetTypedValue<string>("CardCode");
                                // FullStockStatus is set only on these status rows; the
                                // document-line rows built by the ShowInfoOfProposalWhy_ methods
                                // leave it unset.
                                proposablelem.FullStockStatus = rs.GetTypedValue<string>("FullStockStatus");

                                listOfProposalInfo.Add(proposablelem);
                            }
                            // MoveNext runs for every row, matched or not, which is what lets the
                            // loop reach EoF.
                            rs.MoveNext();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds proposal info for production order lines tagged with object type "202", then
        /// appends the proposal status rows for the same lines under that type.
        /// </summary>
        private List<CheckProposalInfo> ShowInfoOfProposalWhy_ProductionOrder(List<DocumentLineRef> listOfDocLines)
        {
            // The warehouse provider is created once per call and reused for every row's warehouse
            // lookup.
            TordeniaOseWarehouseProvider oseWhsProvider = new TordeniaOseWarehouseProvider(Connection);

            List<CheckProposalInfo> listOfProposalInfo = new List<CheckProposalInfo>();
            // The requested line references narrow the query; the null and false arguments are
            // passed the same way by every sibling method in this file.
            string query = Fensanix.Sbo.Logex.Data.SboCommands.GetQueryGetProductionOrderDocLinesInfoForProposalInfo(listOfDocLines, null, false, Connection.DbTool);

            using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, Connection))
            {
                while (!rs.EoF)
                {
                    int? docEntry = rs.GetTypedValue<int?>("DocEntry");
                    int? lineNum = rs.GetTypedValue<int?>("LineNum");

                    // With a null or empty listOfDocLines every row is accepted. Otherwise only
                    // rows whose DocEntry and LineNum both match a requested reference are kept,
                    // so rows with a null key are dropped.
                    if (listOfDocLines == null || listOfDocLines.Count <= 0 || (docEntry.HasValue && lineNum.HasValue && listOfDocLines.Count(dlr => dlr.DocEntry == docEntry && dlr.LineNum == lineNum) > 0))
                    {
                        CheckProposalInfo proposalelem = new CheckProposalInfo();

                        proposalelem.DocEntry = docEntry;
                        proposalelem.LineNum = lineNum;
                        proposalelem.ObjectType = "202";
                        // Quantity is what is still unclaimed: PlannedQty minus
                        // TORDENIA_PLPLOpenQty. For example, 10 planned with 4 already open on
                        // pick lists gives 6. A zero or negative result is kept in this method.
                        proposalelem.Quantity = rs.GetTypedValue<double>("PlannedQty") - rs.GetTypedValue<double>("TORDENIA_PLPLOpenQty");
                        // Document rows carry no on-proposal quantity; only the status rows
                        // appended later fill QuantityOnProposal.
                        proposalelem.QuantityOnProposal = 0;
                        proposalelem.ItemCode = rs.GetTypedValue<string>("ItemCode");
                        proposalelem.CardCode = rs.GetTypedValue<string>("CardCode");
                        proposalelem.WarehouseCode = rs.GetTypedValue<string>("Warehouse");
                        // The Tordenia warehouse code is derived from the SBO warehouse of the line,
                        // with the free-stock exclusion flag set.
                        proposalelem.TordeniaWarehouseCode = oseWhsProvider.GetTordeniaWarehouseCodeForSboWarehouse(proposalelem.WarehouseCode, true);
                        proposalelem.DocDueDate = rs.GetTypedValue<DateTime>("DueDate");
                        // The query's VisOrder is shifted up by one, so 0 becomes 1, matching the
                        // one-based numbering used for the status rows.
                        proposalelem.VisOrder = rs.GetTypedValue<int>("VisOrder") + 1;
                        //Info of document
                        proposalelem.DocNum = rs.GetTypedValue<int>("DocNum");
                        //Info of document line
                        proposalelem.BatchAttributeCode1 = rs.GetTypedValue<string>("U_TORDENIA_BAC1");
                        proposalelem.BatchAttributeCode2 = rs.GetTypedValue<string>("U_TORDENIA_BAC2");
                        proposalelem.BatchAttributeCode3 = rs.GetTypedValue<string>("U_TORDENIA_BAC3");
                        proposalelem.BatchAttributeValue1 = rs.GetTypedValue<string>("U_TORDENIA_BAV1");
                        proposalelem.BatchAttributeValue2 = rs.GetTypedValue<string>("U_TORDENIA_BAV2");
                        proposalelem.BatchAttributeValue3 = rs.GetTypedValue<string>("U_TORDENIA_BAV3");

                        listOfProposalInfo.Add(proposalelem);
                    }
                    rs.MoveNext();
                }
            }

            // Runs after the recordset is disposed and adds the proposal status rows to the same
            // list that is returned.
            ShowInfoOfPickListProposal(listOfDocLines, listOfProposalInfo, "202");

            return listOfProposalInfo;
        }

        /// <summary>
        /// Builds proposal info for inventory transfer request lines tagged "1250000001". It uses
        /// OpenQty for the remaining quantity, reads QuantityPerUom from NumPerMsr, and takes the
        /// warehouse from the FromWhsCod column.
        /// </summary>
        private List<CheckProposalInfo> ShowInfoOfProposalWhy_InventoryTransferRequest(List<DocumentLineRef> listOfDocLines)
        {
            TordeniaOseWarehouseProvider oseWhsProvider = new TordeniaOseWarehouseProvider(Connection);

            List<CheckProposalInfo> listOfProposalInfo = new List<CheckProposalInfo>();
            string query = Fensanix.Sbo.Logex.Data.SboCommands.GetQueryGetWhsTransferRequestDocLinesInfoForProposalInfo(listOfDocLines, null, false, Connection.DbTool);

            using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, Connection))
            {
                while (!rs.EoF)
                {
                    int? docEntry = rs.GetTypedValue<int?>("DocEntry");
                    int? lineNum = rs.GetTypedValue<int?>("LineNum");

                    if (listOfDocLines == null || listOfDocLines.Count <= 0 || (docEntry.HasValue && lineNum.HasValue && listOfDocLines.Count(dlr => dlr.DocEntry == docEntry && dlr.LineNum == lineNum) > 0))
                    {
                        CheckProposalInfo proposalelem = new CheckProposalInfo();

                        proposalelem.DocEntry = docEntry;
                        proposalelem.LineNum = lineNum;
                        proposalelem.ObjectType = "1250000001";
                        // Remaining quantity is OpenQty minus TORDENIA_PLPLOpenQty. For example, 8
                        // open with 3 already on pick lists gives 5; non-positive results are
                        // still kept here.
                        proposalelem.Quantity = rs.GetTypedValue<double>("OpenQty") - rs.GetTypedValue<double>("TORDENIA_PLPLOpenQty");
                        proposalelem.QuantityOnProposal = 0;
                        proposalelem.ItemCode = rs.GetTypedValue<string>("ItemCode");
                        proposalelem.DocDueDate = rs.GetTypedValue<DateTime>("DocDueDate");
                        proposalelem.QuantityPerUom = rs.GetTypedValue<double>("NumPerMsr");
                        proposalelem.WarehouseCode = rs.GetTypedValue<string>("FromWhsCod");
                        // The lookup uses the FromWhsCod value read just above, with the same true
                        // flag as the other document kinds.
                        proposalelem.TordeniaWarehouseCode = oseWhsProvider.GetTordeniaWarehouseCodeForSboWarehouse(proposalelem.WarehouseCode, true);
                        proposalelem.CardCode = rs.GetTypedValue<string>("CardCode");
                        proposalelem.VisOrder = rs.GetTypedValue<int>("VisOrder") + 1;
                        //Info of document
                        proposalelem.DocNum = rs.GetTypedValue<int>("DocNum");
                        //Info of document line
                        proposalelem.BatchAttributeCode1 = rs.GetTypedValue<string>("U_TORDENIA_BAC1");
                        proposalelem.BatchAttributeCode2 = rs.GetTypedValue<string>("U_TORDENIA_BAC2");
                        proposalelem.BatchAttributeCode3 = rs.GetTypedValue<string>("U_TORDENIA_BAC3");
                        proposalelem.BatchAttributeValue1 = rs.GetTypedValue<string>("U_TORDENIA_BAV1");
                        proposalelem.BatchAttributeValue2 = rs.GetTypedValue<string>("U_TORDENIA_BAV2");
                        proposalelem.BatchAttributeValue3 = rs.GetTypedValue<string>("U_TORDENIA_BAV3");

                        listOfProposalInfo.Add(proposalelem);
                    }
                    rs.MoveNext();
                }
            }

            ShowInfoOfPickListProposal(listOfDocLines, listOfProposalInfo, "1250000001");

            return listOfProposalInfo;
        }

        /// <summary>
        /// Builds proposal info for sales order lines tagged "17". Unlike its siblings it also
        /// reads batch number, best before date and supplier pallet number, and it drops lines with
        /// nothing left to pick.
        /// </summary>
        private List<CheckProposalInfo> ShowInfoOfProposalWhy_SalesOrder(List<DocumentLineRef> listOfDocLines)
        {
            TordeniaOseWarehouseProvider oseWhsProvider = new TordeniaOseWarehouseProvider(Connection);

            List<CheckProposalInfo> listOfProposalInfo = new List<CheckProposalInfo>();
            string query = Fensanix.Sbo.Logex.Data.SboCommands.GetQueryGetSalesOrderDocLinesInfoForProposalInfo(listOfDocLines, null, false, Connection.DbTool);

            using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, Connection))
            {
                while (!rs.EoF)
                {
                    int? docEntry = rs.GetTypedValue<int?>("DocEntry");
                    int? lineNum = rs.GetTypedValue<int?>("LineNum");

                    if (listOfDocLines == null || listOfDocLines.Count <= 0 || (docEntry.HasValue && lineNum.HasValue && listOfDocLines.Count(dlr => dlr.DocEntry == docEntry && dlr.LineNum == lineNum) > 0))
                    {
                        CheckProposalInfo proposalelem = new CheckProposalInfo();

                        proposalelem.DocEntry = docEntry;
                        proposalelem.LineNum = lineNum;
                        proposalelem.ObjectType = "17";
                        // Remaining quantity is OpenQty minus TORDENIA_PLPLOpenQty. For example, 5
                        // open with 5 already on pick lists gives 0.
                        proposalelem.Quantity = rs.GetTypedValue<double>("OpenQty") - rs.GetTypedValue<double>("TORDENIA_PLPLOpenQty");
                        proposalelem.QuantityOnProposal = 0;
                        proposalelem.ItemCode = rs.GetTypedValue<string>("ItemCode");
                        proposalelem.QuantityPerUom = rs.GetTypedValue<double>("NumPerMsr");
                        proposalelem.WarehouseCode = rs.GetTypedValue<string>("WhsCode");
                        proposalelem.TordeniaWarehouseCode = oseWhsProvider.GetTordeniaWarehouseCodeForSboWarehouse(proposalelem.WarehouseCode, true);
                        proposalelem.DocDueDate = rs.GetTypedValue<DateTime>("DocDueDate");
                        proposalelem.CardCode = rs.GetTypedValue<string>("CardCode");
                        proposalelem.VisOrder = rs.GetTypedValue<int>("VisOrder") + 1;
                        //Info of batch
                        proposalelem.BatchNumber1 = rs.GetTypedValue<string>("BatchNumber");
                        // BestBeforeDate is read as DateTime?, whereas DocDueDate is read as a
                        // non-nullable DateTime.
                        proposalelem.BestBeforeDate = rs.GetTypedValue<DateTime?>("BestBeforeDate");
                        //Info of batch attribute
                        proposalelem.BatchAttributeCode1 = rs.GetTypedValue<string>("U_TORDENIA_BAC1");
                        proposalelem.BatchAttributeCode2 = rs.GetTypedValue<string>("U_TORDENIA_BAC2");
                        proposalelem.BatchAttributeCode3 = rs.GetTypedValue<string>("U_TORDENIA_BAC3");
                        proposalelem.BatchAttributeValue1 = rs.GetTypedValue<string>("U_TORDENIA_BAV1");
                        proposalelem.BatchAttributeValue2 = rs.GetTypedValue<string>("U_TORDENIA_BAV2");
                        proposalelem.BatchAttributeValue3 = rs.GetTypedValue<string>("U_TORDENIA_BAV3");
                        proposalelem.SupplierPalletNumber = rs.GetTypedValue<string>("U_TORDENIA_SPNR");
                        //Info of document
                        proposalelem.DocNum = rs.GetTypedValue<int>("DocNum");

                        // Only lines with a positive remaining quantity are kept: 5 − 5 = 0 is
                        // dropped, while 5 − 2 = 3 is kept. The status rows appended afterwards
                        // are not subject to this check.
                        if (proposalelem.Quantity > 0)
                        {
                            listOfProposalInfo.Add(proposalelem);
                        }
                    }
                    rs.MoveNext();
                }

            }

            ShowInfoOfPickListProposal(listOfDocLines, listOfProposalInfo, "17");

            return listOfProposalInfo;
        }

        /// <summary>
        /// Builds proposal info for lines tagged "13". It reads the supplier pallet number but no
        /// batch number or best before date.
        /// </summary>
        private List<CheckProposalInfo> ShowInfoOfProposalWhy_SalesInvoice(List<DocumentLineRef> listOfDocLines)
        {
            TordeniaOseWarehouseProvider oseWhsProvider = new TordeniaOseWarehouseProvider(Connection);

            List<CheckProposalInfo> listOfProposalInfo = new List<CheckProposalInfo>();
            string query = Fensanix.Sbo.Logex.Data.SboCommands.GetQueryGetSalesOrderDocLinesInfoForProposalInfo(listOfDocLines, null, false, Connection.DbTool);

            using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, Connection))
            {
                while (!rs.EoF)
                {
                    int? docEntry = rs.GetTypedValue<int?>("DocEntry");
                    int? lineNum = rs.GetTypedValue<int?>("LineNum");

                    if (listOfDocLines == null || listOfDocLines.Count <= 0 || (docEntry.HasValue && lineNum.HasValue && listOfDocLines.Count(dlr => dlr.DocEntry == docEntry && dlr.LineNum == lineNum) > 0))
                    {
                        CheckProposalInfo proposalelem = new CheckProposalInfo();

                        proposalelem.DocEntry = docEntry;
                        proposalelem.LineNum = lineNum;
                        proposalelem.ObjectType = "13";
                        // Remaining quantity is OpenQty minus TORDENIA_PLPLOpenQty. For example,
                        // 12 open with 2 already on pick lists gives 10.
                        proposalelem.Quantity = rs.GetTypedValue<double>("OpenQty") - rs.GetTypedValue<double>("TORDENIA_PLPLOpenQty");
                        proposalelem.QuantityOnProposal = 0;
                        proposalelem.ItemCode = rs.GetTypedValue<string>("ItemCode");
                        proposalelem.QuantityPerUom = rs.GetTypedValue<double>("NumPerMsr");
                        proposalelem.WarehouseCode = rs.GetTypedValue<string>("WhsCode");
                        proposalelem.TordeniaWarehouseCode = oseWhsProvider.GetTordeniaWarehouseCodeForSboWarehouse(proposalelem.WarehouseCode, true);
                        proposalelem.DocDueDate = rs.GetTypedValue<DateTime>("DocDueDate");
                        proposalelem.CardCode = rs.GetTypedValue<string>("CardCode");
                        proposalelem.VisOrder = rs.GetTypedValue<int>("VisOrder") + 1;
                        //Info of batch attribute
                        proposalelem.BatchAttributeCode1 = rs.GetTypedValue<string>("U_TORDENIA_BAC1");
                        proposalelem.BatchAttributeCode2 = rs.GetTypedValue<string>("U_TORDENIA_BAC2");
                        proposalelem.BatchAttributeCode3 = rs.GetTypedValue<string>("U_TORDENIA_BAC3");
                        proposalelem.BatchAttributeValue1 = rs.GetTypedValue<string>("U_TORDENIA_BAV1");
                        proposalelem.BatchAttributeValue2 = rs.GetTypedValue<string>("U_TORDENIA_BAV2");
                        proposalelem.BatchAttributeValue3 = rs.GetTypedValue<string>("U_TORDENIA_BAV3");
                        proposalelem.SupplierPalletNumber = rs.GetTypedValue<string>("U_TORDENIA_SPNR");
                        //Info of document
                        proposalelem.DocNum = rs.GetTypedValue<int>("DocNum");

                        // Unlike the sales order path, the line is added even when its remaining
                        // quantity is zero or negative.
                        listOfProposalInfo.Add(proposalelem);
                    }
                    rs.MoveNext();
                }

            }

            // Appends the proposal status rows for the same lines, tagged "13", after the document
            // rows.
            ShowInfoOfPickListProposal(listOfDocLines, listOfProposalInfo, "13");

            return listOfProposalInfo;
        }

        /// <summary>
        /// Fills each entry of propInfos in place and returns whatever ShowInfoOfProposalReasons
        /// produces for the whole list. Every entry needs DocEntry and LineNum set, since .Value on
        /// a null nullable throws InvalidOperationException.
        /// </summary>
        public List<CheckProposalInfo> CheckProposalInfos(List<CheckProposalInfo> propInfos)
        {
            // These providers are created once per call and shared by all entries in the loop.
            var pickListProposalProviderPL = new TordeniaPickListProposalProviderPL(Connection);
            TordeniaItemAllConnectionsProvider itmProvider = new TordeniaItemAllConnectionsProvider(Connection);
            TordeniaQualityStatusProvider tordeniaQualityStatusesProvider = new TordeniaQualityStatusProvider(Connection);
            TordeniaConvertorProvider convertorsProvider = new TordeniaConvertorProvider(Connection);
            // Loaded once before the loop; the same result is assigned to every entry.
            var qualityStatusesThatCanBeShipped = tordeniaQualityStatusesProvider.GetQualityStatusesCanBeShippedAsCollection();

            // Each entry is handled on its own, with its own country, shelf life, batch attribute
            // and parameter lookups.
            foreach (CheckProposalInfo proposalInfo in propInfos)
            {
                // Get country code of item
                var countryCode = itmProvider.GetCountryCode(proposalInfo.ObjectType, proposalInfo.DocEntry.Value, proposalInfo.LineNum.Value, true);
                // Get ShelfLifeOverride from sales order line
                var shelfLifeOverride = pickListProposalProviderPL.GetShelfLifeOverride(proposalInfo.ObjectType, proposalInfo.DocEntry.Value, proposalInfo.LineNum.Value);
                
                proposalInfo.CountryCode = countryCode;
                proposalInfo.ShelfLifeOverride = shelfLifeOverride;
                proposalInfo.QualityStatusesThatCanBeShipped = qualityStatusesThatCanBeShipped;
                
                // Get item cache
                var itemCache = itmProvider.GetCachedItemInfo(proposalInfo.ItemCode);
                
                // ListOfBatchAttributes stays null for items that track none of batch number,
                // second batch number or best before date.
                TordeniaDictionary<string, Collection<BatchAttributeSelectionInfo>> listOfBatchAttributes = null;
                if (itemCache.HasBatchnumber || itemCache.HasSecondBatchNumber || itemCache.HasBestBeforeDate)
                {
                    listOfBatchAttributes = new TordeniaDictionary<string, Collection<BatchAttributeSelectionInfo>>();

                    // Holds every attribute type defined for the item, keyed by Code, for
                    // CheckProposalInfos_AddBatchAttribute to consult.
                    var allBatchAttributes = new TordeniaDictionary<string, BatchAttributeInfo>();

                    // This query runs once per batch-managed entry, even when several entries
                    // share the same item code.
                    string query = Fensanix.Sbo.Logex.Data.SboCommands.GetQueryGetAllBatchAttributeTypes(proposalInfo.ItemCode, Connection.DbTool);
                    using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, Connection))
                    {
                        while (!rs.EoF)
                        {
                            string code = rs.GetTypedValue<string>("Code");

                            BatchAttributeInfo batchAttribute = new BatchAttributeInfo();
                            batchAttribute.Code = code;
                            batchAttribute.ConvertorCode = rs.GetTypedValue<string>("U_Convertor");
                            batchAttribute.Name = rs.GetTypedValue<string>("Name");

                            // Each row adds its Code as the key, together with its convertor code
                            // and name.
                            allBatchAttributes.Add(code, batchAttribute);

                            rs.MoveNext();
                        }
                    }

                    // The three code/value pairs read from the document line are offered in order
                    // 1, 2, 3 into the same listOfBatchAttributes, using the shared convertor
                    // provider.
                    CheckProposalInfos_AddBatchAttribute(proposalInfo.BatchAttributeCode1, proposalInfo.BatchAttributeValue1, listOfBatchAttributes, allBatchAttributes, convertorsProvider);
                    CheckProposalInfos_AddBatchAttribute(proposalInfo.BatchAttributeCode2, proposalInfo.BatchAttributeValue2, listOfBatchAttributes, allBatchAttributes, convertorsProvider);
                    CheckProposalInfos_AddBatchAttribute(proposalInfo.BatchAttributeCode3, proposalInfo.BatchAttributeValue3, listOfBatchAttributes, allBatchAttributes, convertorsProvider);
                }
                proposalInfo.ListOfBatchAttributes = listOfBatchAttributes;

                // The parameter collection is fetched inside the loop, once per entry.
                TordeniaDictionary<string, TordeniaParameterValue> parameterCollection = pickListProposalProviderPL.GetParametersProposalGenerator();

                //Add FEFO pick location parameter to free stock search
                string fefoPickLocationParam = TordeniaParameterValueProvider.GetParameterValue<string>(parameterCollection, "PST-ORDB", "FEFO_PickLocation");
                // The string read under "PST-ORDB" and "FEFO_PickLocation" is turned into a
                // FreeStockOrderBy by the convertor, which is also given
                // FreeStockOrderBy.FEFO_PickLocation.
                proposalInfo.OrderBy = TordeniaFreeStockOrderByConvertor.GetFreeStockOrderByParam(fefoPickLocationParam, FreeStockOrderBy.FEFO_PickLocation);

                //Add free stock serial number order by to free stock search
                string freeStockSerialNumberOrderBy = TordeniaParameterValueProvider.GetParameterValue<string>(parameterCollection, "PST-SNOR", "DEFAULT");
                // The value read under "PST-SNOR" and "DEFAULT" is converted the same way, with
                // FreeStockSerialNumberOrderBy.Default as the second argument.
                proposalInfo.SerialNumberOrderBy = TordeniaFreeStockSerialNumberOrderByConvertor.GetFreeStockOrderByParam(freeStockSerialNumberOrderBy, FreeStockSerialNumberOrderBy.Default);

                //Add ShelfLifePerItemCode property to proposal info
                TordeniaDictionary<string, CardData> itemData = new TordeniaDictionary<string, CardData>();
                // A null card code is replaced by string.Empty on the entry itself. This lets it
                // serve as the itemData key, and callers also see the empty string afterwards.
                if (string.IsNullOrEmpty(proposalInfo.CardCode))
                {
                    proposalInfo.CardCode = string.Empty;
                }
                CardData cardData;
                // itemData is created fresh for each entry, so this lookup always misses and the
                // dictionary ends up holding only this entry's card code.
                if (!itemData.TryGetValue(proposalInfo.CardCode, out cardData))
                {
                    cardData = new CardData();
                    itemData.Add(proposalInfo.CardCode, cardData);
                }

                // The item code list of the new cardData is empty here, so it ends up holding just
                // this entry's item code.
                if (!cardData.ItemCodes.Contains(proposalInfo.ItemCode))
                {
                    cardData.ItemCodes.Add(proposalInfo.ItemCode);
                }

                // Shelf lives are only loaded when the entry does not already have them.
                if (proposalInfo.ListOfShelfLifes == null)
                {
                    if (string.IsNullOrEmpty(proposalInfo.CardCode))
                    {
                        // For an empty card code the empty dictionary is stored only on the local
                        // cardData, so ListOfShelfLifes on the entry stays null.
                        cardData.ShelfLifePerItemCode = new TordeniaDictionary<string, int?>();
                    }
                    else
                    {
                        // The item list passed here holds only this entry's item code, combined
                        // with its card code and the country code found earlier in this iteration.
                        proposalInfo.ListOfShelfLifes = itmProvider.GetShelfLifesInDictionary(itemData[proposalInfo.CardCode].ItemCodes, proposalInfo.CardCode, countryCode);
                    }
                }
            }

            // The enriched entries, in their original order, are passed on, and that method's
            // result is returned.
            return ShowInfoOfProposalReasons(propInfos);
        }
        #endregion
    }
}
