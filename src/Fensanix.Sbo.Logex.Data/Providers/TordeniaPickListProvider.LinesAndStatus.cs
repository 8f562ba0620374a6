/*
 * Splits, deletes and updates pick list lines, keeps each line's inventory locking records in step
 * with it, rewrites route references and recomputes the pick list status.
 * AddPickListLineBasedOnExisting copies a source line into a new one, moves part of the source's
 * original quantity onto it and relinks serial numbers to it. UpdatePickListLine saves a line and
 * then reconciles its locking records through UpdateInventoryLockingForUpdatePicklistLine, which
 * uses AddInventoryLocking and DeleteInventoryLocking. Most write operations run inside a scope
 * from TordeniaDbConnection.GetNewTransactionScope and call Complete only after every step has
 * run. The status helpers recompute the status in memory and save the pick list only when the
 * status changed.
 */
using Fensanix.Foundation;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.DataObjects;
using System;
using System.Collections.ObjectModel;
using System.Data.Common;
using System.Linq;
using Validate = Fensanix.Foundation.Data.Sbo.Validate;

namespace Fensanix.Sbo.Logex.Data.Providers
{
	public partial class TordeniaPickListProvider : TordeniaDocumentProvider<TordeniaPickList, TordeniaPickListLine>
	{
		/// <summary>
		/// Returns null when the quantity in base units is zero or less. In that case nothing is
		/// written, but the scope is still completed.
		/// </summary>
		public TordeniaPickListLine AddPickListLineBasedOnExisting(
			TordeniaPickList pickList, TordeniaPickListLine existingLine, int? logUnitIdentKey,
			string storageLocationCode, double quantity, int sequence, TordeniaPickListStatus status,
			string uom, double quantityPerUom, TordeniaItemInfo itemInfo, double? quantityUom2, Int32? itemTransactionalInfoKey)
		{
			TordeniaPickListLine newLine = null;

			using (var scope = TordeniaDbConnection.GetNewTransactionScope())
			{
				// The quantity is compared at the item's UomDecimals precision. For example,
				// quantity 0 with quantityPerUom 12 gives 0, so no line is created.
				if (!SboQuantity.IsZeroOrLess(quantity * quantityPerUom, itemInfo.UomDecimals))
				{
					newLine = GetNewLine(pickList, false);
					newLine.BaseEntry = existingLine.BaseEntry;
					newLine.BaseLine = existingLine.BaseLine;
					newLine.BaseType = existingLine.BaseType;
					newLine.ItemTransactionalInfoKey = itemTransactionalInfoKey ?? existingLine.ItemTransactionalInfoKey;
					newLine.ItemCode = existingLine.ItemCode;
					newLine.ItemDescription = existingLine.ItemDescription;
					newLine.PickListLineStatus = status;
					newLine.QualityStatusCode = existingLine.QualityStatusCode;
					newLine.Quantity = quantity;
					newLine.OriginalPickListLineNum = existingLine.LineNum;
					// Moves original quantity from the source line to the new one. With
					// OriginalQuantity 10 and quantity 4, the new line gets 4 and the source keeps
					// 6. With quantity 15, the new line gets 10 and the source drops to 0. The
					// source line is changed only in memory; this method does not save it.
					var orgQty = Math.Min(existingLine.OriginalQuantity, quantity);
					newLine.OriginalQuantity = orgQty;
					existingLine.OriginalQuantity -= orgQty;

					if (itemInfo.IsCatchWeightItem)
					{
						// A supplied second-unit quantity is used only for a single piece. If the
						// new quantity equals the source's, the source weight is copied. Otherwise
						// the weight is recalculated from quantity * quantityPerUom.
						if ((quantityUom2 != null) && (quantity == 1))
						{
							newLine.QuantityUom2 = quantityUom2;
						}
						else if(existingLine.Quantity == quantity)
						{
							newLine.QuantityUom2 = existingLine.QuantityUom2;
						}
						else
						{
							newLine.QuantityUom2 = TordeniaItemAllConnectionsProvider.CalculateWeightFromPieces(quantity * quantityPerUom, itemInfo); ;
						}
						newLine.Uom2 = existingLine.Uom2;
					}
					// A line created as Picked counts its whole quantity, and its weight if set,
					// as already picked.
					if (status == TordeniaPickListStatus.Picked)
					{
						newLine.QuantityPicked = quantity;
						if (newLine.QuantityUom2 != null)
						{
							newLine.QuantityPickedUom2 = newLine.QuantityUom2;
						}
					}
					newLine.Sequence = sequence;
					newLine.LogisticUnitIdentKey = logUnitIdentKey;
					newLine.StorageLocationCode = storageLocationCode;
					newLine.Uom = uom;
					newLine.QuantityPerUom = quantityPerUom;
					newLine.ForceBatch = existingLine.ForceBatch;
					newLine.IsSampleOrder = existingLine.IsSampleOrder;
					newLine.MinimumQuantityUom2Required = existingLine.MinimumQuantityUom2Required;
					// When the source line locks inventory, NotReady and Ready force fixed locking
					// levels and any other status copies the source level. When the source uses
					// ItemNoLocking, the level stays as GetNewLine set it.
					if (existingLine.InventoryLockingLevel != TordeniaInventoryLockingLevel.ItemNoLocking)
					{
						switch (status)
						{
							case TordeniaPickListStatus.NotReady:
								newLine.InventoryLockingLevel = TordeniaInventoryLockingLevel.ItemBatchNumberBestBeforeDate;
								break;
							case TordeniaPickListStatus.Ready:
								newLine.InventoryLockingLevel = TordeniaInventoryLockingLevel.ItemDetail;
								break;
							default:
								newLine.InventoryLockingLevel = existingLine.InventoryLockingLevel;
								break;
						}
					}

					// The serial links below are pointed at newLine.LineNum, so they are moved
					// only after the line has been added.
					AddLine(pickList, newLine);
					switch (existingLine.PickListLineStatus)
					{
						case TordeniaPickListStatus.NotReady:
						case TordeniaPickListStatus.PartiallyReady:
						case TordeniaPickListStatus.Ready:
							// For unpicked source lines, serial links are moved one per base unit
							// until quantityPerUom * quantity is used up. If the source already
							// has picked quantity, only NotProcessed links are fetched; otherwise
							// no status filter is passed. For example, quantity 2 with
							// quantityPerUom 1 moves two links and then stops. At least one link
							// moves if any exists.
							if (itemInfo.HasSerialNumber || itemInfo.HasSAPSerialNumber)
							{
								TordeniaSerialNumberLinkToDocumentProvider prov = new TordeniaSerialNumberLinkToDocumentProvider(Connection);
								var serialLines = prov.GetLinkedDocumentSerialNumberObject(BoName, existingLine.DocEntry.Value,
									existingLine.LineNum.Value, existingLine.QuantityPicked > 0 ? new Collection<TordeniaSerialNumberLinkStatus>() { TordeniaSerialNumberLinkStatus.NotProcessed } : null);
								var remainingQuantity = quantityPerUom * quantity;
								var iterator = serialLines.GetEnumerator();
								while (iterator.MoveNext())
								{
									var current = iterator.Current;
									current.BaseLine = newLine.LineNum.Value;
									prov.UpdateBO(current, false, false);
									remainingQuantity--;

									if (remainingQuantity <= 0)
									{
										break;
									}
								}
							}
							break;
						case TordeniaPickListStatus.Picked:
							// For a Picked source line, every NotProcessed link moves to the new
							// line, with no count limit.
							if (itemInfo.HasSerialNumber || itemInfo.HasSAPSerialNumber)
							{
								TordeniaSerialNumberLinkToDocumentProvider prov = new TordeniaSerialNumberLinkToDocumentProvider(Connection);
								var serialLines = prov.GetLinkedDocumentSerialNumberObject(BoName, existingLine.DocEntry.Value,
									existingLine.LineNum.Value, new Collection<TordeniaSerialNumberLinkStatus> { TordeniaSerialNumberLinkStatus.NotProcessed });
								var iterator = serialLines.GetEnumerator();
								while (iterator.MoveNext())
								{
									var current = iterator.Current;
									current.BaseLine = newLine.LineNum.Value;
									prov.UpdateBO(current, false, false);
								}
							}
							break;
						case TordeniaPickListStatus.Packed:
							// For a Packed source line, both NotProcessed and Picked links move,
							// again with no count limit.
							if (itemInfo.HasSerialNumber || itemInfo.HasSAPSerialNumber)
							{
								TordeniaSerialNumberLinkToDocumentProvider prov = new TordeniaSerialNumberLinkToDocumentProvider(Connection);
								var collection = new Collection<TordeniaSerialNumberLinkStatus>
							{
								TordeniaSerialNumberLinkStatus.NotProcessed,
								TordeniaSerialNumberLinkStatus.Picked
							};
								var serialLines = prov.GetLinkedDocumentSerialNumberObject(BoName, existingLine.DocEntry.Value,
									existingLine.LineNum.Value, collection);
								var iterator = serialLines.GetEnumerator();
								while (iterator.MoveNext())
								{
									var current = iterator.Current;
									current.BaseLine = newLine.LineNum.Value;
									prov.UpdateBO(current, false, false);
								}
							}
							break;
					}
				}
				scope.Complete();
			}
			return newLine;
		}

