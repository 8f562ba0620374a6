/*
 * Reacts to an added or updated sales order by looking for a planned route for its customer,
 * ship-to code and due date and, if one exists, generating pick list proposals for the order at
 * the route's loading dock. Execute reads the order's DocEntry from the message, then runs all
 * database work in one delegate passed to InvokeMethodInTransactionWithRetries; the two private
 * builders supply its SQL. Each fully stocked proposal gets a new route line. The route, the
 * proposals' route links and a pick list wave are saved only when every proposal line has full
 * stock and no managed inventory item of the order is missing from the proposals; otherwise all
 * generated proposals are closed.
 */
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Messages;
using Fensanix.Foundation.SboNotification;
using Fensanix.Foundation.SboNotification.Config;
using Fensanix.Foundation.SboNotification.Messages;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Reflection;
using System.Text;

namespace Fensanix.Sbo.Logex.SboNotification.Actions
{
    /// <summary>
    /// Checks if at least one route plan exists with rdate >= requested date for customer of new sales order.
    /// If yes, it adds them to the route plan and creates picklist (if there are no stockless items) and generates the pickpacklocationwaves belonging to the picklist.
    /// </summary>
    public class NewSalesCreatePicklistAndRoute : INotificationAction
    {
        #region INotificationAction Members

        private static readonly ILog s_log = LogProviderCommon.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public void Execute(NotificationAction action, QueueMessage msg, string connStrSbo)
        {
            #region Validate input
            // Only adds ('A') and updates ('U') are handled; any other transaction type is logged
            // at info level and ignored rather than treated as an error.
            if (msg.TransactionType != "A" && msg.TransactionType != "U")
            {
                s_log.InfoFormat("'{0}' only applies to transaction types 'A' and 'U'", GetType().FullName);
                return;
            }

            int? salesOrderDocEntry = null;
            // If several keys are named DocEntry, the last one wins; Convert.ToInt32 throws if its
            // value is not numeric.
            foreach (QueueMessageKey key in msg.KeyColumns)
            {
                if (key.KeyName == "DocEntry")
                {
                    salesOrderDocEntry = Convert.ToInt32(key.KeyValue);
                }
            }

            if (!salesOrderDocEntry.HasValue)
            {
                s_log.ErrorFormat("Key with name 'DocEntry' is missing", msg.ToXml());
                return;
            }
            #endregion

            // The connection source must be set before any connection is taken from the manager,
            // both for the startup check below and for the direct connection.
            TordeniaDbConnectionMgr.GI.SetConnectionSource(connStrSbo);

            #region Handle QuantityDecimals
            // When QuantityDecimals is 0, the startup tasks run on a separate Sbo connection,
            // which is disposed before the transactional work below begins.
            if (StartUpValues.GetStartUpValuesForClient().QuantityDecimals == 0)
            {
                using (TordeniaDbConnection conn = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Sbo))
                {
                    TordeniaStartUpProvider provider = new TordeniaStartUpProvider(conn);
                    provider.PerformStartupTasks();
                }
            }
            #endregion

