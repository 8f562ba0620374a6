/*
 * Runs the pick list robot. Parameter flags decide which steps run: turning open sales orders and
 * inventory transfer requests into pick list proposals, turning proposals into pick lists, and
 * grouping pick lists into waves. A picking requirements status update step always runs at the
 * end. Each step runs its own view-driven query built from parameter values, and handles each row
 * or group in its own transaction scope, so one failure is logged without stopping the rest. The
 * steps share only the connection and the parameter dictionary. They run in a fixed order, so
 * later steps can see what earlier ones committed.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Transactions;

using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;

using Fensanix.Sbo.Logex.MelroLor.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.Data.Generators.PickListGenerators;
using Fensanix.Sbo.Logex.Data.Generators.PickListRobot;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.MelroLor.Generators.PickListRobot
{
    /// <summary>
    /// Implements the robot interface on top of SboProvider, whose Connection every step uses.
    /// </summary>
    public class PickListRobot :
        SboProvider,
        Data.Generators.PickListRobot.IPickListRobot
    {
        /// <summary>
        /// Shared static logger named after this type; every step writes its progress and the
        /// exceptions it catches here.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #region Construction and dispose

        /// <summary>
        /// Leaves Connection unset. Assign it before calling PerformPickListRobot, because each
        /// step reads Connection.DbTool or enlists Connection in a transaction.
        /// </summary>
        public PickListRobot()
        {
        }

        public PickListRobot(TordeniaDbConnection conn)
        {
            Connection = conn;
        }
        #endregion Constructors
        #region IPickListRobot

        public void PerformPickListRobot(TordeniaDictionary<string, TordeniaParameterValue> parameters)
        {
            // Runs with a null warehouse and a null card code, which the step methods document as
            // optional filters.
            PerformPickListRobot(null, null, parameters);
        }
        /// <summary>
        /// The flags PLR-CP, PLR-CPL and PLR-CW each enable one step, in the order proposals, pick
        /// lists, waves. This order lets pick lists be built from proposals made in the same run,
        /// and waves from those pick lists. The status change step runs whatever the flags are.
        /// </summary>
        public void PerformPickListRobot(string tordeniaWarehouseCode, string cardCode, TordeniaDictionary<string, TordeniaParameterValue> parameters)
        {
            var pickListRobotProvider = new Data.Generators.PickListRobot.PickListRobot(Connection);

            s_log.Info(string.Format("Picklist Robot - Parameters. Warehouse: {0}, CardCode: {1}", tordeniaWarehouseCode, cardCode));
            // The logging loop is skipped for a null dictionary. Each entry is logged by the
            // ParameterName and ParameterValue it carries, not by its dictionary key.
            if (parameters != null)
            {
                foreach (KeyValuePair<string, TordeniaParameterValue> item in parameters)
                {
                    s_log.Info(string.Format("Picklist Robot - Parameters. Key: {0}, Value: {1}", item.Value.ParameterName, item.Value.ParameterValue));
                }
            }
            bool createProposals = TordeniaParameterValueProvider.GetParameterValue<bool>(parameters, "PLR-CP");
            s_log.Info(string.Format("Picklist Robot - Creating proposals: {0}", createProposals));
            if (createProposals)
            {
                // CreateProposals takes the card code before the warehouse code, unlike the other
                // steps, so the argument order here matters.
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




            s_log.Info(string.Format("Picklist Robot - Done."));


            s_log.Info(string.Format("Picklist Robot - status change picking requirements:"));
            // Runs after the Done log line and regardless of the three flags above.
            PickingRequirementsStatusChange(tordeniaWarehouseCode, cardCode, parameters);
        }

        /// <summary>
        /// Creates the proposals
        /// </summary>
        /// <param name="cardCode">Optional parameter. Limits the generation to given cardCode</param>
        /// <param name="whsCode">Optional parameter. Limits the generation to given whsCode</param>
        /// <param name="parameters">Optional parameter. Passes additional parameters for generation.</param>
        private List<int> CreateProposals(string cardCode, string whsCode, Dictionary<string, TordeniaParameterValue> parameters)
        {
            // PLR-CPVN names the view whose rows (DocEntry, LineNum, ObjType, TordeniaWhsCode)
            // drive proposal creation, and PLR-CPOB gives its ordering. Both go to the shared
            // query builder together with the warehouse and card filters.
            string viewName = TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "PLR-CPVN");
            string orderBy = TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "PLR-CPOB");

            s_log.Info(string.Format("Picklist Robot - Create proposal view name: {0}, Create proposal order by: {1}", viewName, orderBy));

            // Only HANA gets the stored procedure call below; other server types go straight to
            // the query.
            bool isHanaDatabase = Connection.DbTool.DbServerType == DbServerType.HANA;

            List<int> proposalIds = new List<int>();

            TordeniaPickListProposalProvider prov = new TordeniaPickListProposalProvider(Connection);
            Collection<int> docEntries;
            // UniqueDocs remembers each (ObjType, DocEntry) already handled, so a document that
            // spans several rows is processed once. NotUniqueDocLines holds the line numbers
            // gathered for the current document.
            Collection<DocumentRef> UniqueDocs = new Collection<DocumentRef>();
            List<DocumentLineRef> NotUniqueDocLines = new List<DocumentLineRef>();

            // The procedure runs before the proposal query, so whatever it prepares is in place
            // when the view is read.
            if (isHanaDatabase)
            {
                DbQueryBuilder createSP = Connection.DbTool.GetQueryBuilder();
                string createSPQuery = createSP.Append("CALL ", createSP.AsIdentifier("TORDENIA_SP_GetOpenSalesOrdersWithStockStatusInTmp"), "()");
                SboRecordsetHelper.RunQueryNoReturn(s_log, createSPQuery, Connection);
            }

            string query = Data.SboCommands.GetQueryGetPickListRobotCreateProposals(viewName, orderBy, whsCode, cardCode, Connection.DbTool);

            using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, Connection))
            {
                s_log.Info(string.Format("Number of proposals to create: {0}", rs.RecordCount));

                //pool optimization
                DataTable dt = rs.ConvertRecordsetToDataSet(s_log).Tables[0];

                // The whole result was copied into dt above, so every line number of a document
                // can be found while the cursor stays on that document's first row.
                while (!rs.EoF)
                {
                    int docEntry = rs.GetTypedValue<int>("DocEntry");

                    int lineNum = Convert.ToInt32(rs.GetTypedValue<int>("LineNum"));
                    // ObjType arrives as text. It is parsed to an SboObjectType for the line
                    // references, while the text form is what the type checks below compare.
                    SboObjectType objectType = (SboObjectType)Convert.ToInt32(rs.GetTypedValue<string>("ObjType"));

                    DocumentRef item = new DocumentRef(rs.GetTypedValue<string>("ObjType"), docEntry);

                    if (!UniqueDocs.Contains(item))
                    {
                        UniqueDocs.Add(item);

                        NotUniqueDocLines = new List<DocumentLineRef>();
                        // Collects the LineNum of every dt row with this DocEntry and drops rows
                        // whose LineNum is null. The list is rebuilt for each new document.
                        foreach (var LineNumber in dt.Rows.OfType<DataRow>()
               .Where(r => r.Field<int>("DocEntry") == docEntry && r.Field<int?>("LineNum").HasValue)
               .Select(r => r.Field<int>("LineNum")).ToList())
                        {
                            NotUniqueDocLines.Add(new DocumentLineRef(objectType, docEntry, LineNumber));
                        }

                    }
                    else
                    {
                        rs.MoveNext();
                        continue;
                    }

                    // Sales orders (type 17) always get a proposal for the whole order; the
                    // collected lines are not passed.
                    if (rs.GetTypedValue<string>("ObjType") == "17") // SO
                    {
                        s_log.Info(string.Format("Generating proposal for sales order: {0}", docEntry));
                        try
                        {
                            // Each document gets its own scope with the connection enlisted. If
                            // generation throws, the scope is disposed without Complete, the error
                            // is logged, and the loop moves on without adding ids.
                            using (TransactionScope transactionScope = TordeniaDbConnection.GetNewTransactionScope())
                            {
                                Connection.EnlistTransaction(Transaction.Current);
                                string whsCodeCheck = rs.GetTypedValue<string>("TordeniaWhsCode");
                                docEntries = prov.GeneratePickListProposalsForSalesOrders(new Collection<DocumentRef>() { new DocumentRef(rs.GetTypedValue<string>("ObjType"), docEntry) }, whsCodeCheck, null, null, null);
                                transactionScope.Complete();
                            }

                            // Ids are added only after the scope has been completed and disposed.
                            proposalIds.AddRange(docEntries);
                            s_log.Info(string.Format("Generated proposal: {0}", string.Join(",", docEntries)));
                        }
                        catch (Exception ex)
                        {
                            s_log.Error(string.Empty, ex);
                        }
                    }

                    // Inventory transfer requests (type 1250000001) use the line list when it has
                    // entries. When it is empty, for example when all of the request's rows had a
                    // null LineNum, the whole request is used.
                    if (rs.GetTypedValue<string>("ObjType") == "1250000001") // IT
                    {
                        s_log.Info(string.Format("Generating proposal for inventory transfer request: {0}", docEntry));
                        try
                        {
                            using (TransactionScope transactionScope = TordeniaDbConnection.GetNewTransactionScope())
                            {
                                Connection.EnlistTransaction(Transaction.Current);
                                string whsCodeCheck = rs.GetTypedValue<string>("TordeniaWhsCode");

                                if (NotUniqueDocLines.Count() == 0)
                                {
                                    docEntries = prov.GeneratePickListProposalsForWarehouseTransferRequests(new Collection<DocumentRef>() { new DocumentRef(rs.GetTypedValue<string>("ObjType"), docEntry) }, whsCodeCheck, null, null, null);
                                }
                                else
                                {
                                    docEntries = prov.GeneratePickListProposalsForWarehouseTransferRequests(new Collection<DocumentRef>() { new DocumentRef(rs.GetTypedValue<string>("ObjType"), docEntry) }, NotUniqueDocLines, whsCodeCheck, null, null, null);
                                }
                                transactionScope.Complete();
                            }

                            proposalIds.AddRange(docEntries);
                            s_log.Info(string.Format("Generated proposal: {0}", string.Join(",", docEntries)));
                        }
                        catch (Exception ex)
                        {
                            s_log.Error(string.Empty, ex);
                        }
                    }
                    // Both type checks fall through to here, so rows of any other object type are
                    // read but produce no proposal.
                    rs.MoveNext();
                }
            }

            s_log.Info(string.Format("Generated {0} proposals", proposalIds.Count));

            return proposalIds;
        }

        /// <summary>
        /// Creates the picklists.
        /// </summary>
        /// <param name="whsCode">Optional parameter. Limits the generation to given whsCode</param>
        /// <param name="cardCode">Optional parameter. Limits the generation to given cardCode</param>
        /// <param name="parameters">Optional parameter. Passes additional parameters for generation.</param>
        private void CreatePickLists(string whsCode, string cardCode, Dictionary<string, TordeniaParameterValue> parameters)
        {
            // Reads the view and the ordering from PLR-CPLV and PLR-CPLO and builds the query with
            // the same builder as the proposal step. Each row's DocEntry is treated as a proposal
            // DocEntry.
            string viewName = TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "PLR-CPLV");
            string orderBy = TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "PLR-CPLO"); ;

            s_log.Info(string.Format("Picklist Robot - Create pick list view name: {0}, Create pick list order by: {1}", viewName, orderBy));

            string query = Data.SboCommands.GetQueryGetPickListRobotCreateProposals(viewName, orderBy, whsCode, cardCode, Connection.DbTool);

            using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, Connection))
            {
                s_log.Info(string.Format("Number of proposals to create: {0}", rs.RecordCount));
                int rownumber = 0;
                while (!rs.EoF)
                {
                    try
                    {
                        // rownumber is incremented before it is logged, so the first row logs as 1
                        // of RecordCount.
                        s_log.InfoFormat("Picklist Robot - Creating picklists of sales orders/Warehouse tranfers requests - " + ++rownumber + " of " + rs.RecordCount);
                        int proposalDocEntry = rs.GetTypedValue<int>("DocEntry");

                        s_log.Info(string.Format("Generating picklist for proposal: {0}", proposalDocEntry));
                        // One scope per proposal: a failing proposal is logged and rolled back on
                        // dispose, while later proposals still run.
                        using (TransactionScope transactionScope = TordeniaDbConnection.GetNewTransactionScope())
                        {
                            Connection.EnlistTransaction(Transaction.Current);
                            new PickListProposalToPickListGenerator(Connection).GeneratePickList(proposalDocEntry);
                            transactionScope.Complete();
                        }
                    }
                    catch (Exception ex)
                    {
                        s_log.Error(ex);
                    }
                    rs.MoveNext();
                }
            }
        }

        /// <summary>
        /// Groups the picklists into the waves.
        /// </summary>
        /// <param name="whsCode">Optional parameter. Limits the generation to given whsCode</param>
        /// <param name="cardCode">Optional parameter. Limits the generation to given cardCode</param>
        /// <param name="parameters">Optional parameter. Passes additional parameters for generation.</param>
        private void CreateWaves(string whsCode, string cardCode, Dictionary<string, TordeniaParameterValue> parameters)
        {
            // PLR-GIWV names the view. Its rows give Grouping, DocEntry, WaveKey and
            // PickListStatus for each pick list, and false is passed as the builder's fourth
            // argument.
            string viewName = TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "PLR-GIWV");

            s_log.Info(string.Format("Picklist Robot - Group into waves view name: {0}", viewName));

            string query = Data.SboCommands.GetQueryGetPickListRobotGroupIntoWaves(viewName, whsCode, cardCode, false, Connection.DbTool);

            // groupDocEntries maps each grouping value to its (pick list DocEntry, WaveKey) pairs
            // in row order. picklistStatuses keeps the last status read for each DocEntry.
            TordeniaDictionary<string, List<KeyValuePair<int, int>>> groupDocEntries = new TordeniaDictionary<string, List<KeyValuePair<int, int>>>();
            TordeniaDictionary<int, string> picklistStatuses = new TordeniaDictionary<int, string>();

            using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, Connection))
            {
                s_log.Info(string.Format("Number of picklists to group to waves: {0}", rs.RecordCount));
                while (!rs.EoF)
                {
                    string grouping = rs.GetTypedValue<string>("Grouping");
                    int docEntry = rs.GetTypedValue<int>("DocEntry");
                    int waveKey = rs.GetTypedValue<int>("WaveKey");
                    string picklistStatus = rs.GetTypedValue<string>("PickListStatus");

                    if (!groupDocEntries.ContainsKey(grouping))
                    {
                        groupDocEntries[grouping] = new List<KeyValuePair<int, int>>();
                    }
                    groupDocEntries[grouping].Add(new KeyValuePair<int, int>(docEntry, waveKey));
                    picklistStatuses[docEntry] = picklistStatus;
                    rs.MoveNext();
                }
            }

            // Reset for each group below. It stays true only when none of the group's existing
            // waves can take the group.
            bool processAllPickLists = true;
            foreach (var grouping in groupDocEntries)
            {
                // The distinct pick lists of the group, used for logging and as the set to place
                // into one wave.
                List<int> docEntriesInGroup = grouping.Value.Select(x => x.Key).Distinct().ToList();
                string docEntriesInGroupString = string.Join(",", docEntriesInGroup);
                s_log.Info(string.Format("Grouping key: {0}, Pick List doc entries ({1})", grouping.Key, docEntriesInGroupString));

                processAllPickLists = true;

                try
                {
                    // This outer scope does not enlist the connection itself;
                    // GroupPickListsIntoWave opens and enlists its own scope inside it. Leaving
                    // through continue or an exception disposes this scope without Complete.
                    using (TransactionScope transactionScope = TordeniaDbConnection.GetNewTransactionScope())
                    {
                        // A group is handled only when every one of its pick lists has status N; a
                        // single other status skips the whole group. The list built here holds the
                        // wave keys of those pick lists and is only logged.
                        List<int> pickListDocEntriesNotInNotReadyStatus = grouping.Value.Where(x => picklistStatuses[x.Key] != "N").Select(x => x.Value).ToList();

                        if (pickListDocEntriesNotInNotReadyStatus.Count > 0)
                        {
                            string pickListDocEntriesNotInNotReadyStatusString = string.Join(",", pickListDocEntriesNotInNotReadyStatus);
                            s_log.Info(string.Format("Grouping key: {0} contains at least one item in not ready status. Skipping grouping key. Pick List doc entries: ({1})", grouping.Key, pickListDocEntriesNotInNotReadyStatusString));
                            continue;
                        }

                        // Tries the group's existing waves in first-seen order. For each wave,
                        // GetOtherPickListsInWave receives the wave key and the group's pick lists
                        // already in that wave.
                        List<int> waveKeysInGroup = grouping.Value.Select(x => x.Value).Distinct().ToList();
                        foreach (int currentWaveKey in waveKeysInGroup)
                        {
                            List<int> docEntriesInWaveKey = grouping.Value.Where(x => x.Value == currentWaveKey).Select(x => x.Key).Distinct().ToList();
                            string docEntriesInWaveKeyString = string.Join(",", docEntriesInWaveKey);
                            s_log.Info(string.Format("Wave key: {0}, Pick List doc entries in wave ({1})", currentWaveKey, docEntriesInWaveKeyString));

                            query = Data.SboCommands.GetOtherPickListsInWave(currentWaveKey, docEntriesInWaveKey, Connection.DbCultureInfo);
                            using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, Connection))
                            {
                                // An empty result makes this wave the target, and no further wave
                                // key is tried. The group is moved into the wave unless the wave
                                // already holds all of the group's pick lists. Example: pick lists
                                // 10 and 11 are in wave 3 and 12 is in wave 7. If wave 3 returns
                                // no rows, its count of 2 differs from 3, so 10, 11 and 12 go to
                                // wave 3.
                                if (rs.RecordCount == 0)
                                {
                                    processAllPickLists = false;

                                    if (docEntriesInWaveKey.Count != docEntriesInGroup.Count)
                                    {
                                        int? grouppedWaveKey = GroupPickListsIntoWave(docEntriesInGroup, currentWaveKey);
                                        s_log.Info(string.Format("Grouped picklists to wave {0}", grouppedWaveKey));
                                    }
                                    else
                                    {
                                        s_log.Info(string.Format("All pick lists are in the same wave: {0}", currentWaveKey));
                                    }

                                    break;
                                }
                            }
                        }

                        // Still true here when every wave key returned rows; the group then goes
                        // to a new wave because null is passed.
                        if (processAllPickLists)
                        {
                            int? grouppedWaveKey = GroupPickListsIntoWave(docEntriesInGroup, null);
                            s_log.Info(string.Format("Grouped picklists to wave {0}", grouppedWaveKey));
                        }
                        transactionScope.Complete();
                    }
                }
                catch (Exception ex)
                {
                    s_log.Error(ex);
                }
            }
        }

        /// <summary>
        /// Adds the pick lists to currentWaveKey, or to a new wave when it is null, inside its own
        /// scope with the connection enlisted; true is passed to AddPickListsToWave. Returns the
        /// wave key that call reports, or null when nothing was added or an error was logged.
        /// </summary>
        private int? GroupPickListsIntoWave(List<int> listOfPickLists, int? currentWaveKey)
        {
            int? grouppedWaveKey = null;
            try
            {
                using (TransactionScope transactionScope = TordeniaDbConnection.GetNewTransactionScope())
                {
                    Connection.EnlistTransaction(Transaction.Current);
                    if (listOfPickLists != null)
                    {
                        // grouppedWaveKey is still null at this point, so the test reduces to:
                        // more than one pick list, or no existing wave given. Example: one pick
                        // list with wave key 5 adds nothing and returns null, while one pick list
                        // with null goes to a new wave.
                        if (listOfPickLists.Count > 1 || (grouppedWaveKey == null && currentWaveKey == null))
                        {
                            grouppedWaveKey = new TordeniaWaveProvider(Connection).AddPickListsToWave(listOfPickLists, currentWaveKey, true);
                        }
                    }
                    transactionScope.Complete();
                }
            }
            catch (Exception ex)
            {
                s_log.Error(string.Empty, ex);
            }

            return grouppedWaveKey;
        }

        /// <summary>
        /// Handles every row of the view named by parameter PLR_PRSC. Each row gives Table, Column,
        /// Value and Code, and one UPDATE sets that column to that value on the row of that table
        /// whose Code matches.
        /// </summary>
        private void PickingRequirementsStatusChange(string whsCode, string cardCode, Dictionary<string, TordeniaParameterValue> parameters)
        {
            string viewName = TordeniaParameterValueProvider.GetParameterValue<string>(parameters, TordeniaExtensionParameterCodesWHD.PICK_LIST_ROBOT_PICKING_REQUIREMENTS_STATUS_CHANGE_VIEW_NAME);

            s_log.Info(string.Format("Picklist Robot - picking requirements status change view name: {0}", viewName));

            string query = SboCommands.GetQueryGetPickListRobotPickingRequirementsStatusChange(viewName, Connection.DbTool);

            using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, Connection))
            {
                string code;
                string columnName = null, columnValue = null, tableName = null;
                s_log.Info(string.Format("Number of picking requirements status change: {0}", rs.RecordCount));
                int rownumber = 0;

                while (!rs.EoF)
                {
                    try
                    {
                        s_log.InfoFormat("Picklist Robot - Creating picklists of sales orders/Warehouse tranfers requests - " + ++rownumber + " of " + rs.RecordCount);
                        code = rs.GetTypedValue<string>("Code");

                        columnName = rs.GetTypedValue<string>("Column");
                        columnValue = rs.GetTypedValue<string>("Value");
                        tableName = rs.GetTypedValue<string>("Table");

                        // Identifiers are wrapped in double quotes and values in single quotes,
                        // with embedded quotes doubled by the helpers below. A null from the view
                        // becomes an empty string in the text.
                        query = string.Format("Update \"{0}\" set \"{1}\"='{2}' where \"Code\" = '{3}'", EscapeIdentifier(tableName), EscapeIdentifier(columnName), EscapeLiteral(columnValue), EscapeLiteral(code));

                        s_log.Info(string.Format("change status for code: {0}", code));
                        // Each update runs in its own scope, so a failing row is logged and the
                        // remaining rows still run.
                        using (TransactionScope transactionScope = TordeniaDbConnection.GetNewTransactionScope())
                        {
                            Connection.EnlistTransaction(Transaction.Current);
                            SboRecordsetHelper.RunQueryNoReturn(s_log, query, Connection);
                            transactionScope.Complete();
                        }
                    }
                    catch (Exception ex)
                    {
                        s_log.Error(ex);
                    }
                    rs.MoveNext();
                }
            }
        }

        /// <summary>
        /// Doubles embedded double quotes for use inside a quoted identifier, so a"b becomes a""b;
        /// null stays null.
        /// </summary>
        private static string EscapeIdentifier(string value)
        {
            return value == null ? null : value.Replace("\"", "\"\"");
        }

        /// <summary>
        /// Doubles embedded single quotes for use inside a quoted literal, so it's becomes it''s;
        /// null stays null.
        /// </summary>
        private static string EscapeLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
        #endregion

        /// <summary>
        /// String labels for the robot's four steps: proposals, pick lists, picking requirements
        /// and waves.
        /// </summary>
        public static class Grouping
        {
            public const string Proposals = "Proposals";

            public const string PickLists = "Pick lists";

            public const string PickingRequirements = "Picking Requirements";

            public const string Waves = "Waves";
        }

        /// <summary>
        /// Parameter identifiers of the robot extension. Each one is the ExtCode WHD_PLRB, a dot,
        /// and a parameter code the step methods read, for example PLR-CP for the proposal flag.
        /// </summary>
        public static class IDs
        {
            public const string ExtCode = "WHD_PLRB";

            public const string ExtParamCreateProposalsViewName = "WHD_PLRB.PLR-CPVN";

            public const string ExtParamCreateProposalsViewOrderBy = "WHD_PLRB.PLR-CPOB";

            public const string ExtParamCreateProposals = "WHD_PLRB.PLR-CP";

            public const string ExtParamCreatePickListViewName = "WHD_PLRB.PLR-CPLV";

            public const string ExtParamCreatePicklistsViewOrderBy = "WHD_PLRB.PLR-CPLO";

            public const string ExtParamCreatePickLists = "WHD_PLRB.PLR-CPL";

            /// <summary>
            /// Uses an underscore, matching
            /// TordeniaExtensionParameterCodesWHD.PICK_LIST_ROBOT_PICKING_REQUIREMENTS_STATUS_CHANGE_VIEW_NAME,
            /// while the other codes use a hyphen.
            /// </summary>
            public const string ExtParamPickingRequirementStatusChangeViewName = "WHD_PLRB.PLR_PRSC";

            public const string ExtParamGroupIntoWavesViewName = "WHD_PLRB.PLR-GIWV";

            public const string ExtParamCreateWaves = "WHD_PLRB.PLR-CW";
        }
    }
}
