using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Transactions;
using Fensanix.Foundation;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Extensions;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Data.SearchObjects;

namespace Fensanix.Sbo.Logex.Data.Generators.MinimumCustomerStockLevelController
{
	public class MinimumCustomerStockLevelController : SboProvider, IMinimumCustomerStockLevelController
	{
		public static class Grouping
		{
			public const string General = "General";
		}

		public static class IDs
		{
			public const string ExtCode = "DEMCSLCT";
		}

		public MinimumCustomerStockLevelController()
		{
		}

		public MinimumCustomerStockLevelController(SboConnection conn)
		{
			Connection = conn;
		}

		private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// Per-warehouse state for one item: free stock in total and per shippable quality status,
		/// plus the minimum quantity each customer requires there.
		/// </summary>
		private class ItemStockInfoOnWarehouse
		{
			public string TordeniaWhsCode;
			public double ItemFreeStock = 0;
			public TordeniaDictionary<string, double> ItemFreeStockByQualityStatus = new TordeniaDictionary<string, double>();

			public readonly TordeniaDictionary<string, double> CustomerAndMinimumQuantity = new TordeniaDictionary<string, double>();
		}

		/// <summary>
		/// Item-level state; every warehouse entry is keyed by the SBO warehouse code.
		/// </summary>
		private class ItemStockAndLockingInfo
		{
			public TordeniaItemInfo ItemInfo;
			public TordeniaInventoryLockingLevel Lockinglevel;

			public readonly TordeniaDictionary<string, ItemStockInfoOnWarehouse> ItemStockInfoOnWhs = new TordeniaDictionary<string, ItemStockInfoOnWarehouse>();
		}

		private TordeniaDictionary<string, TordeniaBusinessPartnerInfo> m_businessPartnerInfo;
		private readonly TordeniaDictionary<string, ItemStockAndLockingInfo> m_itemStockAndLockingInfo = new TordeniaDictionary<string, ItemStockAndLockingInfo>();

		/// <summary>
		/// The function runs the calculation process of reservations of a minimal quantity stock 
		/// in the relation of "item - customer" in the defined warehouse by the rule 
		/// of "bigger minimal quantity is first" used
		/// </summary>
		/// <param name="parameters"></param>
		public void PerformMinimumCustomerStockLevelController(TordeniaDictionary<string, TordeniaParameterValue> parameters)
		{
			try
			{
				TordeniaMinimumCustomerStockLevelProvider provider = new TordeniaMinimumCustomerStockLevelProvider(Connection);

                //we start with a fresh overview
				provider.RemoveItemQualityLevelLockingsBeforeMinimumStockReserve();

				List<TordeniaMinimumCustomerStockLevel> allMinCustStockLevels = new List<TordeniaMinimumCustomerStockLevel>(provider.GetAllMinimumCustomerStockLevels());
				//Getting Quality Statuses from which a customer can create Sales Orders
				List<string> shippableQualityStatusCodes = new List<string>(new TordeniaQualityStatusProvider(Connection).GetQualityStatusesCanBeShippedAsCollection());

				// With no rules nothing is reserved and only a warning is logged.
				if (allMinCustStockLevels.Count > 0)
				{
					PrepareItemStockAndLockingInfo(allMinCustStockLevels);

					//execute reserves of minimal stock levels if neccessary
					foreach (var itemInfo in m_itemStockAndLockingInfo)
					{
						//go through the items by warehouses
						foreach (var itemStockInfo in itemInfo.Value.ItemStockInfoOnWhs)
						{
							// Each item and warehouse pair gets its own transaction, so a failure
							// rolls back only that pair; pairs completed earlier stay committed
							// and the outer catch stops the rest.
							using (TransactionScope transaction = TordeniaDbConnection.GetNewTransactionScope())
							{
								//we ensure all calculations are processed in the transaction as it is required
								Connection.EnlistTransaction(Transaction.Current);

								// Totals are rebuilt inside the transaction. The per-status
								// dictionary is never cleared, so Add would throw on a repeated
								// status key if a pair were processed twice.
								itemStockInfo.Value.ItemFreeStock = 0;

								//except quality status restricted by user
								foreach (string qualityStatusCode in shippableQualityStatusCodes)
								{
									// The free quantity is taken one quality status at a time, so
									// a reservation can later be made against a specific status.
									double freeQuantity = GetFreeQuantity(itemStockInfo.Value.TordeniaWhsCode, itemInfo.Key, qualityStatusCode);
									itemStockInfo.Value.ItemFreeStockByQualityStatus.Add(qualityStatusCode, freeQuantity);
									itemStockInfo.Value.ItemFreeStock += freeQuantity;
								}

								//goes through the item & customer reconds, and determines where there is space for reservation
								//by taking priority into account
								foreach (var itemCust in itemStockInfo.Value.CustomerAndMinimumQuantity)
								{
									// Customers are handled in the dictionary's enumeration order,
									// and each reservation reduces the free stock left for the
									// next customer.
									if (!AdjustLockedQuantityByCustomerStockLevel(itemInfo.Value, itemStockInfo.Value, itemCust.Key, itemCust.Value, shippableQualityStatusCodes))
									{
										s_log.WarnFormat("There is not enough free stock from item '{0}' to reserve the full quantity of {3} for the customer '{1}' in the warehouse '{2}'.", itemInfo.Key, itemCust.Key, itemStockInfo.Key, itemCust.Value);
									}
								}

								transaction.Complete();
							}
						}
					}
				}
                else
                {
					s_log.WarnFormat("There are no Minimum Customer Stock Level settings in the database.");
                }
			}
			catch (Exception ex)
			{
				// Any failure is logged and swallowed; the caller gets no signal.
				s_log.Error("", ex);
			}
		}