            using (TordeniaDbConnectionDirect directConn = TordeniaDbConnectionMgr.GI.GetOpenDirectConnection())
            {
                // Everything the delegate uses, except the DocEntry, is created inside it, so any
                // invocation by the retrying transaction starts from fresh providers and freshly
                // loaded business objects.
                DelegateWithTordeniaDbConnection<object> delegateMethod = (conn, subParameters) =>
                {
                    #region Get sales order information
                    string query = GetQueryGetSalesOrderInfo(salesOrderDocEntry.Value, conn.DbCultureInfo);

                    using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, conn))
                    {
                        // The query filters on the order's key, so exactly one row is expected;
                        // every field read below comes from that row.
                        ValidateSbo.HasOnlyOneRecord(rs, "SalesOrderInfo");

                        TordeniaRouteProvider rProvider = new TordeniaRouteProvider(conn);
                        // Looks up a route for the customer and ship-to code on or after the
                        // order's due date; a null result means nothing is changed and the
                        // delegate ends.
                        int? route = rProvider.GetAvailableRoute(rs.GetTypedValue<string>("CardCode"),
                            rs.GetTypedValue<string>("ShipToCode"), rs.GetTypedValue<DateTime>("DocDueDate"), true);

                        if (!route.HasValue)
                        {
                            s_log.InfoFormat("No planned route found for customer '{0}' and on or after '{1}' for sales order {2}",
                                rs["CardCode"], rs["DocDueDate"], rs["DocNum"]);
                            return null;
                        }

                        s_log.InfoFormat("A planned route is found for customer '{0}' and on or after '{1}' for sales order {2}",
                            rs["CardCode"], rs["DocDueDate"], rs["DocNum"]);

                        TordeniaOseDockProvider oseProvider = new TordeniaOseDockProvider(conn);
                        TordeniaPickListProvider plProvider = new TordeniaPickListProvider(conn);

                        TordeniaRoute routeObj = rProvider.GetBO(route.Value);
                        // New lines are numbered after the highest existing sequence: with
                        // existing sequences 1, 2 and 5, the first new line gets 6 and the next 7.
                        // An empty route starts at 1.
                        int maxRouteLineSequence = 0;
                        foreach (TordeniaRouteLine line in routeObj.Lines)
                        {
                            maxRouteLineSequence = Math.Max(maxRouteLineSequence, line.Sequence);
                        }
                        // Kept so that, after saving, the lines added here can be found by
                        // position, since they follow the original lines in the Lines collection.
                        int numberOfTordeniaRouteLinesBeforeAdding = routeObj.Lines.Count;
                        int sequence = maxRouteLineSequence + 1;

                        TordeniaOseDock loadingDock = oseProvider.GetBO(routeObj.LoadingDock);
                        TordeniaPickListProposalProviderBase pklProposalProvider = new TordeniaPickListProposalProviderBase(conn);

                        Collection<int> listOfPickListProposalTordeniaIDs = null;
                        Collection<DocumentRef> listOfSalesOrders = new Collection<DocumentRef>
                            {
                                new DocumentRef(SboObjectType.SalesOrder, salesOrderDocEntry.Value)
                            };
                        TordeniaDictionary<string, TordeniaParameterValue> paramDic = new TordeniaDictionary<string, TordeniaParameterValue>(1);
                        paramDic["PPGG-ER"] = new TordeniaParameterValue(
                            "PPGG-ER",
                            "PPGG-ER",
                            true);

                        // Proposals are generated for this one sales order only, in the loading
                        // dock's warehouse and with the loading dock passed as the last argument;
                        // the returned IDs drive every later step.
                        listOfPickListProposalTordeniaIDs = pklProposalProvider.GeneratePickListProposalsForSalesOrders(listOfSalesOrders, loadingDock.TordeniaWarehouseCode,
                            null, paramDic, routeObj.LoadingDock);

                        // With no proposals, nothing is added to the route and nothing needs
                        // closing.
                        if (listOfPickListProposalTordeniaIDs.Count >= 1)
                        {
                            bool pickListCanBeCreated = true;

                            #region Generate picklist if there are no stockless item code
                            // Slots stay null for proposals not loaded when the loop below breaks
                            // early; the closing branch handles that.
                            TordeniaPickListProposal[] listOfPickListProposals = new TordeniaPickListProposal[listOfPickListProposalTordeniaIDs.Count];
                            Collection<string> listOfItemCodes = new Collection<string>();

                            for (int i = 0; i < listOfPickListProposalTordeniaIDs.Count; i++)
                            {
                                listOfPickListProposals[i] = pklProposalProvider.GetBO(listOfPickListProposalTordeniaIDs[i]);
                                foreach (TordeniaPickListProposalLine line in listOfPickListProposals[i].DocLines)
                                {
                                    // Item codes are collected without duplicates for the NOT IN
                                    // list of the follow-up query.
                                    if (!listOfItemCodes.Contains(line.ItemCode))
                                    {
                                        listOfItemCodes.Add(line.ItemCode);
                                    }

                                    // Any line whose not-expired stock status is not All blocks
                                    // the whole pick list; the inner break stops at that line and
                                    // the outer break skips the remaining proposals.
                                    if (line.NotExpiredStockStatus != TordeniaPickListProposalStockStatus.All)
                                    {
                                        pickListCanBeCreated = false;
                                        break;
                                    }
                                }
                                if (!pickListCanBeCreated)
                                {
                                    break;
                                }

                                // One route line is added per fully stocked proposal, in proposal
                                // order, so proposal i later maps to the i-th added line. These
                                // lines exist only in memory until the route is updated.
                                TordeniaRouteLine newAddedLine = rProvider.GetNewAddedLine(routeObj);
                                newAddedLine.Sequence = sequence++;
                            }
                            #endregion

                            #region Check if items is stockless
                            // Finds order lines whose item is a managed inventory item yet appears
                            // in no proposal line, meaning no stock was proposed for it.
                            query = GetQueryGetSalesOrderLineItems(salesOrderDocEntry.Value, listOfItemCodes, conn.DbCultureInfo, conn.DbTool);

                            using (ISboRecordset recordSetItems = SboRecordsetHelper.RunQuery(s_log, query, conn))
                            {
                                // Any such row blocks pick list creation even when every proposal
                                // line was fully stocked.
                                if (recordSetItems.RecordCount > 0)
                                {
                                    pickListCanBeCreated = false;
                                }
                            }
                            #endregion

                            if (pickListCanBeCreated)
                            {
                                // The route is saved before the proposals are linked; the loop
                                // then reads DocEntry and LineNum from the saved route object.
                                rProvider.UpdateBO(routeObj, false, false);
                                for (int i = 0; i < listOfPickListProposalTordeniaIDs.Count; i++)
                                {
                                    listOfPickListProposals[i].RouteLineDocEntry = routeObj.DocEntry;
                                    // Example: a route with 3 original lines and two proposals
                                    // links proposal 0 to Lines[3] and proposal 1 to Lines[4].
                                    // This relies on the added lines keeping their position after
                                    // the save.
                                    listOfPickListProposals[i].RouteLineLineNum = routeObj.Lines[numberOfTordeniaRouteLinesBeforeAdding + i].LineNum;
                                    listOfPickListProposals[i].DestinationStorageLocation = routeObj.LoadingDock;

                                    s_log.InfoFormat("!!! Added on route {0} with LineNum {1}", listOfPickListProposals[i].RouteLineDocEntry, listOfPickListProposals[i].RouteLineLineNum);
                                    pklProposalProvider.UpdateBO(listOfPickListProposals[i], false, false);
                                }

                                // Sorting is requested only when the route already had lines; a
                                // route that was empty holds just the new lines in their added
                                // order. The second argument is the first sequence given to the
                                // new lines.
                                if (numberOfTordeniaRouteLinesBeforeAdding >= 1)
                                {
                                    rProvider.SortLinesUsingTemplate(routeObj.DocEntry.Value, maxRouteLineSequence + 1);
                                }
                                // The wave is generated for all proposals of this order at once,
                                // after each is linked to the route.
                                plProvider.GeneratePickListWave(listOfPickListProposalTordeniaIDs);
                            }
                            else
                            {
                                // On this path the route is not updated, so the lines added in
                                // memory are dropped, and every generated proposal is closed.
                                for (int i = 0; i < listOfPickListProposalTordeniaIDs.Count; i++)
                                {
                                    // A proposal not loaded before the early break is null in the
                                    // array and is fetched by its ID here.
                                    pklProposalProvider.CloseDocument(listOfPickListProposals[i] ?? pklProposalProvider.GetBO(listOfPickListProposalTordeniaIDs[i]));
                                }
                            }
                        }
                    }
                    #endregion
                    // Execute does not use the delegate's return value, so null is returned on
                    // every path.
                    return null;
                };

