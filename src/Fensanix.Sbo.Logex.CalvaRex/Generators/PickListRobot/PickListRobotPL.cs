/*
 * Turns open sales order lines into picklist proposals and then into picklists, waves and Kardex
 * exports, running one fixed chain of stages on the inherited Connection. Stages pass work to one
 * another only through the database: each stage reads its input from a view or query, and those
 * rows reflect what earlier stages wrote. Items are mostly processed in their own TransactionScope
 * with the Connection enlisted, so a failing proposal or picklist is rolled back, logged through
 * the shared static logger and skipped. Picking logistic units created from the volumetric
 * analysis are first tied to proposal lines. The split-up stage re-points them to new proposals,
 * and picklist creation copies them onto picklist lines, so the stage order matters.
 */
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Generators.PickListRobot;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.CalvaRex.DataObjects;
using Fensanix.Sbo.Logex.CalvaRex.Providers;
using SAPbobsCOM;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Transactions;

namespace Fensanix.Sbo.Logex.CalvaRex.Generators.PickListRobot
{
    /// <summary>
    /// Implements IPickListRobot on top of SboProvider. Every stage reads the Connection property,
    /// and the parameterless constructor does not assign it.
    /// </summary>
    public class PickListRobotPL : SboProvider, IPickListRobot
    {
        public PickListRobotPL()
        {
        }
        public PickListRobotPL(SboConnection conn)
        {
            Connection = conn;
        }

        /// <summary>
        /// Runs the stages in this exact order, because each stage's input query sees the rows
        /// written by the stages before it. Most stages catch and log their own errors, so a failed
        /// stage usually does not stop the later ones. The assign-types stage has no outer catch,
        /// so an error in its query leaves this method and skips the later stages. Only the
        /// parameters dictionary is passed on.
        /// </summary>
        public void PerformPickListRobot(string tordeniaWarehouseCode, string cardCode, TordeniaDictionary<string, TordeniaParameterValue> parameters)
        {
            PerformPickListRobot_Initialize();

            PerformPickListRobot_CreatePicklistProposalsForSalesOrders(parameters);

            PerformPickListRobot_AssignPicklistTypesToProposals(parameters);

            PerformPickListRobot_ReworkProposalsBasedOnVolumetricAnalysis(parameters);

            PerformPickListRobot_ProposalSplitUp(parameters);

            PerformPicklistRobot_CreatePicklists(parameters);

            PerformPicklistRobot_CreateWaves(parameters);

            PerformPicklistRobot_MakePicklistsReady(parameters);

            PerformPicklistRobot_KardexPickingRequest_ExportPicklists(parameters);

            s_log.Info("End of robot");
        }

        /// <summary>
        /// Loads the configured picklists-per-wave size for each picklist type and fetches
        /// picklists of those types whose wave still holds an open picklist. Waves that already
        /// have exactly the configured size are left alone. The remaining picklists are ordered by
        /// due date and cut into chunks of that size, and each chunk of two or more gets a new
        /// wave. Example with size 3: waves holding 3, 1 and 1 picklists leave the first wave
        /// untouched, and the two single picklists form a new wave.
        /// </summary>
        private void PerformPicklistRobot_CreateWaves(TordeniaDictionary<string, TordeniaParameterValue> parameters)
        {
            try
            {
                s_log.Info("Start creating waves");

                // The query returns one row per picklist type that has wave grouping configured,
                // with U_NumOfPlPerWave as the target number of picklists per wave.
                var picklistTypesWithGroupingBySql = SboCommands.GetPickListTypesWithGrouping(Connection.DbCultureInfo, Connection.DbTool);

                TordeniaDictionary<string, int> waveGroupingByPicklistTypes = new TordeniaDictionary<string, int>();

                using (var rs = SboRecordsetHelper.RunQuery(
                    s_log,
                    picklistTypesWithGroupingBySql,
                    Connection))
                {
                    while (!rs.EoF)
                    {
                        var code = rs.GetTypedValue<string>("Code");
                        var numOfPicklists = rs.GetTypedValue<int>("U_NumOfPlPerWave");

                        waveGroupingByPicklistTypes.Add(code, numOfPicklists);
                        rs.MoveNext();
                    }
                }

                // The logged keys are the picklist types that will be considered for wave
                // grouping.
                var keys = string.Join(", ", waveGroupingByPicklistTypes.Keys.ToArray());
                s_log.Info("Grouping for picklist types " + keys + " ");

                var pickListProvider = new TordeniaPickListProvider(Connection);

                // An empty key list returns no picklists without querying, so the loop below does
                // nothing.
                var picklistsGroupedWithTypes = GetPickListsForWaveGrouping(pickListProvider, waveGroupingByPicklistTypes.Keys.ToList(), Connection.DbTool)
                        .
                        GroupBy(
                            pl => pl.PickListType).
                        ToList();

                foreach (var group in picklistsGroupedWithTypes)
                {
                    var pickListType = group.Key;
                    
                    // WaveKey has a value here, because the filter only returns picklists whose
                    // WaveKey is in the subquery's list. The dictionary lookup finds the type
                    // because the filter restricts PickListType to its keys. Whole waves whose
                    // picklist count equals the target are dropped, and the rest are flattened and
                    // sorted by DueDate.
                    var picklistsGroupedWithWaveKey = group.ToList().
                        GroupBy(
                            pl => pl.WaveKey.Value).
                        Where(
                            waveGroup => waveGroup.Count() != waveGroupingByPicklistTypes[pickListType]).
                        SelectMany(
                            groupItems => groupItems.ToList()).
                        OrderBy(
                            pl => pl.DueDate);

                    // Makes consecutive groups of the target size, and the last one may be
                    // shorter. For example, 7 picklists with size 3 give groups of 3, 3 and 1.
                    var pickListChunks = picklistsGroupedWithWaveKey
                        .ToList()
                        .Chunk(waveGroupingByPicklistTypes[pickListType])
                        .ToList();

                    foreach (var pickLists in pickListChunks)
                    {
                        // Used only to name the picklist type in the error message.
                        var waveInstance = pickLists[0];

                        // A group of one picklist is not regrouped and keeps its current wave.
                        if (pickLists.Count > 1)
                        {
                            var pickListWaveString = string.Join(", ", pickLists.Select(pl => pl.DocEntry));

                            s_log.Info("Grouping picklists (" + pickListWaveString + ") to wave");
                            
                            try
                            {
                                // Distinct removes any doc entry that appears twice before the
                                // wave provider is called.
                                var plForWaveCreation = pickLists.Select(x => x.DocEntry.Value).Distinct().ToList();
                                int? waveKey;

                                // The wave provider's writes join this scope through the enlisted
                                // Connection, so they commit only when Complete runs. An exception
                                // skips Complete, and disposal rolls the work back.
                                using (var transactionScope = TordeniaDbConnection.GetNewTransactionScope())
                                {
                                    this.Connection.EnlistTransaction(Transaction.Current);

                                    // A null waveKey is passed, and the returned key is only used
                                    // in the log line below.
                                    waveKey = new TordeniaWaveProvider(this.Connection).AddPickListsToWave(plForWaveCreation, waveKey: null, throwOnOldWaveLocked: true);

                                    transactionScope.Complete();
                                }

                                s_log.Info($"Grouped picklists to wave {waveKey} for {plForWaveCreation.Count} picklists: {pickListWaveString}");
                            }
                            catch (Exception exc)
                            {
                                // A failure is logged for this chunk only, and the remaining
                                // chunks and types are still processed.
                                s_log.Error("Making wave for " + waveInstance.PickListType +  " ready failed with error: ", exc);
                            }
                        }
                        else
                        {
                            s_log.Info($"Picklist  ({pickLists[0].DocEntry}) was left in the wave");
                        }
                    }
                }

                s_log.Info("Stop creating waves");
            }
            catch (Exception exc)
            {
                s_log.Error("Stop creating waves with error: ", exc);
            }
        }