		/// <summary>
		/// Throws before deleting anything unless the line is NotReady. When updateStatus is set,
		/// the header status is recomputed from the pick list reloaded after the deletion.
		/// </summary>
		public void DeletePickListLine(TordeniaPickListLine line, bool updateStatus)
		{
			using (var trans = TordeniaDbConnection.GetNewTransactionScope())
			{
				if (line.PickListLineStatus != TordeniaPickListStatus.NotReady)
				{
					throw new FensanixException(FensanixErrors.CanOnlyDeletePickListLineThatIsNotReady(s_log, line.DocEntry.Value,
						line.LineNum.Value));
				}

				DeleteLine(line);
				if (updateStatus)
				{
					UpdatePickListStatus(line.DocEntry.Value);
				}

				trans.Complete();
			}
		}

		/// <summary>
		/// A null line is ignored. Locking records are written with the fixed status code
		/// "RESERVED" after the line itself is saved.
		/// </summary>
		public void UpdatePickListLine(TordeniaPickList pickList, TordeniaPickListLine line)
		{
			if (line != null)
			{
				using (var trans = TordeniaDbConnection.GetNewTransactionScope())
				{
					UpdateLineOfBO(line);
					UpdateInventoryLockingForUpdatePicklistLine(pickList, line, "RESERVED");
					trans.Complete();
				}
			}
		}

