/*
 * Runs a fixed chain of warehouse jobs against a SAP Business One company through SAPbobsCOM and
 * the Tordenia providers. PerformPickListRobot maps an optional warehouse code, then closes
 * selected sales order lines, moves partial quantities to a lost-and-found location, builds pick
 * list proposals in batches, turns eligible proposals into pick lists, and groups pick lists into
 * waves. Each step selects its records with a query from SboCommands, shaped by entries in the
 * parameters dictionary keyed by the IDs constants. Each record or batch is mostly handled in its
 * own TransactionScope, and a failing record is logged and skipped. Every step reads the inherited
 * Connection, which the one-argument constructor sets.
 */
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using SAPbobsCOM;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Transactions;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Data.Generators.PickListGenerators;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Sbo.Logex.Data.Generators.PickListRobot;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Collections;
using BoStatus = SAPbobsCOM.BoStatus;

namespace Fensanix.Sbo.Logex.LanroNix.Generators.PickListRobot
{
    public class PickListRobot : Fensanix.Foundation.Data.Sbo.Providers.SboProvider, Fensanix.Sbo.Logex.Data.Generators.PickListRobot.IPickListRobot
    {
        /// <summary>
        /// Keys into the parameters dictionary; each PR- key supplies the query part or view name
        /// that one step of the robot reads.
        /// </summary>
        public static class IDs
        {
            public const string ExtCode = @"TT_PLRB";
            /// <summary>
            /// Read by CreatePickListProposals as the view that lists open sales order lines.
            /// </summary>
            public const string ExtParamOpenSalesOrderLinesViewName = @"PR-OSOLV";
            /// <summary>
            /// Read by CreatePickListProposals and passed with the view as the sort order of the
            /// open lines.
            /// </summary>
            public const string ExtParamOpenSalesOrderLinesOrderBy = @"PR-OSOLO";
            /// <summary>
            /// Read by CloseSalesOrderLinesToClose and handed to
            /// SboCommands.GetAllSalesOrderLinesToClose.
            /// </summary>
            public const string ExtParamSalesOrderLinesToClose = @"PR-SOLTC";
            /// <summary>
            /// Read by MovePartialQuantity and handed to SboCommands.GetAllPartialQuantitiesToMove
            /// together with the raw Tordenia warehouse code.
            /// </summary>
            public const string ExtParamMovePartialQuantity = @"PR-MPQ";
            /// <summary>
            /// Read by CreatePickLists as the view that lists proposals ready to become pick lists.
            /// </summary>
            public const string ExtParamCreatePickLists = @"PR-CPL";
        }

        /// <summary>
        /// One logger shared by all instances, named after the declaring type found through
        /// reflection.
        /// </summary>
        private static readonly Foundation.Diagnostics.ILog s_log = Foundation.Diagnostics.LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Batch threshold in CreatePickListProposals. A batch is flushed only once it holds more
        /// than 20 line refs and a row of a new sales order arrives, so the size limit never splits
        /// an order. Example: 18 lines are collected and the next order adds 5, giving 23. The
        /// flush happens when the following order's first row is read.
        /// </summary>
        private const int LIMIT = 20;

        /// <summary>
        /// Leaves Connection to the base provider; the steps need it before PerformPickListRobot
        /// runs.
        /// </summary>
        public PickListRobot()
        {
        }

        /// <summary>
        /// Stores the connection that every step uses for its selection query.
        /// </summary>
        public PickListRobot(TordeniaDbConnection conn)
        {
            Connection = conn;
        }

        /// <summary>
        /// Runs the full chain with no warehouse and no customer filter by passing null for both.
        /// </summary>
        public void PerformPickListRobot(Fensanix.Foundation.Collections.TordeniaDictionary<string, Fensanix.Foundation.Data.Sbo.BusinessObjects.TordeniaParameterValue> parameters)
        {
            PerformPickListRobot(null, null, parameters);
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Globalization", "CA1304:Specify CultureInfo", Justification = "<Pending>")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Globalization", "CA1305:Specify IFormatProvider", Justification = "<Pending>")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Globalization", "CA1306:Set locale for data types or throw an exception", Justification = "<Pending>")]
        public void PerformPickListRobot(string tordeniaWarehouseCode, string cardCode, Fensanix.Foundation.Collections.TordeniaDictionary<string, Fensanix.Foundation.Data.Sbo.BusinessObjects.TordeniaParameterValue> parameters)
        {
            // whsCode stays null when no Tordenia warehouse is given. Otherwise it holds the SBO
            // warehouse mapped from it. MovePartialQuantity still receives the raw Tordenia code,
            // while the other steps get the SBO code. Each step runs its own fresh query after the
            // previous step has committed, so later steps see proposals and pick lists written
            // earlier in the same run.
            string whsCode = null;
            if (!string.IsNullOrEmpty(tordeniaWarehouseCode))
            {
                whsCode = new TordeniaOseWarehouseProvider(Connection).GetSboWarehouseCodeForTordeniaWarehouse(tordeniaWarehouseCode);
            }

            //Close sales order lines selected by PR-SOLTC
            CloseSalesOrderLinesToClose(whsCode, cardCode, parameters);

            //Move partial quantities selected by PR-MPQ
            MovePartialQuantity(tordeniaWarehouseCode, parameters);

            //Create pick list proposals
            CreatePickListProposals(whsCode, cardCode, parameters);

            //Create pick lists from eligible pick list proposals
            CreatePickLists(whsCode, cardCode, parameters);

            //Group pick lists into waves
            CreateWaves(whsCode, cardCode, parameters);
            // Reached even when single records failed, because those errors are caught inside each
            // step. An exception from a selection query is not caught there, so it leaves this
            // method and skips the remaining steps.
            s_log.Info("Picklist Robot - Done.");
        }