		/// <summary>
		/// Collects all item stock and locking files to a dictionary / item -  warehouse hierarchy/ as an object
		/// </summary>
		/// <param name="allMinCustStockLevels"></param>
		private void PrepareItemStockAndLockingInfo(List<TordeniaMinimumCustomerStockLevel> allMinCustStockLevels)
		{
			TordeniaOseWarehouseProvider tordeniaOseWhsProvider = new TordeniaOseWarehouseProvider(Connection);
			TordeniaItemAllConnectionsProvider tordeniaItemAllConnectionsProvider = new TordeniaItemAllConnectionsProvider(Connection);

			// Item and business partner info are loaded in bulk for the distinct codes to avoid a
			// lookup per rule.
			var allItemCodesInValidMinCustStockLevels = new List<string>(allMinCustStockLevels.Select(x => x.ItemCode).Distinct());
			TordeniaDictionary<string, TordeniaItemInfo> items = tordeniaItemAllConnectionsProvider.GetCachedItemInfoInDictionary(allItemCodesInValidMinCustStockLevels);

			var allBpCardCodesInValidMinCustStockLevels = new List<string>(allMinCustStockLevels.Select(x => x.CardCode).Distinct());
			m_businessPartnerInfo = TordeniaBusinessPartnerProvider.GetBusinessPartnerInfos(allBpCardCodesInValidMinCustStockLevels, Connection);

			foreach (TordeniaMinimumCustomerStockLevel rule in allMinCustStockLevels)
			{
				TordeniaBusinessPartnerInfo crd;
				m_businessPartnerInfo.TryGetValue(rule.CardCode, out crd);

				// Rules with a zero or negative quantity, an unknown partner or an inactive
				// partner are skipped.
				if (rule.Quantity > 0 && crd != null && Fensanix.Sbo.Logex.Data.Common.Providers.TordeniaBusinessPartnerProviderCommon.IsBusinessPartnerCurrentlyActive(crd))
				{
					//find item stock and locking info by item code or create new
					ItemStockAndLockingInfo itemStoInfo;
					if (!m_itemStockAndLockingInfo.TryGetValue(rule.ItemCode, out itemStoInfo))
					{
						itemStoInfo = new ItemStockAndLockingInfo();
						if (items.TryGetValue(rule.ItemCode, out itemStoInfo.ItemInfo))
						{
							// Reservations are always made at item level.
							itemStoInfo.Lockinglevel = TordeniaInventoryLockingLevel.ItemQuality;
						}
						else
						{
							// An item without item info aborts the whole preparation and the run.
							throw new FensanixException("PrepareItemStockAndLockingInfo function - TordeniaItemInfo cannot be found for Item: '" + rule.ItemCode + "'");
						}
						m_itemStockAndLockingInfo.Add(rule.ItemCode, itemStoInfo);
					}

					//find item stock info by SBO warehouse code or create new
					ItemStockInfoOnWarehouse itemStoInfoOnWhs;
					if (!itemStoInfo.ItemStockInfoOnWhs.TryGetValue(rule.SboWhsCode, out itemStoInfoOnWhs))
					{
						itemStoInfoOnWhs = new ItemStockInfoOnWarehouse();
						// The Tordenia warehouse code is resolved once per SBO warehouse and cached.
						itemStoInfoOnWhs.TordeniaWhsCode = tordeniaOseWhsProvider.GetTordeniaWarehouseCodeForSboWarehouse(rule.SboWhsCode, true);
						itemStoInfo.ItemStockInfoOnWhs.Add(rule.SboWhsCode, itemStoInfoOnWhs);
					}

					// Add throws on a duplicate card code for the same item and warehouse, so two
					// rules like that stop the run.
					itemStoInfoOnWhs.CustomerAndMinimumQuantity.Add(rule.CardCode, rule.Quantity);
				}
			}
		}