		/// <summary>
		/// Leaves exactly one locking record for the line, built from its current values, unless
		/// the item is added to pick lists as non-inventory, in which case nothing is touched.
		/// </summary>
		private void UpdateInventoryLockingForUpdatePicklistLine(TordeniaPickList pickList, TordeniaPickListLine line, string inventoryLockStatusCode)
		{
			Validate.IsNotNull(pickList, "PickList");
			Validate.IsNotNull(line, "PickListLine");

			TordeniaItemAllConnectionsProvider prov = new TordeniaItemAllConnectionsProvider(Connection);
			var cachedItemInfo = prov.GetCachedItemInfo(line.ItemCode);
			if (cachedItemInfo.AddNonInventoryItemOnPickList)
			{
				return;
			}

			if(s_log.IsDebugEnabled)
 			{
				 s_log.DebugFormat("Updating inventory locking for pick list line with DocEntry '{0}' and LineNum '{1}'.", line.DocEntry, line.LineNum);
			}
			
			TordeniaInventoryLockingDetailProvider invProv = new TordeniaInventoryLockingDetailProvider(Connection);
			string tordeniaWarehouseCode = null;
			TordeniaOseProvider omProv = new TordeniaOseProvider(Connection);
			// The warehouse code stays null when no info is found for the pick list's destination
			// location.
			TordeniaOseWarehouseInfo warehouseInfo = omProv.GetTordeniaWarehouseInfo(pickList.DestinationStorageLocationCode);
			if (warehouseInfo != null)
			{
				tordeniaWarehouseCode = warehouseInfo.TordeniaWarehouseCode;
			}

			var lines = invProv.GetInventoryLockingDetailsByBase(SboAttributeHelper.GetObjectType(typeof(TordeniaPickList)), line.DocEntry.Value, line.LineNum, true);
			// If there are several records, all of them are deleted and a single new one is added.
			// If there is exactly one, it is updated in place. If there are none, one is added.
			if (lines.Count > 1)
			{
				DeleteInventoryLocking(line);
				AddInventoryLocking(pickList, line, inventoryLockStatusCode);
			}
			else if (lines.Count == 1)
			{
				var inventoryLocking = lines[0];
				inventoryLocking.ItemTransactionalInfoKey = line.ItemTransactionalInfoKey;
				inventoryLocking.ItemCode = line.ItemCode;
				inventoryLocking.LogisticUnitIdentKey = line.LogisticUnitIdentKey;
				// The locked quantity is in base units, rounded for the item. For example, 3 units
				// of 12 gives 36.
				inventoryLocking.Quantity = prov.RoundQuantity(line.ItemCode, line.Quantity * line.QuantityPerUom);
				inventoryLocking.QualityStatusCode = line.QualityStatusCode;
				inventoryLocking.InventoryLockStatusCode = inventoryLockStatusCode;
				inventoryLocking.InventoryLockingLevel = line.InventoryLockingLevel;
				inventoryLocking.StorageLocationCode = line.StorageLocationCode;
				inventoryLocking.QuantityUom2 = line.QuantityUom2;
				inventoryLocking.TordeniaWhsCode = tordeniaWarehouseCode;
				invProv.UpdateBO(inventoryLocking, false, false);
			}
			else
			{
				AddInventoryLocking(pickList, line, inventoryLockStatusCode);
			}
		}

