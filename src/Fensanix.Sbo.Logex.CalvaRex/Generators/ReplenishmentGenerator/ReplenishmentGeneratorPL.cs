/*
 * Generates replenishment move orders for a warehouse. It first closes the move orders listed by a
 * configured view. It then creates move orders from rack bulk to rack pick, from rack pick to
 * dynamic locations, from rack pick to production docks, and from a source warehouse into rack
 * pick locations. CreateReplenishOrders runs these steps in a fixed order, and GetGeneralData must
 * come first because it fills the location-type map that the rack steps use to check and filter
 * source locations. Each step reads candidate rows from a configurable query and loads free stock
 * in first-expired-first-out order. It subtracts quantities already on open move order lines, then
 * builds each move order inside its own transaction scope, so a logged failure leaves the other
 * orders committed.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Transactions;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Generators.ReplenishmentGenerators;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Data.SearchObjects;
using Fensanix.Sbo.Logex.Data.SearchParams;
using Fensanix.Sbo.Logex.Data.ViewObjects;
using Fensanix.Sbo.Logex.CalvaRex.DataObjects;
using Fensanix.Sbo.Logex.CalvaRex.Providers;
using Fensanix.Sbo.Logex.CalvaRex.ViewObjects.Definitions.Views;

namespace Fensanix.Sbo.Logex.CalvaRex.Generators.ReplenishmentGenerator
{
	/// <summary>
	/// Every method reads Connection, so an instance built with the parameterless constructor needs
	/// Connection assigned before CreateReplenishOrders is called.
	/// </summary>
	public class ReplenishmentGeneratorPL : SboProvider, IReplenishmentGenerator
	{
		private static readonly ILog s_log = LogProvider.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// Maps a location type code such as "RACK_PICK" to the location codes of that type, filled
		/// by GetGeneralData. A missing key means no location of that type exists, and the rack
		/// steps return early on it.
		/// </summary>
		private TordeniaDictionary<string, List<string>> m_listOfLocationsPerLocationType = new TordeniaDictionary<string, List<string>>();

		public ReplenishmentGeneratorPL()
		{
		}

		public ReplenishmentGeneratorPL(SboConnection conn)
		{
			Connection = conn;
		}

		/// <summary>
		/// Extension codes for the generator. The part after the dot matches the parameter codes
		/// that the generator methods pass to TordeniaParameterValueProvider.
		/// </summary>
		public static class IDs
		{
			public const String ExtCode = "PL_RPGE";
			public const String ExtOpenMoveOrdersToBeClosed = "PL_RPGE.PL_ROMOC";
			public const String ExtRackBulkToRackPickLocation = "PL_RPGE.PL_RRBRP";
			public const String ExtRackPickToDynamicPickLocation = "PL_RPGE.PL_RRPDN";
			public const String ExtRackPickToProduction = "PL_RPGE.PL_RRPTP";
			public const String ExtConsignmentStock = "PL_RPGE.PL_ROCS";
			public const String ExtMainTordeniaWhs = "PL_RPGE.PL_MPWHS";
			public const String ExtConsignmentWhs = "PL_RPGE.PL_CWHS";
		}

		public static class Grouping
		{
			public const String General = "General";
		}

		/// <summary>
		/// The order matters: the location map must be filled before the rack steps check it, and
		/// closing runs before any new quantities are computed. The three rack steps and the source
		/// warehouse step each read open move order lines afresh, so they see orders saved by
		/// earlier steps.
		/// </summary>
		public void CreateReplenishOrders(TordeniaDictionary<string, TordeniaParameterValue> parameters, List<string> locationCodes)
		{
			GetGeneralData(parameters);

			CloseMoveOrders(parameters, locationCodes);

			CreateMoveOrdersFromRackBulkToRackPick(parameters, locationCodes);
			CreateMoveOrdersFromRackPickToDynamic(parameters, locationCodes);
			CreateMoveOrdersFromRackPickToProductionArea(parameters, locationCodes);

			CreateMoveOrdersFromConsignment(parameters, locationCodes);
		}

		private void CreateMoveOrdersFromRackBulkToRackPick(TordeniaDictionary<string, TordeniaParameterValue> parameters, List<string> locationCodes)
		{
			s_log.Info("Start CreateMoveOrdersFromRackBulkToRackPick()");

			// Both the source type and the destination type must have at least one location,
			// otherwise there is nothing to move from or into.
			if (!m_listOfLocationsPerLocationType.ContainsKey("RACK_BULK"))
			{
				s_log.Info("No locations found for location type 'RACK_BULK'. So no move orders can be created for the rack pick area.");
				return;
			}

			if (!m_listOfLocationsPerLocationType.ContainsKey("RACK_PICK"))
			{
				s_log.Info("No locations found for location type 'RACK_PICK'. So no move orders can be created.");
				return;
			}

			// The parameter value is the name of the view that lists rack pick locations needing
			// stock. The literal is the fallback when the parameter is absent.
			String replenishLocationsQuery = TordeniaParameterValueProvider.GetParameterValue<String>(parameters, "PL_RRBRP", "TORDENIA_PL_RACK_BULK_TO_RACK_PICK");
			String destinationLocationType = "RACK_PICK";
			String sourceLocationType = "RACK_BULK";
			ReplenishLocations(parameters, replenishLocationsQuery, destinationLocationType, sourceLocationType);

			s_log.Info("Stop CreateMoveOrdersFromRackBulkToRackPick()");
		}
		
		private void CreateMoveOrdersFromRackPickToDynamic(TordeniaDictionary<string, TordeniaParameterValue> parameters, List<string> locationCodes)
		{
			s_log.Info("Start CreateMoveOrdersFromRackPickToDynamic()");

			// Same guard as the bulk step, with rack pick now as the source and dynamic as the
			// destination.
			if (!m_listOfLocationsPerLocationType.ContainsKey("RACK_PICK"))
			{
				s_log.Info("No locations found for location type 'RACK_PICK'. So no move orders can be created for the dynamic area.");
				return;
			}

			if (!m_listOfLocationsPerLocationType.ContainsKey("DYNAMIC"))
			{
				s_log.Info("No locations found for location type 'DYNAMIC'. So no move orders can be created.");
				return;
			}

			String replenishLocationsQuery = TordeniaParameterValueProvider.GetParameterValue<String>(parameters, "PL_RRPDN", "TORDENIA_PL_RACK_PICK_TO_DYNAMIC_PICK");
			String destinationLocationType = "DYNAMIC";
			String sourceLocationType = "RACK_PICK";
			
			ReplenishLocations(parameters, replenishLocationsQuery, destinationLocationType, sourceLocationType);

			s_log.Info("End  CreateMoveOrdersFromRackPickToDynamic()");
		}

		/// <summary>
		/// Fills destination locations of one type from free stock on locations of another type,
		/// all within the main warehouse. The first pass groups the view rows per item. The second
		/// pass walks each item's free stock cursor once across all of that item's destination
		/// locations, so stock taken for one location is no longer offered to the next.
		/// </summary>
		private void ReplenishLocations(TordeniaDictionary<String, TordeniaParameterValue> parameters, String replenishLocationsView, String destinationLocationType, String sourceLocationType)
		{
			// Both the source and destination side of every move order created here use this
			// warehouse, falling back to "WH01".
			String mainTordeniaWhsCode = TordeniaParameterValueProvider.GetParameterValue<String>(parameters, "PL_MPWHS", "WH01");
			String replenishmentLocationsQuery = SboCommands.GetQueryGetLocationsToReplenish(replenishLocationsView, Connection.DbTool);
			var allNeededReplenishment = new TordeniaDictionary<String, List<ReplenishInfo>>();
			Collection<String> itemCodes = new Collection<String>();
			TordeniaMoveOrderProvider moveOrderProvider = new TordeniaMoveOrderProvider(Connection);
			TordeniaItemAllConnectionsProvider itemConnectionsProvider = new TordeniaItemAllConnectionsProvider(Connection);
			TordeniaQualityStatusProvider qsProvider = new TordeniaQualityStatusProvider(Connection);
			TordeniaInventoryProvider tordeniaInvProvider = new TordeniaInventoryProvider(Connection);

			using (TordeniaPLReplenishLocationsView locationsToReplLocs = SboRecordsetHelper.RunQuery<TordeniaPLReplenishLocationsView>(s_log, replenishmentLocationsQuery, Connection))
			{
				// An empty view means nothing needs replenishment, and the later queries on an
				// empty item list are skipped.
				if (locationsToReplLocs.EoF)
				{
					return;
				}

				while (!locationsToReplLocs.EoF)
				{
					String itemCode = locationsToReplLocs.ItemCode;
					String location = locationsToReplLocs.Location;
					Double quantity = locationsToReplLocs.Quantity;
					Double minQuantity = locationsToReplLocs.MinQuantity;
					Double replenishQuantity = locationsToReplLocs.ReplenishQuantity;
					Double quantityOnMoveOrders = locationsToReplLocs.QuantityOnMoveOrders;
					// itemCodes keeps each item once, in first-seen order, for the batch queries
					// that follow. allNeededReplenishment keeps every location row under its item.
					if (!itemCodes.Contains(itemCode))
					{
						itemCodes.Add(itemCode);
					}

					if (!allNeededReplenishment.ContainsKey(itemCode))
					{
						allNeededReplenishment.Add(itemCode, new List<ReplenishInfo>());
					}

					allNeededReplenishment[itemCode].Add(new ReplenishInfo()
					{
						Location = location,
						MinQuantity = minQuantity,
						ReplenishQuantity = replenishQuantity,
						Quantity = quantity,
						QuantityOnMoveOrders = quantityOnMoveOrders
					});

					locationsToReplLocs.MoveNext();
				}
			}

			// Open lines are read for every source location of the given type in any warehouse
			// (null). They are used to reduce the free quantity per location.
			List<PLMoveOrderLine> allOpenMoveOrdersInfo = GetMoveOrderLinesForItemsAtLocationType(itemCodes, sourceLocationType, null, Connection.DbTool);

			TordeniaDictionary<string, TordeniaItemInfo> itemConnections = itemConnectionsProvider.GetCachedItemInfoInDictionary(itemCodes);

			foreach (var neededRepl in allNeededReplenishment)
			{
				String itemCode = neededRepl.Key;
				List<ReplenishInfo> replenishLocations = neededRepl.Value;
				// The free stock query is rebuilt per item, restricted to shippable quality
				// statuses and ordered FEFO.
				GetFreeStockParams sparam = GetFreeStockByStorLocParams(qsProvider, itemCode, mainTordeniaWhsCode);
				
				using (TordeniaGetFreeStockDetailView availableFreeStock = tordeniaInvProvider.GetFreeStock<TordeniaGetFreeStockDetailView>(sparam))
				{
					// This can move the cursor past rows whose stock is fully claimed by open move
					// orders. It leaves storageQuantity at the free amount of the first usable
					// row, or at a value of zero or less when the cursor hits the end.
					Decimal storageQuantity = GetFreeStockQuantity(availableFreeStock, itemCode, allOpenMoveOrdersInfo);

					if (availableFreeStock.EoF)
					{
						continue;
					}

					foreach (var replenish in replenishLocations)
					{
						// The cursor is shared by all locations of this item. Once it is
						// exhausted, the remaining locations of the item get no move order.
						if (availableFreeStock.EoF)
						{
							break;
						}

						// A location is skipped when its stock plus the quantity already on its
						// way is at least the minimum. Example: min 50, quantity 30, on move
						// orders 20 means no replenishment.
						if ((replenish.MinQuantity) <= replenish.Quantity + replenish.QuantityOnMoveOrders)
							continue;

						try
						{
							// Each destination location gets its own transaction. If anything
							// throws, Complete is never reached and that move order is rolled
							// back, while the catch logs it and continues with the next location.
							using (var ts = TordeniaDbConnection.GetNewTransactionScope())
							{
								// The connection has to join the ambient transaction created by
								// the scope, or the save below would not be covered by it.
								Connection.EnlistTransaction(Transaction.Current);

								using (TordeniaMoveOrder moveOrder = moveOrderProvider.GetNewBO())
								{
									moveOrder.ToTordeniaWhsCode = mainTordeniaWhsCode;
									moveOrder.DueDate = System.DateTime.Now;
									moveOrder.FromTordeniaWhsCode = mainTordeniaWhsCode;
									moveOrder.MoveOrderType = TordeniaMoveOrderType.Replenish;

									String destinationStorLoc = replenish.Location;
	
									Double quantity = replenish.MinQuantity - replenish.Quantity - replenish.QuantityOnMoveOrders;
									double replQuantity = replenish.ReplenishQuantity;
									// Rounds the shortfall up to whole multiples of
									// ReplenishQuantity. Example: min 50, on hand 12, on move
									// orders 8 gives a shortfall of 30; with ReplenishQuantity 20
									// this becomes 40. If ReplenishQuantity is zero or negative
									// the shortfall is not rounded and nothing is moved.
									while (replenish.ReplenishQuantity > 0 && replQuantity < quantity)
									{
										replQuantity = replQuantity + replenish.ReplenishQuantity;
									}
									double repingQuantity = replQuantity;

									// Consumes free stock rows until the rounded quantity is
									// covered or the rows run out. Rows on locations outside the
									// source type are skipped. A row on a source location yields
									// one line per pass, and the cursor advances only when that
									// row's remaining free quantity drops to zero.
									while (!availableFreeStock.EoF)
									{
										if (m_listOfLocationsPerLocationType[sourceLocationType].Contains(availableFreeStock.StorageLocation))
										{
											// The line quantity is the smaller of what is still
											// needed and what this row still has free. Example:
											// needed 40, row free 25 gives a 25 line, leaving 15
											// needed and 0 on the row, so the next row is used.
											Double lineQuantity = Math.Min(repingQuantity, Convert.ToDouble(storageQuantity));
											TordeniaMoveOrderLine newMoveOrderLine = AddNewMoveOrderLineGeneral(moveOrder, moveOrderProvider, itemConnections[itemCode], availableFreeStock, destinationStorLoc, ref lineQuantity);
											if (newMoveOrderLine != null)
											{
												repingQuantity = repingQuantity - newMoveOrderLine.Quantity;
												// storageQuantity is kept in decimal and carries
												// over to the next destination location, so a partly
												// used row offers only its remainder there.
												storageQuantity = storageQuantity - Convert.ToDecimal(newMoveOrderLine.Quantity);
											}
										}
										else
										{
											availableFreeStock.MoveNext();
											// After moving to another row, its free quantity must
											// be recomputed. GetFreeStockQuantity may also skip
											// further rows that have no free quantity.
											storageQuantity = GetFreeStockQuantity(availableFreeStock, itemCode, allOpenMoveOrdersInfo);
											if (availableFreeStock.EoF)
											{
												break;
											}
										}

										if (repingQuantity <= 0)
											break;
										if (storageQuantity <= decimal.Zero)
										{
											availableFreeStock.MoveNext();
											storageQuantity = GetFreeStockQuantity(availableFreeStock, itemCode, allOpenMoveOrdersInfo);
											if (availableFreeStock.EoF)
											{
												break;
											}
										}
									}

									// if there are new move order lines
									if (moveOrder.Lines.Count > 0)
									{
										moveOrderProvider.AddBO(moveOrder);
									}
								}

								ts.Complete();
							}
						}
						catch (Exception ex)
						{
							s_log.Error(ex);
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns one entry per open move order line for the given items, carrying item, source
		/// location and open quantity. sourceLocationType and sourceTordeniaWhs narrow the query
		/// and are passed as null by callers that do not filter on them.
		/// </summary>
		private List<PLMoveOrderLine> GetMoveOrderLinesForItemsAtLocationType(Collection<String> itemCodes, String sourceLocationType, String sourceTordeniaWhs, DbTool dbTool)
		{
			String query = SboCommands.GetMoveOrderLinesForItems(itemCodes, sourceLocationType, sourceTordeniaWhs, Connection.DbTool);
			var retVal = new List<PLMoveOrderLine>();
			
			using (var recordset = SboRecordsetHelper.RunQuery(s_log, query, Connection, null))
			{
				while (!recordset.EoF)
				{
					String itemCode = recordset.GetTypedValue<String>("ItemCode");
					String location = recordset.GetTypedValue<String>("SrcStorLocCode");
					Double qty = recordset.GetTypedValue<Double>("OpenQty");
					retVal.Add(new PLMoveOrderLine()
					{
						ItemCode = itemCode,
						SourceLocation = location,
						Quantity = qty
					});

					recordset.MoveNext();
				}
			}

			// An empty list is returned when no open lines exist, which makes every open-move
			// quantity sum to zero.
			return retVal;
		}

		/// <summary>
		/// The quantity left on the location after move orders are applied. 
		/// If this is less or equal to 0 then there are not enough products available. 
		/// If this is less or equal to 0 then it should go to the next free stock results to get droppped and retrieved from there.
		/// </summary>
		/// <param name="freeStock"></param>
		/// <param name="itemCode"></param>
		/// <param name="moveOrderLines"></param>
		/// <returns></returns>
		private Decimal GetFreeStockQuantity(TordeniaGetFreeStockDetailView freeStock, String itemCode, List<PLMoveOrderLine> moveOrderLines)
		{
			// -1 is returned for a cursor that is already at its end, so callers see a
			// non-positive amount and treat it as no stock.
			decimal retVal = -1;
			if (freeStock.EoF)
				return retVal;

			// Advances the cursor until a row has free quantity left after open move orders.
			// Example: row A has 10 with 10 on open lines, giving 0, so the cursor moves on; row B
			// has 6 with 2 open, giving 4, which is returned with the cursor left on B. If the end
			// is reached, the last non-positive value is returned.
			while (retVal <= decimal.Zero)
			{
				retVal = Convert.ToDecimal(freeStock.Quantity) - Convert.ToDecimal(GetMoveQuantityForItemAndLocation(itemCode, freeStock.StorageLocation, moveOrderLines));
				if (retVal <= Convert.ToDecimal(0))
				{
					freeStock.MoveNext();
				}
				if (freeStock.EoF)
					return retVal;
			}
			return retVal;
		}

		/// <summary>
		/// Sums the open quantity already claimed from one location for one item. The result is 0
		/// when no line matches.
		/// </summary>
		private double GetMoveQuantityForItemAndLocation(String itemCode, String location, List<PLMoveOrderLine> moveOrderLines)
		{
			return moveOrderLines.Where(x => (x.ItemCode == itemCode && x.SourceLocation == location))
				.Sum(x => x.Quantity);
		}

		/// <summary>
		/// Moves stock from a source warehouse into the rack pick locations that still need it.
		/// Each query row is one item, target warehouse, quantity and source warehouse. Unlike the
		/// rack steps, no location-type guard applies here, and destination locations come from
		/// GetStorageItems.
		/// </summary>
		private void CreateMoveOrdersFromConsignment(TordeniaDictionary<string, TordeniaParameterValue> parameters, List<string> locationCodes)
		{
			s_log.Info("Start CreateMoveOrdersFromConsignment() ");

			// The parameter values name the view with stock to move and the warehouse whose open
			// move orders reduce free stock, falling back to "WH02".
			String consignmentLocationsQuery = TordeniaParameterValueProvider.GetParameterValue<String>(parameters, "PL_ROCS", "TORDENIA_PL_CONSIGNMENT_STOCK");
			String consignmentWhs = TordeniaParameterValueProvider.GetParameterValue<String>(parameters, "PL_CWHS", "WH02");
			String replenishmentLocationsQuery = SboCommands.GetStockToMoveFromConsignment(consignmentLocationsQuery, Connection.DbTool);
			TordeniaMoveOrderProvider moveOrderProvider = new TordeniaMoveOrderProvider(Connection);
			TordeniaInventoryProvider tordeniaInvProvider = new TordeniaInventoryProvider(Connection);
			TordeniaQualityStatusProvider qsProvider = new TordeniaQualityStatusProvider(Connection);
			TordeniaItemAllConnectionsProvider itemConnectionsProvider = new TordeniaItemAllConnectionsProvider(Connection);
			Collection<String> itemCodes = new Collection<String>();

			using (ISboRecordset itemsToReplenish = SboRecordsetHelper.RunQuery(s_log, replenishmentLocationsQuery, Connection, null))
			{
				if (itemsToReplenish.EoF)
				{
					return;
				}

				while (!itemsToReplenish.EoF)
				{
					String itemCode = itemsToReplenish.GetTypedValue<String>("ItemCode");
					if (!itemCodes.Contains(itemCode))
					{
						itemCodes.Add(itemCode);
					}
					itemsToReplenish.MoveNext();
				}

				// The recordset is read twice. The first pass collects item codes for the batch
				// lookups, and the rewind lets the second pass create the orders.
				itemsToReplenish.MoveFirst();

				TordeniaDictionary<string, TordeniaItemInfo> itemConnections = itemConnectionsProvider.GetCachedItemInfoInDictionary(itemCodes);
				TordeniaDictionary<String, List<StorageItem>> storageItems = GetStorageItems(itemCodes);

				// Open lines are filtered by warehouse only, across all location types, so any
				// stock already claimed in that warehouse counts.
				List<PLMoveOrderLine> openMoveOrderLines = GetMoveOrderLinesForItemsAtLocationType(itemCodes, null, consignmentWhs, Connection.DbTool);

				while (!itemsToReplenish.EoF)
				{
					try
					{
						using (var ts = TordeniaDbConnection.GetNewTransactionScope())
						{
							Connection.EnlistTransaction(Transaction.Current);

							String itemCode = itemsToReplenish.GetTypedValue<String>("ItemCode");
							// The explicit MoveNext before each continue is required. continue
							// bypasses the MoveNext at the end of the loop, and without it the
							// same row would be processed forever.
							if (!storageItems.ContainsKey(itemCode))
							{
								s_log.InfoFormat("For item {0} there is no location found where the item needs to be stored", itemCode);
								itemsToReplenish.MoveNext();
								continue;
							}

							// When every rack pick location of the item has a replenish quantity
							// of zero, which GetStorageItems also uses for negative values, there
							// is no room to fill.
							if(storageItems[itemCode].Count(c => c.ReplenishQuantity > 0)==0)
							{
								s_log.InfoFormat("For item {0} there is no location found where the item can be added. This is probably because there are already move orders for this item.", itemCode);
								itemsToReplenish.MoveNext();
								continue;
							}

							String destinationTordeniaWhsCode = itemsToReplenish.GetTypedValue<String>("TordeniaWhsCode");
							Double quantity = itemsToReplenish.GetTypedValue<Double>("Quantity");
							String sourceTordeniaWhsCode = itemsToReplenish.GetTypedValue<String>("SourceTordeniaWhsCode");

							// The requested quantity is rounded up to full boxes before allocation
							// starts.
							quantity = CeilToNearestBoxQuantity(itemConnections[itemCode], quantity);

							using (TordeniaMoveOrder moveOrder = moveOrderProvider.GetNewBO())
							{
								moveOrder.ToTordeniaWhsCode = destinationTordeniaWhsCode;
								moveOrder.DueDate = System.DateTime.Now;
								moveOrder.FromTordeniaWhsCode = sourceTordeniaWhsCode;
								moveOrder.MoveOrderType = TordeniaMoveOrderType.Replenish;

								// Free stock is taken from the row's own source warehouse, not
								// from the warehouse named by the parameter.
								GetFreeStockParams sparam = GetFreeStockByStorLocParams(qsProvider, itemCode, sourceTordeniaWhsCode);

								decimal quantityLeft = Convert.ToDecimal(quantity);

								using (TordeniaGetFreeStockDetailView freeStock = tordeniaInvProvider.GetFreeStock<TordeniaGetFreeStockDetailView>(sparam))
								{
									while (!freeStock.EoF)
									{
										// Each free stock row is offered to every storage location
										// of the item in turn. A location takes at most its own
										// remaining need and what the row still has free, and the
										// line is recorded in openMoveOrderLines so later offers
										// see the row reduced.
										for (int i = 0; i < storageItems[itemCode].Count; i++)
										{
											StorageItem storageItem = storageItems[itemCode][i];
											AddNewMoveOrderLineConsignment(moveOrder, moveOrderProvider, itemConnections[itemCode], freeStock, storageItem.LocationCode, openMoveOrderLines, ref storageItem, ref quantityLeft);

											if (quantityLeft <= decimal.Zero)
											{
												break;
											}
										}

										if (quantityLeft <= Convert.ToDecimal(0))
											break;

										freeStock.MoveNext();
									}
								}

								// Any remainder is only logged. The lines already added are still
								// saved below.
								if (quantityLeft > Convert.ToDecimal(0))
								{
									s_log.InfoFormat("Not all quantity for item {0} can be replenished. {1} {2} cannot be replenished.", itemCode, quantityLeft, itemConnections[itemCode].InventoryUom);
								}

								// if there are new move order lines
								if (moveOrder.Lines.Count > 0)
								{
									moveOrderProvider.AddBO(moveOrder);
								}
							}

							ts.Complete();
						}
					}
					catch (Exception ex)
					{
						s_log.Error(ex);
					}

					itemsToReplenish.MoveNext();
				}
			}

			s_log.Info("End CreateMoveOrdersFromConsignment() ");
		}

		/// <summary>
		/// Rounds up to a whole number of boxes. Example: 23 with a box quantity of 10 gives
		/// ceil(2.3) × 10 = 30. A box quantity of 1 or less, or an item without one, leaves the
		/// quantity unchanged.
		/// </summary>
		private double CeilToNearestBoxQuantity(TordeniaItemInfo itemInfo, double quantityToMove)
		{
			double boxQuantity = GetBoxQuantity(itemInfo);

			if (boxQuantity > 1)
			{
				quantityToMove = Math.Ceiling(quantityToMove / boxQuantity) * boxQuantity;
			}

			return quantityToMove;
		}

		/// <summary>
		/// Builds, per item, the list of rack pick locations with how much each can still take. The
		/// location code is read from the ParentCode column, and items without any row are absent
		/// from the result.
		/// </summary>
		private TordeniaDictionary<String, List<StorageItem>> GetStorageItems(Collection<String> itemCodes)
		{
			var retVal = new TordeniaDictionary<String, List<StorageItem>>();

			string query = SboCommands.GetStorageLocationItems(itemCodes, "RACK_PICK", Connection.DbTool);

			using (ISboRecordset itemsToReplenish = SboRecordsetHelper.RunQuery(s_log, query, Connection, null))
			{
				while (!itemsToReplenish.EoF)
				{
					String itemCode = itemsToReplenish.GetTypedValue<String>("ItemCode");
					if (!retVal.ContainsKey(itemCode))
					{
						retVal.Add(itemCode, new List<StorageItem>());
					}

					StorageItem storage = new StorageItem();
					storage.ItemCode = itemCode;
					// Negative quantities from the query are clamped to zero, so a location never
					// claims a negative need.
					storage.ReplenishQuantity = (decimal)Math.Max(0, itemsToReplenish.GetTypedValue<Double>("NumberOfItemsToReplenish"));
					storage.LocationCode = itemsToReplenish.GetTypedValue<String>("ParentCode");
					retVal[itemCode].Add(storage);

					itemsToReplenish.MoveNext();
				}
			}

			return retVal;
		}

		private double GetBoxQuantity(TordeniaItemInfo itemInfo)
		{
			// An item with no box quantity counts as a box of 1, which disables rounding in
			// CeilToNearestBoxQuantity.
			return Fensanix.Sbo.Logex.CalvaRex.Providers.TordeniaGeneralProviderPL.GetBoxQuantity(itemInfo) ?? 1;
		}

		/// <summary>
		/// Creates one move order per query row, moving the row's quantity from rack pick locations
		/// in the main warehouse to the row's dock in the row's target warehouse.
		/// </summary>
		private void CreateMoveOrdersFromRackPickToProductionArea(TordeniaDictionary<string, TordeniaParameterValue> parameters, List<string> locationCodes)
		{
			s_log.Info("Start CreateMoveOrdersFromRackPickToProductionArea() ");
			
			if (!m_listOfLocationsPerLocationType.ContainsKey("RACK_PICK"))
			{
				s_log.Info("No locations found for location type 'RACK_PICK'. So no move orders can be created for the production area.");
				return;
			}

			string replenishmentLocationsQuery = TordeniaParameterValueProvider.GetParameterValue<String>(parameters, "PL_RRPTP", "TORDENIA_PL_RACK_PICK_TO_PRODUCTION");
			String mainTordeniaWhsCode = TordeniaParameterValueProvider.GetParameterValue<String>(parameters, "PL_MPWHS", "WH01");
			string queryToGetItemsToReplenish = SboCommands.GetStockToMoveFromRackPickToProduction(replenishmentLocationsQuery, Connection.DbTool);
			TordeniaMoveOrderProvider moveOrderProvider = new TordeniaMoveOrderProvider(Connection);
			TordeniaInventoryProvider tordeniaInvProvider = new TordeniaInventoryProvider(Connection);
			TordeniaQualityStatusProvider qsProvider = new TordeniaQualityStatusProvider(Connection);
			TordeniaItemAllConnectionsProvider itemConnectionsProvider = new TordeniaItemAllConnectionsProvider(Connection);
			Collection<string> itemCodes = new Collection<string>();

			using (ISboRecordset itemsToReplenish = SboRecordsetHelper.RunQuery(s_log, queryToGetItemsToReplenish, Connection, null))
			{
				if (itemsToReplenish.EoF)
				{
					return;
				}

				while (!itemsToReplenish.EoF)
				{
					String itemCode = itemsToReplenish.GetTypedValue<String>("ItemCode");
					if (!itemCodes.Contains(itemCode))
					{
						itemCodes.Add(itemCode);
					}

					itemsToReplenish.MoveNext();
				}

				itemsToReplenish.MoveFirst();

				TordeniaDictionary<string, TordeniaItemInfo> itemConnections = itemConnectionsProvider.GetCachedItemInfoInDictionary(itemCodes);

				// Open lines on rack pick locations in the main warehouse count as claimed stock.
				// New lines added below are appended to this list, so later rows for the same item
				// see less free stock.
				List<PLMoveOrderLine> openMoveOrderLines = GetMoveOrderLinesForItemsAtLocationType(itemCodes, "RACK_PICK", mainTordeniaWhsCode, Connection.DbTool);

				while (!itemsToReplenish.EoF)
				{
					try
					{
						using (var ts = TordeniaDbConnection.GetNewTransactionScope())
						{
							Connection.EnlistTransaction(Transaction.Current);

							string itemCode = itemsToReplenish.GetTypedValue<string>("ItemCode");
							String destinationLocationCode = itemsToReplenish.GetTypedValue<string>("DockCode");
							String destinationTordeniaWhsCode = itemsToReplenish.GetTypedValue<string>("TordeniaWhsCode");
							Double repingQuantity = itemsToReplenish.GetTypedValue<double>("Quantity");
							
							using (TordeniaMoveOrder moveOrder = moveOrderProvider.GetNewBO())
							{
								moveOrder.ToTordeniaWhsCode = destinationTordeniaWhsCode;
								moveOrder.DueDate = System.DateTime.Now;
								moveOrder.FromTordeniaWhsCode = mainTordeniaWhsCode;
								moveOrder.MoveOrderType = TordeniaMoveOrderType.Replenish;

								GetFreeStockParams sparam = GetFreeStockByStorLocParams(qsProvider, itemCode, mainTordeniaWhsCode);
	
								decimal neededQuantity = Convert.ToDecimal(repingQuantity);

								using (TordeniaGetFreeStockDetailView freeStock = tordeniaInvProvider.GetFreeStock<TordeniaGetFreeStockDetailView>(sparam))
								{
									while (!freeStock.EoF)
									{
										// Free stock rows on other location types are passed over.
										// Only rack pick stock feeds the production docks.
										if (m_listOfLocationsPerLocationType["RACK_PICK"].Contains(freeStock.StorageLocation))
										{
											// Each call reduces neededQuantity by the line it
											// adds. A row that is fully claimed adds nothing and
											// leaves the amount unchanged.
											AddNewMoveOrderLineRackPickPRD(moveOrder, moveOrderProvider, itemConnections[itemCode], freeStock, destinationLocationCode, openMoveOrderLines, ref neededQuantity);
										}

										if (neededQuantity <= Convert.ToDecimal(0))
											break;

										freeStock.MoveNext();
									}
								}

								if (neededQuantity > Convert.ToDecimal(0))
								{
									s_log.InfoFormat("Not all quantity for item {0} can be replenished. {1} {2} cannot be replenished.", itemCode, neededQuantity, itemConnections[itemCode].InventoryUom);
								}

								// if there are new move order lines
								if (moveOrder.Lines.Count > 0)
								{
									moveOrderProvider.AddBO(moveOrder);
								}
							}

							ts.Complete();
						}
					}
					catch (Exception ex)
					{
						s_log.Error(ex);
					}

					itemsToReplenish.MoveNext();
				}
			}

			s_log.Info("End CreateMoveOrdersFromRackPickToProductionArea() ");
		}

		/// <summary>
		/// Builds the free stock request used by all steps: detail level rows for one item in one
		/// warehouse, only quality statuses that may be shipped, ordered FEFO so the stock that
		/// expires earliest is consumed first. Expiry is judged against the current time with the
		/// item's shelf life applied, and disallowed locations are excluded.
		/// </summary>
		private static GetFreeStockParams GetFreeStockByStorLocParams(TordeniaQualityStatusProvider qsProv, String itemCode, String tordeniaMainWhs)
		{
			GetFreeStockParams retVal = new GetFreeStockParams
							{
								GroupingLevel = InventoryGroupingLevel.Detail,
								QualityStatusCodes = qsProv.GetQualityStatusesCanBeShippedAsCollection(),
								ItemCode = itemCode,
								TordeniaWarehouseCode = tordeniaMainWhs,
								OrderBy = FreeStockOrderBy.FEFO,
								AddShelfLifeToDateToGetExpiredStock = true,
								DateToGetExpiredStock = DateTime.Now,
								ExcludeDisallowedLocations = true
							};
			return retVal;
		}

		/// <summary>
		/// The line quantity is bounded by the storage location's remaining need and the row's free
		/// quantity after open move orders, both in decimal. Example: need 24, row 30 with 10
		/// already open, giving 20, so 20 is moved and the need drops to 4.
		/// </summary>
		private TordeniaMoveOrderLine AddNewMoveOrderLineConsignment(TordeniaMoveOrder mo, TordeniaMoveOrderProvider moProv, TordeniaItemInfo itemInfo, TordeniaGetFreeStockDetailView freeStock, String destinationDock, List<PLMoveOrderLine> moveOrderLines, ref StorageItem storageItem, ref decimal quantity)
		{
			decimal availableQuantity = Convert.ToDecimal(freeStock.Quantity - GetMoveQuantityForItemAndLocation(itemInfo.ItemCode, freeStock.StorageLocation, moveOrderLines));
			decimal quantityToMove = Math.Min(storageItem.ReplenishQuantity, availableQuantity);

			// Zero or negative means the location is full or the row is used up. The caller then
			// simply tries the next location or row.
			if(quantityToMove <= decimal.Zero)
			{
				return null;
			}

			TordeniaMoveOrderLine result = moProv.GetNewAddedLine(mo);
			result.ItemCode = itemInfo.ItemCode;
			result.ItemDescription = itemInfo.Description;
			result.QualityStatusCode = freeStock.QualityStatusCode;
			result.Quantity = System.Convert.ToDouble(quantityToMove);
			quantity = quantity - quantityToMove;
			storageItem.ReplenishQuantity -= quantityToMove;
			// Recording the new line keeps availability correct for later calls on the same row
			// within this run.
			moveOrderLines.Add(new PLMoveOrderLine()
			{
				ItemCode = itemInfo.ItemCode,
				SourceLocation = freeStock.StorageLocation,
				Quantity = System.Convert.ToDouble(quantityToMove)
			});
			result.QuantityPerUom = 1;
			result.SourceLogisticUnitIdentKey = freeStock.LogUnitIdentKey;
			result.SourceStorageLocationCode = freeStock.StorageLocation;
			// The line points at the exact stock record through its logistic unit key, source
			// location and transactional info key, at detail level with one unit per UoM.
			result.StockLevel = TordeniaMoveOrderStockLevel.Detail;
			result.Uom = itemInfo.InventoryUom;
			result.ItemTransactionalInfoKey = freeStock.ItemTransactionalInfoKey;
			result.DestinationStorageLocationCode = destinationDock;
			return result;
		}

		/// <summary>
		/// Same allocation as the consignment variant, but the line quantity is bounded by the
		/// caller's remaining need instead of a storage location's need. The remaining need is
		/// reduced by reference.
		/// </summary>
		private TordeniaMoveOrderLine AddNewMoveOrderLineRackPickPRD(TordeniaMoveOrder mo, TordeniaMoveOrderProvider moProv, TordeniaItemInfo itemInfo, TordeniaGetFreeStockDetailView freeStock, String destinationDock, List<PLMoveOrderLine> moveOrderLines, ref Decimal quantity)
		{
			decimal availableQuantity = Convert.ToDecimal(freeStock.Quantity - GetMoveQuantityForItemAndLocation(itemInfo.ItemCode, freeStock.StorageLocation, moveOrderLines));
			decimal quantityToMove = Math.Min(quantity, availableQuantity);

			if (quantityToMove <= decimal.Zero)
			{
				return null;
			}

			TordeniaMoveOrderLine result = moProv.GetNewAddedLine(mo);
			result.ItemCode = itemInfo.ItemCode;
			result.ItemDescription = itemInfo.Description;
			result.QualityStatusCode = freeStock.QualityStatusCode;
			result.Quantity = System.Convert.ToDouble(quantityToMove);
			quantity = quantity - quantityToMove;
			moveOrderLines.Add(new PLMoveOrderLine()
			{
				ItemCode = itemInfo.ItemCode,
				SourceLocation = freeStock.StorageLocation,
				Quantity = System.Convert.ToDouble(quantityToMove)
			});
			result.QuantityPerUom = 1;
			result.SourceLogisticUnitIdentKey = freeStock.LogUnitIdentKey;
			result.SourceStorageLocationCode = freeStock.StorageLocation;
			result.StockLevel = TordeniaMoveOrderStockLevel.Detail;
			result.Uom = itemInfo.InventoryUom;
			result.ItemTransactionalInfoKey = freeStock.ItemTransactionalInfoKey;
			result.DestinationStorageLocationCode = destinationDock;
			return result;
		}


		/// <summary>
		/// The only variant that does not subtract open move orders or record the new line. The
		/// caller must pass a quantity already capped by the row's free amount, which
		/// ReplenishLocations does through storageQuantity.
		/// </summary>
		private TordeniaMoveOrderLine AddNewMoveOrderLineGeneral(TordeniaMoveOrder mo, TordeniaMoveOrderProvider moProv, TordeniaItemInfo itemInfo, TordeniaGetFreeStockDetailView freeStock, String destinationDock, ref Double quantity)
		{
			Double availableQuantity = freeStock.Quantity;
			Double quantityToMove = Math.Min(quantity, availableQuantity);

			// Returning null leaves the caller's quantity and counters unchanged.
			if (quantityToMove <= 0)
			{
				return null;
			}

			TordeniaMoveOrderLine result = moProv.GetNewAddedLine(mo);
			result.ItemCode = itemInfo.ItemCode;
			result.ItemDescription = itemInfo.Description;
			result.QualityStatusCode = freeStock.QualityStatusCode;
			result.Quantity = quantityToMove;
			quantity = quantity - quantityToMove;
			result.QuantityPerUom = 1;
			result.SourceLogisticUnitIdentKey = freeStock.LogUnitIdentKey;
			result.SourceStorageLocationCode = freeStock.StorageLocation;
			result.StockLevel = TordeniaMoveOrderStockLevel.Detail;
			result.Uom = itemInfo.InventoryUom;
			result.ItemTransactionalInfoKey = freeStock.ItemTransactionalInfoKey;
			result.DestinationStorageLocationCode = destinationDock;
			return result;
		}

		/// <summary>
		/// Fills the location-type map from all locations and their types. Each location code is
		/// appended under its type, and a type gets a key only when at least one location has it.
		/// </summary>
		private void GetGeneralData(TordeniaDictionary<string, TordeniaParameterValue> parameters)
		{
			string query = SboCommands.GetLocationsWithLocationTypes(Connection.DbTool);

			using (ISboRecordset locations = SboRecordsetHelper.RunQuery(s_log, query, Connection, null))
			{
				while (!locations.EoF)
				{
					String locationType = locations.GetTypedValue<String>("LocationType");
					String location = locations.GetTypedValue<String>("Code");
					if (!m_listOfLocationsPerLocationType.ContainsKey(locationType))
					{
						m_listOfLocationsPerLocationType.Add(locationType, new List<String>());
					}

					m_listOfLocationsPerLocationType[locationType].Add(location);

					locations.MoveNext();
				}
			}
		}

		/// <summary>
		/// Closes every move order returned by the configured view. Each one gets its own
		/// transaction, so a failure is logged and the loop continues with the next DocEntry.
		/// </summary>
		private void CloseMoveOrders(TordeniaDictionary<string,TordeniaParameterValue> parameters, List<string> locationCodes)
		{
			s_log.Info("Start CloseMoveOrders() ");

			String closeMoveOrdersView = TordeniaParameterValueProvider.GetParameterValue<String>(parameters, "PL_ROMOC", "TORDENIA_PL_REPLENISHMENT_CLOSE_MOVE_ORDERS");
			String queryToGetMoveOrdersToClose = SboCommands.GetQueryGetMoveOrdersToClose(closeMoveOrdersView, Connection.DbTool);

			TordeniaMoveOrderProvider prov = new TordeniaMoveOrderProvider(Connection);

			using (TordeniaPLReplenishmentCloseMoveOrdersView view = SboRecordsetHelper.RunQuery<TordeniaPLReplenishmentCloseMoveOrdersView>(s_log, queryToGetMoveOrdersToClose, Connection))
			{
				while (!view.EoF)
				{
					int docEntry = view.DocEntry;
					s_log.Info(string.Format("Closing move order {0}", docEntry));

					try
					{
						using (var ts = TordeniaDbConnection.GetNewTransactionScope())
						{
							Connection.EnlistTransaction(Transaction.Current);

							// The move order is loaded inside the scope so the read and the close
							// share one transaction. Complete is reached only if CloseDocument
							// does not throw.
							TordeniaMoveOrder moveOrder = prov.GetBO(docEntry);
							prov.CloseDocument(moveOrder);

							ts.Complete();
						}

						s_log.Info(string.Format("Closed move order {0}", docEntry));
					}
					catch (Exception ex)
					{
						s_log.Error(ex);
					}

					view.MoveNext();
				}
			}

			s_log.Info("Stop CloseMoveOrders() ");
		}
	}
}
