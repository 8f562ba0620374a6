/*
 * Posts a single move document that brings picked stock to a BEAS production order. All of it runs
 * inside one transaction scope. First the given reservations are reduced. Then one move line is
 * built for each pick and, where it can be, tied to a matching production order line. Pallet
 * handling and serial numbers are resolved for each line. After the document is added, its serial
 * numbers are linked to it. The remaining methods return disallowed picking locations, ask a
 * general provider for batch and best-before data, and forward one consume overload.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Fensanix.Foundation;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo;
using Fensanix.Sbo.Logex;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Sbo.Logex.Data.ViewObjects;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    public partial class TordeniaProductionOrderProvider : SboProductionOrderProvider<TordeniaProductionOrder, TordeniaProductionOrderLine>
    {

        /// <summary>
        /// Builds one move with a line per MoveItemInfo, in input order. For each line it updates
        /// QuantityAtInput on the matching BeasProductionOrderLineInfo in beasProduction, so later
        /// picks of the same item in the same call see the remaining planned quantity already
        /// reduced.
        /// </summary>
        public void PickTheItemsForBeasProduction(Collection<MoveItemInfo> moveInfos, BeasProductionOrderInfo beasProduction, TordeniaDictionary<int, Tuple<double, double>> beasReservations)
        {
            // These providers are created once per call and reused for every pick, so their
            // lookups can be shared across lines.
            var tordeniaItemAllConnectionsProvider = new TordeniaItemAllConnectionsProvider(base.Connection);
            TordeniaLogisticUnitIDProvider tordeniaLogisticUnitIDProvider = new TordeniaLogisticUnitIDProvider(base.Connection);
            TordeniaOseStorageLocationProvider tordeniaOseStorageLocationProvider = new TordeniaOseStorageLocationProvider(base.Connection);
            TordeniaSerialNumberProvider tordeniaSerialNumberProvider = new TordeniaSerialNumberProvider(base.Connection);
            TordeniaSerialNumberLinkToDocumentProvider tordeniaSerialNumberLinkToDocumentProvider = new TordeniaSerialNumberLinkToDocumentProvider(base.Connection);

            // Complete is reached only after the reservation changes, the move and the serial
            // links are done. An exception thrown anywhere before it leaves the scope uncompleted.
            using (var ts = TordeniaDbConnection.GetNewTransactionScope())
            {
                if (beasReservations != null && beasReservations.Count > 0)
                {
                    var beasProv = new BeasIntegrationProviderBase(base.Connection);
                    foreach (var kvp in beasReservations)
                    {
                        // Each reservation key is reduced by the difference of its tuple values: a
                        // value of (10, 4) passes 6 for that key.
                        beasProv.RemoveOrReduceBeasReservation(kvp.Key, kvp.Value.Item1 - kvp.Value.Item2);
                    }
                }

                var moveProvider = new TordeniaMoveProvider(this.SboConnection);
                using (var newMove = moveProvider.GetNewBO())
                {
                    var dictUsedSerialNumbers = new TordeniaDictionary<int, Collection<int>>(); //lineNum, serialKeys
                    var docSerialNumbers = new Collection<string>();

                    foreach (var moveInfo in moveInfos)
                    {
                        // Every line starts out referencing the production order document. The
                        // base line is set further down only when a matching order line takes
                        // quantity.
                        var moveLine = moveProvider.GetNewAddedLine(newMove, true);
                        moveLine.BaseEntry = beasProduction.ProductionOrderDocEntry;
                        moveLine.BaseType = SboHelper.ConvertObjectTypeToString(SboObjectType.ProductionOrders);
                        var itemInfo = tordeniaItemAllConnectionsProvider.GetCachedItemInfo(moveInfo.ItemCode);

                        string logisticCarrierCode = null;
                        BeasProductionOrderLineInfo beasLine = null;
                        Collection<string> serialNumbers;

                        // The carrier code of the destination logistic unit is read only so that a
                        // pick of the carrier item itself can be detected below.
                        if (moveInfo.DestinationLogisticUnitIdentKey != null)
                        {
                            using (var luid = tordeniaLogisticUnitIDProvider.GetBO(moveInfo.DestinationLogisticUnitIdentKey.Value))
                            {
                                if (luid != null)
                                {
                                    logisticCarrierCode = luid.LogisticCarrierCode;
                                }
                            }
                        }

                        // This keeps the first line for the item that still has open quantity. If
                        // none has any left, beasLine ends as the last line with that item code.
                        // Example: lines planned 5/input 5 and planned 3/input 0 for the same item
                        // give the second line.
                        foreach (var tordeniaBeasPoLine in beasProduction.Lines.Values)
                        {
                            if (tordeniaBeasPoLine.ItemCode == moveInfo.ItemCode)
                            {
                                beasLine = tordeniaBeasPoLine;
                                if (tordeniaBeasPoLine.PlannedQuantity - tordeniaBeasPoLine.QuantityAtInput > 0)
                                {
                                    break;
                                }
                            }

                        }
                        if (beasLine != null)
                        {
                            var quantity = moveInfo.Quantity;
                            // When the picked item is the destination unit's own carrier, one unit
                            // is the carrier and is not counted as input. A quantity of 3 adds 2,
                            // and a quantity of 1 adds nothing and sets no base line.
                            if (moveInfo.ItemCode == logisticCarrierCode)
                            {
                                quantity = quantity - 1;
                            }
                            if (quantity > 0)
                            {
                                beasLine.QuantityAtInput += quantity;
                                moveLine.BaseLine = beasLine.LineNum;
                            }
                        }
                        else if (itemInfo.IsLogisticCarrier)
                        {
                            moveLine.BaseEntry = null;
                            moveLine.BaseType = null;
                        }
                        moveLine.ItemTransactionalInfoKey = moveInfo.ItemTransactionalInfoKey;
                        moveLine.DestinationStorageLocationCode = moveInfo.DestinationLocationCode;
                        moveLine.DestinationQualityStatusCode = tordeniaOseStorageLocationProvider.GetQualityStatusForLocation(moveLine.DestinationStorageLocationCode, moveInfo.DestinationQualityStatusCode);
                        moveLine.ItemCode = moveInfo.ItemCode;
                        moveLine.ItemDescription = moveInfo.ItemDescription;
                        // The line carries the full picked quantity, even when one unit was left
                        // out of QuantityAtInput above.
                        moveLine.Quantity = moveInfo.Quantity;
                        moveLine.SourceLogisticUnitIdentKey = moveInfo.SourceLogisticUnitIdentKey;
                        moveLine.SourceQualityStatusCode = moveInfo.SourceQualityStatusCode;
                        moveLine.SourceStorageLocationCode = moveInfo.SourceLocationCode;
                        moveLine.Uom = moveInfo.Uom;
                        moveLine.Uom2 = moveInfo.Uom2;
                        moveLine.QuantityUom2 = moveInfo.QuantityUom2;
                        moveLine.QuantityPerUom = 1;

                        if (moveInfo.Reason != null)
                        {
                            moveLine.ReasonCode = moveInfo.Reason.ReasonCode;
                            moveLine.ReasonFreeText = moveInfo.Reason.ReasonFreeText;
                            moveLine.ReasonLocationCode = moveInfo.Reason.ReasonLocationCode;
                        }

                        // Destination unit rules: an explicit destination wins. A full mono pallet
                        // moves as a whole, keeping its own unit. Stock taken from a mixed pallet,
                        // or not on any unit, arrives without a unit.
                        if (moveInfo.DestinationLogisticUnitIdentKey != null)
                        {
                            moveLine.DestinationLogisticUnitIdentKey = moveInfo.DestinationLogisticUnitIdentKey;
                        }
                        else if (moveInfo.SourceLogisticUnitIdentKey != null)
                        {
                            // A new inventory provider is created for each pick that has only a
                            // source unit.
                            var provider = new TordeniaInventoryProvider(base.Connection);
                            if (provider.IsFullMonoPallet(moveInfo.SourceLogisticUnitIdentKey.Value, moveInfo.ItemCode, moveInfo.Quantity)) //Monopallet 
                            {
                                // The pallet keeps its identity, so any other item found on it
                                // gets its own line below. That way the whole pallet content
                                // reaches the same location.
                                moveLine.DestinationLogisticUnitIdentKey = moveInfo.SourceLogisticUnitIdentKey;
                                using (var products = provider.GetProductsOnSSCC(moveInfo.SourceLogisticUnitIdentKey.Value))
                                {
                                    while (!products.EoF)
                                    {
                                        if (products.ItemCode != moveInfo.ItemCode)
                                        {
                                            // These extra lines have no base document and no
                                            // reason. They take quantity, status and location from
                                            // the pallet contents rather than from the pick.
                                            var notInPoMoveLine = moveProvider.GetNewAddedLine(newMove, true);
                                            notInPoMoveLine.ItemTransactionalInfoKey = products.ItemTransactionalKey;
                                            notInPoMoveLine.DestinationLogisticUnitIdentKey = products.LUID;
                                            notInPoMoveLine.DestinationStorageLocationCode = moveInfo.DestinationLocationCode;
                                            notInPoMoveLine.DestinationQualityStatusCode = tordeniaOseStorageLocationProvider.GetQualityStatusForLocation(notInPoMoveLine.DestinationStorageLocationCode, products.QualityStatusCode);
                                            notInPoMoveLine.ItemCode = products.ItemCode;
                                            notInPoMoveLine.ItemDescription = products.ItemName;
                                            notInPoMoveLine.Quantity = products.Quantity;
                                            notInPoMoveLine.SourceLogisticUnitIdentKey = products.LUID;
                                            notInPoMoveLine.SourceQualityStatusCode = products.QualityStatusCode;
                                            notInPoMoveLine.SourceStorageLocationCode = products.StorLocCode;
                                            notInPoMoveLine.QuantityPerUom = 1;
                                            notInPoMoveLine.Uom = products.Uom;
                                        }
                                        products.MoveNext();
                                    }
                                }
                            }
                            else  //Polypallet 
                            {
                                moveLine.DestinationLogisticUnitIdentKey = null;
                            }
                        }
                        else
                        {
                            moveLine.DestinationLogisticUnitIdentKey = null;
                        }

                        // When no serials were supplied but the item tracks serials by location,
                        // the serials are read from the source unit. This happens only when the
                        // line changes units, since a whole-pallet move keeps source and
                        // destination equal.
                        serialNumbers = moveInfo.ListOfSerialNumbers;
                        if (((serialNumbers == null) || (serialNumbers.Count == 0)) &&
                            (itemInfo.TrackLocationSerialNumber))
                        {
                            if (moveLine.SourceLogisticUnitIdentKey != moveLine.DestinationLogisticUnitIdentKey)
                            {
                                if (moveLine.SourceLogisticUnitIdentKey != null)
                                {
                                    // Only the keys of the returned dictionary are used as serial
                                    // numbers. A null result leaves serialNumbers as it was, null
                                    // or empty, and the serial steps are skipped.
                                    TordeniaDictionary<string, SerialNumberDetails> serialNumberKeys =
                                        tordeniaSerialNumberProvider.GetSerialNumberKeyList(moveLine.ItemCode, (Collection<string>)null, moveInfo.ItemTransactionalInfoKey, true, null, moveInfo.SourceLogisticUnitIdentKey);
                                    if (serialNumberKeys != null)
                                    {
                                        serialNumbers = new Collection<string>();
                                        foreach (string serialNumber in serialNumberKeys.Keys)
                                        {
                                            serialNumbers.Add(serialNumber);
                                        }
                                    }
                                }
                            }
                        }

                        if ((serialNumbers != null) && (serialNumbers.Count > 0))
                        {
                            // The move is validated under the document type "TORDENIA_MVHE", the
                            // same type later used to link the serials.
                            var errors = tordeniaSerialNumberProvider.IsSerialNumberAllowed(
                                "TORDENIA_MVHE", null, null, serialNumbers, moveInfo.ItemTransactionalInfoKey, true,
                                moveInfo.SourceTordeniaWhsCode, moveInfo.DestinationTordeniaWhsCode, moveInfo.SourceLocationCode,
                                moveInfo.DestinationLocationCode, moveLine.BaseEntry, moveLine.BaseType, moveLine.ItemCode, moveLine.SourceLogisticUnitIdentKey, moveLine.DestinationLogisticUnitIdentKey, null
                            );
                            if (errors != null)
                            {
                                // The error reports the single serial number, or "LIST" when
                                // several were checked.
                                throw new FensanixException(FensanixErrors.SerialNumberNotValidForMove(s_log, moveInfo.BaseEntry, moveInfo.BaseType,
                                                serialNumbers.Count == 1 ? serialNumbers[0] : "LIST", errors));
                            }
                            // More serials than quantity is rejected; fewer is accepted. A
                            // quantity of 2 with 3 serials throws.
                            if (moveLine.Quantity < serialNumbers.Count)
                            {
                                throw new FensanixException(FensanixErrors.SerialNumberQuantityDoesNotMatch(s_log,
                                                                        itemInfo.ItemCode, moveInfo.Quantity,
                                                                        serialNumbers.Count));
                            }
                            // Serial keys are grouped by move line number, so LineNum must already
                            // have a value at this point.
                            if (!dictUsedSerialNumbers.ContainsKey(moveLine.LineNum.Value))
                            {
                                dictUsedSerialNumbers.Add(moveLine.LineNum.Value, new Collection<int>());
                            }
                            // Serials are looked up or created here. They are bound to the
                            // destination unit only for items tracked by location, and to no unit
                            // otherwise.
                            TordeniaDictionary<string, SerialNumberDetails> newSerialsSet = tordeniaSerialNumberProvider.GetCreateSerialNumberKeyList(itemInfo.ItemCode, serialNumbers,
                                                                                                                moveInfo.ItemTransactionalInfoKey, true, true,
                                                                                                                (itemInfo.TrackLocationSerialNumber ? moveLine.DestinationLogisticUnitIdentKey : null),
                                                                                                                moveInfo.DestinationTordeniaWhsCode);
                            // Internal keys are kept distinct per line, and serial strings
                            // distinct across the whole document. A serial seen on two lines is
                            // therefore reported once.
                            foreach (string serialNumber in newSerialsSet.Keys)
                            {
                                if (!dictUsedSerialNumbers[moveLine.LineNum.Value].Contains(newSerialsSet[serialNumber].TordeniaInternalKey))
                                {
                                    dictUsedSerialNumbers[moveLine.LineNum.Value].Add(newSerialsSet[serialNumber].TordeniaInternalKey);
                                }

                                if (!docSerialNumbers.Contains(serialNumber))
                                {
                                    docSerialNumbers.Add(serialNumber);
                                }
                            }
                        }
                    }

                    int? docEntry = null;
                    // Every pick adds at least one line, so the document is skipped only when
                    // moveInfos is empty.
                    if (newMove.Lines.Count > 0)
                    {
                        docEntry = Convert.ToInt32(moveProvider.AddBO(newMove));
                    }

                    // Links need the new document entry, so they can only be written after the
                    // move has been added.
                    if (dictUsedSerialNumbers.Count > 0 && docEntry != null)
                    {
                        foreach (int lineNum in dictUsedSerialNumbers.Keys)
                        {
                            foreach (int serialNum in dictUsedSerialNumbers[lineNum])
                            {
                                // One link record is written for each distinct serial key of each
                                // line.
                                using (var bo = tordeniaSerialNumberLinkToDocumentProvider.GetNewBO())
                                {
                                    bo.BaseEntry = docEntry.Value;
                                    bo.BaseLine = lineNum;
                                    bo.BaseType = "TORDENIA_MVHE";
                                    bo.SerialKey = serialNum;
                                    tordeniaSerialNumberLinkToDocumentProvider.AddBO(bo);
                                }
                            }
                        }

                        DocumentRef doc = new DocumentRef("TORDENIA_MVHE", docEntry.Value);
                        // The provider is told once, with all distinct serial numbers, that they
                        // were added by this move document.
                        tordeniaSerialNumberProvider.SerialNumbersAdded(docSerialNumbers, doc);
                        dictUsedSerialNumbers.Clear();
                        docSerialNumbers.Clear();
                    }
                }
                // Reached only when every step above succeeded, so reservations, move and serial
                // links commit together.
                ts.Complete();
            }
        }
        
        /// <summary>
        /// Get Collection of Code values representing locations that are disallowed for picking items for production.
        /// </summary>
        public Collection<string> GetDisallowedLocationsForPickingForProduction(string productionLineCode)
        {
            // Runs the disallowed-location query and drops duplicate codes, keeping them in the
            // order the query returns them.
            var locations = new Collection<string>();
            var query = SboCommands.GetQueryGetDisallowedLocationsForPickingForProduction();

            using (var rs = SboRecordsetHelper.RunQuery(s_log, query, Connection))
            {
                while (!rs.EoF)
                {
                    // Each row contributes its "Code" column.
                    string code = rs.GetTypedValue<string>("Code");

                    if (!locations.Contains(code))
                    {
                        locations.Add(code);
                    }

                    // Advancing inside the loop ends the read once the recordset reports EoF.
                    rs.MoveNext();
                }
            }
            return locations;
        }

        public DateTime? GenerateBestBeforeDateForProduction(int productionOrderDocEntry, out bool isUserAllowedToChange)
        {
            // The out value is set first and then overwritten by the general provider's own
            // result.
            isUserAllowedToChange = false;
            // Best-before generation for the order entry is handed to TordeniaGeneralProvider,
            // which also decides whether the user may change the date.
            return new TordeniaGeneralProvider(Connection).GenerateBestBeforeDateForProduction(productionOrderDocEntry, out isUserAllowedToChange);
        }

        public string GenerateBatchNumberForProduction(int productionOrderDocEntry, out bool isUserAllowedToChange)
        {
            isUserAllowedToChange = false;
            // Batch number generation works the same way as the best-before date, using the same
            // order entry and user-change flag.
            return new TordeniaGeneralProvider(Connection).GenerateBatchNumberForProduction(productionOrderDocEntry, out isUserAllowedToChange);
        }

        public GeneratedBatchAndBestBeforeDateInfo GetBatchAndBestBeforeDate(int productionOrderDocEntry)
        {
            // Returns batch and best-before date together for the order entry, again from the
            // general provider.
            return new TordeniaGeneralProvider(Connection).GetBatchAndBestBeforeDateForProduction(productionOrderDocEntry);
        }

        public void ConsumeUsingLockedItems(string prodLineCode, int prodOrderDocEntry, Collection<ConsumeItemInfo> cnsItemInfos)
        {
            // Forwards to the four-argument overload, passing false for its last parameter.
            ConsumeUsingLockedItems(prodLineCode, prodOrderDocEntry, cnsItemInfos, false);
        }
    }
}