		/// <summary>
		/// Creates one locking record tied to the pick list's object type, entry and line number.
		/// Non-inventory items are skipped. Unlike the update path, this method opens no
		/// transaction scope of its own.
		/// </summary>
		public virtual void AddInventoryLocking(
			TordeniaPickList pickList, TordeniaPickListLine line, string inventoryLockStatusCode)
		{
			Validate.IsNotNull(pickList, "PickList");
			Validate.IsNotNull(line, "PickListLine");

			TordeniaItemAllConnectionsProvider prov = new TordeniaItemAllConnectionsProvider(Connection);
			var cachedItemInfo = prov.GetCachedItemInfo(line.ItemCode);
			if (cachedItemInfo.AddNonInventoryItemOnPickList)
			{
				return;
			}

			if(s_log.IsDebugEnabled)
 			{
				 s_log.DebugFormat("Adding inventory locking for pick list line with DocEntry '{0}' and LineNum '{1}'.", line.DocEntry, line.LineNum);
			}
			
			TordeniaInventoryLockingDetailProvider invProv = new TordeniaInventoryLockingDetailProvider(Connection);
			string tordeniaWarehouseCode = null;
			TordeniaOseProvider omProv = new TordeniaOseProvider(Connection);
			TordeniaOseWarehouseInfo warehouseInfo = omProv.GetTordeniaWarehouseInfo(pickList.DestinationStorageLocationCode);
			if (warehouseInfo != null)
			{
				tordeniaWarehouseCode = warehouseInfo.TordeniaWarehouseCode;
			}

			// The new business object is disposed once AddBO has stored it.
			using (var inventoryLocking = invProv.GetNewBO())
			{
				inventoryLocking.BaseType = pickList.ObjType;
				inventoryLocking.BaseEntry = pickList.DocEntry.Value;
				inventoryLocking.BaseLine = line.LineNum.Value;
				inventoryLocking.ItemTransactionalInfoKey = line.ItemTransactionalInfoKey;
				inventoryLocking.ItemCode = line.ItemCode;
				inventoryLocking.LogisticUnitIdentKey = line.LogisticUnitIdentKey;
				inventoryLocking.Quantity = prov.RoundQuantity(line.ItemCode, line.Quantity * line.QuantityPerUom);
				inventoryLocking.QualityStatusCode = line.QualityStatusCode;
				inventoryLocking.InventoryLockStatusCode = inventoryLockStatusCode;
				inventoryLocking.InventoryLockingLevel = line.InventoryLockingLevel;
				inventoryLocking.StorageLocationCode = line.StorageLocationCode;
				inventoryLocking.QuantityUom2 = line.QuantityUom2;
				inventoryLocking.TordeniaWhsCode = tordeniaWarehouseCode;
				invProv.AddBO(inventoryLocking);
			}
		}

