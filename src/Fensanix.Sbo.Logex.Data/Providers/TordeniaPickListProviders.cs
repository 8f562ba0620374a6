/*
 * Recomputes a pick list's header status from the statuses of its lines, and updates pick list
 * lines and documents when stock is delivered, wasted or unpacked. Consuming a link subtracts the
 * linked delivery note line quantity from the pick list line's open quantity, closes the line when
 * little or none is left, and then checks whether the whole pick list can be closed by counting
 * its not-closed lines. Waste and unpack handling first adjusts pick list and locking quantities
 * for each item, then builds a production issue marked as waste for waste items and a move
 * document for unpacked items. Each operation that writes runs inside one transaction scope and
 * completes it only at its end, so an exception before that point rolls all of its writes back.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Transactions;
using Fensanix.Foundation;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Licensing;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Utilities;
using Fensanix.Sbo.Logex.Shared;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Validate = Fensanix.Foundation.Data.Sbo.Validate;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    public partial class TordeniaPickListProvider: TordeniaDocumentProvider<TordeniaPickList, TordeniaPickListLine>
    {
        /// <summary>
        /// Works out the new header status from the current header status and every line status,
        /// then assigns it to pickList.PickListStatus without saving anything. A pick list with no
        /// lines keeps its status unchanged.
        /// </summary>
        protected static void UpdatePickListStatusWithoutSave(TordeniaPickList pickList)
        {
            Validate.IsNotNull(pickList, "TordeniaPickList");
            if (pickList.Lines.Count == 0)
            {
                return;
            }

            // The starting value matters: Closed, ForcedClosed and Shipped headers fall through
            // with it unchanged and are written back as they were.
            TordeniaPickListStatus pickListStatus = pickList.PickListStatus;
            switch (pickListStatus)
            {
                case TordeniaPickListStatus.NotReady:
                case TordeniaPickListStatus.PartiallyReady:
                case TordeniaPickListStatus.Ready:
                case TordeniaPickListStatus.PartiallyPicked:
                case TordeniaPickListStatus.Picked:
                case TordeniaPickListStatus.PartiallyPacked:
                {
                    // The "is..." flags start true and are cleared by any line that breaks "every
                    // line is in this state". The other flags start false and are set by the first
                    // line of a given kind; for example, allLineNotReady becomes true as soon as
                    // one line is NotReady. A Closed or ForcedClosed line with nothing packed
                    // clears no flag, so it counts towards any all-lines result.
                    bool isReadyLine = true;
                    bool isPickedLine = true;
                    bool isPackedLine = true;
                    bool allLinesNotReadyPickedNorPacked = true;
                    bool isClosedLine = true;

                    bool allLineNotReady = false;
                    bool allLinesPickedOrPackedOrClosedOrForcedClosed = false;
                    bool allLinesPackedOrClosedOrForcedClosed = false;
                    bool allLineNotReadyPickedPackedNorClosed = false;
                    bool atLestOneNonCompletedClosedLineWithNonZeroPackedQty = false;
                    foreach (TordeniaPickListLine pickListLine in pickList.Lines)
                    {
                        // Line statuses PartiallyDelivered and Shipped are not listed in this
                        // group, so they reach the default case and throw.
                        switch (pickListLine.PickListLineStatus)
                        {
                            case TordeniaPickListStatus.NotReady: // anything not ready?
                                isReadyLine = false;
                                isPickedLine = false;
                                isPackedLine = false;
                                isClosedLine = false;
                                allLineNotReady = true;
                                break;
                            case TordeniaPickListStatus.Ready:
                                // all picked is not possible
                                isPickedLine = false;
                                allLinesNotReadyPickedNorPacked = false;
                                isPackedLine = false;
                                isClosedLine = false;
                                allLineNotReadyPickedPackedNorClosed = true;
                                break;
                            case TordeniaPickListStatus.PartiallyPicked:
                                isPickedLine = false;
                                isReadyLine = false;
                                isClosedLine = false;
                                isPackedLine = false;
                                allLinesNotReadyPickedNorPacked = false;
                                allLinesPickedOrPackedOrClosedOrForcedClosed = true;
                                break;
                            case TordeniaPickListStatus.Picked:
                                isReadyLine = false;
                                allLinesNotReadyPickedNorPacked = false;
                                isClosedLine = false;
                                isPackedLine = false;
                                allLinesPickedOrPackedOrClosedOrForcedClosed = true;
                                break;
                            case TordeniaPickListStatus.PartiallyPacked:
                                isPackedLine = false;
                                isReadyLine = false;
                                isClosedLine = false;
                                allLinesNotReadyPickedNorPacked = false;
                                // all picked is not possible
                                isPickedLine = false;
                                allLinesPackedOrClosedOrForcedClosed = true;
                                break;
                            case TordeniaPickListStatus.Packed:
                                allLinesNotReadyPickedNorPacked = false;
                                isClosedLine = false;
                                isReadyLine = false;
                                isPickedLine = false;
                                allLinesPackedOrClosedOrForcedClosed = true;
                                break;
                            case TordeniaPickListStatus.Closed:
                            case TordeniaPickListStatus.ForcedClosed:
                                // A closed line with QuantityPacked above zero rules out Ready,
                                // NotReady, Picked and Packed for the header.
                                if (pickListLine.QuantityPacked > 0) 
                                {
                                    // some packed has happened, line is not complete
                                    atLestOneNonCompletedClosedLineWithNonZeroPackedQty = true;
                                    // packed lines are not possible
                                    isReadyLine = false;
                                    allLinesNotReadyPickedNorPacked = false;
                                    isPackedLine = false;
                                    isPickedLine = false;

                                }
                                break;
                            default:
                                throw new FensanixException(FensanixErrors.WrongStatusPickList(s_log, pickList.PickListStatus, pickListLine.PickListLineStatus));
                        }
                    }

                    // The checks run from most to least complete, and the first match wins. For
                    // example, lines Picked and Packed clear every "is..." flag and
                    // allLinesNotReadyPickedNorPacked, while the Packed line sets
                    // allLinesPackedOrClosedOrForcedClosed, so the result is PartiallyPacked.
                    if (isClosedLine)
                    {
                        pickListStatus = TordeniaPickListStatus.Closed;
                        break;
                    }

                    // True when every line is Packed or closed with nothing packed.
                    if (isPackedLine)
                    {
                        pickListStatus = TordeniaPickListStatus.Packed;
                        break;
                    }
                    
                    if (isPickedLine)
                    {
                        pickListStatus = TordeniaPickListStatus.Picked;
                        break;
                    }

                    if (isReadyLine)
                    {
                        pickListStatus = TordeniaPickListStatus.Ready;
                        break;
                    }

                    if (allLinesNotReadyPickedNorPacked)
                    {
                        pickListStatus = TordeniaPickListStatus.NotReady;
                        break;
                    }

                    // A closed line that has packed quantity gives PartiallyDelivered, except on
                    // production pick lists. For example, a production list with one closed line
                    // that packed 5 and one Packed line skips this check and becomes
                    // PartiallyPacked below.
                    if (atLestOneNonCompletedClosedLineWithNonZeroPackedQty && !(pickList.PickObjType == TordeniaPickObjectType.Production))
                    {
                        pickListStatus = TordeniaPickListStatus.PartiallyDelivered;
                        break;
                    }

                    // Set by any PartiallyPacked or Packed line, or by a closed line with packed
                    // quantity on a production list.
                    if (allLinesPackedOrClosedOrForcedClosed || atLestOneNonCompletedClosedLineWithNonZeroPackedQty)
                    {
                        pickListStatus = TordeniaPickListStatus.PartiallyPacked;
                        break;
                    }

                    // Set by any PartiallyPicked or Picked line.
                    if (allLinesPickedOrPackedOrClosedOrForcedClosed)
                    {
                        pickListStatus = TordeniaPickListStatus.PartiallyPicked;
                        break;
                    }

                    // Reached only when there is both a Ready line and a NotReady line.
                    if (allLineNotReadyPickedPackedNorClosed && allLineNotReady)
                    {
                        pickListStatus = TordeniaPickListStatus.PartiallyReady;
                        break;
                    }
                    // Every mix of the line statuses handled above is matched by one of the
                    // checks, so this is reached only if those rules change.
                    throw new Exception("This cannot happen");
                }
                case TordeniaPickListStatus.PartiallyDelivered:
                case TordeniaPickListStatus.Packed:
                {
                    // In this group isPackedLine is cleared by a closed line with packed quantity
                    // and by any line that is not Packed or Closed. isClosedLine is cleared by any
                    // line that is not Closed or ForcedClosed.
                    bool isPackedLine               = true;     // a line that is packed or closed
                    bool isClosedLine           = true;     // a lien that is closed (any line is closed)
                    // Despite its name, in this group this flag is set by any line still at
                    // NotReady through PartiallyPacked.
                    bool atLestOneNonCompletedClosedLineWithNonZeroPackedQty = false;

                    // Set by any closed line with nothing packed. It keeps the first Packed check
                    // from matching when some closed lines hold nothing.
                    bool allLinesPartiallyPackedOrClosed = false;   // a line that is partially packed or closed
                    
                    foreach (var l in pickList.Lines)
                    {
                        switch (l.PickListLineStatus)
                        {
                            case TordeniaPickListStatus.Closed:
                            case TordeniaPickListStatus.ForcedClosed:
                                if (l.QuantityPacked > 0)
                                {
                                    // closed and packed => PickList is not completly delivered
                                    isPackedLine = false;
                                }
                                else
                                {
                                    allLinesPartiallyPackedOrClosed = true;
                                }
                                break;
                            case TordeniaPickListStatus.PartiallyDelivered:
                                isPackedLine = false;
                                isClosedLine = false;
                                break;
                            case TordeniaPickListStatus.NotReady:
                            case TordeniaPickListStatus.Ready:
                            case TordeniaPickListStatus.PartiallyPicked:
                            case TordeniaPickListStatus.Picked:
                            case TordeniaPickListStatus.PartiallyPacked:
                                isPackedLine = false;
                                isClosedLine = false;
                                atLestOneNonCompletedClosedLineWithNonZeroPackedQty = true;
                                break;
                            case TordeniaPickListStatus.Packed:
                                isClosedLine = false;
                                break;
                            default:
                                throw new FensanixException(FensanixErrors.WrongStatusPickList(s_log, pickList.PickListStatus, l.PickListLineStatus));
                        }
                    }

                    // The lines that set this flag also clear isPackedLine and isClosedLine, so
                    // none of the later checks match and the result stays PartiallyDelivered.
                    if (atLestOneNonCompletedClosedLineWithNonZeroPackedQty)
                    {
                        pickListStatus = TordeniaPickListStatus.PartiallyDelivered;
                    }

                    // Matches only when every line is Packed.
                    if (isPackedLine && !allLinesPartiallyPackedOrClosed)
                    {
                        pickListStatus = TordeniaPickListStatus.Packed;
                        break;
                    }
                    // Every line is Closed or ForcedClosed, including closed lines that packed
                    // some quantity.
                    if (isClosedLine)
                    {
                        pickListStatus = TordeniaPickListStatus.Closed;
                        break;
                    }
                    // A mix of Packed lines and closed lines with nothing packed.
                    if (isPackedLine)
                    {
                        pickListStatus = TordeniaPickListStatus.Packed;
                        break;
                    }
                    
                    // For example, one Packed line and one Closed line that packed 3: both flags
                    // are cleared, so the header becomes PartiallyDelivered.
                    pickListStatus = TordeniaPickListStatus.PartiallyDelivered;
                    break;
                }
                case TordeniaPickListStatus.Closed:
                case TordeniaPickListStatus.ForcedClosed:
                case TordeniaPickListStatus.Shipped:
                    //if shipped - no changes in the status from outbound will be made
                    break;

                // Any header status not listed above is rejected with an error.
                default:
                    throw new FensanixException(FensanixErrors.UnknownPickListStatus(s_log, pickList.PickListStatus));

            }
            pickList.PickListStatus = pickListStatus;
        }


        /// <summary>
        /// Consumes a picklistline with no check of OSR or other emptyness!!!
        /// if the passed number is not less than the one in the picklist, closes for urther consumption
        /// </summary> 
        /// <param name="link"></param>
        internal void ConsumePickListLineByLinkSalesDeliveryNoteLinePickListLine(TordeniaLinkSalesDeliveryNoteLinePickListLine link)
        {
            // The transaction is completed even when the null checks below skip all work, so a
            // link without a delivery note line or pick list line number changes nothing.
            using (TransactionScope ts = TordeniaDbConnection.GetNewTransactionScope())
            {
                if (link.SalesDeliveryNoteLineDocEntry != null)
                {
                    if (link.PickListLineLineNum != null)
                    {
                        TordeniaPickListLine pickListLine = GetDocLineOfBO(link.PickListLineDocEntry, (int)link.PickListLineLineNum, true);
                        Validate.IsNotNull(pickListLine, "PickListLine");

                        TordeniaItemAllConnectionsProvider itemProv = new TordeniaItemAllConnectionsProvider(Connection);
                        // The item info converts the new open quantity into the second unit of
                        // measure below.
                        TordeniaItemInfo itemInfo = itemProv.GetCachedItemInfo(pickListLine.ItemCode);

                        // A line that is already Closed or ForcedClosed is left untouched, so
                        // consuming against it again does not lower its open quantity further.
                        if (pickListLine.PickListLineStatus != TordeniaPickListStatus.Closed && pickListLine.PickListLineStatus != TordeniaPickListStatus.ForcedClosed)
                        {
                            TordeniaSalesDeliveryNoteProvider prov = new TordeniaSalesDeliveryNoteProvider(Connection);
                            // Only the Quantity column of the linked delivery note line is read,
                            // and exactly one row must come back.
                            using (ISboRecordset rs = prov.GetSelectedDetailsByLineNum(link.SalesDeliveryNoteLineDocEntry.Value, link.SalesDeliveryNoteLineLineNum.Value, new string[] { "Quantity" }))
                            {
                                Validate.IsEqual(rs.RecordCount, "SalesDeliveryNoteLines.Count", 1);
                                // For example, open 10 with 4 delivered leaves 6 and the line
                                // becomes PartiallyDelivered. With 10 delivered it leaves 0 and
                                // the line closes.
                                pickListLine.OpenQuantity -= rs.GetTypedValue<double>("Quantity");
                                pickListLine.OpenQuantityUom2 = TordeniaItemAllConnectionsProvider.CalculateWeightFromPieces(pickListLine.OpenQuantity, itemInfo);
                                bool bCloseDoc = false;
                                // The small threshold absorbs floating-point rounding. A negative
                                // result from over-delivery also counts as fully consumed.
                                if (pickListLine.OpenQuantity < 0.000001)
                                {
                                    pickListLine.PickListLineStatus = TordeniaPickListStatus.Closed;
                                    CloseLine(pickListLine);
                                    bCloseDoc = true;
                                }
                                else
                                {
                                    pickListLine.PickListLineStatus = TordeniaPickListStatus.PartiallyDelivered;
                                }
                                // The line is written before the close check, so that check runs
                                // after this line's new status has been stored.
                                base.UpdateLineOfBO(pickListLine);

                                if (bCloseDoc)
                                {
                                    CanPickListBeClosed(link.PickListLineDocEntry);
                                }
                            }
                        }
                    }
                }
                ts.Complete();
            }
        }

        /// <summary>
        /// Checks if picklist can be closed. If there are no open picklist lines it is. Otherwise, nothing happens
        /// </summary>
        /// <param name="docEntry"></param>
        public void CanPickListBeClosed(int docEntry)
        {
            s_log.Debug("Checking if the picklist can be closed.");
            
            // The query is built for this pick list with the database culture and must return one
            // row holding a NotClosedLines count.
            string sql = SboCommands.GetQueryCountNotClosedPickListLines(docEntry, Connection.DbCultureInfo);
            
            var cmdProv = new TordeniaCommandProviderInternal(Connection);
            using (ISboRecordset rs = cmdProv.RunQuery(sql))
            {
                Validate.IsEqual(rs.RecordCount, "PickLists.Count", 1);
                // When some line is still not closed, the method returns without changing
                // anything.
                if (rs.GetTypedValue<int>("NotClosedLines") == 0)
                {
                    // The pick list is loaded only when it is about to be closed, and it is
                    // disposed after CloseDocument.
                    using (TordeniaPickList pickList = base.GetBO(docEntry))
                    {
                        Validate.IsNotNull(pickList, "PickList");
                        CloseDocument(pickList); 
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Performs waste or unpacking.        
        /// </summary>        
        /// <param name="listOfItemsUnpacked">List of items to be packed to the same LU as the remaining amount of the pack (they stay in the same LUID).</param>
        /// <param name="listOfItemsWaste">List of items to be moved to the waste location.</param>
        /// <param name="locationCode">Waste location.</param>
        public void ManageUnpackedWasteItem(Collection<PackingItemInfo> listOfItemsUnpacked, Collection<PackingItemInfo> listOfItemsWaste, string locationCode)
        {
            using (TransactionScope ts = TordeniaDbConnection.GetNewTransactionScope())
            {
                var issueProv = new TordeniaProductionIssueProvider(this.SboConnection);
                var oseProvider = new TordeniaOseProvider(Connection);
                var moveProvider = new TordeniaMoveProvider(Connection);
                var cycleCountProvider = new TordeniaCycleCountProvider(Connection);
                var luidProvider = new TordeniaLogisticUnitIDProvider(Connection);
                // Builds the distinct item codes from both lists so that item info is fetched in
                // one call.
                Collection<string> itemCodes = new Collection<string>();

                foreach (var item in listOfItemsUnpacked)
                {
                    if (!itemCodes.Contains(item.ItemCode))
                    {
                        itemCodes.Add(item.ItemCode);
                    }
                }

                foreach (var item in listOfItemsWaste)
                {
                    if (!itemCodes.Contains(item.ItemCode))
                    {
                        itemCodes.Add(item.ItemCode);
                    }
                }

                TordeniaItemAllConnectionsProvider itemProv = new TordeniaItemAllConnectionsProvider(Connection);
                // This dictionary is shared by every quantity adjustment below, for both waste and
                // unpacked items.
                TordeniaDictionary<string, TordeniaItemInfo> itemCachedInfo = itemProv.GetCachedItemInfoInDictionary(itemCodes);

                // Lines with zero quantity are skipped here and are not added to the issue
                // document below.
                foreach (var item in listOfItemsWaste)
                {
                    //Only if there is something to report, then pickqtylock + picklist
                    if (item.Quantity > 0)
                    {
                        AdjustPickListAndLockingQuantityForWasteOrUnpack(item, itemCachedInfo);
                    }
                }


                //Preparation of issue documents for waste
                using (var issueDoc = issueProv.GetNewBO())
                {
                    // Items with zero or negative quantity are left out here, matching the
                    // adjustment loop above.
                    foreach(PackingItemInfo item in listOfItemsWaste)
                    {
                        if (item.Quantity <= 0)
                        {
                            continue;
                        }
                        DocumentLineInfo issueLine = new DocumentLineInfo();
                        issueLine.BestBeforeDate = item.BestBeforeDate;
                        // The batch number is set only when one is given.
                        if (!String.IsNullOrEmpty(item.BatchNumber))
                        {
                            issueLine.BatchNumber1 = item.BatchNumber;
                        }
                        issueLine.ItemCode = item.ItemCode;
                        issueLine.ItemDescription = item.ItemDescription;
                        // The logistic unit and its SSCC are filled in only when the item has a
                        // logistic unit.
                        if (item.LogisticUnitIdentKey.HasValue)
                        {
                            issueLine.LogisticUnitIdentKey = item.LogisticUnitIdentKey.Value;
                            issueLine.SSCC = luidProvider.GetSSCCByLUID(item.LogisticUnitIdentKey.Value);
                        }
                        issueLine.QualityStatusCode = item.QualityStatusCode;
                        issueLine.Quantity = item.Quantity;
                        issueLine.QuantityPerUom = item.QuantityPerUom;
                        issueLine.StorageLocationCode = item.LocationCode;
                        issueLine.QuantityUom2 = item.QuantityUom2;
                        // The warehouse comes from the storage location's warehouse info, not from
                        // the item.
                        var bsl = oseProvider.GetTordeniaWarehouseInfo(issueLine.StorageLocationCode);
                        issueLine.WarehouseCode = bsl.SboWarehouseCode;
                        // this will force the production issue line to be created as "waste"
                        Logex.Data.Utilities.DocumentInfoHelper.AddDocumentLineInfoToBO<TordeniaProductionIssue, TordeniaProductionIssueLine>(issueLine, issueDoc, issueProv).IsWaste = true;
                    }

                    // Only lines with a positive quantity are added, so testing the first line is
                    // enough. A document with no lines is never added.
                    if ((issueDoc.Lines.Count > 0) && (issueDoc.Lines[0].Quantity > 0))
                    {
                        // The issue uses the price list that cycle count issues use.
                        issueDoc.GroupNum = cycleCountProvider.GetPriceListForCycleCountIssue();
                        issueProv.AddBO(issueDoc);
                    }
                }

                //Preparation of Logex movement documents for unpacking (LU unchanged)
                foreach (var item in listOfItemsUnpacked)
                {
                    //Only if there is something to report, then pickqtylock + picklist
                    if (item.Quantity > 0)
                    {
                        // Unpacked items are adjusted only after the waste issue has been added.
                        AdjustPickListAndLockingQuantityForWasteOrUnpack(item, itemCachedInfo);
                    }
                }

                using (TordeniaMove moveDocument = moveProvider.GetNewBO())
    			{
	    			// Unlike the waste issue, every unpacked item gets a move line here, even one
	    			// with zero quantity.
	    			foreach (var item in listOfItemsUnpacked)
		    		{                        
			    		TordeniaMoveLine newLine = moveProvider.GetNewAddedLine(moveDocument);
                        newLine.ItemTransactionalInfoKey = item.ItemTransactionalInfoKey;
                        newLine.ItemCode = item.ItemCode;
                        newLine.ItemDescription = item.ItemDescription;
                        // The source logistic unit is set only when the item has one.
                        if(item.LogisticUnitIdentKey != null)
                        {
                            newLine.SourceLogisticUnitIdentKey = item.LogisticUnitIdentKey.Value;
                        }
                        // The destination logistic unit is the source one, so moved items stay in
                        // their logistic unit.
                        newLine.DestinationLogisticUnitIdentKey = item.LogisticUnitIdentKey;
                        newLine.SourceQualityStatusCode = item.QualityStatusCode;
                        newLine.DestinationQualityStatusCode = item.QualityStatusCode;
                        newLine.Quantity = item.Quantity;
                        newLine.QuantityUom2 = item.QuantityUom2;
                        newLine.QuantityPerUom = item.QuantityPerUom;
                        newLine.SourceStorageLocationCode = item.LocationCode;
                        // Every line moves to the locationCode argument, while the source is each
                        // item's own location.
                        newLine.DestinationStorageLocationCode = locationCode;
			        }
                    // Only the first line's quantity is tested. For example, if the first unpacked
                    // item has quantity 0, the move document is not added even when later lines
                    // are positive.
                    if ((moveDocument.Lines.Count > 0) && (moveDocument.Lines[0].Quantity > 0))
                    {
                        moveProvider.AddBO(moveDocument);
                    }
                }

                // Nothing is committed unless both the issue and the move steps above finish
                // without an exception.
                ts.Complete();
            }
        }
    }
}
