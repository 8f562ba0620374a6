/*
 * Locks and unlocks a pick list for the connection's user, undoes picking on packed lines, and
 * creates or reshapes pick list lines from existing ones. UndoPicking handles each distinct pick
 * list named by the items to move. For each item it finds the matching line and reduces its
 * quantities. It then either closes the line or splits off a closed copy carrying the undone
 * quantity, and saves the list once. A split line goes through UpdateLinkedTablesAfterUndoPicking,
 * which first realigns inventory locks (UpdateInventoryLocking) and then trims last-move links.
 * After all lists are saved, serials are unlinked and the stock is moved to the destination.
 */
using Fensanix.Foundation;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.DataObjects;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Transactions;
using Validate = Fensanix.Foundation.Data.Sbo.Validate;

namespace Fensanix.Sbo.Logex.Data.Providers
{
	/// <summary>
	/// Provides an interface for pick 'list' BOs.
	/// </summary>
	public partial class TordeniaPickListProvider : TordeniaDocumentProvider<TordeniaPickList, TordeniaPickListLine>
	{
		/// <summary>
		/// Locks the pick list for the current user.
		/// </summary>
		/// <param name="docEntry">The pick list to lock.</param>
		public void LockPickList(int docEntry)
		{
			// The IsDebugEnabled check skips building the message when debug logging is off.
			if (s_log.IsDebugEnabled)
			{
				s_log.DebugFormat("Trying to lock pick list with docEntry '{0}' by user '{1}'", docEntry, Connection.InternalKeySboUser);
			}

			// A null result means no pick list has this docEntry; that case ends in the
			// PickListNotFound exception below.
			using (var pickList = GetBO(docEntry))
			{
				if (pickList != null)
				{
					// A LockedBy of null or 0 counts as unlocked. A lock held by another user is
					// rejected, while a lock already held by the current user falls through and is
					// written again, so relocking by the same user succeeds.
					if (pickList.LockedBy.HasValue && pickList.LockedBy.Value > 0)
					{
						if (pickList.LockedBy.Value != Connection.InternalKeySboUser)
						{
							throw new FensanixException(FensanixErrors.PickListAlreadyLocked(s_log, pickList.LockedBy.Value, docEntry));
						}
					}

					// Closed pick lists cannot be locked. Every other status gets the current user
					// stored and saved.
					if (pickList.DocStatus != TordeniaDocumentStatus.Closed)
					{
						pickList.LockedBy = Connection.InternalKeySboUser;
						UpdateBO(pickList);

						if (s_log.IsDebugEnabled)
						{
							s_log.DebugFormat("The pick list with docEntry '{0}' is locked by user '{1}'", docEntry, Connection.InternalKeySboUser);
						}
					}
					else
					{
						throw new FensanixException(FensanixErrors.CannotLockClosedPickList(s_log, docEntry));
					}
				}
				else
				{
					throw new FensanixException(FensanixErrors.PickListNotFound(s_log, docEntry));
				}
			}
		}

