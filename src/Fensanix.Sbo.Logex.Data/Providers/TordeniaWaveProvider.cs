/*
 * Manages picking waves, which group pick lists. It creates, closes, locks and unlocks waves, and
 * builds wave descriptions from the pick lists they hold. AddPickListsToWave is the main path. It
 * loads the chosen pick lists and folds each one into the wave's due date, priority, description
 * and SameDelivery flag through AddPickListsToWave_SetPickListProperties. It then saves the wave,
 * moves the pick lists onto it, closes the waves they came from once those have no open lists, and
 * rewrites those waves' descriptions. Most writes run inside a TransactionScope from
 * TordeniaDbConnection.GetNewTransactionScope, so a failure part way leaves nothing committed. The
 * other methods query pick lists of one wave to gather remarks, print item labels, sync dates and
 * priority, and log start and stop times.
 */
namespace Fensanix.Sbo.Logex.Data.Providers
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Text;
    using System.Transactions;
    using Fensanix.Foundation;
    using Fensanix.Foundation.Collections;
    using Fensanix.Foundation.Data.Sbo;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects;
    using Fensanix.Foundation.Data.Sbo.Providers;
    using Fensanix.Foundation.Data.Sbo.Providers.Generics;
    using Fensanix.Foundation.Data.Sbo.Utilities;
    using Fensanix.Foundation.Data.SqlClient;
    using Fensanix.Foundation.Diagnostics;
    using Fensanix.Foundation.Utilities;
    using Fensanix.Sbo.Logex.Data.BusinessObjects;
    using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;
    using Fensanix.Sbo.Logex.Data.DataObjects;
    using Validate = Fensanix.Foundation.Data.Sbo.Validate;
    using FensanixErrors = Fensanix.Sbo.Logex.Data.FensanixErrors;
    
    /// <summary>
    /// Data provider for Fensanix Picking Wave.
    /// </summary>
    public class TordeniaWaveProvider : TordeniaDataInternalKeyProvider<TordeniaWave>
    {
        /// <summary>
        /// Logger shared by all instances; it is also passed into the FensanixErrors factories so
        /// that each error is logged where it is raised.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        
        /// <summary>
        /// Initializes a new instance of the <see cref="TordeniaWaveProvider"/> class.
        /// </summary>
        public TordeniaWaveProvider()
            : base()
        {
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="TordeniaWaveProvider"/> class.
        /// </summary>
        /// <param name="conn">The connection.</param>
        public TordeniaWaveProvider(TordeniaDbConnection conn)
            : base()
        {
            // Callers that already hold a connection pass it here so that this provider, and the
            // helper providers it creates from this.Connection, all use that same connection.
            this.Connection = conn;
        }
        
        /// <summary>
        /// Get a new wave
        /// </summary>
        /// <returns> TordeniaWave</returns>
        public override TordeniaWave GetNewBO()
        {
            // Every new wave starts Open; Close and CheckBO later move it to Closed.
            TordeniaWave wave = base.GetNewBO();
            wave.DocStatus = TordeniaDocumentStatus.Open;
            return wave;
        }

        /// <summary>
        /// close Wave
        /// </summary>
        /// <param name="wave">Wave</param>
        public void Close(TordeniaWave wave)
        {
            // The status change and its save share one scope, so an exception from UpdateBO, such
            // as the open pick list check in CheckBO, rolls the status back.
            using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                wave.DocStatus = TordeniaDocumentStatus.Closed;
                this.UpdateBO(wave, false, false);
                scope.Complete();
            }
        }

        /// <summary>
        /// Checks is restriction was violated.
        /// </summary>
        /// <param name="errors">Error list.</param>
        /// <param name="bo">Business object.</param>
        /// <param name="baseDocumentIsClosing">Is base document closed - no restriction violation if true.</param>
        protected override void CheckBO(Collection<FensanixError> errors, TordeniaWave bo, bool baseDocumentIsClosing)
        {
            // Base checks run first, and their errors go into the same errors collection before
            // the wave-specific rule below.
            base.CheckBO(errors, bo, baseDocumentIsClosing);

            // Only a wave being saved as Closed is checked; open waves may keep any number of open
            // pick lists.
            if (bo.DocStatus == TordeniaDocumentStatus.Closed)
            {
                // there cannot be open pick lists
                // we have to use our own instance of command provider because this code is executed on a new transaction
                TordeniaCommandProviderInternal cp = new TordeniaCommandProviderInternal(this.Connection);
                // The query lists the open pick lists whose wave is bo.InternalKey; a single row
                // is enough to refuse the close.
                string getWavesWithOpenPickLists = SboCommands.GetQueryGetOpenPickListsForWave(bo.InternalKey, this.Connection.DbTool);
                using (ISboRecordset rs = cp.RunQuery(getWavesWithOpenPickLists))
                {
                    if (rs.RecordCount > 0)
                    {
                        // The rule breach is thrown rather than added to errors, so the save stops
                        // at once.
                        throw new FensanixException(FensanixErrors.CannotCloseWaveWithOpenPickList(s_log, bo.InternalKey));
                    }
                }
            }
        }

        /// <summary>
        /// Gets the description from pick list.
        /// </summary>
        /// <param name="pickList">The pick list.</param>
        /// <returns>the description</returns>
        public string GetDescriptionFromPickList(TordeniaPickList pickList)
        {
            // A null pick list yields an empty description rather than an exception.
            if (pickList == null)
            {
                return string.Empty;
            }

            string desc;
            // Production pick lists are described by destination storage location and production
            // order. All other pick lists are described by customer and ship-to address, or by
            // target warehouse.
            if (pickList.PickObjType == TordeniaPickObjectType.Production)
            {
                // Fallback description when the production info query returns no row.
                desc = pickList.DestinationStorageLocationCode;
                string beasIndicator;
                bool isBeasPickList;
                TordeniaPickListProposalProvider plpProvider = new TordeniaPickListProposalProvider(this.Connection);
                // Assumes the pick list has at least one line with a BaseEntry; that entry is the
                // pick list proposal, and its first line's BaseType tells Beas production orders
                // apart from standard ones.
                isBeasPickList = plpProvider.GetBO(pickList.Lines[0].BaseEntry.Value).Lines[0].BaseType == SboObjectTypes.BeasProductionOrder;

                if (!isBeasPickList)
                {
                    // Both branches read from the first pick list line (BaseEntry, BaseLine), so
                    // the production order found is the one behind that line.
                    beasIndicator = SboCommands.GetProductionInfoFromPickListProposalLine(pickList.Lines[0].BaseEntry.Value, pickList.Lines[0].BaseLine.Value, this.Connection.DbTool);
                }
                else
                {
                    beasIndicator = SboCommands.GetBeasProductionInfoFromPickListProposalLine(pickList.Lines[0].BaseEntry.Value, pickList.Lines[0].BaseLine.Value, this.Connection.DbTool);
                }

                // Only the first row of the result is read.
                using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, beasIndicator, this.Connection))
                {
                    if (!rs.EoF)
                    {
                        // DocNum is read as a string for Beas orders and as an int for standard
                        // ones. Either way the result looks like
                        // DocNum-StorageLocation-U_TORDENIA_CUDE, for example "4711-PROD01-X".
                        if (isBeasPickList)
                        {
                            desc = string.Format("{0}-{1}-{2}", rs.GetTypedValue<string>("DocNum"), pickList.DestinationStorageLocationCode, rs.GetTypedValue<string>("U_TORDENIA_CUDE"));
                        }
                        else
                        {
                            desc = string.Format("{0}-{1}-{2}", rs.GetTypedValue<int>("DocNum"), pickList.DestinationStorageLocationCode, rs.GetTypedValue<string>("U_TORDENIA_CUDE"));
                        }
                    }
                }
            }
            else
            {
                // Line breaks in the address become ", " and the doubled separator left by an
                // empty line is collapsed. For example "Main St\r\rCity" becomes "Main St, , City"
                // and then "Main St, City".
                desc = string.Format("{0}-{1}-{2}", pickList.CardCode, pickList.CardName, pickList.ShipToAddress.Replace("\r", ", ").Replace(", , ", ", "));

                // A pick list that moves stock to a warehouse is described by that warehouse
                // instead of the address.
                if (!string.IsNullOrEmpty(pickList.MoveToWarehouse))
                {
                    TordeniaOseProvider prov = new TordeniaOseProvider(this.Connection);
                    TordeniaOseWarehouseInfo warehouseInfo = prov.GetTordeniaWarehouseInfo(pickList.MoveToWarehouse);

                    // A non-empty CardName replaces the earlier text with "CardName-". If CardName
                    // is empty, the warehouse part is appended to the card and address text built
                    // above.
                    if (!string.IsNullOrEmpty(pickList.CardName))
                    {
                        desc = string.Format("{0}-", pickList.CardName);
                    }

                    // Appends the warehouse code and its name from TordeniaOseProvider, for
                    // example "Customer-WH02-Main Store".
                    desc += string.Format("{0}-{1}", pickList.MoveToWarehouse, warehouseInfo.WarehouseName);
                }
            }
            // Cut to 254 characters, the same limit used for wave descriptions in
            // AddPickListsToWave.
            return StringHelper.Truncate(desc, 254);
        }

        /// <summary>
        /// Should a wave get closed?
        /// </summary>
        /// <param name="waveKey">The wave key.</param>
        /// <returns> true if wave needs to be closed</returns>
        public bool CanWaveBeClosed(int waveKey)
        {
            // Despite its name, this method closes the wave itself when the check passes, and
            // returns true only in that case.
            s_log.Debug("Checking if the wave can be closed.");
            bool waveClosed = false;
            string queryGetOpenPickLists = SboCommands.GetQueryGetOpenPickListsForWave(waveKey, this.Connection.DbTool);
            using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, queryGetOpenPickLists, this.Connection))
            {
                // Open pick lists remaining means the wave stays open and the method returns false
                // without writing anything.
                if (rs.RecordCount == 0)
                {
                    // If there are no open pick lists left for this wave, we close the wave.
                    using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
                    {
                        // The second GetBO argument is passed as true, unlike the other GetBO
                        // calls in this class. Validate.IsNotNull then rejects a missing wave
                        // before Close is called.
                        using (TordeniaWave waveToClose = this.GetBO(waveKey, true))
                        {
                            Validate.IsNotNull(waveToClose, "Wave");
                            this.Close(waveToClose);
                            waveClosed = true;
                        }

                        // Close opens its own inner scope; this outer scope is completed only
                        // after Close returns.
                        scope.Complete();
                    }
                }
            }

            return waveClosed;
        }
        
        /// <summary>
        /// Adds selected picklists to a wave. If the wave key is null, a new wave is created.
        /// </summary>
        /// <param name="listOfPickListEntries">List of pick lists.</param>
        /// <param name="waveKey">Wavekey. If null, a new wave is created.</param>
        /// <param name="throwOnOldWaveLocked">Throw exception when trying to add picklists to wave that is not locked by current user.</param>
        /// <returns>Returns wave entry if pick list is created. Otherwise returns null.</returns>
        public int? AddPickListsToWave(IList<int> listOfPickListEntries, int? waveKey, bool throwOnOldWaveLocked)
        {
            // Every change below, including new and updated waves, moved pick lists and closed
            // previous waves, commits together or not at all.
            using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                // The cache is used only for the lock check on previous waves; disposing it at the
                // end of the block disposes the waves it fetched.
                using (ObjectCacheWithDispose<int, TordeniaWave> waveCache = new ObjectCacheWithDispose<int, TordeniaWave>())
                {
                    if (throwOnOldWaveLocked)
                    {
                        // Registered only when throwOnOldWaveLocked is set. When the cache fetches
                        // a wave for a key, this handler loads it through a separate provider
                        // instance and throws if another user holds its lock, which aborts the
                        // whole operation.
                        waveCache.OnFetchObject += (sender, e) =>
                            {
                                TordeniaWaveProvider wProvider = new TordeniaWaveProvider(this.Connection);
                                e.Obj = wProvider.GetBO(e.Key);

                                if (e.Obj.LockedBy.HasValue)
                                {
                                    if (e.Obj.LockedBy.Value != this.Connection.InternalKeySboUser)
                                    {
                                        throw new FensanixException(FensanixErrors.WaveAlreadyLocked(s_log, e.Obj.LockedBy.Value, e.Obj.InternalKey));
                                    }
                                }
                            };
                    }
                    TordeniaPickListProvider plProvider = new TordeniaPickListProvider(this.Connection);
                    TordeniaPriorityProvider priorityProvider = new TordeniaPriorityProvider(this.Connection);
                    CollectionWithDispose<TordeniaPickList> plsCol = new CollectionWithDispose<TordeniaPickList>();
                    TordeniaWave wave = null;
                    List<TordeniaPickList> allPickListsForWave = null;
                    // Collects every wave that a selected pick list belonged to before this call,
                    // so those waves' descriptions can be rebuilt at the end.
                    HashSet<int> waveKeysPickListsWerePreviouslyAssignedTo = new HashSet<int>();

                    try
                    {
                        // Counts production and non-production pick lists across the selected
                        // lists and the wave's existing lists; a mix of both is rejected below.
                        int mcCountProduction = 0, mcCountOther = 0;
                        bool newWave = false;

                        // With a key, the existing wave and its current pick lists are loaded, and
                        // newWave is set to true, which makes the save below an update. Without a
                        // key, a fresh Open wave is created and saved with AddBO.
                        if (waveKey.HasValue)
                        {
                            newWave = true;
                            wave = this.GetBO(waveKey.Value);
                            allPickListsForWave = plProvider.GetPickListsForWave(waveKey.Value);
                        }
                        else
                        {
                            wave = this.GetNewBO();
                        }

                        // Seeds for the minimum search in
                        // AddPickListsToWave_SetPickListProperties: DateTime.MaxValue makes the
                        // first pick list's due date win, and the lowest priority sequence is
                        // replaced by any smaller pick list priority.
                        wave.DueDate = DateTime.MaxValue;
                        wave.Priority = priorityProvider.GetLowestPriority().Sequence;
                        wave.SameDelivery = true;
                        bool isFirst = true;
                        string storageLocation = null;

                        // Selected pick lists are folded in first, so the first selected list sets
                        // the starting description and storage location.
                        foreach (int plEntry in listOfPickListEntries)
                        {
                            TordeniaPickList pl = plProvider.GetBO(plEntry);
                            this.AddPickListsToWave_SetPickListProperties(wave, ref mcCountProduction, ref mcCountOther, ref isFirst, pl, ref storageLocation);
                            plsCol.Add(pl);
                        }

                        // The wave's existing pick lists are folded in too, so due date, priority,
                        // SameDelivery and the type counts cover the whole resulting wave.
                        if (allPickListsForWave != null)
                        {
                            foreach (TordeniaPickList pl in allPickListsForWave)
                            {   // Add/update properties of the wave from pick lists that are in created wave to new wave
                                this.AddPickListsToWave_SetPickListProperties(wave, ref mcCountProduction, ref mcCountOther, ref isFirst, pl, ref storageLocation);
                            }
                        }

                        // Runs before anything is written, so a mixed wave is refused with no
                        // changes made.
                        if (mcCountOther > 0 && mcCountProduction > 0)
                        {
                            throw new FensanixException(FensanixErrors.DifferentPickObjectTypesWhenCreatingWave(s_log));
                        }

                        // Builds a comma-separated list of the selected pick list DocEntry values,
                        // for example "101, 102, 105"; pick lists already on the wave are not
                        // included.
                        StringBuilder sb = new StringBuilder();
                        string delimiter = "";
                        foreach (TordeniaPickList pl in plsCol)
                        {
                            sb.Append(delimiter);
                            sb.Append(pl.DocEntry);
                            delimiter = ", ";
                        }

                        // The DocEntry list replaces the description when the lists do not share
                        // one delivery, and also for any wave containing production lists.
                        // Otherwise the shared description from the first pick list is kept.
                        // Either way it is cut to 254 characters.
                        if (!wave.SameDelivery)
                        {
                            wave.Description = sb.ToString().Substring(0, Math.Min(254, sb.ToString().Length));
                        }
                        else
                        {
                            if (mcCountProduction > 0)
                            {
                                wave.Description = sb.ToString().Substring(0, Math.Min(254, sb.ToString().Length));
                            }
                        }

                        // Create wave (if creating new one) / update wave description
                        if (!newWave)
                        {
                            // AddBO returns the new key, which becomes the method's return value
                            // and the key written onto the pick lists.
                            waveKey = Convert.ToInt32(this.AddBO(wave));
                        }
                        else
                        {
                            this.UpdateBO(wave, false, false);
                        }

                        // Update wavekey of picklists and close previous waves
                        foreach (TordeniaPickList pl in plsCol)
                        {
                            // A pick list's WaveKey before reassignment, or null if it was in no
                            // wave.
                            int? previousWave = pl.WaveKey;

                            // Added even when it equals the target wave, so the target's
                            // description can also be rebuilt in the final loop.
                            if (previousWave.HasValue)
                            {
                                waveKeysPickListsWerePreviouslyAssignedTo.Add(previousWave.Value);
                            }

                            // Pick lists already on the target wave are neither rewritten nor
                            // lock-checked.
                            if (previousWave != waveKey)
                            {
                                if (throwOnOldWaveLocked)
                                {
                                    if (previousWave.HasValue)
                                    {
                                        // The return value is ignored; fetching through the cache
                                        // triggers the lock handler, and the cache fetches each
                                        // previous wave once.
                                        waveCache.GetByKey(previousWave.Value); //cache has hook, which checks if lock of picklist return is the same and if not throws Exception
                                    }
                                }
                                pl.WaveKey = waveKey;
                                plProvider.UpdateBO(pl, false, false);
                                if (previousWave.HasValue)
                                {
                                    // close the previous wave if it has no open pick lists
                                    this.CanWaveBeClosed(previousWave.Value);
                                }
                            }
                        }

                        // check the waveKeysPickListsWerePreviouslyAssignedTo and make sure that the descriptions are updated
                        foreach (int previousWave in waveKeysPickListsWerePreviouslyAssignedTo)
                        {
                            // Rebuilds each previous wave's description and SameDelivery flag from
                            // the pick lists it holds now, after the moves above.
                            using (TordeniaWave waveBo = this.GetBO(previousWave))
                            {
                                string waveKeyWhere = string.Format("{0} = {1}", SqlCommandHelper.EscapeColumnName("WaveKey"), previousWave);
                                CollectionWithDispose<TordeniaPickList> allPicklists = new CollectionWithDispose<TordeniaPickList>();
                                // Loads every pick list whose WaveKey column equals this previous
                                // wave, with the column name escaped for the database.
                                plProvider.GetBOsByWhereClause(s_log, waveKeyWhere, null, 0, false, allPicklists, false);
                                if (allPicklists.Count > 0)
                                {
                                    // update the description, same delivery, ...
                                    sb = new StringBuilder();
                                    delimiter = "";

                                    string firstCardCode = allPicklists[0].CardCode;
                                    string previousCardCode = allPicklists[0].CardCode;
                                    // SameDelivery is set false whenever the card code changes
                                    // from the last one seen. The check after the loop sets it
                                    // back to true when the last card code seen equals the first.
                                    foreach (TordeniaPickList pl in allPicklists)
                                    {
                                        if (pl.CardCode != previousCardCode)
                                        {
                                            waveBo.SameDelivery = false;
                                            previousCardCode = pl.CardCode;
                                        }

                                        sb.Append(delimiter);
                                        sb.Append(pl.DocEntry);
                                        delimiter = ", ";
                                    }

                                    if (firstCardCode.Equals(previousCardCode))
                                    {
                                        waveBo.SameDelivery = true;
                                    }

                                    if (!waveBo.SameDelivery)
                                    {
                                        // Mixed customers get the DocEntry list, cut to 254
                                        // characters, as their description.
                                        waveBo.Description = sb.ToString().Substring(0, Math.Min(254, sb.ToString().Length));
                                        this.UpdateBO(waveBo, false, false);
                                    }
                                    else
                                    {
                                        // For a single-customer wave, the description is taken
                                        // from the first selected pick list, not from this wave's
                                        // own lists, and is saved only if it differs.
                                        if (waveBo.Description != this.GetDescriptionFromPickList(plsCol[0]))
                                        {
                                            waveBo.Description = this.GetDescriptionFromPickList(plsCol[0]);
                                            this.UpdateBO(waveBo, false, false);
                                        }
                                    }
                                }
                                else
                                {
                                    // A previous wave left with no pick lists keeps its record but
                                    // its description is cleared.
                                    waveBo.Description = string.Empty;
                                    this.UpdateBO(waveBo, false, false);
                                }
                            }
                        }
                    }
                    finally
                    {
                        // Disposes the wave and the existing pick lists loaded for it. This runs
                        // whether or not an exception occurred, so scope.Complete below is skipped
                        // on failure and the transaction rolls back.
                        if (allPickListsForWave != null)
                        {
                            foreach (TordeniaPickList pl in allPickListsForWave)
                            {
                                pl.Dispose();
                            }
                        }

                        wave.Dispose();
                    }

                    scope.Complete();
                }
            }

            // Either the key passed in or the key of the newly added wave.
            return waveKey;
        }

        /// <summary>
        /// Adds the pick lists to wave_ set pick list properties.
        /// </summary>
        /// <param name="wave">The wave.</param>
        /// <param name="countProduction">The countProduction.</param>
        /// <param name="countOther">The countOther.</param>
        /// <param name="isFirst">The is first.</param>
        /// <param name="pickList">The pick list.</param>
        /// <param name="storageLocation">The storage location.</param>
        private void AddPickListsToWave_SetPickListProperties(TordeniaWave wave, ref int countProduction, ref int countOther, ref bool isFirst, TordeniaPickList pickList, ref string storageLocation)
        {
            // Counts feed the check in AddPickListsToWave that rejects waves mixing production and
            // non-production pick lists.
            if (pickList.PickObjType == TordeniaPickObjectType.Production)
            {
                countProduction++;
            }
            else
            {
                countOther++;
            }

            // The wave keeps the earliest due date among its pick lists.
            if (wave.DueDate > pickList.DueDate)
            {
                wave.DueDate = pickList.DueDate;
            }

            // The wave keeps the smallest priority value among its pick lists.
            if (wave.Priority > (int)pickList.Priority)
            {
                wave.Priority = (int)pickList.Priority;
            }

            // The first pick list seen sets the description and the storage location that later
            // lists are compared against.
            if (isFirst)
            {
                wave.Description = this.GetDescriptionFromPickList(pickList);
                isFirst = false;

                storageLocation = pickList.DestinationStorageLocationCode;
            }
            else
            {
                // Once SameDelivery is false it stays false for the rest of the fold, and later
                // lists no longer change the description.
                if (wave.SameDelivery)
                {
                    if (pickList.PickObjType == TordeniaPickObjectType.Production)
                    {
                        // Production lists match when their destination storage location equals
                        // the stored one. An empty stored location never causes a mismatch and is
                        // replaced by the next list's location.
                        if (pickList.DestinationStorageLocationCode != storageLocation && !string.IsNullOrEmpty(storageLocation))
                        {
                            wave.Description = null;
                            wave.SameDelivery = false;
                        }
                        else
                        {
                            storageLocation = pickList.DestinationStorageLocationCode;
                        }
                    }
                    else
                    {
                        // Non-production lists match only when their full computed description
                        // equals the current one. For example, a different ship-to address or
                        // target warehouse makes SameDelivery false and clears the description.
                        if (wave.Description != this.GetDescriptionFromPickList(pickList))
                        {
                            wave.Description = null;
                            wave.SameDelivery = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds lock in wave it table for specified user.
        /// </summary>
        /// <param name="waveKey">Wave key of wave to lock.</param>
        /// <exception cref="FensanixException">Thrown if wave is already locked or doesn't exist.</exception>
        public void LockWave(int waveKey)
        {
            // Runs without its own TransactionScope, so the read and the save of the lock join any
            // ambient transaction or run on their own.
            if (s_log.IsDebugEnabled)
            {
                s_log.DebugFormat("Trying to lock wave with key '{0}' by user '{1}'", waveKey, this.Connection.InternalKeySboUser);
            }

            using (TordeniaWave wave = this.GetBO(waveKey))
            {
                if (wave != null)
                {
                    if (wave.LockedBy.HasValue)
                    {
                        // A LockedBy of 0 or less counts as unlocked. A lock held by the current
                        // user is accepted and simply written again.
                        if (wave.LockedBy.Value > 0)
                        {
                            if (wave.LockedBy.Value != this.Connection.InternalKeySboUser)
                            {
                                throw new FensanixException(FensanixErrors.WaveAlreadyLocked(s_log, wave.LockedBy.Value, waveKey));
                            }
                        }
                    }

                    // Only open waves can be locked; a closed wave throws CannotLockClosedWave
                    // even if it is unlocked.
                    if (wave.DocStatus != TordeniaDocumentStatus.Closed)
                    {
                        wave.LockedBy = this.Connection.InternalKeySboUser;
                        this.UpdateBO(wave, false, false); // no need to recalculate the sequence here and no need to pass base doc status check in CheckBO (since the bo is not closed)
                        if (s_log.IsDebugEnabled)
                        {
                            s_log.DebugFormat("The wave with key '{0}' is locked by user '{1}'", waveKey, this.Connection.InternalKeySboUser);
                        }
                    }
                    else
                    {
                        throw new FensanixException(FensanixErrors.CannotLockClosedWave(s_log, waveKey));
                    }
                }
                else
                {
                    throw new FensanixException(FensanixErrors.WaveNotFound(s_log, waveKey));
                }
            }
        }

        /// <summary>
        /// Removes lock in wave it table.
        /// </summary>
        /// <param name="waveKey">Wave key of wave to unlock.</param>
        /// <exception cref="FensanixException">Thrown if wave doesn't exist.</exception>
        public void UnlockWave(int waveKey)
        {
            if (s_log.IsDebugEnabled)
            {
                s_log.DebugFormat("Trying to unlock wave with key '{0}'.", waveKey);
            }

            // The lock is cleared regardless of which user set it; no ownership check is made
            // here.
            using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                using (TordeniaWave wave = this.GetBO(waveKey))
                {
                    if (wave != null)
                    {
                        if (!wave.LockedBy.HasValue)
                        {
                            // Unlocking a wave that is not locked is only logged as a warning and
                            // still completes the scope without saving.
                            s_log.WarnFormat("Trying to unlock wave with key '{0}', but the wave is not locked.", waveKey);
                        }
                        else
                        {
                            if (s_log.IsDebugEnabled)
                            {
                                s_log.DebugFormat("Unlocking wave with key '{0}'. It was locked by '{1}'", waveKey, wave.LockedBy);
                            }

                            wave.LockedBy = null;
                            this.UpdateBO(wave, false, false); // no need to recalculate the sequence here and no need to pass base doc status check in CheckBO (since the bo is not closed)
                        }
                    }
                    else
                    {
                        throw new FensanixException(FensanixErrors.WaveNotFound(s_log, waveKey));
                    }
                }

                scope.Complete();
            }
        }

        /// <summary>
        /// Get Pick Pack remarks for wave.
        /// </summary>
        /// <param name="waveKey">Wave key of wave.</param>
        /// <returns>String with aggregated remarks</returns>
        public string GetPickPackRemarks(int waveKey)
        {
            // Joins the non-empty remarks of the wave's pick lists with ";". For example, rows
            // "Fragile", "" and "Cold" give "Fragile;Cold", and no rows give an empty string.
            StringBuilder sb = new StringBuilder();
            string queryGetPickPackRemarks = SboCommands.GetQueryGetPickPackRemarksForWave(waveKey, this.Connection.DbTool);

            TordeniaCommandProviderInternal cp = new TordeniaCommandProviderInternal(this.Connection);

            string delimiter = string.Empty;
            using (ISboRecordset rs = cp.RunQuery(queryGetPickPackRemarks))
            {
                while (!rs.EoF)
                {
                    string remark = rs.GetTypedValue<string>("PickPackRemarks");

                    if (!string.IsNullOrEmpty(remark))
                    {
                        sb.Append(delimiter);
                        sb.Append(remark);
                        delimiter = ";";
                    }

                    rs.MoveNext();
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Updates the wave from pick lists (document dates and priority).
        /// </summary>
        /// <param name="docEntry">The doc entry.</param>
        public void UpdateWaveFromPickLists(int docEntry)
        {
            // Only the first row of the result supplies the due date and priority used in the
            // update.
            string queryGetData = SboCommands.GetQueryGetWaveDataFromPickLists(docEntry, this.Connection.DbTool);
            DateTime dueDate;
            int priority;
            using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, queryGetData, this.Connection))
            {
                // No row means nothing to copy, so the wave is left unchanged.
                if (rs.EoF)
                {
                    return;
                }

                dueDate = rs.GetTypedValue<DateTime>("DueDate");
                priority = rs.GetTypedValue<int>("Priority");
            }

            string queryUpdate = SboCommands.GetQueryUpdateWaveFromPickLists(docEntry, dueDate, priority, this.Connection.DbTool);
            // The update is a direct SQL command rather than UpdateBO, so the business object
            // checks in CheckBO do not apply to it.
            this.Connection.CreateCommand(queryUpdate).ExecuteNonQuery();
        }

        /// <summary>
        /// Prints Item Labels for the given wave.
        /// </summary>
        /// <param name="waveKey">The wave key.</param>
        /// <param name="deviceID">The device ID.</param>
        /// <returns>a TordeniaOsePrinter instance</returns>
        public TordeniaOsePrinter PrintItemLabels(int waveKey, string deviceID)
        {
            TordeniaOsePrinter printer = null;
            TordeniaPrintReportProvider reportProvider = new TordeniaPrintReportProvider(this.Connection);

            // Each row of the result is one label to print, with item, batch, best-before date,
            // quantity and destination storage location.
            string query = SboCommands.GetItemsForPrintingItemLabelsByWave(waveKey, this.Connection.DbCultureInfo, this.Connection.DbTool);

            using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, this.Connection))
            {
                while (!rs.EoF)
                {
                    // The quantity is rounded up to a whole label count, for example 2.3 becomes
                    // 3. Only the printer returned by the last call is kept and returned, so the
                    // result is null when no rows are found.
                    printer = reportProvider.PrintItemLabel(
                        rs.GetTypedValue<string>("ItemCode"),
                        rs.GetTypedValue<string>("BatchNumber"),
                        rs.GetTypedValue<string>("InternalBatchNumber"),
                        rs.GetTypedValue<DateTime?>("BestBeforeDate"),
                        "TORDENIA_WAVE",
                        waveKey,
                        null,
                        Convert.ToInt32(Math.Ceiling(rs.GetTypedValue<double>("Quantity"))),
                        0,
                        null,
                        deviceID,
                        rs.GetTypedValue<string>("DestStorLocCode"),
                        null,
                        null,
                        null,
                        null);

                    rs.MoveNext();
                }
            }

            // After printing, the wave is flagged as having printed labels; a missing wave is
            // skipped without an error.
            using (TordeniaWave wave = this.GetBO(waveKey))
            {
                if (wave != null)
                {
                    wave.ItemLabelsPrinted = true;

                    this.UpdateBO(wave, true, false);
                }
            }

            return printer;
        }

        /// <summary>
        /// Logs the wave start
        /// </summary>
        /// <param name="waveKey">wave key</param>
        /// <param name="allowToStartNew">if true, new operation is created if wave is already started by other user</param>
        /// <param name="operationType">operation type for universal time log.</param>
        public void LogStart(int waveKey, bool allowToStartNew, string operationType)
        {
            // One timestamp is taken before the loop, so every pick list in the wave gets the same
            // start time.
            DateTime time = DateTime.Now;
            
            using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                TordeniaDocumentStartStopTimeProvider provider = new TordeniaDocumentStartStopTimeProvider(this.Connection);

                // Only open pick lists of the wave are logged as started.
                string query = SboCommands.GetQueryGetOpenPickListsForWave(waveKey, this.Connection.DbTool);

                using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, this.Connection))
                {
                    // The -1 seed is overwritten as soon as a row exists and is not read when the
                    // query returns none.
                    int? previousOperationKey = -1;

                    if (!rs.EoF)
                    {
                        int docEntry = rs.GetTypedValue<int>("DocEntry");

                        // The first pick list is logged with no previous operation key. Each later
                        // call passes the key returned by the call before it, chaining all of the
                        // wave's pick lists into the same logged operation.
                        previousOperationKey = provider.LogStartDocument("TORDENIA_PLHE", docEntry, null, time, operationType, null, allowToStartNew);
                        rs.MoveNext();
                    }

                    while (!rs.EoF)
                    {
                        int docEntry = rs.GetTypedValue<int>("DocEntry");

                        previousOperationKey = provider.LogStartDocument("TORDENIA_PLHE", docEntry, null, time, operationType, previousOperationKey, allowToStartNew);
                        rs.MoveNext();
                    }
                }

                scope.Complete();
            }
        }

        /// <summary>
        /// Logs the wave stop
        /// </summary>
        /// <param name="waveKey">wave key</param>
        /// <param name="operationType">The operation type.</param>
        public void LogStop(int waveKey, string operationType)
        {
            // Shares one stop time across all pick lists, mirroring LogStart.
            DateTime time = DateTime.Now;

            using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                TordeniaDocumentStartStopTimeProvider provider = new TordeniaDocumentStartStopTimeProvider(this.Connection);

                // Unlike LogStart, this query takes all pick lists of the wave, not just the open
                // ones, so lists completed during the operation are also stopped.
                string query = SboCommands.GetQueryGetPickListsForWave(waveKey, this.Connection.DbTool);

                using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, this.Connection))
                {
                    int? previousOperationKey = -1;

                    if (!rs.EoF)
                    {
                        int docEntry = rs.GetTypedValue<int>("DocEntry");

                        // Chained the same way as in LogStart: null for the first pick list, then
                        // the key returned by the previous call. There is no allowToStartNew flag
                        // here.
                        previousOperationKey = provider.LogStopDocument("TORDENIA_PLHE", docEntry, null, time, operationType, null);
                        rs.MoveNext();
                    }

                    while (!rs.EoF)
                    {
                        int docEntry = rs.GetTypedValue<int>("DocEntry");

                        previousOperationKey = provider.LogStopDocument("TORDENIA_PLHE", docEntry, null, time, operationType, previousOperationKey);
                        rs.MoveNext();
                    }
                }

                scope.Complete();
            }
        }
    }
}
