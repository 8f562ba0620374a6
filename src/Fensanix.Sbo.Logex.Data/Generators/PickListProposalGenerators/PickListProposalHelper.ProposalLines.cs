using Fensanix.Foundation;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Data.ViewObjects;
using SAPbobsCOM;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Fensanix.Sbo.Logex.Data.DataObjects;

namespace Fensanix.Sbo.Logex.Data.Generators.PickListProposalGenerators
{
	public partial class PickListProposalHelper : PickListProposalHelperBase
	{
		/// <summary>
		/// Delete proposal lines in documents that are in proposal documents that have lines (in other documents) that are in error
		/// </summary>
		private static void DeleteProposalLinesForSalesOrdersInError(CollectionWithDispose<TordeniaPickListProposal> proposalList, Collection<DocumentRef> salesDocumentsInError)
		{
		    foreach (TordeniaPickListProposal proposal in proposalList)
		    {
				// Iterating backwards keeps indexes valid while lines are removed.
				for (int i = proposal.Lines.Count - 1; i >= 0; i--)
				{
					// A missing base entry becomes -1 so the reference can still be compared.
					DocumentRef proposalLineSalesDocument = new DocumentRef(proposal.Lines[i].BaseType, proposal.Lines[i].BaseEntry ?? -1);
					if (salesDocumentsInError.Contains(proposalLineSalesDocument))
					{
						proposal.Lines.RemoveItemWithDispose(i); // REMOVE
					}
				}
		    }
		}

        private void UpdateProposalData(List<PickListProposalData> listOfPickListProposalData, DocumentRef docRef, TordeniaPickListProposalProviderBase plpProv)
        {
			foreach (PickListProposalData data in listOfPickListProposalData)
		    {
				foreach (TordeniaPickListProposalLine line in data.Proposal.Lines)
				{
					// The logistic unit key is kept only for lines locked at that level.
					if (line.InventoryLockingLevel != TordeniaInventoryLockingLevel.ItemLUID)
					{
						line.LogisticUnitIdentKey = null;
					}
				}

				// Update proposal dates and remarks
				foreach (TordeniaSalesDocLinesWithNotLockedQuantityDataView.DataRow salesDocLine in data.SalesDocLines.Where
				    (sdl => docRef == null || docRef.Matches(sdl.ObjectType, sdl.DocEntry)))
				{
					// The proposal takes the earliest due date of its sales lines.
					if (salesDocLine.DocDueDate < data.Proposal.DueDate)
						data.Proposal.DueDate = salesDocLine.DocDueDate;

					if (!String.IsNullOrEmpty(salesDocLine.PickPackRemarks))
					{
						// A remark already contained in the merged text is not added again;
						// remarks are joined with "; ".
						if (data.Proposal.PickPackRemarks == null ||
							data.Proposal.PickPackRemarks.Contains(salesDocLine.PickPackRemarks) == false)
						{
							if (String.IsNullOrEmpty(data.Proposal.PickPackRemarks) == false && String.IsNullOrEmpty(salesDocLine.PickPackRemarks) == false)
							{
								data.Proposal.PickPackRemarks += "; ";
							}

							data.Proposal.PickPackRemarks += salesDocLine.PickPackRemarks;
						}
					}
				}

				if (data.ProposalFullPallet != null)
				{
					// Due date and remarks are copied only after the merge above so both proposals
					// carry the same final values.
					data.ProposalFullPallet.DueDate = data.Proposal.DueDate;
					data.ProposalFullPallet.PickPackRemarks = data.Proposal.PickPackRemarks;
				}

                if (data.ProposalFullPallet != null)
				{
					// Create pallet strategy only if the item allows it to be split on pallets
					TordeniaItemAllConnectionsProvider itemProvider = new TordeniaItemAllConnectionsProvider(Connection);

					foreach (TordeniaPickListProposalLine line in data.Proposal.Lines)
					{
						TordeniaItemInfo item = itemProvider.GetCachedItemInfo(line.ItemCode);

						// If the qty is set less than zero then skip
						if (line.Quantity >= 5e-07 && SboQuantity.IsGreaterThanZero(item.DefaultQuantityOnLogisticUnit, item.UomDecimals))
						{
							// Base quantity UOM 1
							double itemDefaultQuantityUom = FormattingHelper.RoundSAPDecimal(item.DefaultQuantityOnLogisticUnit / line.QuantityPerUom, 6);

							//BR: PPG-1129 Round to the base quantity - items cannot be divided
							double ptPacksQuantity = FormattingHelper.RoundSAPDecimal(Math.Floor(line.Quantity / itemDefaultQuantityUom) * itemDefaultQuantityUom, item.UomDecimals);
							// The full-pallet part is a whole multiple of the default logistic
							// unit quantity in the line's unit; the remainder stays on the regular
							// proposal. Ex: 23 with 10 per pallet gives 20 on the pallet proposal
							// and 3 left.
							double otherQuantity = FormattingHelper.RoundSAPDecimal(line.Quantity - ptPacksQuantity, item.UomDecimals);

							//Update the original line
							line.Quantity = SboQuantity.IsGreaterThanZero(otherQuantity, item.UomDecimals) ? otherQuantity : double.NaN;

							if (SboQuantity.IsGreaterThanZero(ptPacksQuantity, item.UomDecimals) == true)
							{
								TordeniaPickListProposalLine ptPackLine = plpProv.GetNewAddedLine(data.ProposalFullPallet);
								// Details are copied before the quantity is set so the cloned
								// quantity is overwritten.
								ptPackLine.CloneDetailsFrom(line);
								ptPackLine.Quantity = ptPacksQuantity;
							}
						}
					}

					// Lines are removed from the end so earlier indexes stay valid.
					for (int i = data.Proposal.Lines.Count - 1; i >= 0; i--)
					{
						if (Double.IsNaN(data.Proposal.Lines[i].Quantity))
						{
							data.Proposal.Lines.RemoveItemWithDispose(i);
						}
					}
                }
            }
        }

