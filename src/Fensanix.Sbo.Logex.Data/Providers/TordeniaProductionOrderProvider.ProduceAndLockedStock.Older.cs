/*
 * Books a production order's output and, on the way, locks the ingredient stock the run will
 * consume, all inside one transaction scope. For a normal order it reads the ingredient rows and
 * works out each ingredient's planned quantity. It locks matching stock through inventory locking
 * detail records, or recurses into ProduceAndLock when an ingredient must first be produced
 * itself, and then calls ProduceExtended to book the receipts. It returns one InventoryItemInfo
 * per produced logistic unit, carrying batch data. For a disassembly order it locks consumed stock
 * against base line -1 and produces a single logistic unit. SumOfLockedStockForOrder supplies the
 * amount already locked for an order line, so a repeated run only locks what is still missing.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.SqlClient;
using System.Linq;
using System.Linq.Expressions;
using System.Transactions;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Sbo.Logex.Data.Algorithms.ConsummationAlgorithms;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Licensing;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.Data.Utilities;

namespace Fensanix.Sbo.Logex.Data.Providers
{
	public partial class TordeniaProductionOrderProvider {


		#region TordeniaProductionOrderProvider ProduceAndLock methods


		/// <summary>
		/// Creates a production in the input system corresponding to the input production order and locks inventory for
		/// it if inventory locking is active. Throws exception on error.
		/// </summary>
		/// <param name="productionOrderDocEntry">
		/// Document entry of the production order to be produced and locked.
		/// </param>
		/// <param name="quantityToProduce">
		/// Quantity to produce.
		/// </param>
		/// <returns>
		/// Returns the inventory produced.
		/// </returns>
		public List<InventoryItemInfo> ProduceAndLock(
			int productionOrderDocEntry, double quantityToProduce, int depth,
			string storageLocationLogisticCarriers, string logisticCarrierCode, int? luid, bool setLUID, 
			string itemCodeToProduce, string outputLocationCode,
			Collection<ItemTransactionalPackagingTypeInfo> listOfPackagingTypes, 
			TordeniaDictionary<string, GeneratedBatchAndBestBeforeDateInfo> batchInfo,
			Collection<string> listOfSerialNumbers, Collection<ItemTransactionalBatchAttributeInfo> listOfTransactionalBatchAttributeInfos, 
			double? quantityUom2ToProduce, int? lineNumByProduct, int splitInNrOfLogUnits, 
			ref List<InventoryItemInfo> alreadyConsumedWithinTransaction, 
			ref List<InventoryItemInfo> alreadyProducedWithinTransaction, 
			out List<int> createdReceipts) {
			// Collects one entry per logistic unit key returned by ProduceExtended; in the normal
			// path it stays empty when no receipts come back.
			var result = new List<InventoryItemInfo>();
			// The production order object type as a string; it is stored as BaseType on every
			// locking detail and used as a filter in the locking queries.
			string productionOrderObjType = ((int)SAPbobsCOM.BoObjectTypes.oProductionOrders).ToString();

			// Bounds the recursion through ingredients that must be produced: each nested call
			// receives the already incremented depth, so a chain deeper than about a hundred
			// levels throws instead of recursing further.
			if (depth > 100) {
				throw new FensanixException(FensanixErrors.EndlessLoopDetected(s_log, depth, "TordeniaProductionOrderProvider.ProduceAndLock()"));
			}
			depth++;

			// The locking and production writes below are done while this scope is open and are
			// completed only at ts.Complete at the end; any exception thrown before that leaves
			// the scope uncompleted.
			using(var ts = TordeniaDbConnection.GetNewTransactionScope()) {
				var tordeniaQualityStatusProvider = new TordeniaQualityStatusProvider(this.Connection);
				var tordeniaInventoryLockingDetailProvider = new TordeniaInventoryLockingDetailProvider(this.Connection);
				var tordeniaProductionOrderAllConnectionsProvider = new TordeniaProductionOrderAllConnectionsProvider(this.Connection);
				var tordeniaItemAllConnectionsProvider = new TordeniaItemAllConnectionsProvider(this.Connection);
				var itsProvider = new TordeniaItemTransactionalInfoProviderBase(this.Connection);
				var osloProvider = new TordeniaOseStorageLocationProvider(this.Connection); 
				var tordeniaItemTransactionalPackagingTypeProvider = new TordeniaItemTransactionalPackagingTypeProvider(this.Connection);
				var plProvider = new TordeniaOseProductionLineProvider(this.Connection);

				// Only stock in these quality statuses is offered by the stock searches below.
				var allowedStatuses = tordeniaQualityStatusProvider.GetQualityStatusesCanBeUsedForProductionAsCollection();
				var warehouses = new TordeniaOseWarehouseProvider(this.Connection);

				// Resolved lazily from the production location of the first ingredient row, then
				// reused as the warehouse of every new locking detail.
				string warehouse = null;
				bool isDisassembly = tordeniaProductionOrderAllConnectionsProvider.IsProductionOrderDisassembly(productionOrderDocEntry);

				String strQuery;
				// Passed by reference into every stock search; in the normal path its value after
				// a search is also stored in the cache next to that search's results.
				bool messageShown = false;
				// Decides below whether an existing lock is changed by loading and updating its
				// BO, or by a direct quantity update via its internal key.
				bool isAuditTrailExists = tordeniaInventoryLockingDetailProvider.AuditTrailExistsOnLockingTable();
				// Shared by all stock searches of this call.
				var algorithms = new TordeniaDictionary<string, IConsumptionAlgorithm>();
				if(!isDisassembly) {
					// Ingredient locking runs only when no by-product line is given; for a
					// by-product the method goes straight to producing.
					if (lineNumByProduct == null) { 
						// The quantity already produced in the current run is added so the planned
						// quantity covers the whole run; locks already held for the line are
						// subtracted further down.
						double quantityProduced = GetQuantityProducedForCurrentRun(productionOrderDocEntry, false);

						double itemQtyFactor;
						strQuery = SboCommands.GetQueryGetProductionIngredients(productionOrderDocEntry, this.Connection.DbTool);

						#region Cache for GetItemsToConsume queries
						// Stock search results keyed by location, item and batch priority list, so
						// ingredient rows that share the same source query stock only once; each
						// entry also keeps the messageShown value from its search.
						var cachedItemsToConsume = new TordeniaDictionary<string, KeyValuePair<Collection<InventoryItemInfo>, bool>>();
						#endregion

						using (var recordSet = SboRecordsetHelper.RunQuery(s_log, strQuery, this.Connection)) {
							var prevLocationCode = "";
							while (!recordSet.EoF) {
								// The warehouse comes from the first row's production location and
								// is kept for all later rows.
								if (String.IsNullOrEmpty(warehouse)) {
									warehouse = warehouses.GetWarehouseOfElement(recordSet.GetTypedValue<string>("U_TORDENIA_PLCD"));
								}

								// Rows flagged U_TORDENIA_OPTI = "Y" and non-inventory items are
								// skipped, but the recordset still advances at the bottom of the
								// loop.
								if (recordSet.GetTypedValue<string>("U_TORDENIA_OPTI") != "Y" && recordSet.GetTypedValue<string>("InvntItem") == "Y") {
									// Ingredient quantity per unit of product. Example: 50 planned
									// for the line against 100 planned for the order gives 0.5;
									// producing 20 with 10 already produced gives a plannedQty of
									// (20 + 10) * 0.5 = 15.
									itemQtyFactor = recordSet.GetTypedValue<double>("WOR1_PlannedQty") / recordSet.GetTypedValue<double>("PlannedQty");
									double plannedQty = (quantityToProduce + quantityProduced) * itemQtyFactor;
									// Tolerance percentage: with 10 % of 15, a shortfall of up to
									// 1.5 may remain unlocked without an error.
									double bufferPercentage = recordSet.GetTypedValue<double>("U_TORDENIA_QTYTOLPCT");
									double bufferQty = plannedQty * bufferPercentage / 100;
									string batchesByPriority = recordSet.GetTypedValue<string>("U_TORDENIA_BTPK");
									string itemCode = recordSet.GetTypedValue<string>("ItemCode");
									int lineID = recordSet.GetTypedValue<int>("LineNum");
									int uom2DecimalPlaces = recordSet.GetTypedValue<int>("U_TORDENIA_UOMD");
									TordeniaItemInfo itemInfo = tordeniaItemAllConnectionsProvider.GetCachedItemInfo(itemCode);
									
									string linedUpLocationCode = recordSet.GetTypedValue<string>("LinedUpLocationCode");
									string plLevel = recordSet.GetTypedValue<string>("ProductionManagerType");
									string plInputLocationCode = recordSet.GetTypedValue<string>("InputLocationCode");
									prevLocationCode = recordSet.GetTypedValue<string>("U_TORDENIA_PLCD");

									// Location precedence: the lined-up location if set; otherwise
									// the production line's input location when the manager type
									// is MPL_CONS_INPUT; otherwise the row's own production
									// location.
									string locationCode;
									if (!String.IsNullOrEmpty(linedUpLocationCode)) {
										locationCode = linedUpLocationCode;
									} else {
										if (plLevel == "MPL_CONS_INPUT") {
											locationCode = plInputLocationCode;
										} else {
											locationCode = prevLocationCode;
										}
									}

									// A pipe-separated list such as "A|B" becomes ["A", "B"]; it
									// stays null when empty, so no batch preference is passed to
									// the search.
									Collection<string> strBatchesByPriority = null;
									if (!string.IsNullOrEmpty(batchesByPriority)) {
										strBatchesByPriority = new Collection<string>();
										foreach (var batchByPriority in batchesByPriority.Split(new char[] { '|' })) {
											strBatchesByPriority.Add(batchByPriority);
										}
									} 


									// Three cases follow: an ingredient that must be produced
									// recurses; a row with direct consumption on the production
									// manager locks nothing here; any other row locks from stock.
									if (recordSet.GetTypedValue<string>("IngredientMustBeProduced") != "Y") {
										if (recordSet.GetTypedValue<string>("DirectConsumptionOnProductionManager") != "Y") {

											#region Consume from default TordeniaStorageLocations
											Collection<InventoryItemInfo> possibleItemsToConsume;
											var key = locationCode + "#" + itemCode + "#" + batchesByPriority;
											KeyValuePair<Collection<InventoryItemInfo>, bool> possibleItemsToConsumeKvp;
											if (!cachedItemsToConsume.TryGetValue(key, out possibleItemsToConsumeKvp)) {
												// Asks for all available stock (double.MaxValue)
												// rather than the planned amount, so one cache entry
												// can serve rows with any quantity.
												possibleItemsToConsume = osloProvider.GetItemsToConsumeExtended(locationCode, null, itemCode, strBatchesByPriority, null,
													null, allowedStatuses, null, double.MaxValue, false,
													ref messageShown, algorithms);
												possibleItemsToConsumeKvp = new KeyValuePair<Collection<InventoryItemInfo>, bool>(possibleItemsToConsume, messageShown);
												cachedItemsToConsume.Add(key, possibleItemsToConsumeKvp);
											}
											possibleItemsToConsume = possibleItemsToConsumeKvp.Key;
											// Subtracts what is already locked for this order
											// line. Example: 15 planned with 6 already locked
											// leaves 9 to lock in this run.
											plannedQty = (plannedQty - SumOfLockedStockForOrder(itemCode, productionOrderObjType, productionOrderDocEntry, lineID)).RoundSAPDecimal(uom2DecimalPlaces);

											foreach (var possibleItemToConsume in possibleItemsToConsume)
											{
												// Stops as soon as the remainder is covered; the
												// remaining candidates are left untouched.
												if (plannedQty <= 0)
													break;

												TordeniaInventoryLockingDetail lockingDetailBO = null;

												try
												{
													double qtyAvailableInStockToConsume = possibleItemToConsume.Quantity;

													// Stock locked by other documents is not available;
													// after subtraction the candidate may drop to zero
													// or below and then be skipped.
													double alreadyLockedQuantityBysOtherDocuments = tordeniaInventoryLockingDetailProvider.GetQuantityLockedByOtherDocuments(itemCode,
														possibleItemToConsume.ItemTransactionalInfoKey, possibleItemToConsume.LogisticUnitIdentKey,
														possibleItemToConsume.QualityStatusCode, possibleItemToConsume.LocationCode,
														TordeniaInventoryLockingLevel.InventoryDocumentBaseRow, productionOrderObjType, productionOrderDocEntry, lineID, null, false);

													qtyAvailableInStockToConsume -= alreadyLockedQuantityBysOtherDocuments;

													if (qtyAvailableInStockToConsume > 0 && plannedQty > 0)
													{
														// Locks the smaller of what the candidate still has
														// and what is still needed, rounded to
														// uom2DecimalPlaces digits.
														double quantityToConsumedInCurrentRun = (Math.Min(qtyAvailableInStockToConsume, plannedQty)).RoundSAPDecimal(uom2DecimalPlaces);

														// When rounding yields zero, for example a remainder
														// of 0.004 with two decimals, the amount is taken
														// with CeilingForDecimals at the item's UoM decimals
														// instead, so a positive quantity is still locked.
														if(quantityToConsumedInCurrentRun == 0)
															quantityToConsumedInCurrentRun = (Math.Min(qtyAvailableInStockToConsume, plannedQty)).CeilingForDecimals(itemInfo.UomDecimals);

														// Looks up an existing lock for this order line on
														// exactly this stock unit; a key of zero or more
														// means one was found, and its value holds the
														// locked quantity and second-UoM quantity.
														var searchedInventoryDetailProductKey = tordeniaInventoryLockingDetailProvider.GetTopInventoryLockingDetailInternalKeyAndQuantityByProductAndBase(itemCode, possibleItemToConsume.ItemTransactionalInfoKey, possibleItemToConsume.LogisticUnitIdentKey, possibleItemToConsume.QualityStatusCode, possibleItemToConsume.LocationCode, TordeniaInventoryLockingLevel.InventoryDocumentBaseRow, productionOrderObjType, productionOrderDocEntry, lineID, null, true);

														if (searchedInventoryDetailProductKey.Key >= 0)
														{
															var oldLockedQuantity = searchedInventoryDetailProductKey.Value.Key;
															var oldLockedQuantityUom2 = searchedInventoryDetailProductKey.Value.Value;
															// An existing lock is only raised when the stock
															// exceeds what it already holds; otherwise this
															// candidate adds nothing and plannedQty stays
															// unchanged.
															if (qtyAvailableInStockToConsume > oldLockedQuantity) {
																// Limits the increase to the headroom. Example:
																// stock 10, already locked 4, wanted 8 gives min(6,
																// 8) = 6, so the lock becomes 10.
																quantityToConsumedInCurrentRun = (Math.Min(qtyAvailableInStockToConsume - oldLockedQuantity, quantityToConsumedInCurrentRun)).RoundSAPDecimal(uom2DecimalPlaces);
																// The second-UoM value is recomputed from the new
																// total, not added incrementally.
																double? newLockedQuantityUom2 = TordeniaItemAllConnectionsProvider.CalculateWeightFromPieces(oldLockedQuantity + quantityToConsumedInCurrentRun, itemInfo);
																// With an audit trail the lock is changed through a
																// BO update; without one it is changed in place by
																// its internal key, together with the current SBO
																// user key.
																if (isAuditTrailExists)
																{
																	var bo = tordeniaInventoryLockingDetailProvider.GetInventoryLockingDetailsByProductAndBase(itemCode, possibleItemToConsume.ItemTransactionalInfoKey, possibleItemToConsume.LogisticUnitIdentKey, possibleItemToConsume.QualityStatusCode, possibleItemToConsume.LocationCode, TordeniaInventoryLockingLevel.InventoryDocumentBaseRow, productionOrderObjType, productionOrderDocEntry, lineID, null, true);
																	if (bo.Count > 0)
																	{
																		lockingDetailBO = bo[0];
																		lockingDetailBO.Quantity = oldLockedQuantity + quantityToConsumedInCurrentRun;
																		lockingDetailBO.QuantityUom2 = newLockedQuantityUom2;

																		tordeniaInventoryLockingDetailProvider.UpdateBO(lockingDetailBO, false, false);
																	}
																	else
																	{
																		// A lock found by key but not as a BO aborts the
																		// whole call.
																		throw new Exception("No inventory locking detail BO found for update.");
																	}
																}
																else
																{
																	tordeniaInventoryLockingDetailProvider.UpdateLockingQuantities(searchedInventoryDetailProductKey.Key, oldLockedQuantity + quantityToConsumedInCurrentRun, newLockedQuantityUom2, this.Connection.InternalKeySboUser);
																}

																plannedQty = (plannedQty - quantityToConsumedInCurrentRun).RoundSAPDecimal(uom2DecimalPlaces);
															} 
														} else {
															// No lock exists yet for this order line and stock
															// unit, so a new detail is filled from the
															// candidate.
															try {
																lockingDetailBO = tordeniaInventoryLockingDetailProvider.GetNewBO();

																lockingDetailBO.BaseEntry = productionOrderDocEntry;
																lockingDetailBO.BaseLine = lineID;
																lockingDetailBO.BaseType = productionOrderObjType;
																lockingDetailBO.InventoryLockingLevel = TordeniaInventoryLockingLevel.InventoryDocumentBaseRow;
																lockingDetailBO.ItemCode = itemCode;
																lockingDetailBO.ItemTransactionalInfoKey = possibleItemToConsume.ItemTransactionalInfoKey;
																lockingDetailBO.LogisticUnitIdentKey = possibleItemToConsume.LogisticUnitIdentKey;
																lockingDetailBO.QualityStatusCode = possibleItemToConsume.QualityStatusCode;
																lockingDetailBO.StorageLocationCode = possibleItemToConsume.LocationCode;
																lockingDetailBO.Quantity = quantityToConsumedInCurrentRun;
																lockingDetailBO.QuantityUom2 = TordeniaItemAllConnectionsProvider.CalculateWeightFromPieces(lockingDetailBO.Quantity, itemInfo);
																lockingDetailBO.TordeniaWhsCode = warehouse;

																// Zero-quantity details are not written, but
																// plannedQty is still reduced below.
																if (lockingDetailBO.Quantity.RoundSAPDecimal(uom2DecimalPlaces) > 0.0000001)
																{
																	tordeniaInventoryLockingDetailProvider.AddBO(lockingDetailBO);
																}

																plannedQty = (plannedQty - quantityToConsumedInCurrentRun).RoundSAPDecimal(uom2DecimalPlaces);
															} finally {
																lockingDetailBO?.Dispose();
															}
														}


													}
												}
												finally {
													lockingDetailBO?.Dispose();
												}
											}

											// Throws only when the remaining shortfall exceeds the
											// buffer. Example: 2 still missing with a buffer of
											// 1.5 leaves 0.5 and throws; 1 still missing passes.
											if ((plannedQty.RoundSAPDecimal(uom2DecimalPlaces) - bufferQty) > 0.0000001) {
												throw new FensanixException(FensanixErrors.NotEnoughStockForConsumption(s_log, locationCode, itemCode, productionOrderDocEntry, (plannedQty.RoundSAPDecimal(uom2DecimalPlaces) - bufferQty), bufferQty));
											}
											#endregion

										}
									} else {
										// Here the requirement is quantityToProduce times BaseQty,
										// not the factor-based quantity above; neither the already
										// produced quantity nor existing locks are taken into
										// account.
										plannedQty = quantityToProduce*recordSet.GetTypedValue<double>("BaseQty");

										// Looks for a production order that produces this
										// ingredient into the lined-up location; if none is found
										// an exception is thrown further down.
										var possibleProducibleIngredientsProdOrdDocentry = tordeniaProductionOrderAllConnectionsProvider.GetProductionOrderForLinedUpLocationToBeProduced(itemCode, linedUpLocationCode);
										if (possibleProducibleIngredientsProdOrdDocentry != null)
										{
											// Produces the ingredient through an overload of
											// ProduceAndLock into the lined-up location, with
											// setLUID true and the second-UoM weight computed from
											// the pieces; it shares
											// alreadyProducedWithinTransaction and returns the
											// produced item, or null.
											var tordeniaInventoryItemInfo = ProduceAndLock(possibleProducibleIngredientsProdOrdDocentry.Value, plannedQty, depth, storageLocationLogisticCarriers, null, null, true, itemCode, linedUpLocationCode, null, null, null, null, TordeniaItemAllConnectionsProvider.CalculateWeightFromPieces(plannedQty, itemInfo), ref alreadyProducedWithinTransaction);
											if (tordeniaInventoryItemInfo != null)
											{
												// With direct consumption on the production manager,
												// the freshly produced ingredient is not locked for
												// this order.
												if (recordSet.GetTypedValue<string>("DirectConsumptionOnProductionManager") != "Y") {
													TordeniaInventoryLockingDetail lockingDetailBO = null;
													try {
														bool isNewDetail = false;
														// Reuses the first existing lock for this order line
														// on the produced unit and adds to it; otherwise a
														// new lock is created.
														var searchedInventoryDetailProductKey = tordeniaInventoryLockingDetailProvider.GetInventoryLockingDetailsByProductAndBase(
															itemCode, tordeniaInventoryItemInfo.ItemTransactionalInfoKey, tordeniaInventoryItemInfo.LogisticUnitIdentKey, 
															tordeniaInventoryItemInfo.QualityStatusCode, tordeniaInventoryItemInfo.LocationCode, 
															TordeniaInventoryLockingLevel.InventoryDocumentBaseRow, productionOrderObjType, productionOrderDocEntry, 
															lineID, null, true);

														if (searchedInventoryDetailProductKey.Count > 0){
															lockingDetailBO = searchedInventoryDetailProductKey[0];
														} 

														if (lockingDetailBO == null) {
															lockingDetailBO = tordeniaInventoryLockingDetailProvider.GetNewBO();
															isNewDetail = true;
														}

														if (isNewDetail) {
															lockingDetailBO.BaseEntry = productionOrderDocEntry;
															lockingDetailBO.BaseLine = lineID;
															lockingDetailBO.BaseType = productionOrderObjType;
															lockingDetailBO.InventoryLockingLevel = TordeniaInventoryLockingLevel.InventoryDocumentBaseRow;
															lockingDetailBO.ItemCode = itemCode;
															lockingDetailBO.ItemTransactionalInfoKey = tordeniaInventoryItemInfo.ItemTransactionalInfoKey;
															lockingDetailBO.LogisticUnitIdentKey = tordeniaInventoryItemInfo.LogisticUnitIdentKey;
															lockingDetailBO.QualityStatusCode = tordeniaInventoryItemInfo.QualityStatusCode;
															lockingDetailBO.StorageLocationCode = tordeniaInventoryItemInfo.LocationCode;
															lockingDetailBO.Quantity = (tordeniaInventoryItemInfo.Quantity).RoundSAPDecimal(uom2DecimalPlaces);
															lockingDetailBO.QuantityUom2 = TordeniaItemAllConnectionsProvider.CalculateWeightFromPieces(lockingDetailBO.Quantity, itemInfo);
															lockingDetailBO.TordeniaWhsCode = warehouse;

															tordeniaInventoryLockingDetailProvider.AddBO(lockingDetailBO);
														} else {
															// Adds the produced quantity to the existing lock
															// without rounding and recomputes the second-UoM
															// value from the total.
															lockingDetailBO.Quantity = (lockingDetailBO.Quantity + tordeniaInventoryItemInfo.Quantity);
															lockingDetailBO.QuantityUom2 = TordeniaItemAllConnectionsProvider.CalculateWeightFromPieces(lockingDetailBO.Quantity, itemInfo);
															tordeniaInventoryLockingDetailProvider.UpdateBO(lockingDetailBO, false, false);
														}
													} finally {
														lockingDetailBO?.Dispose();
													}
												}
											} else {
												throw new FensanixException(FensanixErrors.CannotFindProductionOrderForIngredientThatNeedsToBeProduced(s_log, productionOrderDocEntry, itemCode));
											}
										} else {
											throw new FensanixException(FensanixErrors.CannotFindProductionOrderForIngredientThatNeedsToBeProduced(s_log, productionOrderDocEntry, itemCode));
										}
									}
								}

								recordSet.MoveNext();
							}
						}
					}

					// When the caller gives no batch info, batch and best-before date for the item
					// being produced are generated from the production order, and caller-supplied
					// batch attributes are discarded.
					if (batchInfo == null) {
						batchInfo = new TordeniaDictionary<string, GeneratedBatchAndBestBeforeDateInfo>();
						batchInfo.Add(itemCodeToProduce, GetBatchAndBestBeforeDate(productionOrderDocEntry));
						listOfTransactionalBatchAttributeInfos = null;
					}

					#region Receipt to production (if prod line TordeniaInventoryLockingActive and ProductionOrderType == MPS_Normal) or deliver finished goods / produce
					TordeniaItemInfo itemInfoForArticleToProduce = tordeniaItemAllConnectionsProvider.GetCachedItemInfo(itemCodeToProduce);

					// Splits the quantity to produce into splitInNrOfLogUnits logistic units; the
					// serial numbers go into the split as well.
					var logicalUnitIdentQtyPairs = GetSplittedLogisticUnitsQuantities(quantityToProduce, quantityUom2ToProduce, splitInNrOfLogUnits, itemInfoForArticleToProduce, listOfSerialNumbers);

					// Returns the keys of the produced logistic units; the receipts created are
					// handed back through createdReceipts.
					var receipts = ProduceExtended(productionOrderDocEntry, logicalUnitIdentQtyPairs, outputLocationCode,
						null, logisticCarrierCode, luid, setLUID, null, 
						null, null, batchInfo, listOfTransactionalBatchAttributeInfos, lineNumByProduct, 
						ref alreadyConsumedWithinTransaction, ref alreadyProducedWithinTransaction, out createdReceipts);

					if (receipts != null && receipts.Count > 0) {
						var unitIndex = 0;
						foreach (var logicalUnitIdentKey in receipts) {
							// Per-unit quantities are used only when the split count matches the
							// returned keys. Example: 30 split into 3 with 3 keys gives 10 each;
							// on a count mismatch every entry reports the full quantityToProduce.
							var splitUnit = logicalUnitIdentQtyPairs != null && logicalUnitIdentQtyPairs.Count == receipts.Count ? logicalUnitIdentQtyPairs[unitIndex] : null;
							unitIndex++;
							var inventoryItemInfo = new InventoryItemInfo() {
								ItemCode = itemCodeToProduce,
								LocationCode = outputLocationCode,
								LogisticUnitIdentKey = logicalUnitIdentKey,
								QualityStatusCode = tordeniaItemAllConnectionsProvider.GetQualityStatusCodeProduction(itemCodeToProduce, ref itemInfoForArticleToProduce),
								Quantity = splitUnit?.Quantity ?? quantityToProduce,
								QuantityUom2 = splitUnit != null ? splitUnit.QuantityUom2 : quantityUom2ToProduce
							};

							// For items with batch or best-before data, the transactional info key
							// for the generated batch is looked up and created if it does not
							// exist yet.
							if (itemInfoForArticleToProduce.HasBatchnumber || itemInfoForArticleToProduce.HasBestBeforeDate || itemInfoForArticleToProduce.HasSecondBatchNumber) {
								inventoryItemInfo.SecondBatchNumber = batchInfo[itemCodeToProduce].BatchNumber2;
								inventoryItemInfo.BatchNumber = batchInfo[itemCodeToProduce].BatchNumber;
								inventoryItemInfo.BestBeforeDate = batchInfo[itemCodeToProduce].BestBeforeDate;
							
								int? ititKey = itsProvider.GetItemTransactionalInfoKey(itemCodeToProduce, batchInfo[itemCodeToProduce].BatchNumber, batchInfo[itemCodeToProduce].BatchNumber2, batchInfo[itemCodeToProduce].BestBeforeDate);
								if (ititKey == null) {
									ititKey = itsProvider.GetCreateItemTransactionalInfoKey(itemCodeToProduce, batchInfo[itemCodeToProduce].BatchNumber, batchInfo[itemCodeToProduce].BatchNumber2, batchInfo[itemCodeToProduce].BestBeforeDate, null);
									// Packaging types are attached only to a newly created
									// transactional info key; an existing key keeps the ones it
									// has.
									if (ititKey != null && listOfPackagingTypes != null) {
										foreach (var pt in listOfPackagingTypes)
										{
											using (TordeniaItemTransactionalPackagingType itPt = tordeniaItemTransactionalPackagingTypeProvider.GetNewBO())
											{
												itPt.ItemTransactionalInfoKey = (int)ititKey;
												itPt.PackagingTypeCode = pt.PackagingTypeCode;
												itPt.Quantity = pt.Quantity;

												tordeniaItemTransactionalPackagingTypeProvider.AddBO(itPt);
											}
										}
									}
								}
								inventoryItemInfo.ItemTransactionalInfoKey = ititKey;
							}

							result.Add(inventoryItemInfo);
						}
					}
					#endregion

				} else { // Is disassembly
					// Disassembly: the produced quantity is queried with the disassembly flag set.
					double quantityProduced = GetQuantityProducedForCurrentRun(productionOrderDocEntry, true);
					strQuery = SboCommands.GetQueryGetProductionIngredientsForDisassembly(productionOrderDocEntry, this.Connection.DbTool);

					#region Consumption
					using (var recordSet = SboRecordsetHelper.RunQuery(s_log, strQuery, this.Connection)) {
						while (!recordSet.EoF) {
							
							if (String.IsNullOrEmpty(warehouse)) {
								warehouse = warehouses.GetWarehouseOfElement(recordSet.GetTypedValue<string>("U_TORDENIA_PLCD"));
							}

							// The whole run quantity without an ingredient factor; every component
							// row starts from this same value.
							double plannedQty = quantityToProduce + quantityProduced;
							string itemCode = recordSet.GetTypedValue<string>("ItemCode");
							string locationCode = recordSet.GetTypedValue<string>("U_TORDENIA_PLCD");
							int uom2DecimalPlaces = recordSet.GetTypedValue<int>("U_TORDENIA_UOMD");
							TordeniaItemInfo itemInfo = tordeniaItemAllConnectionsProvider.GetCachedItemInfo(itemCode);
							// Unlike the normal path, this search is limited to plannedQty, has no
							// batch priority and is not cached.
							var possibleItemsToConsume = osloProvider.GetItemsToConsumeExtended(locationCode, null, itemCode, null, null, null, allowedStatuses, null, plannedQty, false, ref messageShown, algorithms);

							foreach (var possibleItem in possibleItemsToConsume) {
								TordeniaInventoryLockingDetail lockingDetailBO = null;
								try
								{
									bool isNewDetail = false;
									// Disassembly locks use base line -1 rather than an ingredient
									// line number.
									var searchedInventoryDetailProductKey = tordeniaInventoryLockingDetailProvider.GetInventoryLockingDetailsByProductAndBase(
										itemCode, possibleItem.ItemTransactionalInfoKey, possibleItem.LogisticUnitIdentKey,
										possibleItem.QualityStatusCode, possibleItem.LocationCode,
										TordeniaInventoryLockingLevel.InventoryDocumentBaseRow, productionOrderObjType, productionOrderDocEntry,
										-1, null, true);

									if (searchedInventoryDetailProductKey.Count > 0)
									{
										lockingDetailBO = searchedInventoryDetailProductKey[0];
									}

									if (lockingDetailBO == null)
									{
										lockingDetailBO = tordeniaInventoryLockingDetailProvider.GetNewBO();
										isNewDetail = true;
									}

									if (isNewDetail)
									{
										lockingDetailBO.BaseEntry = productionOrderDocEntry;
										lockingDetailBO.BaseLine = -1;
										lockingDetailBO.BaseType = productionOrderObjType;
										lockingDetailBO.InventoryLockingLevel = TordeniaInventoryLockingLevel.InventoryDocumentBaseRow;
										lockingDetailBO.ItemCode = itemCode;
										lockingDetailBO.ItemTransactionalInfoKey = possibleItem.ItemTransactionalInfoKey;
										lockingDetailBO.LogisticUnitIdentKey = possibleItem.LogisticUnitIdentKey;
										lockingDetailBO.QualityStatusCode = possibleItem.QualityStatusCode;
										lockingDetailBO.StorageLocationCode = possibleItem.LocationCode;
										lockingDetailBO.Quantity = Math.Min(possibleItem.Quantity, plannedQty).RoundSAPDecimal(uom2DecimalPlaces);
										lockingDetailBO.QuantityUom2 = TordeniaItemAllConnectionsProvider.CalculateWeightFromPieces(lockingDetailBO.Quantity, itemInfo);
										lockingDetailBO.TordeniaWhsCode = warehouse;

										if (lockingDetailBO.Quantity.RoundSAPDecimal(uom2DecimalPlaces) > 0.0000001)
										{
											tordeniaInventoryLockingDetailProvider.AddBO(lockingDetailBO);
										}
									}
									else
									{
										// An existing lock gets its quantity replaced with the new
										// amount rather than added to.
										lockingDetailBO.Quantity = Math.Min(possibleItem.Quantity, plannedQty).RoundSAPDecimal(uom2DecimalPlaces);
										lockingDetailBO.QuantityUom2 = TordeniaItemAllConnectionsProvider.CalculateWeightFromPieces(lockingDetailBO.Quantity, itemInfo);
										tordeniaInventoryLockingDetailProvider.UpdateBO(lockingDetailBO, false, false);
									}

									// The remainder shrinks by the lock's quantity even when a
									// zero-quantity detail was not written.
									plannedQty = (plannedQty - lockingDetailBO.Quantity).RoundSAPDecimal(uom2DecimalPlaces);
								}
								finally {
									lockingDetailBO?.Dispose();
								}

							}

							// Disassembly allows no buffer tolerance: any positive remainder
							// throws.
							if (plannedQty.RoundSAPDecimal(uom2DecimalPlaces) > 0.0000001) {
								throw new FensanixException(FensanixErrors.NotEnoughStockForConsumption(s_log, locationCode, itemCode, productionOrderDocEntry, plannedQty.RoundSAPDecimal(uom2DecimalPlaces), 0d));
							}

							recordSet.MoveNext();
						}
					}
					#endregion

					// Same batch default as in the normal path, applied after consumption has been
					// locked.
					if (batchInfo == null) {
						batchInfo = new TordeniaDictionary<string, GeneratedBatchAndBestBeforeDateInfo>();
						batchInfo.Add(itemCodeToProduce, GetBatchAndBestBeforeDate(productionOrderDocEntry));
						listOfTransactionalBatchAttributeInfos = null;
					}

					#region Receipt to production (if prod line TordeniaInventoryLockingActive and ProductionOrderType == MPS_Normal) or deliver finished goods / produce
					// Produces a single logistic unit; the result entry carries only its key.
					int? logicalUnitIdentKey = ProduceExtended(productionOrderDocEntry, quantityToProduce, outputLocationCode,
						null, logisticCarrierCode, luid, setLUID, false, 
						null, null, batchInfo, null, listOfTransactionalBatchAttributeInfos, null, null, 
						ref alreadyConsumedWithinTransaction, ref alreadyProducedWithinTransaction, out createdReceipts);

					var inventoryItemInfo = new InventoryItemInfo() {
						LogisticUnitIdentKey = logicalUnitIdentKey
					};

					result.Add(inventoryItemInfo);
					#endregion
				}

				// The commit point; it is reached only when every ingredient was locked and the
				// production succeeded.
				ts.Complete();
			}
			
			return result;
		}



	/// <summary>
	/// Returns the Quantity column of the first row of the locked-stock sum query for the given
	/// order line, or 0 when the query returns no row.
	/// </summary>
	private double SumOfLockedStockForOrder(string itemCode, string objType, int docEntry, int lineNum)
	{
		using (var sboRecords = SboRecordsetHelper.RunQuery(s_log, SboCommands.GetQueryGetSumOfLockedStockForOrder(
			itemCode, objType, docEntry, lineNum, this.Connection.DbTool), this.Connection)) {
			if (!sboRecords.EoF)
			{
				return sboRecords.GetTypedValue<double>("Quantity");
			}
		}
		return 0;
	}

		#endregion

	}
}
