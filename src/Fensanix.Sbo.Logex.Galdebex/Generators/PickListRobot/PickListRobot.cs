/*
 * Creates pick lists for open warehouse transfer requests and then gathers them into waves.
 * PerformPickListRobot first runs CreateProposals, which reads the open requests and generates
 * pick list proposals for each request, either whole or in batches of a configured line count,
 * then turns each proposal into a pick list through CreatePickListsFromProposals. Then, only when
 * no card code is given, it reads the pick lists to group and splits them into consecutive groups
 * by target warehouse, target location and accumulated quantity. Each group that needs it goes to
 * the wave provider. Each database step enlists the shared Connection in a fresh transaction
 * scope, and each stage logs its errors rather than rethrowing them.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Common;
using System.Reflection;
using System.Transactions;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Sbo.Logex.Data.Generators.PickListRobot;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Galdebex.BusinessObjects.Definitions;

namespace Fensanix.Sbo.Logex.Galdebex.Generators.PickListRobot
{
    /// <summary>
    /// Creates picklists (only picklists) and then groups them into waves.
    /// </summary>
    public class PickListRobot : SboProvider, IPickListRobot
    {
        #region Constructors and destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="PickListRobot"/> class.
        /// </summary>
        public PickListRobot()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PickListRobot"/> class.
        /// </summary>
        /// <param name="conn">The conn.</param>
        public PickListRobot(TordeniaDbConnection conn)
        {
            // Every query, transaction enlistment and provider below works through this
            // connection.
            Connection = conn;
        }

        #endregion

        #region Implementations of IPickListRobot

        // -----------------------------------------------
        // ---------- TORDENIA DOCS AND AUTOMATED WORK --------
        // -----------------------------------------------

        /// <summary>
        /// Creates the pick lists for the open warehouse transfer requests and groups them into waves.
        /// </summary>
        /// <param name="tordeniaWarehouseCode">The TORDENIA warehouse code.</param>
        /// <param name="cardCode">The card code.</param>
        /// <param name="parameters">The parameters.</param>
        public void PerformPickListRobot(string tordeniaWarehouseCode, string cardCode, TordeniaDictionary<string, TordeniaParameterValue> parameters)
        {
            Collection<int> goodsReceiptsChanged = new Collection<int>();
            Collection<int> goodsReceiptsAffected = new Collection<int>();

            s_log.Info("* PerformPickListRobot");

            // Errors from proposal creation are logged and swallowed so that the wave grouping
            // below still runs.
            try
            {
                s_log.Info("* CreateProposals");
                CreateProposals(parameters);

                s_log.Info("* CreatePicklists");

            }
            catch (Exception exc)
            {
                s_log.Error("", exc);
            }

            // GROUP PICK LISTS INTO WAVES ...
            //
            if (string.IsNullOrEmpty(cardCode))
            {
                // Reached only when cardCode is null or empty, so a call with a card code ends
                // after proposal creation.
                PerformPickListRobot_GroupPickListsFromStockTransfersIntoWave(parameters);
            }
            s_log.Info("* PerformPickListRobot - Done.");
        }

        #endregion

        #region Private helper methods

        /// <summary>
        /// Groups the pick lists from stock transfers into waves, logging any error.
        /// </summary>
        /// <param name="parameters">The parameters.</param>
        private void PerformPickListRobot_GroupPickListsFromStockTransfersIntoWave(TordeniaDictionary<string, TordeniaParameterValue> parameters)
        {
            // Catching here keeps a grouping failure from propagating out of PerformPickListRobot.
            try
            {
                s_log.Info("* GroupPickListsFromStockTransfersIntoWave");
                GroupPickListsFromStockTransfersIntoWave(parameters);
            }
            catch (Exception exc)
            {
                s_log.Error("", exc);
            }
        }

        /// <summary>
        /// Walks the rows of the grouping query in order and closes a group whenever the target
        /// warehouse or location changes or the accumulated quantity would pass the configured
        /// maximum. A closed group is passed to GroupPickListsIntoWave only when its rows carry
        /// different wave keys or its shared wave also holds other pick lists. The whole walk runs
        /// in one transaction scope that is completed at the end.
        /// </summary>
        private void GroupPickListsFromStockTransfersIntoWave(TordeniaDictionary<string, TordeniaParameterValue> parameters)
        {
            using (var scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                Connection.EnlistTransaction(Transaction.Current);
                // With the default of 0, any row with a positive quantity exceeds the limit, so
                // each such row closes the group before it.
                int MaxLinesInPickList = TordeniaParameterValueProvider.GetParameterValue<int>(parameters, TordeniaExtensionParameterCodesPAR.PICKLIST_ROBOT_MAX_lINES, 0);
                string sql = SboCommands.GetAllPickListFromStockTransfersToGroup(Connection.DbCultureInfo);

                //Grouping "knobs" - these determine if we should process the previous group
                string currWarehouse = null;
                string currWaveLocation = null;
                // -1 is treated as no wave: it skips the other-pick-lists check and is turned into
                // null when passed to GroupPickListsIntoWave.
                int currWaveKey = -1;
                bool shouldGroupIntoWave = false;//only true if at least one picklist is not connected to a wave (do we have anything to do)
                //For picklists
                int currQuantity = 0;
                // Distinct pick list DocEntries of the group being built; a pick list on several
                // rows adds its quantity each time but is listed once.
                Collection<int> currDocEntries = new Collection<int>();
                using (var rs = SboRecordsetHelper.RunQuery(s_log, sql, Connection))
                {
                    // The first row seeds the group keys, so the first loop pass does not see a
                    // change of warehouse or location.
                    if (!rs.EoF)
                    {
                        currWarehouse = rs.GetTypedValue<string>("MoveToWarehouse");
                        currWaveKey = rs.GetTypedValue<int>("WaveKey");
                        currWaveLocation = rs.GetTypedValue<string>("MoveToLocationCode");
                    }
                    while (!rs.EoF)
                    {
                        // Example with a maximum of 10 and rows of quantity 4, 5 and 3 for one
                        // warehouse and location: 4 gives 4, then 4+5=9 stays within 10, then
                        // 9+3=12 exceeds it, so the first two rows form a group and the third
                        // starts a new one with quantity 3.
                        if (currWarehouse != rs.GetTypedValue<string>("MoveToWarehouse") ||
                            currWaveLocation != rs.GetTypedValue<string>("MoveToLocationCode") ||
                            currQuantity + rs.GetTypedValue<int>("Quantity") > MaxLinesInPickList)
                        {
                            //We have the Assembly of 1 pick list only, and our new pick list would be assembled eventuelly from multiple assemblies or has different warehouse or wave location
                            //This is the time to process the one we already have ...
                            if (currDocEntries.Count > 0)
                            {
                                bool hasOtherPickListsInWave = false;
                                //Check if it has to be grouped first (this would mean that the pick list was already connected to a wave, so there is no point in processing it)
                                if (!shouldGroupIntoWave && currWaveKey != -1)
                                {
                                    // Reached only when every row of the group shared one wave key
                                    // other than -1; a hit means that wave also holds pick lists
                                    // outside this group, so the group is passed on with null
                                    // instead of its wave key.
                                    sql = SboCommands.GetOtherPickListsInWave(currWaveKey, currDocEntries, Connection.DbCultureInfo);
                                    using (var rsFwd = SboRecordsetHelper.RunQuery(s_log, sql, Connection))
                                    {
                                        if (!rsFwd.EoF)
                                        {
                                            hasOtherPickListsInWave = true;
                                            shouldGroupIntoWave = true;//for a waveKey 1000 there were 2000, so we have to fix here ...
                                        }
                                    }

                                }
                                //Processing
                                if (shouldGroupIntoWave)
                                {
                                    // The wave key passed on is null when other pick lists share
                                    // the wave or when the first row's key is -1; otherwise it is
                                    // the key of the group's first row.
                                    GroupPickListsIntoWave(currDocEntries, !hasOtherPickListsInWave ? (currWaveKey == -1 ? null : currWaveKey) : null);
                                }
                                //Resetting
                                currDocEntries.Clear();
                                // The reset happens only for a non-empty group and re-seeds the
                                // keys from the current row, which is then added below as the
                                // first member of the new group.
                                shouldGroupIntoWave = false;
                                currWarehouse = rs.GetTypedValue<string>("MoveToWarehouse");
                                currWaveKey = rs.GetTypedValue<int>("WaveKey");
                                currWaveLocation = rs.GetTypedValue<string>("MoveToLocationCode");
                                currQuantity = 0;
                            }
                        }


                        //Grouping
                        currQuantity += rs.GetTypedValue<int>("Quantity");
                        int thisPickListDocEntry = rs.GetTypedValue<int>("DocEntry");
                        if (!currDocEntries.Contains(thisPickListDocEntry))
                        {
                            currDocEntries.Add(thisPickListDocEntry);
                        }
                        // Any row whose wave key differs from the group's first row marks the
                        // group for grouping, including a row with a key when the first row had
                        // -1.
                        if (currWaveKey != rs.GetTypedValue<int>("WaveKey"))
                        {
                            shouldGroupIntoWave = true;
                        }
                        rs.MoveNext();
                    }
                    //Processing normal - in this case we have the same assembly for multiple picklists
                    if (currDocEntries.Count > 1)
                    {
                        // The last group is handled like the groups closed in the loop, except
                        // that it is considered only when it holds at least two pick lists.
                        bool hasOtherPickListsInWave = false;
                        //Check if it has to be grouped first (this would mean that the pick list was already connected to a wave, so there is no point in processing it)
                        if (!shouldGroupIntoWave && currWaveKey != -1)
                        {
                            sql = SboCommands.GetOtherPickListsInWave(currWaveKey, currDocEntries, Connection.DbCultureInfo);
                            using (var rsFwd = SboRecordsetHelper.RunQuery(s_log, sql, Connection))
                            {
                                if (!rsFwd.EoF)
                                {
                                    hasOtherPickListsInWave = true;
                                    shouldGroupIntoWave = true;//for a waveKey 1000 there were 2000, so we have to fix here ...
                                }
                            }

                        }
                        //Processing
                        if (shouldGroupIntoWave)
                        {
                            GroupPickListsIntoWave(currDocEntries, !hasOtherPickListsInWave ? (currWaveKey == -1 ? null : currWaveKey) : null);
                        }
                    }
                }
               

                // Reached only if the walk raised no exception; otherwise the scope is left
                // uncompleted and the exception reaches the catch in the wrapper method.
                scope.Complete();
            }
        }

        /// <summary>
        /// Adds the given pick lists to a wave through TordeniaWaveProvider in its own transaction
        /// scope and returns the provider's result. A null or empty list only completes the scope.
        /// Any exception is logged and yields null, so one failing group does not stop the caller's
        /// walk.
        /// </summary>
        private int? GroupPickListsIntoWave(Collection<int> listOfPickLists, int? currentWaveKey)
        {
            int? result = null;
            try
            {
                using (var scope = TordeniaDbConnection.GetNewTransactionScope())
                {
                    Connection.EnlistTransaction(Transaction.Current);
                    if (listOfPickLists != null && listOfPickLists.Count > 0)
                    {
                        var prov = new TordeniaWaveProvider(Connection);
                        result = prov.AddPickListsToWave(listOfPickLists, currentWaveKey, true);
                    }
                    scope.Complete();
                }
            }
            catch (Exception exc)
            {
                s_log.Error("", exc);
            }

            return result;
        }

        /// <summary>
        /// Creates pick list proposals and pick lists for the open warehouse transfer requests.
        /// </summary>
        /// <param name="parameters">The parameters.</param>
        private void CreateProposals(TordeniaDictionary<string, TordeniaParameterValue> parameters)
        {
            // One proposal provider is reused for every request and every batch.
            var pickProvider = new TordeniaPickListProposalProvider(Connection);
            Collection<int> currentProposalsList = new Collection<int>();
            // Maps each request DocEntry to the warehouse code on its first row; later rows for
            // the same entry are ignored.
            Dictionary<int, string> entriesAndTargetWhs = new Dictionary<int, string>();

            int MaxLinesInPickList = 0;
            // At 0, the default, each whole request gets its proposals in one call; a positive
            // value splits the request's open lines into batches of that size.
            MaxLinesInPickList = TordeniaParameterValueProvider.GetParameterValue<int>(parameters, TordeniaExtensionParameterCodesPAR.PICKLIST_ROBOT_MAX_lINES, 0);
            string sqlQuery = SboCommands.GetOpenWhsTransfer(Connection.DbTool);
            using (var robotOptions = SboRecordsetHelper.RunQuery(s_log, sqlQuery, Connection))
            {
                while (!robotOptions.EoF)
                {
                    // Only rows with this object type are collected; the same type code is given
                    // to each DocumentRef below.
                    if (robotOptions.GetTypedValue<string>("ObjType") == "1250000001")
                    {
                        int entry = robotOptions.GetTypedValue<int>("DocEntry");
                        string whsCode = robotOptions.GetTypedValue<string>("TordeniaWhsCode");
                        if (!entriesAndTargetWhs.ContainsKey(entry))
                        {
                            entriesAndTargetWhs.Add(entry, whsCode);
                        }
                    }
                    robotOptions.MoveNext();
                }
            }
            // Each request is processed independently: the catch at the end logs its failure and
            // the loop moves on to the next entry.
            foreach (KeyValuePair<int, string> pair in entriesAndTargetWhs)
            {
                Collection<DocumentRef> documents = new Collection<DocumentRef>();
                Collection<int> goodsReceiptsNeedingPicklist = new Collection<int>();
                List<DocumentLineRef> lines = new List<DocumentLineRef>();

                documents.Add(new DocumentRef("1250000001", pair.Key));
                try
                {
                    // The whole request runs in one transaction scope, so its proposals and their
                    // pick lists are created together.
                    if (MaxLinesInPickList == 0)
                    {
                        using (var scope = TordeniaDbConnection.GetNewTransactionScope())
                        {
                            Connection.EnlistTransaction(Transaction.Current);
                            goodsReceiptsNeedingPicklist = pickProvider.GeneratePickListProposalsForWarehouseTransferRequests(documents, pair.Value, null, null, null);
                            CreatePickListsFromProposals(goodsReceiptsNeedingPicklist);
                            scope.Complete();
                        }
                    }
                    else
                    {

                        int i;
                        // Reads the open lines of this request only; each one becomes a line
                        // reference typed as a stock transfer request.
                        sqlQuery = SboCommands.GetOpenWhsTransferLines(pair.Key, Connection.DbTool);
                        Collection<int> listOfWhsTransferWithDifferentUseKeys = new Collection<int>();
                        using (var rsGetOpenDocs = SboRecordsetHelper.RunQuery(s_log, sqlQuery, Connection))
                        {
                            while (!rsGetOpenDocs.EoF)
                            {
                                i = rsGetOpenDocs.GetTypedValue<int>("DocEntry");
                                int lineNum = rsGetOpenDocs.GetTypedValue<int>("LineNum");
                                SboObjectType doctype = SboObjectType.StockTransferRequest;
                                lines.Add(new DocumentLineRef(doctype, i, lineNum));
                                // Example with a maximum of 10 and 25 open lines: two batches of
                                // 10 are sent here as the count is reached, and the remaining 5
                                // are sent by the block after the loop, each batch in its own
                                // transaction scope.
                                if (lines.Count == MaxLinesInPickList)
                                {
                                    using (var scope = TordeniaDbConnection.GetNewTransactionScope())
                                    {
                                        Connection.EnlistTransaction(Transaction.Current);

                                        goodsReceiptsNeedingPicklist = pickProvider.GeneratePickListProposalsForWarehouseTransferRequests(documents, lines, pair.Value, null, null, null);
                                        CreatePickListsFromProposals(goodsReceiptsNeedingPicklist);
                                        // Clearing after each batch restarts the count, so the
                                        // equality test fires again for every further full batch.
                                        lines.Clear();
                                        scope.Complete();
                                    }
                                }
                                rsGetOpenDocs.MoveNext();
                            }
                            // Sends the lines left over when the line count is not a multiple of
                            // the maximum.
                            if (lines.Count > 0)
                            {
                                using (var scope = TordeniaDbConnection.GetNewTransactionScope())
                                {
                                    Connection.EnlistTransaction(Transaction.Current);

                                    goodsReceiptsNeedingPicklist = pickProvider.GeneratePickListProposalsForWarehouseTransferRequests(documents, lines, pair.Value, null, null, null);
                                    CreatePickListsFromProposals(goodsReceiptsNeedingPicklist);
                                    lines.Clear();
                                    scope.Complete();
                                }
                            }
                        }
                    }
                }
                catch (Exception exc)
                {
                    s_log.Error(string.Format("Error when creating proposal for Whs transfer with entry {0}", pair.Key), exc);
                }
            }
        }

        /// <summary>
        /// Turns each proposal into a pick list with a separate GeneratePickListWave call and logs
        /// and skips failures. It returns the first entry of each non-empty result, in proposal
        /// order.
        /// </summary>
        private Collection<int> CreatePickListsFromProposals(Collection<int> listOfProposals)
        {
            Collection<int> pickListWave = new Collection<int>();
            var waveProv = new TordeniaPickListProvider(Connection);
            Collection<int> listWithSingleProposal = new Collection<int>();
            foreach (int proposalDocEntry in listOfProposals)
            {
                try
                {
                    listWithSingleProposal = waveProv.GeneratePickListWave(new Collection<int>() { proposalDocEntry });
                }
                catch (Exception exc)
                {
                    s_log.Error(string.Format("Error when creating pick list for proposal with entry {0}", proposalDocEntry), exc);
                    // The empty result makes the check below skip this proposal instead of reusing
                    // the previous proposal's result.
                    listWithSingleProposal = new Collection<int>();
                }
                if (listWithSingleProposal.Count > 0)
                {
                    pickListWave.Add(listWithSingleProposal[0]);
                }
                // create one picklist per proposal. if we would want to do that in one transaction, we should create a list with entries and do "GetTypedValue<int>("AbsEntry");" for the firstline/first row.
            }
            return pickListWave;
        }

        private void PrintPickLists(Collection<int> listOfPickList, Dictionary<string, TordeniaParameterValue> parameters)
        {
        }
        #endregion

        #region Private fields

        /// <summary>
        /// One logger shared by all instances, named after the declaring type found through
        /// reflection.
        /// </summary>
        private static readonly Foundation.Diagnostics.ILog s_log = Foundation.Diagnostics.LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion

        /// <summary>
        /// Codes for this extension and its max-lines parameter; the extension code matches
        /// TordeniaExtensionCodesPAR.PICKLIST_ROBOT.
        /// </summary>
        public static class IDs
        {
            public const string ExtCode = "PAR_PLRB";
            /// <summary>
            /// Joins ExtCode and the max-lines parameter code with a dot; the grouping and proposal
            /// methods read the plain parameter code instead.
            /// </summary>
            public const string ExtParamMaxLines = "PAR_PLRB.PAR_PRML";
        }
    }
}
