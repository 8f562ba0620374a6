/*
 * Finds the items to pick for a production order through a controller class chosen by
 * configuration, and records picked items as one move document against a production order. The
 * controller type is looked up through the PPRDCTRL property and its extension's type name, then
 * cached in a static field that all instances share. Each query gets a new controller instance
 * with this provider's connection. PickTheItems builds one move line per picked item inside a
 * single transaction, updates the order's picked quantities, adds the move, links serial numbers
 * to its lines and then saves the order.
 */
using System;
using System.Collections.ObjectModel;
using Fensanix.Foundation;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Licensing;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Generators.PickingForProductionController;
using Fensanix.Sbo.Logex.Data.ViewObjects;

namespace Fensanix.Sbo.Logex.Data.Providers
{
    public partial class TordeniaProductionOrderProvider : SboProductionOrderProvider<TordeniaProductionOrder, TordeniaProductionOrderLine>
    {
        #region Picking For Production modify in this regio
        /// <summary>
        /// Shared by all instances and set only when the type resolves, so a missing or
        /// unresolvable configuration is looked up again on the next call.
        /// </summary>
        private static Type s_pickingForProductionContollerType = null;
        private static readonly ILog s_log = LogProvider.GetLogger(typeof(TordeniaProductionOrderProvider));

        /// <summary>
        /// Gets the items to pick for beas production.
        /// </summary>
        /// <param name="beasProduction">The beas production.</param>
        /// <param name="inMemoryQuantityAlreadyPicked">The in memory quantity already picked.</param>
        /// <param name="luid">The luid.</param>
        /// <param name="moveItemsInMemory">The move items in memory.</param>
        /// <param name="isContinuousPicking">if set to <c>true</c> [is continuous picking].</param>
        /// <returns>Items to pick for the current move.</returns>
        public Collection<PickingItemInfo> GetItemsToPickForBeasProduction(BeasProductionOrderInfo beasProduction, double inMemoryQuantityAlreadyPicked, int? luid, Collection<MoveItemInfo> moveItemsInMemory, bool isContinuousPicking)
        {
            // Null when no controller is configured or its type cannot be resolved; the method
            // then returns null rather than an empty collection.
            IPickingForProductionController pickingForProductionContoller = GetPickingForProductionController();
            // The parameters are read on every call, even when no controller is available to use
            // them.
            TordeniaDictionary<string, TordeniaParameterValue> parameters = TordeniaProductionOrderProviderCommon.GetParametersPickingForProductionController(this.Connection);
            Collection<PickingItemInfo> items = null;
            if (pickingForProductionContoller != null)
            {
                // The argument after inMemoryQuantityAlreadyPicked is always -1 from this entry
                // point; the other arguments are passed through unchanged.
                items = pickingForProductionContoller.GetItemsToPickForBeasProduction(parameters,
                    beasProduction, inMemoryQuantityAlreadyPicked, -1, luid, moveItemsInMemory, isContinuousPicking);
            }
            return items;
        }

