/*
 * Creates pick lists from sales orders and warehouse transfer requests chosen by configurable
 * views, gives each new pick list a cart type and a priority, and then groups open pick lists into
 * waves whose cart places stay within a configured maximum. PerformPickListRobot_Initialize must
 * run first because it fills the three fields that the later steps read: pick list types sorted by
 * volume, priority configuration rows and priorities. Document creation opens one transaction per
 * document, while each grouping pass runs inside a single transaction. Each of the three stages
 * catches and logs its own exceptions, so a failure in one stage does not stop the stages after
 * it.
 */
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Sbo.Logex.MiviRex.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Generators.PickListRobot;
using Fensanix.Sbo.Logex.Data.Providers;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Transactions;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Diagnostics;
using Definitions = Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;

namespace Fensanix.Sbo.Logex.MiviRex.Generators.PickListRobot
{
    /// <summary>
    /// Every query and provider below uses this.Connection, which is inherited from the SboProvider
    /// base class rather than declared in this class.
    /// </summary>
    public class PickListRobot : SboProvider, IPickListRobot
    {
        /// <summary>
        /// One logger is shared by all instances. It is passed into every
        /// SboRecordsetHelper.RunQuery call, so query failures are logged under this type.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        #region Nested

        /// <summary>
        /// Pairs a loaded pick list type with its sorted Dimensions so that types can be ordered by
        /// volume and compared with item sizes regardless of orientation.
        /// </summary>
        public class PicklistTypeDimensions
        {
            public PicklistTypeDimensions(TordeniaPickListTypeFQ picklistType, Dimensions dimensions)
            {
                this.PicklistType = picklistType;
                this.Dimensions = dimensions;
            }

            public TordeniaPickListTypeFQ PicklistType { get; private set; }
            public Dimensions Dimensions { get; private set; }
        }

        /// <summary>
        /// Keeps the raw width, height and depth, and also the same three lengths sorted as Min,
        /// Middle and Max. For example, width 0.4, height 0.1 and depth 0.3 give Min 0.1, Middle
        /// 0.3, Max 0.4 and Volume 0.012.
        /// </summary>
        public class Dimensions
        {
            public Dimensions(double width, double height, double depth)
            {
                this.Width = width;
                this.Height = height;
                this.Depth = depth;
                // Volume is the value GetListOfPicklistTypeDimensions sorts pick list types by.
                this.Volume = width * height * depth;
                List<double> lengths = new List<double>();
                lengths.Add(width);
                lengths.Add(height);
                lengths.Add(depth);
                // After the ascending sort, index 0 holds the shortest length and index 2 the
                // longest, whatever order the arguments came in.
                lengths.Sort();
                this.Min = lengths[0];
                this.Middle = lengths[1];
                this.Max = lengths[2];
            }

            public double Width { get; private set; }
            public double Height { get; private set; }
            public double Depth { get; private set; }
            public double Volume { get; private set; }
            public double Max { get; private set; }
            public double Middle { get; private set; }
            public double Min { get; private set; }
        }

        /// <summary>
        /// Each parameter code is ExtCode followed by a dot and a suffix. For example,
        /// ExtParamViewSalesOrders evaluates to "LNL_PLRB.PLR_VSO".
        /// </summary>
        public static class IDs
        {
            public const string ExtCode = "LNL_PLRB";
            private const string ExtCodeWithDot = ExtCode + ".";
            public const string ExtParamViewSalesOrders = ExtCodeWithDot + "PLR_VSO";
            public const string ExtParamViewSalesOrdersOrderBy = ExtCodeWithDot + "PLR_VSOO";
            public const string ExtParamViewWhsTransferRequests = ExtCodeWithDot + "PLR_VWTR";
            public const string ExtParamViewWhsTransferRequestsOrderBy = ExtCodeWithDot + "PLR_VWTO";
            public const string ExtParamViewGroupPicklistsByPriority = ExtCodeWithDot + "PLR_GPP";
            public const string ExtParamViewGroupPicklistsByPriorityOrderBy = ExtCodeWithDot + "PLR_GPPO";
            public const string ExtParamViewGroupPicklistsNoPriority = ExtCodeWithDot + "PLR_GPN";
            public const string ExtParamViewGroupPicklistsNoPriorityOrderBy = ExtCodeWithDot + "PLR_GPNO";
            public const string ExtParamPicklistTypeForWhsTransferRequests = ExtCodeWithDot + "PLR_PTWT";
            public const string ExtParamMaxNumberOfSpacesForWave = ExtCodeWithDot + "PLR_MNSW";
        }

        #endregion