		/// <summary>
		/// Gets the free quantity of an item in the warehouse in the relation of quality status. 
		/// </summary>
		/// <param name="tordeniaWhsCode"></param>
		/// <param name="itemCode"></param>
		private double GetFreeQuantity(string tordeniaWhsCode, string itemCode, string qualityStatusCode)
		{
			List<string> selectedQualityStatusCodes;

			TordeniaQualityStatusProvider qualityStatusProvider = new TordeniaQualityStatusProvider(Connection);
			// A null status means all shippable statuses at once; the caller always passes a
			// single code.
			if (qualityStatusCode == null)
			{
				selectedQualityStatusCodes = new List<string>(qualityStatusProvider.GetQualityStatusesCanBeShippedAsCollection());
			}
			else
			{
				selectedQualityStatusCodes = new List<string>();
				selectedQualityStatusCodes.Add(qualityStatusCode);
			}

			// Lost-and-found and disallowed locations are excluded, so only stock that can be
			// reserved is counted.
			var freeStockParams = new GetFreeStockParams
			{
				TordeniaWarehouseCode = tordeniaWhsCode,
				ItemCode = itemCode,
				QualityStatusCodes = selectedQualityStatusCodes,
				ExcludeLostAndFound = true,
				ExcludeDisallowedLocations = true
			};

			TordeniaInventoryProvider inventoryProvider = new Fensanix.Sbo.Logex.Data.Providers.TordeniaInventoryProvider(Connection);
			return inventoryProvider.GetFreeQuantity(freeStockParams);
		}

