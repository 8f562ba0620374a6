/*
 * Runs an unattended pick-list pass in three optional phases, always in this order: creating
 * pick-list proposals from open documents, turning proposals into pick lists, and grouping pick
 * lists into waves. Each phase is switched on by a boolean parameter. It reads its candidate rows
 * from a query built by SboCommands over a view named in the parameters, filtered by the optional
 * warehouse and card code. Proposal creation first gathers rows by warehouse, and by production
 * line for production orders, before calling TordeniaPickListProposalProviderBase, while pick
 * lists are made row by row and waves per grouping key. Database writes go through the inherited
 * Connection, enlisted in a fresh transaction scope per step, and most failures are caught and
 * logged per item or per batch so later items still run.
 */
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.Generators.PickListGenerators;
using Fensanix.Sbo.Logex.Data.Providers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Transactions;
using DocumentRef = Fensanix.Foundation.Data.Sbo.DataObjects.DocumentRef;

namespace Fensanix.Sbo.Logex.Data.Generators.PickListRobot
{
    /// <summary>
    /// Beyond the inherited Connection the class keeps no instance state, so each phase method gets
    /// what it needs through its arguments.
    /// </summary>
    public class PickListRobot : SboProvider, IPickListRobot
    {
        /// <summary>
        /// Connection stays whatever the base constructor provides; every phase reads
        /// base.Connection, so it must be usable before a run starts.
        /// </summary>
        public PickListRobot() : base()
        {
        }

        /// <summary>
        /// The given connection is used for all queries and for every provider and generator the
        /// robot creates, except the transfer-request step for production, which opens its own
        /// connection.
        /// </summary>
        public PickListRobot(TordeniaDbConnection conn)
        {
            base.Connection = conn;
        }

        /// <summary>
        /// Runs with no warehouse or card code filter, so the query for each phase receives null
        /// for both.
        /// </summary>
        public void PerformPickListRobot(TordeniaDictionary<string, TordeniaParameterValue> parameters)
        {
            PerformPickListRobot(null, null, parameters);
        }

        #region Main Methods

        /// <summary>
        /// Phases run in a fixed order, proposals, then pick lists, then waves, and each is skipped
        /// when its flag is false. An exception that escapes one phase stops the later ones. Flags
        /// are read by their short keys such as "PLR-CP", without the prefix used in IDs.
        /// </summary>
        public void PerformPickListRobot(string tordeniaWarehouseCode, string cardCode, TordeniaDictionary<string, TordeniaParameterValue> parameters)
        {
            s_log.Info("Picklist Robot - Parameters. Warehouse: " + tordeniaWarehouseCode + ", CardCode: " + cardCode);
            // A null dictionary only skips this logging; it is still handed to the parameter
            // provider for each flag below.
            if (parameters != null)
            {
                foreach(var pair in parameters)
                {
                    s_log.Info("Picklist Robot - Parameters. Key: " + pair.Value.ParameterName + ", Value: " + pair.Value.ParameterValue);
                }
            }
            
            bool createProposals = TordeniaParameterValueProvider.GetParameterValue<bool>(parameters, "PLR-CP");
            s_log.Info(string.Format("Picklist Robot - Creating proposals: {0}", createProposals));
            if (createProposals)
            {
                CreateProposals(cardCode, tordeniaWarehouseCode, parameters);
            }

            bool createPickLists = TordeniaParameterValueProvider.GetParameterValue<bool>(parameters, "PLR-CPL");
            s_log.Info(string.Format("Picklist Robot - Creating picklists: {0}", createPickLists));
            if (createPickLists)
            {
                CreatePickLists(tordeniaWarehouseCode, cardCode, parameters);
            }

            bool createWaves = TordeniaParameterValueProvider.GetParameterValue<bool>(parameters, "PLR-CW");
            s_log.Info(string.Format("Picklist Robot - Creating waves: {0}", createWaves));
            if (createWaves)
            {
                CreateWaves(tordeniaWarehouseCode, cardCode, parameters);
            }

            s_log.Info("Picklist Robot - Done.");
        }

        /// <summary>
        /// The card code comes first here, unlike CreatePickLists and CreateWaves, which take the
        /// warehouse first; the call in PerformPickListRobot matches this order. View name and
        /// ordering come from PLR-CPVN and PLR-CPOB, and the columns the view returns decide which
        /// grouping path builds the proposals.
        /// </summary>
        private void CreateProposals(string cardCode, string whsCode, Dictionary<string, TordeniaParameterValue> parameters)
        {
            string viewName = TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "PLR-CPVN");
            string orderBy = TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "PLR-CPOB");

            s_log.Info("Picklist Robot - Create proposal view name: " + viewName + ", Create proposal order by: " + orderBy);