        /// <summary>
        /// Sorted by ascending volume, so Last() is the largest type. SetPicklistType relies on
        /// this order to choose the smallest type that fits.
        /// </summary>
        private List<PicklistTypeDimensions> m_listOfPicklistTypesDimensions;
        /// <summary>
        /// Rows are kept in query order. Where several rows match, SetPicklistPriority takes the
        /// first one.
        /// </summary>
        private List<TordeniaPriorityConfigurationFQ> m_priorityConfigurationTableRows;
        /// <summary>
        /// SetPicklistPriority looks up a priority here by Code and copies its Sequence onto the
        /// pick list.
        /// </summary>
        private Collection<Data.BusinessObjects.TordeniaPriority> m_priorities;

        /// <summary>
        /// The order of steps matters: the caches are loaded first, then new pick lists are created
        /// and committed for sales orders and transfer requests, and grouping runs last over the
        /// resulting pick lists.
        /// </summary>
        public void PerformPickListRobot(string tordeniaWarehouseCode, string cardCode, TordeniaDictionary<string, TordeniaParameterValue> parameters)
        {
            // This call is not inside a try block, so an exception while loading the caches
            // reaches the caller and none of the stages run.
            this.PerformPickListRobot_Initialize();

            this.PerformPickListRobot_CreatePicklistsForSalesOrders(parameters);
            this.PerformPickListRobot_CreatePicklistsForWhsTransferRequests(parameters);
            this.PerformPickListRobot_GroupPicklists(parameters);
        }

        /// <summary>
        /// All three caches are reloaded on every run, so configuration changes made between runs
        /// are picked up.
        /// </summary>
        private void PerformPickListRobot_Initialize()
        {
            this.m_listOfPicklistTypesDimensions = this.GetListOfPicklistTypeDimensions();
            this.m_priorityConfigurationTableRows = GetPriorityConfigurationTableRows();

            TordeniaPriorityProvider prioProvider = new TordeniaPriorityProvider(this.Connection);
            this.m_priorities = prioProvider.GetAllPriorities();
        }

        /// <summary>
        /// Both grouping passes share one try block. An exception in the by-priority pass skips the
        /// no-priority pass, but whatever the first pass already committed is kept.
        /// </summary>
        private void PerformPickListRobot_GroupPicklists(Dictionary<string, TordeniaParameterValue> parameters)
        {
            try
            {
                s_log.Info("Group picklists");

                // This is the cart capacity in places. Each pick list takes up its type's
                // NumberOfPlacesInCart.
                int maxNumberOfSpacesForWave = TordeniaParameterValueProvider.GetParameterValue<int>(parameters, "PLR_MNSW");

                //group by priority
                this.GroupPicklistsByPriority(parameters, maxNumberOfSpacesForWave);

                //group withou priority
                this.GroupPicklistsWithoutPriority(parameters, maxNumberOfSpacesForWave);
            }
            catch (Exception ex)
            {
                s_log.Error("General error on grouping picklists", ex);
            }
        }

        /// <summary>
        /// Packs pick lists into several open bins. Each pick list goes into the newest bin that
        /// still has room. A bin that reaches exactly the maximum is waved at once, and any bins
        /// left at the end are waved too. Example with max 4 and places 2, 3, 2: the first pick
        /// list goes to bin0; the second overflows bin0 (5 places), so bin1 is opened; the third
        /// overflows bin1 (5) but fills bin0 exactly (4), so wave [1,3] is made; at the end bin1
        /// becomes wave [2].
        /// </summary>
        private void GroupPicklistsWithoutPriority(Dictionary<string, TordeniaParameterValue> parameters, int maxNumberOfSpacesForWave)
        {
            string viewName = TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "PLR_GPN");
            string orderBy = TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "PLR_GPNO");

            string query = SboCommands.GetPicklistsToGroupWithoutPriority(viewName, this.Connection.DbTool);
            // The configured order-by text decides the order in which pick lists are offered to
            // the bins, and so the packing result.
            query += " order by " + orderBy;
            List<int> picklists = this.GetPicklistsByQuery(query);

            // Open bins, each holding pick lists that are not yet assigned to a wave.
            List<List<TordeniaPickList>> plsForPossibleWaves = new List<List<TordeniaPickList>>();

