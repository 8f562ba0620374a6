/*
 * Saves pick list documents and keeps the records tied to them in step whenever a pick list is
 * added, updated, deleted or closed. The add, delete and close hooks for lines lock or unlock
 * sales order line quantities, consume pick list proposal lines, and create or remove inventory
 * locking records. Adding and updating a header then refresh the linked wave and run transaction
 * notification. Updating also enqueues an export notification while the list stays open. The check
 * overrides add to an error collection instead of throwing, while AddLine, CloseDocument and
 * ConsumeDocLineByDocLine throw FensanixException. Closing runs inside a transaction scope that
 * releases locks, closes serial number links and may close the parent proposal and check the route
 * and wave.
 */
using Fensanix.Foundation;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.DataObjects;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reflection;
using System.Transactions;
using Validate = Fensanix.Foundation.Data.Sbo.Validate;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    /// <summary>
    /// Provider to manage the database calls of the <seealso cref="TordeniaPickList"/> business object.
    /// </summary>
    public partial class TordeniaPickListProvider : TordeniaDocumentProvider<TordeniaPickList, TordeniaPickListLine>
    {
        /// <summary>
        /// One logger is shared by every instance. It is passed into each FensanixErrors factory
        /// call below, so a reported error is also written to this log.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private static Type s_pickListControllerType = null;
        private static Type s_pickListRobotType = null;
        private static Type s_tordeniaPickListInterface = null;

        /// <summary>
        /// A process-wide counter shared by all instances. UpdateBO and CloseDocument read IsZero
        /// when they enqueue a notification: they pass an empty string while the counter is zero
        /// and "E" otherwise.
        /// </summary>
        public static LockCounter BlockExportInterface { get; } = new LockCounter(null);

        /// <summary>
        /// Object type of the pick list, used as base and ignore document type.
        /// </summary>
        public const string BoName = "TORDENIA_PLHE";

        /// <summary>
        /// Default constructor.
        /// </summary>
        public TordeniaPickListProvider()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="conn">Connection.</param>
        public TordeniaPickListProvider(TordeniaDbConnection conn)
        {
            // Most helper providers created in the methods below are built on this Connection, so
            // they all work against the same database session as this provider.
            Connection = conn;
        }

        /// <summary>
        /// Adds a new picklist in the database.
        /// </summary>
        /// <param name="bo">Picklist.</param>
        /// <returns>Document identifier.</returns>
        public override string AddBO(TordeniaPickList bo)
        {
           
            // The status update runs before base.AddBO, so anything it sets on bo is part of the
            // insert instead of needing a second write.
            UpdatePickListStatusWithoutSave(bo);
            
            // The wave refresh and the serial number links below come after this insert, because
            // the links read bo.DocEntry and the wave is recomputed from its pick lists in the
            // database.
            string docEntry = base.AddBO(bo);

            // Only pick lists assigned to a wave trigger the refresh. WaveKey is nullable and is
            // cast to int only after the null check.
            if (bo.WaveKey != null)
            {
                TordeniaWaveProvider waveProvider = new TordeniaWaveProvider(Connection);
                waveProvider.UpdateWaveFromPickLists((int)bo.WaveKey);
            }


            // Writes one link record for each serial number on each line, keyed by the pick list
            // entry, the line number and base type TORDENIA_PLHE. For example, a line holding
            // three serial numbers produces three links. Lines whose list is null or empty produce
            // none.
            TordeniaSerialNumberLinkToDocumentProvider serialLinkProvider = new TordeniaSerialNumberLinkToDocumentProvider(Connection);
            foreach (TordeniaPickListLine line in bo.Lines)
            {
                if (line.ListOfSerialNumbers != null && line.ListOfSerialNumbers.Count > 0)
                {
                    foreach (SerialNumberInfo serialInfo in line.ListOfSerialNumbers)
                    {
                        // Each link object is disposed as soon as it has been added, so only one
                        // link object is alive at a time.
                        using (TordeniaSerialNumberLinkToDocument serialLink = serialLinkProvider.GetNewBO())
                        {
                            serialLink.BaseEntry = (int)bo.DocEntry;
                            serialLink.BaseLine = line.LineNum;
                            serialLink.BaseType = "TORDENIA_PLHE";
                            serialLink.SerialKey = serialInfo.SerialKey;

                            serialLinkProvider.AddBO(serialLink);
                        }
                    }
                }
            }

            // Transaction notification runs last, after the header, the wave and the serial links
            // are all written, and it carries the Add type.
            RunTransactionNotification(bo, SboTransactionType.Add);

            return docEntry;
        }


        /// <summary>
        /// Updates the picklist in the database.
        /// </summary>
        /// <param name="bo">Picklist.</param>
        /// <param name="onlyUpdateHeader">True if only the picklist header should be updated.</param>
        /// <param name="baseDocumentIsClosing">
        /// Flag showing whether the base document is closing or not.
        /// (This parameter is needed to validate correctly, because in that case the closing is valid.)
        /// </param>
        public override void UpdateBO(TordeniaPickList bo, bool onlyUpdateHeader, bool baseDocumentIsClosing)
        {
            // The status is captured before recalculation so that a change into Closed during this
            // update can be detected.
            TordeniaPickListStatus oldStatus = bo.PickListStatus;
            UpdatePickListStatusWithoutSave(bo);

            // Only a transition into Closed takes this path, for example Ready before the call and
            // Closed after it. CloseDocument saves the document itself through base.CloseDocument,
            // so the return skips the plain update, the wave refresh and the Update notification.
            // A list that was already Closed before the call goes through the normal update
            // instead.
            if (bo.PickListStatus != oldStatus && bo.PickListStatus == TordeniaPickListStatus.Closed)
            {
                CloseDocument(bo);
                return;
            }

            base.UpdateBO(bo, onlyUpdateHeader, baseDocumentIsClosing);
            // The wave is recomputed after the base update, so it sees this pick list's newly
            // saved state.
            if (bo.WaveKey != null)
            {
                TordeniaWaveProvider waveProvider = new TordeniaWaveProvider(Connection);
                waveProvider.UpdateWaveFromPickLists((int)bo.WaveKey);
            }
            // Closed pick lists get no Update notification here. The entry is queued under
            // "WA.PLHE" with the DocEntry as text, and the last argument comes from
            // BlockExportInterface.
            if(bo.PickListStatus != TordeniaPickListStatus.Closed)
                new TordeniaNotificationQueueProvider(Connection).Enqueue(TordeniaNotificationQueueAction.Update, "WA.PLHE", bo.DocEntry.ToString(), TordeniaNotificationQueueSource.BusinessObjectProvider, BlockExportInterface.IsZero ? "" : "E");

            RunTransactionNotification(bo, SboTransactionType.Update);
        }

        /// <summary>
        /// Deletes a picklist from the database.
        /// </summary>
        /// <param name="bo">Picklist.</param>
        public override void DeleteBO(TordeniaPickList bo)
        {
            // The delete and the Cancel notification share one scope. If either throws, Complete
            // is not reached, and disposing the scope rolls back the delete.
            using (TransactionScope transactionScope = TordeniaDbConnection.GetNewTransactionScope())
            {
                base.DeleteBO(bo);
                RunTransactionNotification(bo, SboTransactionType.Cancel);
                transactionScope.Complete();
            }
        }

        /// <summary>
        /// Creates a new picklist object.
        /// </summary>
        /// <returns>Picklist.</returns>
        public override TordeniaPickList GetNewBO()
        {
            TordeniaPickList pickList = base.GetNewBO();
            // Every new pick list starts as NotReady, whatever the base provider set.
            pickList.PickListStatus = TordeniaPickListStatus.NotReady;
            return pickList;
        }

        /// <summary>
        /// Gets a new picklist line object.
        /// </summary>
        /// <param name="bo">Picklist.</param>
        /// <param name="autoLineNum">True if the line number should be set automatically.</param>
        /// <returns>Picklist line.</returns>
        protected override TordeniaPickListLine GetNewLine(TordeniaPickList bo, bool autoLineNum)
        {
            TordeniaPickListLine line = base.GetNewLine(bo, autoLineNum);
            // New lines also start as NotReady and get Int32.MaxValue as their Sequence until a
            // caller sets a different one.
            line.PickListLineStatus = TordeniaPickListStatus.NotReady;
            line.Sequence = Int32.MaxValue;
            return line;
        }

        /// <summary>
        /// Checks the picklist business object.
        /// </summary>
        /// <param name="errors">Error list.</param>
        /// <param name="bo">Picklist.</param>
        /// <param name="baseDocumentIsClosing">True if the base document is closing.</param>
        protected override void CheckBO(Collection<FensanixError> errors, TordeniaPickList bo, bool baseDocumentIsClosing)
        {
            // Base errors come first, and this override only appends to the same collection.
            base.CheckBO(errors, bo, baseDocumentIsClosing);
            // The business partner check runs for open documents that have a CardCode, and also
            // for sales pick lists, even when CardCode is empty. In that case the empty code is
            // passed to the activity check.
            if (bo.DocStatus != TordeniaDocumentStatus.Closed
                && (!String.IsNullOrEmpty(bo.CardCode) || (bo.PickObjType == TordeniaPickObjectType.Sales)))
            {
                // This provider is built without a connection, so the connection is passed into
                // the activity check call instead.
                TordeniaBusinessPartnerProvider businessPartnerProvider = new TordeniaBusinessPartnerProvider();
                if (!businessPartnerProvider.IsBusinessPartnerCurrentlyActive(bo.CardCode, Connection))
                {
                    errors.Add(FensanixErrors.CannotCreateUpdatePickListForFrozenBusinessPartner(s_log, bo.CardCode, bo.CardName));
                }
            }


            // Each line may carry no more serial numbers than Quantity times QuantityPerUom,
            // rounded to zero decimals. For example, Quantity 2 and QuantityPerUom 1.5 allow 3
            // serial numbers, so 4 adds an error and 3 passes. Lines with a null list are skipped.
            foreach (TordeniaPickListLine line in bo.Lines)
            {
                if (line.ListOfSerialNumbers != null
                    && Convert.ToDouble(line.ListOfSerialNumbers.Count) > FormattingHelper.RoundSAPDecimal(line.Quantity * line.QuantityPerUom, 0))
                {
                    errors.Add(FensanixErrors.SerialNumbersLinkedMoreThanQuantityOnDocument(s_log, "TORDENIA_PLHE", bo.DocEntry, line.LineNum, line.ListOfSerialNumbers.Count, line.Quantity));
                }
            }
        }

        /// <summary>
        /// Checks the picklist lines.
        /// </summary>
        /// <param name="errors">Error list.</param>
        /// <param name="line">Picklist line.</param>
        protected override void CheckBOLine(Collection<FensanixError> errors, TordeniaPickListLine line)
        {
            base.CheckBOLine(errors, line);

            TordeniaItemAllConnectionsProvider itemProvider = new TordeniaItemAllConnectionsProvider(Connection);
            // The cached item info supplies IsInventoryItem for the storage location rule below.
            TordeniaItemInfo item = itemProvider.GetCachedItemInfo(line.ItemCode);

            // A line may have no base at all, or be based on a sales order or on a pick list
            // proposal (TORDENIA_PLPH). Any other base type adds an error.
            if (line.BaseType != null
                && !SboHelper.IsSameObjectType(SboObjectType.SalesOrder, line.BaseType)
                && !SboHelper.IsSameObjectType("TORDENIA_PLPH", line.BaseType))
            {
                errors.Add(FensanixErrors.NotSupportedBaseTypeForPickListLine(s_log, line.DocEntry, line.LineNum, line.BaseType));
            }
            
            // Inventory items may be Ready only once a storage location is set. A NotReady line
            // with no location passes this check.
            if (item.IsInventoryItem
                && line.StorageLocationCode == null
                && line.PickListLineStatus == TordeniaPickListStatus.Ready)
            {
                errors.Add(FensanixErrors.WrongStatusForPickListLineWithNoStorLoc(s_log, line.DocEntry, line.LineNum, line.PickListLineStatus.ToString()));
            }

            // QuantityPacked may equal QuantityPicked but not exceed it.
            if (line.QuantityPacked > line.QuantityPicked)
            {
                errors.Add(FensanixErrors.QuantityPackedMoreThanQuantityPicked(s_log, line.DocEntry, line.LineNum, line.ItemCode));
            }

            // The quantity counts as zero after rounding to six decimals, so 0.0000004 counts as
            // zero. A zero-quantity line must be Closed or ForcedClosed.
            if (FormattingHelper.RoundSAPDecimal(line.Quantity, 6) == 0)
            {
                if (line.PickListLineStatus != TordeniaPickListStatus.Closed
                    && line.PickListLineStatus != TordeniaPickListStatus.ForcedClosed)
                {
                    errors.Add(FensanixErrors.WrongStatusPickListLineForQuantity(s_log, line.PickListLineStatus));
                }
            }
        }

        /// <summary>
        /// Checks whether the picklist can be added.
        /// </summary>
        /// <param name="bo">Picklist.</param>
        /// <returns>Errors.</returns>
        public override Collection<FensanixError> IsNewBOValid(TordeniaPickList bo)
        {
            // These checks append to the errors returned by the base validation.
            Collection<FensanixError> errors = base.IsNewBOValid(bo);

            TordeniaCommandProviderInternal commandProvider = new TordeniaCommandProviderInternal(Connection);
            // PickListProposalEntry must have a value here, because casting a null nullable int
            // throws InvalidOperationException. Any returned row means the proposal is closed, and
            // a new pick list is refused.
            string query = SboCommands.GetQueryGetClosedPicklistProposal((int)bo.PickListProposalEntry, Connection.DbCultureInfo);
            using (ISboRecordset recordset = commandProvider.RunQuery(query))
            {
                if (recordset.RecordCount > 0)
                {
                    errors.Add(FensanixErrors.PickListProposalClosedWhenCreatingPickList(s_log, (int)bo.PickListProposalEntry));
                }
            }

            // Production pick lists get two more checks against their proposal lines.
            if (bo.PickObjType == TordeniaPickObjectType.Production)
            {
                TordeniaProductionOrderProvider productionOrderProvider = new TordeniaProductionOrderProvider();
                // The PC-FIPP parameter is read as a Boolean, with false passed in as the fallback
                // value. Only when it is true must every proposal line cover its complete
                // quantity.
                bool isParamFIPP = TordeniaParameterValueProvider.GetParameterValue<Boolean>(
                    productionOrderProvider.GetParametersPickingForProductionController(Connection),
                    "PC-FIPP",
                    false);
                if (isParamFIPP)
                {
                    query = SboCommands.GetProposalLinesForProductionWithIncompleteQuantity((int)bo.PickListProposalEntry, Connection.DbTool);
                    using (ISboRecordset recordset = SboRecordsetHelper.RunQuery(s_log, query, Connection))
                    {
                        if (!recordset.EoF)
                        {
                            errors.Add(FensanixErrors.PickListForProductionNotForCompleteQuantity(s_log, (int)bo.PickListProposalEntry));
                        }
                    }
                }

                // The release check runs for every production pick list, whatever PC-FIPP holds.
                // Any returned row means some proposal line is not released.
                query = SboCommands.GetProposalLinesForProductionNotReleased((int)bo.PickListProposalEntry, Connection.DbCultureInfo);
                using (ISboRecordset recordset = SboRecordsetHelper.RunQuery(s_log, query, Connection))
                {
                    if (!recordset.EoF)
                    {
                        errors.Add(FensanixErrors.PickListForProductionNotReleased(s_log, (int)bo.PickListProposalEntry));
                    }
                }
            }

            return errors;
        }

        /// <summary>
        /// Adds a picklist line to the correct database tables.
        /// </summary>
        /// <param name="bo">Picklist ID.</param>
        /// <param name="line">Picklist line.</param>
        protected override void AddLine(SboBusinessObject bo, TordeniaBusinessObjectLine line)
        {
            // Both casts use as. If either object is not a pick list type, the base-type steps and
            // the locking step are skipped, and only base.AddLine runs.
            TordeniaPickList tordeniaPickList = bo as TordeniaPickList;
            TordeniaPickListLine tordeniaPickListLine = line as TordeniaPickListLine;
            if (tordeniaPickList != null && tordeniaPickListLine != null && tordeniaPickListLine.BaseType != null)
            {
                // Unlike CheckBOLine, which only collects errors, a Ready line with zero quantity
                // throws here, before any lock or consumption is written.
                if (tordeniaPickListLine.PickListLineStatus == TordeniaPickListStatus.Ready
                    && FormattingHelper.RoundSAPDecimal(tordeniaPickListLine.Quantity, 6) == 0)
                {
                    s_log.ErrorFormat("The quantity for item {0}, picklist {1} is not correct for status {2}", tordeniaPickListLine.ItemCode, tordeniaPickListLine.Quantity, tordeniaPickListLine.PickListLineStatus);
                    throw new FensanixException(FensanixErrors.WrongStatusPickListLineForQuantity(s_log, tordeniaPickListLine.PickListLineStatus));
                }

                // The source of the line is reserved before the line is stored. A sales order base
                // locks quantity on the order line, and a proposal base consumes the proposal
                // line.
                if (SboHelper.IsSameObjectType(SboObjectType.SalesOrder, tordeniaPickListLine.BaseType))
                {
                    TordeniaDocumentLineLockProvider documentLineLockProvider = new TordeniaDocumentLineLockProvider(Connection);
                    documentLineLockProvider.LockQuantitySalesOrderLineByPickListLine(tordeniaPickListLine);
                }
                if (SboHelper.IsSameObjectType("TORDENIA_PLPH", tordeniaPickListLine.BaseType))
                {
                    TordeniaPickListProposalProvider tordeniaPickListProposalProvider = new TordeniaPickListProposalProvider(Connection);
                    tordeniaPickListProposalProvider.ConsumePickListProposalLineByPickListLine(tordeniaPickListLine);
                }
            }

            base.AddLine(bo, line);

            // Inventory locking is added after base.AddLine with the value "RESERVED", unless the
            // level is ItemNoLocking. This step runs even when BaseType is null.
            if (tordeniaPickList != null && tordeniaPickListLine != null && tordeniaPickListLine.InventoryLockingLevel != TordeniaInventoryLockingLevel.ItemNoLocking)
            {
                AddInventoryLocking(tordeniaPickList, tordeniaPickListLine, "RESERVED");
            }
        }
        /// <summary>
        /// Deletes a picklist line from the correct database tables.
        /// </summary>
        /// <param name="line">Picklist line.</param>
        protected override void DeleteLine(TordeniaBusinessObjectLine line)
        {
            // Sales order quantity is unlocked before the inventory locking records are removed,
            // and both happen before the line itself is deleted by the base call.
            TordeniaPickListLine tordeniaPickListLine = line as TordeniaPickListLine;
            if (tordeniaPickListLine != null && tordeniaPickListLine.BaseType != null)
            {
                if (SboHelper.IsSameObjectType(SboObjectType.SalesOrder, tordeniaPickListLine.BaseType))
                {
                    TordeniaDocumentLineLockProvider documentLineLockProvider = new TordeniaDocumentLineLockProvider(Connection);
                    documentLineLockProvider.UnlockQuantitySalesOrderLineByPickListLine(tordeniaPickListLine);
                }
            }

            if (tordeniaPickListLine != null)
            {
                DeleteInventoryLocking(tordeniaPickListLine);
            }

            base.DeleteLine(line);
        }

        /// <summary>
        /// Sets the picklist's status to closed in the database.
        /// </summary>
        /// <param name="document">Close picklist.</param>
        public override void CloseDocument(TordeniaPickList document)
        {
            // A null document throws here, before any query runs.
            Validate.IsNotNull(document, "document");

            Collection<FensanixError> errors = new Collection<FensanixError>();
            // This check runs outside the transaction and throws before anything is changed,
            // wrapping the collected errors in CannotClosePickList.
            if (HasStorageLocationCodeForPickListLineThatExistAsLocationForWarehouseAutomation(document))
            {
                errors.Add(FensanixErrors.StorageLocationCodeForPickListLineCannotExistAsLocationForWarehouseAutomation(s_log, "TORDENIA_PLHE", document.DocEntry));
            }
            if (errors.HasErrors())
            {
                throw new FensanixException(FensanixErrors.CannotClosePickList(s_log, errors, document.DocEntry));
            }

            // Every step from here to Complete shares one scope. An exception at any step rolls
            // back all the earlier ones, including base.CloseDocument.
            using (TransactionScope transactionScope = TordeniaDbConnection.GetNewTransactionScope())
            {
                // isIncrease is computed while the status still holds its pre-close value, because
                // the status becomes Closed further down. It is true for NotReady, PartiallyReady
                // and Ready, and false for any other status, such as ForcedClosed.
                bool isIncrease = document.PickListStatus == TordeniaPickListStatus.NotReady
                                || document.PickListStatus == TordeniaPickListStatus.PartiallyReady
                                || document.PickListStatus == TordeniaPickListStatus.Ready;

                TordeniaTempInventoryLockingProvider tempInventoryLockingProvider = new TordeniaTempInventoryLockingProvider(Connection);
                // When the pick list has no proposal, -1 is passed as the proposal entry.
                tempInventoryLockingProvider.ResetTempLockingToLocking((document.PickListProposalEntry ?? -1), "TORDENIA_PLPH", isIncrease);

                TordeniaInventoryLockingDetailProvider tordeniaInventoryLockingDetailProvider = new TordeniaInventoryLockingDetailProvider(Connection);
                TordeniaItemAllConnectionsProvider itemProvider = new TordeniaItemAllConnectionsProvider(Connection);
                // Locking details are fetched by document entry alone, with null for the line
                // where CloseLine and ForceCloseLine pass a line number. Each detail returned is
                // deleted.
                foreach (TordeniaInventoryLockingDetail il in tordeniaInventoryLockingDetailProvider.GetInventoryLockingDetailsByBase(
                    SboAttributeHelper.GetObjectType(typeof(TordeniaPickList)),
                    (int)document.DocEntry, null, true))
                {
                    tordeniaInventoryLockingDetailProvider.DeleteBO(il);
                }

                TordeniaSerialNumberLinkToDocumentProvider tordeniaSerialNumberLinkToDocumentProvider = new TordeniaSerialNumberLinkToDocumentProvider(Connection);
                tordeniaSerialNumberLinkToDocumentProvider.CloseAllSerialNumberLinks("TORDENIA_PLHE", document.DocEntry);

                // Collects the distinct item codes from DocLines. For example, lines for items A,
                // B and A yield A and B.
                Collection<string> itemCodes = new Collection<string>();
                foreach (TordeniaPickListLine line in document.DocLines)
                {
                    if (!itemCodes.Contains(line.ItemCode))
                    {
                        itemCodes.Add(line.ItemCode);
                    }
                }

                TordeniaDictionary<string, TordeniaItemInfo> items = itemProvider.GetCachedItemInfoInDictionary(itemCodes);
                TordeniaSerialNumberProvider tordeniaSerialNumberProvider = new TordeniaSerialNumberProvider(Connection);
                Collection<string> outOfStockCheckItems = new Collection<string>();
                foreach (string itemCode in itemCodes)
                {
                    // Only items with SAP serial numbers managed OnReleaseOnly are collected. The
                    // indexer expects the cached dictionary to hold every collected code.
                    if (items[itemCode].HasSAPSerialNumber && items[itemCode].ManageMethod == SboItemManageMethod.OnReleaseOnly)
                    {
                        outOfStockCheckItems.Add(itemCode);
                        }
                }

                if (outOfStockCheckItems.Count > 0)
                {
                    // Serial numbers are set out of stock only for pick lists that are not for
                    // production.
                    if (document.PickObjType != TordeniaPickObjectType.Production)
                    {
                        tordeniaSerialNumberProvider.SetSerialNumberOutOfStockForOnReleaseOnly("TORDENIA_PLHE", document.DocEntry, outOfStockCheckItems);
                    }
                }

                // ForcedClosed is kept as it is; any other status becomes Closed before
                // base.CloseDocument writes the document.
                if (document.PickListStatus != TordeniaPickListStatus.ForcedClosed)
                {
                    document.PickListStatus = TordeniaPickListStatus.Closed;
                }

                base.CloseDocument(document);

                // The open pick list query runs after base.CloseDocument, so this pick list's own
                // close is already written in the transaction. When no open pick list remains in
                // the proposal, the proposal is closed too.
                if (document.PickListProposalEntry != null)
                {
                    TordeniaCommandProviderInternal commandProvider = new TordeniaCommandProviderInternal(Connection);
                    string query = SboCommands.GetQueryGetTheOpenedPicklistInPicklistProposal((int)document.PickListProposalEntry, Connection.DbCultureInfo);
                    using (ISboRecordset recordset = commandProvider.RunQuery(query))
                    {
                        if (recordset.RecordCount == 0)
                        {
                            TordeniaPickListProposalProvider pickListProposalProvider = new TordeniaPickListProposalProvider(Connection);
                            TordeniaPickListProposal pickListProposal = pickListProposalProvider.GetBO((int)document.PickListProposalEntry, true);
                            pickListProposalProvider.CloseDocument(pickListProposal);
                        }
                    }
                }

                // The route check is skipped for force-closed pick lists. The wave check below
                // runs in both cases.
                if (document.PickListStatus != TordeniaPickListStatus.ForcedClosed)
                {
                    if (document.RouteKey != null)
                    {
                        TordeniaRouteProvider routeProvider = new TordeniaRouteProvider(Connection);
                        routeProvider.CanRouteBeClosed((int)document.RouteKey);
                    }
                }

                if (document.WaveKey != null)
                {
                    TordeniaWaveProvider waveProvider = new TordeniaWaveProvider(Connection);
                    waveProvider.CanWaveBeClosed((int)document.WaveKey);
                }

                // The Close notification and the transaction notification are the last steps
                // before Complete, so they roll back together with the close if either throws.
                new TordeniaNotificationQueueProvider(Connection).Enqueue(TordeniaNotificationQueueAction.Close, "WA.PLHE", document.DocEntry.ToString(), TordeniaNotificationQueueSource.BusinessObjectProvider, BlockExportInterface.IsZero ? "" : "E");
                RunTransactionNotification(document, SboTransactionType.Close);

                transactionScope.Complete();
            }

           
        }

        /// <summary>
        /// Sets a picklist line's quantity by the consumer line.
        /// E.g. Total moves, manual receipts.
        /// </summary>
        /// <typeparam name="U">Base type.</typeparam>
        /// <param name="sourceLine">Picklist line.</param>
        /// <param name="consumerLine">Consumer line.</param>
        protected override void ConsumeDocLineByDocLine<U>(TordeniaPickListLine sourceLine, U consumerLine)
        {
            Validate.IsNotNull(sourceLine, "TordeniaPickListLine");
            Validate.IsNotNull(consumerLine, "ConsumerLine");
            
            // Only TordeniaMoveLine consumers are accepted. Any other type throws, with the
            // generic type name in the error.
            if (consumerLine as TordeniaMoveLine == null)
            {
                throw new FensanixException(FensanixErrors.ConsumerTypeNotSupportedByPickListLine(s_log, typeof(U).ToString()));
            }

            base.ConsumeDocLineByDocLine<U>(sourceLine, consumerLine);
        }

        /// <summary>
        /// Forcibly close the lines of a picklist.
        /// </summary>
        /// <param name="docEntry">Document identifier of closed picklist lines.</param>
        /// <param name="lineNums">List of line identifiers of closed picklist lines.</param>
        public void ForceCloseLine(int docEntry, ICollection<int> lineNums)
        {
            // All line closes, lock releases, proposal adjustments and the final update share one
            // scope. If no pick list exists for docEntry, nothing changes and the scope still
            // completes.
            using (TransactionScope transactionScope = TordeniaDbConnection.GetNewTransactionScope())
            {
                TordeniaPickListProposalProvider pickListProposalProvider = new TordeniaPickListProposalProvider(Connection);
                using (TordeniaPickList pickList = GetBO(docEntry))
                {
                    if (pickList != null)
                    {
                        TordeniaDictionary<int, Collection<TordeniaPickListLine>> groupedPickListLinesByPickListProposal = new TordeniaDictionary<int, Collection<TordeniaPickListLine>>();

                        foreach (TordeniaPickListLine pickListLine in pickList.Lines)
                        {
                            // Line numbers that match no line are ignored. LineNum.Value throws if
                            // a line has no number.
                            if (lineNums.Contains(pickListLine.LineNum.Value))
                            {
                                // base.CloseLine goes around this class's CloseLine override. For
                                // that reason the ForcedClosed status, the removal of the line's
                                // locking details and the sales order unlock are done here,
                                // inline.
                                base.CloseLine(pickListLine);
                                pickListLine.PickListLineStatus = TordeniaPickListStatus.ForcedClosed;

                                TordeniaInventoryLockingDetailProvider tordeniaInventoryLockingDetailProvider = new TordeniaInventoryLockingDetailProvider(Connection);
                                foreach (TordeniaInventoryLockingDetail il in tordeniaInventoryLockingDetailProvider.GetInventoryLockingDetailsByBase(
                                    SboAttributeHelper.GetObjectType(typeof(TordeniaPickList)),
                                    (int)pickListLine.DocEntry,
                                    (int)pickListLine.LineNum, true))
                                {
                                    tordeniaInventoryLockingDetailProvider.DeleteBO(il);
                                }

                                if (SboHelper.IsSameObjectType(SboObjectType.SalesOrder, pickListLine.BaseType))
                                {
                                    TordeniaDocumentLineLockProvider documentLineLockProvider = new TordeniaDocumentLineLockProvider(SboConnection);
                                    documentLineLockProvider.UnlockQuantitySalesOrderLineByPickListLine(pickListLine);
                                }
                                // Lines based on a proposal that have both a base entry and a base
                                // line are grouped by proposal entry, so each proposal is adjusted
                                // once. For example, lines from proposals 10, 10 and 11 lead to
                                // two adjustment calls.
                                if (pickListLine.BaseType == "TORDENIA_PLPH" && pickListLine.BaseEntry != null && pickListLine.BaseLine != null)
                                {
                                    if (!groupedPickListLinesByPickListProposal.ContainsKey((int)pickListLine.BaseEntry))
                                    {
                                        groupedPickListLinesByPickListProposal.Add((int)pickListLine.BaseEntry, new Collection<TordeniaPickListLine>());
                                    }
                                    groupedPickListLinesByPickListProposal[(int)pickListLine.BaseEntry].Add(pickListLine);
                                }
                            }
                        }

                        foreach (int entry in groupedPickListLinesByPickListProposal.Keys)
                        {
                            pickListProposalProvider.AdjustQuantityOfProposalLinesForClosedPickLists(entry, groupedPickListLinesByPickListProposal[entry]);
                        }

                        // The closed lines are saved through UpdateBO. If its status recalculation
                        // turns the whole pick list Closed, UpdateBO hands off to CloseDocument.
                        UpdateBO(pickList, false, false);
                    }
                }
                transactionScope.Complete();
            }
        }

        /// <summary>
        /// Sets a picklist line's status to closed in the database.
        /// </summary>
        /// <param name="line">Closable picklist line.</param>
        protected override void CloseLine(TordeniaPickListLine line)
        {
            // A line already ForcedClosed keeps that status, and any other line becomes Closed.
            if (line.PickListLineStatus != TordeniaPickListStatus.ForcedClosed)
            {
                line.PickListLineStatus = TordeniaPickListStatus.Closed;
            }

            TordeniaInventoryLockingDetailProvider tordeniaInventoryLockingDetailProvider = new TordeniaInventoryLockingDetailProvider(Connection);
            // Removes only the locking details of this line, matched by its document entry and
            // line number.
            foreach (TordeniaInventoryLockingDetail il in tordeniaInventoryLockingDetailProvider.GetInventoryLockingDetailsByBase(
                SboAttributeHelper.GetObjectType(typeof(TordeniaPickList)),
                (int)line.DocEntry,
                (int)line.LineNum, true))
            {
                tordeniaInventoryLockingDetailProvider.DeleteBO(il);
            }

            // Sales order quantity locked by this line is released before base.CloseLine runs.
            if (SboHelper.IsSameObjectType(SboObjectType.SalesOrder, line.BaseType))
            {
                TordeniaDocumentLineLockProvider documentLineLockProvider = new TordeniaDocumentLineLockProvider(SboConnection);
                documentLineLockProvider.UnlockQuantitySalesOrderLineByPickListLine(line);
            }

            base.CloseLine(line);
        }

        /// <summary>
        /// Checks whether a selected picklist is locked in the SBO stored procedure.
        /// </summary>
        /// <param name="docEntry">DocEntry of the Picklist.</param>
        /// <returns>Whether the selected picklist is locked or not.</returns>
        public Boolean IsPickListLocked(Int32 docEntry)
        {
            // On HANA servers a stored procedure is called first, and its result is not read.
            // Other server types go straight to the lock query.
            if (Connection.ConnectionStringObject.ServerType == SboServerType.HANA)
            {
                DbQueryBuilder builder = Connection.DbTool.GetQueryBuilder(false);

                SboRecordsetHelper.RunQueryNoReturn(
                    s_log,
                    "CALL " + builder.AsIdentifier("TORDENIA_SP_GetGroupedInfoOpenPickLists") + "(', ')",
                    Connection);
            }
            // With no row the result is false. Otherwise the USER_CODE of the current row decides:
            // a non-empty value returns true, and a null or empty value returns false.
            string queryIfPicklistIsLocked = SboCommands.GetUsersLockingPickList(docEntry, Connection.DbTool);
            using (ISboRecordset recordSet = SboRecordsetHelper.RunQuery(s_log, queryIfPicklistIsLocked, Connection))
            {
                if (recordSet.EoF)
                {
                    //no one is locking this picklist
                    return false;
                }
                else
                {
                    var users = recordSet.GetTypedValue<string>("USER_CODE");
                    return !String.IsNullOrEmpty(users);
                }
            }
        }
    }
}