        /// <summary>
        /// Reads picklist doc entries from the view named by parameter PL_VWEXK, sorted by
        /// DocEntry, and exports each through the warehouse automation provider in that order.
        /// There is no per-picklist catch, so an exception stops the remaining exports and reaches
        /// the outer catch.
        /// </summary>
        private void PerformPicklistRobot_KardexPickingRequest_ExportPicklists(TordeniaDictionary<string, TordeniaParameterValue> parameters)
        {
            try
            {
                s_log.Info("Start Kardex picking request - exporting picklists");

                // No default view name is supplied for this parameter, unlike PL_VWPLP and
                // PL_CPSU.
                var viewNameForPickListDocEntries = TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "PL_VWEXK");

                var queryBuilder = Connection.DbTool.GetQueryBuilder();
                _ = queryBuilder.
                    Select.EscColumnName("DocEntry").CRLF.
                    From.EscTableName(viewNameForPickListDocEntries).
                    OrderBy.EscColumnName("DocEntry");

                var sql = queryBuilder.ToString();

                // Doc entries are collected first, so the recordset is closed before any export
                // starts.
                var pickListsForKardexPickingRequest = new List<int>();
                using (var rs = SboRecordsetHelper.RunQuery(
                    s_log,
                    sql,
                    Connection))
                {
                    while (!rs.EoF)
                    {
                        var docEntry = rs.GetTypedValue<int>("DocEntry");

                        pickListsForKardexPickingRequest.Add(docEntry);

                        rs.MoveNext();
                    }
                }

                var warehouseAutomationProvider = new TordeniaOseWarehouseAutomationProvider(Connection);

                foreach (var pickListDocEntry in pickListsForKardexPickingRequest)
                {
                    s_log.Info(string.Format("Start Kardex picking request - exporting picklist {0}", pickListDocEntry));

                    warehouseAutomationProvider.ExportPickList(pickListDocEntry, null, true);

                    s_log.Info(string.Format("Stop Kardex picking request - exporting picklist {0}", pickListDocEntry));
                }

                s_log.Info("Stop Kardex picking request - exporting picklists");
            }
            catch (Exception exc)
            {
                s_log.Error("Stop Kardex picking request - exporting picklists with error: ", exc);
            }
        }

        /// <summary>
        /// Fetches picklists with status A or N whose type is not KARDEX and makes each one ready
        /// in its own transaction. A failure is logged for that picklist, and the others continue.
        /// </summary>
        private void PerformPicklistRobot_MakePicklistsReady(TordeniaDictionary<string, TordeniaParameterValue> parameters)
        {
            try
            {
                s_log.Info("Start making picklists ready");

                var pickListProvider = new TordeniaPickListProvider(Connection);

                var notReadyOrPartiallyReadyPickLists = GetNotReadyOrPartiallyReadyPickLists(pickListProvider);

                foreach (var pickList in notReadyOrPartiallyReadyPickLists)
                {
                    try
                    {
                        s_log.Info($"Making picklist {pickList.DocEntry} ready started");

                        using (var transactionScope = TordeniaDbConnection.GetNewTransactionScope())
                        {
                            this.Connection.EnlistTransaction(Transaction.Current);

                            pickListProvider.MakePicklistReady(pickList);

                            transactionScope.Complete();
                        }

                        s_log.Info($"Making picklist {pickList.DocEntry} ready succeeded");
                    }
                    catch (Exception exc)
                    {
                        s_log.Error($"Making picklist {pickList.DocEntry} ready failed with error: ", exc);
                    }
                }

                s_log.Info("Stop making picklists ready");
            }
            catch (Exception exc)
            {
                s_log.Error("Stop making picklists ready with error: ", exc);
            }
        }

        /// <summary>
        /// Builds the filter "PickListType IN (types) AND WaveKey IN (waves having a picklist with
        /// status N and one of these types)". This returns every picklist of those types in such a
        /// wave, whatever its own status. For example, if wave 5 holds picklist 10 with status N
        /// and picklist 11 with another status, both are returned.
        /// </summary>
        private List<TordeniaPickList> GetPickListsForWaveGrouping(TordeniaPickListProvider pickListProvider, List<string> pickListTypes, DbTool dbTool)
        {
            // Returns early so that no IN list with zero values is written into the SQL.
            if (pickListTypes.Count == 0)
            {
                return new List<TordeniaPickList>();
            }

            var picklistsForWaveFilter = Connection.DbTool.
                GetQueryBuilder().
                EscColumnName("PickListType").In.Append(" ( ").Append(SqlCommandHelper.FormatColumnValue(pickListTypes, dbTool.CultureInfo)).Append(" ) ").
                And.EscTableName("WaveKey").In.Append(" ( ").
                    Select.EscTableName("WaveKey").From.EscTableName("TORDENIA_PLHE").
                        Where.EscColumnName("PickListStatus").Eq.Append('N').
                        And.EscColumnName("PickListType").In.Append(" ( ").Append(SqlCommandHelper.FormatColumnValue(pickListTypes, dbTool.CultureInfo)).Append(" ) ").
                        Append(" ) ");

            return GetPickListsByFilter(pickListProvider, picklistsForWaveFilter);
        }