            TordeniaPickListProvider plProv = new TordeniaPickListProvider(this.Connection);
            TordeniaWaveProvider waveProv = new TordeniaWaveProvider(this.Connection);
            // One scope covers the whole pass, and Complete is reached only at the end. Any
            // exception therefore rolls back every wave created in this pass.
            using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                // The connection has to be enlisted in the ambient transaction explicitly so that
                // its commands join the scope.
                this.Connection.EnlistTransaction(Transaction.Current);
                foreach (int plDocEntry in picklists)
                {
                    TordeniaPickList plCurrent = plProv.GetBO(plDocEntry);
                    // Seeds an empty bin for the first pick list. If that pick list alone exceeds
                    // the maximum, the empty bin stays behind, which does no harm because empty
                    // lists are skipped when waving.
                    if (plsForPossibleWaves.Count <= 0)
                    {
                        plsForPossibleWaves.Add(new List<TordeniaPickList>());
                    }

                    bool picklistAdded = false;
                    // Bins are scanned from the newest to the oldest, and the pick list goes into
                    // the first bin that takes it.
                    for (int plsForWaveIndex = plsForPossibleWaves.Count - 1; plsForWaveIndex >= 0; plsForWaveIndex--)
                    {
                        var plsForWave = plsForPossibleWaves[plsForWaveIndex];
                        int spacesCount = 0;
                        // First throws if a pick list's type code is not among the loaded types.
                        // That exception ends the pass, and it is logged by
                        // PerformPickListRobot_GroupPicklists.
                        PicklistTypeDimensions pltd = this.m_listOfPicklistTypesDimensions.First(_ => _.PicklistType.Code == plCurrent.PickListType);
                        spacesCount += pltd.PicklistType.NumberOfPlacesInCart;
                        foreach (TordeniaPickList plForWave in plsForWave)
                        {
                            pltd = this.m_listOfPicklistTypesDimensions.First(_ => _.PicklistType.Code == plForWave.PickListType);
                            spacesCount += pltd.PicklistType.NumberOfPlacesInCart;
                        }

                        // A total strictly below the maximum keeps the bin open. Exactly the
                        // maximum closes it. Above the maximum, the loop moves on to the next
                        // older bin.
                        if (spacesCount < maxNumberOfSpacesForWave)
                        {
                            plsForWave.Add(plCurrent);
                            picklistAdded = true;
                            break;
                        }
                        else if (spacesCount == maxNumberOfSpacesForWave)
                        {
                            plsForWave.Add(plCurrent);
                            this.CreateWaveForListOfPicklistsAndClearList(plsForWave, waveProv);
                            // The bin is removed from the open bins whether or not
                            // CreateWaveForListOfPicklistsAndClearList actually regrouped it.
                            plsForPossibleWaves.RemoveAt(plsForWaveIndex);
                            picklistAdded = true;
                            break;
                        }
                    }

                    // No existing bin had room, so the pick list starts a new bin. A pick list
                    // that exceeds the maximum on its own ends up alone here.
                    if (!picklistAdded)
                    {
                        var newplsForWave = new List<TordeniaPickList>();
                        plsForPossibleWaves.Add(newplsForWave);
                        newplsForWave.Add(plCurrent);
                    }
                }

                // Every bin still open is waved, newest first, even when it is below capacity.
                if (plsForPossibleWaves.Count > 0)
                {
                    for (int plsForWaveIndex = plsForPossibleWaves.Count - 1; plsForWaveIndex >= 0; plsForWaveIndex--)
                    {
                        var plsForWave = plsForPossibleWaves[plsForWaveIndex];
                        this.CreateWaveForListOfPicklistsAndClearList(plsForWave, waveProv);
                        plsForPossibleWaves.RemoveAt(plsForWaveIndex);
                    }
                }