        /// <summary>
        /// Gets the picking for production controller.
        /// </summary>
        /// <returns>Controller for Picking for production.</returns>
        private IPickingForProductionController GetPickingForProductionController()
        {
            // Unlocked first check so that calls after the type is cached skip the lock and the
            // database lookups.
            if (s_pickingForProductionContollerType == null)
            {
                lock (this)
                {
                    // Checked again under the lock so that a thread that waited does not resolve
                    // the type a second time.
                    if (s_pickingForProductionContollerType == null)
                    {
                        // The PPRDCTRL property names the extension whose Type string gives the
                        // controller class.
                        TordeniaProperty property = new TordeniaPropertyProvider(this.Connection).GetBO("PPRDCTRL");
                 
                        // A using statement accepts null, so a missing property or extension
                        // reaches the else branch without a disposal error.
                        using (TordeniaExtension ext = property == null ? null : new TordeniaExtensionProvider(this.Connection).GetBO(property.ExtensionCode))
                        {
                            if (ext != null)
                            {
                                string type = ext.Type;
                                // When the name does not resolve, the field stays null, the error
                                // is logged and the method returns null.
                                s_pickingForProductionContollerType = TypeResolver.GetType(type);
                                if (s_pickingForProductionContollerType == null)
                                {
                                    s_log.ErrorFormat("GetPickingForProductionController - The picking for production controller of type '{0}' can NOT be found.", type);
                                }
                            }
                            else
                            {
                                
                                // Reached when the PPRDCTRL property or its extension cannot be
                                // loaded.
                                s_log.ErrorFormat("Picking for production - No controller is set.");
                            }
                        }
                    }
                }
            }
            if (s_pickingForProductionContollerType != null)
            {
                // A new instance is made on every call, so controllers hold no state between
                // calls; the resolved type needs a public parameterless constructor and must
                // implement IPickingForProductionController, or this line throws.
                IPickingForProductionController iPickingForProductionController = (IPickingForProductionController)Activator.CreateInstance(s_pickingForProductionContollerType);
                iPickingForProductionController.Connection = this.Connection;
                return iPickingForProductionController;
            }
            return null;
        }
        /// <summary>
        /// Reads the boolean PPC_CPFP value from the same parameter set the controller receives,
        /// passing false as the fallback argument.
        /// </summary>
        public bool UseProposalForPicking()
        {
            return TordeniaParameterValueProvider.GetParameterValue(
                TordeniaProductionOrderProviderCommon.GetParametersPickingForProductionController(this.Connection),
                "PPC_CPFP",
                false);
        }
        #endregion Picking For Production modify in this regio