		/// <summary>
		/// Goes through the item & customer reconds, and determines where there is space for reservation by taking priority into account
		/// </summary>
		/// <param name="itemStockLockingInfo"></param>
		/// <param name="itemStockInfoOnWarehouse">Stores changed values in the structure</param>
		/// <param name="cardCode"></param>
		/// <param name="quantity"></param>
		/// <param name="qualityStatusCodes"></param>
		/// <returns></returns>
		private bool AdjustLockedQuantityByCustomerStockLevel(ItemStockAndLockingInfo itemStockLockingInfo,
            ItemStockInfoOnWarehouse itemStockInfoOnWarehouse,
            string cardCode,
            double quantity,
            List<string> qualityStatusCodes)
		{
			List<TordeniaInventoryLockingDetail> existingLockingDetails = new List<TordeniaInventoryLockingDetail>();
			TordeniaInventoryLockingDetailProvider invLockingDetailProv = new TordeniaInventoryLockingDetailProvider(Connection);

			// Fetches the customer's lockings for the item; only plain reserved item-level ones in
			// this warehouse are reused.
			using (CollectionWithDispose<TordeniaInventoryLockingDetail> cols = invLockingDetailProv.GetInventoryLockingDetailsByCustomer(itemStockLockingInfo.ItemInfo.ItemCode, cardCode, null, true))
			{
				//goes through existing lockings filtered by item and customer 
				foreach (TordeniaInventoryLockingDetail existingLocking in cols)
				{
					if (IsRightLockingRecord(existingLocking, itemStockInfoOnWarehouse.TordeniaWhsCode, itemStockLockingInfo.Lockinglevel))
					{
						existingLockingDetails.Add(existingLocking);
					}
				}
			}

			//Finds out if the locked quantities satisfies min cust stock levels for the item
			double lockedQuantitiesByCustomerAndItem = existingLockingDetails.Sum(x => x.Quantity);
			if (lockedQuantitiesByCustomerAndItem >= quantity)
			{
				return true;
			}

			//not enough quantity is reserved so far -> reservation step by step if there is free quantity 
			if( existingLockingDetails.Count > 0 && lockedQuantitiesByCustomerAndItem < quantity)
			{
				// The customer's shortfall is computed by subtracting all shippable locks first.
				quantity -= existingLockingDetails.Where(x => itemStockInfoOnWarehouse.ItemFreeStockByQualityStatus.ContainsKey(x.QualityStatusCode)).Sum(x => x.Quantity);

				// Adjust already reserved items
				foreach (TordeniaInventoryLockingDetail property in existingLockingDetails)
				{
					// Only adjust existing lockings whose quality status is shippable
					if (itemStockInfoOnWarehouse.ItemFreeStockByQualityStatus.ContainsKey(property.QualityStatusCode))
					{
						// Example: target 10, locks 4 and 3 leave 3 remaining, which tops up
						// the first lock from that status's free stock.


						// The top-up is capped at the free stock of that lock's quality status.
						double qtyToReserve = Math.Min(quantity, itemStockInfoOnWarehouse.ItemFreeStockByQualityStatus[property.QualityStatusCode]);
						if (qtyToReserve > 0)
						{
							// The weight is recalculated from the new piece quantity so both units
							// stay consistent.
							invLockingDetailProv.UpdateLockingQuantities(property.InternalKey, property.Quantity + qtyToReserve,
											TordeniaItemAllConnectionsProvider.CalculateWeightFromPieces(property.Quantity + qtyToReserve, itemStockLockingInfo.ItemInfo), Connection.InternalKeySboUser);

							itemStockInfoOnWarehouse.ItemFreeStock -= qtyToReserve;
							itemStockInfoOnWarehouse.ItemFreeStockByQualityStatus[property.QualityStatusCode] -= qtyToReserve;
							quantity -= qtyToReserve;
						}
						//there is no need for further reservations in this warehouse
						if (quantity == 0)
						{
							return true;
						}
					}
				}
			}



            // Add an extra locking of the same item to the same customer
            foreach (string qualityStatusCode in qualityStatusCodes)
			{
				// Only adjust locked quantities where the quality status has enough free stock
				if (itemStockInfoOnWarehouse.ItemFreeStockByQualityStatus.ContainsKey(qualityStatusCode))
				{
					// Example: 5 still needed, status A has 3 free and B has 4 free; A is locked
					// for 3 and B for 2.
					double qtyToReserve = Math.Min(quantity, itemStockInfoOnWarehouse.ItemFreeStockByQualityStatus[qualityStatusCode]);
					if (qtyToReserve > 0)
					{

						TordeniaBusinessPartnerInfo crd;
						m_businessPartnerInfo.TryGetValue(cardCode, out crd);

						TordeniaInventoryLockingDetail lockingDetails = invLockingDetailProv.GetNewBO();

						lockingDetails.ItemCode = itemStockLockingInfo.ItemInfo.ItemCode;
						lockingDetails.CardCode = cardCode;
						lockingDetails.CardName = crd?.CardName;
						lockingDetails.TordeniaWhsCode = itemStockInfoOnWarehouse.TordeniaWhsCode;
						lockingDetails.InventoryLockingLevel = itemStockLockingInfo.Lockinglevel;
						lockingDetails.InventoryLockStatusCode = "RESERVED";
						lockingDetails.QualityStatusCode = qualityStatusCode;

						lockingDetails.Quantity = qtyToReserve;
						lockingDetails.QuantityUom2 = Fensanix.Sbo.Logex.Data.Providers.TordeniaItemAllConnectionsProvider.CalculateWeightFromPieces(qtyToReserve, itemStockLockingInfo.ItemInfo);

						itemStockInfoOnWarehouse.ItemFreeStock -= qtyToReserve;
						itemStockInfoOnWarehouse.ItemFreeStockByQualityStatus[qualityStatusCode] -= qtyToReserve;
						quantity -= qtyToReserve;

						// The in-memory free stock is reduced before the save so later customers
						// in this warehouse see the reduced amount.
						invLockingDetailProv.AddBO(lockingDetails);

						//there is no need for further reservations in this warehouse
						if (quantity == 0)
						{
							return true;
						}
					}
				}
			}
			//if theter is quantity that could not be reserved because of the lack of the free stock, it is put to the warning log
			if (quantity > 0)
				return false;
			else
				return true;
		}

		/// <summary>
		/// Figures out whether an existing locking detail is suitable to customer stock level reservation.
		/// </summary>
		/// <param name="lockingDetails"></param>
		/// <param name="tordeniaWhsCode"></param>
		/// <param name="InventoryLockingLevel"></param>
		/// <returns></returns>
		private static bool IsRightLockingRecord(TordeniaInventoryLockingDetail lockingDetails, string tordeniaWhsCode, TordeniaInventoryLockingLevel InventoryLockingLevel)
		{
			// Only free-standing reserved locks qualify: no base document, not a system lock, and
			// not tied to a batch, logistic unit, serial number or storage location.
			return (lockingDetails.TordeniaWhsCode == tordeniaWhsCode &&
				lockingDetails.InventoryLockingLevel == InventoryLockingLevel &&
				string.IsNullOrEmpty(lockingDetails.BaseType) &&
				lockingDetails.InventoryLockStatusCode == "RESERVED" &&
				!lockingDetails.IsSystem &&
				!lockingDetails.ItemTransactionalInfoKey.HasValue &&
				!lockingDetails.LogisticUnitIdentKey.HasValue &&
				string.IsNullOrEmpty(lockingDetails.SerialNumber) &&
				string.IsNullOrEmpty(lockingDetails.StorageLocationCode));
		}
	}
}