                // Committing here makes all waves from this pass permanent together.
                scope.Complete();
            }
        }

        /// <summary>
        /// Walks the pick lists in query order with a single open list. A change of priority
        /// between consecutive pick lists flushes the list. Otherwise places are totalled: below
        /// the maximum the pick list is added; at the maximum it is added and the list is flushed;
        /// above the maximum the list is flushed first and the pick list starts the next one.
        /// Example with max 4: pick lists A (2 places) and B (2 places) of equal priority give 2
        /// then 4, so [A,B] is flushed on B.
        /// </summary>
        private void GroupPicklistsByPriority(Dictionary<string, TordeniaParameterValue> parameters, int maxNumberOfSpacesForWave)
        {            
            string viewName = TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "PLR_GPP");
            string orderBy = TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "PLR_GPPO");

            string query = SboCommands.GetPicklistsToGroupByPriority(viewName, this.Connection.DbTool);
            query += " order by " + orderBy;
            List<int> picklists = this.GetPicklistsByQuery(query);
            List<TordeniaPickList> plsForWave = new List<TordeniaPickList>();
            
            TordeniaPickListProvider plProv = new TordeniaPickListProvider(this.Connection);
            TordeniaWaveProvider waveProv = new TordeniaWaveProvider(this.Connection);
            using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                this.Connection.EnlistTransaction(Transaction.Current);

                // Holds the previous row, so priorities are compared only between neighbours in
                // query order.
                TordeniaPickList prevPlForWave = null;
                foreach (int plDocEntry in picklists)
                {
                    TordeniaPickList plCurrent = plProv.GetBO(plDocEntry);
                    // Only a change between consecutive rows is detected, so the configured order
                    // decides whether equal priorities arrive together. Priorities are compared as
                    // int values.
                    if (prevPlForWave != null && (int)prevPlForWave.Priority != (int)plCurrent.Priority)
                    {
                        //priority changed, generate wave
                        this.CreateWaveForListOfPicklistsAndClearList(plsForWave, waveProv);

                        //add first pcircklist for new wave
                        plsForWave.Add(plCurrent);
                    }
                    else
                    {
                        int spacesCount = 0;
                        PicklistTypeDimensions pltd = this.m_listOfPicklistTypesDimensions.First(_ => _.PicklistType.Code == plCurrent.PickListType);
                        spacesCount += pltd.PicklistType.NumberOfPlacesInCart;
                        foreach (TordeniaPickList plForWave in plsForWave)
                        {
                            pltd = this.m_listOfPicklistTypesDimensions.First(_ => _.PicklistType.Code == plForWave.PickListType);
                            spacesCount += pltd.PicklistType.NumberOfPlacesInCart;
                        }

                        if (spacesCount < maxNumberOfSpacesForWave)
                        {
                            //add
                            plsForWave.Add(plCurrent);
                        }
                        else if (spacesCount == maxNumberOfSpacesForWave)
                        {
                            //add then generate wave
                            plsForWave.Add(plCurrent);
                            // Here the current pick list is part of the flushed group.
                            this.CreateWaveForListOfPicklistsAndClearList(plsForWave, waveProv);
                        }
                        else if (spacesCount > maxNumberOfSpacesForWave)
                        {
                            //generate wave then add
                            this.CreateWaveForListOfPicklistsAndClearList(plsForWave, waveProv);
                            // The current pick list is added after the flush, so it is not part of
                            // the group that overflowed.
                            plsForWave.Add(plCurrent);
                        }
                    }

                    //pay attention! we need to set the variable here, because the foreach loops the set of picklists that we will change here
                    prevPlForWave = plCurrent;
                }
                scope.Complete();
            }
        }

        /// <summary>
        /// Regroups the list only when it is not already a wave on its own. That means either the
        /// members carry different wave keys, or some other pick list outside the list shares the
        /// first member's key. Example: keys 7, 7, 9 are regrouped. Keys 7, 7 are regrouped only if
        /// the query finds another pick list with wave key 7; otherwise nothing is done and the
        /// list is left uncleared. An empty list is ignored.
        /// </summary>
        private void CreateWaveForListOfPicklistsAndClearList(List<TordeniaPickList> plsForWave, TordeniaWaveProvider waveProv)
        {
            if (plsForWave.Count > 0)
            {
                bool waveKeysAreTheSameForPls = true;
                // Value throws if the first pick list has no wave key. A later member with a null
                // key compares unequal to it and counts as different.
                int firstWaveKey = plsForWave[0].WaveKey.Value;
                foreach (TordeniaPickList pl in plsForWave)
                {
                    if (firstWaveKey != pl.WaveKey) 
                    {
                        waveKeysAreTheSameForPls = false;
                        break;
                    }

                }

                // The list's own DocEntries are passed as the exclusion set, so the check looks
                // only for other pick lists holding firstWaveKey.
                if (!waveKeysAreTheSameForPls ||
                    this.DoesPicklistExistWithTheSameWaweKeyExcept(plsForWave.Select(pl => pl.DocEntry.Value).ToList(), firstWaveKey))
                {
                    // The DocEntries are handed to AddPickListsToWave with a null second argument
                    // and true as the third.
                    var plDocEntries = plsForWave.Select(pl => pl.DocEntry.Value).ToList();
                    waveProv.AddPickListsToWave(plDocEntries, null, true);
                    // The list is cleared only when a regroup happened, which lets the callers
                    // reuse it for the next group.
                    plsForWave.Clear();
                }
            }
        }

        /// <summary>
        /// Wraps the single document in a one-element DocumentRef collection of the matching type
        /// and generates proposals for the given warehouse. Other object types return null;
        /// CreatePicklistsForDocuments, the only caller, is only ever given the two handled types.
        /// </summary>
        private Collection<int> GeneratePickListProposalsForDocuments(Definitions.SboObjectType objType, string warehouse, int docEntry)
        {
            TordeniaPickListProposalProvider plProp = new TordeniaPickListProposalProvider(this.Connection);
            if (objType == Definitions.SboObjectType.SalesOrder)
            {
                return plProp.GeneratePickListProposalsForSalesOrders(
                        new Collection<DocumentRef> { new DocumentRef(Definitions.SboObjectType.SalesOrder, docEntry) },
                        warehouse
                    );
            }
            else if (objType == Definitions.SboObjectType.StockTransferRequest)
            {
                return plProp.GeneratePickListProposalsForWarehouseTransferRequests(
                    new Collection<DocumentRef> { new DocumentRef(Definitions.SboObjectType.StockTransferRequest, docEntry) },
                    warehouse
                );
            }

            return null;
        }

        /// <summary>
        /// Any exception is logged and swallowed, so grouping still runs afterwards. Transfer
        /// request lines are read through the same "WhsCode" column as sales order lines.
        /// </summary>
        private void PerformPickListRobot_CreatePicklistsForWhsTransferRequests(Dictionary<string, TordeniaParameterValue> parameters)
        {
            try
            {
                s_log.Info("Create picklists for whs transfer requests");
                this.CreatePicklistsForDocuments(
                    parameters,
                    Definitions.SboObjectType.StockTransferRequest,
                    "PLR_VWTR",
                    "PLR_VWTO",
                    "WhsCode");
            }
            catch (Exception ex)
            {
                s_log.Error("General error on creating picklists for whs transfer requests", ex);
            }
        }

        /// <summary>
        /// Any exception is logged and swallowed, so the transfer request step still runs.
        /// </summary>
        private void PerformPickListRobot_CreatePicklistsForSalesOrders(Dictionary<string, TordeniaParameterValue> parameters)
        {
            try
            {
                s_log.Info("Create picklists for sales orders");
                this.CreatePicklistsForDocuments(
                    parameters, 
                    Definitions.SboObjectType.SalesOrder, 
                    "PLR_VSO", 
                    "PLR_VSOO",
                    "WhsCode");
            }
            catch (Exception ex)
            {
                //This is a general exception fom the whole picklist robot procedure.
                s_log.Error("General error on creating picklists for sales orders", ex);  
            }
        }

        /// <summary>
        /// Selects documents through the configured view and order, then processes each document in
        /// its own transaction. For every warehouse found on the document's lines, it generates
        /// pick list proposals, turns them into pick lists, sets each pick list's type and
        /// priority, and saves it. An exception in one document rolls back only that document, but
        /// it also ends the loop, so later documents wait for the next run.
        /// </summary>
        private void CreatePicklistsForDocuments(Dictionary<string, TordeniaParameterValue> parameters, Definitions.SboObjectType objType, string viewNameParam,
                                                       string orderByParam, string documentLineWarehouseColumnName)
        {
            string viewName = TordeniaParameterValueProvider.GetParameterValue<string>(parameters, viewNameParam);
            string orderBy = TordeniaParameterValueProvider.GetParameterValue<string>(parameters, orderByParam);

            var documentsForCreatingPicklistsQuery = GetDocumentsForCreatingPicklists(viewName, this.Connection.DbTool, objType);
            documentsForCreatingPicklistsQuery += " order by " + orderBy;
            // The document key column is SalesOrderDocEntry or WhsTransferRequestDocEntry,
            // depending on objType.
            List<int> docEntries = this.GetDocumentsForCreatingPicklistsByQuery(documentsForCreatingPicklistsQuery, objType);
            
            TordeniaPickListProvider plProv = new TordeniaPickListProvider(this.Connection);            
            var prioProv = new TordeniaPriorityProvider(this.Connection);

            //transaction is necessary
            //if during the generation have been happened an error it would be reverted completely
            //usually this procedure is run in a synchronization, where the synchro must be reverted in case of an error
            foreach (int docEntry in docEntries)
            {
                using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
                {
                    // Each per-document scope is enlisted separately, so documents committed
                    // before a failure stay committed.
                    this.Connection.EnlistTransaction(Transaction.Current);
                    var warehousesQuery = GetWarehousesFromDocumentLinesByDocEntry(this.Connection.DbTool, docEntry, objType);
                    // One proposal and wave pass runs for each warehouse value returned for the
                    // document's lines.
                    foreach (string warehouseCode in this.GetColumnValuesFromQueryResult<string>(warehousesQuery, documentLineWarehouseColumnName))
                    {
                        var plProposalDocEntries = this.GeneratePickListProposalsForDocuments(objType, warehouseCode, docEntry);
                        // A warehouse that produced no proposals is skipped without creating pick
                        // lists.
                        if (plProposalDocEntries.Count > 0)
                        {
                            //wave should be created for each warehouse
                            var plDocEntries = plProv.GeneratePickListWave(plProposalDocEntries);
                            foreach (int plDocEntry in plDocEntries)
                            {
                                // The pick list is reloaded after wave generation so that the type
                                // and priority are set on its stored state.
                                var pl = plProv.GetBO(plDocEntry);
                
                                //pickListType
                                this.SetPicklistType(pl, parameters, objType);

                                //priority
                                this.SetPicklistPriority(docEntry, pl, objType);

                                // Both setters swallow their own exceptions, so the pick list is
                                // saved even if only one of them, or neither, managed to set its
                                // value.
                                plProv.UpdateBO(pl, true, false);
                            }
                        }
                    }

                    scope.Complete();
                }
            }
        }

        /// <summary>
        /// Applies only to sales orders. It looks up the order's country and shipping type name.
        /// Only if some configuration row has that shipping type, it prefers a row with the same
        /// country and otherwise falls back to a row with an empty country. Example: with rows (C1,
        /// S, P1) and (empty, S, P2), an order from C1 with S gets P1, and an order from C2 with S
        /// gets P2. If no row has the shipping type, the priority is left unchanged.
        /// </summary>
        private void SetPicklistPriority(int soDocEntry, TordeniaPickList pl, Definitions.SboObjectType objType)
        {
            try
            {
                if (objType == Definitions.SboObjectType.SalesOrder)
                {
                    s_log.Info("Set picklist priority");

                    // An order with no result row yields a pair of nulls, which matches only
                    // configuration rows whose shipping type name is null.
                    var countryAndShippingTypeName = GetCountryCodeAndShippingTypeNameBySalesOrder(soDocEntry);

                    TordeniaPriorityConfigurationFQ prioConfig = null;

                    // Configuration rows are used only when at least one of them names this
                    // shipping type.
                    if (this.m_priorityConfigurationTableRows.FirstOrDefault(pc => pc.ShippingTypeName == countryAndShippingTypeName.Value) != null)
                    {
                        //with country and shipping type name
                        if (this.m_priorityConfigurationTableRows.FirstOrDefault(pc => pc.Country == countryAndShippingTypeName.Key && pc.ShippingTypeName == countryAndShippingTypeName.Value) == null)
                        {
                            //with empty country and shipping type name
                            prioConfig = this.m_priorityConfigurationTableRows.FirstOrDefault(pc => string.IsNullOrEmpty(pc.Country) && pc.ShippingTypeName == countryAndShippingTypeName.Value);
                        }
                        else
                        {
                            //with country and shipping type name
                            prioConfig = this.m_priorityConfigurationTableRows.FirstOrDefault(pc => pc.Country == countryAndShippingTypeName.Key && pc.ShippingTypeName == countryAndShippingTypeName.Value);
                        }

                        if (prioConfig != null)
                        {
                            // First throws if no loaded priority has the configured code. The
                            // exception is logged in the catch below and the priority stays as it
                            // was.
                            pl.Priority = this.m_priorities.First(p => p.Code == prioConfig.PriorityCode).Sequence;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                s_log.Error("General error on setting picklist priority", ex);
            }
        }

        /// <summary>
        /// Returns the SELECT text for the given type. Other types return null, and callers append
        /// the order-by clause to the result.
        /// </summary>
        private static string GetDocumentsForCreatingPicklists(string viewName, Fensanix.Foundation.Data.DbClient.DbTool dbTool, Definitions.SboObjectType objType)
        {
            if (objType == Definitions.SboObjectType.SalesOrder)
            {
                return SboCommands.GetSalesOrdersForCreatingPicklists(viewName, dbTool);
            }
            else if (objType == Definitions.SboObjectType.StockTransferRequest)
            {
                return SboCommands.GetWhsTransferRequestsForCreatingPicklists(viewName, dbTool);
            }

            return null;
        }

        /// <summary>
        /// Returns the query listing the warehouses on the document's lines for the given type.
        /// Other types return null.
        /// </summary>
        private static string GetWarehousesFromDocumentLinesByDocEntry(Fensanix.Foundation.Data.DbClient.DbTool dbTool, int docEntry, Definitions.SboObjectType objType)
        {
            if (objType == Definitions.SboObjectType.SalesOrder)
            {
                return SboCommands.GetWarehousesFromSalesOrderLinesByDocEntry(dbTool, docEntry);
            }
            else if (objType == Definitions.SboObjectType.StockTransferRequest)
            {
                return SboCommands.GetWarehousesFromWhsTransferRequestLinesByDocEntry(dbTool, docEntry);
            }

            return null;
        }

        /// <summary>
        /// Sales orders get the smallest type, by volume, whose sorted dimensions hold every
        /// dimensioned item. Transfer requests get the type named by parameter PLR_PTWT. Example:
        /// item (0.1, 0.35, 0.5) against sorted types small (0.2, 0.3, 0.4) and medium (0.3, 0.4,
        /// 0.6): it is too long for small (0.5 &gt; 0.4) but fits medium in all three lengths, so
        /// medium is chosen.
        /// </summary>
        private void SetPicklistType(TordeniaPickList pl, Dictionary<string, TordeniaParameterValue> parameters, Definitions.SboObjectType objType)
        {
            try
            {
                s_log.Info("Set picklist type");

                //picklist type
                if (objType == Definitions.SboObjectType.SalesOrder)
                {
                    this.GetPicklistTotalVolume(pl.DocEntry.Value);
                    var plDimensions = new List<Dimensions>();
                    foreach (TordeniaPickListLine plLine in pl.Lines)
                    {
                        // Items whose dimension query returns no row are left out, so they have no
                        // effect on the choice.
                        Dimensions d = this.GetItemDimensions(plLine.ItemCode);
                        if (d != null)
                        {
                            plDimensions.Add(d);
                        }
                    }

                    //a timber object can't fit in any of picklist types -> setting bigger picklist type
                    PicklistTypeDimensions largestPicklistTypeDimensions = this.m_listOfPicklistTypesDimensions.Last();

                    foreach (PicklistTypeDimensions picklistTypeDimensions in this.m_listOfPicklistTypesDimensions)
                    {
                        // Reaching the largest type assigns it without any size check, so it also
                        // covers items that fit no type.
                        if (picklistTypeDimensions == largestPicklistTypeDimensions)
                        {
                            //setting the largest pluck list type
                            pl.PickListType = picklistTypeDimensions.PicklistType.Code;
                            break;
                        }

                        bool isThisPlTypeTooSmall = true;
                        // With no dimensioned items, every type before the largest counts as too
                        // small, so the largest type is chosen.
                        if (plDimensions.Count > 0)
                        {
                            //checking all the items in the sales order that the items fit in the picklist type or not
                            isThisPlTypeTooSmall = false;
                            foreach (var itemDimension in plDimensions)
                            {
                                // Comparing sorted lengths position by position means the item
                                // fits in some orientation when each of its lengths is no greater
                                // than the type's corresponding one.
                                if (itemDimension.Max > picklistTypeDimensions.Dimensions.Max)
                                {
                                    isThisPlTypeTooSmall = true;
                                    break;
                                }

                                if (itemDimension.Min > picklistTypeDimensions.Dimensions.Min)
                                {
                                    isThisPlTypeTooSmall = true;
                                    break;
                                }

                                if (itemDimension.Middle > picklistTypeDimensions.Dimensions.Middle)
                                {
                                    isThisPlTypeTooSmall = true;
                                    break;
                                }
                            }
                        }

                        //validation: we want setting that picklist type what the current sales order is fit in
                        if (!isThisPlTypeTooSmall)
                        {
                            //setting the plActualType if this picklist type is not too small to the items of the sales order
                            pl.PickListType = picklistTypeDimensions.PicklistType.Code;
                            break;
                        }
                    }

                    
                }
                else if (objType == Definitions.SboObjectType.StockTransferRequest)
                {
                    // Every transfer request pick list gets this single configured type code,
                    // whatever its contents.
                    string parameterValue = TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "PLR_PTWT");
                    pl.PickListType = parameterValue;
                }
            }
            catch (Exception ex)
            {
                s_log.Error("General error on setting picklist type", ex);
            }
        }

        /// <summary>
        /// Builds one PicklistTypeDimensions per type row from the width, height and depth columns
        /// in meters.
        /// </summary>
        private List<PicklistTypeDimensions> GetListOfPicklistTypeDimensions()
        {
            var res = new List<PicklistTypeDimensions>();
            string picklistTypeQuery = SboCommands.GetPicklistTypes(this.Connection.DbTool);
            using (ISboRecordset rst = SboRecordsetHelper.RunQuery(s_log, picklistTypeQuery, this.Connection))
            {
                while (!rst.EoF)
                {
                    var picklistType = new TordeniaPickListTypeFQ()
                    {
                        Code = rst.GetTypedValue<string>("Code"),
                        Name = rst.GetTypedValue<string>("Name"),
                        WidthInMeter = rst.GetTypedValue<double>("U_TORDENIA_FQ_WIIM"),
                        HeightInMeter = rst.GetTypedValue<double>("U_TORDENIA_FQ_HEIM"),
                        DepthInMeter = rst.GetTypedValue<double>("U_TORDENIA_FQ_DEIM"),
                        NumberOfPlacesInCart = rst.GetTypedValue<int>("U_TORDENIA_FQ_NPIC"),
                        MaxVolume = rst.GetTypedValue<double>("U_TORDENIA_FQ_MAVO"),
                    };
                    res.Add(new PicklistTypeDimensions(picklistType, new Dimensions(picklistType.WidthInMeter, picklistType.HeightInMeter, picklistType.DepthInMeter)));
                    rst.MoveNext();
                }
            }

            // OrderBy is stable, so types with equal volume keep their query order, which decides
            // which of them is tried first and which is Last().
            return res.OrderBy(pltd => pltd.Dimensions.Volume).ToList();
        }

        /// <summary>
        /// Loads the rows unsorted, so among rows with equal country and shipping type the first
        /// returned by the query wins in SetPicklistPriority.
        /// </summary>
        private List<TordeniaPriorityConfigurationFQ> GetPriorityConfigurationTableRows()
        {
            var res = new List<TordeniaPriorityConfigurationFQ>();
            string query = SboCommands.GetPriorityConfigurationTable(this.Connection.DbTool);
            using (ISboRecordset rst = SboRecordsetHelper.RunQuery(s_log, query, this.Connection))
            {
                while (!rst.EoF)
                {
                    var pConfigRow = new TordeniaPriorityConfigurationFQ()
                    {
                        Code = rst.GetTypedValue<string>("Code"),
                        Name = rst.GetTypedValue<string>("Name"),

                        ShippingTypeName = rst.GetTypedValue<string>("U_TORDENIA_FQ_SHTY"),
                        Country = rst.GetTypedValue<string>("U_TORDENIA_FQ_CNTR"),
                        PriorityCode = rst.GetTypedValue<string>("U_TORDENIA_FQ_PRIO"),
                    };
                    res.Add(pConfigRow);
                    rst.MoveNext();
                }
            }

            return res;
        }

        /// <summary>
        /// Maps the object type to the key column the document views must expose. Other types
        /// return null.
        /// </summary>
        private List<int> GetDocumentsForCreatingPicklistsByQuery(string query, Definitions.SboObjectType objType)
        {
            if (objType == Definitions.SboObjectType.SalesOrder)
            {
                return this.GetColumnValuesFromQueryResult<int>(query, "SalesOrderDocEntry");
            }
            
            if (objType == Definitions.SboObjectType.StockTransferRequest)
            {
                return this.GetColumnValuesFromQueryResult<int>(query, "WhsTransferRequestDocEntry");
            }

            return null;
        }

        /// <summary>
        /// The grouping views must expose a PicklistDocEntry column.
        /// </summary>
        private List<int> GetPicklistsByQuery(string query)
        {
            return this.GetColumnValuesFromQueryResult<int>(query, "PicklistDocEntry");
        }

        /// <summary>
        /// Reads one typed column from every row in order. A query returning no rows gives an empty
        /// list.
        /// </summary>
        private List<T> GetColumnValuesFromQueryResult<T>(string query, string columnName)
        {
            List<T> res = new List<T>();
            using (ISboRecordset rst = SboRecordsetHelper.RunQuery(s_log, query, this.Connection))
            {
                while (!rst.EoF)
                {
                    res.Add(rst.GetTypedValue<T>(columnName));
                    rst.MoveNext();
                }
            }
            return res;
        }

        /// <summary>
        /// Returns the TotalVolume of the first row, or 0 when there is none.
        /// </summary>
        private double GetPicklistTotalVolume(int docEntry)
        {
            double totalVolumeInMeter = 0;

            string extraDbName = new TordeniaExtraDbProvider(this.Connection).GetExtraDBName();
            string query = SboCommands.GetPicklistTotalVolume(this.Connection.DbTool, docEntry);
            // The placeholder becomes the quoted extra database name followed by ."dbo"; for
            // example, a name X gives "X"."dbo".
            query = query.Replace("{EXTRA-DB-SCHEMA}", "\"" + extraDbName + "\"" + ".\"dbo\"");

            using (ISboRecordset rst = SboRecordsetHelper.RunQuery(s_log, query, this.Connection))
            {
                if (!rst.EoF)
                {
                    totalVolumeInMeter = rst.GetTypedValue<double>("TotalVolume");
                }
            }

            return totalVolumeInMeter;
        }

        /// <summary>
        /// Key holds the CountryS column and Value the TrnspName column. With no rows, both stay
        /// null.
        /// </summary>
        private KeyValuePair<string, string> GetCountryCodeAndShippingTypeNameBySalesOrder(int docEntry)
        {
            var countryAndShippingTypeName = new KeyValuePair<string, string>();
            string query = SboCommands.GetCountryCodeAndShippingTypeNameBySalesOrder(this.Connection.DbTool, docEntry);
            using (ISboRecordset rst = SboRecordsetHelper.RunQuery(s_log, query, this.Connection))
            {
                if (!rst.EoF)
                {
                    countryAndShippingTypeName = new KeyValuePair<string, string>(rst.GetTypedValue<string>("CountryS"), rst.GetTypedValue<string>("TrnspName"));
                }
            }

            return countryAndShippingTypeName;
        }

        /// <summary>
        /// Returns true as soon as the query yields at least one row.
        /// </summary>
        private bool DoesPicklistExistWithTheSameWaweKeyExcept(List<int> plDocEntries, int waveKey)
        {
            string query = SboCommands.DoesPicklistExistWithTheSameWaweKeyExcept(this.Connection.DbTool, plDocEntries, waveKey);
            using (ISboRecordset rst = SboRecordsetHelper.RunQuery(s_log, query, this.Connection))
            {
                return !rst.EoF;
            }
        }

        /// <summary>
        /// Returns null when the item has no dimension row, and SetPicklistType skips such items.
        /// </summary>
        private Dimensions GetItemDimensions(string itemCode)
        {
            Dimensions d = null;
            string query = SboCommands.GetItemDimensions(this.Connection.DbTool, itemCode);
            using (ISboRecordset rst = SboRecordsetHelper.RunQuery(s_log, query, this.Connection))
            {
                if (!rst.EoF)
                {
                    d = new Dimensions(rst.GetTypedValue<double>("Width"), rst.GetTypedValue<double>("Height"), rst.GetTypedValue<double>("Depth"));
                }
            }

            return d;
        }
    }
}
