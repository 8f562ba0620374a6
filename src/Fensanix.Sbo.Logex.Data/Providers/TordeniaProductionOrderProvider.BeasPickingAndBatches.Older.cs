/*
 * Posts one stock move that picks items for a production order. Reservation changes, the move, its
 * serial numbers and the serial-to-document links all run inside one transaction scope. Each move
 * line is tied to a matching production order line, and that line's input quantity is raised. When
 * a whole pallet is moved, the other products on that pallet are moved with it. Serial numbers are
 * checked and created while the lines are built, but they can only be linked after the move is
 * saved, because the saved move's doc entry is needed first. The remaining methods are thin
 * helpers: a location query, batch and best-before generation through the general provider, and a
 * consume overload.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.DataObjects;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    public partial class TordeniaProductionOrderProvider : SboProductionOrderProvider<TordeniaProductionOrder, TordeniaProductionOrderLine>
    {
        /// <summary>
        /// Removes or reduces reservations, then builds and saves the move. A null or empty
        /// beasReservations skips the reservation step entirely. Each move line gets the production
        /// order as its base document before any matching is done.
        /// </summary>
        public void PickTheItemsForBeasProduction(Collection<MoveItemInfo> moveInfos, BeasProductionOrderInfo beasProduction, TordeniaDictionary<int, Tuple<double, double>> beasReservations)
        {
            TordeniaItemAllConnectionsProvider itemProvider = new TordeniaItemAllConnectionsProvider(this.Connection);
            TordeniaLogisticUnitIDProvider luidProvider = new TordeniaLogisticUnitIDProvider(this.Connection);
            TordeniaOseStorageLocationProvider oseStorageLocationProvider = new TordeniaOseStorageLocationProvider(this.Connection);
            TordeniaSerialNumberProvider sbnProvider = new TordeniaSerialNumberProvider(this.Connection);
            TordeniaSerialNumberLinkToDocumentProvider sbnCreationLnkProvider = new TordeniaSerialNumberLinkToDocumentProvider(this.Connection);

            // Every write below runs in this scope. If any step throws, Complete is never reached,
            // and disposing the scope discards the reservation changes, the saved move and the
            // serial links together.
            using (System.Transactions.TransactionScope ts = TordeniaDbConnection.GetNewTransactionScope())
            {
                if (beasReservations != null && beasReservations.Count > 0)
                {
                    BeasIntegrationProviderBase beasProvider = new BeasIntegrationProviderBase(Connection);
                    foreach (KeyValuePair<int, Tuple<double, double>> keyValuePair in beasReservations)
                    {
                        int beasOrderDocEntry = keyValuePair.Key;
                        // The amount removed is the difference of the tuple's two values. For
                        // example, a value of (10, 4) reduces the reservation of that order entry
                        // by 6.
                        double quantityToRemove = keyValuePair.Value.Item1 - keyValuePair.Value.Item2;
                        beasProvider.RemoveOrReduceBeasReservation(beasOrderDocEntry, quantityToRemove);
                    }

                }

                TordeniaMoveProvider moveProvider = new TordeniaMoveProvider((TordeniaDbConnection)this.SboConnection);

                using (TordeniaMove move = moveProvider.GetNewBO())
                {
                    // Both collections fill up while lines are built and are used only after the
                    // move is saved. The dictionary maps a move line number to the internal keys
                    // of its serials. The string list holds each serial text once, across all
                    // lines.
                    var serialNumbersToAddForMoveLinesDict = new TordeniaDictionary<int, Collection<int>>();
                    var serialStringsToAddForMoveLines = new Collection<string>();

                    foreach (MoveItemInfo info in moveInfos)
                    {
                        TordeniaMoveLine line = moveProvider.GetNewAddedLine(move, true);
                        line.BaseEntry = beasProduction.ProductionOrderDocEntry;
                        line.BaseType = SboHelper.ConvertObjectTypeToString(SboObjectType.SBOBobProductionOrder);
                        TordeniaItemInfo itemInfo = itemProvider.GetCachedItemInfo(info.ItemCode);

                        // The code stays null when there is no destination key or when no LUID
                        // record is found for it. It is used below to tell whether the picked item
                        // is the pallet carrier itself.
                        string logisticCarrierCode = null;
                        if (info.DestinationLogisticUnitIdentKey.HasValue)
                        {
                            using (TordeniaLogisticUnitID destinationLuid = luidProvider.GetBO(
                                info.DestinationLogisticUnitIdentKey.Value))
                            {
                                if (destinationLuid != null)
                                {
                                    logisticCarrierCode = destinationLuid.LogisticCarrierCode;
                                }
                            }
                        }

                        // The loop takes the first matching line that still has room, meaning
                        // planned minus input is above zero. If no matching line has room, the
                        // last matching line is kept. For example, with lines (planned 5, input 5)
                        // and (planned 3, input 1), the second is chosen; if both were full, the
                        // second would still be used.
                        BeasProductionOrderLineInfo beasPrLine = null;
                        foreach (BeasProductionOrderLineInfo l in beasProduction.Lines.Values)
                        {
                            if (l.ItemCode == info.ItemCode)
                            {
                                beasPrLine = l;

                                if (l.PlannedQuantity - l.QuantityAtInput > 0)
                                {
                                    break;
                                }
                            }
                        }

                        if (beasPrLine != null)
                        {
                            // When the item is the carrier of the destination pallet, one unit is
                            // not counted as production input. For example, a quantity of 3 adds
                            // 2, and a quantity of 1 adds nothing.
                            double quantityAdded = info.Quantity;
                            if (info.ItemCode == logisticCarrierCode)
                            {
                                quantityAdded--;
                            }

                            // When nothing is added, BaseLine stays unset, but BaseEntry and
                            // BaseType still point at the production order.
                            if (quantityAdded > 0)
                            {
                                beasPrLine.QuantityAtInput += quantityAdded;
                                line.BaseLine = beasPrLine.LineNum;
                            }
                        }
                        else
                        {
                            // A carrier item with no matching production line is detached from the
                            // production order. A non-carrier item without a match keeps BaseEntry
                            // and BaseType but gets no BaseLine.
                            if (itemInfo.IsLogisticCarrier)
                            {
                                line.BaseEntry = null;
                                line.BaseType = null;
                            }
                        }
                        line.ItemTransactionalInfoKey = info.ItemTransactionalInfoKey;
                        line.DestinationStorageLocationCode = info.DestinationLocationCode;
                        // The destination quality status comes from the location provider, which
                        // receives the destination location and the status requested by the
                        // caller.
                        line.DestinationQualityStatusCode = oseStorageLocationProvider
                            .GetQualityStatusForLocation(
                                line.DestinationStorageLocationCode,
                                info.DestinationQualityStatusCode);
                        line.ItemCode = info.ItemCode;
                        line.ItemDescription = info.ItemDescription;
                        line.Quantity = info.Quantity;
                        line.SourceLogisticUnitIdentKey = info.SourceLogisticUnitIdentKey;
                        line.SourceQualityStatusCode = info.SourceQualityStatusCode;
                        line.SourceStorageLocationCode = info.SourceLocationCode;
                        line.Uom = info.Uom;
                        line.Uom2 = info.Uom2;
                        line.QuantityUom2 = info.QuantityUom2;
                        // The quantity per unit is fixed at 1 for every line built here, including
                        // the extra pallet lines below.
                        line.QuantityPerUom = 1;
                        if (info.Reason != null)
                        {
                            line.ReasonCode = info.Reason.ReasonCode;
                            line.ReasonFreeText = info.Reason.ReasonFreeText;
                            line.ReasonLocationCode = info.Reason.ReasonLocationCode;
                        }

                        // The destination LUID is chosen in this order: the explicit destination
                        // key; otherwise the source LUID when IsFullMonoPallet returns true;
                        // otherwise none.
                        if (info.DestinationLogisticUnitIdentKey.HasValue)
                        {
                            line.DestinationLogisticUnitIdentKey = info.DestinationLogisticUnitIdentKey;
                        }
                        else
                        {
                            if (info.SourceLogisticUnitIdentKey.HasValue)
                            {
                                TordeniaInventoryProvider invProvider = new TordeniaInventoryProvider(this.Connection);
                                if (invProvider.IsFullMonoPallet(info.SourceLogisticUnitIdentKey.Value, info.ItemCode, info.Quantity))
                                {
                                    line.DestinationLogisticUnitIdentKey = info.SourceLogisticUnitIdentKey;

                                    // Because the whole pallet keeps its LUID, every other product
                                    // on the same SSCC gets its own move line, with its LUID as
                                    // both source and destination. These lines have no base
                                    // document and get no serial handling.
                                    using (var invView = invProvider.GetProductsOnSSCC(info.SourceLogisticUnitIdentKey.Value))
                                    {
                                        while (!invView.EoF)
                                        {
                                            if (invView.ItemCode != info.ItemCode)
                                            {
                                                TordeniaMoveLine l = moveProvider.GetNewAddedLine(move, true);
                                                l.ItemTransactionalInfoKey = invView.ItemTransactionalKey;
                                                l.DestinationLogisticUnitIdentKey = invView.LUID;
                                                l.DestinationStorageLocationCode = info.DestinationLocationCode;
                                                l.DestinationQualityStatusCode = oseStorageLocationProvider
                                                    .GetQualityStatusForLocation(
                                                        l.DestinationStorageLocationCode,
                                                        invView.QualityStatusCode);
                                                l.ItemCode = invView.ItemCode;
                                                l.ItemDescription = invView.ItemName;
                                                l.Quantity = invView.Quantity;
                                                l.SourceLogisticUnitIdentKey = invView.LUID;
                                                l.SourceQualityStatusCode = invView.QualityStatusCode;
                                                l.SourceStorageLocationCode = invView.StorLocCode;
                                                l.QuantityPerUom = 1;
                                                l.Uom = invView.Uom;
                                            }
                                            invView.MoveNext();
                                        }
                                    }
                                }
                                else
                                {
                                    line.DestinationLogisticUnitIdentKey = null;
                                }
                            }
                            else
                            {

                                line.DestinationLogisticUnitIdentKey = null;

                            }
                        }

                        Collection<string> sbns = info.ListOfSerialNumbers;

                        // When the caller supplied no serials, they are read from the source
                        // pallet, but only if the item tracks serials by location and the line
                        // really changes LUID. If the lookup returns null, sbns stays null or
                        // empty and serial handling is skipped.
                        if ((sbns == null || sbns.Count == 0) && itemInfo.TrackLocationSerialNumber &&
                            line.SourceLogisticUnitIdentKey != line.DestinationLogisticUnitIdentKey && line.SourceLogisticUnitIdentKey.HasValue)
                        {
                            TordeniaDictionary<string, SerialNumberDetails> sbnDic = sbnProvider.GetSerialNumberKeyList(
                                line.ItemCode, null, info.ItemTransactionalInfoKey,
                                true, null, info.SourceLogisticUnitIdentKey);

                            if (sbnDic != null)
                            {
                                sbns = new Collection<string>();
                                foreach (string sbn in sbnDic.Keys)
                                {
                                    sbns.Add(sbn);
                                }
                            }

                        }

                        if (sbns != null && sbns.Count > 0)
                        {
                            // Any non-null result counts as a failure. The error shows the single
                            // serial, or "LIST" when several serials were given.
                            Collection<FensanixError> errors = sbnProvider.IsSerialNumberAllowed(
                                "TORDENIA_MVHE", null, null, sbns,
                                info.ItemTransactionalInfoKey, true, info.SourceTordeniaWhsCode, info.DestinationTordeniaWhsCode,
                                info.SourceLocationCode, info.DestinationLocationCode,
                                line.BaseEntry, line.BaseType, line.ItemCode, line.SourceLogisticUnitIdentKey,
                                line.DestinationLogisticUnitIdentKey, null);
                            if (errors != null)
                            {
                                throw new FensanixException(FensanixErrors.SerialNumberNotValidForMove(s_log, info.BaseEntry, info.BaseType,
                                                                        sbns.Count == 1 ? sbns[0] : "LIST", errors));

                            }

                            // The line quantity must cover every serial. For example, a quantity
                            // of 2 with 3 serials throws.
                            if (line.Quantity < sbns.Count)
                            {
                                throw new FensanixException(FensanixErrors.SerialNumberQuantityDoesNotMatch(s_log,
                                    itemInfo.ItemCode, info.Quantity, sbns.Count, null));
                            }

                            if (!serialNumbersToAddForMoveLinesDict.ContainsKey(line.LineNum.Value))
                            {
                                serialNumbersToAddForMoveLinesDict.Add(line.LineNum.Value, new Collection<int>());
                            }

                            // The destination LUID is passed only for items that track serials by
                            // location. The keys returned here are the ones linked to the move
                            // after it is saved.
                            TordeniaDictionary<string, SerialNumberDetails> newSerialNumbers = sbnProvider.GetCreateSerialNumberKeyList(itemInfo.ItemCode,
                                                                    sbns, info.ItemTransactionalInfoKey,
                                                                    true, true,
                                                                    itemInfo.TrackLocationSerialNumber ? line.DestinationLogisticUnitIdentKey : null,
                                                                    info.DestinationTordeniaWhsCode, null);
                            foreach (string newSbn in newSerialNumbers.Keys)
                            {
                                // The duplicate checks keep the same serial from being linked
                                // twice to one line, or reported twice across the move.
                                if (!serialNumbersToAddForMoveLinesDict[line.LineNum.Value].Contains(newSerialNumbers[newSbn].TordeniaInternalKey))
                                {
                                    serialNumbersToAddForMoveLinesDict[line.LineNum.Value].Add(newSerialNumbers[newSbn].TordeniaInternalKey);
                                }
                                if (!serialStringsToAddForMoveLines.Contains(newSbn))
                                {
                                    serialStringsToAddForMoveLines.Add(newSbn);
                                }
                            }
                        }
                    }

                    // A move with no lines, for example from an empty moveInfos, is never saved.
                    // moveDocEntry then stays null and the linking step below is skipped.
                    int? moveDocEntry = null;
                    if (move.Lines.Count > 0)
                    {
                        moveDocEntry = Convert.ToInt32(moveProvider.AddBO(move));
                    }

                    if (serialNumbersToAddForMoveLinesDict.Count > 0 && moveDocEntry.HasValue)
                    {
                        foreach (int lineNum in serialNumbersToAddForMoveLinesDict.Keys)
                        {
                            foreach (int serial in serialNumbersToAddForMoveLinesDict[lineNum])
                            {
                                // Each collected serial key gets a link record that points at the
                                // saved move, its line number and the document type.
                                using (TordeniaSerialNumberLinkToDocument sbnCreationLink = sbnCreationLnkProvider.GetNewBO())
                                {
                                    sbnCreationLink.BaseEntry = moveDocEntry.Value;
                                    sbnCreationLink.BaseLine = lineNum;
                                    sbnCreationLink.BaseType = "TORDENIA_MVHE";
                                    sbnCreationLink.SerialKey = serial;
                                    sbnCreationLnkProvider.AddBO(sbnCreationLink);
                                }                                
                            }
                        }

                        // The serials are reported once, as a batch, against the saved move
                        // document.
                        DocumentRef documentRef = new DocumentRef("TORDENIA_MVHE", moveDocEntry.Value);
                        sbnProvider.SerialNumbersAdded(serialStringsToAddForMoveLines, documentRef);
                        // The collections are cleared once the links are written.
                        serialNumbersToAddForMoveLinesDict.Clear();
                        serialStringsToAddForMoveLines.Clear();
                    }
                }
                // Marks the scope as complete. The reservation changes, the move and the serial
                // links are committed only when this line is reached.
                ts.Complete();
            }
        }

        /// <summary>
        /// Returns each location code from the query once, in the order it first appears. An empty
        /// result set gives an empty collection, not null.
        /// </summary>
        public Collection<string> GetDisallowedLocationsForPickingForProduction(string productionLineCode)
        {
            Collection<string> collRes = new Collection<string>();
            string sqlSelect = SboCommands.GetQueryGetDisallowedLocationsForPickingForProduction();
            using (ISboRecordset recordset = SboRecordsetHelper.RunQuery(s_log, sqlSelect, Connection, null))
            {
                while (!recordset.EoF)
                {
                    string locationCode = recordset.GetTypedValue<string>("Code");
                    if (!collRes.Contains(locationCode))
                    {
                        collRes.Add(locationCode);
                    }
                    recordset.MoveNext();
                }
            }
            return collRes;
        }

        /// <summary>
        /// The out flag starts as false and is then passed by ref to the general provider, which
        /// may set it.
        /// </summary>
        public DateTime? GenerateBestBeforeDateForProduction(int productionOrderDocEntry, out bool isUserAllowedToChange)
        {
            isUserAllowedToChange = false;
            TordeniaGeneralProvider generalProvider = new TordeniaGeneralProvider(this.Connection);
            return generalProvider.GenerateBestBeforeDateForProduction(productionOrderDocEntry, ref isUserAllowedToChange);
        }

        /// <summary>
        /// Same pattern as the best-before method: the flag defaults to false before the general
        /// provider is called.
        /// </summary>
        public string GenerateBatchNumberForProduction(int productionOrderDocEntry, out bool isUserAllowedToChange)
        {
            isUserAllowedToChange = false;
            TordeniaGeneralProvider generalProvider = new TordeniaGeneralProvider(this.Connection);
            return generalProvider.GenerateBatchNumberForProduction(productionOrderDocEntry, ref isUserAllowedToChange);
        }

        /// <summary>
        /// Delegates to the general provider for the given production order entry.
        /// </summary>
        public GeneratedBatchAndBestBeforeDateInfo GetBatchAndBestBeforeDate(int productionOrderDocEntry)
        {
            TordeniaGeneralProvider generalProvider = new TordeniaGeneralProvider(this.Connection);
            return generalProvider.GetBatchAndBestBeforeDateForProduction(productionOrderDocEntry);
        }

        /// <summary>
        /// Calls the four-argument overload with false as its last argument.
        /// </summary>
        public void ConsumeUsingLockedItems(string prodLineCode, int prodOrderDocEntry,
            Collection<ConsumeItemInfo> cnsItemInfos)
        {
            ConsumeUsingLockedItems(prodLineCode, prodOrderDocEntry, cnsItemInfos, false);
        }
    }
}