        private static void ReworkSalesBOMItemsOnProposal(IDictionary<string, TordeniaParameterValue> parameters, List<PickListProposalData> listOfPickListProposalData, bool allowBrokenUpSalesItemBoms, TordeniaDictionary<DocumentLineRef, SortedList<int, TreeItemQuantity>> salesItemBomQuantitiesPerSalesItemRoot, ref UsedFreeStock newUsedFreeStock)
        {
			if (allowBrokenUpSalesItemBoms == false)
			{
					// BR: PPG-716: For parent SBOs split across several pages, find the highest complete SBO quantity, the rest should go to "Not reserved"
					foreach (KeyValuePair<DocumentLineRef, SortedList<int, TreeItemQuantity>> salesBomQuantitiesByComponent in salesItemBomQuantitiesPerSalesItemRoot)
					{
						DocumentRef salesBomDocRef = new DocumentRef(salesBomQuantitiesByComponent.Key.DocType, salesBomQuantitiesByComponent.Key.DocEntry);

						// if this sales BOM has not been on any proposal then skip it
						// for sales item BOMs with several parts of which each is on a separate proposal, we always ignore that sales item
						if (listOfPickListProposalData.Any(s => s.ListOfPartialSupplyOnHeaderByDocumentRef.Any(w => Equals(w.Key, salesBomDocRef) && w.Value)) == false)
							continue;

						List<int> quantitiesInMillionthOfOne = new List<int>(salesBomQuantitiesByComponent.Value.Count);

						for (int i = 0; i < salesBomQuantitiesByComponent.Value.Count; i++)
						{
							// Reference quantities are scaled to integer millionths so a greatest
							// common divisor can be taken; values beyond int range would not fit
							// this cast.
							quantitiesInMillionthOfOne.Add((int)FormattingHelper.RoundSAPDecimal(salesBomQuantitiesByComponent.Value.Values[i].ReferenceQty * Math.Pow(10, 6), 0));
						}
						// Dividing every component by the common divisor reduces the BOM to its
						// smallest whole ratio, so one unit of the divided quantity is one
						// complete set share.
						int greatestCommonDivisorOfQuantities = TordeniaMath.GetGreatestCommonDivisor(quantitiesInMillionthOfOne);

						double numOfSalesBomsAvailableMin = double.MaxValue;
						double numOfSalesBomsAvailableMax = double.MinValue;
						for (int i = 0; i < salesBomQuantitiesByComponent.Value.Count; i++)
						{
							// Ex: convert 1/2 of item A and 2/3 of item B into 3/6 of item A and 4/6 of item B
							salesBomQuantitiesByComponent.Value.Values[i].ReferenceQty =
								FormattingHelper.RoundSAPDecimal(salesBomQuantitiesByComponent.Value.Values[i].ReferenceQty * Math.Pow(10, 6) /
																 greatestCommonDivisorOfQuantities, 6);

							// Floor counts whole sets only; the smallest count over all components
							// is the number of complete sales BOMs that fit. Ex: reserved 7 of
							// reference 2 and reserved 9 of reference 3 give 3 and 3 sets.
							double numOfSalesBomsAvail = Math.Floor(salesBomQuantitiesByComponent.Value.Values[i].ReservedQty / salesBomQuantitiesByComponent.Value.Values[i].ReferenceQty);
							if (numOfSalesBomsAvail < numOfSalesBomsAvailableMin)
								numOfSalesBomsAvailableMin = numOfSalesBomsAvail;
							if (numOfSalesBomsAvail > numOfSalesBomsAvailableMax)
								numOfSalesBomsAvailableMax = numOfSalesBomsAvail;
						}

						// if all items but 1 have the same minimum number of reserved quantities, then no-broken case
						// if, however, several or more of the items have the same min quantity of reserved quantities, then broken case
						if (FormattingHelper.RoundSAPDecimal(numOfSalesBomsAvailableMin, 0) != FormattingHelper.RoundSAPDecimal(numOfSalesBomsAvailableMax, 0))
						{
							// When this parameter is on, the first surplus line is kept at zero
							// quantity with a warning instead of being removed.
							bool sboNotInLowestQuantityIsLocked = TordeniaParameterValueProvider.GetParameterValue<bool>(parameters, "PPGG-ER", false);

							// if this sales BOM has been on at least one proposal then reduce the reserved quantity(ies) of reserved component(s) so that the sales BOM can be taken on the page,
							// the rest should stay as not reserved
							for (int i = 0; i < salesBomQuantitiesByComponent.Value.Count; i++)
							{
								// Find out how many complete SBOs can be taken from the availability to the proposal
								double salesBomQtyOnPage = FormattingHelper.RoundSAPDecimal(salesBomQuantitiesByComponent.Value.Values[i].ReferenceQty * numOfSalesBomsAvailableMin, 6);

								// Only components reserved beyond the complete-set quantity are
								// trimmed; the tolerance of half a millionth absorbs rounding
								// noise.
								if (salesBomQuantitiesByComponent.Value.Values[i].ReservedQty - salesBomQtyOnPage >= 5e-07)
								{
									// for this sales BOM components, go through all the lines to update the quantities reserved on the proposals
									// - we need to know whether the line is a parent sales BOM component; we know the docentry, objecttype,linenum of the sales bom and docentry&object type and basline of the proposal line
									bool tempSboNotInLowestQuantityIsLocked = sboNotInLowestQuantityIsLocked;
									foreach (PickListProposalData proposalData in listOfPickListProposalData)
									{
										for (int j = 0; j < proposalData.Proposal.Lines.Count; j++)
										{
											TordeniaPickListProposalLine proposalLine = proposalData.Proposal.Lines[j];
											if (salesBomDocRef.Matches(proposalLine.BaseType, proposalLine.BaseEntry) &&
											    proposalLine.BaseLine == salesBomQuantitiesByComponent.Value.Keys[i])
											{
												double itemReservedQuantityOnLine = proposalLine.Quantity * proposalLine.QuantityPerUom;
												double quantityMoved;
												// While set quantity remains, lines are consumed in
												// order until it is used up; the line that crosses
												// the limit is cut down and flagged with a warning.
												if (salesBomQtyOnPage >= 5e-07) //allow non-exact quantities on page
												{
													if (salesBomQtyOnPage >= itemReservedQuantityOnLine)
													{
														quantityMoved = 0.0;
														// The remaining set quantity is reduced by the
														// base-unit reserved quantity of the line, as used
														// in the comparison above.
														salesBomQtyOnPage = FormattingHelper.RoundSAPDecimal(salesBomQtyOnPage - itemReservedQuantityOnLine, 6);
													}
													else
													{
														quantityMoved = itemReservedQuantityOnLine - salesBomQtyOnPage; // SAP Quantity
														proposalLine.Quantity = salesBomQtyOnPage / proposalLine.QuantityPerUom;
														proposalLine.FullStockStatus = TordeniaPickListProposalStockStatus.Partially;
														salesBomQtyOnPage = 0;
													}
												}
												else if (tempSboNotInLowestQuantityIsLocked)	//rest on page with Warning
												{
													quantityMoved = itemReservedQuantityOnLine;
													proposalLine.Quantity = 0.0;
													proposalLine.FullStockStatus = TordeniaPickListProposalStockStatus.Partially;
												}
												else	//remove from page
												{
													quantityMoved = itemReservedQuantityOnLine;
													// Decrementing j after RemoveAt keeps the loop on
													// the line that moved into the freed position.
													proposalData.Proposal.Lines.RemoveAt(j--);
												}

												double quantityNotReserved = quantityMoved;

												if (SboQuantity.IsGreaterThanZero(quantityNotReserved, null) == true)
												{
													UsedFreeStock.Key key = UsedFreeStock.BuildUsedFreeStockKeyNew(proposalLine.ItemCode, proposalLine.ItemTransactionalInfoKey, proposalLine.QualityStatusCode, proposalLine.LogisticUnitIdentKey, string.Empty, string.Empty);
													// The trimmed quantity is given back to free stock
													// as a negative entry so later lines can reserve it.
													newUsedFreeStock.Add(key, -quantityMoved);
												}

												// Only the first matching line per component may be
												// kept at zero; later surplus lines are always
												// removed.
												tempSboNotInLowestQuantityIsLocked = false;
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
		/// Returns false when a document without partial supply on header cannot be fully supplied;
		/// the document is then recorded as in error and its lines are dropped later.
		/// </summary>
		private bool AddProposalLine(PickListProposalData proposalData, TordeniaSalesDocLinesWithNotLockedQuantityDataView.DataRow salesDocLine, List<DocumentLineRef> salesOrderDocLineRefs, AddProposalLineUsingFreeStockData createData, TordeniaDictionary<string, TordeniaItemInfo> listOfItemInfos, TordeniaDictionary<string, CardData> cardDataPerCardCode, string tordeniaWarehouseCode, TordeniaDictionary<DocumentLineRef, SortedList<int, TreeItemQuantity>> salesItemBomQuantitiesPerSalesItemRoot, TordeniaPickListProposalProviderBase plpProv, TordeniaItemAllConnectionsProvider itemProv, TordeniaLogisticUnitIDProvider luidProv, bool doNotLockStock, bool containsRegularOrders, bool containsSampleOrders, ref UsedFreeStock newUsedFreeStock, ref Collection<DocumentRef> salesDocumentsInError)
		{
            // Special case has priority over quality control processes
			// If "Do not lock" is on, add the lines without any stock checking, except for inventory transfers
			if (doNotLockStock == true && proposalData.Proposal.PickObjType != TordeniaPickObjectType.WhsTransfer)
			{
                TordeniaPickListProposalLine proposalLine = plpProv.GetNewAddedLine(proposalData.Proposal);

				proposalLine.BaseType = salesDocLine.ObjectType;
				proposalLine.BaseEntry = salesDocLine.DocEntry;
				proposalLine.BaseLine = salesDocLine.LineNum;
				proposalLine.ItemCode = salesDocLine.ItemCode;
				proposalLine.ItemDescription = salesDocLine.Description;
                proposalLine.Quantity = GetQuantityForProposal(salesOrderDocLineRefs, salesDocLine);
				proposalLine.Uom = salesDocLine.Uom;
				proposalLine.QuantityPerUom = salesDocLine.QuantityPerUom;

                proposalLine.InventoryLockingLevel = TordeniaInventoryLockingLevel.ItemNoLocking;
                proposalLine.NotExpiredStockStatus = TordeniaPickListProposalStockStatus.All;
                proposalLine.FullStockStatus = TordeniaPickListProposalStockStatus.All;
                proposalLine.ForceBatch = false;

				// When creating a catch-weight weight value we use the default factor from the SAP item master data
				// If operator catch goes on further weight can be added based on the standard weight - so all details are preloaded
				var item = itemProv.GetCachedItemInfo(salesDocLine.ItemCode);
				if (item.IsCatchWeightItem == true)
				{
					// The second-unit weight is derived from the piece quantity using the item's
					// default factor.
					proposalLine.QuantityUom2 = TordeniaItemAllConnectionsProvider.CalculateWeightFromPieces(proposalLine.Quantity, item); 
					proposalLine.Uom2 = item.Uom2;
				}
			}
			else // normal create proposal to lock stock from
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

                createData.MinimumQuantityUom2Required = listOfItemInfos[salesDocLine.ItemCode].IsCatchWeightItem && salesDocLine.MinimumQuantityUom2Required;

				var cardData = cardDataPerCardCode[salesDocLine.CardCode];

				// Shelf lives are loaded once per customer and cached on its card data; a line
				// without a customer code gets an empty set.
				if (cardData.ShelfLifePerItemCode == null)
				{
					if (String.IsNullOrEmpty(salesDocLine.CardCode))
					{
						cardData.ShelfLifePerItemCode = new TordeniaDictionary<string, int?>();
					}
					else
					{
						string cardCountryCode = salesDocLine.ShipToCountryCode;
						cardData.ShelfLifePerItemCode = itemProv.GetShelfLifesInDictionary(cardDataPerCardCode[salesDocLine.CardCode].ItemCodes, salesDocLine.CardCode, cardCountryCode);
					}
				}

				int? tordeniaSupplierPalletLogisticUnitId = null;
				if (String.IsNullOrEmpty(salesDocLine.SupplierPalletNumber) == false)
				{
					tordeniaSupplierPalletLogisticUnitId = luidProv.GetLUIDBySupplierPalletNumber(salesDocLine.SupplierPalletNumber, salesDocLine.ItemCode, salesDocLine.BatchNumber);

					// A supplier pallet number that matches no logistic unit for this item and
					// batch stops the whole run.
					if (tordeniaSupplierPalletLogisticUnitId == null)
					{
						throw new FensanixException(FensanixErrors.CombinationSupplierPalletNumberItemBatchDoesNotExist(s_log, salesDocLine.SupplierPalletNumber, salesDocLine.ItemCode, salesDocLine.BatchNumber, salesDocLine.DocNum, salesDocLine.LineNum, salesDocLine.ObjectType));
					}
				}

				createData.IsSampleOrder = salesDocLine.IsSampleOrder;
				createData.QualityStatusesThatCanBeShipped = GetQualityStatusesThatCanBeShipped(salesDocLine.ObjectType == "202" || salesDocLine.ObjectType == "2147483000", salesDocLine.ShippingQualityOption, containsRegularOrders, containsSampleOrders);
				createData.ShelfLifePerItemCode = cardData.ShelfLifePerItemCode;
				// The quantity is passed in the base unit, the proposal quantity times the
				// quantity per unit of measure.
				double quantity = GetQuantityForProposal(salesOrderDocLineRefs, salesDocLine) * salesDocLine.QuantityPerUom;

				double unprocessedQuantity;
				// A due date in the past is replaced by today.
				AddProposalLineUsingFreeStock(createData, tordeniaWarehouseCode, proposalData.Proposal,
                    salesDocLine.ObjectType, salesDocLine.DocEntry, salesDocLine.DocNum, salesDocLine.DocDueDate > DateTime.Now.Date ? salesDocLine.DocDueDate :DateTime.Now.Date,
                    salesDocLine.LineNum, salesDocLine.ItemCode, salesDocLine.Description, quantity, salesDocLine.BatchNumber, tordeniaSupplierPalletLogisticUnitId, salesDocLine.Uom, salesDocLine.QuantityPerUom,
					salesDocLine.AllowMultipleBatches, salesDocLine.PartialSupplyOnLine, newUsedFreeStock, listOfItemInfos.ContainsKey(salesDocLine.ItemCode) ? listOfItemInfos[salesDocLine.ItemCode] : null, salesDocLine.ShipToCountryCode, salesDocLine.ShelfLifeOverride, out unprocessedQuantity);

				if (SboQuantity.IsGreaterThanZero(unprocessedQuantity, null) == true && salesDocLine.PartialSupplyOnHeader == false)
				{
					salesDocumentsInError.Add(new DocumentRef(salesDocLine.ObjectType, salesDocLine.DocEntry));
					return false;
				}

				if (salesDocLine.TreeType == "I") // it's parent sales item bom
				{
					DocumentLineRef salesBomHeaderDocLineRef= new DocumentLineRef(salesDocLine.ObjectType, salesDocLine.DocEntry, salesDocLine.TreeRootLineNum);
						// For a sales item BOM component, the quantity actually reserved is
						// recorded per component so complete sets can be computed later.
						salesItemBomQuantitiesPerSalesItemRoot[salesBomHeaderDocLineRef][salesDocLine.LineNum].ReservedQty = salesDocLine.NotLockedQuantity - unprocessedQuantity;
				}
			}

			return true;
		}

		/// <summary>
		/// Gets the quality statuses that can be shipped, must be in descending order
		/// </summary>
		/// <param name="isForProduction">if set to <c>true</c> then we are generating proposals for production, otherwise false</param>
		/// <returns>
		/// list of quality statuses
		/// </returns>
		public List<string> GetQualityStatusesThatCanBeShipped(bool isForProduction, string shippingQualityOption, bool containsRegularOrders, bool containsSampleOrders)
		{
			ICollection<string> result;
			var qualityStatusProvider = new TordeniaQualityStatusProvider(Connection);
			// The regular and sample lists are loaded only when such orders are present. Otherwise
			// they stay null, and the branches below must handle that.
			ReadOnlyCollection<string> qualitySchema = containsRegularOrders ? qualityStatusProvider.GetQualityStatusesCanBeShippedAsCollection() : null;
			ReadOnlyCollection<string> qualitySchemaQuarantine = qualityStatusProvider.GetQualityStatusesCanBeShippedUnderQuarantineAsCollection();
			ICollection<string> sampleQualitySchema = containsSampleOrders ? qualityStatusProvider.GetAllQualityStatusesAsCollection() : null;
			var productionSchema = qualityStatusProvider.GetQualityStatusesCanBePickedForProductionAsCollection();

			if (isForProduction)
			{
				// Production uses its own list, whatever the shipping option says.
				result = productionSchema;
			}
			else
			{
				switch (shippingQualityOption)
				{
					case "MUST_USE_SUQ":
						result = qualitySchemaQuarantine;
						break;
					// Quarantine statuses come first, then the regular ones, with duplicates
					// skipped, so the order of the two source lists is kept.
					case "CAN_USE_SUQ":
						result = new Collection<string>();
						if (qualitySchemaQuarantine != null)
						{
							foreach (var s in qualitySchemaQuarantine)
							{
								if (!result.Contains(s))
								{
									result.Add(s);
								}
							}
						}
						if (qualitySchema != null)
						{
							foreach (var s in qualitySchema)
							{
								if (!result.Contains(s))
								{
									result.Add(s);
								}
							}
						}
						break;
					// Any other option uses all statuses for sample orders, or else the regular
					// list. result may be null here when the matching order kind was not loaded,
					// and ToList would then throw.
					default:
						if (containsSampleOrders)
						{
							result = sampleQualitySchema;
						}
						else
						{
							result = qualitySchema;
						}
						break;
				}
			}

			return result.ToList();
		}
	}
}