		/// <summary>
		/// Removes every locking record found for the line inside its own scope. When there are no
		/// records, it only opens and completes the scope.
		/// </summary>
		public virtual void DeleteInventoryLocking(TordeniaPickListLine line)
		{
			Validate.IsNotNull(line, "PickListLine");

			using (var trans = TordeniaDbConnection.GetNewTransactionScope())
			{
				TordeniaInventoryLockingDetailProvider invProv = new TordeniaInventoryLockingDetailProvider(Connection);
				var lines = invProv.GetInventoryLockingDetailsByBase(SboAttributeHelper.GetObjectType(typeof(TordeniaPickList)), line.DocEntry.Value, line.LineNum, true);
				
				var iterator = lines.GetEnumerator();
				while (iterator.MoveNext())
				{
					var current = iterator.Current;
					invProv.DeleteBO(current);
				}

				trans.Complete();
			}
		}
		
		/// <summary>
		/// Requires a transaction that is already open and throws otherwise. One command object
		/// runs two updates in order: first the pick list's route and optional location, then the
		/// route line on its proposal lines.
		/// </summary>
		public void UpdateRouteLine(Int32 docEntry, Int32? routeDocEntry, Int32? routeLineNum, String locationCode = null)
		{
			if (!Connection.InTransaction)
			{
				throw new FensanixException(Fensanix.Foundation.Data.Sbo.FensanixErrors.TransactionMustBeStarted(s_log));
			}

			using (var trans = TordeniaDbConnection.GetNewTransactionScope())
			{
				DbCommand command = Connection.CreateCommand();
				string query = SboCommands.GetQueryUpdateRouteOfPickList(docEntry, routeDocEntry, locationCode, Connection.DbCultureInfo);
				command.CommandText = query;
				command.ExecuteNonQuery();

				query = SboCommands.GetQueryUpdateRouteLineOfProposalOnPickList(docEntry, routeDocEntry, routeLineNum, Connection.DbCultureInfo);
				command.CommandText = query;
				command.ExecuteNonQuery();

				trans.Complete();
			}
		}

		/// <summary>
		/// Loads the pick list by entry, recomputes and saves its status, and disposes the loaded
		/// object afterwards.
		/// </summary>
		protected void UpdatePickListStatus(int docEntry)
		{
			using (var pickList = GetBO(docEntry, true))
			{
				UpdatePickListStatus(pickList);
			}
		}

        /// <summary>
        /// Saves the full document rather than the header only.
        /// </summary>
        public void UpdatePickListStatus(TordeniaPickList pickList)
        {
            UpdatePickListStatus(pickList, false);
        }

        /// <summary>
        /// The status is recomputed in memory first. A change to Closed goes through CloseDocument;
        /// any other change is saved with UpdateBO, honoring onlyUpdateHeader. When the status is
        /// unchanged, nothing is written, so other in-memory edits to pickList are not saved here.
        /// </summary>
        public void UpdatePickListStatus(TordeniaPickList pickList, bool onlyUpdateHeader)
		{
			var prevStatus = pickList.PickListStatus;
			UpdatePickListStatusWithoutSave(pickList);

			if (prevStatus != pickList.PickListStatus)
			{
				if (pickList.PickListStatus == TordeniaPickListStatus.Closed)
				{
					CloseDocument(pickList);
				}
                else
                {
                    UpdateBO(pickList, onlyUpdateHeader, false);
                }
			}
		}
	}
}
