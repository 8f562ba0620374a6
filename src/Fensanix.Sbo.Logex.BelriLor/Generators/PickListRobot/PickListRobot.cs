/*
 * Runs one pass of an automated picking cycle: open sales orders, stock transfers and production
 * orders become pick-list proposals, proposals become pick lists, and pick lists are gathered into
 * waves whose due date and priority are then recalculated. PerformPickListRobot fixes the order of
 * these steps. It first loads the back-order priority and the per-type minimum values into two
 * fields that the pick-list creation and wave-priority steps read later. It then closes flagged
 * sales orders and stops early only if that step throws out. Most later steps run behind wrappers
 * that log and swallow exceptions, so one failing stage does not stop the next. Work is committed
 * in TransactionScope units per batch, group, wave or document, and the stock-transfer and
 * production steps run only when no card code filter is given.
 */
namespace Fensanix.Sbo.Logex.BelriLor.Generators.PickListRobot
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Data;
    using System.Diagnostics;
    using System.Globalization;
    using System.Linq;
    using System.Reflection;
    using System.Transactions;

    using Fensanix.Foundation.Collections;
    using Fensanix.Foundation.Data;
    using Fensanix.Foundation.Data.Sbo;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects;
    using Fensanix.Foundation.Data.Sbo.DataObjects;
    using Fensanix.Foundation.Data.Sbo.Providers;
    using Fensanix.Foundation.Data.Sbo.Utilities;
    using Fensanix.Foundation.Data.SqlClient;
    using Fensanix.Foundation.Diagnostics;
    using Fensanix.Foundation.Utilities;
    using Fensanix.Sbo.Logex.Data.BusinessObjects;
    using Fensanix.Sbo.Logex.Data.DataObjects;
    using Fensanix.Sbo.Logex.Data.Generators;
    using Fensanix.Sbo.Logex.Data.Generators.PickListRobot;
    using Fensanix.Sbo.Logex.Data.Providers;

    public class PickListRobot : SboProvider, IPickListRobot
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Maps a pick-list type Code to its minimum value (U_TORDENIA_SOLMEREX_MWV). It stays null
        /// until PerformPickListRobot_GetDefaultData fills it, and both CreatePickLists and the
        /// wave priority pass in GroupPickListsIntoWave read it, so they must run after that load.
        /// A type that is missing, or whose value is 0 or less, makes those readers fall back to
        /// Definitions.DefaultPriceThreshold, which is 15.
        /// </summary>
        private Dictionary<string, double> m_listOfMinimumValuesByPickListType;

        /// <summary>
        /// Handed unchanged to the two queries that select proposals not yet linked to a pick list
        /// (sales-order and stock-transfer ones); its effect on which proposals come back lies in
        /// those SboCommands query builders.
        /// </summary>
        public bool OverrideAutoCreatePickList { get; set; }

        #region Constructors
        /// <summary>
        /// Leaves Connection unset; the caller must assign it before PerformPickListRobot, since
        /// every step queries through it and binds its providers to it.
        /// </summary>
        public PickListRobot()
        {
        }

        public PickListRobot(TordeniaDbConnection conn)
        {
            this.Connection = conn;
        }
        #endregion Constructors

        #region Definitions

        /// <summary>
        /// Generate picklist robot definitions
        /// </summary>
        public static class Definitions
        {
            /// <summary>
            /// Due date treshold for pick list creation. Due date between now and the treshold will have the same priority
            /// </summary>
            public const int DueDateThreshold = 15;

            /// <summary>
            /// Price threshold: if total sales order value is below threshold,
            /// the priority is the one for orders,
            /// otherwise is the one for back-orders.
            /// </summary>
            public const double DefaultPriceThreshold = 15;

            /// <summary>
            /// Due date treshold for proposal creation. Orders with due date included between now and the treshold will be generated.
            /// </summary>
            public const int DueDateThresholdForCreation = 0;

            #region Amazon Card Codes

            /// <summary>
            /// Card codes for Amazon
            /// </summary>
            public static List<string> AmazonCardCodes = new List<string>()
                        {
                            "C005385"
                        };

            #endregion

        }
        #endregion Definitions

        #region IDs

        /// <summary>
        /// Extension schema for pick list robot's extension parameters
        /// </summary>
        public static class IDs
        {

            /// <summary>
            /// Extension code
            /// </summary>
            public const string ExtCode = "SOLMEREX_PLRB";

            /// <summary>
            /// Extension parameter ID for production orders open to pickup
            /// </summary>
            public const string ExtParamOpenProductionOrders = ExtCode + "." + "SOLMEREX_OPPO";

            /// <summary>
            /// Extension parameter ID for pick-lists open to group
            /// </summary>
            public const string ExtParamOpenPicklistsToGroup = ExtCode + "." + "SOLMEREX_OPTG";
        }
        #endregion

        /// <summary>
        /// Perform the automatic pick list robot procedure
        /// </summary>
        /// <param name="tordeniaWarehouseCode">
        /// Tordenia warehouse code
        /// </param>
        /// <param name="cardCode">
        /// Business Partner code
        /// </param>
        /// <param name="parameters">
        /// Parameters (for instance, the view to use)
        /// </param>
        public void PerformPickListRobot(string tordeniaWarehouseCode, string cardCode, TordeniaDictionary<string, TordeniaParameterValue> parameters)
        {
            // Steps run in a fixed order: defaults first, because later steps read the loaded
            // fields, then closing, proposals, free-item cleanup, pick lists, waves, and
            // production last. PerformPickListRobot_GetDefaultData has no try/catch, so a failing
            // default query ends the whole run here.
            s_log.Info("* PerformPickListRobot");

            // get default data
            this.PerformPickListRobot_GetDefaultData();

            // close sales orders not required any more
            if (this.PerformPickListRobot_CloseSalesOrder(cardCode))
            {
                // exit if close sales order ended with an error
                return;
            }

            // perform sales
            this.PerformPickListRobot_CreateProposals(cardCode);
            // The stock-transfer query takes no card code, so this step and its pick-list and wave
            // counterparts below run only when no card code filter is given.
            if (string.IsNullOrEmpty(cardCode))
            {
                this.PerformPickListRobot_CreateProposalsForStockTransfers();
            }

            // remove not yet allowed free items from proposals
            this.PerformPickListRobot_RemoveNotYetAllowedFreeItemsFromProposals(cardCode);

            // Inc() returns a disposable that the using block holds, so
            // TordeniaPickListProvider.BlockExportInterface stays raised across pick-list creation
            // and wave grouping and is released on dispose, before the production steps start. The
            // wrappers inside catch their own exceptions, so control normally reaches the end of
            // the block.
            using (TordeniaPickListProvider.BlockExportInterface.Inc())
            {
                // create pick lists
                this.PerformPickListRobot_CreatePickListsFromProposals(cardCode);
                if (string.IsNullOrEmpty(cardCode))
                {
                    this.PerformPickListRobot_CreatePickListsFromStockTransfersProposals();
                }

                // group pick lists into wave and set priority/due date of wave
                this.PerformPickListRobot_GroupPickListsIntoWave(parameters, cardCode);
                if (string.IsNullOrEmpty(cardCode))
                {
                    this.PerformPickListRobot_GroupPickListsFromStockTransfersIntoWave();
                }
            }

            // Pauses execution here only when a debugger is attached; in an unattended run
            // IsAttached is false and the call is skipped.
            if (Debugger.IsAttached)
            {
                Debugger.Break();
            }

            // create pick lists for production
            this.PerformPickListRobot_CreateProposalsForProduction(parameters, tordeniaWarehouseCode, cardCode);

            // Receives the warehouse code and card code; like the production proposal step above,
            // its wrapper acts only when cardCode is empty.
            this.PerformPickListRobot_CreatePickListsFromProductionProposals(tordeniaWarehouseCode, cardCode);

            s_log.Info("* PerformPickListRobot - Done.");
        }

        /// <summary>
        /// Exports pick lists through TordeniaOseWarehouseAutomationProvider with both filters null
        /// and the flag false; any exception is logged with an empty message and swallowed.
        /// </summary>
        private void PerformPickListRobot_ExportPickList()
        {
            try
            {
                s_log.Info("* ExportPickList");
                new TordeniaOseWarehouseAutomationProvider(this.Connection).ExportPickList(null, null, false);
            }
            catch (Exception ex)
            {
                s_log.Error(string.Empty, ex);
            }
        }

        /// <summary>
        /// Builds production proposals only when cardCode is empty, because the production query
        /// takes a view name and no partner filter. The view name comes from the SOLMEREX_OPPO
        /// parameter, with TORDENIA_PICKLIST_FOR_PRODUCTION_SOLMEREX as the fallback. Exceptions
        /// are logged and swallowed, so the production pick-list step still runs.
        /// </summary>
        private void PerformPickListRobot_CreateProposalsForProduction(
            TordeniaDictionary<string, TordeniaParameterValue> parameters,
            string tordeniaWarehouseCode,
            string cardCode)
        {
            try
            {
                s_log.Info("* CreateProposalsForProduction");

                // create proposals only if not filtered by card code
                if (string.IsNullOrEmpty(cardCode))
                {
                    // get parameter values
                    var viewName = TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "SOLMEREX_OPPO", "TORDENIA_PICKLIST_FOR_PRODUCTION_SOLMEREX");
                    s_log.Info($"Using view {viewName}");

                    this.CreateProposalsForProduction(viewName);
                }
            }
            catch (Exception ex)
            {
                s_log.Error(string.Empty, ex);
            }
        }

        /// <summary>
        /// The view comes from the "SOLMEREX_OPTG" parameter, with "TORDENIA_OPEN_PICKLISTS_TO_GROUP_SOLMEREX" as
        /// the fallback.
        /// </summary>
        private void PerformPickListRobot_GroupPickListsIntoWave(TordeniaDictionary<string, TordeniaParameterValue> parameters, string cardCode)
        {
            try
            {
                s_log.Info("* GroupPickListsIntoWave");

                // get parameter values
                var viewName = TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "SOLMEREX_OPTG", "TORDENIA_OPEN_PICKLISTS_TO_GROUP_SOLMEREX");
                s_log.Info($"Using view {viewName}");

                this.GroupPickListsIntoWave(viewName, cardCode);
            }
            catch (Exception ex)
            {
                s_log.Error(string.Empty, ex);
            }
        }

        private void PerformPickListRobot_GroupPickListsFromStockTransfersIntoWave()
        {
            try
            {
                s_log.Info("* GroupPickListsFromStockTransfersIntoWave");

                this.GroupPickListsFromStockTransfersIntoWave();
            }
            catch (Exception ex)
            {
                s_log.Error(string.Empty, ex);
            }
        }

        /// <summary>
        /// Like the other step wrappers, it logs a step marker, delegates, and logs and swallows
        /// any exception. Groups already committed by CreatePickLists before a failure stay
        /// committed, because each group runs in its own scope.
        /// </summary>
        private void PerformPickListRobot_CreatePickListsFromProposals(string cardCode)
        {
            try
            {
                s_log.Info("* CreatePickListsFromProposals");

                this.CreatePickListsFromProposals(cardCode);
            }
            catch (Exception ex)
            {
                s_log.Error(string.Empty, ex);
            }
        }

        private void PerformPickListRobot_CreatePickListsFromStockTransfersProposals()
        {
            try
            {
                s_log.Info("* CreatePickListsFromStockTransfersProposals");

                this.CreatePickListsFromStockTransfersProposals();
            }
            catch (Exception ex)
            {
                s_log.Error(string.Empty, ex);
            }
        }

        /// <summary>
        /// Runs only for an unfiltered run, matching the production proposal step, so both
        /// production stages are skipped together when a card code is given.
        /// </summary>
        private void PerformPickListRobot_CreatePickListsFromProductionProposals(string tordeniaWarehouseCode, string cardCode)
        {
            try
            {
                s_log.Info("* CreatePickListsFromProductionProposals");

                if (string.IsNullOrEmpty(cardCode))
                {
                    this.CreatePickListsFromProductionProposals(tordeniaWarehouseCode, cardCode);
                }
            }
            catch (Exception ex)
            {
                s_log.Error(string.Empty, ex);
            }

        }

        /// <summary>
        /// Returns true only when CloseSalesOrder throws out of its body, for example on the
        /// initial query or while opening its connection. A failure while closing one order is
        /// caught inside CloseSalesOrder and still returns false, so the run goes on.
        /// </summary>
        private bool PerformPickListRobot_CloseSalesOrder(string cardCode)
        {
            bool ret = false;

            try
            {
                s_log.Info("* Close sales orders with U_MRELIQUAT = 'Non'");

                this.CloseSalesOrder(cardCode);
            }
            catch (Exception ex)
            {
                ret = true;
                s_log.Error(string.Empty, ex);
            }

            return ret;
        }

        /// <summary>
        /// It runs earlier in PerformPickListRobot than pick-list creation, so its deletions and
        /// zero-quantity updates are committed before the pick-list step queries proposals.
        /// </summary>
        private void PerformPickListRobot_RemoveNotYetAllowedFreeItemsFromProposals(string cardCode)
        {
            try
            {
                s_log.Info("* RemoveNotYetAllowedFreeItemsFromProposals");

                this.RemoveNotYetAllowedFreeItemsFromProposals(cardCode);
            }
            catch (Exception ex)
            {
                s_log.Error(string.Empty, ex);
            }
        }

        private void PerformPickListRobot_CreateProposals(string cardCode)
        {
            try
            {
                s_log.Info("* CreateProposals");

                this.CreateProposals(cardCode);
            }
            catch (Exception ex)
            {
                s_log.Error(string.Empty, ex);
            }
        }

        private void PerformPickListRobot_CreateProposalsForStockTransfers()
        {
            try
            {
                s_log.Info("* CreateProposalsForStockTransfers");

                this.CreateProposalsForStockTransfers();
            }
            catch (Exception ex)
            {
                s_log.Error(string.Empty, ex);
            }
        }

        /// <summary>
        /// Priority sequence that CreatePickLists and the wave priority pass assign in place of the
        /// default. It keeps 100 when the back-order priority query returns no row.
        /// </summary>
        private int m_priorityBackOrder = 100;

        private void PerformPickListRobot_GetDefaultData()
        {
            // Only the first returned row is read; any further rows are ignored.
            var query = SboCommands.GetPriorityForBackOrder(this.Connection.DbCultureInfo);

            using (var recordset = SboRecordsetHelper.RunQuery(s_log, query, this.Connection, null))
            {
                if (!recordset.EoF)
                {
                    m_priorityBackOrder = recordset.GetTypedValue<int>("U_TORDENIA_SEQU");
                }
            }

            // A new dictionary on each call, so types from an earlier run do not linger. Add
            // throws on a repeated Code, and because this step has no try/catch, that exception
            // ends PerformPickListRobot.
            m_listOfMinimumValuesByPickListType = new Dictionary<string, double>();
            query = SboCommands.GetPickListTypes(this.Connection.DbCultureInfo);
            using (var recordset = SboRecordsetHelper.RunQuery(s_log, query, this.Connection, null))
            {
                while (!recordset.EoF)
                {
                    // A type whose stored minimum is 0 or less is still added, but the readers
                    // treat it as absent and use 15.
                    m_listOfMinimumValuesByPickListType.Add(recordset.GetTypedValue<string>("Code"), recordset.GetTypedValue<double>("U_TORDENIA_SOLMEREX_MWV"));

                    recordset.MoveNext();
                }
            }
        }

        /// <summary>
        /// Reads every row of the closing query into a map from sales-order DocEntry to its linked
        /// documents, then closes each order in its own transaction: linked pick lists and
        /// proposals first, then the order. Per row, a pick list (PickListDocEntry &gt; 0) wins
        /// over a proposal, and a row with neither still registers the order with an empty list.
        /// Example: rows (10, proposal 5, no pick list) and (10, proposal 6, pick list 8) give
        /// order 10 the list [proposal 5, pick list 8], and proposal 6 is not closed here.
        /// </summary>
        private void CloseSalesOrder(string cardCode)
        {
            string query = SboCommands.GetAllOpenSalesOrdersThatNeedToBeClosed(cardCode, Connection.DbCultureInfo);

            // The providers below are bound to a separate connection opened through
            // TordeniaDbConnectionMgr from this connection's connection string object. The closing
            // query itself is read through this.Connection.
            TordeniaDbConnectionMgr.GI.SetConnectionSource(Connection.ConnectionStringObject.ToString(true, false));
            using (var connection = TordeniaDbConnectionMgr.GI.GetOpenSboConnection(null, null))
            {
                var pickListProposalProvider = new TordeniaPickListProposalProvider(connection);
                var pickListProvider = new TordeniaPickListProvider(connection);
                var salesOrderProvider = new TordeniaSalesOrderProvider(connection);

                // Each sales order becomes one key however many rows it has, and its list keeps
                // the documents in row order.
                Dictionary<int, Collection<DocumentRef>> listOfDocumentsToClose = new Dictionary<int, Collection<DocumentRef>>();
                using (var recordset = SboRecordsetHelper.RunQuery(s_log, query, this.Connection, null))
                {
                    while (!recordset.EoF)
                    {
                        int salesOrderDocEntry = recordset.GetTypedValue<int>("SalesOrderDocEntry");
                        int? proposalDocEntry = recordset.GetTypedValue<int?>("ProposalDocEntry");
                        int? pickListDocEntry = recordset.GetTypedValue<int?>("PickListDocEntry");

                        if (!listOfDocumentsToClose.ContainsKey(salesOrderDocEntry))
                        {
                            listOfDocumentsToClose.Add(salesOrderDocEntry, new Collection<DocumentRef>());
                        }

                        if (pickListDocEntry.HasValue && pickListDocEntry.Value > 0)
                        {
                            listOfDocumentsToClose[salesOrderDocEntry].Add(new DocumentRef("TORDENIA_PLHE", pickListDocEntry.Value));
                        }
                        else if (proposalDocEntry.HasValue && proposalDocEntry.Value > 0)
                        {
                            listOfDocumentsToClose[salesOrderDocEntry].Add(new DocumentRef("TORDENIA_PLPH", proposalDocEntry.Value));
                        }

                        recordset.MoveNext();
                    }
                }

                foreach (int salesOrderDocEntry in listOfDocumentsToClose.Keys)
                {
                    try
                    {
                        using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
                        {
                            // Only the separate connection is enlisted, because that is the one
                            // all three providers write through. Closing the pick lists, the
                            // proposals and the order therefore commits or rolls back as one unit.
                            connection.EnlistTransaction(Transaction.Current);

                            s_log.InfoFormat("Closing sales order with doc entry {0}", salesOrderDocEntry);

                            Collection<DocumentRef> listOfDocuments = listOfDocumentsToClose[salesOrderDocEntry];
                            if (listOfDocuments != null)
                            {
                                foreach (var document in listOfDocuments)
                                {
                                    if (document.DocType == "TORDENIA_PLHE")
                                    {
                                        s_log.InfoFormat("Closing pick list with doc entry {0}", document.DocEntry);

                                        // A null result is skipped rather than treated as an
                                        // error, so the order itself can still be closed.
                                        using (TordeniaPickList tordeniaPickList = pickListProvider.GetBO(document.DocEntry))
                                        {
                                            if (tordeniaPickList != null)
                                            {
                                                pickListProvider.CloseDocument(tordeniaPickList);
                                            }
                                        }
                                    }
                                    else if (document.DocType == "TORDENIA_PLPH")
                                    {
                                        s_log.InfoFormat("Closing pick list proposal with doc entry {0}", document.DocEntry);

                                        using (TordeniaPickListProposal tordeniaPickListProposal = pickListProposalProvider.GetBO(document.DocEntry))
                                        {
                                            if (tordeniaPickListProposal != null)
                                            {
                                                pickListProposalProvider.CloseDocument(tordeniaPickListProposal);
                                            }
                                        }
                                    }
                                } // for each
                            }

                            using (var salesOrder = salesOrderProvider.GetBO(salesOrderDocEntry))
                            {
                                if (salesOrder != null)
                                {
                                    salesOrderProvider.CloseBO(salesOrder);
                                }
                            }

                            // Reached only when every close above succeeded. An exception skips
                            // it, the disposed scope rolls back that order's changes, the catch
                            // logs it, and the loop goes on with the next order.
                            scope.Complete();
                        }
                    }
                    catch (Exception ex)
                    {
                        s_log.Error("Error during closing sales order", ex);
                    }
                }
            }
            Console.WriteLine();
        }

        /// <summary>
        /// Production orders ("202") are grouped by warehouse and production line. Each group is
        /// split into batches of at most SOLMEREX_CreateProposalMaxNumberOfRows, each batch in its own
        /// transaction.
        /// </summary>
        private void CreateProposalsForProduction(string viewName)
        {
            // An app setting caps how many documents go into one proposal batch. A missing or
            // non-numeric value leaves maxNumberOfRows null, which means one batch per group. A
            // value of 0 or less stops after the first document, because Count >= value already
            // holds, giving batches of one.
            int? maxNumberOfRows = null;
            int parsedMaxNumberOfRows;
            if (int.TryParse(ConfigMgr.GI.GetAppSetting("SOLMEREX_CreateProposalMaxNumberOfRows"), out parsedMaxNumberOfRows))
            {
                maxNumberOfRows = parsedMaxNumberOfRows;
            }

            var proposalProvider = new TordeniaPickListProposalProvider(Connection);

            // CUSTOM SECTION
            var query = SboCommands.GetAllOpenProductionOrders(viewName, Connection.DbTool, Connection.DbCultureInfo);

            // Maps a key "warehouse|productionLine" to that pair's documents; rows whose ObjType
            // is not "202" are skipped. Example: TordeniaWhsCode W1 with ProductionLine L2 gives
            // key "W1|L2".
            var listOfProduceRequestPerWarehouse = new Dictionary<string, Collection<DocumentRef>>();
            using (var recordset = SboRecordsetHelper.RunQuery(s_log, query, this.Connection, null))
            {
                while (!recordset.EoF)
                {
                    string objectType = recordset.GetTypedValue<string>("ObjType");

                    if (objectType == "202")
                    {
                        int docEntry = recordset.GetTypedValue<int>("DocEntry");
                        string warehouse = recordset.GetTypedValue<string>("TordeniaWhsCode");
                        string productionLine = recordset.GetTypedValue<string>("ProductionLine");

                        // group by warehouse and production line
                        string key = string.Format("{0}|{1}", warehouse, productionLine);

                        Collection<DocumentRef> listOfDocumentRef;
                        if (!listOfProduceRequestPerWarehouse.TryGetValue(key, out listOfDocumentRef))
                        {
                            listOfDocumentRef = new Collection<DocumentRef>();
                            listOfProduceRequestPerWarehouse.Add(key, listOfDocumentRef);
                        }

                        listOfDocumentRef.Add(new DocumentRef(objectType, docEntry));
                    }

                    recordset.MoveNext();
                }
            }

            foreach (KeyValuePair<string, Collection<DocumentRef>> keyValuePair in listOfProduceRequestPerWarehouse)
            {
                // Drains the group's collection from the front. The inner loop moves documents
                // into a new batch until the cap is reached or the collection is empty, and the
                // outer loop repeats until nothing is left. Example: 5 documents with a cap of 2
                // give batches of 2, 2 and 1, each committed in its own transaction below.
                while (keyValuePair.Value.Count > 0)
                {
                    Collection<DocumentRef> listOfDocumentsRef = new Collection<DocumentRef>();
                    while (keyValuePair.Value.Count > 0)
                    {
                        listOfDocumentsRef.Add(keyValuePair.Value[0]);

                        keyValuePair.Value.Remove(keyValuePair.Value[0]);

                        if (maxNumberOfRows.HasValue && listOfDocumentsRef.Count >= maxNumberOfRows.Value)
                        {
                            break;
                        }
                    }

                    // There is no catch here: an exception from one batch leaves this method.
                    // Batches already completed stay committed, the failing batch rolls back, and
                    // the remaining batches and groups are skipped; the wrapper only logs the
                    // error.
                    using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
                    {
                        Connection.EnlistTransaction(Transaction.Current);

                        // The key is split back on '|', so the warehouse and production line codes
                        // must not contain '|' themselves, or indexes 0 and 1 would not be the two
                        // original parts.
                        string whsCode = keyValuePair.Key.Split('|')[0];
                        string prodLineCode = keyValuePair.Key.Split('|')[1];

                        Console.Write("\nWarehouse {0}, production line {1} for '{2}' rows", whsCode, prodLineCode, listOfDocumentsRef.Count);

                        proposalProvider.GeneratePickListProposalsForProduction(listOfDocumentsRef, whsCode, prodLineCode, null);

                        scope.Complete();
                    }
                }
            }

            Console.WriteLine();
        }

        /// <summary>
        /// Fills the stock status table with the stored procedure first, then reads open sales
        /// orders ("17") grouped by the returned Code and generates proposals in batches of at most
        /// SOLMEREX_CreateProposalMaxNumberOfRows.
        /// </summary>
        private void CreateProposals(string cardCode)
        {
            // Uses the same batch cap as the production step, with the same handling of a missing
            // or non-positive setting.
            int? maxNumberOfRows = null;
            int parsedMaxNumberOfRows;
            if (int.TryParse(ConfigMgr.GI.GetAppSetting("SOLMEREX_CreateProposalMaxNumberOfRows"), out parsedMaxNumberOfRows))
            {
                maxNumberOfRows = parsedMaxNumberOfRows;
            }

            var proposalProvider = new TordeniaPickListProposalProvider(Connection);

            var query = SboCommands.GetAllOpenSalesOrders(0, null, cardCode, PickListRobot.Definitions.AmazonCardCodes, Connection.DbTool);

            var listOfDocumentsRef = new Dictionary<string, Collection<DocumentRef>>();
            // The card code is embedded as a SQL literal with each single quote doubled, so O'B
            // becomes 'O''B'. A null or empty cardCode passes NULL instead.
            SboRecordsetHelper.RunSqlScript(
                s_log,
                "CALL \"TORDENIA_SP_GetOpenSalesOrdersWithStockStatus_SOLMEREXRobot\"(" + (string.IsNullOrEmpty(cardCode) ? "NULL" : string.Format("'{0}'", cardCode.Replace("'", "''"))) + ")",
                this.Connection);
            using (var recordset = SboRecordsetHelper.RunQuery(s_log, query, this.Connection, null))
            {
                while (!recordset.EoF)
                {
                    string objectType = recordset.GetTypedValue<string>("ObjType");

                    // Only rows whose ObjType is "17" are queued. The Code column serves as the
                    // group key, as the value passed to GeneratePickListProposalsForSalesOrders
                    // and as the text printed for the warehouse.
                    if (objectType == "17")
                    {
                        int docEntry = recordset.GetTypedValue<int>("DocEntry");
                        string cardCodeList = recordset.GetTypedValue<string>("Code");

                        // added group by whs
                        string key = cardCodeList;

                        Collection<DocumentRef> listOfDocumentRef;
                        if (!listOfDocumentsRef.TryGetValue(key, out listOfDocumentRef))
                        {
                            listOfDocumentRef = new Collection<DocumentRef>();
                            listOfDocumentsRef.Add(key, listOfDocumentRef);
                        }

                        listOfDocumentRef.Add(new DocumentRef(objectType, docEntry));
                    }

                    recordset.MoveNext();
                }
            }

            // Uses the same draining batch loop as CreateProposalsForProduction. Each batch of at
            // most maxNumberOfRows documents is generated in its own transaction, and an exception
            // stops the remaining batches while earlier ones stay committed.
            foreach (KeyValuePair<string, Collection<DocumentRef>> keyValuePair in listOfDocumentsRef)
            {
                while (keyValuePair.Value.Count > 0)
                {
                    var docsRef = new Collection<DocumentRef>();
                    while (keyValuePair.Value.Count > 0)
                    {
                        docsRef.Add(keyValuePair.Value[0]);

                        keyValuePair.Value.Remove(keyValuePair.Value[0]);

                        if (maxNumberOfRows.HasValue && docsRef.Count >= maxNumberOfRows.Value)
                        {
                            break;
                        }
                    }

                    using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
                    {
                        Connection.EnlistTransaction(Transaction.Current);

                        Console.Write("\nWarehouse {0} for '{1}' rows", keyValuePair.Key, docsRef.Count);

                        proposalProvider.GeneratePickListProposalsForSalesOrders(
                            docsRef,
                            keyValuePair.Key,
                            null);

                        scope.Complete();
                    }
                }
            }

            Console.WriteLine();
        }

        private void CreateProposalsForStockTransfers()
        {
            int? maxNumberOfRows = null;
            int parsedMaxNumberOfRows;
            if (int.TryParse(ConfigMgr.GI.GetAppSetting("SOLMEREX_CreateProposalMaxNumberOfRows"), out parsedMaxNumberOfRows))
            {
                maxNumberOfRows = parsedMaxNumberOfRows;
            }

            var proposalProvider = new TordeniaPickListProposalProvider(Connection);

            var query = SboCommands.GetAllOpenStockTransfers(0, null, Connection.DbCultureInfo);

            var listOfDocumentsRef = new Dictionary<string, Collection<DocumentRef>>();

            var lines = new List<DocumentLineRef>();
            using (var recordset = SboRecordsetHelper.RunQuery(s_log, query, this.Connection, null))
            {
                while (!recordset.EoF)
                {
                    string objectType = recordset.GetTypedValue<string>("ObjType");

                    // Rows with an ObjType other than "1250000001" are ignored. Grouping is by the
                    // Code column, which is also the second argument of
                    // GeneratePickListProposalsForWarehouseTransferRequests.
                    if (objectType == "1250000001")
                    {
                        int docEntry = recordset.GetTypedValue<int>("DocEntry");
                        string whsCode = recordset.GetTypedValue<string>("Code");

                        Collection<DocumentRef> listOfDocumentRef;
                        if (!listOfDocumentsRef.TryGetValue(whsCode, out listOfDocumentRef))
                        {
                            listOfDocumentRef = new Collection<DocumentRef>();
                            listOfDocumentsRef.Add(whsCode, listOfDocumentRef);
                        }

                        DocumentRef docRef = new DocumentRef(objectType, docEntry);
                        // A document arrives once per LineNum row, so Contains keeps it queued
                        // only once per Code group. This relies on DocumentRef comparing equal for
                        // the same type and entry.
                        if (!listOfDocumentRef.Contains(docRef))
                        {
                            listOfDocumentRef.Add(docRef);
                        }

                        int lineNum = recordset.GetTypedValue<int>("LineNum");

                        lines.Add(new DocumentLineRef(objectType, docEntry, lineNum));
                    }

                    recordset.MoveNext();
                }
            }

            // Batches are cut as in the other proposal steps; each one is generated and committed
            // in its own transaction.
            foreach (KeyValuePair<string, Collection<DocumentRef>> keyValuePair in listOfDocumentsRef)
            {
                while (keyValuePair.Value.Count > 0)
                {
                    var docsRef = new Collection<DocumentRef>();
                    while (keyValuePair.Value.Count > 0)
                    {
                        docsRef.Add(keyValuePair.Value[0]);
                        keyValuePair.Value.Remove(keyValuePair.Value[0]);

                        if (maxNumberOfRows.HasValue && docsRef.Count >= maxNumberOfRows.Value)
                        {
                            break;
                        }
                    } // split

                    using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
                    {
                        Connection.EnlistTransaction(Transaction.Current);

                        Console.Write("\nWarehouse {0} for '{1}' rows", keyValuePair.Key, docsRef.Count);
                        proposalProvider.GeneratePickListProposalsForWarehouseTransferRequests(
                            docsRef,
                            keyValuePair.Key);

                        scope.Complete();
                    }
                }
            }

            Console.WriteLine();
        }

        /// <summary>
        /// Walks the proposal rows as a control break. Consecutive rows that share CardCode,
        /// CardName, ShipToCode, PickListType, U_TORDENIA_PITY, U_TORDENIA_PTY2 and the delivery
        /// flag (TrgetEntry = "Y") form one group, and each group becomes one CreatePickLists call.
        /// The query must return a group's rows next to each other, or the group is split into
        /// several calls. Per group the method collects proposal DocEntries by warehouse, the
        /// lowest positive U_TORDENIA_SEQU, the prorated line value and whether any line has a zero
        /// price.
        /// </summary>
        private void CreatePickListsFromProposals(string cardCode)
        {
            var docEntryAlias = "ORDR_DocEntry";
            var quantityAlias = "RDR1_Quantity";
            var pickListProposalPrefix = "Prefix_";
            // The aliases and the prefix are passed into the query builder and reused below to
            // read the same columns, so changing one side alone breaks the column lookups.
            var query = SboCommands.GetAllProposalsNotLinkedToPickListForAutoCreationOfPickList(
                0,
                cardCode,
                this.OverrideAutoCreatePickList,
                docEntryAlias,
                quantityAlias,
                pickListProposalPrefix,
                Connection.DbCultureInfo);

            var listOfProposalsByWarehouse = new Dictionary<string, Collection<int>>();
            string customerCode = null;
            string customerName = null;
            string shipToCode = null;
            string pickListType = null;
            string backOrderPrio = null;
            string cardCodeList = null;
            bool hasDelivery = false;
            bool hasLineWithPriceZero = false;
            double price = 0;
            // Starts at -1 and is replaced by the first row's U_TORDENIA_SEQU before any comparison.
            int wavePriority = -1;
            // Records, per proposal DocEntry, which Prefix_LineNum values have already added to
            // price, so a TreeType "I" line spread over several rows counts once. It is not
            // cleared between groups.
            var linesAlreadyUsedForPickListLineTotal = new Dictionary<int, List<int>>();

            using (var recordset = SboRecordsetHelper.RunQuery(s_log, query, this.Connection, null))
            {
                // Seeds the group from the first row so that row does not count as a change
                // against null values. With an empty result nothing is seeded and no pick lists
                // are created.
                if (!recordset.EoF)
                {
                    customerCode = recordset.GetTypedValue<string>("CardCode");
                    customerName = recordset.GetTypedValue<string>("CardName");
                    shipToCode = recordset.GetTypedValue<string>("ShipToCode");
                    wavePriority = recordset.GetTypedValue<int>("U_TORDENIA_SEQU");

                    pickListType = recordset.GetTypedValue<string>("PickListType");

                    backOrderPrio = recordset.GetTypedValue<string>("U_TORDENIA_PITY");
                    cardCodeList = recordset.GetTypedValue<string>("U_TORDENIA_PTY2");
                    hasDelivery = recordset.GetTypedValue<string>("TrgetEntry") == "Y";
                }

                while (!recordset.EoF)
                {
                    // A difference in any of the seven fields closes the current group. Its
                    // proposals are turned into pick lists, the totals reset, and the fields are
                    // reloaded from the current row, which starts the next group.
                    if (customerCode != recordset.GetTypedValue<string>("CardCode")
                        || customerName != recordset.GetTypedValue<string>("CardName")
                        || shipToCode != recordset.GetTypedValue<string>("ShipToCode")
                        || pickListType != recordset.GetTypedValue<string>("PickListType")
                        || backOrderPrio != recordset.GetTypedValue<string>("U_TORDENIA_PITY")
                        || cardCodeList != recordset.GetTypedValue<string>("U_TORDENIA_PTY2")
                        || hasDelivery != (recordset.GetTypedValue<string>("TrgetEntry") == "Y"))
                    {
                        // at end of group, create picklist proposals
                        this.CreatePickLists(
                            listOfProposalsByWarehouse,
                            price,
                            hasDelivery,
                            wavePriority,
                            pickListType,
                            hasLineWithPriceZero);

                        listOfProposalsByWarehouse.Clear();
                        price = 0;
                        hasLineWithPriceZero = false;
                        // The new group's priority starts from this row's U_TORDENIA_SEQU, and
                        // later positive, lower values replace it. Example: SEQU 5, 3, 0 give 3,
                        // since 0 is not positive. If the first row has 0, no positive value is
                        // lower, so the group keeps 0, which CreatePickLists treats as no order
                        // priority.
                        wavePriority = recordset.GetTypedValue<int>("U_TORDENIA_SEQU");

                        customerCode = recordset.GetTypedValue<string>("CardCode");
                        customerName = recordset.GetTypedValue<string>("CardName");
                        shipToCode = recordset.GetTypedValue<string>("ShipToCode");
                        pickListType = recordset.GetTypedValue<string>("PickListType");

                        backOrderPrio = recordset.GetTypedValue<string>("U_TORDENIA_PITY");
                        cardCodeList = recordset.GetTypedValue<string>("U_TORDENIA_PTY2");
                        hasDelivery = recordset.GetTypedValue<string>("TrgetEntry") == "Y";
                    }

                    string tordeniaWarehouseCode = recordset.GetTypedValue<string>("TordeniaWhsCode");
                    if (!listOfProposalsByWarehouse.ContainsKey(tordeniaWarehouseCode))
                    {
                        listOfProposalsByWarehouse.Add(tordeniaWarehouseCode, new Collection<int>());
                    }

                    // A proposal appearing on several rows (one per line) is listed and sets the
                    // priority on its first row only; every row adds its line's value below.
                    if (!listOfProposalsByWarehouse[tordeniaWarehouseCode].Contains(recordset.GetTypedValue<int>("DocEntry")))
                    {
                        int salesOrderPriority = recordset.GetTypedValue<int>("U_TORDENIA_SEQU");

                        if (salesOrderPriority > 0 && salesOrderPriority < wavePriority)
                        {
                            wavePriority = salesOrderPriority;
                        }

                        listOfProposalsByWarehouse[tordeniaWarehouseCode].Add(recordset.GetTypedValue<int>("DocEntry"));
                    }

                    int docEntry = recordset.GetTypedValue<int>("DocEntry");
                    if (!linesAlreadyUsedForPickListLineTotal.ContainsKey(docEntry))
                    {
                        linesAlreadyUsedForPickListLineTotal.Add(docEntry, new List<int>());
                    }

                    // TreeType "I" lines are valued from the prefixed proposal columns, once per
                    // proposal and line number; other lines add on every row. Each addition is
                    // LineTotal × Quantity ÷ RDR1_Quantity. Example: LineTotal 120, Quantity 3 and
                    // RDR1_Quantity 12 add 30.
                    if (recordset.GetTypedValue<string>("TreeType") == "I")
                    {
                        int lineNum = recordset.GetTypedValue<int>(pickListProposalPrefix + "LineNum");
                        if (!linesAlreadyUsedForPickListLineTotal[docEntry].Contains(lineNum))
                        {
                            price += recordset.GetTypedValue<double>(pickListProposalPrefix + "LineTotal") * recordset.GetTypedValue<double>("Quantity") /
                                     recordset.GetTypedValue<double>(quantityAlias);
                            linesAlreadyUsedForPickListLineTotal[docEntry].Add(lineNum);
                        }
                    }
                    else
                    {
                        price += recordset.GetTypedValue<double>("LineTotal") * recordset.GetTypedValue<double>("Quantity") / recordset.GetTypedValue<double>(quantityAlias);
                    }

                    // A single zero-priced row marks the whole group; CreatePickLists reads this
                    // flag for a delivered group whose value is below its threshold.
                    if (!hasLineWithPriceZero && recordset.GetTypedValue<double>("Price") == 0)
                    {
                        hasLineWithPriceZero = true;
                    }

                    recordset.MoveNext();
                } // while
            }

            // for last group, create picklist proposals
            if (listOfProposalsByWarehouse.Count > 0)
            {
                // The loop flushes only when a group changes, so the final group is sent here. An
                // empty result leaves the dictionary empty and skips the call.
                this.CreatePickLists(
                    listOfProposalsByWarehouse,
                    price,
                    hasDelivery,
                    wavePriority,
                    pickListType,
                    hasLineWithPriceZero);
            }
        }

        /// <summary>
        /// Uses the same control break as CreatePickListsFromProposals, but on six fields without
        /// the delivery flag, and all inside one outer transaction that completes only at the end.
        /// hasDelivery stays false, so CreatePickLists never reads price or the zero-price flag
        /// here. The priority comes from the lowest positive U_TORDENIA_SEQU, or from the default
        /// when that value is 0 or less.
        /// </summary>
        private void CreatePickListsFromStockTransfersProposals()
        {
            using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                Connection.EnlistTransaction(Transaction.Current);

                string query = SboCommands.GetAllProposalsForStockTransfersNotLinkedToPickListForAutoCreationOfPickList(0, this.OverrideAutoCreatePickList, Connection.DbCultureInfo);

                Dictionary<string, Collection<int>> listOfProposalsByWarehouse = new Dictionary<string, Collection<int>>();
                string customerCode = null;
                string customerName = null;
                string shipToCode = null;
                string pickListType = null;
                string backOrderPrio = null;
                string cardCodeList = null;
                bool hasDelivery = false;
                double price = 0;
                int wavePriority = -1;

                using (var recordset = SboRecordsetHelper.RunQuery(s_log, query, this.Connection, null))
                {
                    if (!recordset.EoF)
                    {
                        customerCode = recordset.GetTypedValue<string>("CardCode");
                        customerName = recordset.GetTypedValue<string>("CardName");
                        shipToCode = recordset.GetTypedValue<string>("ShipToCode");
                        wavePriority = recordset.GetTypedValue<int>("U_TORDENIA_SEQU");

                        pickListType = recordset.GetTypedValue<string>("PickListType");

                        backOrderPrio = recordset.GetTypedValue<string>("U_TORDENIA_PITY");
                        cardCodeList = recordset.GetTypedValue<string>("U_TORDENIA_PTY2");
                        hasDelivery = false;
                    }

                    while (!recordset.EoF)
                    {
                        if (customerCode != recordset.GetTypedValue<string>("CardCode")
                            || customerName != recordset.GetTypedValue<string>("CardName")
                            || shipToCode != recordset.GetTypedValue<string>("ShipToCode")
                            || pickListType != recordset.GetTypedValue<string>("PickListType")
                            || backOrderPrio != recordset.GetTypedValue<string>("U_TORDENIA_PITY")
                            || cardCodeList != recordset.GetTypedValue<string>("U_TORDENIA_PTY2"))
                        {
                            // at end of group, create picklist proposals
                            this.CreatePickLists(
                                listOfProposalsByWarehouse,
                                price,
                                hasDelivery,
                                wavePriority,
                                pickListType,
                                false);

                            listOfProposalsByWarehouse.Clear();
                            price = 0;
                            wavePriority = recordset.GetTypedValue<int>("U_TORDENIA_SEQU");

                            customerCode = recordset.GetTypedValue<string>("CardCode");
                            customerName = recordset.GetTypedValue<string>("CardName");
                            shipToCode = recordset.GetTypedValue<string>("ShipToCode");
                            pickListType = recordset.GetTypedValue<string>("PickListType");

                            backOrderPrio = recordset.GetTypedValue<string>("U_TORDENIA_PITY");
                            cardCodeList = recordset.GetTypedValue<string>("U_TORDENIA_PTY2");
                            hasDelivery = false;
                        }

                        string tordeniaWarehouseCode = recordset.GetTypedValue<string>("TordeniaWhsCode");
                        if (!listOfProposalsByWarehouse.ContainsKey(tordeniaWarehouseCode))
                        {
                            listOfProposalsByWarehouse.Add(tordeniaWarehouseCode, new Collection<int>());
                        }

                        if (!listOfProposalsByWarehouse[tordeniaWarehouseCode].Contains(recordset.GetTypedValue<int>("DocEntry")))
                        {
                            int salesOrderPriority = recordset.GetTypedValue<int>("U_TORDENIA_SEQU");

                            if (salesOrderPriority > 0 && salesOrderPriority < wavePriority)
                            {
                                wavePriority = salesOrderPriority;
                            }

                            listOfProposalsByWarehouse[tordeniaWarehouseCode].Add(recordset.GetTypedValue<int>("DocEntry"));

                            price += recordset.GetTypedValue<double>("DocTotal");
                        }

                        recordset.MoveNext();
                    } // while
                }

                // for last group, create picklist proposals
                if (listOfProposalsByWarehouse.Count > 0)
                {
                    this.CreatePickLists(
                        listOfProposalsByWarehouse,
                        price,
                        hasDelivery,
                        wavePriority,
                        pickListType,
                        false);
                }

                scope.Complete();
            }
        }

        /// <summary>
        /// Splits proposal rows into waves at each change of ProductionDocEntry, so rows must come
        /// sorted by that column for one production document's proposals to share a wave. Example:
        /// rows (10, P1), (11, P1), (12, P2) give waves [10, 11] and [12].
        /// </summary>
        private void CreatePickListsFromProductionProposals(string cardCode, string cardCode1)
        {
            var query = SboCommands.GetAllProposalsForProductionNotLinkedToPickListForAutoCreationOfPickList(Connection.DbCultureInfo);

            int? currentProductionDocEntry = null;
            var listOfProposals = new Collection<int>();
            using (var recordset = SboRecordsetHelper.RunQuery(s_log, query, this.Connection, null))
            {
                while (!recordset.EoF)
                {
                    int docEntry = recordset.GetTypedValue<int>("DocEntry");
                    int productionDocEntry = recordset.GetTypedValue<int>("ProductionDocEntry");

                    try
                    {
                        // On the first row currentProductionDocEntry is null, so ?? substitutes
                        // the row's own value and the comparison is equal; no empty wave is
                        // created.
                        if ((currentProductionDocEntry ?? productionDocEntry) != productionDocEntry)
                        {
                            // create current wave, so that following wave will not join it
                            this.CreatePickListForProductionWave(listOfProposals);
                            listOfProposals = new Collection<int>();
                        }

                        currentProductionDocEntry = productionDocEntry;
                        listOfProposals.Add(docEntry);
                    }
                    catch (Exception ex)
                    {
                        s_log.Error(string.Empty, ex);
                        s_log.ErrorFormat(
                            "Error during creation of picklist for proposals {0}",
                            SqlCommandHelper.FormatAndEscapeColumnValue(listOfProposals, CultureInfo.InvariantCulture));
                    }

                    recordset.MoveNext();
                } // while
            }

            // The last group has no later change to flush it, so it is sent here. A failure is
            // logged together with the list of proposals.
            if (listOfProposals.Count > 0)
            {
                try
                {
                    this.CreatePickListForProductionWave(listOfProposals);
                }
                catch (Exception ex)
                {
                    s_log.Error(string.Empty, ex);
                    s_log.ErrorFormat(
                        "Error during creation of picklist for proposals {0}",
                        SqlCommandHelper.FormatAndEscapeColumnValue(listOfProposals, CultureInfo.InvariantCulture));
                }
            }
        }

        /// <summary>
        /// Each production wave is generated and committed in its own transaction. An exception
        /// rolls the wave back and propagates to the caller's catch.
        /// </summary>
        private void CreatePickListForProductionWave(Collection<int> listOfProposals)
        {
            using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                Connection.EnlistTransaction(Transaction.Current);

                var provider = new TordeniaPickListProvider(Connection);
                provider.GeneratePickListWave(listOfProposals);

                scope.Complete();
            }
        }

        /// <summary>
        /// Removes free-item lines from open proposals in one transaction. First it reduces the
        /// query rows to one flag per "DocEntry|LineNum" key. The flag is true when any row for
        /// that key has LineStatus "O" with a positive Quantity, or has a shipping or delivery-note
        /// entry, and false otherwise. Then, for each key still false, it loads the proposal and
        /// either queues that line for quantity 0 or, when no other line has a positive quantity,
        /// deletes the whole proposal.
        /// </summary>
        private void RemoveNotYetAllowedFreeItemsFromProposals(string cardCode)
        {
            using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                Connection.EnlistTransaction(Transaction.Current);

                // A string-keyed SortedList orders keys as text, not as numbers, so "10|1" comes
                // before "7|2". The loop below relies on all keys of one DocEntry coming together
                // in this order, because it writes back and reloads a proposal whenever DocEntry
                // changes.
                var listOfDocEntries = new SortedList<string, bool>();

                var query = SboCommands.GetOpenProposalsWithFreeItems(cardCode, Connection.DbCultureInfo);

                using (var command = Connection.CreateCommand(query))
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Format of keys is 'DocEntry|LineNum', always the same
                        string docEntryLineNumKey = string.Format("{0}|{1}", reader["DocEntry"], reader["LineNum"]);

                        bool isFreeItemAlreadyDone = Convert.ToString(reader["LineStatus"]) == 'O'.ToString()
                                                     && Convert.ToDouble(reader["Quantity"]) > 0;

                        bool isFreeItemIsDelivered = !Tester.IsNullOrEmpty(reader["TordeniaSalesShippingDocEntry"])
                                                     || !Tester.IsNullOrEmpty(reader["SalesDeliveryNoteLineDocEntry"]);

                        // Assign not done free item
                        if (isFreeItemAlreadyDone || isFreeItemIsDelivered)
                        {
                            listOfDocEntries[docEntryLineNumKey] = true;
                        }
                        else if (!listOfDocEntries.ContainsKey(docEntryLineNumKey))
                        {
                            listOfDocEntries[docEntryLineNumKey] = false;
                        }
                    }
                }

                // Holds the zero-quantity line entries for the current proposal; a new collection
                // replaces it after each update.
                var listOfPickLists = new Collection<PicklistProposalLineInfo>();
                var provider = new TordeniaPickListProposalProvider(Connection);
                TordeniaPickListProposal currentProposal = null;

                var oseProvider = new TordeniaOseProvider(this.Connection);

                try
                {
                    bool mustDeleteProposal = false;
                    bool mustUpdateProposal = false;

                    // Only keys flagged false are acted on. When DocEntry changes, the previous
                    // proposal is written back before the next one is loaded: it is deleted if
                    // marked, otherwise updated when a line was queued. It is then disposed and
                    // set to null, so the finally block does not dispose it again.
                    foreach (var keyValuePair in listOfDocEntries)
                    {
                        if (!keyValuePair.Value)
                        {
                            string documentLineKey = keyValuePair.Key;
                            int docEntry = Convert.ToInt32(documentLineKey.Substring(0, documentLineKey.IndexOf('|')));
                            int lineNum = Convert.ToInt32(documentLineKey.Substring(documentLineKey.IndexOf('|') + 1));

                            if (currentProposal == null || currentProposal.DocEntry != docEntry)
                            {
                                if (currentProposal != null)
                                {
                                    if (mustDeleteProposal)
                                    {
                                        // Delete not all lines in the proposal
                                        for (var pos = 0; pos < currentProposal.Lines.Count; pos++)
                                        {
                                            currentProposal.Lines[pos].Quantity = currentProposal.Lines[pos].OpenQuantity;
                                            currentProposal.Lines[pos].QuantityUom2 = currentProposal.Lines[pos].OpenQuantityUom2;
                                        }

                                        provider.DeleteBO(currentProposal);
                                    }
                                    else if (mustUpdateProposal)
                                    {
                                        // Remove line, if required
                                        if (listOfPickLists.Count > 0)
                                        {
                                            // The adjustment needs the Tordenia warehouse of the
                                            // proposal's destination location.
                                            var tordeniaWarehouse = oseProvider.GetTordeniaWarehouseInfo(currentProposal.DestinationStorageLocation);
                                            provider.UpdateAfterQuantityAdjustment(currentProposal, tordeniaWarehouse.TordeniaWarehouseCode, listOfPickLists);
                                        }
                                        else
                                        {
                                            provider.UpdateBO(currentProposal);
                                        }

                                        // Reset list
                                        listOfPickLists = new Collection<PicklistProposalLineInfo>();
                                    }

                                    currentProposal.Dispose();
                                    currentProposal = null;
                                }

                                currentProposal = provider.GetBO(docEntry);
                                mustDeleteProposal = false;
                                mustUpdateProposal = false;
                            }

                            if (!mustDeleteProposal)
                            {
                                bool allProposalLinesToBeRemoved = true;
                                for (int pos = 0; pos < currentProposal.Lines.Count; pos++)
                                {
                                    if (currentProposal.Lines[pos].LineNum == lineNum)
                                    {
                                        // This is the line which should be removed, take note of keys.
                                        var existingProposalLine = new PicklistProposalLineInfo();
                                        existingProposalLine.Quantity = 0;
                                        existingProposalLine.InternalKey = currentProposal.Lines[pos].InternalKey.Value;
                                        listOfPickLists.Add(existingProposalLine);
                                        mustUpdateProposal = true;
                                    }
                                    else if (currentProposal.Lines[pos].Quantity > 0)
                                    {
                                        allProposalLinesToBeRemoved = false;
                                    }
                                }

                                mustDeleteProposal = allProposalLinesToBeRemoved;
                            }
                        }
                    }

                    // Take care of last proposal
                    if (currentProposal != null)
                    {
                        // The last proposal has no later DocEntry change, so it is written back
                        // here under the same delete-or-update rule.
                        if (mustDeleteProposal)
                        {
                            // Delete not all lines in the proposal
                            for (int pos = 0; pos < currentProposal.Lines.Count; pos++)
                            {
                                currentProposal.Lines[pos].Quantity = currentProposal.Lines[pos].OpenQuantity;
                                currentProposal.Lines[pos].QuantityUom2 = currentProposal.Lines[pos].OpenQuantityUom2;
                            }

                            provider.DeleteBO(currentProposal);
                        }
                        else if (mustUpdateProposal)
                        {
                            if (listOfPickLists.Count > 0)
                            {
                                // Remove last line.
                                var tordeniaWarehouse = oseProvider.GetTordeniaWarehouseInfo(currentProposal.DestinationStorageLocation);
                                provider.UpdateAfterQuantityAdjustment(currentProposal, tordeniaWarehouse.TordeniaWarehouseCode, listOfPickLists);
                            }
                            else
                            {
                                provider.UpdateBO(currentProposal);
                            }

                            listOfPickLists = new Collection<PicklistProposalLineInfo>();
                        }
                    }
                }
                finally
                {
                    // Disposes whichever proposal is still loaded, including after an exception.
                    // In that case the scope is left uncompleted and every change made by this
                    // method rolls back.
                    currentProposal?.Dispose();
                }

                scope.Complete();
            }
        }

        /// <summary>
        /// Closes, in one transaction, each proposal returned by the query that can still be
        /// loaded; a null load is skipped. An exception leaves the scope uncompleted, so all the
        /// closes roll back and the exception propagates.
        /// </summary>
        private void CloseProposalsWithNoBackOrderAndNoTotalPrice()
        {
            using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                Connection.EnlistTransaction(Transaction.Current);

                // CUSTOM SECTION
                var query = SboCommands.GetAllProposalsWithNoBackOrderAndNoTotalPrice(Connection.DbCultureInfo);

                var provider = new TordeniaPickListProposalProvider(Connection);
                using (var recordset = SboRecordsetHelper.RunQuery(s_log, query, this.Connection, null))
                {
                    while (!recordset.EoF)
                    {
                        int docEntry = recordset.GetTypedValue<int>("DocEntry");

                        using (TordeniaPickListProposal tordeniaPickListProposal = provider.GetBO(docEntry))
                        {
                            if (tordeniaPickListProposal != null)
                            {
                                s_log.InfoFormat("Closing proposal {0} because is contains only free items, and nothing has been delivered yet", docEntry);

                                provider.CloseDocument(tordeniaPickListProposal);
                            }
                        }

                        recordset.MoveNext();
                    }
                }

                scope.Complete();
            }
        }

        /// <summary>
        /// Chooses one priority for the whole group and makes one wave per warehouse with it, all
        /// in one transaction. For a group with a delivery, the threshold is the type's minimum
        /// value when positive, otherwise 15. Below the threshold, a zero-priced line gives
        /// m_priorityBackOrder and otherwise the group gets the lowest priority; at or above it,
        /// the group gets m_priorityBackOrder. Without a delivery, a positive priorityOnOrder wins,
        /// otherwise the default priority is kept.
        /// </summary>
        private void CreatePickLists(Dictionary<string, Collection<int>> listOfProposalsByWarehouse, double price, bool hasDelivery, int priorityOnOrder, string pickListType, bool hasLineWithPriceZero)
        {
            using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                Connection.EnlistTransaction(Transaction.Current);

                var provider = new TordeniaPickListProvider(this.Connection);
                var priorityProvider = new TordeniaPriorityProvider(this.Connection);

                // This is the starting value, and it is kept when the group has no delivery and no
                // positive order priority.
                int defaultPriority = priorityProvider.GetDefaultPriority().Sequence;

                if (hasDelivery)
                {
                    // Example: with a type minimum of 50, a value of 30 and no zero-priced line
                    // give the lowest priority, and a value of 60 gives m_priorityBackOrder. A
                    // type whose minimum is 0, or that is not in the map, uses 15.
                    double thresholdValue = PickListRobot.Definitions.DefaultPriceThreshold;

                    if (m_listOfMinimumValuesByPickListType.ContainsKey(pickListType) && m_listOfMinimumValuesByPickListType[pickListType] > 0)
                    {
                        thresholdValue = m_listOfMinimumValuesByPickListType[pickListType];
                    }

                    if (price < thresholdValue)
                    {
                        if (hasLineWithPriceZero)
                        {
                            defaultPriority = m_priorityBackOrder;
                        }
                        else
                        {
                            defaultPriority = priorityProvider.GetLowestPriority().Sequence;
                        }
                    }
                    else
                    {
                        defaultPriority = m_priorityBackOrder;
                    }
                }
                else if (priorityOnOrder > 0)
                {
                    defaultPriority = priorityOnOrder;
                }

                foreach (string warehouse in listOfProposalsByWarehouse.Keys)
                {
                    // Each warehouse's proposals go into a separate GeneratePickListWave call, and
                    // all of them share the priority chosen above.
                    provider.GeneratePickListWave(listOfProposalsByWarehouse[warehouse], false, defaultPriority);
                }

                scope.Complete();
            }
        }

        /// <summary>
        /// Works in two phases. First, a control break over pick lists that share customer, ship-to
        /// code and address, type, warehouse and the two priority fields decides which groups are
        /// moved into a wave through the overload below. Then every wave in listOfWaveCreated has
        /// its due date, and possibly its priority, recomputed in its own transaction. As in the
        /// other control breaks, a group's rows must arrive next to each other.
        /// </summary>
        private void GroupPickListsIntoWave(string viewName, string cardCode)
        {
            // Holds the wave keys for the second phase: keys returned by the overload, and the
            // existing keys of groups left untouched. Duplicates are avoided only for the latter.
            List<int?> listOfWaveCreated = new List<int?>();

            string query = SboCommands.GetAllPickListToGroup(viewName, cardCode, Connection.DbCultureInfo);

            Collection<int> listOfPickListGroup = new Collection<int>();

            string customerCode = null;
            string customerName = null;
            string shipToCode = null;
            string pickListType = null;
            string warehouseCode = null;
            string backOrderPrio = null;
            string cardCodeList = null;
            string shipToAddress = null;
            int waveKey = -1;
            // Set when a group's rows carry more than one WaveKey, or when the group's shared wave
            // also holds other pick lists; only then is the group regrouped.
            bool mustReloadPickLists = false;

            using (var recordset = SboRecordsetHelper.RunQuery(s_log, query, this.Connection, null))
            {
                if (!recordset.EoF)
                {
                    customerCode = recordset.GetTypedValue<string>("CardCode");
                    customerName = recordset.GetTypedValue<string>("CardName");
                    shipToCode = recordset.GetTypedValue<string>("ShipToCode");
                    pickListType = recordset.GetTypedValue<string>("PickListType");
                    warehouseCode = recordset.GetTypedValue<string>("TordeniaWhsCode");
                    waveKey = recordset.GetTypedValue<int>("WaveKey");

                    backOrderPrio = recordset.GetTypedValue<string>("U_TORDENIA_PITY");
                    cardCodeList = recordset.GetTypedValue<string>("U_TORDENIA_PTY2");
                    shipToAddress = recordset.GetTypedValue<string>("ShipToAddress");
                }

                while (!recordset.EoF)
                {
                    if (customerCode != recordset.GetTypedValue<string>("CardCode")
                        || customerName != recordset.GetTypedValue<string>("CardName")
                        || shipToCode != recordset.GetTypedValue<string>("ShipToCode")
                        || pickListType != recordset.GetTypedValue<string>("PickListType")
                        || warehouseCode != recordset.GetTypedValue<string>("TordeniaWhsCode")
                        || backOrderPrio != recordset.GetTypedValue<string>("U_TORDENIA_PITY")
                        || cardCodeList != recordset.GetTypedValue<string>("U_TORDENIA_PTY2")
                        || shipToAddress != recordset.GetTypedValue<string>("ShipToAddress"))
                    {
                        // at end of group, create picklist proposals
                        bool waveCreated = false;
                        // When all rows share one WaveKey other than -1, GetOtherPickListsInWave
                        // checks whether that wave also holds pick lists outside the group; if it
                        // does, the group is regrouped with a null wave key. When the WaveKeys
                        // differed, the group is regrouped with the first row's WaveKey, or with
                        // null when that key is -1.
                        if (!mustReloadPickLists && waveKey != -1)
                        {
                            query = SboCommands.GetOtherPickListsInWave(waveKey, listOfPickListGroup, Connection.DbCultureInfo);
                            using (var recordsetCount = SboRecordsetHelper.RunQuery(s_log, query, this.Connection, null))
                            {
                                if (!recordsetCount.EoF)
                                {
                                    waveCreated = true;
                                    mustReloadPickLists = true;
                                }
                            }
                        }

                        if (mustReloadPickLists)
                        {
                            int? waveCreatedKey = this.GroupPickListsIntoWave(listOfPickListGroup, waveCreated || waveKey == -1 ? null : waveKey);
                            if (waveCreatedKey != null)
                            {
                                listOfWaveCreated.Add(waveCreatedKey);
                                s_log.InfoFormat(
                                    "Wave '{0}' grouped these pick lists: {1}",
                                    waveCreatedKey,
                                    SqlCommandHelper.FormatAndEscapeColumnValue(listOfPickListGroup, CultureInfo.InvariantCulture));
                            }
                        }
                        else
                        {
                            // A group left as it is still has its wave queued once for the
                            // priority pass, unless its key is -1.
                            if (waveKey != -1 && !listOfWaveCreated.Contains(waveKey))
                            {
                                listOfWaveCreated.Add(waveKey);
                            }
                        }

                        listOfPickListGroup.Clear();
                        mustReloadPickLists = false;

                        customerCode = recordset.GetTypedValue<string>("CardCode");
                        customerName = recordset.GetTypedValue<string>("CardName");
                        shipToCode = recordset.GetTypedValue<string>("ShipToCode");
                        pickListType = recordset.GetTypedValue<string>("PickListType");
                        warehouseCode = recordset.GetTypedValue<string>("TordeniaWhsCode");
                        waveKey = recordset.GetTypedValue<int>("WaveKey");

                        backOrderPrio = recordset.GetTypedValue<string>("U_TORDENIA_PITY");
                        cardCodeList = recordset.GetTypedValue<string>("U_TORDENIA_PTY2");
                        shipToAddress = recordset.GetTypedValue<string>("ShipToAddress");
                    }

                    int docEntry = recordset.GetTypedValue<int>("DocEntry");
                    if (!listOfPickListGroup.Contains(docEntry))
                    {
                        listOfPickListGroup.Add(docEntry);
                    }

                    // group only if they are all new
                    if (waveKey != recordset.GetTypedValue<int>("WaveKey"))
                    {
                        mustReloadPickLists = true;
                    }

                    recordset.MoveNext();
                } // while
            }

            // group only if other pick lists are presentes
            if (listOfPickListGroup.Count > 1)
            {
                // for last group, create picklist proposals
                bool waveCreated = false;
                // Unlike groups closed inside the loop, the last group is considered only when it
                // has at least two pick lists; the same wave checks then apply.
                if (!mustReloadPickLists && waveKey != -1)
                {
                    query = SboCommands.GetOtherPickListsInWave(waveKey, listOfPickListGroup, Connection.DbCultureInfo);
                    using (var recordsetCount = SboRecordsetHelper.RunQuery(s_log, query, this.Connection, null))
                    {
                        if (!recordsetCount.EoF)
                        {
                            waveCreated = true;
                            mustReloadPickLists = true;
                        }
                    }
                }

                if (mustReloadPickLists)
                {
                    int? waveCreatedKey = this.GroupPickListsIntoWave(listOfPickListGroup, waveCreated || waveKey == -1 ? null : waveKey);
                    if (waveCreatedKey != null)
                    {
                        listOfWaveCreated.Add(waveCreatedKey);
                        s_log.InfoFormat(
                            "Wave '{0}' grouped these pick lists: {1}",
                            waveCreatedKey,
                            SqlCommandHelper.FormatAndEscapeColumnValue(listOfPickListGroup, CultureInfo.InvariantCulture));
                    }
                }
                else
                {
                    if (waveKey != -1 && !listOfWaveCreated.Contains(waveKey))
                    {
                        listOfWaveCreated.Add(waveKey);
                    }
                }
            }

            s_log.Info("* Set priority/duedate of wave");

            // set priority and due date of wave
            var pickListProvider = new TordeniaPickListProvider(this.Connection);
            var pickListProposalProvider = new TordeniaPickListProposalProvider(this.Connection);
            var waveProvider = new TordeniaWaveProvider(this.Connection);

            // Read once for all waves. A wave at this sequence that has a delivery may be raised
            // to m_priorityBackOrder below.
            int lowestPriority = new TordeniaPriorityProvider(this.Connection).GetLowestPriority().Sequence;

            // Each wave is processed in its own transaction, and an exception is logged with the
            // wave key so the next wave still runs. Only non-null keys are added to
            // listOfWaveCreated, so item.Value does not throw.
            foreach (var item in listOfWaveCreated)
            {
                var waveKeyItem = item.Value;
                try
                {
                    using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
                    {
                        Connection.EnlistTransaction(Transaction.Current);

                        TordeniaWave tordeniaWave = waveProvider.GetBO(waveKeyItem);

                        // Despite their names, maxPriority ends as the smallest Priority among the
                        // wave's pick lists, and maxDueDate as the earliest DueDate among the pick
                        // lists that have that priority.
                        DateTime maxDueDate = DateTime.MaxValue;
                        int maxPriority = int.MaxValue;
                        double waveLineTotal = 0;

                        var listOfPickLists = pickListProvider.GetPickListsForWave(waveKeyItem);
                        string pickListTypeOfWave = null;

                        // assign to max due date the min due date of all the pick list which are in the wave.
                        bool hasDelivery = false;
                        foreach (var pickList in listOfPickLists)
                        {
                            var salesOrderPrefix = "SalesItem_";
                            // The pick list's sales-order lines are loaded into a DataTable once
                            // per pick list, and each pick-list line then looks up its row by
                            // LineNum.
                            query = SboCommands.GetSalesOrderInfoFromPickList(
                                pickList.DocEntry.Value,
                                salesOrderPrefix,
                                this.Connection.DbTool);

                            DataTable salesOrderDataTable = null;
                            using (var recordset = SboRecordsetHelper.RunQuery(s_log, query, this.Connection, null))
                            {
                                var dataSet = SboRecordsetHelper.ConvertRecordsetToDataSet(s_log, recordset);
                                salesOrderDataTable = dataSet.Tables[0];
                            }

                            // A strictly lower priority replaces the due date with this pick
                            // list's, while an equal priority can only lower it. Example:
                            // (priority 3, due day 10), (2, day 20), (2, day 15) give priority 2
                            // and due day 15.
                            if (maxPriority >= (int)pickList.Priority)
                            {
                                if (maxPriority != (int)pickList.Priority)
                                {
                                    maxPriority = (int)pickList.Priority;
                                    maxDueDate = pickList.DueDate;
                                }

                                if (maxDueDate > pickList.DueDate)
                                {
                                    maxDueDate = pickList.DueDate;
                                }
                            }

                            // The wave's pick-list type is taken from the last pick list read, and
                            // it selects the threshold below.
                            pickListTypeOfWave = pickList.PickListType;

                            var listOfLines = new List<int>();
                            for (int pos = 0; pos < pickList.Lines.Count; pos++)
                            {
                                TordeniaPickListLine line = pickList.Lines[pos];
                                var dataRows = salesOrderDataTable.Select(
                                    string.Format("{0} = {1}", "LineNum", line.LineNum));

                                if (dataRows.Length > 0)
                                {
                                    // Only a boxed int TrgetEntry counts; other types and DBNull
                                    // are ignored. Once one positive value is seen, the flag stays
                                    // true for the whole wave.
                                    if (!hasDelivery && dataRows[0]["TrgetEntry"] is int)
                                    {
                                        hasDelivery = Convert.ToInt32(dataRows[0]["TrgetEntry"]) > 0;
                                    }

                                    // TreeType "I" lines add SalesItem_LineTotal × line.Quantity ÷
                                    // Quantity once per SalesItem_LineNum within a pick list, and
                                    // listOfLines restarts for each pick list. Other lines add
                                    // LineTotal × line.Quantity ÷ Quantity every time. Example:
                                    // LineTotal 200, Quantity 10 and 4 picked add 80.
                                    if ((dataRows[0]["TreeType"] as string) == "I")
                                    {
                                        int inlineDocEntry = Convert.ToInt32(dataRows[0][salesOrderPrefix + "LineNum"]);
                                        if (!listOfLines.Contains(inlineDocEntry))
                                        {
                                            waveLineTotal += Convert.ToDouble(dataRows[0][salesOrderPrefix + "LineTotal"]) * line.Quantity / Convert.ToDouble(dataRows[0]["Quantity"]);
                                            listOfLines.Add(inlineDocEntry);
                                        }
                                    }
                                    else
                                    {
                                        waveLineTotal += Convert.ToDouble(dataRows[0]["LineTotal"]) * line.Quantity / Convert.ToDouble(dataRows[0]["Quantity"]);
                                    }
                                }
                            }
                        }

                        // update wave
                        if (tordeniaWave.DueDate != maxDueDate)
                        {
                            // The wave is saved only when its due date differs from the computed
                            // one.
                            tordeniaWave.DueDate = maxDueDate;
                            waveProvider.UpdateBO(tordeniaWave, true);
                        }

                        if (tordeniaWave.Priority == lowestPriority && hasDelivery)
                        {
                            // if current wave has the lowest priority and
                            // is for an order, we mave all the pick list to the highest priority
                            // if wave price exceed the threshold.
                            double thresholdValue = PickListRobot.Definitions.DefaultPriceThreshold;

                            if (m_listOfMinimumValuesByPickListType.ContainsKey(pickListTypeOfWave) && m_listOfMinimumValuesByPickListType[pickListTypeOfWave] > 0)
                            {
                                thresholdValue = m_listOfMinimumValuesByPickListType[pickListTypeOfWave];
                            }

                            // Example: with a type minimum of 50, a wave value of 50 or more moves
                            // each pick list not already at m_priorityBackOrder, then the wave, to
                            // that priority. Below 50 nothing changes.
                            if (waveLineTotal >= thresholdValue)
                            {
                                foreach (var pickList in listOfPickLists)
                                {
                                    if ((int)pickList.Priority != m_priorityBackOrder)
                                    {
                                        pickList.Priority = m_priorityBackOrder;
                                        pickListProvider.UpdateBO(pickList, true);
                                    }
                                }

                                // same for wave
                                tordeniaWave = waveProvider.GetBO(waveKeyItem);
                                tordeniaWave.Priority = m_priorityBackOrder;
                                waveProvider.UpdateBO(tordeniaWave, true);
                            }
                        }

                        scope.Complete();
                    }
                }
                catch (Exception ex)
                {
                    s_log.Error(string.Format("ERROR for wave {0}: Set priority", waveKeyItem), ex);
                }
            } // foreach
        }

        /// <summary>
        /// Groups stock-transfer pick lists by MoveToWarehouse and MoveToLocationCode, using the
        /// same control break and wave rules as for sales pick lists. There is no priority pass,
        /// and all the work runs inside one outer transaction. The overload opens its own scope for
        /// each group and catches its own exceptions, returning null.
        /// </summary>
        private void GroupPickListsFromStockTransfersIntoWave()
        {
            using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                Connection.EnlistTransaction(Transaction.Current);

                string query = SboCommands.GetAllPickListFromStockTransfersToGroup(Connection.DbCultureInfo);

                Collection<int> listOfPickListGroup = new Collection<int>();

                string whsCode = null;
                string whsLocation = null;
                int waveKey = -1;
                bool mustReloadPickLists = false;

                using (var recordset = SboRecordsetHelper.RunQuery(s_log, query, this.Connection, null))
                {
                    if (!recordset.EoF)
                    {
                        whsCode = recordset.GetTypedValue<string>("MoveToWarehouse");
                        waveKey = recordset.GetTypedValue<int>("WaveKey");
                        whsLocation = recordset.GetTypedValue<string>("MoveToLocationCode");
                    }

                    while (!recordset.EoF)
                    {
                        if (whsCode != recordset.GetTypedValue<string>("MoveToWarehouse")
                            || whsLocation != recordset.GetTypedValue<string>("MoveToLocationCode"))
                        {
                            // at end of group, create picklist proposals
                            bool waveCreated = false;
                            if (!mustReloadPickLists && waveKey != -1)
                            {
                                query = SboCommands.GetOtherPickListsInWave(waveKey, listOfPickListGroup, Connection.DbCultureInfo);
                                using (var recordsetCount = SboRecordsetHelper.RunQuery(s_log, query, this.Connection, null))
                                {
                                    if (!recordsetCount.EoF)
                                    {
                                        waveCreated = true;
                                        mustReloadPickLists = true;
                                    }
                                }
                            }

                            if (mustReloadPickLists)
                            {
                                this.GroupPickListsIntoWave(listOfPickListGroup, waveCreated || waveKey == -1 ? null : waveKey);
                            }

                            listOfPickListGroup.Clear();
                            mustReloadPickLists = false;

                            whsCode = recordset.GetTypedValue<string>("MoveToWarehouse");
                            waveKey = recordset.GetTypedValue<int>("WaveKey");
                            whsLocation = recordset.GetTypedValue<string>("MoveToLocationCode");
                        }

                        int docEntry = recordset.GetTypedValue<int>("DocEntry");
                        if (!listOfPickListGroup.Contains(docEntry))
                        {
                            listOfPickListGroup.Add(docEntry);
                        }

                        // group only if they are all new
                        if (waveKey != recordset.GetTypedValue<int>("WaveKey"))
                        {
                            mustReloadPickLists = true;
                        }

                        recordset.MoveNext();
                    } // while
                }

                // group only if other pick lists are presentes
                if (listOfPickListGroup.Count > 1)
                {
                    // for last group, create picklist proposals
                    bool waveCreated = false;
                    if (!mustReloadPickLists && waveKey != -1)
                    {
                        query = SboCommands.GetOtherPickListsInWave(waveKey, listOfPickListGroup, Connection.DbCultureInfo);
                        using (var recordsetCount = SboRecordsetHelper.RunQuery(s_log, query, this.Connection, null))
                        {
                            if (!recordsetCount.EoF)
                            {
                                waveCreated = true;
                                mustReloadPickLists = true;
                            }
                        }
                    }

                    if (mustReloadPickLists)
                    {
                        this.GroupPickListsIntoWave(listOfPickListGroup, waveCreated || waveKey == -1 ? null : waveKey);
                    }
                }

                scope.Complete();
            }
        }

        /// <summary>
        /// Adds the pick lists to the wave, forwarding currentWaveKey (possibly null) unchanged to
        /// AddPickListsToWave in its own transaction, and returns the key the provider reports. A
        /// null or empty list only completes the scope and returns null, and an exception is logged
        /// and also returns null.
        /// </summary>
        private int? GroupPickListsIntoWave(Collection<int> listOfPickLists, int? currentWaveKey)
        {
            int? ret = null;

            try
            {
                using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
                {
                    Connection.EnlistTransaction(Transaction.Current);

                    if (listOfPickLists != null && listOfPickLists.Count > 0)
                    {
                        var waveProvider = new TordeniaWaveProvider(Connection);

                        ret = waveProvider.AddPickListsToWave(listOfPickLists, currentWaveKey, true);
                    }

                    scope.Complete();
                }
            }
            catch (Exception ex)
            {
                s_log.Error(string.Empty, ex);
            }

            return ret;
        }
    }
}