		/// <summary>
		/// Reverses picking for items taken from packed or partially packed pick list lines and
		/// returns the documents created by the ad hoc move of those items to destinationLocation.
		/// </summary>
		public Collection<DocumentRef> UndoPicking(List<MoveItemInfo> listOfItemsToMove, string destinationLocation)
		{
			TordeniaItemAllConnectionsProvider itemProvider = new TordeniaItemAllConnectionsProvider(Connection);

			// Each item must carry a BaseEntry, because .Value on a null one throws. Distinct
			// makes each pick list load and save once, however many items point at it.
			foreach (int pickListDocEntry in listOfItemsToMove.Select(info => info.BaseEntry.Value).Distinct().ToList())
			{
				// A pick list that is not found is skipped without error, but its items are still
				// unlinked and moved further down.
				using (TordeniaPickList picklist = GetBO(pickListDocEntry))
				{
					if (picklist != null)
					{
						foreach (MoveItemInfo moveInfo in listOfItemsToMove.Where(info => info.BaseEntry == pickListDocEntry))
						{
							// A line matches on LineNum = BaseLine. If the item lists serials, the
							// line must hold at least one of them. Otherwise the line's logistic
							// unit must equal the item's, unless the item has none, in which case
							// the first line with that number wins.
							TordeniaPickListLine picklistLine = picklist.Lines.FirstOrDefault(
								line => line.LineNum == moveInfo.BaseLine
								        && (moveInfo.ListOfSerialNumbers != null && moveInfo.ListOfSerialNumbers.Count > 0 ? line.ListOfSerialNumbers != null && line.ListOfSerialNumbers.Any(serial => moveInfo.ListOfSerialNumbers.Contains(serial.SerialNumber)) : moveInfo.SourceLogisticUnitIdentKey == null || line.LogisticUnitIdentKey == moveInfo.SourceLogisticUnitIdentKey));

							// Items with no matching line are skipped without error.
							if (picklistLine != null)
							{
								// Only partially packed or packed lines can be undone. The error
								// reports -1 when the line has no LineNum.
								if (picklistLine.PickListLineStatus != TordeniaPickListStatus.PartiallyPacked && picklistLine.PickListLineStatus != TordeniaPickListStatus.Packed)
								{
									throw new FensanixException(FensanixErrors.UndoPickingIncorrectPickListLineStatus(s_log, pickListDocEntry, picklistLine.LineNum ?? -1));
								}

								TordeniaItemInfo itemInfo = itemProvider.GetCachedItemInfo(picklistLine.ItemCode);

								// Picked, open and total quantities drop by the same amount in
								// both units. A null uom2 value stays null after subtraction.
								picklistLine.Quantity -= moveInfo.Quantity;
								picklistLine.OpenQuantity -= moveInfo.Quantity;
								picklistLine.QuantityPicked -= moveInfo.Quantity;
								picklistLine.QuantityUom2 = picklistLine.QuantityUom2 - moveInfo.QuantityUom2;
								picklistLine.QuantityPickedUom2 = picklistLine.QuantityPickedUom2 - moveInfo.QuantityUom2;
								picklistLine.OpenQuantityUom2 = picklistLine.OpenQuantityUom2 - moveInfo.QuantityUom2;

								// Only fully packed lines also have their packed quantities
								// reduced.
								if (picklistLine.PickListLineStatus == TordeniaPickListStatus.Packed)
								{
									picklistLine.QuantityPacked -= moveInfo.Quantity;
									picklistLine.QuantityPackedUom2 = picklistLine.QuantityPackedUom2 - moveInfo.QuantityUom2;
								}

								// Example: undoing 10 of a 10-piece line leaves Quantity 0, so the
								// line itself is closed with the reason. Undoing 4 of it leaves 6
								// on the line, and a new closed line of 4 records the undone part.
								if (picklistLine.Quantity == 0)
								{
									picklistLine.ReasonCodeNotFullPicking = moveInfo.Reason?.ReasonCode;
									picklistLine.ReasonFreeTextNotFullPicking = moveInfo.Reason?.ReasonFreeText;
									CloseLine(picklistLine);
									ReduceQuantityOnProposal(picklistLine);
								}
								else
								{
									// The remaining line's original quantity shrinks by the undone
									// amount, and its locks and last-move links are cut to match.
									picklistLine.OriginalQuantity -= moveInfo.Quantity;
									UpdateLinkedTablesAfterUndoPicking(picklistLine, moveInfo.Quantity, moveInfo.QuantityUom2, itemInfo);

									// The split line copies the line's logistic unit, sequence,
									// uom and factor with no storage location. Item info for the
									// copy comes from the item's ItemCode rather than the line's.
									var addedLine = AddPickListLineBasedOnExisting(picklist, picklistLine, picklistLine.LogisticUnitIdentKey, null, moveInfo.Quantity, picklistLine.Sequence, TordeniaPickListStatus.NotReady, picklistLine.Uom, picklistLine.QuantityPerUom, itemProvider.GetCachedItemInfo(moveInfo.ItemCode), moveInfo.QuantityUom2);
									addedLine.ReasonCodeNotFullPicking = moveInfo.Reason?.ReasonCode;
									addedLine.ReasonFreeTextNotFullPicking = moveInfo.Reason?.ReasonFreeText;
									picklist.Lines.Add(addedLine);

									CloseLine(addedLine);
									ReduceQuantityOnProposal(addedLine);
								}
							}
						}

						// One save per pick list covers every line change and every added line
						// made in the loop above.
						UpdateBO(picklist);
					}
				}
			}

			// Serials are collected from every item, including those whose pick list or line was
			// not found.
			Collection<string> luids = new Collection<string>();
			foreach (MoveItemInfo moveInfo in listOfItemsToMove)
			{
				if (moveInfo.ListOfSerialNumbers != null)
				{
					foreach (string luid in moveInfo.ListOfSerialNumbers)
					{
						luids.Add(luid);
					}
				}
			}

			// The serial provider is only called when at least one serial was collected.
			if (luids.Count > 0)
			{
				var serialNumberProvider = new TordeniaSerialNumberLinkToDocumentProvider(Connection);

				serialNumberProvider.RemoveSerialsFromLuid(luids);
			}

			TordeniaMoveProvider moveProvider = new TordeniaMoveProvider(Connection);
			// The move runs after all pick lists are saved, with a null second argument.
			return moveProvider.MakeAdHocMove(listOfItemsToMove, null, destinationLocation);
		}