        /// <summary>
        /// Loads the picklist business objects that match the where clause into a new list, passing
        /// "DocEntry" as the ordering column.
        /// </summary>
        private static List<TordeniaPickList> GetPickListsByFilter(TordeniaPickListProvider pickListProvider, string filter)
        {
            var bos = new List<TordeniaPickList>();

            pickListProvider.GetBOsByWhereClause(
                s_log,
                filter,
                "DocEntry",
                0,
                false,
                bos,
                true);
            return bos;
        }

        /// <summary>
        /// The filter keeps status A or N and excludes the KARDEX type; Kardex picklists are
        /// handled by the export stage instead.
        /// </summary>
        private List<TordeniaPickList> GetNotReadyOrPartiallyReadyPickLists(TordeniaPickListProvider pickListProvider)
        {
            var picklistsForMarkingReady = Connection.DbTool.
                GetQueryBuilder().
                EscColumnName("PickListStatus").In.Append(" ( ").Append('A').Comma.Append('N').Append(" ) ").
                And.EscColumnName("PickListType").NotEq.String_("KARDEX");

            return GetPickListsByFilter(pickListProvider, picklistsForMarkingReady);
        }

        /// <summary>
        /// Reads proposal doc entries from the view named by PL_VWPLP, or
        /// PICKLIST_ROBOT_VIEW_PROPOSALS_TO_PICKLIST by default. For each proposal, in one
        /// transaction, it generates the picklists, copies the proposal's picking logistic units
        /// onto picklist lines and stores carrier counts in the picklist header.
        /// </summary>
        private void PerformPicklistRobot_CreatePicklists(TordeniaDictionary<string, TordeniaParameterValue> parameters)
        {
            try
            {
                s_log.Info("Start creating PickLists");

                var pickListProvider = new TordeniaPickListProvider(Connection);
                var picklingLogisticUnitProvider = new TordeniaPickingLogisticUnitProvider(Connection);

                var generatedPickListWithViewName = TordeniaParameterValueProvider.GetParameterValue(parameters, "PL_VWPLP", "PICKLIST_ROBOT_VIEW_PROPOSALS_TO_PICKLIST");
                var queryBuilder = Connection.DbTool.GetQueryBuilder();
                _ = queryBuilder.Select.EscColumnName("DocEntry").CRLF.From.EscTableName(generatedPickListWithViewName);

                // The recordset stays open while each row's transaction runs.
                using (var rs = SboRecordsetHelper.RunQuery(s_log, queryBuilder.ToString(), Connection))
                {
                    while (!rs.EoF)
                    {
                        try
                        {
                            using (var transactionScope = TordeniaDbConnection.GetNewTransactionScope())
                            {
                                this.Connection.EnlistTransaction(Transaction.Current);

                                // Read inside the try, so a bad row is logged and the loop still
                                // advances at MoveNext.
                                var pickListProposalDocEntry = rs.GetTypedValue<int>("DocEntry");

                                s_log.InfoFormat("Create PickList for proposal: {0}", pickListProposalDocEntry);

                                Collection<int> docEntries = pickListProvider.GeneratePickListWave(new Collection<int>() { pickListProposalDocEntry });
                                foreach (var pickListDocEntry in docEntries)
                                {
                                    // Units are looked up by the proposal doc entry inside this
                                    // loop, so the query runs once for each picklist generated
                                    // from the proposal.
                                    var listOfUpdatedPilu = picklingLogisticUnitProvider.GetPickingLogisticUnitsForProposals(new List<int> { pickListProposalDocEntry });
                                    var pickList = pickListProvider.GetBO(pickListDocEntry);
                                    // Only the four listed carrier codes are counted, and any
                                    // other code adds nothing. For example, units SmallBox,
                                    // SmallBox and BigEnvelope give countSmallBox 2,
                                    // countBigEnvelope 1 and 0 for the other two.
                                    int countBigBox = 0, countSmallBox = 0, countBigEnvelope = 0, countSmallEnvelope = 0;
                                    foreach (var pilu in listOfUpdatedPilu)
                                    {
                                        // Each unit is written for the picklist before its carrier
                                        // is counted.
                                        AddPickingLogisticUnitForPickList(pickList, pilu, picklingLogisticUnitProvider);

                                        switch (pilu.LogisticCarrierCode)
                                        {
                                            case "SmallEnvelope":
                                                countSmallEnvelope++;
                                                break;
                                            case "BigEnvelope":
                                                countBigEnvelope++;
                                                break;
                                            case "SmallBox":
                                                countSmallBox++;
                                                break;
                                            case "BigBox":
                                                countBigBox++;
                                                break;
                                        }
                                    }

                                    // The counts are written inside the same transaction, so they
                                    // roll back with the picklist if a later step fails.
                                    var updatePickListHeaderSql = SboCommands.UpdatePickListHeaderUdfs(countBigBox, countSmallBox, countBigEnvelope, countSmallEnvelope, pickListDocEntry, Connection.DbTool);
                                    SboRecordsetHelper.RunQueryNoReturn(s_log, updatePickListHeaderSql, Connection);

                                    s_log.InfoFormat("Created PickList: {0} for proposal: {1}", pickListDocEntry, pickListProposalDocEntry);
                                }

                                transactionScope.Complete();
                            }
                        }
                        catch (Exception exc)
                        {
                            // The error is logged and printed to the console, and the next
                            // proposal row is still processed.
                            s_log.Error("", exc);
                            Console.WriteLine(exc);
                        }

                        // MoveNext sits outside the try so that a failed proposal cannot stall the
                        // loop.
                        rs.MoveNext();
                    }
                }

                s_log.Info("Stop creating PickLists");
            }
            catch (Exception exc)
            {
                s_log.Error("Stop creating PickLists with error: ", exc);
            }
        }

