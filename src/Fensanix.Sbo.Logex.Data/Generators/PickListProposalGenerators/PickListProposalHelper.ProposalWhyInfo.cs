/*
 * Builds the "why" view for pick list proposals from document lines that share one document type.
 * The public entry dispatches on the first line's type to a per-type method that queries line
 * data, keeps lines whose open quantity minus the TORDENIA_PLPLOpenQty column is still positive,
 * then appends rows for existing pick list proposal lines based on the same lines. The combined
 * list is passed through CheckProposalInfos. A separate helper collects inventory transfer request
 * lines linked to production orders into a dictionary keyed by document type. All queries run
 * through the shared Connection and are logged with s_log.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Data.Generators.PickListProposalGenerators
{
    public partial class PickListProposalHelper : PickListProposalHelperBase
    {
        #region Inventory Transfer Request
        /// <summary>
        /// Acts only for production orders: it looks up the inventory transfer request lines tied
        /// to the given production orders and merges them into listOfDocLinesByDocType under the
        /// InventoryTransferRequest key. When the query returns no rows the dictionary is left
        /// untouched, so callers never receive an empty list from this method.
        /// </summary>
        private void GetInventoryTransferRequestDocLineRefsForProductionOrder(string docType,
            Collection<DocumentRef> listOfProdDocs,
            TordeniaDictionary<string, List<DocumentLineRef>> listOfDocLinesByDocType)
        {
            // Any other document type returns at once and leaves the dictionary exactly as it was
            // passed in.
            if (docType != Fensanix.Sbo.Logex.Data.Constants.SboConstants.DocTypeNumber.ProductionOrders)
            { return; }

            var whsTransReqDlrs = new List<DocumentLineRef>();
            // The query is built for the connection's database dialect, taken from DbTool, and
            // covers every production order in listOfProdDocs in one statement.
            var qweWhsTransReqInfo = SboCommands.GetInventoryTransferRequestDocEntryLineNumByProductionOrder(listOfProdDocs, Connection.DbTool);
            // The using block disposes the recordset even if reading a row throws part way through
            // the loop.
            using (var rWhsReqInfo = SboRecordsetHelperCommon.RunQuery(s_log, qweWhsTransReqInfo, Connection))
            {
                while (!rWhsReqInfo.EoF)
                {
                    // Each row becomes a line reference tagged as an inventory transfer request.
                    // DocEntry and LineNum are read as non-nullable int.
                    var whsReqDlr = new DocumentLineRef(Fensanix.Sbo.Logex.Data.Constants.SboConstants.DocTypeNumber.InventoryTransferRequest,
                        rWhsReqInfo.GetTypedValue<int>("DocEntry"), rWhsReqInfo.GetTypedValue<int>("LineNum"));
                    whsTransReqDlrs.Add(whsReqDlr);
                    // Without MoveNext the EoF check would never turn true and the loop would not
                    // end.
                    rWhsReqInfo.MoveNext();
                }
            }
            // Skips the dictionary when nothing was found, so no empty entry is created for the
            // key.
            if (whsTransReqDlrs.Count > 0)
            {
                List<DocumentLineRef> storedWhsTransReqDlr;
                // Either adds the new list under the key or appends to the list already stored
                // there. Duplicates are not removed, so a line stored earlier and found again
                // appears twice.
                if (!listOfDocLinesByDocType.TryGetValue(Constants.SboConstants.DocTypeNumber.InventoryTransferRequest, out storedWhsTransReqDlr))
                {
                    listOfDocLinesByDocType.Add(Constants.SboConstants.DocTypeNumber.InventoryTransferRequest, whsTransReqDlrs);
                }
                else
                {
                    // Appends to the stored list in place, so any caller already holding that list
                    // reference sees the added lines.
                    storedWhsTransReqDlr.AddRange(whsTransReqDlrs);
                }
            }
        }
        #endregion

        #region Show Info of Proposal Pick List
        /// <summary>
        /// Only the first line's DocType picks the branch, and every line goes to that branch. For
        /// example [SalesOrder 10/0, SalesInvoice 20/1] is handled entirely as sales orders. A null
        /// or empty list, or a type with no case, leaves the result empty.
        /// </summary>
        public List<CheckProposalInfo> ShowInfoOfProposalWhy(List<DocumentLineRef> listOfDocLines)
        {
            List<CheckProposalInfo> listOfProposalInfo = new List<CheckProposalInfo>();
            // The null-conditional makes a null list compare as null > 0, which is false, so a
            // null list is treated like an empty one.
            if (listOfDocLines?.Count > 0)
            {
                switch (listOfDocLines[0].DocType)
                {
                    case Constants.SboConstants.DocTypeNumber.SalesOrder:
                        listOfProposalInfo = this.ShowInfoOfProposalWhy_SalesOrder(listOfDocLines);
                        break;
                    case Constants.SboConstants.DocTypeNumber.SalesInvoice:
                        listOfProposalInfo = this.ShowInfoOfProposalWhy_SalesInvoice(listOfDocLines);
                        break;
                    case Constants.SboConstants.DocTypeNumber.InventoryTransferRequest:
                        listOfProposalInfo = this.ShowInfoOfProposalWhy_InventoryTransferRequest(listOfDocLines);
                        break;
                    case Constants.SboConstants.DocTypeNumber.ProductionOrders:
                        listOfProposalInfo = this.ShowInfoOfProposalWhy_ProductionOrder(listOfDocLines);
                        break;
                }
            }

            // CheckProposalInfos runs on every outcome, including the empty list from a null input
            // or an unmatched type.
            return this.CheckProposalInfos(listOfProposalInfo);
        }

        /// <summary>
        /// Appends rows for pick list proposal lines based on the requested document lines. One
        /// status query runs per requested line, so N lines cost N round trips. The per-type
        /// methods call it after adding their own rows, so proposal rows always come after them in
        /// the list.
        /// </summary>
        private void ShowInfoOfPickListProposal(List<DocumentLineRef> listOfDocLines, List<CheckProposalInfo> listOfProposalInfo, string objectType)
        {
            foreach (var docLineRef in listOfDocLines)
            {
                var queryPickingProposalStatus = SboCommands.GetQueryGetPickListProposalStatusFromDoc(docLineRef, Connection.DbCultureInfo, Connection.DbTool);
                using (var rproposalStatus = SboRecordsetHelperCommon.RunQuery(s_log, queryPickingProposalStatus, Connection))
                {
                    // An empty result goes to the next line. The continue still leaves the using
                    // block, so the recordset is disposed.
                    if (rproposalStatus.EoF)
                    { continue; }

                    while (!rproposalStatus.EoF)
                    {
                        int? docEntry = rproposalStatus.GetTypedValue<int?>("BaseEntry");
                        int? lineNum = rproposalStatus.GetTypedValue<int?>("BaseLine");
                        // A row is kept only when both BaseEntry and BaseLine are non-null and
                        // match some requested line. A row from one line's query can therefore
                        // also be accepted if it matches a different requested line.
                        if (listOfDocLines.Count <= 0 || (docEntry != null && lineNum != null && listOfDocLines.Count(dlr => dlr.DocEntry == docEntry && dlr.LineNum == lineNum) > 0))
                        {
                            // VisOrder here comes from BaseLine + 1: BaseLine 4 gives 5, and a
                            // null BaseLine gives -1 + 1 = 0. QuantityOnProposal is read from
                            // OpenQty, whereas the per-type rows fix it at 0.0.
                            CheckProposalInfo proposalInfo = new CheckProposalInfo
                            {
                                DocEntry = docEntry,
                                LineNum = lineNum,
                                VisOrder = ((lineNum ?? -1) + 1),
                                ObjectType = objectType,
                                Quantity = rproposalStatus.GetTypedValue<double>("Quantity"),
                                QuantityOnProposal = rproposalStatus.GetTypedValue<double>("OpenQty"),
                                ItemCode = rproposalStatus.GetTypedValue<string>("ItemCode"),
                                CardCode = rproposalStatus.GetTypedValue<string>("CardCode"),
                                FullStockStatus = rproposalStatus.GetTypedValue<string>("FullStockStatus")
                            };
                            listOfProposalInfo.Add(proposalInfo);
                        }
                        rproposalStatus.MoveNext();
                    }
                }
            }
        }

        /// <summary>
        /// Production order lines are matched by DocEntry and LineNum. The open amount is
        /// PlannedQty minus TORDENIA_PLPLOpenQty: planned 10 with 4 gives 6 and the line is kept,
        /// while 10 with 10 gives 0 and the line is dropped. Proposal rows for the same lines are
        /// appended afterwards.
        /// </summary>
        private List<CheckProposalInfo> ShowInfoOfProposalWhy_ProductionOrder(List<DocumentLineRef> listOfDocLines)
        {
            // Maps each line's warehouse to its Tordenia warehouse code.
            TordeniaOseWarehouseProvider tordenia_Ose_WhsProvider = new TordeniaOseWarehouseProvider(this.Connection);
            var listOfProposalInfo = new List<CheckProposalInfo>();
            // The query is limited to the requested lines and written in the connection's dialect.
            var query = SboCommands.GetQueryGetProductionOrderDocLinesInfoForProposalInfo(listOfDocLines, null, false, this.Connection.DbTool);
            using (var recordset = SboRecordsetHelperCommon.RunQuery(s_log, query, Connection))
            {
                while (!recordset.EoF)
                {
                    int? docEntry = recordset.GetTypedValue<int?>("DocEntry");
                    int? lineNum = recordset.GetTypedValue<int?>("LineNum");
                    // A null or empty list accepts every returned row. Otherwise the row needs
                    // non-null DocEntry and LineNum matching a requested line, so rows with a null
                    // key are rejected.
                    if (listOfDocLines == null || listOfDocLines.Count <= 0 || (docEntry != null && lineNum != null && listOfDocLines.Count(dlr => dlr.DocEntry == docEntry && dlr.LineNum == lineNum) > 0))
                    {
                        // QuantityOnProposal is 0.0 on these rows, which sets them apart from the
                        // proposal rows added later. The warehouse mapping is called once per row,
                        // and VisOrder is shifted by one, so 0 becomes 1.
                        CheckProposalInfo proposalInfo = new CheckProposalInfo
                        {
                            DocEntry = docEntry,
                            LineNum = lineNum,
                            ObjectType = Constants.SboConstants.DocTypeNumber.ProductionOrders,
                            Quantity = recordset.GetTypedValue<double>("PlannedQty") - recordset.GetTypedValue<double>("TORDENIA_PLPLOpenQty"),
                            QuantityOnProposal = 0.0,
                            ItemCode = recordset.GetTypedValue<string>("ItemCode"),
                            CardCode = recordset.GetTypedValue<string>("CardCode"),
                            WarehouseCode = recordset.GetTypedValue<string>("Warehouse"),
                            TordeniaWarehouseCode = tordenia_Ose_WhsProvider.GetTordeniaWarehouseCodeForSboWarehouse(recordset.GetTypedValue<string>("Warehouse"), true),
                            DocDueDate = recordset.GetTypedValue<DateTime>("DueDate"),
                            VisOrder = (recordset.GetTypedValue<int>("VisOrder") + 1),
                            DocNum = recordset.GetTypedValue<int>("DocNum"),
                            BatchAttributeCode1 = recordset.GetTypedValue<string>("U_TORDENIA_BAC1"),
                            BatchAttributeCode2 = recordset.GetTypedValue<string>("U_TORDENIA_BAC2"),
                            BatchAttributeCode3 = recordset.GetTypedValue<string>("U_TORDENIA_BAC3"),
                            BatchAttributeValue1 = recordset.GetTypedValue<string>("U_TORDENIA_BAV1"),
                            BatchAttributeValue2 = recordset.GetTypedValue<string>("U_TORDENIA_BAV2"),
                            BatchAttributeValue3 = recordset.GetTypedValue<string>("U_TORDENIA_BAV3")
                        };
                        // Only a positive remainder is listed. A zero or negative result, where
                        // TORDENIA_PLPLOpenQty reaches or exceeds PlannedQty, is dropped.
                        if (proposalInfo.Quantity > 0)
                        {
                            listOfProposalInfo.Add(proposalInfo);
                        }
                    }
                    recordset.MoveNext();
                }
            }
            // Proposal rows are appended after the production order rows and tagged with the same
            // object type.
            ShowInfoOfPickListProposal(listOfDocLines, listOfProposalInfo, Constants.SboConstants.DocTypeNumber.ProductionOrders);
            return listOfProposalInfo;
        }

        /// <summary>
        /// Transfer request lines use OpenQty minus TORDENIA_PLPLOpenQty, take the warehouse from
        /// FromWhsCod and record NumPerMsr as QuantityPerUom. Otherwise the filtering and the
        /// appended proposal rows follow the production order path.
        /// </summary>
        private List<CheckProposalInfo> ShowInfoOfProposalWhy_InventoryTransferRequest(List<DocumentLineRef> listOfDocLines)
        {
            TordeniaOseWarehouseProvider tordenia_Ose_WhsProvider = new TordeniaOseWarehouseProvider(this.Connection);
            var listOfProposalInfo = new List<CheckProposalInfo>();
            var query = SboCommands.GetQueryGetWhsTransferRequestDocLinesInfoForProposalInfo(listOfDocLines, null, false, this.Connection.DbTool);
            using (var recordset = SboRecordsetHelperCommon.RunQuery(s_log, query, Connection))
            {
                while (!recordset.EoF)
                {
                    int? docEntry = recordset.GetTypedValue<int?>("DocEntry");
                    int? lineNum = recordset.GetTypedValue<int?>("LineNum");
                    // The filter works the same way as in the other per-type methods: a null or
                    // empty request list keeps every row, otherwise the keys must match.
                    if (listOfDocLines == null || listOfDocLines.Count <= 0 || (docEntry != null && lineNum != null && listOfDocLines.Count(dlr => dlr.DocEntry == docEntry && dlr.LineNum == lineNum) > 0))
                    {
                        // The warehouse code and its mapped TordeniaWarehouseCode both come from
                        // FromWhsCod, so the two always describe the same source warehouse.
                        CheckProposalInfo proposalInfo = new CheckProposalInfo
                        {
                            DocEntry = docEntry,
                            LineNum = lineNum,
                            ObjectType = Constants.SboConstants.DocTypeNumber.InventoryTransferRequest,
                            Quantity = recordset.GetTypedValue<double>("OpenQty") - recordset.GetTypedValue<double>("TORDENIA_PLPLOpenQty"),
                            QuantityOnProposal = 0.0,
                            ItemCode = recordset.GetTypedValue<string>("ItemCode"),
                            DocDueDate = recordset.GetTypedValue<DateTime>("DocDueDate"),
                            QuantityPerUom = recordset.GetTypedValue<double>("NumPerMsr"),
                            WarehouseCode = recordset.GetTypedValue<string>("FromWhsCod"),
                            TordeniaWarehouseCode = tordenia_Ose_WhsProvider.GetTordeniaWarehouseCodeForSboWarehouse(recordset.GetTypedValue<string>("FromWhsCod"), true),
                            CardCode = recordset.GetTypedValue<string>("CardCode"),
                            VisOrder = recordset.GetTypedValue<int>("VisOrder") + 1,
                            DocNum = recordset.GetTypedValue<int>("DocNum"),
                            BatchAttributeCode1 = recordset.GetTypedValue<string>("U_TORDENIA_BAC1"),
                            BatchAttributeCode2 = recordset.GetTypedValue<string>("U_TORDENIA_BAC2"),
                            BatchAttributeCode3 = recordset.GetTypedValue<string>("U_TORDENIA_BAC3"),
                            BatchAttributeValue1 = recordset.GetTypedValue<string>("U_TORDENIA_BAV1"),
                            BatchAttributeValue2 = recordset.GetTypedValue<string>("U_TORDENIA_BAV2"),
                            BatchAttributeValue3 = recordset.GetTypedValue<string>("U_TORDENIA_BAV3")
                        };
                        // For example OpenQty 5 with TORDENIA_PLPLOpenQty 5 gives 0, and the line
                        // is left out.
                        if (proposalInfo.Quantity > 0)
                        {
                            listOfProposalInfo.Add(proposalInfo);
                        }
                    }
                    recordset.MoveNext();
                }
            }
            // Proposal rows for these transfer request lines are added after the open-quantity
            // rows.
            ShowInfoOfPickListProposal(listOfDocLines, listOfProposalInfo, Constants.SboConstants.DocTypeNumber.InventoryTransferRequest);
            return listOfProposalInfo;
        }

        /// <summary>
        /// Sales order lines additionally carry BatchNumber, a nullable BestBeforeDate and the
        /// supplier pallet number (U_TORDENIA_SPNR). Like the other paths, only lines with a
        /// positive OpenQty minus TORDENIA_PLPLOpenQty are kept before the proposal rows are
        /// appended.
        /// </summary>
        private List<CheckProposalInfo> ShowInfoOfProposalWhy_SalesOrder(List<DocumentLineRef> listOfDocLines)
        {
            TordeniaOseWarehouseProvider tordenia_Ose_WhsProvider = new TordeniaOseWarehouseProvider(this.Connection);
            var listOfProposalInfo = new List<CheckProposalInfo>();
            var query = SboCommands.GetQueryGetSalesOrderDocLinesInfoForProposalInfo(listOfDocLines, null, false, this.Connection.DbTool);
            using (var recordset = SboRecordsetHelperCommon.RunQuery(s_log, query, Connection))
            {
                while (!recordset.EoF)
                {
                    int? docEntry = recordset.GetTypedValue<int?>("DocEntry");
                    int? lineNum = recordset.GetTypedValue<int?>("LineNum");
                    if (listOfDocLines == null || listOfDocLines.Count <= 0 || (docEntry != null && lineNum != null && listOfDocLines.Count(dlr => dlr.DocEntry == docEntry && dlr.LineNum == lineNum) > 0))
                    {
                        // BestBeforeDate is read as nullable, so a missing date stays null.
                        // DocDueDate is read as a non-nullable DateTime.
                        CheckProposalInfo proposalInfo = new CheckProposalInfo
                        {
                            DocEntry = docEntry,
                            LineNum = lineNum,
                            ObjectType = Constants.SboConstants.DocTypeNumber.SalesOrder,
                            Quantity = recordset.GetTypedValue<double>("OpenQty") - recordset.GetTypedValue<double>("TORDENIA_PLPLOpenQty"),
                            QuantityOnProposal = 0.0,
                            ItemCode = recordset.GetTypedValue<string>("ItemCode"),
                            QuantityPerUom = recordset.GetTypedValue<double>("NumPerMsr"),
                            WarehouseCode = recordset.GetTypedValue<string>("WhsCode"),
                            TordeniaWarehouseCode = tordenia_Ose_WhsProvider.GetTordeniaWarehouseCodeForSboWarehouse(recordset.GetTypedValue<string>("WhsCode"), true),
                            DocDueDate = recordset.GetTypedValue<DateTime>("DocDueDate"),
                            CardCode = recordset.GetTypedValue<string>("CardCode"),
                            VisOrder = (recordset.GetTypedValue<int>("VisOrder") + 1),
                            BatchNumber1 = recordset.GetTypedValue<string>("BatchNumber"),
                            BestBeforeDate = recordset.GetTypedValue<DateTime?>("BestBeforeDate"),
                            BatchAttributeCode1 = recordset.GetTypedValue<string>("U_TORDENIA_BAC1"),
                            BatchAttributeCode2 = recordset.GetTypedValue<string>("U_TORDENIA_BAC2"),
                            BatchAttributeCode3 = recordset.GetTypedValue<string>("U_TORDENIA_BAC3"),
                            BatchAttributeValue1 = recordset.GetTypedValue<string>("U_TORDENIA_BAV1"),
                            BatchAttributeValue2 = recordset.GetTypedValue<string>("U_TORDENIA_BAV2"),
                            BatchAttributeValue3 = recordset.GetTypedValue<string>("U_TORDENIA_BAV3"),
                            SupplierPalletNumber = recordset.GetTypedValue<string>("U_TORDENIA_SPNR"),
                            DocNum = recordset.GetTypedValue<int>("DocNum")
                        };
                        // A line whose open quantity is already fully covered, for example OpenQty
                        // 3 with TORDENIA_PLPLOpenQty 3, is not listed.
                        if (proposalInfo.Quantity > 0)                        
                        {
                            listOfProposalInfo.Add(proposalInfo);
                        }
                    }
                    recordset.MoveNext();
                }
            }
            // The proposal rows are tagged as sales orders and follow the sales order rows.
            ShowInfoOfPickListProposal(listOfDocLines, listOfProposalInfo, Constants.SboConstants.DocTypeNumber.SalesOrder);
            return listOfProposalInfo;
        }

        /// <summary>
        /// Sales invoice lines are read like sales order lines, with the same warehouse, UoM and
        /// pallet fields, but without BatchNumber or BestBeforeDate. They use the same
        /// positive-remainder filter and are followed by the matching proposal rows.
        /// </summary>
        private List<CheckProposalInfo> ShowInfoOfProposalWhy_SalesInvoice(List<DocumentLineRef> listOfDocLines)
        {
            TordeniaOseWarehouseProvider tordenia_Ose_WhsProvider = new TordeniaOseWarehouseProvider(this.Connection);
            var listOfProposalInfo = new List<CheckProposalInfo>();
            var query = SboCommands.GetQueryGetSalesInvoiceDocLinesInfoForProposalInfo(listOfDocLines, null, false, this.Connection.DbTool);
            using (var recordset = SboRecordsetHelperCommon.RunQuery(s_log, query, Connection))
            {
                while (!recordset.EoF)
                {
                    int? docEntry = recordset.GetTypedValue<int?>("DocEntry");
                    int? lineNum = recordset.GetTypedValue<int?>("LineNum");
                    // With a non-empty request list, only invoice rows whose DocEntry and LineNum
                    // are both present and requested pass.
                    if (listOfDocLines == null || listOfDocLines.Count <= 0 || (docEntry != null && lineNum != null && listOfDocLines.Count(dlr => dlr.DocEntry == docEntry && dlr.LineNum == lineNum) > 0))
                    {
                        CheckProposalInfo proposalInfo = new CheckProposalInfo
                        {
                            DocEntry = docEntry,
                            LineNum = lineNum,
                            ObjectType = Constants.SboConstants.DocTypeNumber.SalesInvoice,
                            Quantity = recordset.GetTypedValue<double>("OpenQty") - recordset.GetTypedValue<double>("TORDENIA_PLPLOpenQty"),
                            QuantityOnProposal = 0.0,
                            ItemCode = recordset.GetTypedValue<string>("ItemCode"),
                            QuantityPerUom = recordset.GetTypedValue<double>("NumPerMsr"),
                            WarehouseCode = recordset.GetTypedValue<string>("WhsCode"),
                            TordeniaWarehouseCode = tordenia_Ose_WhsProvider.GetTordeniaWarehouseCodeForSboWarehouse(recordset.GetTypedValue<string>("WhsCode"), true),
                            DocDueDate = recordset.GetTypedValue<DateTime>("DocDueDate"),
                            CardCode = recordset.GetTypedValue<string>("CardCode"),
                            VisOrder = recordset.GetTypedValue<int>("VisOrder") + 1,
                            BatchAttributeCode1 = recordset.GetTypedValue<string>("U_TORDENIA_BAC1"),
                            BatchAttributeCode2 = recordset.GetTypedValue<string>("U_TORDENIA_BAC2"),
                            BatchAttributeCode3 = recordset.GetTypedValue<string>("U_TORDENIA_BAC3"),
                            BatchAttributeValue1 = recordset.GetTypedValue<string>("U_TORDENIA_BAV1"),
                            BatchAttributeValue2 = recordset.GetTypedValue<string>("U_TORDENIA_BAV2"),
                            BatchAttributeValue3 = recordset.GetTypedValue<string>("U_TORDENIA_BAV3"),
                            SupplierPalletNumber = recordset.GetTypedValue<string>("U_TORDENIA_SPNR"),
                            DocNum = recordset.GetTypedValue<int>("DocNum")
                        };
                        // Fully covered or over-covered invoice lines give a remainder of zero or
                        // less and are left out.
                        if (proposalInfo.Quantity > 0)
                        {
                            listOfProposalInfo.Add(proposalInfo);
                        }
                    }
                    recordset.MoveNext();
                }
            }
            // Proposal rows for these invoice lines are appended last, tagged with the sales
            // invoice object type.
            ShowInfoOfPickListProposal(listOfDocLines, listOfProposalInfo, Constants.SboConstants.DocTypeNumber.SalesInvoice);
            return listOfProposalInfo;
        }
        #endregion
    }
}