        /// <summary>
        /// Collects the selected lines per sales order, then handles each order in its own
        /// transaction. Matching lines are set to closed. The whole order is closed if every line
        /// ends up closed; otherwise the order is updated if at least one line was closed.
        /// </summary>
        private void CloseSalesOrderLinesToClose(string whsCode, string cardCode, Dictionary<string, TordeniaParameterValue> parameters)
        {
            // The PR-SOLTC parameter value shapes the query that lists DocEntry, LineNum and
            // WhsCode of the lines to close.
            string query = SboCommands.GetAllSalesOrderLinesToClose(TordeniaParameterValueProvider.GetParameterValue<string>(parameters, IDs.ExtParamSalesOrderLinesToClose));

            // Points the connection manager at this Connection's connection string before asking
            // it for an open SBO connection, so the orders are loaded through a connection built
            // from those settings.
            TordeniaDbConnectionMgr.GI.SetConnectionSource(Connection.ConnectionStringObject.ToString(true, false));
            // One SBO connection serves all orders and is disposed after the last one.
            using (SboConnection sboConn = TordeniaDbConnectionMgr.GI.GetOpenSboConnection())
            {
                var soProv = new TordeniaSalesOrderProvider(sboConn);
                // The selection query runs on Connection, not on sboConn, and its rows are dropped
                // when a warehouse filter is set and does not match.
                var sHeadersAndLines = GetSalesOrderDocEntryAndLineNumFromQueryResult(query, whsCode);
                int numberOfDocsHandled = 0;
                foreach (var sHeaderAndLines in sHeadersAndLines)
                {
                    try
                    {
                        // The counter is raised before the work starts, so the numbering counts
                        // failed orders too.
                        s_log.InfoFormat("Picklist Robot - Closing sales order lines - " + (++numberOfDocsHandled) + " of " + sHeadersAndLines.Count + " sales orders");
                        // Each order gets its own scope. sboConn was opened before the scope
                        // existed, so it is enlisted in the ambient transaction explicitly on the
                        // next line.
                        using (TransactionScope transactionScope = TordeniaDbConnection.GetNewTransactionScope())
                        {
                            sboConn.EnlistTransaction(Transaction.Current);
                            using (TordeniaSalesOrder so = soProv.GetBO(sHeaderAndLines.Key))
                            {
                                if (so != null)
                                {
                                    s_log.InfoFormat("Picklist Robot - Closing sales order line - DocEntry: '{0}' || LineNum: '{1}'", so.DocEntry, sHeaderAndLines.Key);
                                    bool isAnyLineClosed = false;
                                    // Starts true. It becomes false when a non-selected line that
                                    // is not already closed is met after comparing against the
                                    // selected line numbers.
                                    bool isEverySoLineClosed = true;
                                    for (int i = 0; i < so.Lines.Count; i++)
                                    {
                                        var line = so.Lines[i];
                                        foreach (var lineNumber in sHeaderAndLines.Value)
                                        {
                                            if (line.LineNum == lineNumber)
                                            {
                                                line.SboObject.LineStatus = BoStatus.bost_Close;
                                                isAnyLineClosed = true;
                                                break;
                                            }
                                        }
                                        // The check runs after a line may have been set to closed,
                                        // so lines closed just now and lines closed earlier count
                                        // alike.
                                        if (line.SboObject.LineStatus != BoStatus.bost_Close)
                                        {
                                            isEverySoLineClosed = false;
                                        }
                                    }
                                    // The close is chosen before the update. An order whose lines
                                    // were all closed already is closed even if none of its
                                    // selected lines matched.
                                    if (isEverySoLineClosed)
                                    {
                                        SalesOrder_Close(soProv, so);
                                    }
                                    else if (isAnyLineClosed)
                                    {
                                        SalesOrder_Update(soProv, so);
                                    }
                                }
                            }
                            // Completes even when SalesOrder_Close or SalesOrder_Update failed,
                            // because those helpers log and swallow their own errors.
                            transactionScope.Complete();
                        }
                    }
                    catch (Exception ex)
                    {
                        // An exception before Complete disposes the scope without completing it,
                        // so that order's changes roll back, and the loop moves on to the next
                        // order.
                        s_log.Error(ex);
                    }
                }
            }
        }