        /// <summary>
        /// Picks the items.
        /// </summary>
        /// <param name="moveInfos">The move infos.</param>
        /// <param name="productionOrderDocEntry">The production order doc entry.</param>
        public void PickTheItems(Collection<MoveItemInfo> moveInfos, int productionOrderDocEntry)
        {
            // These providers are created once and reused for every item in moveInfos.
            TordeniaItemAllConnectionsProvider itemPrvdr = new TordeniaItemAllConnectionsProvider(Connection);
            TordeniaLogisticUnitIDProvider luidProvider = new TordeniaLogisticUnitIDProvider(Connection);
            TordeniaOseStorageLocationProvider storageLocationProvider = new TordeniaOseStorageLocationProvider(Connection);
            TordeniaSerialNumberProvider serialProvider = new TordeniaSerialNumberProvider(Connection);
            TordeniaSerialNumberLinkToDocumentProvider docSerialLinkPrvdr = new TordeniaSerialNumberLinkToDocumentProvider(Connection);
            // The order update, the move and the serial links share this scope; any exception
            // thrown before Complete disposes the scope uncommitted, so nothing is saved.
            using (System.Transactions.TransactionScope tr = TordeniaDbConnection.GetNewTransactionScope())
            {
                // If no order exists for the key, nothing is written, but the scope is still
                // completed.
                using (TordeniaProductionOrder tordeniaPrOrder = this.GetBO(productionOrderDocEntry))
                {
                    if (tordeniaPrOrder != null)
                    {
                        // Built on SboConnection, while the other providers in this method use
                        // Connection.
                        TordeniaMoveProvider moveProvider = new TordeniaMoveProvider(SboConnection);
                        using (TordeniaMove move = moveProvider.GetNewBO())
                        {
                            // Maps each move line number to the serial internal keys linked to it;
                            // serialsAdded holds each serial string once across all lines.
                            TordeniaDictionary<int, Collection<int>> serialLinesDictionary = new TordeniaDictionary<int, Collection<int>>();
                            Collection<string> serialsAdded = new Collection<string>();
                            int? moveDocEntry;
                            foreach (MoveItemInfo moveItemInfo in moveInfos)
                            {
                                // A line is created for every input item before any checks, so its
                                // LineNum exists for the serial bookkeeping below; each line
                                // starts out based on the production order.
                                TordeniaMoveLine tordeniaMoveLine = moveProvider.GetNewAddedLine(move);
                                tordeniaMoveLine.BaseEntry = productionOrderDocEntry;
                                tordeniaMoveLine.BaseType = SboHelper.ConvertObjectTypeToString(SboObjectType.ProductionOrders);
                                TordeniaItemInfo item = itemPrvdr.GetCachedItemInfo(moveItemInfo.ItemCode);
                                string UOM = null;
                                Collection<string> serials;
                                // The carrier code of the destination logistic unit is kept in UOM
                                // so that the picked quantity can be reduced below when the picked
                                // item is that carrier.
                                if ((moveItemInfo.DestinationLogisticUnitIdentKey ?? 0) > 0)
                                {
                                    using (TordeniaLogisticUnitID luid = luidProvider.GetBO((int)moveItemInfo.DestinationLogisticUnitIdentKey))
                                    {
                                        if (luid != null)
                                        {
                                            UOM = luid.LogisticCarrierCode;
                                        }
                                    }
                                }
                                // For a disassembly order only the header item counts, and its
                                // quantity is added to the header's QuantityPicked; the order
                                // lines are not touched.
                                if (tordeniaPrOrder.Type == SboProductionOrderType.Disassembly)
                                {
                                    if (tordeniaPrOrder.ItemCode == moveItemInfo.ItemCode)
                                    {
                                        tordeniaPrOrder.QuantityPicked += moveItemInfo.Quantity;
                                    }
                                }
                                else
                                {
                                    TordeniaProductionOrderLine linkedPrOrderLn = null;

                                    // Takes the first line for the item that still has open
                                    // quantity; if every matching line is fully picked, the last
                                    // match is used. Example: lines A(planned 5, picked 5) and
                                    // A(planned 3, picked 0) give the second line; if both were
                                    // full, the second line would be over-picked.
                                    foreach (TordeniaProductionOrderLine tordeniaPrOrderLn in tordeniaPrOrder.Lines)
                                    {
                                        if (tordeniaPrOrderLn.ItemCode == moveItemInfo.ItemCode)
                                        {
                                            linkedPrOrderLn = tordeniaPrOrderLn;
                                            if ((tordeniaPrOrderLn.PlannedQuantity - tordeniaPrOrderLn.QuantityPicked) > 0)
                                            {
                                                break;
                                            }
                                        }
                                    }
                                    if (linkedPrOrderLn != null)
                                    {
                                        // When the item is the destination carrier code, one unit
                                        // is left out. Example: quantity 1 of the carrier gives 0,
                                        // so neither QuantityPicked nor BaseLine is set, and
                                        // quantity 3 adds 2.
                                        double picked = moveItemInfo.Quantity;
                                        if (moveItemInfo.ItemCode == UOM)
                                            picked--;
                                        // With nothing to count, the move line keeps the order's
                                        // base entry and type but gets no base line.
                                        if (picked > 0)
                                        {
                                            linkedPrOrderLn.QuantityPicked += picked;
                                            tordeniaMoveLine.BaseLine = linkedPrOrderLn.LineNum;
                                        }
                                    }
                                    else
                                    {
                                        // A logistic carrier with no matching order line is
                                        // detached from the order; other unmatched items keep the
                                        // base entry and type without a base line.
                                        if (item.IsLogisticCarrier)
                                        {
                                            tordeniaMoveLine.BaseEntry = null;
                                            tordeniaMoveLine.BaseType = null;
                                        }
                                    }
                                }

                                tordeniaMoveLine.ItemTransactionalInfoKey = moveItemInfo.ItemTransactionalInfoKey;
                                tordeniaMoveLine.DestinationStorageLocationCode = moveItemInfo.DestinationLocationCode;
                                // The destination quality status is derived from the destination
                                // location together with the requested status.
                                tordeniaMoveLine.DestinationQualityStatusCode = storageLocationProvider.GetQualityStatusForLocation(tordeniaMoveLine.DestinationStorageLocationCode, moveItemInfo.DestinationQualityStatusCode);
                                tordeniaMoveLine.ItemCode = moveItemInfo.ItemCode;
                                tordeniaMoveLine.ItemDescription = moveItemInfo.ItemDescription;
                                // The move line always carries the full quantity, even when the
                                // picked count was reduced by one for a carrier.
                                tordeniaMoveLine.Quantity = moveItemInfo.Quantity;
                                tordeniaMoveLine.SourceLogisticUnitIdentKey = moveItemInfo.SourceLogisticUnitIdentKey;
                                tordeniaMoveLine.SourceQualityStatusCode = moveItemInfo.SourceQualityStatusCode;
                                tordeniaMoveLine.SourceStorageLocationCode = moveItemInfo.SourceLocationCode;
                                tordeniaMoveLine.Uom = moveItemInfo.Uom;
                                tordeniaMoveLine.Uom2 = moveItemInfo.Uom2;
                                tordeniaMoveLine.QuantityUom2 = moveItemInfo.QuantityUom2;
                                tordeniaMoveLine.QuantityPerUom = 1;

                                if (moveItemInfo.Reason != null)
                                {
                                    tordeniaMoveLine.ReasonCode = moveItemInfo.Reason.ReasonCode;
                                    tordeniaMoveLine.ReasonFreeText = moveItemInfo.Reason.ReasonFreeText;
                                    tordeniaMoveLine.ReasonLocationCode = moveItemInfo.Reason.ReasonLocationCode;
                                }

                                // Destination unit: an explicit destination wins; otherwise a
                                // source unit that is a full mono pallet for this item and
                                // quantity moves whole; in every other case the goods leave their
                                // unit.
                                if ((moveItemInfo.DestinationLogisticUnitIdentKey ?? 0) > 0)
                                    tordeniaMoveLine.DestinationLogisticUnitIdentKey = moveItemInfo.DestinationLogisticUnitIdentKey;
                                else if ((moveItemInfo.SourceLogisticUnitIdentKey ?? 0) > 0)
                                {
                                    TordeniaInventoryProvider inventoryProvider = new TordeniaInventoryProvider(base.Connection);
                                    if (inventoryProvider.IsFullMonoPallet((int)moveItemInfo.SourceLogisticUnitIdentKey, moveItemInfo.ItemCode, moveItemInfo.Quantity))
                                    {
                                        tordeniaMoveLine.DestinationLogisticUnitIdentKey = moveItemInfo.SourceLogisticUnitIdentKey;
                                        // When the pallet moves whole, every other item on the
                                        // same unit gets an extra line that keeps its unit,
                                        // location status and quantity, so the whole unit content
                                        // moves to the destination location. These lines have no
                                        // base document, reason or serials.
                                        using (TordeniaInventoryView scannedProductsTable = inventoryProvider.GetProductsOnSSCC((int)moveItemInfo.SourceLogisticUnitIdentKey))
                                        {
                                            while (!scannedProductsTable.EoF)
                                            {
                                                // Rows for the picked item are skipped because the
                                                // main line already covers them.
                                                if (scannedProductsTable.ItemCode != moveItemInfo.ItemCode)
                                                {
                                                    TordeniaMoveLine catchTordeniaMoveLine = moveProvider.GetNewAddedLine(move);
                                                    catchTordeniaMoveLine.ItemTransactionalInfoKey = scannedProductsTable.ItemTransactionalKey;
                                                    catchTordeniaMoveLine.DestinationLogisticUnitIdentKey = scannedProductsTable.LUID;
                                                    catchTordeniaMoveLine.DestinationStorageLocationCode = moveItemInfo.DestinationLocationCode;
                                                    catchTordeniaMoveLine.DestinationQualityStatusCode = storageLocationProvider.GetQualityStatusForLocation(catchTordeniaMoveLine.DestinationStorageLocationCode, scannedProductsTable.QualityStatusCode);
                                                    catchTordeniaMoveLine.ItemCode = scannedProductsTable.ItemCode;
                                                    catchTordeniaMoveLine.ItemDescription = scannedProductsTable.ItemName;
                                                    catchTordeniaMoveLine.Quantity = scannedProductsTable.Quantity;
                                                    catchTordeniaMoveLine.SourceLogisticUnitIdentKey = scannedProductsTable.LUID;
                                                    catchTordeniaMoveLine.SourceQualityStatusCode = scannedProductsTable.QualityStatusCode;
                                                    catchTordeniaMoveLine.SourceStorageLocationCode = scannedProductsTable.StorLocCode;
                                                    catchTordeniaMoveLine.QuantityPerUom = 1;
                                                    catchTordeniaMoveLine.Uom = scannedProductsTable.Uom;
                                                }
                                                // Advancing the cursor is the only way out of this
                                                // loop.
                                                scannedProductsTable.MoveNext();
                                            }
                                        }
                                    }
                                    else
                                    {
                                        tordeniaMoveLine.DestinationLogisticUnitIdentKey = null;
                                    }
                                }
                                else
                                {
                                    tordeniaMoveLine.DestinationLogisticUnitIdentKey = null;
                                }

                                // Input serials are used as given. For a location-tracked item
                                // with none given, the serials are filled from the source unit,
                                // but only when the goods change units.
                                serials = moveItemInfo.ListOfSerialNumbers;
                                if ((serials == null || serials.Count == 0) && item.TrackLocationSerialNumber)
                                {
                                    // A lifted comparison: source unit 5 with a null destination
                                    // counts as different, so the serials are looked up; the same
                                    // unit on both sides skips the lookup.
                                    if (tordeniaMoveLine.SourceLogisticUnitIdentKey != tordeniaMoveLine.DestinationLogisticUnitIdentKey && tordeniaMoveLine.SourceLogisticUnitIdentKey.HasValue)
                                    {
                                        // Every serial registered for this item and transactional
                                        // key on the source unit is taken, so a whole unit's
                                        // serials go with the move.
                                        TordeniaDictionary<string, SerialNumberDetails> existingSerials = serialProvider.GetSerialNumberKeyList(tordeniaMoveLine.ItemCode, (Collection<string>)null, moveItemInfo.ItemTransactionalInfoKey, true, null, (int)moveItemInfo.SourceLogisticUnitIdentKey);
                                        if (existingSerials != null)
                                        {
                                            serials = new Collection<string>();
                                            foreach (string serial in existingSerials.Keys)
                                            {
                                                serials.Add(serial);
                                            }
                                        }
                                    }
                                }

                                if (serials != null && serials.Count > 0)
                                {
                                    // Checked against the TORDENIA_MVHE document type with both
                                    // warehouses, locations, units and the order base; any
                                    // non-null result aborts the whole pick and rolls back the
                                    // transaction.
                                    Collection<FensanixError> errors = serialProvider.IsSerialNumberAllowed("TORDENIA_MVHE", null, null, serials, moveItemInfo.ItemTransactionalInfoKey, true, moveItemInfo.SourceTordeniaWhsCode, moveItemInfo.DestinationTordeniaWhsCode, moveItemInfo.SourceLocationCode, moveItemInfo.DestinationLocationCode, tordeniaMoveLine.BaseEntry, tordeniaMoveLine.BaseType, tordeniaMoveLine.ItemCode, tordeniaMoveLine.SourceLogisticUnitIdentKey, tordeniaMoveLine.DestinationLogisticUnitIdentKey, null);
                                    if (errors != null)
                                    {
                                        // The message names the serial when there is exactly one,
                                        // otherwise the text LIST.
                                        throw new FensanixException(FensanixErrors.SerialNumberNotValidForMove(s_log, moveItemInfo.BaseEntry, moveItemInfo.BaseType, (serials.Count == 1) ? serials[0] : "LIST", errors));
                                    }
                                    // More serials than quantity is rejected, but fewer is
                                    // allowed. Example: quantity 2 with 3 serials throws; quantity
                                    // 3 with 2 serials passes.
                                    if (tordeniaMoveLine.Quantity < serials.Count)
                                        throw new FensanixException(FensanixErrors.SerialNumberQuantityDoesNotMatch(s_log, item.ItemCode, moveItemInfo.Quantity, serials.Count));
                                    // Keyed by move line, so the serials link to the exact line
                                    // that carries them.
                                    if (!serialLinesDictionary.ContainsKey((int)tordeniaMoveLine.LineNum))
                                    {
                                        serialLinesDictionary.Add((int)tordeniaMoveLine.LineNum, new Collection<int>());
                                    }
                                    
                                    // Returns a record for each serial and creates any that are
                                    // missing; the destination unit is attached only for items
                                    // that track location serial numbers.
                                    TordeniaDictionary<string, SerialNumberDetails> serialParents = serialProvider.GetCreateSerialNumberKeyList(item.ItemCode, serials, moveItemInfo.ItemTransactionalInfoKey, true, true, item.TrackLocationSerialNumber ? tordeniaMoveLine.DestinationLogisticUnitIdentKey : null, moveItemInfo.DestinationTordeniaWhsCode, null);

                                    foreach (string serrnmbInd in serialParents.Keys)
                                    {
                                        // Both collections skip duplicates, so a serial listed
                                        // twice gives one link and one entry.
                                        if(!serialLinesDictionary[(int)tordeniaMoveLine.LineNum].Contains(serialParents[serrnmbInd].TordeniaInternalKey))
                                            serialLinesDictionary[(int)tordeniaMoveLine.LineNum].Add(serialParents[serrnmbInd].TordeniaInternalKey);
                                        if(!serialsAdded.Contains(serrnmbInd))
                                            serialsAdded.Add(serrnmbInd);
                                    }
                                }
                            }
                            // The move is added only when it has lines; with an empty moveInfos no
                            // move is written, but the order is still saved.
                            moveDocEntry = null;
                            if (move.Lines.Count > 0)
                                moveDocEntry = Convert.ToInt32(moveProvider.AddBO(move));
                            // Serial links need a saved move to point at, so they are skipped when
                            // no move was added.
                            if (serialLinesDictionary.Count > 0 && moveDocEntry != null)
                            {
                                foreach (int line in serialLinesDictionary.Keys)
                                {
                                    foreach (int serialKey in serialLinesDictionary[line])
                                    {
                                        // One link record is written for each pair of move line
                                        // and serial key, all pointing to the new move.
                                        using (TordeniaSerialNumberLinkToDocument docSerialLink = docSerialLinkPrvdr.GetNewBO())
                                        {
                                            docSerialLink.BaseEntry = (int)moveDocEntry;
                                            docSerialLink.BaseLine = line;
                                            docSerialLink.BaseType = "TORDENIA_MVHE";
                                            docSerialLink.SerialKey = serialKey;
                                            docSerialLinkPrvdr.AddBO(docSerialLink);
                                        }
                                    }
                                }
                                DocumentRef document = new DocumentRef("TORDENIA_MVHE", (int)moveDocEntry);
                                // Every distinct serial from every line is reported once, together
                                // with a reference to the new move.
                                serialProvider.SerialNumbersAdded(serialsAdded, document);
                                serialLinesDictionary.Clear();
                                serialsAdded.Clear();
                            }
                        }
                        // Picked quantities changed in the loop are saved only here, after the
                        // move, and still inside the transaction.
                        UpdateBO(tordeniaPrOrder);
                    }
                }
                // Reached only when no exception was thrown; this commits the order, the move and
                // the serial links together.
                tr.Complete();
            }
        }

    }
}
