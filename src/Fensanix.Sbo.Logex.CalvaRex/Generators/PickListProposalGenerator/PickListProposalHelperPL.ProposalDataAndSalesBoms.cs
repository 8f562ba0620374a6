/*
 * Builds and adjusts pick list proposals from sales document lines. AddProposalLine adds a
 * proposal line for one sales line: either a plain unlocked line, or a line reserved from free
 * stock through AddProposalLineUsingFreeStock. For sales BOM ingredients it also records the
 * reserved quantity in a dictionary keyed by the BOM root line. ReworkSalesBOMItemsOnProposal
 * reads those reserved quantities and trims ingredient lines so that every component covers the
 * same whole number of sets, crediting released stock back to the shared UsedFreeStock tally.
 * UpdateProposalData copies header data into each proposal and moves whole-pallet quantities into
 * a separate full-pallet proposal.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;

using Fensanix.Foundation;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Data.SearchObjects;
using Fensanix.Sbo.Logex.Data.SearchParams;
using Fensanix.Sbo.Logex.Data.ViewObjects;
using Fensanix.Sbo.Logex.CalvaRex.BusinessObjects;
using Fensanix.Sbo.Logex.CalvaRex.DataObjects;
using Fensanix.Sbo.Logex.CalvaRex.Providers;

namespace Fensanix.Sbo.Logex.CalvaRex.Generators.PickListProposalGenerator
{
    public partial class PickListProposalHelperPL : SboProvider
    {
        /// <summary>
        /// For each proposal it sets the earliest due date and merged pick/pack remarks from the
        /// matching sales lines. When a full-pallet proposal exists, it splits each line into a
        /// whole-pallet part, which goes to a new line on ProposalFullPallet, and a remainder that
        /// stays on the line. Lines left with no remainder are removed at the end.
        /// </summary>
        private void UpdateProposalData(List<PickListProposalData> listOfPickListProposalData, DocumentRef docRef, TordeniaPickListProposalProviderPL plpProv)
        {
            foreach (PickListProposalData pickListProposalData in listOfPickListProposalData)
            {
                // The logistic unit key is kept only on lines locked at LUID level, so lines
                // locked at any coarser level carry no pallet identity.
                foreach (TordeniaPickListProposalLinePL line in pickListProposalData.Proposal.Lines)
                {
                    if (line.InventoryLockingLevel != TordeniaInventoryLockingLevel.ItemLUID)
                    {
                        line.LogisticUnitIdentKey = null;
                    }
                }
                foreach (var salesDocLine in pickListProposalData.SalesDocLines)
                {
                    // A null docRef means every sales line of the proposal data is taken into
                    // account; otherwise only lines of that one document count.
                    if (docRef == null || docRef.Matches(salesDocLine.ObjectType, salesDocLine.DocEntry))
                    {
                        // Keeps the earliest due date among the matching sales lines. For example,
                        // a proposal dated the 10th and sales lines due on the 8th and 12th ends
                        // up dated the 8th.
                        if (salesDocLine.DocDueDate < pickListProposalData.Proposal.DueDate)
                        {
                            pickListProposalData.Proposal.DueDate = salesDocLine.DocDueDate;
                        }
                        if (!string.IsNullOrEmpty(salesDocLine.PickPackRemarks))
                        {
                            // The Contains test skips remarks already present as a substring of
                            // the collected text, so the same remark from several lines of one
                            // order is added only once.
                            if (pickListProposalData.Proposal.PickPackRemarks == null || !pickListProposalData.Proposal.PickPackRemarks.Contains(salesDocLine.PickPackRemarks))
                            {
                                // Inserts "; " only between remarks, so the merged text never
                                // starts with a separator.
                                if (!string.IsNullOrEmpty(pickListProposalData.Proposal.PickPackRemarks) && !string.IsNullOrEmpty(salesDocLine.PickPackRemarks))
                                    pickListProposalData.Proposal.PickPackRemarks += "; ";
                                pickListProposalData.Proposal.PickPackRemarks += salesDocLine.PickPackRemarks;
                            }
                        }

                    }
                }
                // The full-pallet proposal gets the same due date and remarks as the main
                // proposal, after they have been merged above.
                if (pickListProposalData.ProposalFullPallet != null)
                {
                    pickListProposalData.ProposalFullPallet.DueDate = pickListProposalData.Proposal.DueDate;
                    pickListProposalData.ProposalFullPallet.PickPackRemarks = pickListProposalData.Proposal.PickPackRemarks;
                }

                //Modify the Random Proposals so the Quantity matches to the Item's RackDefaultQuantity and the quantity split into the proposal lines.
                if (pickListProposalData.ProposalFullPallet != null)
                {
                    // These providers are only needed for the full-pallet split, so they are
                    // created inside this branch and not for proposals without a full-pallet
                    // counterpart.
                    var tordeniaInventoryProvider = new TordeniaInventoryProvider(this.Connection);
                    var tordeniaQsProv = new TordeniaQualityStatusProvider(this.Connection);
                    var owProv = new TordeniaOseWarehouseProvider(this.Connection);
                    var tordeniaItemProv = new TordeniaItemAllConnectionsProvider(this.Connection);
                    // The warehouse is taken from the first sales line alone, so SalesDocLines
                    // must hold at least one entry here.
                    var tordeniaWarehouseCode = owProv.GetTordeniaWarehouseCodeForSboWarehouse(pickListProposalData.SalesDocLines[0].SboWhsCode);

                    //Set Proposal Lines Dynamic/Full Pallet type
                    bool isProposalRandom = !string.IsNullOrEmpty(pickListProposalData.Proposal.PickListType) && pickListProposalData.Proposal.PickListType == "DYNAMIC";
                    // Together with isProposalRandom, this flag decides whether full pallets are
                    // sized from the real RACK_PICK stock or from the plain pallet arithmetic.
                    bool ProposalFullPalletIsDynamic = !string.IsNullOrEmpty(pickListProposalData.ProposalFullPallet.PickListType) && pickListProposalData.ProposalFullPallet.PickListType == "RACK";

                    //Quantity on LocationTypes (Item and Quantity on StorageLocation) collected by Location Type
                    TordeniaDictionary<string, QtyOnLocationType> qtyOnLocationTypes = new TordeniaDictionary<string, QtyOnLocationType>();
                    // HashSet.Add returns false for an item already seen, so free stock is read
                    // only once per item even when the item appears on several lines.
                    HashSet<string> itemsWithCollectedStock = new HashSet<string>();
                    foreach (TordeniaPickListProposalLinePL line in pickListProposalData.Proposal.Lines)
                    {

                        if (isProposalRandom && itemsWithCollectedStock.Add(line.ItemCode))
                        {
                            //Get locations with detailes
                            TordeniaOseStorageLocationProviderPL.GetLocationList(Connection);

                            //Collect Location type and Quantity information from the Free Stock
                            GetFreeStockParams getFreeStockParamsByStorLoc = GetFreeStockByStorLocParams(tordeniaQsProv, line.ItemCode, tordeniaWarehouseCode);
                            using (TordeniaGetFreeStockDetailView freeStockDetails = tordeniaInventoryProvider.GetFreeStock<TordeniaGetFreeStockDetailView>(getFreeStockParamsByStorLoc))
                            {
                                while (!freeStockDetails.EoF)
                                {
                                    StorageLocationWithType locationDetails = TordeniaOseStorageLocationProviderPL.GetLocationDetails(freeStockDetails.StorageLocation);
                                    // Stock on a location with no known location type is grouped
                                    // under "*", so it never counts as RACK_PICK stock.
                                    string locationType = locationDetails != null && locationDetails.LocationType != null ? locationDetails.LocationType : "*";
                                    if (!qtyOnLocationTypes.ContainsKey(locationType))
                                    {
                                        qtyOnLocationTypes.Add(locationType, new QtyOnLocationType());
                                    }
                                    if (!qtyOnLocationTypes[locationType].ItemQtyOnLocations.ContainsKey(freeStockDetails.ItemCode))
                                    {
                                        qtyOnLocationTypes[locationType].ItemQtyOnLocations.Add(freeStockDetails.ItemCode, new QtyOnLocations());
                                    }
                                    // SumQuantity holds the item's total across all locations of
                                    // this type, while QtyOnLocation keeps a separate total for
                                    // each storage location.
                                    qtyOnLocationTypes[locationType].ItemQtyOnLocations[freeStockDetails.ItemCode].SumQuantity += freeStockDetails.Quantity;
                                    if (!qtyOnLocationTypes[locationType].ItemQtyOnLocations[freeStockDetails.ItemCode].QtyOnLocation.ContainsKey(freeStockDetails.StorageLocation))
                                    {
                                        qtyOnLocationTypes[locationType].ItemQtyOnLocations[freeStockDetails.ItemCode].QtyOnLocation.Add(freeStockDetails.StorageLocation, 0);
                                    }
                                    qtyOnLocationTypes[locationType].ItemQtyOnLocations[freeStockDetails.ItemCode].QtyOnLocation[freeStockDetails.StorageLocation] += freeStockDetails.Quantity;
                                    // The view is read forward only; without MoveNext the loop
                                    // would never reach EoF.
                                    freeStockDetails.MoveNext();
                                }
                            }

                        }

                        TordeniaItemInfo itemInfo = tordeniaItemProv.GetCachedItemInfo(line.ItemCode);
                        // The split only happens when the line has a quantity and the item defines
                        // a pallet quantity greater than zero; otherwise the line stays as it is.
                        if (line.Quantity >= 5e-07 && SboQuantity.IsGreaterThanZero(itemInfo.DefaultQuantityOnLogisticUnit, itemInfo.UomDecimals))
                        {
                            //QuantityPerUom rounded to 6 decimals (would give wrong results if collected from on the Enriched pickProposalData table)
                            double quantityPerUom = FormattingHelper.RoundSAPDecimal(itemInfo.DefaultQuantityOnLogisticUnit / line.QuantityPerUom, 6);
                            // quantityPerUom is the pallet size in the line's unit. For example, a
                            // pallet of 120 base units with 12 per unit gives 10, and a line of 35
                            // gives 30 in full pallets and 5 left for the proposal.
                            double quantityInFullPallet = FormattingHelper.RoundSAPDecimal(Math.Floor(line.Quantity / quantityPerUom) * quantityPerUom, itemInfo.UomDecimals);
                            double quantityForProposal = FormattingHelper.RoundSAPDecimal(line.Quantity - quantityInFullPallet, itemInfo.UomDecimals);
                            //In case of sales Bom, don't create full pallets
                            if (IsIngredientItemOfSalesBOM(line, pickListProposalData.SalesDocLines))
                            {
                                // Ingredient lines of a sales BOM stay whole on the main proposal,
                                // so no full-pallet line is created for them.
                                quantityInFullPallet = 0;
                            }
                            else if (isProposalRandom & ProposalFullPalletIsDynamic)
                            {
                                //Allocate Full pallets use storage location's RACK_PICK Location types
                                //RackDefaultQuantity
                                double neededQty = line.Quantity;
                                // For a dynamic proposal with a RACK full-pallet proposal, the
                                // plain estimate above is dropped and recomputed from stock
                                // actually lying on RACK_PICK locations.
                                quantityInFullPallet = 0;

                                if (neededQty >= quantityPerUom &&
                                    qtyOnLocationTypes.ContainsKey("RACK_PICK") && qtyOnLocationTypes["RACK_PICK"].ItemQtyOnLocations.ContainsKey(line.ItemCode))
                                {
                                    foreach (var sLocKVP in qtyOnLocationTypes["RACK_PICK"].ItemQtyOnLocations[line.ItemCode].QtyOnLocation)
                                    {
                                        // Each location contributes only whole pallets of what it
                                        // holds, up to what is still needed. For example, with a
                                        // pallet of 10 and 35 needed, locations holding 12 and 40
                                        // give 10 and then 20. That totals 30 and leaves 5.
                                        double quantityFromLocation = FormattingHelper.RoundSAPDecimal(Math.Floor(Math.Min(sLocKVP.Value, neededQty) / quantityPerUom) * quantityPerUom, itemInfo.UomDecimals);
                                        quantityInFullPallet += quantityFromLocation;
                                        neededQty -= quantityFromLocation;
                                        // Stops once less than one pallet is still needed, since
                                        // no further location could add a whole pallet.
                                        if (neededQty < quantityPerUom)
                                        {
                                            break;
                                        }
                                    }
                                }
                            }

                            quantityForProposal = FormattingHelper.RoundSAPDecimal(line.Quantity - quantityInFullPallet, itemInfo.UomDecimals);
                            // NaN marks a line whose whole quantity went to full pallets. These
                            // lines cannot be removed here because the foreach is still running
                            // over this collection.
                            line.Quantity = SboQuantity.IsGreaterThanZero(quantityForProposal, itemInfo.UomDecimals) ? quantityForProposal : double.NaN;

                            if (SboQuantity.IsGreaterThanZero(quantityInFullPallet, itemInfo.UomDecimals))
                            {
                                // The new full-pallet line copies the details of the original line
                                // and only takes the whole-pallet quantity.
                                TordeniaPickListProposalLinePL newLine = plpProv.GetNewAddedLine(pickListProposalData.ProposalFullPallet);
                                newLine.CloneDetailsFrom(line);
                                newLine.Quantity = quantityInFullPallet;
                            }
                        }
                    }

                    // Runs backwards so that removing a line does not shift the indices of the
                    // lines still to be checked.
                    for (int i = pickListProposalData.Proposal.Lines.Count - 1; i >= 0; i--)
                    {
                        if (double.IsNaN(pickListProposalData.Proposal.Lines[i].Quantity))
                        {
                            pickListProposalData.Proposal.Lines.RemoveItemWithDispose(i);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Asks for free stock per storage location (detail level), limited to shippable quality
        /// statuses and allowed locations, and ordered by storage location. Expiry is judged
        /// against the current time with shelf life added.
        /// </summary>
        private static GetFreeStockParams GetFreeStockByStorLocParams(TordeniaQualityStatusProvider qsProv, string itemCode, string tordeniaMainWhs)
        {
            return new GetFreeStockParams
            {
                GroupingLevel = InventoryGroupingLevel.Detail,
                QualityStatusCodes = qsProv.GetQualityStatusesCanBeShippedAsCollection(),
                ItemCode = itemCode,
                TordeniaWarehouseCode = tordeniaMainWhs,
                OrderBy = FreeStockOrderBy.StorageLocation,
                AddShelfLifeToDateToGetExpiredStock = true,
                DateToGetExpiredStock = DateTime.Now,
                ExcludeDisallowedLocations = true
            };
        }
        /// <summary>
        /// Keeps sales BOM components in proportion when a document allows partial supply on header
        /// but broken-up BOMs are not allowed. Each component may only keep enough for the smallest
        /// number of complete sets any component can supply. The surplus is cut from proposal lines
        /// and subtracted from newUsedFreeStock.
        /// </summary>
        private static void ReworkSalesBOMItemsOnProposal(IDictionary<string, TordeniaParameterValue> parameters, List<PickListProposalData> listOfPickListProposalData, bool allowBrokenUpSalesItemBoms, TordeniaDictionary<DocumentLineRef, SortedList<int, TreeItemQuantity>> salesItemBomQuantitiesPerSalesItemRoot, ref UsedFreeStock newUsedFreeStock)
        {
            // When broken-up BOMs are allowed, uneven component quantities are accepted and
            // nothing is changed.
            if (!allowBrokenUpSalesItemBoms)
            {
                foreach (KeyValuePair<Foundation.Data.Sbo.DataObjects.DocumentLineRef, SortedList<int, TreeItemQuantity>> keyValuePair in salesItemBomQuantitiesPerSalesItemRoot)
                {
                    var docRef = new Foundation.Data.Sbo.DataObjects.DocumentRef(keyValuePair.Key.DocType, keyValuePair.Key.DocEntry);
                    // Only BOMs on documents flagged for partial supply on header are reworked.
                    // Without that flag, a shortage already fails the whole document in
                    // AddProposalLine.
                    if (listOfPickListProposalData.Any(s => s.ListOfPartialSupplyOnHeaderByDocumentRef.Any(w => Equals(w.Key, docRef) && w.Value)))
                    {
                        List<int> greatestCommonDivisors = new List<int>(keyValuePair.Value.Count);
                        for (int i = 0; i < keyValuePair.Value.Count; i++)
                        {
                            // Reference quantities are scaled to integers at 6 decimals so their
                            // greatest common divisor can be taken. For example, 4 and 6 become
                            // 4000000 and 6000000, with a divisor of 2000000.
                            greatestCommonDivisors.Add((int)FormattingHelper.RoundSAPDecimal(keyValuePair.Value.Values[i].ReferenceQty * Math.Pow(10, 6), 0));
                        }
                        int multiplyFactor = TordeniaMath.GetGreatestCommonDivisor(greatestCommonDivisors);

                        double lowerValue = double.MaxValue;
                        double higherValue = double.MinValue;
                        for (int i = 0; i < keyValuePair.Value.Count; i++)
                        {
                            // Divides by the common divisor to get the smallest whole ratio
                            // between components, so 4 and 6 become 2 and 3.
                            keyValuePair.Value.Values[i].ReferenceQty = FormattingHelper.RoundSAPDecimal(keyValuePair.Value.Values[i].ReferenceQty * Math.Pow(10, 6) / multiplyFactor, 6);

                            // The floor is the number of complete sets this component's
                            // reservation covers. For example, 10 reserved at ratio 2 covers 5
                            // sets, and 9 at ratio 3 covers 3.
                            var reservedQtyChanging = Math.Floor(keyValuePair.Value.Values[i].ReservedQty / keyValuePair.Value.Values[i].ReferenceQty);
                            if (reservedQtyChanging < lowerValue)
                            {
                                lowerValue = reservedQtyChanging;
                            }
                            if (reservedQtyChanging > higherValue)
                            {
                                higherValue = reservedQtyChanging;
                            }
                        }

                        // Rework is needed only when components cover different numbers of sets;
                        // if all match, the BOM is already balanced.
                        if (FormattingHelper.RoundSAPDecimal(lowerValue, 0) != FormattingHelper.RoundSAPDecimal(higherValue, 0))
                        {
                            // Parameter PPGG-ER decides whether a line with nothing left to keep
                            // is kept at quantity 0 for later removal, or removed from the list
                            // right away.
                            bool removeLineFromProposals = TordeniaParameterValueProvider.GetParameterValue(parameters, "PPGG-ER", false);
                            for (int i = 0; i < keyValuePair.Value.Count; i++)
                            {
                                // quantityReducing holds the quantity this component may keep,
                                // which is its ratio times the smallest set count. With ratio 2
                                // and 3 sets, that is 6.
                                double quantityReducing = FormattingHelper.RoundSAPDecimal(keyValuePair.Value.Values[i].ReferenceQty * lowerValue, 6);
                                // Components whose reservation does not exceed the quantity they
                                // may keep need no change.
                                if (keyValuePair.Value.Values[i].ReservedQty - quantityReducing >= 5e-07)
                                {
                                    bool removeThisLine = removeLineFromProposals;
                                    foreach (PickListProposalData pickListProposalData in listOfPickListProposalData)
                                    {
                                        for (int j = 0; j < pickListProposalData.Proposal.Lines.Count; j++)
                                        {
                                            TordeniaPickListProposalLinePL line = pickListProposalData.Proposal.Lines[j];
                                            // Matches proposal lines to the component by source
                                            // document and base line number, across all proposals
                                            // in the list.
                                            if (docRef.Matches(line.BaseType, line.BaseEntry) && line.BaseLine == keyValuePair.Value.Keys[i])
                                            {
                                                // The line quantity is converted to base units so it
                                                // can be compared with the quantity to keep.
                                                double quantity = line.Quantity * line.QuantityPerUom;
                                                double quantityProcessed;
                                                if (quantityReducing >= 5e-07)
                                                {
                                                    // Lines are used up in order: each line fully within
                                                    // the remaining quantity to keep stays as it is. For
                                                    // example, with 6 to keep, a line of 4 stays and 2
                                                    // is carried on to the next line.
                                                    if (quantityReducing >= quantity)
                                                    {
                                                        quantityProcessed = 0;
                                                        quantityReducing = FormattingHelper.RoundSAPDecimal(quantityReducing - quantity, 6);
                                                    }
                                                    else
                                                    {
                                                        // The line that crosses the limit is cut down to the
                                                        // remaining quantity to keep, and the rest counts as
                                                        // released.
                                                        quantityProcessed = quantity - quantityReducing;
                                                        line.Quantity = quantityReducing / line.QuantityPerUom;
                                                        line.FullStockStatus = TordeniaPickListProposalStockStatus.Partially;
                                                        quantityReducing = 0;
                                                    }
                                                }
                                                else if (removeThisLine)
                                                {
                                                    // The line is kept at zero and marked Partially, so
                                                    // it can be removed later, after AddProposalLine has
                                                    // run.
                                                    quantityProcessed = quantity;
                                                    line.Quantity = 0;
                                                    line.FullStockStatus = TordeniaPickListProposalStockStatus.Partially;
                                                    //Mark it with 0 quantity to know the line has to be removed, after AddProposalLine is processed.
                                                }
                                                else
                                                {
                                                    quantityProcessed = quantity;
                                                    // Removing at j shifts the next line into position
                                                    // j, so j is stepped back to check that line too.
                                                    pickListProposalData.Proposal.Lines.RemoveAt(j);
                                                    j--;
                                                }
                                                if (SboQuantity.IsGreaterThanZero(quantityProcessed, null))
                                                {
                                                    // The released quantity is booked negatively under
                                                    // the line's item, batch info, quality status and
                                                    // LUID, so that stock counts as free again.
                                                    UsedFreeStock.Key key = UsedFreeStock.BuildUsedFreeStockKeyNew(line.ItemCode, line.ItemTransactionalInfoKey, line.QualityStatusCode, line.LogisticUnitIdentKey, "");
                                                    newUsedFreeStock.Add(key, -quantityProcessed);
                                                }
                                                // Only the first matching line may take the
                                                // zero-quantity path; any later line with nothing
                                                // left to keep is removed.
                                                removeThisLine = false;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds the proposal line(s) for one sales document line and returns false only when the
        /// document cannot be fully supplied and does not allow partial supply on header. In that
        /// case the document is added to salesDocumentsInError.
        /// </summary>
        private bool AddProposalLine(PickListProposalData proposalData, TordeniaSalesDocLinesWithNotLockedQuantityDataView.DataRow salesDocLine, List<DocumentLineRef> salesOrderDocLineRefs
            , AddProposalLineUsingFreeStockData createData, TordeniaDictionary<string, TordeniaItemInfo> listOfItemInfos, TordeniaDictionary<string, CardData> cardDataPerCardCode, string tordeniaWarehouseCode
            , TordeniaDictionary<DocumentLineRef, SortedList<int, TreeItemQuantity>> salesItemBomQuantitiesPerSalesItemRoot, TordeniaPickListProposalProviderPL plpProv
            , TordeniaItemAllConnectionsProvider itemProv, TordeniaLogisticUnitIDProvider luidProv, bool doNotLockStock, bool containsRegularOrders, bool containsSampleOrders
            , ref UsedFreeStock newUsedFreeStock, ref Collection<DocumentRef> salesDocumentsInError)
        {
            // With doNotLockStock set, any pick object type other than Production gets a single
            // line that reserves no stock and carries no batch or location.
            if (doNotLockStock && proposalData.Proposal.PickObjType != TordeniaPickObjectType.Production)
            {
                TordeniaPickListProposalLinePL sapPickListProposalLine = plpProv.GetNewAddedLine(proposalData.Proposal);
                sapPickListProposalLine.BaseType = salesDocLine.ObjectType;
                sapPickListProposalLine.BaseEntry = salesDocLine.DocEntry;
                sapPickListProposalLine.BaseLine = salesDocLine.LineNum;
                sapPickListProposalLine.ItemCode = salesDocLine.ItemCode;
                sapPickListProposalLine.ItemDescription = salesDocLine.Description;
                sapPickListProposalLine.Quantity = GetQuantityForProposal(salesOrderDocLineRefs, salesDocLine);
                sapPickListProposalLine.Uom = salesDocLine.Uom;
                sapPickListProposalLine.QuantityPerUom = salesDocLine.QuantityPerUom;
                sapPickListProposalLine.InventoryLockingLevel = TordeniaInventoryLockingLevel.ItemNoLocking;
                sapPickListProposalLine.NotExpiredStockStatus = TordeniaPickListProposalStockStatus.None;
                sapPickListProposalLine.FullStockStatus = TordeniaPickListProposalStockStatus.None;
                sapPickListProposalLine.ForceBatch = false;
                // For catch-weight items the second-unit weight is derived from the piece
                // quantity, so the line carries both quantities.
                TordeniaItemInfo info = itemProv.GetCachedItemInfo(salesDocLine.ItemCode);
                if (info.IsCatchWeightItem)
                {
                    sapPickListProposalLine.QuantityUom2 = TordeniaItemAllConnectionsProvider.CalculateWeightFromPieces(sapPickListProposalLine.Quantity, info);
                    sapPickListProposalLine.Uom2 = info.Uom2;
                }
            }
            else
            {
                createData.AllowPartialSupplyOnHeader = salesDocLine.PartialSupplyOnHeader;
                createData.PackagingType = salesDocLine.PackagingType;
                createData.PackagingTypeQuantity = salesDocLine.PackagingTypeQuantity;
                createData.BatchAttributeCode1 = salesDocLine.BatchAttributeCode1;
                createData.BatchAttributeValue1 = salesDocLine.BatchAttributeValue1;
                createData.BatchAttributeCode2 = salesDocLine.BatchAttributeCode2;
                createData.BatchAttributeValue2 = salesDocLine.BatchAttributeValue2;
                createData.BatchAttributeCode3 = salesDocLine.BatchAttributeCode3;
                createData.BatchAttributeValue3 = salesDocLine.BatchAttributeValue3;
                // A minimum second-unit quantity is required only for catch-weight items. The
                // indexer needs the item to be present in listOfItemInfos.
                createData.MinimumQuantityUom2Required = listOfItemInfos[salesDocLine.ItemCode].IsCatchWeightItem && salesDocLine.MinimumQuantityUom2Required;
                // Shelf lives are loaded once per customer and cached on its CardData, so later
                // lines of the same customer reuse them. An empty card code gets an empty
                // dictionary.
                if (cardDataPerCardCode[salesDocLine.CardCode].ShelfLifePerItemCode == null)
                {
                    cardDataPerCardCode[salesDocLine.CardCode].ShelfLifePerItemCode = string.IsNullOrEmpty(salesDocLine.CardCode)
                        ? new TordeniaDictionary<string, int?>()
                        : itemProv.GetShelfLifesInDictionary(cardDataPerCardCode[salesDocLine.CardCode].ItemCodes, salesDocLine.CardCode, salesDocLine.ShipToCountryCode);
                }
                int? luid = null;
                if (!string.IsNullOrEmpty(salesDocLine.SupplierPalletNumber))
                {
                    luid = luidProv.GetLUIDBySupplierPalletNumber(salesDocLine.SupplierPalletNumber, salesDocLine.ItemCode, salesDocLine.BatchNumber);


                    // A supplier pallet number that matches no LUID for this item and batch stops
                    // the whole generation with an exception rather than skipping the line.
                    if (luid == null)
                    {
                        throw new FensanixException(Logex.Data.FensanixErrors.CombinationSupplierPalletNumberItemBatchDoesNotExist(s_log, salesDocLine.SupplierPalletNumber, salesDocLine.ItemCode, salesDocLine.BatchNumber, salesDocLine.DocNum, salesDocLine.LineNum, salesDocLine.ObjectType));
                    }
                }

                createData.IsSampleOrder = salesDocLine.IsSampleOrder;
                // Object type "202" is passed as the first flag and, together with the order mix,
                // decides which quality statuses may be shipped.
                createData.QualityStatusesThatCanBeShipped = GetQualityStatusesThatCanBeShipped(salesDocLine.ObjectType == "202", salesDocLine.ShippingQualityOption, containsRegularOrders, containsSampleOrders);

                createData.ShelfLifePerItemCode = cardDataPerCardCode[salesDocLine.CardCode].ShelfLifePerItemCode;

                // The quantity is converted to base units before searching free stock.
                double quantity = GetQuantityForProposal(salesOrderDocLineRefs, salesDocLine) * salesDocLine.QuantityPerUom;
                AddProposalLineUsingFreeStock(
                    createData,
                    tordeniaWarehouseCode,
                    proposalData.Proposal,
                    salesDocLine.ObjectType,
                    salesDocLine.DocEntry,
                    salesDocLine.DocNum,
                    salesDocLine.DocDueDate > DateTime.Now.Date ? salesDocLine.DocDueDate : DateTime.Now.Date,
                    salesDocLine.LineNum,
                    salesDocLine.ItemCode,
                    salesDocLine.Description,
                    quantity,
                    salesDocLine.BatchNumber,
                    luid,
                    salesDocLine.Uom,
                    salesDocLine.QuantityPerUom,
                    salesDocLine.AllowMultipleBatches,
                    salesDocLine.PartialSupplyOnLine,
                    salesDocLine.TreeType == "I",
                    salesDocLine.PickListType,
                    newUsedFreeStock,
                    listOfItemInfos.ContainsKey(salesDocLine.ItemCode) ? listOfItemInfos[salesDocLine.ItemCode] : null,
                    salesDocLine.ShipToCountryCode,
                    salesDocLine.ShelfLifeOverride,
                    out double quantityNotFoundInTheProposal);

                // A shortfall fails the document only when partial supply on header is off.
                // Otherwise the line keeps what was found, and BOM rework may trim it later.
                if (SboQuantity.IsGreaterThanZero(quantityNotFoundInTheProposal, null))
                {
                    if (!salesDocLine.PartialSupplyOnHeader)
                    {
                        salesDocumentsInError.Add(new DocumentRef(salesDocLine.ObjectType, salesDocLine.DocEntry));
                        return false;
                    }
                }

                // For ingredient lines, the reserved quantity (not-locked quantity minus the
                // shortfall) is stored under the BOM root line and this line number.
                // ReworkSalesBOMItemsOnProposal reads it from there, and the entry must already
                // exist.
                if (salesDocLine.TreeType == "I")
                {
                    DocumentLineRef masterSalesOrder = new DocumentLineRef(salesDocLine.ObjectType, salesDocLine.DocEntry, salesDocLine.TreeRootLineNum);
                    salesItemBomQuantitiesPerSalesItemRoot[masterSalesOrder][salesDocLine.LineNum].ReservedQty =
                        salesDocLine.NotLockedQuantity - quantityNotFoundInTheProposal;
                }
            }
            // Reached both for unlocked lines and for locked lines that were fully supplied or
            // allow partial supply.
            return true;
        }
    }
}