        /// <summary>
        /// Reads proposals from the view named by PL_CPSU, or the default
        /// TORDENIA_PICK_LIST_ROBOT_PROPOSAL_SPLIT_UP_PL, with their box count, type and envelope
        /// count. It then loads the picking logistic units of all those proposals in one query and
        /// splits each proposal. KARDEX proposals are limited to PL_KXPNU boxes (default 10) and
        /// all other types to PL_DYPNU boxes (default 6).
        /// </summary>
        private void PerformPickListRobot_ProposalSplitUp(TordeniaDictionary<string, TordeniaParameterValue> parameters)
        {
            try
            {
                s_log.Info("Start split up proposals");

                var viewNameForProposalsForSplitUp = TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "PL_CPSU", "TORDENIA_PICK_LIST_ROBOT_PROPOSAL_SPLIT_UP_PL");
                var sqlForProposalsForSplitUp = SboCommands.GetPickListProposalsForSplitUp(viewNameForProposalsForSplitUp, Connection.DbTool);

                TordeniaDictionary<int, ProposalSplitUpInfo> proposalsForSplitUpInfo = new TordeniaDictionary<int, ProposalSplitUpInfo>();

                using (var rs = SboRecordsetHelper.RunQuery(
                    s_log,
                    sqlForProposalsForSplitUp,
                    Connection))
                {
                    while (!rs.EoF)
                    {
                        var proposalForSplitUp = new ProposalSplitUpInfo();
                        proposalForSplitUp.NumberOfBoxes = rs.GetTypedValue<int>("NumberOfBoxes");
                        proposalForSplitUp.PickListProposalDocEntry = rs.GetTypedValue<int>("DocEntry");
                        proposalForSplitUp.PickListType = rs.GetTypedValue<string>("PickListType");
                        // AllEnvelope is true only when every box is an envelope. For example, 4
                        // boxes with CountEnvelope 4 gives true, and 4 with 3 gives false.
                        proposalForSplitUp.AllEnvelope = proposalForSplitUp.NumberOfBoxes == rs.GetTypedValue<int>("CountEnvelope");

                        proposalsForSplitUpInfo.Add(proposalForSplitUp.PickListProposalDocEntry, proposalForSplitUp);

                        rs.MoveNext();
                    }
                }

                if (proposalsForSplitUpInfo.Count > 0)
                {
                    var pickingLogisticUnitProvider = new TordeniaPickingLogisticUnitProvider(Connection);
                    // One query serves all proposals; SplitUpProposal filters the list by
                    // DocEntry.
                    var listOfPickingLogisticUnitInfo = pickingLogisticUnitProvider.GetPickingLogisticUnitsForProposals(proposalsForSplitUpInfo.Keys.ToList());

                    var dynamicNumberOfBoxes = TordeniaParameterValueProvider.GetParameterValue(parameters, "PL_DYPNU", 6);
                    var kardexNumberOfBoxes = TordeniaParameterValueProvider.GetParameterValue(parameters, "PL_KXPNU", 10);

                    foreach (var proposalToSplitUp in proposalsForSplitUpInfo.Keys)
                    {
                        SplitUpProposal(parameters, proposalToSplitUp, proposalsForSplitUpInfo[proposalToSplitUp], listOfPickingLogisticUnitInfo, dynamicNumberOfBoxes, kardexNumberOfBoxes, pickingLogisticUnitProvider);
                    }
                }
                else
                {
                    s_log.Info("No proposals found to split up");
                }

                s_log.Info("Stop split up proposals");
            }
            catch (Exception exc)
            {
                s_log.Error("Stop split up proposals with error: ", exc);
            }
        }

        /// <summary>
        /// Within one transaction, a proposal with no more boxes than the limit is only updated,
        /// getting type ENVELOPE if all its boxes are envelopes. Otherwise its units, sorted by
        /// carrier code, are copied into new proposals that each hold the lines of at most the
        /// limit number of units. The original proposal is then deleted. For example, 14 units with
        /// limit 6 give new proposals with 6, 6 and 2 units. Any exception rolls back the whole
        /// split of this proposal.
        /// </summary>
        private void SplitUpProposal(TordeniaDictionary<string, TordeniaParameterValue> parameters, int proposalDocEntry, ProposalSplitUpInfo proposalForSplitUp, List<TordeniaPickingLogisticUnit> listOfPickingLogisticUnitInfo, int dynamicNumberOfBoxes, int kardexNumberOfBoxes, TordeniaPickingLogisticUnitProvider piluProv)
        {
            var plpProv = new TordeniaPickListProposalProvider(Connection);
            string updateSql = null;

            try
            {
                using (var transactionScope = TordeniaDbConnection.GetNewTransactionScope())
                {
                    this.Connection.EnlistTransaction(Transaction.Current);

                    var numberOfPilusInProposal = dynamicNumberOfBoxes;

                    // The comparison is exact and case-sensitive, so only "KARDEX" selects the
                    // Kardex limit.
                    if (proposalForSplitUp.PickListType == "KARDEX")
                    {
                        numberOfPilusInProposal = kardexNumberOfBoxes;
                    }

                    // The decision uses NumberOfBoxes from the view, not the number of unit
                    // records loaded for the proposal.
                    if (proposalForSplitUp.NumberOfBoxes <= numberOfPilusInProposal)
                    {
                        s_log.InfoFormat("Proposal with doc entry {0} does not need to be split up. {1}",
                            proposalDocEntry,
                            proposalForSplitUp.AllEnvelope ? "Pick list type will be changed to:ENVELOPE" : "");

                        // The update runs with flag true and either ENVELOPE or a null type.
                        updateSql = SboCommands.UpdateProposalForSplitUp(
                            true,
                            proposalForSplitUp.AllEnvelope ? "ENVELOPE" : null,
                            proposalDocEntry,
                            Connection.DbTool);
                        SboRecordsetHelper.RunQueryNoReturn(s_log, updateSql, Connection);
                    }
                    else
                    {
                        // Sorting by carrier code keeps like carriers together across the new
                        // proposals, in the order BigBox, BigEnvelope, SmallBox, SmallEnvelope.
                        var listOfPickingLogisticUnitInfoOfAnalyzedProposal = listOfPickingLogisticUnitInfo
                            .Where(w => w.DocEntry == proposalDocEntry)
                            .OrderBy(o => o.LogisticCarrierCode).ToList();

                        TordeniaPickListProposal currentProposal = null;
                        int numberOfCurrentPilusInCurrentProposal = 0;

                        bool areAllPickingLogisticUnitsForEnvelopes = true;

                        List<TordeniaPickingLogisticUnit> listOfUpdatedPilu = new List<TordeniaPickingLogisticUnit>();

                        // The original proposal is loaded once, serves as the source for all
                        // cloned headers and lines, and is disposed after its deletion.
                        using (var plp = plpProv.GetBO(proposalDocEntry))
                        {
                            for (int i = 0; i < listOfPickingLogisticUnitInfoOfAnalyzedProposal.Count; i++)
                            {

                                var pilu = listOfPickingLogisticUnitInfoOfAnalyzedProposal[i];
                                // The unit is collected so that AddSplitUpProposal can re-point it
                                // to the new proposal's DocEntry.
                                listOfUpdatedPilu.Add(pilu);

                                if (currentProposal == null)
                                {
                                    currentProposal = GetNewProposal(plp, plpProv);
                                }

                                // The flag drops to false at the first non-envelope unit and is
                                // reset at the start of each new proposal.
                                if (areAllPickingLogisticUnitsForEnvelopes && !IsLogisticCarrierAnEnvelope(pilu.LogisticCarrierCode))
                                {
                                    areAllPickingLogisticUnitsForEnvelopes = false;
                                }

                                foreach (TordeniaPickingLogisticUnitLine plul in pilu.Lines)
                                {
                                    var newPlpLine = plpProv.GetNewAddedLine(currentProposal);

                                    // Throwing here skips Complete, so nothing of this split is
                                    // kept and the original proposal stays as it was.
                                    if (plp.Lines.FirstOrDefault(f => f.LineNum == plul.DocumentLineNum) == null)
                                    {
                                        throw new Exception(string.Format("Split up proposal {0}: Could not find line with number {1}. Cannot proceed with the split up.", proposalDocEntry, plul.DocumentLineNum));
                                    }

                                    newPlpLine.CloneDetailsFrom(plp.Lines.FirstOrDefault(f => f.LineNum == plul.DocumentLineNum));
                                    // The unit line now refers to the copied line in the new
                                    // proposal, or to -1 when the new line carries no number.
                                    plul.DocumentLineNum = newPlpLine.LineNum ?? -1;
                                }

                                numberOfCurrentPilusInCurrentProposal++;

                                // The chunk is full, so it is saved and the counters and envelope
                                // flag are reset for the next chunk.
                                if (numberOfCurrentPilusInCurrentProposal == numberOfPilusInProposal)
                                {
                                    AddSplitUpProposal(currentProposal, listOfUpdatedPilu, plp, areAllPickingLogisticUnitsForEnvelopes, plpProv, piluProv);

                                    listOfUpdatedPilu = new List<TordeniaPickingLogisticUnit>();
                                    numberOfCurrentPilusInCurrentProposal = 0;

                                    areAllPickingLogisticUnitsForEnvelopes = true;
                                    // A fresh empty proposal is created at once, which is why the
                                    // check after the loop needs a non-zero line count. For
                                    // example, with exactly 12 units and limit 6, the empty third
                                    // proposal is not saved.
                                    currentProposal = GetNewProposal(plp, plpProv);
                                }
                            }

                            if (currentProposal != null && currentProposal.Lines.Count > 0)
                            {
                                AddSplitUpProposal(currentProposal, listOfUpdatedPilu, plp, areAllPickingLogisticUnitsForEnvelopes, plpProv, piluProv);
                            }

                            s_log.InfoFormat("Deleting proposal with doc entry {0}", proposalDocEntry);

                            // The original proposal is deleted only after all split parts have
                            // been added.
                            plpProv.DeleteBO(plp);
                        }
                    }

                    transactionScope.Complete();
                }

                s_log.Info(string.Format("Finish split up proposal {0}", proposalDocEntry));
            }
            catch (Exception exc)
            {
                s_log.Error(string.Format("Split up proposal {0} failed with error: ", proposalDocEntry), exc);
            }
        }

        /// <summary>
        /// Only the codes SmallEnvelope and BigEnvelope count as envelopes, matched exactly; null
        /// or any other code returns false.
        /// </summary>
        private bool IsLogisticCarrierAnEnvelope(string logisticCarrierCode)
        {
            var isLogisticCarrierAnEnvelope = logisticCarrierCode == "SmallEnvelope" ||
                logisticCarrierCode == "BigEnvelope";

            return isLogisticCarrierAnEnvelope;
        }

        /// <summary>
        /// Saves one chunk as a new proposal; its type becomes ENVELOPE when every unit in the
        /// chunk is an envelope and is otherwise kept from the cloned header. The key returned by
        /// AddBO is converted to int and written into each unit of the chunk, then the split-up
        /// update runs for the new proposal with flag true and no type.
        /// </summary>
        private void AddSplitUpProposal(TordeniaPickListProposal currentProposal, List<TordeniaPickingLogisticUnit> listOfUpdatedPilu, TordeniaPickListProposal existingProposal, bool areAllPickingLogisticUnitsForEnvelopes, TordeniaPickListProposalProvider plpProv, TordeniaPickingLogisticUnitProvider piluProv)
        {
            if (areAllPickingLogisticUnitsForEnvelopes)
            {
                currentProposal.PickListType = "ENVELOPE";
            }

            int plpDocEntry = Convert.ToInt32(plpProv.AddBO(currentProposal));

            foreach (var pilu in listOfUpdatedPilu)
            {
                pilu.DocEntry = plpDocEntry;
                piluProv.UpdateBO(pilu, false, false);
            }

            var updateSql = SboCommands.UpdateProposalForSplitUp(
                true,
                null,
                plpDocEntry,
                Connection.DbTool);
            SboRecordsetHelper.RunQueryNoReturn(s_log, updateSql, Connection);

            s_log.InfoFormat("Split up proposal with doc entry {0}: New proposal has doc entry {1}", existingProposal.DocEntry, plpDocEntry);
        }

        /// <summary>
        /// Creates a new proposal business object whose details are cloned from the proposal being
        /// split; lines are added by the caller.
        /// </summary>
        private TordeniaPickListProposal GetNewProposal(TordeniaPickListProposal existingProposal, TordeniaPickListProposalProvider plpProv)
        {
            TordeniaPickListProposal newProposal = plpProv.GetNewBO();
            newProposal.CloneDetailsFrom(existingProposal);

            return newProposal;
        }

        /// <summary>
        /// Reads proposal doc entries from the view named by PL_VWVAN in DocEntry order and runs
        /// the volumetric analysis procedure for each one in its own transaction. Results are
        /// handled one GroupingNumber at a time: each pass takes the group of the first remaining
        /// result and creates one picking logistic unit from it. A failure rolls back that proposal
        /// only.
        /// </summary>
        private void PerformPickListRobot_ReworkProposalsBasedOnVolumetricAnalysis(TordeniaDictionary<string, TordeniaParameterValue> parameters)
        {
            try
            {
                s_log.Info("Start reworking proposals based on volumetric analysis");

                var viewNameForProposals = TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "PL_VWVAN");
                var queryBuilder = Connection.DbTool.GetQueryBuilder();
                _ = queryBuilder.Select.EscColumnName("DocEntry").CRLF.From.EscTableName(viewNameForProposals).OrderBy.EscColumnName("DocEntry");

                var sql = queryBuilder.ToString();

                var proposalsForDivision = new List<int>();
                using (var rs = SboRecordsetHelper.RunQuery(
                    s_log,
                    sql,
                    Connection))
                {
                    while (!rs.EoF)
                    {
                        var docEntry = rs.GetTypedValue<int>("DocEntry");

                        proposalsForDivision.Add(docEntry);

                        rs.MoveNext();
                    }
                }

                var proposalProvider = new TordeniaPickListProposalProvider(Connection);

                foreach (var proposalDocEntry in proposalsForDivision)
                {
                    try
                    {
                        using (var transactionScope = TordeniaDbConnection.GetNewTransactionScope())
                        {
                            this.Connection.EnlistTransaction(Transaction.Current);

                            var proposal = proposalProvider.GetBO(proposalDocEntry);

                            var volumetricAnalysisResults = GetVolumetricAnalysisResults(proposalDocEntry);

                            // Each pass removes at least the first remaining result, which belongs
                            // to its own group, so the loop always ends.
                            while (volumetricAnalysisResults.Count > 0)
                            {
                                var volumetricAnalysisResultsGroup = volumetricAnalysisResults
                                    .Where(res => res.GroupingNumber == volumetricAnalysisResults[0].GroupingNumber)
                                    .ToList();

                                // A copy is passed because AddPickingLogisticUnit empties the list
                                // it receives, while this group list is still needed for the
                                // removals below.
                                AddPickingLogisticUnit(new List<VolumetricAnalysisResult>(volumetricAnalysisResultsGroup), proposal, proposalProvider);

                                foreach (var res in volumetricAnalysisResultsGroup)
                                {
                                    // Remove matches by reference, which works because the helper
                                    // changes LineNum on the same result objects rather than
                                    // replacing them.
                                    volumetricAnalysisResults.Remove(res);
                                }
                            }

                            transactionScope.Complete();
                        }

                        s_log.Info(string.Format("Reworking proposal {0} based on volumetric analysis succeeded", proposalDocEntry));
                    }
                    catch (Exception exc)
                    {
                        s_log.Error(string.Format("Reworking proposal {0} based on volumetric analysis failed with error: ", proposalDocEntry), exc);
                    }
                }

                s_log.Info("Stop reworking proposals based on volumetric analysis");
            }
            catch (Exception exc)
            {
                s_log.Error("Stop reworking proposals based on volumetric analysis with error: ", exc);
            }
        }

        private int AddPickingLogisticUnitForPickList(TordeniaPickList pickList, TordeniaPickingLogisticUnit pickingLogisticUnit, TordeniaPickingLogisticUnitProvider piluProv)
        {
            pickingLogisticUnit.ObjectType = "TORDENIA_PLHE";
            pickingLogisticUnit.DocEntry = pickList.DocEntry.Value;

            var oldPickListLineNumbers = new List<int>();
            foreach (var plulPil in pickingLogisticUnit.Lines)
            {
                oldPickListLineNumbers.Add(plulPil.DocumentLineNum);
            }
            pickingLogisticUnit.Lines.Clear();

            foreach (var tordeniaPickListLine in pickList.Lines)
            {
                // A picklist line without BaseLine is compared as -1.
                if (oldPickListLineNumbers.Contains(tordeniaPickListLine.BaseLine ?? -1))
                {
                    var plul = piluProv.GetNewAddedTordeniaPickingLogisticUnitLine(pickingLogisticUnit);
                    plul.DocumentLineNum = tordeniaPickListLine.LineNum.Value;
                }
            }

            return int.Parse(piluProv.AddBO(pickingLogisticUnit));
        }

        /// <summary>
        /// Builds one unit for the proposal from a group, taking the grouping number and carrier
        /// from the group's first result. Rows are handled one proposal line at a time. The row
        /// quantities for a line must add up to that line's Quantity, otherwise an exception rolls
        /// back the caller's transaction. A line with several rows is replaced by one copy per row,
        /// and each unit line points at the final proposal line number.
        /// </summary>
        private int AddPickingLogisticUnit(List<VolumetricAnalysisResult> volumetricAnalysisResultsGroup, TordeniaPickListProposal proposal, TordeniaPickListProposalProvider proposalProvider)
        {
            var tordeniaPickingLogisticUnitProvider = new TordeniaPickingLogisticUnitProvider(Connection);

            var newTordeniaPickingLogisticUnit = tordeniaPickingLogisticUnitProvider.GetNewBO();
            newTordeniaPickingLogisticUnit.GroupingNumber = volumetricAnalysisResultsGroup[0].GroupingNumber;
            newTordeniaPickingLogisticUnit.LogisticCarrierCode = volumetricAnalysisResultsGroup[0].LogisticCarrierCode;
            newTordeniaPickingLogisticUnit.ObjectType = "TORDENIA_PLPH";
            newTordeniaPickingLogisticUnit.DocEntry = proposal.DocEntry.Value;

            // The do-loop reads element 0 before checking the count, so it relies on the caller
            // never passing an empty group.
            do
            {
                var volumetricAnalysisResultsByRow = volumetricAnalysisResultsGroup
                    .Where(res => res.LineNum == volumetricAnalysisResultsGroup[0].LineNum)
                    .ToList();

                // First throws if the proposal no longer has a line with that number.
                var oldTordeniaPickListProposalLine = proposal.Lines.First(pl => pl.LineNum == volumetricAnalysisResultsGroup[0].LineNum);

                var sumQuantityForOneLine = volumetricAnalysisResultsByRow.Sum(res => res.Quantity);

                // Exact double comparison. For example, line quantity 8 matches rows 5 and 3, but
                // a single row of 5 throws.
                if (sumQuantityForOneLine != oldTordeniaPickListProposalLine.Quantity)
                {
                    throw new Exception(string.Format("Sum of quantities for proposal {0} and line {1} in the volumetric analysis doesn't equal to the quantity of the proposal line", proposal.DocEntry, volumetricAnalysisResultsGroup[0].LineNum));
                }

                // A single row keeps the original line unchanged, and the unit line simply points
                // at it.
                if (volumetricAnalysisResultsByRow.Count > 1)
                {
                    foreach (var vr in volumetricAnalysisResultsByRow)
                    {
                        var newTordeniaPickListProposalLine = proposalProvider.CopyPickListProposalLine(oldTordeniaPickListProposalLine, proposal, false);

                        newTordeniaPickListProposalLine.OpenQuantity = vr.Quantity;
                        newTordeniaPickListProposalLine.Quantity = vr.Quantity;

                        proposal.Lines.Add(newTordeniaPickListProposalLine);

                        var lineNum = proposal.Lines.Max(pl => pl.LineNum) + 1;
                        newTordeniaPickListProposalLine.SetLineNum((int)lineNum);

                        // Updating the shared result object makes the unit lines below, and the
                        // caller's list, refer to the new line.
                        vr.LineNum = (int)lineNum;
                    }

                    // The old line goes only after all copies exist; the proposal is saved and
                    // reloaded so that later rows see the stored lines.
                    proposal.Lines.Remove(oldTordeniaPickListProposalLine);
                    proposalProvider.UpdateBO(proposal, false, false);

                    proposal = proposalProvider.GetBO((int)proposal.DocEntry);
                }

                foreach (var pp in volumetricAnalysisResultsByRow)
                {
                    var piluLine = tordeniaPickingLogisticUnitProvider.GetNewAddedTordeniaPickingLogisticUnitLine(
                        newTordeniaPickingLogisticUnit);

                    piluLine.DocumentLineNum = pp.LineNum;
                }


                // Removing the handled rows makes the next pass start at the next proposal line in
                // the group.
                foreach (var pp in volumetricAnalysisResultsByRow)
                {
                    volumetricAnalysisResultsGroup.Remove(pp);
                }
            } while (volumetricAnalysisResultsGroup.Count > 0);

            return int.Parse(tordeniaPickingLogisticUnitProvider.AddBO(newTordeniaPickingLogisticUnit));
        }

        /// <summary>
        /// Runs stored procedure TORDENIA_SP_VOLUMETRIC_ANALYSIS with the proposal doc entry as an
        /// integer argument and returns one result per row, in the order the procedure returns
        /// them.
        /// </summary>
        private List<VolumetricAnalysisResult> GetVolumetricAnalysisResults(int proposalDocEntry)
        {
            var volumetricAnalysisResults = new List<VolumetricAnalysisResult>();

            var sql = Connection.DbTool.GetQueryBuilder().AppendFormat("EXECUTE TORDENIA_SP_VOLUMETRIC_ANALYSIS {0}", proposalDocEntry).ToString();

            using (var rs = SboRecordsetHelper.RunQuery(
                s_log,
                sql,
                Connection))
            {
                while (!rs.EoF)
                {
                    var lineNum = rs.GetTypedValue<int>("LineNum");
                    var quantity = rs.GetTypedValue<double>("Quantity");
                    var groupingNumber = rs.GetTypedValue<string>("GroupingNumber");
                    var logisticCarrierCode = rs.GetTypedValue<string>("LogisticCarrierCode");

                    volumetricAnalysisResults.Add(new VolumetricAnalysisResult(lineNum, quantity, groupingNumber, logisticCarrierCode));

            rs.MoveNext();
                }
            }

            return volumetricAnalysisResults;
        }

        /// <summary>
        /// A mutable holder for one analysis row. LineNum is rewritten when a proposal line is
        /// split, and list removal relies on reference identity.
        /// </summary>
        private class VolumetricAnalysisResult
        {
            public int LineNum;
            public double Quantity;
            public string GroupingNumber;
            public string LogisticCarrierCode;

            public VolumetricAnalysisResult(int lineNum, double quantity, string groupingNumber, string logisticCarrierCode)
            {
                this.LineNum = lineNum;
                this.Quantity = quantity;
                this.GroupingNumber = groupingNumber;
                this.LogisticCarrierCode = logisticCarrierCode;
            }
        }

        private void PerformPickListRobot_Initialize()
        {

        }

        /// <summary>
        /// Sets each proposal's type from two columns of the query result. U_TORDENIA_PL_CUPS equal
        /// to "Y" gives RACK, which wins over everything; otherwise U_TORDENIA_PITY equal to KARDEX
        /// in any case gives KARDEX; anything else, including null, gives DYNAMIC. For example, "Y"
        /// with "kardex" gives RACK, and "N" with "kardex" gives KARDEX. Each proposal is updated
        /// in its own transaction.
        /// </summary>
        private void PerformPickListRobot_AssignPicklistTypesToProposals(TordeniaDictionary<string, TordeniaParameterValue> parameters)
        {
            var plpProv = new TordeniaPickListProposalProvider(Connection);

            var sqlToGetPickListProposals = SboCommands.GetPickListProposalTypes(this.Connection.DbTool);

            using (var plpToChangePickListTypeRs = SboRecordsetHelper.RunQuery(
                s_log,
                sqlToGetPickListProposals,
                Connection))
            {
                while (!plpToChangePickListTypeRs.EoF)
                {
                    var pickListProposalDocEntry = plpToChangePickListTypeRs.GetTypedValue<int>("DocEntry");
                    var pickType = plpToChangePickListTypeRs.GetTypedValue<string>("U_TORDENIA_PITY");
                    var isForRack = plpToChangePickListTypeRs.GetTypedValue<string>("U_TORDENIA_PL_CUPS");

                    try
                    {
                        using (var transactionScope = TordeniaDbConnection.GetNewTransactionScope())
                        {
                            this.Connection.EnlistTransaction(Transaction.Current);

                            var proposal = plpProv.GetBO(pickListProposalDocEntry);

                            if (isForRack == "Y")
                            {
                                proposal.PickListType = "RACK";
                            }
                            else if (pickType?.ToUpper() == "KARDEX")
                            {
                                proposal.PickListType = "KARDEX";
                            }
                            else
                            {
                                proposal.PickListType = "DYNAMIC";
                            }

                            plpProv.UpdateBO(proposal, true, false);

                            transactionScope.Complete();

                            s_log.Info(string.Format("PickList proposal {0} pick list type is changed to {1}", pickListProposalDocEntry, proposal.PickListType));
                        }
                    }
                    catch (Exception exc)
                    {
                        s_log.Error("Stop creating proposals with error: ", exc);
                    }

                    // MoveNext sits outside the try so that a failed proposal does not stop the
                    // loop.
                    plpToChangePickListTypeRs.MoveNext();
                }
            }
        }

        /// <summary>
        /// Reads sales order lines from the view named by PL_VWSOL, ordered as PL_VWSOB says, and
        /// collects them per value of the Grouping column. Each group then becomes one proposal
        /// generation call in its own transaction. The warehouse and the loading dock come from the
        /// first row and apply to every group. The doc entries of all created proposals are
        /// returned, even when a later error stops the stage.
        /// </summary>
        private List<int> PerformPickListRobot_CreatePicklistProposalsForSalesOrders(TordeniaDictionary<string, TordeniaParameterValue> parameters)
        {
            var docEntriesOfProposals = new List<int>();

            try
            {
                s_log.Info("Start creating proposals");

                var salesOrderLinesWithViewName = TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "PL_VWSOL");
                var salesOrderOrderByClause = TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "PL_VWSOB");

                var queryBuilder = Connection.DbTool.GetQueryBuilder();
                _ = queryBuilder.Select.EscColumnName("Grouping").Comma.CRLF
                    .EscColumnName("DocEntry").Comma.CRLF
                    .EscColumnName("LineNum").Comma.CRLF
                    .EscColumnName("TordeniaWhsCode").Comma.CRLF
                    .EscColumnName("ShipDate").CRLF;

                queryBuilder.From.EscTableName(salesOrderLinesWithViewName);

                // With no order-by parameter the lines are sorted by Grouping. A value with a
                // comma or double quote is appended as raw SQL. Any other value is trimmed and
                // escaped as one column name, so "ShipDate" becomes an escaped column.
                if (string.IsNullOrEmpty(salesOrderOrderByClause))
                {
                    _ = queryBuilder.CRLF.OrderBy.EscColumnName("Grouping");
                }
                else
                {
                    if (salesOrderOrderByClause.Contains(',') || salesOrderOrderByClause.Contains('\"'))
                    {
                        // Delegate further SQL syntax checking to the database engine.
                        _ = queryBuilder.CRLF.OrderBy.Append(salesOrderOrderByClause);
                    }
                    else
                    {
                        _ = queryBuilder.CRLF.OrderBy.EscColumnName(salesOrderOrderByClause.Trim());
                    }
                }

                var sql = queryBuilder.ToString();

                var salesOrdersToGroupToProposals = new TordeniaDictionary<string, SalesOrderInfo>();
                string whsCode = null;

                using (var rs = SboRecordsetHelper.RunQuery(
                    s_log,
                    sql,
                    Connection))
                {
                    while (!rs.EoF)
                    {
                        // Only the first non-empty TordeniaWhsCode is kept, and later rows cannot
                        // change it.
                        if (string.IsNullOrEmpty(whsCode))
                        {
                            whsCode = rs.GetTypedValue<string>("TordeniaWhsCode");
                        }

                        var grouping = rs.GetTypedValue<string>("Grouping");

                        // Rows with the same Grouping value add to the same SalesOrderInfo, so the
                        // group becomes one generation call.
                        if (!salesOrdersToGroupToProposals.TryGetValue(grouping, out var salesOrderInfo))
                        {
                            // An sales order/sales order line is grouped in a new proposal.
                            salesOrderInfo = new SalesOrderInfo();

                            salesOrdersToGroupToProposals.Add(grouping, salesOrderInfo);
                        }

                        // "17" is the SAP Business One object type of sales orders.
                        var salesOrderRef = new DocumentRef("17", rs.GetTypedValue<int>("DocEntry"));

                        // Each order is listed once per group, while every row adds its line.
                        if (!salesOrderInfo.SalesOrders.Contains(salesOrderRef))
                        {
                            salesOrderInfo.SalesOrders.Add(salesOrderRef);
                        }

                        salesOrderInfo.SalesOrderLines.Add(
                            new DocumentLineRef(
                                salesOrderRef.DocType,
                                salesOrderRef.DocEntry,
                                rs.GetTypedValue<int>("LineNum")));

                        rs.MoveNext();
                    }
                }

                var proposalProvider = new TordeniaPickListProposalProviderPL(Connection);

                var dockProvider = new Fensanix.Sbo.Logex.Data.Providers.TordeniaOseDockProvider(this.Connection);

                // The dock is looked up once, using the warehouse code from the first row.
                var dockDocEntry = dockProvider.GetFirstLoadingDockOfWarehouse(whsCode);

                // Start proposal generation
                foreach (var temp in salesOrdersToGroupToProposals)
                {
                    try
                    {
                        using (var transactionScope = TordeniaDbConnection.GetNewTransactionScope())
                        {
                            this.Connection.EnlistTransaction(Transaction.Current);

                            s_log.Info("Create proposals for SOs: " + string.Join(", ", temp.Value.SalesOrders.Select(x => x.DocEntry).ToArray()));
                            var docEntries = proposalProvider.GeneratePickListProposalsForSalesOrders(
                                temp.Value.SalesOrders,
                                temp.Value.SalesOrderLines,
                                whsCode,
                                dockDocEntry,
                                null,
                                null,
                                out Collection<DocumentRef> notCreatedSalesOrders);

                            // Orders that could not be used are only logged; the proposals created
                            // for the rest of the group are still kept.
                            if (notCreatedSalesOrders != null && notCreatedSalesOrders.Count > 0)
                            {
                                s_log.Info("Cannot create for these SOs: " + string.Join(", ", notCreatedSalesOrders.Select(x => x.DocEntry).ToArray()));
                            }

                            if (docEntries == null || docEntries.Count == 0)
                            {
                                s_log.Info("Cannot create proposals for SOs: " + string.Join(", ", temp.Value.SalesOrders.Select(x => x.DocEntry).ToArray()));
                            }
                            else
                            {
                                s_log.Info("Created proposals: " + string.Join(", ", docEntries.ToArray()));
                                docEntriesOfProposals.AddRange(docEntries);
                            }

                            transactionScope.Complete();
                        }
                    }
                    catch (Exception exc)
                    {
                        // The error is logged and printed to the console, and the next group is
                        // still processed.
                        s_log.Error("", exc);
                        Console.WriteLine(exc);
                    }
                }

                s_log.Info("Stop creating proposals");
            }
            catch (Exception exc)
            {
                s_log.Error("Stop creating proposals with error: ", exc);
            }

            return docEntriesOfProposals;
        }

        /// <summary>
        /// Holds the distinct sales orders and all the lines of one Grouping value, passed together
        /// to the proposal provider.
        /// </summary>
        private class SalesOrderInfo
        {
            public Collection<DocumentRef> SalesOrders = new Collection<DocumentRef>();

            public List<DocumentLineRef> SalesOrderLines = new List<DocumentLineRef>();
        }

        /// <summary>
        /// A single logger, named after the declaring class, is shared by all instances and stages.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public static class Grouping
        {
            public const string General = "General";
        }
        #region CONSTANTS

        /// <summary>
        /// Each full parameter code is the extension code plus a dot plus a short code. For
        /// example, ExtParamDynamicBoxPickingNumber is "PL_PLRB.PL_DYPNU". The stages above look up
        /// the short codes without the prefix.
        /// </summary>
        public static class IDs
        {
            // Main extension code.
            public const string ExtCode = "PL_PLRB";
            private const string ExtCodeWithDot = ExtCode + ".";

            public const string ExtParamViewSalesOrderLines = ExtCodeWithDot + "PL_VWSOL";
            public const string ExtParamViewSalesOrderOrderBy = ExtCodeWithDot + "PL_VWSOB";
            public const string ExtParamViewProposalsToPickList = ExtCodeWithDot + "PL_VWPLP";
            public const string ExtParamKardexBoxPickingNumber = ExtCodeWithDot + "PL_KXPNU";
            public const string ExtParamDynamicBoxPickingNumber = ExtCodeWithDot + "PL_DYPNU";
            public const string ExtParamViewVolumetricAnalysis = ExtCodeWithDot + "PL_VWVAN";
            public const string ExtParamViewPickListForExportKardex = ExtCodeWithDot + "PL_VWEXK";
            public const string ExtParamViewProposalSplitUp = ExtCodeWithDot + "PL_CPSU";
        }
        #endregion
    }
}