                directConn.InvokeMethodInTransactionWithRetries(delegateMethod);
            }
        }

        /// <summary>
        /// Builds a SELECT of DocNum, CardCode, ShipToCode and DocDueDate from ORDR for one
        /// DocEntry; the key is formatted with the database culture and names go through
        /// SqlCommandHelper.
        /// </summary>
        private static string GetQueryGetSalesOrderInfo(int salesOrderDocEntry, CultureInfo dbCulture)
        {
            StringBuilder sbSql = new StringBuilder();

            sbSql.Append("SELECT ");
            SqlCommandHelper.AddTableColumnName(sbSql, "ORDR", "DocNum");
            sbSql.Append(", ");
            SqlCommandHelper.AddTableColumnName(sbSql, "ORDR", "CardCode");
            sbSql.Append(", ");
            SqlCommandHelper.AddTableColumnName(sbSql, "ORDR", "ShipToCode");
            sbSql.Append(", ");
            SqlCommandHelper.AddTableColumnName(sbSql, "ORDR", "DocDueDate");
            sbSql.AppendFormat("FROM {0}", SqlCommandHelper.EscapeTableName("ORDR"));

            sbSql.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(sbSql, "ORDR", "DocEntry");
            sbSql.AppendFormat(" = {0}", SqlCommandHelper.FormatAndEscapeColumnValue(salesOrderDocEntry, dbCulture));

            return sbSql.ToString();
        }

        /// <summary>
        /// Builds the query for lines of the given order whose item is in
        /// TORDENIA_OITM_MANAGED_BY_TORDENIA with InvntItem 'Y' and is not among the given item
        /// codes. The DbTool's query builder supplies the WITH_NOLOCK hint text.
        /// </summary>
        private static string GetQueryGetSalesOrderLineItems(int salesOrderDocEntry, Collection<string> listOfItemCodes, CultureInfo dbCulture, DbTool dbTool)
        {
            DbQueryBuilder sbSql = dbTool.GetQueryBuilder();

            sbSql.Append("SELECT ");
            SqlCommandHelper.AddTableColumnName(sbSql, "RDR1", "ItemCode");
            sbSql.AppendFormat("FROM {0}", SqlCommandHelper.EscapeTableName("RDR1"));
            sbSql.AppendFormat(" INNER JOIN {0}", SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA"));
            sbSql.Append(sbSql.WITH_NOLOCK);
            sbSql.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode"),
                                                  SqlCommandHelper.EscapeTableColumnName("RDR1", "ItemCode"));

            sbSql.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(sbSql, "RDR1", "DocEntry");
            sbSql.AppendFormat(" = {0}", SqlCommandHelper.FormatAndEscapeColumnValue(salesOrderDocEntry, dbCulture));
            sbSql.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(sbSql, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "InvntItem");
            sbSql.AppendFormat(" = {0}", SqlCommandHelper.FormatAndEscapeColumnValue("Y", dbCulture));

            sbSql.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(sbSql, "RDR1", "ItemCode");
            sbSql.Append(" NOT IN ( ");
            // The first code gets an empty prefix and each later one a comma, so codes A and B
            // give ' A ,  B ' inside the parentheses, each formatted by
            // FormatAndEscapeColumnValue.
            string prefix = "";
            foreach (string itemCode in listOfItemCodes)
            {
                sbSql.AppendFormat(" {0} {1} ", prefix, SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, dbCulture));
                prefix = ", ";
            }
            sbSql.Append(" ) ");

            return sbSql.ToString();
        }

        #endregion
    }
}