		private void UpdateLinkedTablesAfterUndoPicking(TordeniaPickListLine line, double quantityToReduce, double? quantityUom2ToReduce, TordeniaItemInfo itemInfo)
		{
			// Locks are recalculated first, from the line's already reduced Quantity.
			UpdateInventoryLocking(line);

			TordeniaLinkPickListLastMoveProvider lastMoveProvider = new TordeniaLinkPickListLastMoveProvider(Connection);
			// Each pass reads the line's last-move links again and takes the last row (MoveLast), so
			// they are reduced newest first; the loop ends through a break once quantityToReduce
			// reaches zero or no rows remain.
			while (true)
			{
				// The link rows are fetched again on every pass, so rows updated or deleted in the
				// previous pass are reflected. A null DocEntry queries with 0.
				using (var lastMoveBOs = lastMoveProvider.GetBOByPickList(line.DocEntry.GetValueOrDefault(), line.LineNum))
				{
					if (lastMoveBOs.EoF)
					{
						break;
					}

					lastMoveBOs.MoveLast();
					using (var lastMove = lastMoveProvider.GetBO(lastMoveBOs.GetTypedValue<int>("InternalKey")))
					{
						// Example: reducing 5 with newest row 3 and older row 4. The newest row
						// drops to 0 and is deleted, leaving 2. The next pass reduces the older
						// row to 2 and saves it.
						double quantityToReduceForThisRow = Math.Min(quantityToReduce, lastMove.Quantity);
						lastMove.Quantity -= quantityToReduceForThisRow;
						quantityToReduce -= quantityToReduceForThisRow;

						if (lastMove.Quantity > 0)
						{
							// While more quantity remains for older rows, this row's weight drops
							// by the weight derived from the pieces taken here. When this row
							// finishes the reduction, it absorbs the whole remaining uom2 amount,
							// so any rounding difference lands on it.
							if (quantityUom2ToReduce != null)
							{
								if (quantityToReduce > 0)
								{
									double? quantityUom2ReducedFromCurrentRow = TordeniaItemAllConnectionsProvider.CalculateWeightFromPieces(quantityToReduceForThisRow, itemInfo);

									lastMove.QuantityUom2 = lastMove.QuantityUom2 - quantityUom2ReducedFromCurrentRow;
									quantityUom2ToReduce = quantityUom2ToReduce - quantityUom2ReducedFromCurrentRow;
								}
								else
								{
									lastMove.QuantityUom2 = lastMove.QuantityUom2 - quantityUom2ToReduce;
								}
							}

							lastMoveProvider.UpdateBO(lastMove);
						}
						else
						{
							// A row emptied of pieces removes its entire weight from the remaining
							// uom2 amount before it is deleted.
							quantityUom2ToReduce = quantityUom2ToReduce - lastMove.QuantityUom2;
							lastMoveProvider.DeleteBO(lastMove);
						}

						// The loop also stops when the rows run out first, leaving the rest of the
						// quantity unreduced.
						if (quantityToReduce <= 0)
						{
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Brings the inventory lock rows of a pick list line in line with the line's quantity in
		/// inventory units, inside one transaction that is only completed when no exception occurs.
		/// </summary>
		private void UpdateInventoryLocking(TordeniaPickListLine line)
		{
			Validate.IsNotNull(line, "PickListLine");

			TordeniaItemAllConnectionsProvider itemProvider = new TordeniaItemAllConnectionsProvider(Connection);
			TordeniaItemInfo itemInfo = itemProvider.GetCachedItemInfo(line.ItemCode);

			using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
			{
				TordeniaInventoryLockingDetailProvider inventoryLockingDetailProvider = new TordeniaInventoryLockingDetailProvider(Connection);
				// The line must have a DocEntry, because .Value is read.
				CollectionWithDispose<TordeniaInventoryLockingDetail> inventoryLocks = inventoryLockingDetailProvider.GetInventoryLockingDetailsByBase(SboAttributeHelper.GetObjectType(typeof(TordeniaPickList)), line.DocEntry.Value, line.LineNum, true);

				double inventoryLockSum = 0;
				foreach (TordeniaInventoryLockingDetail inventoryLock in inventoryLocks)
				{
					inventoryLockSum += inventoryLock.Quantity;
				}

				double quantityToLock;
				// The target is the rounded line quantity times QuantityPerUom minus what is
				// already locked. Example: quantity 10, factor 1, locks totalling 7, so 3 must be
				// added.
				quantityToLock = itemProvider.RoundQuantity(line.ItemCode, line.Quantity * line.QuantityPerUom) - inventoryLockSum;

				foreach (TordeniaInventoryLockingDetail inventoryLock in inventoryLocks)
				{
					// A positive difference is added to the first lock row alone, with matching
					// weight, and the loop stops. When no lock rows exist, nothing is added.
					if (quantityToLock > 0)
					{
						inventoryLock.Quantity += quantityToLock;
						inventoryLock.QuantityUom2 = inventoryLock.QuantityUom2 + TordeniaItemAllConnectionsProvider.CalculateWeightFromPieces(quantityToLock, itemInfo);

						inventoryLockingDetailProvider.UpdateBO(inventoryLock);
						break;
					}
					// A negative difference is taken off rows, each by at most its own quantity. A
					// row that reaches zero is deleted rather than saved.
					if (quantityToLock < 0)
					{
						double quantityRemovedFromCurrentRow = Math.Min(Math.Abs(quantityToLock), inventoryLock.Quantity);
						inventoryLock.Quantity -= quantityRemovedFromCurrentRow;
						inventoryLock.QuantityUom2 = inventoryLock.QuantityUom2 - TordeniaItemAllConnectionsProvider.CalculateWeightFromPieces(quantityRemovedFromCurrentRow, itemInfo);
						quantityToLock -= quantityRemovedFromCurrentRow;

						if (inventoryLock.Quantity > 0)
						{
							inventoryLockingDetailProvider.UpdateBO(inventoryLock);
						}
						else
						{
							inventoryLockingDetailProvider.DeleteBO(inventoryLock);
						}
					}
					else
					{
						// A difference of exactly zero leaves the locks unchanged.
						break;
					}
				}
				scope.Complete();
			}
		}

		/// <summary>
		/// Unlocks the pick list for the current user.
		/// </summary>
		/// <param name="docEntry">The pick list to unlock.</param>
		public void UnlockPickList(int docEntry)
		{
			if (s_log.IsDebugEnabled)
			{
				s_log.DebugFormat("Trying to unlock pick list with docEntry '{0}'.", docEntry);
			}

			// Any user can unlock; LockedBy is cleared regardless of who holds it.
			using (var pickList = GetBO(docEntry))
			{
				if (pickList != null)
				{
					// Only null counts as not locked here, so a LockedBy of 0 is still cleared and
					// saved.
					if (pickList.LockedBy == null)
					{
						s_log.WarnFormat("Trying to unlock pick list with docEntry '{0}', but the pick list is not locked.", docEntry);
						return;
					}

					if (s_log.IsDebugEnabled)
					{
						s_log.DebugFormat("Unlocking pick list with docEntry '{0}'. It was locked by '{1}'", docEntry, pickList.LockedBy);
					}

					pickList.LockedBy = null;
					UpdateBO(pickList);
				}
				else
				{
					throw new FensanixException(FensanixErrors.PickListNotFound(s_log, docEntry));
				}
			}
		}

		/// <summary>
		/// Finds a line in the pick list to add minimum weight to. A candidate line must relate to the same document line and be a "not ready", "ready" or "picked" line 
		/// - we don't want to alter other lines.
		/// </summary>
		/// <param name="pickList"> Pick list in which we search. </param>
		/// <param name="currentLine"> Currently processing line. </param>
		private static TordeniaPickListLine GetPickListLineToAddMinimumWeightTo(TordeniaPickList pickList, TordeniaPickListLine currentLine)
		{
			// Returns the first qualifying line in list order, or null. The current line itself is
			// excluded by LineNum.
			TordeniaPickListLine lineToAddMinimumWeightTo = null;

			foreach (TordeniaPickListLine pickListLine in pickList.Lines)
			{
				if (pickListLine.BaseType == currentLine.BaseType
				    && pickListLine.BaseEntry == currentLine.BaseEntry 
				    && pickListLine.BaseLine == currentLine.BaseLine 
				    && pickListLine.LineNum != currentLine.LineNum 
				    && (pickListLine.PickListLineStatus == TordeniaPickListStatus.NotReady || pickListLine.PickListLineStatus == TordeniaPickListStatus.Ready || pickListLine.PickListLineStatus == TordeniaPickListStatus.Picked))
				{
					lineToAddMinimumWeightTo = pickListLine;
					break;
				}
			}

			return lineToAddMinimumWeightTo;
		}

		#region Add new Line
		/// <summary>
		/// Use this method to add a line to the pickList.
		/// Please note that this line can only be added based on a not ready line.
		/// </summary>
		/// <param name="pickList">The picklist where the new line should be added to.</param>
		/// <param name="existingLine">Line that requires additional not ready lines.</param>
		/// <param name="quantity">The quantity of the new line.</param>
		/// <param name="uom">The uom to be used for quantity and quantityPerUom.</param>
		/// <param name="quantityPerUom">Conversion factor for items uom.</param>
		/// <param name="itemInfo"> Information about item transactional settings. </param>
		/// <param name="quantityUom2">Quantity in uom2.</param>
		/// <param name="updateStatus">True if the picking list status should be updated in DB. False to only update it in view.</param>
		public TordeniaPickListLine AddPickListLineNotReadyBasedOnExisting(TordeniaPickList pickList, TordeniaPickListLine existingLine, double quantity, string uom, double quantityPerUom, TordeniaItemInfo itemInfo, double? quantityUom2, bool updateStatus)
		{
			TordeniaPickListLine pickListLine;
			using(TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
			{
				// The check sits inside the scope, so the exception disposes the scope without
				// completing it.
				if (existingLine.PickListLineStatus != TordeniaPickListStatus.NotReady )
				{
					throw new FensanixException(FensanixErrors.CanOnlyAddPickListLineBaseOnNotReadyPickListLine(s_log, existingLine.DocEntry.Value, existingLine.LineNum.Value));
				}

				// The new line takes the existing line's logistic unit, no storage location, and
				// int.MaxValue, the largest possible sequence value.
				pickListLine = AddPickListLineBasedOnExisting(pickList, existingLine, existingLine.LogisticUnitIdentKey, null, quantity, int.MaxValue, TordeniaPickListStatus.NotReady, uom, quantityPerUom, itemInfo, quantityUom2);

				// With updateStatus false, the header status is left for the caller to refresh.
				if (updateStatus)
				{
					UpdatePickListStatus(existingLine.DocEntry.Value);
				}
				scope.Complete();
			}

			return pickListLine;
		}

		public TordeniaPickListLine AddPickListLineReadyBasedOnExisting(TordeniaPickList pickList, TordeniaPickListLine existingLine, int? logUnitIdentKey, string storageLocationCode, double quantity, int sequence, TordeniaItemInfo itemInfo, double? quantityUom2)
		{
			// Ready lines must name a storage location; the uom and factor are copied from the
			// existing line.
			Validate.IsNotNull(storageLocationCode, "StorageLocationCode");

			return AddPickListLineBasedOnExisting(pickList, existingLine, logUnitIdentKey, storageLocationCode, quantity, sequence, TordeniaPickListStatus.Ready, existingLine.Uom, existingLine.QuantityPerUom, itemInfo, quantityUom2);
		}

		public TordeniaPickListLine AddPickListLineReadyBasedOnExisting(TordeniaPickList pickList, TordeniaPickListLine existingLine, int? logUnitIdentKey, string storageLocationCode, double quantity, int sequence, string uom, double quantityPerUom, TordeniaItemInfo itemInfo, double? quantityUom2, int? itemTransactionalInfoKey)
		{
			// This overload also takes an explicit uom, factor and item transactional info key.
			Validate.IsNotNull(storageLocationCode, "StorageLocationCode");

			return AddPickListLineBasedOnExisting(pickList, existingLine, logUnitIdentKey, storageLocationCode, quantity, sequence, TordeniaPickListStatus.Ready, uom, quantityPerUom, itemInfo, quantityUom2, itemTransactionalInfoKey);
		}

		/// <summary>
		/// Turns the existing not-ready line itself into the first ready line for the given stock,
		/// instead of adding a new one. sourceLine is the copy of the line that carries the
		/// remaining original quantity for the lines split off after it. Returns null when the
		/// quantity is zero or less.
		/// </summary>
		public TordeniaPickListLine UpdateExistingPickListLineReady(TordeniaPickList pickList, TordeniaPickListLine existingLine, TordeniaPickListLine sourceLine, int? logUnitIdentKey, string storageLocationCode, double quantity, int sequence, TordeniaItemInfo itemInfo, double? quantityUom2)
		{
			Validate.IsNotNull(storageLocationCode, "StorageLocationCode");

			// The zero test uses inventory units and the item's uom decimals, so tiny rounding
			// remainders also return null.
			if (SboQuantity.IsZeroOrLess(quantity * sourceLine.QuantityPerUom, itemInfo.UomDecimals))
			{
				return null;
			}

			using (TransactionScope scope = TordeniaDbConnection.GetNewTransactionScope())
			{
				if (itemInfo.IsCatchWeightItem)
				{
					// For catch-weight items, a single piece with a known weight takes that
					// weight. Otherwise the weight is recalculated from pieces only when the
					// quantity differs from the source line's, and the current weight is kept when
					// it is the same.
					if ((quantityUom2 != null) && (quantity == 1))
					{
						existingLine.QuantityUom2 = quantityUom2;
					}
					else if (sourceLine.Quantity != quantity)
					{
						existingLine.QuantityUom2 = TordeniaItemAllConnectionsProvider.CalculateWeightFromPieces(quantity * sourceLine.QuantityPerUom, itemInfo);
					}
				}

				var orgQty = Math.Min(sourceLine.OriginalQuantity, quantity);
				existingLine.OriginalQuantity = orgQty;
				sourceLine.OriginalQuantity -= orgQty;

				// The line is still unconsumed, so it stays fully open, as a newly added line does.
				existingLine.Quantity = quantity;
				existingLine.OpenQuantity = quantity;
				existingLine.OpenQuantityUom2 = existingLine.QuantityUom2;
				existingLine.LogisticUnitIdentKey = logUnitIdentKey;
				existingLine.StorageLocationCode = storageLocationCode;
				existingLine.Sequence = sequence;
				existingLine.PickListLineStatus = TordeniaPickListStatus.Ready;
				// Lines without locking keep that level; every other level becomes ItemDetail.
				if (existingLine.InventoryLockingLevel != TordeniaInventoryLockingLevel.ItemNoLocking)
				{
					existingLine.InventoryLockingLevel = TordeniaInventoryLockingLevel.ItemDetail;
				}

				// The line is saved inside the scope, so the field changes above are stored
				// together.
				UpdatePickListLine(pickList, existingLine);
				scope.Complete();
			}

			return existingLine;
		}

		public TordeniaPickListLine AddPickListLineBasedOnExisting(TordeniaPickList pickList, TordeniaPickListLine existingLine, int? logUnitIdentKey, string storageLocationCode, double quantity, int sequence, TordeniaPickListStatus status, string uom, double quantityPerUom, TordeniaItemInfo itemInfo, double? quantityUom2)
		{
			// The overload without a transactional info key passes null for it.
			return AddPickListLineBasedOnExisting(pickList, existingLine, logUnitIdentKey, storageLocationCode, quantity, sequence, status, uom, quantityPerUom, itemInfo, quantityUom2, null);
		}
		#endregion
	}
}