            // On HANA only, the stored procedure is called before the proposal query is built and
            // run; on other servers the query runs straight away.
            if (base.Connection.DbTool.DbServerType == DbServerType.HANA)
            {
                DbQueryBuilder qb = base.Connection.DbTool.GetQueryBuilder();
                string query = qb.Append("CALL ", qb.AsIdentifier("TORDENIA_SP_GetOpenSalesOrdersWithStockStatusInTmp"), "()");
                SboRecordsetHelperCommon.RunQueryNoReturn(s_log, query, base.Connection);
            }
            string queryStr = SboCommands.GetQueryGetPickListRobotCreateProposals(viewName, orderBy, whsCode, cardCode, base.Connection.DbTool);
            using (ISboRecordset rsRobot = SboRecordsetHelperCommon.RunQuery(s_log, queryStr, this.Connection, null))
            {
                // The empty list is replaced by the chosen path's result, and its count is only
                // logged, not returned.
                List<int> proposals = new List<int>();
                proposals = IsThisTheNewQuery(rsRobot) ? GenerateProposalsBasedOnNewQuery(rsRobot) : GenerateProposalsBasedOnOldQuery(rsRobot);

                s_log.Info(string.Format("Generated {0} proposals", proposals.Count));
            }
        }

        /// <summary>
        /// Tells the two view layouts apart by column: a LineNum column means line-level rows,
        /// which go to GenerateProposalsBasedOnNewQuery. The name match is exact and
        /// case-sensitive. An empty recordset returns false and goes to the old path, whose loop
        /// then does nothing.
        /// </summary>
        private bool IsThisTheNewQuery(ISboRecordset rs)
        {
            if (rs.EoF)
            {
                // No records
                return false;
            }

            for(int i = 0; i < rs.FieldCount; i++)
            {
                if (rs.GetFieldName(i).Equals("LineNum"))
                {
                    return true;
                }
            }

            return false;
        }
        /// <summary>
        /// Document-level path: each row that is a sales order gets its own transaction scope and
        /// its own call to GeneratePickListProposalsForSalesOrders with that one document and the
        /// row's TordeniaWhsCode. Rows of any other ObjType are skipped. A failure on one order is
        /// logged, its proposals are not added, and the loop moves on to the next row.
        /// </summary>
        private List<int> GenerateProposalsBasedOnOldQuery(ISboRecordset rs)
        {
            List<int> proposalDocEntries = new List<int>();
            TordeniaPickListProposalProviderBase prov = new TordeniaPickListProposalProviderBase(base.Connection);

            s_log.Info(string.Format("Number of proposals to create: {0}", rs.RecordCount));
            while (!rs.EoF)
            {
                string objType = rs.GetTypedValue<string>("ObjType");
                // ObjType comes back as text, so the enum is turned into its integer text before
                // comparing; nothing is parsed on this path, so non-numeric types are simply
                // skipped.
                if (objType == ((int)SboObjectType.SalesOrder).ToString())
                {
                    int docEntryToCreateProposal = rs.GetTypedValue<int>("DocEntry");
                    s_log.Info(string.Format("Generating proposal for sales order: {0}", docEntryToCreateProposal));
                    try
                    {
                        Collection<int> newProposalDocEntriesForDocRefs;
                        using (TransactionScope ts = TordeniaDbConnection.GetNewTransactionScope())
                        {
                            // Enlisting the connection in Transaction.Current puts the provider's
                            // writes into this scope, so when an exception skips ts.Complete the
                            // order's proposal work is rolled back.
                            Connection.EnlistTransaction(Transaction.Current);
                            string whsCode = rs.GetTypedValue<string>("TordeniaWhsCode");
                            newProposalDocEntriesForDocRefs = prov.GeneratePickListProposalsForSalesOrders(new Collection<DocumentRef>() { new DocumentRef(objType, docEntryToCreateProposal) }, whsCode, null, null);
                            ts.Complete();
                        }
                        // Entries are added only after the scope has been disposed, so a failure
                        // while committing keeps them out of the result.
                        proposalDocEntries.AddRange(newProposalDocEntriesForDocRefs);
                        s_log.Info("Generated proposal: " + string.Join(",", newProposalDocEntriesForDocRefs));
                    }
                    catch (Exception ex)
                    {
                        s_log.Error("", ex);
                    }
                }
                rs.MoveNext();
            }

            return proposalDocEntries;
        }
        /// <summary>
        /// Line-level path: reads every row first, then makes proposals in up to three batches:
        /// sales documents, stock transfer requests and production orders. Sales orders and sales
        /// invoices share one per-warehouse map and later go together through the sales-order
        /// proposal call. Transfer requests get their own maps, and production orders are keyed by
        /// warehouse and then by production line. Rows of any other type are read but not used.
        /// </summary>
        private List<int> GenerateProposalsBasedOnNewQuery(ISboRecordset rs)
        {
            List<int> proposalDocEntries = new List<int>();
            TordeniaPickListProposalProviderBase prov = new TordeniaPickListProposalProviderBase(base.Connection);
            TordeniaOseDockProvider oseDockProv = new TordeniaOseDockProvider(base.Connection);

            TordeniaSortedDictionary<string, List<DocumentRef>> salesDocRefsPerWhs = new TordeniaSortedDictionary<string, List<DocumentRef>>();
            TordeniaSortedDictionary<string, List<DocumentRef>> whsTransReqDocRefsPerWhs = new TordeniaSortedDictionary<string, List<DocumentRef>>();
            TordeniaSortedDictionary<string, TordeniaSortedDictionary<string, Collection<DocumentRef>>> productionDocRefsPerLinePerWhs = new TordeniaSortedDictionary<string, TordeniaSortedDictionary<string, Collection<DocumentRef>>>();
            TordeniaSortedDictionary<string, List<DocumentLineRef>> listOfSalesDocLinesPerWhs = new TordeniaSortedDictionary<string, List<DocumentLineRef>>();
            TordeniaSortedDictionary<string, List<DocumentLineRef>> listOfWhsTransReqDocLinesPerWhs = new TordeniaSortedDictionary<string, List<DocumentLineRef>>();
            // Shared by the sales and transfer batches: a warehouse's first loading dock is
            // fetched once, the first time that warehouse shows up in either group.
            TordeniaSortedDictionary<string, string> firstLoadingDockPerWhs = new TordeniaSortedDictionary<string, string>();

            while (!rs.EoF)
            {
                string objType = rs.GetTypedValue<string>("ObjType");
                // ObjType must be numeric text; Convert.ToInt32 throws on anything else, and that
                // exception is not caught in this method, so it ends the proposal phase and the
                // rest of the run.
                SboObjectType soType = (SboObjectType)Convert.ToInt32(objType);
                int docEntryToCreateProposal = rs.GetTypedValue<int>("DocEntry");
                string whsCode = rs.GetTypedValue<string>("TordeniaWhsCode");

                DocumentRef docRef = new DocumentRef(objType, docEntryToCreateProposal);

                if (soType == SboObjectType.SalesOrder || soType == SboObjectType.SalesInvoice || soType == SboObjectType.StockTransferRequest)
                {
                    // LineNum is read only for these three types; production rows don't need the
                    // column.
                    int lineNum = rs.GetTypedValue<int>("LineNum");

                    // dPerWhs and lPerWhs always point into the same group, so both maps get a
                    // warehouse key at the same moment. This lets the batch call later index the
                    // line map and the dock map by every key of the docRefs map.
                    var dPerWhs = (soType == SboObjectType.StockTransferRequest) ? whsTransReqDocRefsPerWhs : salesDocRefsPerWhs;
                    var lPerWhs = (soType == SboObjectType.StockTransferRequest) ? listOfWhsTransReqDocLinesPerWhs : listOfSalesDocLinesPerWhs;

                    List<DocumentRef> docRefsList;
                    List<DocumentLineRef> docLinesList;
                    if (!dPerWhs.ContainsKey(whsCode))
                    {
                        docRefsList = new List<DocumentRef>();
                        dPerWhs.Add(whsCode, docRefsList);

                        docLinesList = new List<DocumentLineRef>();
                        lPerWhs.Add(whsCode, docLinesList);

                        // The dock may already be known when the same warehouse first appeared in
                        // the other group, for example a sales order and a transfer request for
                        // one warehouse.
                        if(!firstLoadingDockPerWhs.ContainsKey(whsCode))
                        {
                            firstLoadingDockPerWhs.Add(whsCode, oseDockProv.GetFirstLoadingDockOfWarehouse(whsCode));
                        }
                    }
                    else
                    {
                        docRefsList = dPerWhs[whsCode];
                        docLinesList = lPerWhs[whsCode];
                    }

                    // List.Contains uses DocumentRef equality to keep one entry per document,
                    // while the line list gets an entry for every row regardless.
                    if (!docRefsList.Contains(docRef))
                    {
                        docRefsList.Add(docRef);
                    }
                    docLinesList.Add(new DocumentLineRef(soType, docEntryToCreateProposal, lineNum));
                }
                else if (soType == SboObjectType.ProductionOrders)
                {
                    // ProductionLineCode is read only for production rows and becomes the inner
                    // key, so each warehouse and line pair is processed on its own later.
                    string prodLineCode = rs.GetTypedValue<string>("ProductionLineCode");

                    Collection<DocumentRef> prodRefsForProdLine;
                    TordeniaSortedDictionary<string, Collection<DocumentRef>> prodRefsAndProdLinesPerWhs;

                    if(!productionDocRefsPerLinePerWhs.ContainsKey(whsCode))
                    {
                        prodRefsAndProdLinesPerWhs = new TordeniaSortedDictionary<string, Collection<DocumentRef>>();
                        productionDocRefsPerLinePerWhs.Add(whsCode, prodRefsAndProdLinesPerWhs);
                    }
                    else
                    {
                        prodRefsAndProdLinesPerWhs = productionDocRefsPerLinePerWhs[whsCode];
                    }


                    // The first order for a production line creates its collection; later rows for
                    // the same line add each order only once.
                    if (prodRefsAndProdLinesPerWhs.TryGetValue(prodLineCode, out prodRefsForProdLine))
                    {
                        if(!prodRefsForProdLine.Contains(docRef))
                        {
                            prodRefsForProdLine.Add(docRef);
                        }
                    }
                    else
                    {
                        prodRefsForProdLine = new Collection<DocumentRef>();
                        prodRefsForProdLine.Add(docRef);
                        prodRefsAndProdLinesPerWhs.Add(prodLineCode, prodRefsForProdLine);
                    }
                }

                rs.MoveNext();
            }

            // Batches run in this order and are skipped when they hold no warehouses; a failed
            // batch returns an empty list without stopping the next one.
            if (salesDocRefsPerWhs.Count > 0)
            {
                // SalesOrder is passed as the batch type even when the group also holds sales
                // invoices, so both go through the sales-order proposal call.
                List<int> salesProposals = GeneratePickListProposalsForSalesOrTransfers(SboObjectType.SalesOrder, salesDocRefsPerWhs, listOfSalesDocLinesPerWhs, firstLoadingDockPerWhs, prov);
                proposalDocEntries.AddRange(salesProposals);
            }

            if (whsTransReqDocRefsPerWhs.Count > 0)
            {
                List<int> whsTrnsReqProposals = GeneratePickListProposalsForSalesOrTransfers(SboObjectType.StockTransferRequest, whsTransReqDocRefsPerWhs, listOfWhsTransReqDocLinesPerWhs, firstLoadingDockPerWhs, prov);
                proposalDocEntries.AddRange(whsTrnsReqProposals);
            }

            if (productionDocRefsPerLinePerWhs.Count > 0)
            {
                List<int> invProposals = GeneratePickListProposalsForProduction(productionDocRefsPerLinePerWhs, prov);
                proposalDocEntries.AddRange(invProposals);
            }

            return proposalDocEntries;
        }
        
        /// <summary>
        /// Handles every warehouse of one group inside a single transaction scope, so either all
        /// warehouses complete together or none do. For SalesOrder the warehouse's lines and first
        /// loading dock go with its documents to the sales-order call, and for StockTransferRequest
        /// the same inputs go to the transfer-request call; any other type adds nothing. On an
        /// exception the scope ends without Complete, the error is logged with the group label and
        /// an empty list is returned.
        /// </summary>
        private List<int> GeneratePickListProposalsForSalesOrTransfers(SboObjectType type, TordeniaSortedDictionary<string, List<DocumentRef>> docsPerWhs, TordeniaSortedDictionary<string, List<DocumentLineRef>> listOfDocLinesPerWhs, TordeniaSortedDictionary<string, string> firstLoadingDockPerWhs, TordeniaPickListProposalProviderBase plpProv)
        {
            // Stays empty unless the sales-order call fills it through its out parameter, so for
            // transfer requests the "Cannot create proposals" line is never written.
            Collection<DocumentRef> notWarned = new Collection<DocumentRef>();
            List<int> newPickListProposalDocEntriesForDocRefs = new List<int>();
            // Label used only in log messages.
            string soTypeStr = (type == SboObjectType.SalesOrder) ? "sales" : "inventory transfers";

            try
            {
                using (TransactionScope ts = TordeniaDbConnection.GetNewTransactionScope())
                {
                    Connection.EnlistTransaction(Transaction.Current);
                    foreach (KeyValuePair<string, List<DocumentRef>> docsForWhs in docsPerWhs)
                    {
                        Collection<int> newProposalsForWhs = new Collection<int>();
                        if (type == SboObjectType.SalesOrder)
                        {
                            newProposalsForWhs = plpProv.GeneratePickListProposalsForSalesOrders(new Collection<DocumentRef>(docsForWhs.Value), listOfDocLinesPerWhs[docsForWhs.Key], docsForWhs.Key, firstLoadingDockPerWhs[docsForWhs.Key], null, null, out notWarned);
                        }
                        else if (type == SboObjectType.StockTransferRequest)
                        {
                            newProposalsForWhs = plpProv.GeneratePickListProposalsForWarehouseTransferRequests(new Collection<DocumentRef>(docsForWhs.Value), listOfDocLinesPerWhs[docsForWhs.Key], docsForWhs.Key, firstLoadingDockPerWhs[docsForWhs.Key], null, null);
                        }

                        newPickListProposalDocEntriesForDocRefs.AddRange(newProposalsForWhs);
                    }
                    ts.Complete();
                }
            }
            catch (Exception ex)
            {
                s_log.Error("Proposal generation for " + soTypeStr, ex);
                return new List<int>();
            }

            // An empty result is logged as a warning but still returned, as an empty list.
            if (newPickListProposalDocEntriesForDocRefs.Count > 0)
            {
                s_log.Info("Generated proposals for " + soTypeStr + ": " + string.Join(",", newPickListProposalDocEntriesForDocRefs));
            }
            else
            {
                s_log.Warn("No proposals generated for " + soTypeStr + " !!!");
            }

            if (notWarned.Count > 0)
            {
                s_log.Info("Cannot create proposals for " + soTypeStr + " documents: " + string.Join(",", notWarned));
            }

            return newPickListProposalDocEntriesForDocRefs;
        }

        /// <summary>
        /// For each warehouse and production line, first creates inventory transfer requests for
        /// the line's production orders in one scope. A second scope then creates the production
        /// proposals and, for each new request, proposals for every warehouse the request draws
        /// stock from. Requests are created through a provider on a separately opened connection,
        /// while everything else uses the robot's own connection. Any exception stops all remaining
        /// warehouses and lines and returns an empty list, even for lines whose scopes had already
        /// completed.
        /// </summary>
        private List<int> GeneratePickListProposalsForProduction(TordeniaSortedDictionary<string, TordeniaSortedDictionary<string, Collection<DocumentRef>>> prodOrdersPerProdLinesPerWhs, TordeniaPickListProposalProviderBase plpProv)
        {
            List<int> newPickListProposalDocEntriesForDocRefs = new List<int>();
            // Running total of created transfer requests across all lines, logged once at the end.
            int countITRCreated = 0;
            TordeniaOseWarehouseProvider oseWhsProvider = new TordeniaOseWarehouseProvider(base.Connection);

            try
            {
                foreach (KeyValuePair<string, TordeniaSortedDictionary<string, Collection<DocumentRef>>> keyValuePair in prodOrdersPerProdLinesPerWhs)
                {
                    string whsCode = keyValuePair.Key;
                    List<int> proposalsForWhs = new List<int>();
                    foreach (KeyValuePair<string, Collection<DocumentRef>> keyValuePair2 in keyValuePair.Value)
                    {
                        Collection<int> createdInvTransReqs;
                        using (TransactionScope ts = TordeniaDbConnection.GetNewTransactionScope())
                        {
                            Connection.EnlistTransaction(Transaction.Current);
                            // The connection comes from the connection manager and is disposed at
                            // the end of this using block, before ts.Complete is called.
                            using (TordeniaDbConnection plpConn = Foundation.Data.Sbo.TordeniaDbConnectionMgr.GI.GetOpenSboConnection())
                            {
                                TordeniaPickListProposalProviderBase plpProvider = new TordeniaPickListProposalProviderBase(plpConn);
                                createdInvTransReqs = plpProvider.GenerateInventoryTransferRequestForProductionOrders(keyValuePair2.Value, whsCode, keyValuePair2.Key);
                                // A null result counts as zero here, and the second scope then
                                // skips the transfer proposals for this line.
                                countITRCreated += createdInvTransReqs?.Count ?? 0;
                            }
                            ts.Complete();
                        }

                        // This scope starts only after the transfer-request scope has been
                        // completed and disposed, so the request lookups below run in a separate
                        // transaction from the one that created them.
                        using (TransactionScope ts = TordeniaDbConnection.GetNewTransactionScope())
                        {
                            Connection.EnlistTransaction(Transaction.Current);

                            var newProposalsForWhs = plpProv.GeneratePickListProposalsForProduction(keyValuePair2.Value, whsCode, keyValuePair2.Key);

                            proposalsForWhs.AddRange(newProposalsForWhs);
                            if (createdInvTransReqs != null)
                            {
                                foreach (int itrDocEntry in createdInvTransReqs)
                                {
                                    // Collects the distinct FromWhsCod values of the request's
                                    // lines; lines from W1, W2 and W1 give W1 and W2.
                                    Collection<string> fromWhsCodes = new Collection<string>();

                                    string queryForGettingFromQhsCode = SboCommands.GetQueryGetFromWarehouseCodesFromInventoryTransferRequest(itrDocEntry, base.Connection.DbTool);
                                    using (ISboRecordset rsFromWhsCodes = SboRecordsetHelperCommon.RunQuery(s_log, queryForGettingFromQhsCode, base.Connection, null))
                                    {
                                        while (!rsFromWhsCodes.EoF)
                                        {
                                            string fromWhsCode = rsFromWhsCodes.GetTypedValue<string>("FromWhsCod");
                                            if (!fromWhsCodes.Contains(fromWhsCode))
                                            {
                                                fromWhsCodes.Add(fromWhsCode);
                                            }
                                            rsFromWhsCodes.MoveNext();
                                        }
                                    }

                                    // The same one-document collection is reused for every source
                                    // warehouse of this request.
                                    Collection<DocumentRef> refPicksForTransfer = new Collection<DocumentRef>();
                                    refPicksForTransfer.Add(new DocumentRef(SboObjectType.StockTransferRequest, itrDocEntry));

                                    // Group WTRs created by From Warehouse Codes
                                    foreach (string fromWhsCode in fromWhsCodes)
                                    {
                                        // The From warehouse is an SBO warehouse code, so it is
                                        // mapped to a Tordenia warehouse code before proposals are
                                        // asked for it.
                                        string tordeniaWhsCode = oseWhsProvider.GetTordeniaWarehouseCodeForSboWarehouse(fromWhsCode);

                                        var wtrProposals = plpProv.GeneratePickListProposalsForWarehouseTransferRequests(refPicksForTransfer, tordeniaWhsCode);

                                        foreach (int wtrProposal in wtrProposals)
                                        {
                                            // A transfer proposal returned for two source
                                            // warehouses is added only once, but the production
                                            // proposals above are added without this check.
                                            if (!proposalsForWhs.Contains(wtrProposal))
                                            {
                                                proposalsForWhs.Add(wtrProposal);
                                            }
                                        }
                                    }
                                }
                            }
                            ts.Complete();
                        }
                    }
                    // The warehouse's proposals are appended only after all of its production
                    // lines have finished.
                    newPickListProposalDocEntriesForDocRefs.AddRange(proposalsForWhs);
                }
            }
            catch (Exception ex)
            {
                s_log.Error("Proposal generation for production", ex);
                return new List<int>();
            }

            if (countITRCreated > 0)
            {
                s_log.Info(string.Format("Generated Inventory Transfer Requests for production: {0}", countITRCreated));
            }

            if (newPickListProposalDocEntriesForDocRefs.Count > 0)
            {
                s_log.Info("Generated proposals for production: " + string.Join(",", newPickListProposalDocEntriesForDocRefs));
            }
            else
            {
                s_log.Warn("No proposals generated for production!!!");
            }

            return newPickListProposalDocEntriesForDocRefs;
        }

        /// <summary>
        /// Each row of the query is one proposal DocEntry, and each gets its own transaction scope
        /// and a new PickListProposalToPickListGenerator on the robot's connection. A failing
        /// proposal is logged and the loop moves on, so proposals become pick lists independently
        /// of each other. View name and ordering come from PLR-CPLV and PLR-CPLO.
        /// </summary>
        private void CreatePickLists(string whsCode, string cardCode, Dictionary<string, TordeniaParameterValue> parameters)
        {
            string viewName = TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "PLR-CPLV");
            string orderBy = TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "PLR-CPLO");

            s_log.Info("Picklist Robot - Create pick list view name: " + viewName + ", Create pick list order by: " + orderBy);

            string queryStr = SboCommands.GetQueryGetPickListRobotCreatePickLists(viewName, orderBy, whsCode, cardCode, base.Connection.DbTool);

            using (ISboRecordset rsRobot = SboRecordsetHelperCommon.RunQuery(s_log, queryStr, base.Connection, null))
            {
                int row = 0;

                s_log.Info(string.Format("Number of proposals to create: {0}", rsRobot.RecordCount));
                while (!rsRobot.EoF)
                {
                    try
                    {
                        // row is pre-incremented, so the first message reads "1 of" the record
                        // count.
                        s_log.InfoFormat("Picklist Robot - Creating picklists of sales orders - " + ++row + " of " + rsRobot.RecordCount);

                        int proposalDocEntryToCreatePickList = rsRobot.GetTypedValue<int>("DocEntry");                        
                        s_log.Info(string.Format("Generating picklist for proposal: {0}", proposalDocEntryToCreatePickList));
                        using (TransactionScope ts = TordeniaDbConnection.GetNewTransactionScope())
                        {
                            Connection.EnlistTransaction(Transaction.Current);
                            new PickListProposalToPickListGenerator(this.Connection).GeneratePickList(proposalDocEntryToCreatePickList);
                            ts.Complete();
                        }
                    }
                    catch (Exception ex)                    
                    {
                        s_log.Error(ex);
                    }

                    rsRobot.MoveNext();
                }
            }
        }

        /// <summary>
        /// Splits the pick lists returned by the PLR-GIWV view into two sets. Rows whose
        /// PickListType has a configured wave size go to CreateWavesForPicklistTypes, and all other
        /// rows are grouped by the Grouping column, with each grouping key put into one wave. Each
        /// grouping key has its own scope and error handler, so one failing key does not stop the
        /// rest. The type-based set is processed after all keys.
        /// </summary>
        private void CreateWaves(string whsCode, string cardCode, TordeniaDictionary<string, TordeniaParameterValue> parameters)
        {
            TordeniaDictionary<string, int> waveGroupingByPicklistTypes = GetWaveGroupingByPicklistTypes();

            string viewName = TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "PLR-GIWV");
            s_log.Info("Picklist Robot - Group into waves view name: " + viewName);

            // The flag tells the query whether type grouping is configured; PickListType and
            // DueDate are read only when it is true, so the query must return those columns in
            // that case.
            string queryStr = SboCommands.GetQueryGetPickListRobotGroupIntoWaves(viewName, whsCode, cardCode, waveGroupingByPicklistTypes.Count > 0, base.Connection.DbTool);

            // Grouping value to (DocEntry, WaveKey) pairs; a pick list can appear in several rows,
            // which is why DocEntries are made distinct later.
            TordeniaSortedDictionary<string, List<KeyValuePair<int, int>>> picklistsToBeGroupedByWaves = new TordeniaSortedDictionary<string, List<KeyValuePair<int, int>>>();
            // Status per DocEntry; each row for the same pick list overwrites it, so the last row
            // wins.
            TordeniaDictionary<int, string> picklistStatuses = new TordeniaDictionary<int, string>();
            List<PickListForWaveGrouping> pickListsForTypeGrouping = new List<PickListForWaveGrouping>();

            using (ISboRecordset rsPickLists = SboRecordsetHelperCommon.RunQuery(s_log, queryStr, base.Connection, null))
            {
                s_log.Info(string.Format("Number of picklists to group to waves: {0}", rsPickLists.RecordCount));
                while (!rsPickLists.EoF)
                {
                    string picklistWhsCode = rsPickLists.GetTypedValue<string>("Grouping");
                    int docEntry = rsPickLists.GetTypedValue<int>("DocEntry");
                    int waveKey = rsPickLists.GetTypedValue<int>("WaveKey");
                    string picklistStatus = rsPickLists.GetTypedValue<string>("PickListStatus");


                    string picklistType = null;
                    DateTime? dueDate = null;
                    if (waveGroupingByPicklistTypes.Count > 0)
                    {
                        picklistType = rsPickLists.GetTypedValue<string>("PickListType");
                        // DueDate is read as a non-nullable DateTime, and dueDate.Value below is
                        // used only on the branch where it was set.
                        dueDate = rsPickLists.GetTypedValue<DateTime>("DueDate");
                    }

                    // A type with no configured size falls back to grouping by the Grouping key,
                    // the same as every row when no sizes are configured.
                    if (waveGroupingByPicklistTypes.Count > 0 && waveGroupingByPicklistTypes.ContainsKey(picklistType))
                    {
                        pickListsForTypeGrouping.Add(new PickListForWaveGrouping(docEntry, waveKey, picklistType, dueDate.Value));
                    }
                    else
                    {
                        if (!picklistsToBeGroupedByWaves.ContainsKey(picklistWhsCode))
                        {
                            picklistsToBeGroupedByWaves[picklistWhsCode] = new List<KeyValuePair<int, int>>();
                        }
                        picklistsToBeGroupedByWaves[picklistWhsCode].Add(new KeyValuePair<int, int>(docEntry, waveKey));
                        picklistStatuses[docEntry] = picklistStatus;
                    }

                    rsPickLists.MoveNext();
                }
            }

            foreach (KeyValuePair<string, List<KeyValuePair<int, int>>> picklistsToBeGroupedByWher in picklistsToBeGroupedByWaves)
            {
                // Distinct DocEntries of the group; these are the pick lists that end up together
                // in one wave.
                List<int> pickListDocEntries = picklistsToBeGroupedByWher.Value.Select(x => x.Key).Distinct().ToList();
                string pickListDocEntriesStr = string.Join(",", pickListDocEntries);
                s_log.Info("Grouping key: " + picklistsToBeGroupedByWher.Key + ", Pick List doc entries (" + pickListDocEntriesStr + ")");

                bool createNewWave = true;
                try
                {
                    // This scope covers the checks and the wave choice for one grouping key;
                    // GroupPickListsIntoWave opens its own scope and enlists the connection inside
                    // it.
                    using (TransactionScope ts = TordeniaDbConnection.GetNewTransactionScope())
                    {
                        // A pair passes the filter when its pick list's status differs from the
                        // column value of TordeniaPickListStatus.NotReady. The selected values are
                        // the wave keys of those pairs, and these are what the skip message below
                        // lists.
                        List<int> pickListsNotInNotReadyStatus = picklistsToBeGroupedByWher.Value.Where(x => picklistStatuses[x.Key] != BusinessObjects.Convertors.TordeniaPickListStatusConvertor.Me.ConvertBOPropertyToColumn(BusinessObjects.TordeniaPickListStatus.NotReady).ToString()).Select(x => x.Value).ToList();
                        // Any such pick list skips the whole grouping key; continue leaves the
                        // using block without Complete, before anything has been written for this
                        // key.
                        if (pickListsNotInNotReadyStatus.Count > 0)
                        {
                            string pickListDocEntriesStrNotReady = string.Join(",", pickListsNotInNotReadyStatus);
                            s_log.Info("Grouping key: " + picklistsToBeGroupedByWher.Key + " contains at least one item in not ready status. Skipping grouping key. Pick List doc entries: (" + pickListDocEntriesStrNotReady + ")");
                            continue;
                        }

                        // Tries each distinct current wave key of the group to find a wave it can
                        // reuse. With pairs (101,7), (102,7) and (103,9), wave 7 holds 101 and
                        // 102; if no pick list outside that list is in wave 7, all three go into
                        // wave 7. Otherwise wave 9 is tried with 103, and if neither qualifies a
                        // new wave is created.
                        foreach (var waveKeyGroup in picklistsToBeGroupedByWher.Value.Select(x => x.Value).Distinct().ToList())
                        {
                            List<int> pickListDocEntriesInWave = picklistsToBeGroupedByWher.Value.Where(x => x.Value == waveKeyGroup).Select(x => x.Key).Distinct().ToList();

                            s_log.Info(string.Format("Wave key: {0}, Pick List doc entries in wave ({1})", waveKeyGroup, string.Join(",", pickListDocEntriesInWave)));

                            queryStr = SboCommands.GetOtherPickListsInWave(waveKeyGroup, pickListDocEntriesInWave, Connection.DbCultureInfo);
                            using (ISboRecordset rsOtherPicklistsInWave = SboRecordsetHelperCommon.RunQuery(s_log, queryStr, base.Connection, null))
                            {
                                // No other pick lists in this wave means it belongs to this group
                                // alone, so it is reused and the search stops.
                                if (rsOtherPicklistsInWave.RecordCount == 0)
                                {
                                    createNewWave = false;
                                    // Equal counts mean every pick list of the group is already in
                                    // this wave, so nothing changes.
                                    if (pickListDocEntriesInWave.Count != pickListDocEntries.Count)
                                    {
                                        int? resultWaveKey = GroupPickListsIntoWave(pickListDocEntries, waveKeyGroup);

                                        s_log.Info(string.Format("Grouped picklists to wave {0}", resultWaveKey));
                                    }
                                    else
                                    {
                                        s_log.Info(string.Format("All pick lists are in the same wave: {0}", waveKeyGroup));
                                    }
                                    break;
                                }
                            }
                        }

                        // Reached only when no existing wave held just this group's pick lists; a
                        // null key asks GroupPickListsIntoWave for a new wave.
                        if (createNewWave)
                        {
                            int? resultWaveKey = GroupPickListsIntoWave(pickListDocEntries, null);

                            s_log.Info(string.Format("Grouped picklists to wave {0}", resultWaveKey));
                        }
                        ts.Complete();
                    }

                }
                catch (Exception ex)
                {
                    s_log.Error(ex);
                }
            }

            // Type-based grouping runs after all grouping keys, as one call with its own error
            // handler.
            if (pickListsForTypeGrouping.Count > 0)
            {
                try
                {
                    CreateWavesForPicklistTypes(pickListsForTypeGrouping, waveGroupingByPicklistTypes);
                }
                catch (Exception ex)
                {
                    s_log.Error(ex);
                }
            }
        }

        /// <summary>
        /// Adds the pick lists to the given wave, or with a null key lets AddPickListsToWave
        /// choose, in its own scope with the connection enlisted. A null list, or a single pick
        /// list with an existing wave key, returns null with nothing done. Exceptions are logged
        /// and swallowed, so callers get null instead of an error.
        /// </summary>
        private int? GroupPickListsIntoWave(List<int> listOfPickLists, int? currentWaveKey)
        {
            int? resultWaveKey = null;
            try
            {
                using (TransactionScope ts = TordeniaDbConnection.GetNewTransactionScope())
                {
                    Connection.EnlistTransaction(Transaction.Current);

                    if (listOfPickLists != null)
                    {
                        // One pick list with key 7 is skipped; one pick list with no key is still
                        // passed to AddPickListsToWave with a null key.
                        if (listOfPickLists.Count > 1 || !currentWaveKey.HasValue)
                        {
                            resultWaveKey = new TordeniaWaveProvider(this.Connection).AddPickListsToWave(listOfPickLists, currentWaveKey, true);
                        }
                    }
                    ts.Complete();
                }
            }
            catch (Exception ex)
            {
                s_log.Error("", ex);
            }
            return resultWaveKey;
        }

        /// <summary>
        /// Maps each picklist type Code to its U_NumOfPlPerWave value, the number of pick lists per
        /// wave for that type. An empty result turns type-based wave grouping off in CreateWaves. A
        /// duplicate Code makes Add throw, and that exception is not caught in this method.
        /// </summary>
        private TordeniaDictionary<string, int> GetWaveGroupingByPicklistTypes()
        {
            var waveGroupingByPicklistTypes = new TordeniaDictionary<string, int>();
            var qb = SboCommands.GetQueryGetWaveSplittingCountForPicklistTypes(base.Connection.DbTool);
            using (var rsGetWaveSplittingCountForPicklistType = SboRecordsetHelperCommon.RunQuery(s_log, qb, base.Connection))
            {
                s_log.Info(string.Format("Number of picklist types in the database: {0}", rsGetWaveSplittingCountForPicklistType.RecordCount));
                while (!rsGetWaveSplittingCountForPicklistType.EoF)
                {
                    waveGroupingByPicklistTypes.Add(rsGetWaveSplittingCountForPicklistType.GetTypedValue<string>("Code"), rsGetWaveSplittingCountForPicklistType.GetTypedValue<int>("U_NumOfPlPerWave"));
                    rsGetWaveSplittingCountForPicklistType.MoveNext();
                }
            }

            var pickListTypes = string.Join(", ", waveGroupingByPicklistTypes.Keys.ToArray());
            s_log.Info($"Grouping for picklist types {pickListTypes} ");

            return waveGroupingByPicklistTypes;
        }

        /// <summary>
        /// Groups the pick lists by type, and within a type by current wave key. Waves that already
        /// hold exactly the configured number of pick lists are left alone. The pick lists of all
        /// other waves of that type are sorted by DueDate and cut into chunks of that size, and
        /// each chunk with more than one pick list is put into a new wave. With size 3, wave 5
        /// holding three pick lists stays, while waves 6 and 8 with two each give four pick lists:
        /// the first three by due date form a new wave and the fourth is left where it is.
        /// </summary>
        private void CreateWavesForPicklistTypes(List<PickListForWaveGrouping> pickListsForTypeGrouping, TordeniaDictionary<string, int> waveGroupingByPicklistTypes)
        {
            var picklistTypesGroups = pickListsForTypeGrouping
                .GroupBy(pl => pl.PickListType)
                .ToList();

            // This outer scope does not enlist the connection itself; each GroupPickListsIntoWave
            // call opens and enlists its own scope inside it.
            using (var ts = TordeniaDbConnection.GetNewTransactionScope())
            {
                foreach (var pickListType in picklistTypesGroups)
                {
                    var picklistsBreakdown = pickListType
                        .GroupBy(pl => pl.WaveKey)
                        .Where(group => group.Count() != waveGroupingByPicklistTypes[pickListType.Key])
                        .SelectMany(groupItems => groupItems.ToList())
                        .OrderBy(pl => pl.DueDate)
                        .ToList()
                        .Chunk(waveGroupingByPicklistTypes[pickListType.Key]);

                    foreach (var pickLists in picklistsBreakdown.ToList())
                    {
                        // The chunk's first pick list is used only for log text.
                        var waveGrouped = pickLists[0];

                        if (pickLists.Count > 1)
                        {
                            var pickListDocEntries = string.Join(", ", pickLists.Select(pl => pl.DocEntry));
                            s_log.Info("Grouping picklists (" + pickListDocEntries + ") to wave");
                            try
                            {
                                // Distinct DocEntries go with a null wave key, so each chunk is
                                // grouped afresh instead of joining one of its current waves.
                                var docEntries = pickLists.Select(x => x.DocEntry).Distinct().ToList();
                                var resultWaveKey = GroupPickListsIntoWave(docEntries, null);
                                s_log.Info($"Grouped picklists to wave {resultWaveKey} for {docEntries.Count} picklists: {pickListDocEntries}");
                            }
                            catch (Exception ex)
                            {
                                s_log.Error($"Making wave for {waveGrouped.PickListType} ready failed with error: ", ex);
                            }
                        }
                        else
                        {
                            s_log.Info($"Picklist  ({waveGrouped.DocEntry}) was left in the wave");
                        }
                    }
                }
                ts.Complete();
            }
        }

        /// <summary>
        /// Logger for this class, shared by all instances.
        /// </summary>
        private static readonly ILog s_log = LogProviderCommon.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        #endregion

        #region Helpers

        #region Inner classes

        /// <summary>
        /// Holds the values of one type-grouped row from the wave query; DueDate sets the order
        /// within a type before chunking.
        /// </summary>
        private class PickListForWaveGrouping
        {
            public PickListForWaveGrouping(int docEntry, int waveKey, string pickListType, DateTime dueDate)
            {
                DocEntry = docEntry;
                WaveKey = waveKey;
                PickListType = pickListType;
                DueDate = dueDate;
            }

            public int DocEntry { get; set; }
            public int WaveKey { get; set; }
            public string PickListType { get; set; }
            public DateTime DueDate { get; set; }
        }

        #endregion

        /// <summary>
        /// Labels for the three phases.
        /// </summary>
        public static class Grouping
        {
            public const string Proposals = "Proposals";
            public const string PickLists = "Pick lists";
            public const string Waves = "Waves";
        }

        #endregion

        /// <summary>
        /// Parameter identifiers built from the PLRBTCTR prefix, so ExtParamCreateProposals is
        /// "PLRBTCTR.PLR-CP". The robot itself looks up the unprefixed keys such as "PLR-CP".
        /// </summary>
        public static class IDs
        {
            public const string ExtCode = "PLRBTCTR";
            public const string ExtParamCreateProposalsViewName = ExtCode + ".PLR-CPVN";
            public const string ExtParamCreateProposalsViewOrderBy = ExtCode + ".PLR-CPOB";
            public const string ExtParamCreateProposals = ExtCode + ".PLR-CP";
            public const string ExtParamCreatePickListViewName = ExtCode + ".PLR-CPLV";
            public const string ExtParamCreatePicklistsViewOrderBy = ExtCode + ".PLR-CPLO";
            public const string ExtParamCreatePickLists = ExtCode + ".PLR-CPL";
            public const string ExtParamGroupIntoWavesViewName = ExtCode + ".PLR-GIWV";
            public const string ExtParamCreateWaves = ExtCode + ".PLR-CW";
        }
    }
}