        /// <summary>
        /// Each row of the PR-MPQ query names a stock record by InternalKey, with its free quantity
        /// and storage location. A row not already at its warehouse's lost-and-found location has
        /// that whole quantity moved there, each row in its own transaction.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Globalization", "CA1304:Specify CultureInfo", Justification = "<Pending>")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Globalization", "CA1305:Specify IFormatProvider", Justification = "<Pending>")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Globalization", "CA1306:Set locale for data types or throw an exception", Justification = "<Pending>")]
        private void MovePartialQuantity(string tordeniaWarehouseCode, Dictionary<string, TordeniaParameterValue> parameters)
        {
            string query = SboCommands.GetAllPartialQuantitiesToMove(TordeniaParameterValueProvider.GetParameterValue<string>(parameters, IDs.ExtParamMovePartialQuantity), tordeniaWarehouseCode);
            string whsCode = null;
            string warehouseCodeOld = null;
            string warehouseCodeLostAndFound = null;
            string itemCode = null;
            int numberOfDocsHandled = 0;
            // The recordset stays open on this.Connection while the rows are processed one at a
            // time.
            using (ISboRecordset recordset = SboRecordsetHelper.RunQuery(s_log, query, this.Connection))
            {

                while (!recordset.EoF)
                {
                    try
                    {
                        s_log.InfoFormat("Picklist Robot - Moving partial quantity - " + (++numberOfDocsHandled) + " of " + recordset.RecordCount);
                        using (TransactionScope transactionScope = TordeniaDbConnection.GetNewTransactionScope())
                        {
                            // A separate connection from the manager, opened inside the scope,
                            // serves the move provider for this row.
                            using (TordeniaDbConnection conn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
                            {
                                whsCode = recordset.GetTypedValue<string>("StorLocCode");
                                itemCode = recordset.GetTypedValue<string>("ItemCode");
                                // The lost-and-found code is looked up only when StorLocCode
                                // differs from the previous row. Consecutive rows of the same
                                // location reuse the cached value. The first row always triggers
                                // the lookup, because warehouseCodeOld starts null.
                                if (whsCode != warehouseCodeOld)
                                {
                                    TordeniaOseWarehouseInfo warehouseInfo = new TordeniaOseProvider(this.Connection).GetTordeniaWarehouseInfo(whsCode);
                                    warehouseCodeOld = whsCode;
                                    warehouseCodeLostAndFound = warehouseInfo.StorageLocationCodeLostAndFound;
                                }
                                // Rows already at the lost-and-found location are skipped, and
                                // their scope completes with nothing done.
                                if (whsCode != warehouseCodeLostAndFound)
                                {
                                    TordeniaMoveProvider moveProv = new TordeniaMoveProvider(conn);
                                    TordeniaDictionary<int, MoveItemInfo> moveItemInfos = new TordeniaDictionary<int, MoveItemInfo>();
                                    MoveItemInfo moveItemInfo = new MoveItemInfo();
                                    // The move carries the row's full ActualFreeQuantity and its
                                    // second-unit quantity in a one-entry dictionary keyed by the
                                    // row's InternalKey.
                                    moveItemInfo.Quantity = recordset.GetTypedValue<double>("ActualFreeQuantity");
                                    moveItemInfo.QuantityUom2 = recordset.GetTypedValue<double>("QuantityUom2");
                                    moveItemInfo.ClearDestinationLUID = true;
                                    moveItemInfos.Add(recordset.GetTypedValue<int>("InternalKey"), moveItemInfo);
                                    s_log.InfoFormat("Picklist Robot - Moving partial quantity - ItemCode: '{0}' || Quantity: '{1}' || QuantityUom2: '{2}' || StorLocCode: '{3}'", itemCode, moveItemInfo.Quantity, moveItemInfo.QuantityUom2, whsCode);
                                    moveProv.MoveInventoryByKey(moveItemInfos, warehouseCodeLostAndFound);
                                }
                            }
                            transactionScope.Complete();
                        }
                    }
                    catch (Exception ex)
                    {
                        s_log.Error(ex);
                    }
                    // Advancing happens outside the try, so a failed row still moves the cursor
                    // instead of being retried forever.
                    recordset.MoveNext();
                }
            }
        }

        /// <summary>
        /// Reads open sales order lines from the PR-OSOLV view, filtered by warehouse and customer
        /// and sorted by PR-OSOLO. It gathers them into batches and hands each batch to
        /// CreatePickListProposalsFromSalesOrderLines with the warehouse shared by the batch.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Globalization", "CA1304:Specify CultureInfo", Justification = "<Pending>")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Globalization", "CA1305:Specify IFormatProvider", Justification = "<Pending>")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Globalization", "CA1306:Set locale for data types or throw an exception", Justification = "<Pending>")]
        private void CreatePickListProposals(string whsCode, string cardCode, Dictionary<string, TordeniaParameterValue> parameters)
        {
            string viewName = TordeniaParameterValueProvider.GetParameterValue<string>(parameters, IDs.ExtParamOpenSalesOrderLinesViewName);
            string orderBy = TordeniaParameterValueProvider.GetParameterValue<string>(parameters, IDs.ExtParamOpenSalesOrderLinesOrderBy);
            string query = SboCommands.GetAllOpenSalesOrderLines(viewName, whsCode, cardCode, orderBy);

            using (ISboRecordset recordset = SboRecordsetHelper.RunQuery(s_log, query, this.Connection))
            {
                int documentEntryOld = 0;
                int currentDocument;
                int currentDocumentLine;
                Collection<DocumentRef> documentEntriesToCreateFor = new Collection<DocumentRef>();
                List<DocumentLineRef> documentLineRefsToCreateFor = new List<DocumentLineRef>();
                int numberOfDocsHandled = 0;
                string cardCodeLine = null;
                string whsCodeLine = null;
                // whsCodeSave starts null, so the first row with a warehouse code takes the flush
                // branch. That row finds empty lists and only records its warehouse.
                string whsCodeSave = null;
                while (!recordset.EoF)
                {
                    try
                    {
                        s_log.InfoFormat("Picklist Robot - Creating picklist proposals of sales order lines - " + (++numberOfDocsHandled) + " of " + recordset.RecordCount);
                        currentDocument = recordset.GetTypedValue<int>("DocEntry");
                        currentDocumentLine = recordset.GetTypedValue<int>("LineNum");
                        cardCodeLine = recordset.GetTypedValue<string>("CardCode");
                        whsCodeLine = recordset.GetTypedValue<string>("WhsCode");
                        s_log.InfoFormat("Picklist Robot - Creating picklist proposals of sales order lines - DocEntry: '{0}' || LineNum: '{1}' || CardCode: '{2}' || WhsCode: '{3}'", currentDocument, currentDocumentLine, cardCodeLine, whsCodeLine);
                        // A batch is flushed when the warehouse changes, which can split an order
                        // across batches, or when the size limit is passed at an order boundary.
                        // If generation throws, the lists are not reset and whsCodeSave keeps its
                        // old value, so the next row tries the flush again with those lines still
                        // included.
                        if ((documentLineRefsToCreateFor.Count > LIMIT && documentEntryOld != currentDocument) || whsCodeSave != whsCodeLine)
                        {
                            // Do we have anything to create picklist proposal for?
                            if (documentEntriesToCreateFor != null && documentEntriesToCreateFor.Count > 0)
                            {
                                CreatePickListProposalsFromSalesOrderLines(documentEntriesToCreateFor, documentLineRefsToCreateFor, whsCodeSave);
                                // Reset the helper lists
                                documentEntriesToCreateFor = new Collection<DocumentRef>();
                                documentLineRefsToCreateFor = new List<DocumentLineRef>();
                            }
                            whsCodeSave = whsCodeLine;
                        }
                        // When a customer filter is given, rows of other customers are skipped
                        // here as well and leave documentEntryOld unchanged.
                        if (string.IsNullOrEmpty(cardCode) || cardCode == cardCodeLine)
                        {
                            // Each order enters the header list once, while every one of its lines
                            // goes into the line list.
                            if (!documentEntriesToCreateFor.Contains(new DocumentRef("17", currentDocument)))
                            {
                                documentEntriesToCreateFor.Add(new DocumentRef("17", currentDocument));
                            }
                            documentLineRefsToCreateFor.Add(new DocumentLineRef("17", currentDocument, currentDocumentLine));
                            documentEntryOld = currentDocument;
                        }
                    }
                    catch (Exception ex)
                    {
                        s_log.Error(ex);
                    }
                    // Advancing outside the try keeps a failed row from being read again.
                    recordset.MoveNext();
                }

                // Flushes the last batch, which no later row could trigger. This call is outside
                // the per-row try, so an exception here leaves the method.
                if (documentEntriesToCreateFor.Count > 0)
                {
                    CreatePickListProposalsFromSalesOrderLines(documentEntriesToCreateFor, documentLineRefsToCreateFor, whsCodeSave);
                }
            }
        }

        /// <summary>
        /// Reads proposals from the PR-CPL view, filtered by warehouse and customer. For each
        /// proposal it logs the completion settings of its sales order, then generates a pick list
        /// from the proposal in its own transaction.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Globalization", "CA1304:Specify CultureInfo", Justification = "<Pending>")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Globalization", "CA1305:Specify IFormatProvider", Justification = "<Pending>")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Globalization", "CA1306:Set locale for data types or throw an exception", Justification = "<Pending>")]
        private void CreatePickLists(string whsCode, string cardCode, Dictionary<string, TordeniaParameterValue> parameters)
        {
            var viewName = TordeniaParameterValueProvider.GetParameterValue<string>(parameters, IDs.ExtParamCreatePickLists);
            string query = SboCommands.GetPickListsCanBeCreated(viewName, whsCode, cardCode);
            using (ISboRecordset recordset = SboRecordsetHelper.RunQuery(s_log, query, this.Connection))
            {
                int pplDocEntry;
                int soDocEntry;
                double declaredShippingFrequency;
                string shippingFrequencyBasedOn;
                double notRequired;
                double asPossible;
                double complete;
                double boMin;
                double minimumCompletion = 0.0;
                double completion;
                string soShipToAddress;
                int numberOfDocsHandled = 0;
                while (!recordset.EoF)
                {
                    try
                    {
                        s_log.InfoFormat("Picklist Robot - Creating picklists of sales order lines - " + (++numberOfDocsHandled) + " of " + recordset.RecordCount);
                        pplDocEntry = recordset.GetTypedValue<int>("DocEntry");
                        soDocEntry = recordset.GetTypedValue<int>("soDocEntry");
                        // Null user-field values read as 0, so a missing percentage gives a
                        // minimum completion of 0.
                        declaredShippingFrequency = recordset.GetTypedValue<double?>("U_EVBERA_ShipFrequency") ?? 0;
                        shippingFrequencyBasedOn = recordset.GetTypedValue<string>("U_completion");
                        notRequired = recordset.GetTypedValue<double?>("U_EVBERA_NotReqd") ?? 0;
                        asPossible = recordset.GetTypedValue<double?>("U_EVBERA_AsPossible") ?? 0;
                        complete = recordset.GetTypedValue<double?>("U_EVBERA_Complete") ?? 0;
                        boMin = recordset.GetTypedValue<double?>("U_EVBERA_BO_Min") ?? 0;
                        completion = recordset.GetTypedValue<double?>("soCompletion") ?? 0;
                        soShipToAddress = recordset.GetTypedValue<string>("ShipToAddress");
                        s_log.InfoFormat("Picklist Robot - Creating picklists of sales order lines - PLPDocEntry: '{0}' || DocEntry: '{1}' || ShippingFrequency: '{2}' || Completion: '{3}' || NotReqd: '{4}' || AsPossible: '{5}' || Complete: '{6}' || BOMin: '{7}' || ShipToAddress: '{8}'", pplDocEntry, soDocEntry, declaredShippingFrequency, shippingFrequencyBasedOn, notRequired, asPossible, complete, boMin, soShipToAddress);
                        // An empty U_completion text becomes "default" and falls to the default
                        // case below.
                        if (string.IsNullOrEmpty(shippingFrequencyBasedOn))
                        {
                            shippingFrequencyBasedOn = "default";
                        }
                        // The match ignores case. The U_completion text picks which percentage is
                        // used, divided by 100. Example: "Complete" with U_EVBERA_Complete 80
                        // gives 0.8. Any unrecognised text gives 0.
                        switch (shippingFrequencyBasedOn.ToLower())
                        {
                            case "not required":
                                minimumCompletion = notRequired / 100.0;
                                break;
                            case "as complete as possible":
                                minimumCompletion = asPossible / 100.0;
                                break;
                            case "complete":
                                minimumCompletion = complete / 100.0;
                                break;
                            default:
                                minimumCompletion = 0;
                                break;
                        }
                        s_log.InfoFormat("Picklist Robot - Creating picklists of sales order lines - Completion: '{0}' || MinimumCompletion: '{1}'", completion, minimumCompletion);
                        using (TransactionScope transactionScope = TordeniaDbConnection.GetNewTransactionScope())
                        {
                            using (TordeniaDbConnection conn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
                            {
                                TordeniaPickListProvider plProv = new TordeniaPickListProvider(conn);
                                // The generator works on the per-row connection opened inside the
                                // scope, and turns the proposal identified by pplDocEntry into a
                                // pick list.
                                PickListProposalToPickListGenerator plGenerator = new PickListProposalToPickListGenerator(conn);
                                plGenerator.GeneratePickList(pplDocEntry);
                            }
                            transactionScope.Complete();
                        }
                    }
                    catch (Exception ex)
                    {
                        s_log.Error(ex);
                    }
                    // Advancing outside the try lets a failed proposal be skipped.
                    recordset.MoveNext();
                }
            }
        }

        /// <summary>
        /// Walks the pick lists to group, optionally filtered by customer. Consecutive rows form a
        /// group while CardCode, CardName, ShipToCode, PickListType, TordeniaWhsCode, both
        /// U_TORDENIA fields and ShipToAddress stay equal. A group is sent to
        /// GroupPickListsIntoWave when its rows carry different WaveKeys, or when their shared wave
        /// also holds pick lists outside the group. Otherwise its wave key is only recorded.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Globalization", "CA1304:Specify CultureInfo", Justification = "<Pending>")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Globalization", "CA1305:Specify IFormatProvider", Justification = "<Pending>")]
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Globalization", "CA1306:Set locale for data types or throw an exception", Justification = "<Pending>")]
        private void CreateWaves(string whsCode, string cardCode, Dictionary<string, TordeniaParameterValue> parameters)
        {
            // Holds the wave keys handled in this run. It is checked before an existing key is
            // added, so each key is recorded once.
            List<int?> grouppedWaves = new List<int?>();
            string query = SboCommands.GetAllPickListToGroup(cardCode, this.Connection.DbCultureInfo);
            string shipToCode = null;
            string cardCodeOld = null;
            string cardName = null;
            string plType = null;
            string plWhsCode = null;
            // -1 marks that no group has been seeded yet, and it is also compared as the WaveKey
            // value that is never passed on as an existing wave.
            int wKeyOld = -1;
            string plTordeniaPlType = null;
            string plTordeniaPlType2 = null;
            string plShipToAddress = null;
            // Becomes true when the current group should be sent to GroupPickListsIntoWave.
            bool doNotGroupPickListsInWave = false;
            Collection<int> listOfDocEntries = new Collection<int>();
            using (ISboRecordset recordset = SboRecordsetHelper.RunQuery(s_log, query, this.Connection))
            {
                // Seeding the group from the first row keeps the change test below from flushing
                // an empty group on that row.
                if (!recordset.EoF)
                {
                    cardCodeOld = recordset.GetTypedValue<string>("CardCode");
                    cardName = recordset.GetTypedValue<string>("CardName");
                    shipToCode = recordset.GetTypedValue<string>("ShipToCode");
                    plType = recordset.GetTypedValue<string>("PickListType");
                    plWhsCode = recordset.GetTypedValue<string>("TordeniaWhsCode");
                    wKeyOld = recordset.GetTypedValue<int>("WaveKey");
                    plTordeniaPlType = recordset.GetTypedValue<string>("U_TORDENIA_PITY");
                    plTordeniaPlType2 = recordset.GetTypedValue<string>("U_TORDENIA_PTY2");
                    plShipToAddress = recordset.GetTypedValue<string>("ShipToAddress");
                }

                while (!recordset.EoF)
                {
                    // Any change in these columns ends the group built so far; the current row
                    // then starts the next group.
                    if (cardCodeOld != recordset.GetTypedValue<string>("CardCode")
                        || cardName != recordset.GetTypedValue<string>("CardName")
                        || shipToCode != recordset.GetTypedValue<string>("ShipToCode")
                        || plType != recordset.GetTypedValue<string>("PickListType")
                        || plWhsCode != recordset.GetTypedValue<string>("TordeniaWhsCode")
                        || plTordeniaPlType != recordset.GetTypedValue<string>("U_TORDENIA_PITY")
                        || plTordeniaPlType2 != recordset.GetTypedValue<string>("U_TORDENIA_PTY2")
                        || plShipToAddress != recordset.GetTypedValue<string>("ShipToAddress"))
                    {
                        s_log.InfoFormat("Picklist Robot - Wave grouping - WaveKey: '{0}' || CardCode: '{1}' || ShipToCode: '{2}' || PickListType: '{3}' || Warehouse: '{4}'", wKeyOld, cardCodeOld, shipToCode, plType, plWhsCode);
                        bool shouldSkipThisWave = false;
                        // Only a group whose rows share one real WaveKey is checked for other pick
                        // lists in that wave. If there are any, the group gets no existing key and
                        // is regrouped.
                        if (!doNotGroupPickListsInWave && wKeyOld != -1)
                        {
                            query = SboCommands.GetOtherPickListsInWave(wKeyOld, listOfDocEntries, this.Connection.DbCultureInfo);
                            using (ISboRecordset recordset2 = SboRecordsetHelper.RunQuery(s_log, query, this.Connection))
                            {
                                if (!recordset2.EoF)
                                {
                                    shouldSkipThisWave = true;
                                    doNotGroupPickListsInWave = true;
                                }
                            }
                        }
                        // A group whose rows all carry WaveKey -1 takes neither branch, so it is
                        // neither grouped nor recorded.
                        if (doNotGroupPickListsInWave)
                        {
                            // The first row's WaveKey is reused unless the wave held other pick
                            // lists or is -1, in which case no key is passed. Example: WaveKeys 5,
                            // 5, 7 pass 5. Keys 5, 5 with other pick lists in wave 5 pass none.
                            int? waveKey = GroupPickListsIntoWave(listOfDocEntries, shouldSkipThisWave ? new int?() : wKeyOld == -1 ? new int?() : wKeyOld);
                            if (waveKey.HasValue)
                            {
                                grouppedWaves.Add(waveKey);
                                s_log.InfoFormat("Picklist Robot - Wave '{0}' grouped these pick lists: {1}", waveKey, SqlCommandHelper.FormatAndEscapeColumnValue(listOfDocEntries, System.Globalization.CultureInfo.InvariantCulture));
                            }
                        }
                        else if (wKeyOld != -1 && !grouppedWaves.Contains(wKeyOld))
                        {
                            grouppedWaves.Add(wKeyOld);
                        }

                        // The group is reset and seeded from the current row, which is then added
                        // below as its first member.
                        listOfDocEntries.Clear();
                        doNotGroupPickListsInWave = false;
                        cardCodeOld = recordset.GetTypedValue<string>("CardCode");
                        cardName = recordset.GetTypedValue<string>("CardName");
                        shipToCode = recordset.GetTypedValue<string>("ShipToCode");
                        plType = recordset.GetTypedValue<string>("PickListType");
                        plWhsCode = recordset.GetTypedValue<string>("TordeniaWhsCode");
                        wKeyOld = recordset.GetTypedValue<int>("WaveKey");
                        plTordeniaPlType = recordset.GetTypedValue<string>("U_TORDENIA_PITY");
                        plTordeniaPlType2 = recordset.GetTypedValue<string>("U_TORDENIA_PTY2");
                        plShipToAddress = recordset.GetTypedValue<string>("ShipToAddress");
                    }

                    // A DocEntry is added once even when it appears on several rows.
                    int docEntry = recordset.GetTypedValue<int>("DocEntry");
                    if (!listOfDocEntries.Contains(docEntry))
                    {
                        listOfDocEntries.Add(docEntry);
                    }
                    // Any row whose WaveKey differs from the group's first one marks the group for
                    // regrouping.
                    if (wKeyOld != recordset.GetTypedValue<int>("WaveKey"))
                    {
                        doNotGroupPickListsInWave = true;
                    }
                    recordset.MoveNext();
                }
            }

            // The last group is flushed after the loop with the same rules, but only when it holds
            // more than one pick list.
            if (listOfDocEntries.Count > 1)
            {
                bool shouldSkipThisWave = false;
                if (!doNotGroupPickListsInWave && wKeyOld != -1)
                {
                    query = SboCommands.GetOtherPickListsInWave(wKeyOld, listOfDocEntries, this.Connection.DbCultureInfo);
                    using (ISboRecordset recordset2 = SboRecordsetHelper.RunQuery(s_log, query, this.Connection))
                    {
                        if (!recordset2.EoF)
                        {
                            shouldSkipThisWave = true;
                            doNotGroupPickListsInWave = true;
                        }
                    }
                }
                if (doNotGroupPickListsInWave)
                {
                    int? waveKey = GroupPickListsIntoWave(listOfDocEntries, shouldSkipThisWave ? new int?() : wKeyOld == -1 ? new int?() : wKeyOld);
                    if (waveKey.HasValue)
                    {
                        grouppedWaves.Add(waveKey);
                        s_log.InfoFormat("Picklist Robot - Wave '{0}' grouped these pick lists: {1}", waveKey, SqlCommandHelper.FormatAndEscapeColumnValue(listOfDocEntries, System.Globalization.CultureInfo.InvariantCulture));
                    }
                }
                else if (wKeyOld != -1 && !grouppedWaves.Contains(wKeyOld))
                {
                    grouppedWaves.Add(wKeyOld);
                }
            }
        }

        /// <summary>
        /// Builds a map from DocEntry to its LineNums, skipping rows whose WhsCode differs when
        /// whsCode is non-empty. Example: rows (10,0,W1), (10,2,W1) and (11,1,W2) with whsCode W1
        /// give {10: [0, 2]}. Repeated line numbers are kept.
        /// </summary>
        private Dictionary<int, List<int>> GetSalesOrderDocEntryAndLineNumFromQueryResult(string query, string whsCode)
        {
            Dictionary<int, List<int>> rDocsAndLines = new Dictionary<int, List<int>>();
            using (ISboRecordset recordset = SboRecordsetHelper.RunQuery(s_log, query, Connection))
            {
                while(recordset.EoF != true)
                {
                    int docEntry = recordset.GetTypedValue<int>("DocEntry");
                    int lineNum = recordset.GetTypedValue<int>("LineNum");
                    string warehouse = recordset.GetTypedValue<string>("WhsCode");
                    if (!string.IsNullOrEmpty(whsCode) && warehouse != whsCode)
                    {
                        // Advancing before continue keeps a filtered row from being read again.
                        recordset.MoveNext();
                        continue;
                    }
                    List<int> rLines;
                    if (!rDocsAndLines.TryGetValue(docEntry, out rLines))
                    {
                        rLines = new List<int>();
                        rDocsAndLines.Add(docEntry, rLines);
                    }
                    rLines.Add(lineNum);
                    recordset.MoveNext();
                }
            }
            return rDocsAndLines;
        }

        /// <summary>
        /// Errors are logged and swallowed, so the caller's transaction scope still completes.
        /// </summary>
        private void SalesOrder_Close(TordeniaSalesOrderProvider soProv, TordeniaSalesOrder so)
        {
            int docEntry = so.DocEntry;
            try
            {
                s_log.Info("Close sales order: " + docEntry);
                soProv.CloseBO(so);
            }
            catch (Exception ex)
            {
                s_log.Error("Error on closing sales order: " + docEntry, ex);
            }
        }

        /// <summary>
        /// Like SalesOrder_Close, it logs and swallows errors, so the caller still completes its
        /// scope.
        /// </summary>
        private void SalesOrder_Update(TordeniaSalesOrderProvider soProv, TordeniaSalesOrder so)
        {
            int docEntry = so.DocEntry;
            try
            {
                s_log.Info("Update sales order: " + docEntry);
                soProv.UpdateBO(so, false, false);
            }
            catch (Exception ex)
            {
                s_log.Error("Error on updating sales order: " + docEntry, ex);
            }
        }

        /// <summary>
        /// Generates proposals for one batch in its own transaction. When no warehouse code is
        /// given, null is passed, and the proposals are not limited to one TORDENIA warehouse.
        /// </summary>
        private void CreatePickListProposalsFromSalesOrderLines(Collection<DocumentRef> listOfSalesDocEntries, List<DocumentLineRef> listOfSalesDocLines, string whsCode)
        {
            using (TransactionScope transactionScope = TordeniaDbConnection.GetNewTransactionScope())
            {
                using (TordeniaDbConnection conn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Default))
                {
                    TordeniaPickListProposalProvider pplProv = new TordeniaPickListProposalProvider(conn);
                    var prov = new TordeniaOseWarehouseProvider(conn);
                    string tordeniaWhsCode = null;
                    if (!string.IsNullOrEmpty(whsCode))
                    {
                        // The SBO warehouse code from the batch is mapped back to its Tordenia
                        // code, the reverse of the mapping in PerformPickListRobot.
                        tordeniaWhsCode = prov.GetTordeniaWarehouseCodeForSboWarehouse(whsCode);
                    }
                    // The generator's out result is discarded.
                    pplProv.GeneratePickListProposalsForSalesOrders(listOfSalesDocEntries, listOfSalesDocLines, tordeniaWhsCode, null, null, null, out _);
                }
                transactionScope.Complete();
            }
        }

        /// <summary>
        /// Adds the pick lists to a wave inside a scope that Connection is enlisted in, and returns
        /// the key from AddPickListsToWave. A null or empty list commits an empty scope and returns
        /// null. Any exception is logged and also yields null, so the caller records no wave.
        /// </summary>
        private int? GroupPickListsIntoWave(Collection<int> listOfPickLists, int? currentWaveKey)
        {
            int? waveKey = null;

            try
            {
                using (TransactionScope transactionScope = TordeniaDbConnection.GetNewTransactionScope())
                {
                    Connection.EnlistTransaction(Transaction.Current);
                    if (listOfPickLists != null && listOfPickLists.Count > 0)
                    {
                        var waveProv = new TordeniaWaveProvider(this.Connection);
                        waveKey = waveProv.AddPickListsToWave(listOfPickLists, currentWaveKey, true);
                    }

                    transactionScope.Complete();
                }
            }
            catch (Exception ex)
            {
                s_log.Error("", ex);
            }

            return waveKey;
        }
    }
}
