/*
 * Helps build pick list proposals from SBO stock and sales data. It finds or creates proposal
 * lines keyed on the base document line, item, batch key, quality status, unit of measure and
 * logistic unit. It also queries free stock with grouping and ordering rules, checks whether that
 * stock covers a quantity still to reserve, collects sales document references for a customer
 * address, and caches disallowed location codes. Every provider is built from the instance's
 * Connection, and the disallowed-location cache is a static set shared by all instances until
 * ClearDisallowedLocations resets it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Fensanix.Foundation;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Data.SearchObjects;
using Fensanix.Sbo.Logex.Data.SearchParams;
using Fensanix.Sbo.Logex.Data.ViewObjects;
using Fensanix.Sbo.Logex.CalvaRex.BusinessObjects;
using Fensanix.Sbo.Logex.CalvaRex.Providers;
using Validate = Fensanix.Foundation.Validate;

namespace Fensanix.Sbo.Logex.CalvaRex.Generators.PickListProposalGenerator
{
	public partial class PickListProposalHelperPL : SboProvider
	{
		#region Private Members

		/// <summary>
		/// Lazily filled cache of location codes read by GetDisallowedLocationsForOrderByLevelLUID.
		/// Because it is static, all instances and connections share one copy until
		/// ClearDisallowedLocations sets it back to null.
		/// </summary>
		private static HashSet<string> s_setOfDisallowedLocations;

		#endregion Private Members

		#region Public Members

		public event ProgressChangedEventHandler ProgressChanged;

		#endregion Public Members

		#region Ctor

		/// <summary>
		/// Connection is left unset here, and every method below builds its providers from
		/// this.Connection, so it must be assigned before any of them runs.
		/// </summary>
		public PickListProposalHelperPL()
		{
		}

		public PickListProposalHelperPL(TordeniaDbConnection conn)
		{
			this.Connection = conn;
		}

		#endregion Ctor
        
		/// <summary>
		/// Get line that holds the information about the moved quantity
		/// </summary>
		/// <param name="rsProv">Current PickListProvider</param>
		/// <param name="plProposal">PickList object</param>
		/// <param name="rs">Recordset that represents a stock</param>
		/// <param name="objType">Source document Type</param>
		/// <param name="docEntry">Source document DocEntry</param>
		/// <param name="lineNum">Source document LineNum</param>
		/// <param name="uom">UoM of the document</param>
		/// <param name="luid">LUID</param>
		private TordeniaPickListProposalLinePL GetProposalLineForLockedQuantity(TordeniaPickListProposalProviderPL rsProv,
			TordeniaPickListProposalPL plProposal, ISboRecordset rs,
			string objType, int docEntry, int lineNum,
			string itemCode, string uom,
			double quantityPerUom,
			int? luid, TordeniaItemInfo itemInfo)
		{
			// When the caller passes no item info, it is fetched through the cached lookup,
			// because the catch-weight branch below dereferences it.
			if (itemInfo == null)
			{
				var itemAllConnectionProvider = new TordeniaItemAllConnectionsProvider(this.Connection);
				itemInfo = itemAllConnectionProvider.GetCachedItemInfo(itemCode);
			}
			// Reuses the first existing line whose whole key matches, so repeated calls for the
			// same stock row and document line return one line instead of adding duplicates. The
			// key includes ForceBatch, so the same batch key with a different lock level yields a
			// separate line.
			foreach (var line in plProposal.Lines)
			{
				if (line.BaseEntry == docEntry
				    && line.BaseType == objType
				    && line.BaseLine == lineNum
				    && line.ItemCode == itemCode
				    && line.ItemTransactionalInfoKey == rs.GetTypedValue<int?>("ItemTransactionalInfoKey")
				    && line.QualityStatusCode == rs.GetTypedValue<string>("QualityStatusCode")
				    && line.Uom == uom
				    && line.QuantityPerUom == quantityPerUom
				    && line.ForceBatch == (rs.GetTypedValue<int?>("ItemTransactionalInfoKey") != null && 'Q'.ToString() != rs.GetTypedValue<string>("InvLockLevel"))
				    && line.LogisticUnitIdentKey == luid)
				{
					return line;
				}
			}
			// No match was found, so a fresh line is taken from the provider and stamped with
			// exactly the key values compared above. A later call with the same arguments
			// therefore finds it.
			var proposalLine = rsProv.GetNewAddedLine(plProposal);
			proposalLine.BaseType = objType;
			proposalLine.BaseEntry = docEntry;
			proposalLine.BaseLine = lineNum;
			proposalLine.ItemCode = itemCode;
			proposalLine.ItemTransactionalInfoKey = rs.GetTypedValue<int?>("ItemTransactionalInfoKey");
			proposalLine.QualityStatusCode = rs.GetTypedValue<string>("QualityStatusCode");
			proposalLine.Uom = uom;
			proposalLine.QuantityPerUom = quantityPerUom;
			// The new line takes its logistic unit from the luid argument, as the match above
			// compares against it.
			proposalLine.LogisticUnitIdentKey = luid;
			// Catch-weight lines start with a zero second-unit quantity and take the second unit
			// from the item master data.
			if (itemInfo.IsCatchWeightItem)
			{
				proposalLine.QuantityUom2 = 0;
				proposalLine.Uom2 = itemInfo.Uom2;
			}
			// ForceBatch is true only when the stock row carries an ItemTransactionalInfoKey and
			// its InvLockLevel is not "Q". For example, a key of 42 with a level of "Q" gives
			// false, while the same key with any other level gives true.
			proposalLine.ForceBatch = rs.GetTypedValue<int?>("ItemTransactionalInfoKey") != null && 'Q'.ToString() != rs.GetTypedValue<string>("InvLockLevel");
			return proposalLine;
		}

		/// <summary>
		/// Same find-or-create logic as GetProposalLineForLockedQuantity, except that the batch key
		/// and quality status come from a free-stock view row instead of a recordset. ForceBatch is
		/// neither compared nor set here.
		/// </summary>
		private TordeniaPickListProposalLinePL GetProposalLine(TordeniaPickListProposalProviderPL rsProv,
			TordeniaPickListProposalPL plProposal, TordeniaGetFreeStockBatchNumberBestBeforeDateView notExpiredStock,
			string objType, int docEntry, int lineNum,
			string itemCode, string uom,
			double quantityPerUom,
			int? luid, TordeniaItemInfo itemInfo)
		{
			if (itemInfo == null)
			{
				var itemAllConnectionProvider = new TordeniaItemAllConnectionsProvider(this.Connection);
				itemInfo = itemAllConnectionProvider.GetCachedItemInfo(itemCode);
			}
			// Match on base document line, item, batch key, quality status, unit, quantity per
			// unit and logistic unit, so existing lines are reused rather than duplicated.
			foreach (var line in plProposal.Lines)
			{
				if (line.BaseEntry == docEntry
				    && line.BaseType == objType
				    && line.BaseLine == lineNum
				    && line.ItemCode == itemCode
				    && line.ItemTransactionalInfoKey == notExpiredStock.ItemTransactionalInfoKey
				    && line.QualityStatusCode == notExpiredStock.QualityStatusCode
				    && line.Uom == uom
				    && line.QuantityPerUom == quantityPerUom
				    && line.LogisticUnitIdentKey == luid)
				{
					return line;
				}
			}
			var proposalLine = rsProv.GetNewAddedLine(plProposal);
			proposalLine.BaseType = objType;
			proposalLine.BaseEntry = docEntry;
			proposalLine.BaseLine = lineNum;
			proposalLine.ItemCode = itemCode;
			proposalLine.ItemTransactionalInfoKey = notExpiredStock.ItemTransactionalInfoKey;
			proposalLine.QualityStatusCode = notExpiredStock.QualityStatusCode;
			proposalLine.Uom = uom;
			proposalLine.QuantityPerUom = quantityPerUom;
			proposalLine.LogisticUnitIdentKey = luid;
			// Catch-weight items get a zero second-unit quantity and the item's second unit, as in
			// the locked-quantity variant.
			if (itemInfo.IsCatchWeightItem)
			{
				proposalLine.QuantityUom2 = 0;
				proposalLine.Uom2 = itemInfo.Uom2;
			}
			return proposalLine;
		}

		/// <summary>
		/// Decides whether free stock, including expired stock, covers leftQuantityToReserve. Only
		/// items with a best-before date are checked; every other item, and any case the check
		/// cannot decide, gets initialStockStatus back unchanged.
		/// </summary>
		private TordeniaPickListProposalStockStatus GetFullStockStatus(IList<string> qualityStatusesThatCanBeShipped,
		string tordeniaWarehouseCode, TordeniaPickListProposalPL routeStop, DateTime docDueDate,
		string itemCode, double leftQuantityToReserve,
		string batchNumber, int? luid,
		TordeniaPickListProposalStockStatus initialStockStatus,
		TordeniaDictionary<string, int?> listOfShelfLifes,
		FreeStockOrderBy orderBy,
		int? ignoreDocEntry, int? ignoreDocLine, string ignoreDocType,
		TordeniaDictionary<string, Collection<BatchAttributeSelectionInfo>> listOfBatchAttributes,
		int? shelfLifeOverride, string countryCode, 
		TordeniaItemInfo itemInfo)
		{
			if (itemInfo.HasBestBeforeDate == true)
			{
				string countryCodeToBeUsed = null;
				// The country code is passed to the stock query only when an ignore document is
				// fully given: type "202" with an entry, or type "17" or "13" with both an entry
				// and a line. Otherwise it stays null.
				if ((ignoreDocType == "202" && ignoreDocEntry != null) ||
				    ((ignoreDocType == "17" || ignoreDocType == "13") &&
				     ignoreDocEntry != null && ignoreDocLine != null))
				{
					countryCodeToBeUsed = countryCode;
				}

				bool dummy;
				// notExpiredStock is false, so GetExpiredStock is true in the query. The out flag
				// about pick-location prioritisation is not needed here and is discarded.
				var stock = GetFreeStock(qualityStatusesThatCanBeShipped, tordeniaWarehouseCode, itemCode,
					routeStop.CardCode, countryCodeToBeUsed, shelfLifeOverride,
					docDueDate, batchNumber, luid, false, listOfShelfLifes, orderBy,
					FreeStockSerialNumberOrderBy.Default, ignoreDocEntry, ignoreDocLine, ignoreDocType,
					listOfBatchAttributes, out dummy);

				using (stock)
				{
					if (stock.RecordCount > 0)
					{
						double quantity = 0.0;
						// Running sum over the rows: with 10 left to reserve and rows of 4, 3 and
						// 5, the sum reaches 12 on the third row and All is returned at once.
						while (!stock.EoF)
						{
							quantity += stock.Quantity;
							if (quantity >= leftQuantityToReserve)
							{
								return TordeniaPickListProposalStockStatus.All;
							}

							stock.MoveNext();
						}

						// A positive sum that never reached the target, for example rows of 4 and
						// 3 against 10, gives None. A zero or negative sum falls through to
						// initialStockStatus.
						if (quantity < leftQuantityToReserve && quantity > 0.0)
						{
							return TordeniaPickListProposalStockStatus.None;
						}
					}
				}
			}

			return initialStockStatus;
		}

        /// <summary>
		/// Get free stock by provided parameters
		/// </summary>
		private TordeniaGetFreeStockBatchNumberBestBeforeDateView GetFreeStock(IList<string> qualityStatusesThatCanBeShipped,
		string tordeniaWarehouseCode, string itemCode, string cardCode, string countryCode, int? shelfLifeOveride,
		DateTime dueDate, string batchNumber, int? luid,
		bool notExpiredStock, TordeniaDictionary<string, int?> listOfShelfLifes,
		FreeStockOrderBy orderBy, FreeStockSerialNumberOrderBy serialNumberOrderBy, int? ignoreDocEntry,
		int? ignoreDocLine, string ignoreDocType, TordeniaDictionary<string, Collection<BatchAttributeSelectionInfo>> listOfBatchAttributes, out bool is_GroupingLevelBatchNumberBestBeforeDate_PrioritizedByPickLocations_OrderedByFEFOPickLocation,
		List<string> locationTypes = null)
		{
			// Cleared first so the flag is false on every path that does not reach the prioritised
			// FEFO branch.
			is_GroupingLevelBatchNumberBestBeforeDate_PrioritizedByPickLocations_OrderedByFEFOPickLocation = false;
			var inventoryProvider = new TordeniaInventoryProvider(this.Connection);
			var searchParameters = new GetFreeStockParams
			{
				GroupingLevel = locationTypes == null ? InventoryGroupingLevel.BatchNumberBestBeforeDate : InventoryGroupingLevel.LUID,
				ItemCode = itemCode,
				CardCode = cardCode,
				CountryCode = countryCode,
				ShelfLifeOverride = shelfLifeOveride,
				DateToGetExpiredStock = dueDate,
				QualityStatusCodes = qualityStatusesThatCanBeShipped,
				TordeniaWarehouseCode = tordeniaWarehouseCode,
				GetExpiredStock = !notExpiredStock,
				AddShelfLifeToDateToGetExpiredStock = true,
				IgnoreDocEntry = ignoreDocEntry,
				IgnoreDocLine = ignoreDocLine,
				IgnoreDocType = ignoreDocType,
				OrderBy = orderBy,
				SerialNumberOrderBy = serialNumberOrderBy,
				BatchNumber = batchNumber,
				BatchNumberForTotalTable = batchNumber,
				ListOfShelfLifes = listOfShelfLifes,
				LocationTypes = locationTypes
			};

			//OrderBySerialNumber is checked because if it is true, the Serialnumbers have to be ordered after the 
			//LUID Sorting.  PrioritizeByPickLocations exclusively sorts the LUIDs, because we have to stay on the same Level
			if (serialNumberOrderBy == FreeStockSerialNumberOrderBy.LuidPrioritizationOrderBySerialNumber)
			{
				// Only the local orderBy changes here; searchParameters.OrderBy already holds the
				// caller's value from the initializer. The local change drives the LUID check
				// below, and the block after it copies the override into the parameters.
				orderBy = FreeStockOrderBy.LuidPrioritizationOrderBySerialNumberExpDate;
			}

			if (luid.HasValue // to filter free stock by logistic unit identification
				// or changed the default priorities, instead of Quantiy, Distance FEFO we calculate them in diferent order
			    || orderBy == FreeStockOrderBy.FefoDistanceQuantityLuid
			    || orderBy == FreeStockOrderBy.DistanceFefoQuantityLuid
			    || orderBy == FreeStockOrderBy.DistanceQuantityFefoLuid
				|| orderBy == FreeStockOrderBy.LuidPrioritizationOrderBySerialNumberExpDate)
			{
				// A given LUID, or any of these orderings, forces LUID grouping, even when the
				// initializer chose batch and best-before date grouping.
				searchParameters.LogisticUnitIdentificationKey = luid;
				searchParameters.GroupingLevel = InventoryGroupingLevel.LUID;
			}

			if (searchParameters.SerialNumberOrderBy == FreeStockSerialNumberOrderBy.LuidPrioritizationOrderBySerialNumber)
			{
				searchParameters.OrderBy = FreeStockOrderBy.LuidPrioritizationOrderBySerialNumberExpDate;
			}
            
			searchParameters.ExcludeLostAndFound = true;
			searchParameters.ExcludeDisallowedLocations = true;
			searchParameters.ListOfBatchAttributes = listOfBatchAttributes;

			var parameterProvider = new Fensanix.Foundation.Data.Sbo.Providers.TordeniaParameterValueProvider(this.Connection);
			// PLPGEN parameters are loaded for every call, but their "PPGG-PBP" value, defaulting
			// to false, is consulted only for FEFO ordering. For all other orderings
			// PrioritizeByPickLocations keeps its default.
			var parameters = parameterProvider.GetParameterValuesAsDictionary("PLPGEN", true, true, true, true);

			if (searchParameters.OrderBy == FreeStockOrderBy.FEFO)
				searchParameters.PrioritizeByPickLocations = Fensanix.Foundation.Data.Sbo.Providers.TordeniaParameterValueProvider.GetParameterValue<bool>(parameters, "PPGG-PBP", false);

			var stock = inventoryProvider.GetFreeStock<TordeniaGetFreeStockBatchNumberBestBeforeDateView>(searchParameters);

			var itemAllConnectionsProvider = new TordeniaItemAllConnectionsProvider(this.Connection);
			// Item info is looked up here because the redistribution below runs only for
			// batch-managed items.
			TordeniaItemInfo itemInfo = itemAllConnectionsProvider.GetCachedItemInfo(itemCode);

			//This part of the code checks, if the locked qantity (if s found) should be distributed between
			//the BatchNumbers proportional to their quantities

			if (searchParameters.GroupingLevel == InventoryGroupingLevel.BatchNumberBestBeforeDate
					&& searchParameters.PrioritizeByPickLocations &&  searchParameters.OrderBy == FreeStockOrderBy.FEFO)
            {
			    // Set whenever grouping, prioritisation and FEFO ordering all apply, even if the
			    // stock is empty or the item has no batch numbers.
			    is_GroupingLevelBatchNumberBestBeforeDate_PrioritizedByPickLocations_OrderedByFEFOPickLocation = true;

			    if (!stock.EoF && itemInfo.HasBatchnumber)
			    {
				    // Per batch key, tracks the locked quantity first seen for that batch and how
				    // much of it is still unassigned. Every row here must carry an
				    // ItemTransactionalInfoKey, because .Value throws when it is null.
				    var batchIdentifier_QuantityCalcOnBatchHelper = new TordeniaDictionary<int, QuantityCalcOnBatchHelper>();

				    while (!stock.EoF)
				    {
					    QuantityCalcOnBatchHelper quantityCalcOnBatchHelper;

					    if (!batchIdentifier_QuantityCalcOnBatchHelper.TryGetValue(stock.ItemTransactionalInfoKey.Value,
						    out quantityCalcOnBatchHelper))
					    {
						    quantityCalcOnBatchHelper = new QuantityCalcOnBatchHelper
						    {
							    origLockedQty = stock.LockedQuantity,
							    remainingLockedQty = stock.LockedQuantity,
							    origLockedQtyUom2 = stock.LockedQuantityUom2,
							    remainingLockedQtyUom2 = stock.LockedQuantityUom2
						    };
						    batchIdentifier_QuantityCalcOnBatchHelper.Add(stock.ItemTransactionalInfoKey.Value, quantityCalcOnBatchHelper);
					    }

					    // Each row gets the batch's original locked quantity added back, then
					    // keeps out as much of the remaining locked amount as it can hold. For a
					    // batch locked at 5 with rows of 3 and 4, the first row goes 3 to 8 to 3
					    // and uses up all 5, and the second row goes 4 to 9 and keeps 9 because
					    // nothing is left to subtract.
					    stock.Quantity += quantityCalcOnBatchHelper.origLockedQty;

					    var usedLockedQuantity = Math.Min(stock.Quantity, quantityCalcOnBatchHelper.remainingLockedQty);
					    stock.Quantity -= usedLockedQuantity;
					    quantityCalcOnBatchHelper.remainingLockedQty -= usedLockedQuantity;

					    // The second-unit quantities follow the same add-back and consume steps,
					    // but only on rows that have a second-unit quantity.
					    if (stock.QuantityUom2 != null)
					    {
						    stock.QuantityUom2 += quantityCalcOnBatchHelper.origLockedQtyUom2;
							var usedLockedQuantityUom2 = Math.Min(stock.QuantityUom2.GetValueOrDefault(), quantityCalcOnBatchHelper.remainingLockedQtyUom2);
						    stock.QuantityUom2 -= usedLockedQuantityUom2;
						    quantityCalcOnBatchHelper.remainingLockedQtyUom2 -= usedLockedQuantityUom2;
					    }

						stock.MoveNext();
				    }

				    // Rewinds the view so the caller reads the adjusted rows from the start.
				    stock.MoveFirst();
			    }
            }

			return stock;
        }


		/// <summary>
		/// Get free stock by provided parameters
		/// </summary>
		private TordeniaGetFreeStockBatchNumberBestBeforeDateView GetFreeStock(IList<string> qualityStatusesThatCanBeShipped,
		string tordeniaWarehouseCode, string itemCode, string cardCode, string countryCode, int? shelfLifeOveride,
		DateTime dueDate, string batchNumber, int? luid,
		bool notExpiredStock, TordeniaDictionary<string, int?> listOfShelfLifes,
		FreeStockOrderBy orderBy, FreeStockSerialNumberOrderBy serialNumberOrderBy, int? ignoreDocEntry,
		int? ignoreDocLine, string ignoreDocType, TordeniaDictionary<string, Collection<BatchAttributeSelectionInfo>> listOfBatchAttributes, bool excludeDisallowedLocations,
		bool addShelfLifeToDateToGetExpiredStock)
		{
			var inventoryProvider = new TordeniaInventoryProvider(this.Connection);
			var searchParameters = new GetFreeStockParams
			{
				GroupingLevel = InventoryGroupingLevel.BatchNumberBestBeforeDate,
				ItemCode = itemCode,
				CardCode = cardCode,
				CountryCode = countryCode,
				ShelfLifeOverride = shelfLifeOveride,
				DateToGetExpiredStock = dueDate,
				QualityStatusCodes = qualityStatusesThatCanBeShipped,
				TordeniaWarehouseCode = tordeniaWarehouseCode,
				GetExpiredStock = !notExpiredStock,
				AddShelfLifeToDateToGetExpiredStock = addShelfLifeToDateToGetExpiredStock,
				IgnoreDocEntry = ignoreDocEntry,
				IgnoreDocLine = ignoreDocLine,
				IgnoreDocType = ignoreDocType,
				OrderBy = orderBy,
				SerialNumberOrderBy = serialNumberOrderBy,
				BatchNumber = batchNumber,
				BatchNumberForTotalTable = batchNumber,
				ListOfShelfLifes = listOfShelfLifes
			};

			//OrderBySerialNumber is checked because if it is true, the Serialnumbers have to be ordered after the 
			//LUID Sorting.  PrioritizeByPickLocations exclusively sorts the LUIDs, because we have to stay on the same Level
			if (serialNumberOrderBy == FreeStockSerialNumberOrderBy.LuidPrioritizationOrderBySerialNumber)
			{
				// As in the other overload, this changes only the local orderBy used by the LUID
				// check. The block at the end copies the override into searchParameters.
				orderBy = FreeStockOrderBy.LuidPrioritizationOrderBySerialNumberExpDate;
			}

			if (luid.HasValue // to filter free stock by logistic unit identification
				// or changed the default priorities, instead of Quantiy, Distance FEFO we calculate them in diferent order
			    || orderBy == FreeStockOrderBy.FefoDistanceQuantityLuid
			    || orderBy == FreeStockOrderBy.DistanceFefoQuantityLuid
			    || orderBy == FreeStockOrderBy.DistanceQuantityFefoLuid
				|| orderBy == FreeStockOrderBy.LuidPrioritizationOrderBySerialNumberExpDate)
			{
				searchParameters.LogisticUnitIdentificationKey = luid;
				searchParameters.GroupingLevel = InventoryGroupingLevel.LUID;
			}

			if (searchParameters.SerialNumberOrderBy == FreeStockSerialNumberOrderBy.LuidPrioritizationOrderBySerialNumber)
			{
				searchParameters.OrderBy = FreeStockOrderBy.LuidPrioritizationOrderBySerialNumberExpDate;
			}
            
			searchParameters.ExcludeLostAndFound = true;
			// Unlike the other overload, which always excludes disallowed locations, this one
			// leaves the choice to the caller.
			searchParameters.ExcludeDisallowedLocations = excludeDisallowedLocations;
			searchParameters.ListOfBatchAttributes = listOfBatchAttributes;
			return inventoryProvider.GetFreeStock<TordeniaGetFreeStockBatchNumberBestBeforeDateView>(searchParameters);
		}

        #region GetSalesDocumentEntriesForCustomerAddress

		/// <summary>
		/// Returns a reference for each distinct sales order and sales invoice that has lines for
		/// this customer and ship-to address. Orders come first, in query row order.
		/// </summary>
		public Collection<DocumentRef> GetSalesDocumentEntriesForCustomerAddress(string customer, string shipToAddress)
		{
			var documentRefs = new Collection<DocumentRef>();
			// Both arguments must be non-empty before any query runs; the empty collection built
			// above is not returned in that case.
			Validate.IsNotNullOrEmpty(customer, "customer");
			Validate.IsNotNullOrEmpty(shipToAddress, "shipToAddress");

			var cmdProvider = new TordeniaCommandProviderInternal(this.Connection);

			//sales orders
			String query = SboCommands.GetQueryGetAllSalesOrderLinesForBusinessPartnerAndShipToAddress(customer,
				shipToAddress, this.Connection.DbTool);
			using (var rs = cmdProvider.RunQuery<TordeniaSalesOrderLinesWithNotLockedQuantityView>(query))
			{
				while (!rs.EoF)
				{
					var docRef = new DocumentRef(SboObjectType.SalesOrder, rs.DocEntry);
					// The Contains check keeps one reference per document even when the query
					// returns several lines of it.
					if (!documentRefs.Contains(docRef))
						documentRefs.Add(docRef);
					rs.MoveNext();
				}
			}

			//sales invoices
			query = SboCommands.GetQueryGetAllSalesInvoiceLinesForBusinessPartnerAndShipToAddress(customer,
				shipToAddress, this.Connection.DbTool);
			// Invoice lines are read through the same view type as order lines, and only DocEntry
			// is used from each row.
			using (var rs = cmdProvider.RunQuery<TordeniaSalesOrderLinesWithNotLockedQuantityView>(query))
			{
				while (!rs.EoF)
				{
					var docRef = new DocumentRef(SboObjectType.SalesInvoice, rs.DocEntry);
					if (!documentRefs.Contains(docRef))
						documentRefs.Add(docRef);
					rs.MoveNext();
				}
			}
			return documentRefs;
		}

		#endregion

		/// <summary>
		/// Runs the disallowed-location query only on the first call after a reset, and serves the
		/// static set afterwards.
		/// </summary>
		private Collection<string> GetDisallowedLocationsForOrderByLevelLUID()
		{
			if (s_setOfDisallowedLocations == null)
			{
				s_setOfDisallowedLocations = new HashSet<string>();
				string cmd = Fensanix.Sbo.Logex.Data.SboCommands.GetQueryGetDisallowedLocationsForOrderByLevelLUID();
				using (var rs = SboRecordsetHelper.RunQuery(s_log, cmd, Connection))
				{
					while (!rs.EoF)
					{
						var code = rs.GetTypedValue<string>("Code");
						if (!s_setOfDisallowedLocations.Contains(code))
							s_setOfDisallowedLocations.Add(code);

						rs.MoveNext();
					}
				}
			}
			// Returns a new collection copied from the set, so callers cannot change the cache.
			// The order follows HashSet enumeration and is not sorted.
			return new Collection<string>(s_setOfDisallowedLocations.ToList());
		}

		/// <summary>
		/// After this, the next call to GetDisallowedLocationsForOrderByLevelLUID queries the
		/// database again.
		/// </summary>
		private static void ClearDisallowedLocations()
		{
			s_setOfDisallowedLocations?.Clear();
			s_setOfDisallowedLocations = null;
		}

		/// <summary>
		/// Wraps the single qualityStatusCode in a one-element collection and forwards it to the
		/// other CheckFreeInventoryQtyOnItem overload in the position named locationTypes. The
		/// double returned through its out parameter is discarded and only the boolean result is
		/// passed on.
		/// </summary>
		private bool CheckFreeInventoryQtyOnItem(string tordeniaWarehouseCode, string itemCode,
			string qualityStatusCode, string ignoreObjType,
			int? ignoreDocEntry, int? ignoreLineNum, string ignoreCardCode,
			double openInvQuantity, FreeStockOrderBy orderBy,
			TordeniaDictionary<string, Collection<BatchAttributeSelectionInfo>> listOfBatchAttributes)
		{
			double dummy;
			Collection<string> locationTypes = new Collection<string>();
			locationTypes.Add(qualityStatusCode);
			return CheckFreeInventoryQtyOnItem(tordeniaWarehouseCode, itemCode,
				locationTypes, ignoreObjType, ignoreDocEntry, ignoreLineNum, ignoreCardCode,
				openInvQuantity, orderBy, listOfBatchAttributes, out dummy);
		}
	}
}
