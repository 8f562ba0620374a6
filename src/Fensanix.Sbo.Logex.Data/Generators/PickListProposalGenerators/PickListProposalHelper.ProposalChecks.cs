/*
 * Works out, for each sales document line that a pick list proposal could not cover, a single
 * reason code, and provides helpers that order sales lines for proposal building, close pick list
 * proposals and take row locks on HANA. CheckProposalInfos fills every CheckProposalInfo with
 * country code, shelf-life data, shippable quality statuses, batch attribute filters and stock
 * ordering parameters, then hands the list to ShowInfoOfProposalReasons. That method runs
 * free-stock queries through GetFreeStock, loosening one filter at a time, and records the first
 * filter that makes stock appear. SetErrorLine builds each result row. The other three static or
 * instance helpers stand alone and share only the logger and the connection.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Data.SearchParams;
using Fensanix.Sbo.Logex.Data.ViewObjects;
using TordeniaBusiness = Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
namespace Fensanix.Sbo.Logex.Data.Generators.PickListProposalGenerators
{
	public partial class PickListProposalHelper : PickListProposalHelperBase
	{
		/// <summary>
		/// One logger for the whole partial class, keyed by its declaring type; the static helpers
		/// below log through it too.
		/// </summary>
		private static readonly ILog s_log = LogProviderCommon.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// Each entry must have DocEntry and LineNum set, since .Value is read on both. Entries are
		/// mutated in place before being evaluated, and the method returns new rows, one per input.
		/// </summary>
		public List<CheckProposalInfo> CheckProposalInfos(List<CheckProposalInfo> propInfos)
		{
			TordeniaPickListProposalProviderBase proposalProvider = new TordeniaPickListProposalProviderBase(this.Connection);
			TordeniaItemAllConnectionsProvider itemAllConnectionsProvider = new TordeniaItemAllConnectionsProvider(this.Connection);
			TordeniaQualityStatusProvider qualityStatusProvider = new TordeniaQualityStatusProvider(this.Connection);
			TordeniaConvertorProvider convProv = new TordeniaConvertorProvider(this.Connection);

			// Loaded once before the loop, and the same collection instance is assigned to every
			// line.
			ReadOnlyCollection<string> qualityStatusesCanBeShippedAsCollection = qualityStatusProvider.GetQualityStatusesCanBeShippedAsCollection();

			foreach(CheckProposalInfo propInfo in propInfos)
			{
				string countryCode = itemAllConnectionsProvider.GetCountryCode(propInfo.ObjectType, propInfo.DocEntry.Value, propInfo.LineNum.Value, true);
				int? shelfLifeOverride = proposalProvider.GetShelfLifeOverride(propInfo.ObjectType, propInfo.DocEntry.Value, propInfo.LineNum.Value);
				propInfo.CountryCode = countryCode;
				propInfo.ShelfLifeOverride = shelfLifeOverride;
				propInfo.QualityStatusesThatCanBeShipped = qualityStatusesCanBeShippedAsCollection;

				TordeniaItemInfo cachedItemInfo = itemAllConnectionsProvider.GetCachedItemInfo(propInfo.ItemCode);

				// Batch Attributes  beállítása, ha lesz
				TordeniaDictionary<string, Collection<BatchAttributeSelectionInfo>> listOfBatchAttributes = null;
				// Batch attribute filters are built only for items tracked by batch number, second
				// batch number or best-before date. For other items ListOfBatchAttributes stays
				// null, and GetFreeStock gets no attribute filter.
				if(cachedItemInfo.HasBatchnumber || cachedItemInfo.HasSecondBatchNumber || cachedItemInfo.HasBestBeforeDate)
				{
					listOfBatchAttributes = new TordeniaDictionary<string, Collection<BatchAttributeSelectionInfo>>();
				    TordeniaDictionary<string, BatchAttributeInfo> listOfBatchAttributeInfos =
				        new TordeniaDictionary<string, BatchAttributeInfo>();
					// Reads every batch attribute type defined for this item, keyed by Code, so
					// the line's three attribute codes can be checked against it and given their
					// convertor.
					string query = SboCommands.GetQueryGetAllBatchAttributeTypes(propInfo.ItemCode, this.Connection.DbTool);
					using(ISboRecordset rs = SboRecordsetHelperCommon.RunQuery(s_log, query, this.Connection))
					{
						while(!rs.EoF)
						{
							string batchAttributeCode = rs.GetTypedValue<string>("Code");
							BatchAttributeInfo attribInfo = new BatchAttributeInfo();
							attribInfo.Code = batchAttributeCode;
							attribInfo.ConvertorCode = rs.GetTypedValue<string>("U_Convertor");
							attribInfo.Name = rs.GetTypedValue<string>("Name");

							listOfBatchAttributeInfos.Add(batchAttributeCode, attribInfo);
							rs.MoveNext();
						}
					}

					CheckProposalInfos_AddBatchAttribute(propInfo.BatchAttributeCode1, propInfo.BatchAttributeValue1, listOfBatchAttributes, listOfBatchAttributeInfos, convProv);
					CheckProposalInfos_AddBatchAttribute(propInfo.BatchAttributeCode2, propInfo.BatchAttributeValue2, listOfBatchAttributes, listOfBatchAttributeInfos, convProv);
					CheckProposalInfos_AddBatchAttribute(propInfo.BatchAttributeCode3, propInfo.BatchAttributeValue3, listOfBatchAttributes, listOfBatchAttributeInfos, convProv);
				    
				}
				propInfo.ListOfBatchAttributes = listOfBatchAttributes;

				// FEFO_PICK_LOCATION search order
				TordeniaDictionary<string, TordeniaParameterValue> parameters = proposalProvider.GetParametersProposalGenerator();
				var pickLocationOrderBy = TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "PST-ORDB", "FEFO_PickLocation");
				propInfo.OrderBy = TordeniaFreeStockOrderByConvertor.GetFreeStockOrderByParam(pickLocationOrderBy, FreeStockOrderBy.FEFO);
				var serialLocationOrderBy = TordeniaParameterValueProvider.GetParameterValue<string>(parameters, "PST-SNOR", "DEFAULT");
				propInfo.SerialNumberOrderBy = TordeniaFreeStockSerialNumberOrderByConvertor.GetFreeStockOrderByParam(serialLocationOrderBy, FreeStockSerialNumberOrderBy.Default);

				// bpss is created anew for every line, so it holds a single card with only this
				// line's item code. The shelf-life lookup below therefore covers just this item.
				TordeniaDictionary<string, CardData> bpss = new TordeniaDictionary<string, CardData>();
				// An empty card code is normalised so it can serve as a dictionary key.
				if(string.IsNullOrEmpty(propInfo.CardCode))
					propInfo.CardCode = string.Empty;
				CardData bp;
				if(!bpss.TryGetValue(propInfo.CardCode, out bp))
				{
					bp = new CardData();
					bpss.Add(propInfo.CardCode, bp);
				}
				if(!bp.ItemCodes.Contains(propInfo.ItemCode))
					bp.ItemCodes.Add(propInfo.ItemCode);
				// Shelf lives are looked up only when the caller has not already supplied them,
				// and only for a known customer. Without a customer, ListOfShelfLifes stays null.
				if(propInfo.ListOfShelfLifes == null)
				{
					if(string.IsNullOrEmpty(propInfo.CardCode))
					{
						// shelfout akkor kell ha customer nem derult ki. valtozot az allapotban marad. hibat nem dobunk, de igy
						// sose fog kijonni a shelfout.
						bp.ShelfLifePerItemCode = new TordeniaDictionary<string, int?>();
					}
					else
					{
						propInfo.ListOfShelfLifes = itemAllConnectionsProvider.GetShelfLifesInDictionary(bpss[propInfo.CardCode].ItemCodes, propInfo.CardCode, countryCode);
					}
				}
			}

			return ShowInfoOfProposalReasons(propInfos);
		}

		/// <summary>
		/// A selection is added only when the code is non-empty, exists among the item's attribute
		/// types, and has a non-empty value. Repeated codes gather in one collection, so two of the
		/// three slots with the same code give two selections.
		/// </summary>
		private static void CheckProposalInfos_AddBatchAttribute(string code, string value, TordeniaDictionary<string, Collection<BatchAttributeSelectionInfo>> listOfBatchAttributes,
			TordeniaDictionary<string, BatchAttributeInfo> listOfBatchAttributeInfos, TordeniaConvertorProvider convProv)
		{
			if(!string.IsNullOrEmpty(code) && listOfBatchAttributeInfos.ContainsKey(code) && !string.IsNullOrEmpty(value))
			{
				if(!listOfBatchAttributes.ContainsKey(code))
				{
					listOfBatchAttributes.Add(code, new Collection<BatchAttributeSelectionInfo>());
				}

				BatchAttributeSelectionInfo batchSelection = new BatchAttributeSelectionInfo();
				batchSelection.Code = code;
				batchSelection.StringValueFrom = value;
				batchSelection.ConvertorCode = listOfBatchAttributeInfos[code].ConvertorCode;
				// The raw string goes through ReFormatDateTimeIfNecessary before the attribute's
				// convertor parses it. StringValueFrom keeps the unconverted text.
				batchSelection.ValueFrom = convProv.GetConvertor(batchSelection.ConvertorCode).ConvertStringToObject(ReFormatDateTimeIfNecessary(value, batchSelection.ConvertorCode));
				listOfBatchAttributes[code].Add(batchSelection);
			}
		}

		private class QuantityCalcOnBatchHelper
		{
			public double origLockedQty;
			public double remainingLockedQty;
			public double origLockedQtyUom2;
			public double remainingLockedQtyUom2;
		}

		/// <summary>
		/// Each input line yields exactly one row, in input order, because every branch adds a row
		/// and continues. Only the first matching reason is reported.
		/// </summary>
		public List<CheckProposalInfo> ShowInfoOfProposalReasons(List<CheckProposalInfo> propInfos)
		{
			List<CheckProposalInfo> errorLines = new List<CheckProposalInfo>();
			foreach(CheckProposalInfo propInfo in propInfos)
			{
				CheckProposalInfo errorLine = new CheckProposalInfo();
				ReasonInfo reasonInfo = new ReasonInfo();
				// && binds tighter than ||. A line is flagged when FullStockStatus is "A", or when
				// its positive quantity is fully on the proposal. Quantity 5 with 5 on proposal is
				// flagged; 0 with 0 is not.
				if(propInfo.FullStockStatus == "A" || propInfo.Quantity == propInfo.QuantityOnProposal && propInfo.Quantity > 0)
				{
					errorLines.Add(SetErrorLine(propInfo, errorLine, reasonInfo, "MSG_ERROR_REASON_PROPOSAL_ALREADY_ON_PROPOSAL"));
					continue;
				}
				else
				{
					bool freeStockResult;
					// get free stock with filter (quality,location,shelfout, attribute,dateshelf)
					using(TordeniaGetFreeStockBatchNumberBestBeforeDateView freeStockView = GetFreeStock(propInfo.QualityStatusesThatCanBeShipped,
															 propInfo.TordeniaWarehouseCode, propInfo.ItemCode, propInfo.CardCode, propInfo.CountryCode, propInfo.ShelfLifeOverride, propInfo.DocDueDate,
															 propInfo.BatchNumber1, propInfo.LUID, true, propInfo.ListOfShelfLifes, propInfo.OrderBy, null,
                propInfo.SerialNumberOrderBy, propInfo.DocEntry, propInfo.LineNum, propInfo.BaseType.ToString(), propInfo.ListOfBatchAttributes, out freeStockResult))
					{
						// Empty even with every filter applied, so the probes below each relax one
						// restriction. Their order decides the reason: a line blocked by both
						// shelf life and quality status is reported as shelf life.
						if(freeStockView.RecordCount == 0)
						{
							// Same query with the shelf-life list dropped: stock still good on the due
							// date. A row here means shelf life blocked the line.
							using(TordeniaGetFreeStockBatchNumberBestBeforeDateView freeStockView1 = GetFreeStock(propInfo.QualityStatusesThatCanBeShipped,
																	 propInfo.TordeniaWarehouseCode, propInfo.ItemCode, propInfo.CardCode, propInfo.CountryCode, propInfo.ShelfLifeOverride, propInfo.DocDueDate,
																	 propInfo.BatchNumber1, propInfo.LUID, true, null, propInfo.OrderBy, propInfo.SerialNumberOrderBy, propInfo.DocEntry, propInfo.LineNum, propInfo.BaseType.ToString(),
					propInfo.ListOfBatchAttributes, true, false))
							{
								if(freeStockView1.RecordCount > 0)
								{
									errorLines.Add(SetErrorLine(propInfo, errorLine, reasonInfo, "MSG_ERROR_REASON_PROPOSAL_SHELF_LIFE"));
									continue;
								}
							}
							// Quality statuses are no longer restricted from here on. Stock found
							// here means the quality status filter was what blocked the line.
							using(TordeniaGetFreeStockBatchNumberBestBeforeDateView freeStockView2 = GetFreeStock(new List<string>(),
																	 propInfo.TordeniaWarehouseCode, propInfo.ItemCode, propInfo.CardCode, propInfo.CountryCode, propInfo.ShelfLifeOverride, propInfo.DocDueDate,
																	 propInfo.BatchNumber1, propInfo.LUID, true, propInfo.ListOfShelfLifes, propInfo.OrderBy, null, propInfo.SerialNumberOrderBy, propInfo.DocEntry, propInfo.LineNum, propInfo.BaseType.ToString(),
					propInfo.ListOfBatchAttributes, out freeStockResult))
							{
								if(freeStockView2.RecordCount > 0)
								{
									errorLines.Add(SetErrorLine(propInfo, errorLine, reasonInfo, "MSG_ERROR_REASON_PROPOSAL_QUALITY_STATUS"));
									continue;
								}
							}
							// Quality statuses stay unrestricted, and this overload is called with
							// its trailing flags as false, true instead of true, false. A hit is
							// reported as location disallowed.
							using(TordeniaGetFreeStockBatchNumberBestBeforeDateView freeStockView3 = GetFreeStock(new List<string>(),
																	 propInfo.TordeniaWarehouseCode, propInfo.ItemCode, propInfo.CardCode, propInfo.CountryCode, propInfo.ShelfLifeOverride, propInfo.DocDueDate,
																	 propInfo.BatchNumber1, propInfo.LUID, true, propInfo.ListOfShelfLifes, propInfo.OrderBy, propInfo.SerialNumberOrderBy, propInfo.DocEntry, propInfo.LineNum, propInfo.BaseType.ToString(),
					propInfo.ListOfBatchAttributes, false, true))
							{
								if(freeStockView3.RecordCount > 0)
								{
									errorLines.Add(SetErrorLine(propInfo, errorLine, reasonInfo, "MSG_ERROR_REASON_PROPOSAL_LOCATION_DISALLOWED"));
									continue;
								}
							}
							// Same as the previous probe but without batch attribute filters.
							// Stock found only now is reported as blocked by batch attributes.
							using(TordeniaGetFreeStockBatchNumberBestBeforeDateView freeStockView4 = GetFreeStock(new List<string>(),
																	 propInfo.TordeniaWarehouseCode, propInfo.ItemCode, propInfo.CardCode, propInfo.CountryCode, propInfo.ShelfLifeOverride, propInfo.DocDueDate,
																	 propInfo.BatchNumber1, propInfo.LUID, true, propInfo.ListOfShelfLifes, propInfo.OrderBy, propInfo.SerialNumberOrderBy, propInfo.DocEntry, propInfo.LineNum, propInfo.BaseType.ToString(),
					null, false, true))
							{
								if(freeStockView4.RecordCount > 0)
								{
									errorLines.Add(SetErrorLine(propInfo, errorLine, reasonInfo, "MSG_ERROR_REASON_PROPOSAL_BATCH_ATTRIBUTES"));
									continue;
								}
							}

							// NINCS STOCK
							errorLines.Add(SetErrorLine(propInfo, errorLine, reasonInfo, "MSG_ERROR_REASON_PROPOSAL_NO_FREE_STOCK"));
							continue;
						}
						else
						{
							// The fully filtered query did return stock, yet the line was not
							// proposed, so the partial-quantity reason is given.
							errorLines.Add(SetErrorLine(propInfo, errorLine, reasonInfo, "MSG_ERROR_REASON_PROPOSAL_PARTIAL_NOT_ALLOWED"));
							continue;
						}
					}
				}
			}

			return errorLines;
		}

		/// <summary>
		/// errorLine and reasonInfo are filled and returned, not copied. The caller passes fresh
		/// instances for each line. ReasonFreeText falls back to the reason code when no text is
		/// given.
		/// </summary>
		private static CheckProposalInfo SetErrorLine(CheckProposalInfo propInfo, CheckProposalInfo errorLine, ReasonInfo reasonInfo, string reasonCode, string reasonFreeText = null)
		{
			reasonInfo.ReasonCode = reasonCode;
			reasonInfo.ReasonFreeText = reasonFreeText ?? reasonCode;
			errorLine.DocEntry = propInfo.DocEntry;
			errorLine.LineNum = propInfo.LineNum;
			errorLine.BaseType = propInfo.BaseType;
			errorLine.ObjectType = propInfo.ObjectType;
			errorLine.ItemCode = propInfo.ItemCode;
			errorLine.Quantity = propInfo.Quantity;
			errorLine.QuantityOnProposal = propInfo.QuantityOnProposal;
			errorLine.VisOrder = propInfo.VisOrder;
			errorLine.ReasonInfo = reasonInfo;
			return errorLine;
		}

		/// <summary>
		/// Reads docLinesView through to EoF, so the view is used up afterwards. The entry assembly
		/// name decides whether lines are reordered or kept in view order.
		/// </summary>
		public static List<TordeniaSalesDocLinesWithNotLockedQuantityDataView.DataRow> GetDocLinesSorted(Collection<int> docEntries, List<DocumentLineRef> docLines,
			TordeniaSalesOrderLinesWithNotLockedQuantityView docLinesView)
		{
			List<TordeniaSalesDocLinesWithNotLockedQuantityDataView.DataRow> sortedLines = new List<TordeniaSalesDocLinesWithNotLockedQuantityDataView.DataRow>();

			//Ha robotról jön a hívás, akkor a rendeléseket szeretnénk sorrendbe rakni. Ha nem, akkor erre nincsen szükség.
			if(Assembly.GetEntryAssembly().FullName.Contains("Robot"))
			{
				s_log.Info("Robot");

				// 1st orders with automatic shipping
				// 2nd orders without automatic shipping
				List<TordeniaSalesDocLinesWithNotLockedQuantityDataView.DataRow> ordersWithoutShipping = new List<TordeniaSalesDocLinesWithNotLockedQuantityDataView.DataRow>();
				List<TordeniaSalesDocLinesWithNotLockedQuantityDataView.DataRow> ordersWithShipping = new List<TordeniaSalesDocLinesWithNotLockedQuantityDataView.DataRow>();

				while(!docLinesView.EoF)
				{
					// Rows are split by AutomaticShipping equal to "Y"; any other value, including
					// empty, counts as without shipping.
					if(!string.IsNullOrEmpty(docLinesView.AutomaticShipping) && docLinesView.AutomaticShipping == "Y")
					{
						ordersWithShipping.Add(new TordeniaSalesDocLinesWithNotLockedQuantityDataView.DataRow(docLinesView));
					}
					else
					{
						ordersWithoutShipping.Add(new TordeniaSalesDocLinesWithNotLockedQuantityDataView.DataRow(docLinesView));
					}
					docLinesView.MoveNext();
				}

				// When explicit line refs are given, all automatic-shipping rows come first, then
				// the rest, each group in docLines order. Rows not matching a ref by ObjectType,
				// DocEntry and LineNum are dropped. For refs A (no shipping) and B (shipping), the
				// result is B, A.
				if(docLines != null && docLines.Count > 0)
				{
					List<TordeniaSalesDocLinesWithNotLockedQuantityDataView.DataRow> ordersWithoutShipping2 = new List<TordeniaSalesDocLinesWithNotLockedQuantityDataView.DataRow>();
					foreach(DocumentLineRef line in docLines)
					{
						sortedLines.AddRange(ordersWithShipping.Where(x => x.ObjectType == line.DocType && x.DocEntry == line.DocEntry && x.LineNum == line.LineNum));
					}
					foreach (DocumentLineRef line in docLines)
					{
						ordersWithoutShipping2.AddRange(ordersWithoutShipping.Where(x => x.ObjectType == line.DocType && x.DocEntry == line.DocEntry && x.LineNum == line.LineNum));
					}
					sortedLines.AddRange(ordersWithoutShipping2);
				}
				else
				{
					// per document entry: first the ones with shipping, then the others
					foreach(int docEntry in docEntries)
					{
						// Rows whose DocEntry is not in docEntries are left out, and a DocEntry
						// listed twice adds its rows twice.
						sortedLines.AddRange(ordersWithShipping.Where(x => x.DocEntry == docEntry));
						sortedLines.AddRange(ordersWithoutShipping.Where(x => x.DocEntry == docEntry));

					}
				}
				
			}
			else
			{
				s_log.Info("Not Robot");

				//Ha nem a robotból jön a hívás, akkor ez a sima konstrukció
				while(!docLinesView.EoF)
				{
					sortedLines.Add(new TordeniaSalesDocLinesWithNotLockedQuantityDataView.DataRow(docLinesView));
					docLinesView.MoveNext();
				}
			}
			return sortedLines;
		}
		
		/// <summary>
		/// Does nothing when proposalEntries is null or empty. Each proposal is decided separately
		/// from its lines.
		/// </summary>
		public static void CloseProposalsIfNeeded(List<DocumentLineRef> docLines, TordeniaPickListProposalProviderBase pickListProposalProvider, bool deleteItems, Collection<int> proposalEntries)
		{
			if(proposalEntries != null && proposalEntries.Count > 0)
			{
				List<int> prpEntries = proposalEntries.ToList();
				IEnumerable<TordeniaBusiness.TordeniaPickListProposal> pickLsts = pickListProposalProvider.GetPickListProposals(prpEntries);
				foreach(TordeniaBusiness.TordeniaPickListProposal pickLst in pickLsts)
				{
					bool atLeastOneSmallerQty = false;
					bool atLeastOneNotFullyFinished = true;
					bool anyFinished = false;
					foreach(TordeniaBusiness.TordeniaPickListProposalLine line in pickLst.Lines)
					{
						// A proposal line whose base entry and line are not among docLines
						// (matched on DocEntry and LineNum only) stops the scan and keeps the
						// proposal open. This applies only when docLines is non-empty.
						if(docLines != null && docLines.Count > 0 && !docLines.Exists(x => x.DocEntry == line.BaseEntry && x.LineNum == line.BaseLine))
						{
							anyFinished = true;
							break;
						}
						// Any line with a non-zero pick list quantity keeps the proposal open.
						if(line.PickListQuantity != 0)
						{
							atLeastOneSmallerQty = true;
							break;
						}
						else if(line.Quantity > 0)
						{
							// A line with nothing picked but a positive quantity clears this flag.
							// Then only deleteItems can still close the proposal.
							atLeastOneNotFullyFinished = false;
						}
					}
					// Example: lines (qty 3, picked 0) and (qty 0, picked 0) close only when
					// deleteItems is true. A proposal with no lines always closes.
					if(!atLeastOneSmallerQty && !anyFinished && (deleteItems || atLeastOneNotFullyFinished))
					{
						pickListProposalProvider.CloseDocument(pickLst);
					}
				}

			}
		}

		/// <summary>
		/// Returns at once on any server type but HANA.
		/// </summary>
		public void HanaLockOnTordeniaDocumentLineLockTable(Collection<DocumentRef> salesDocRefs)
		{
			if(Connection.DbTool.DbServerType != DbServerType.HANA)
			{
				return;
			}

			Collection<int> orders = new Collection<int>();
			Collection<int> deliveries = new Collection<int>();

			//itt lesznek gyűjtve a sales docRefs között az order és delivery azonosítók
			foreach(DocumentRef docRef in salesDocRefs)
			{
				// Only DocType "17" goes to orders and "13" to deliveries; other types are
				// ignored, and repeated entries are added again.
				if(docRef.DocType == "17")
				{
					orders.Add(docRef.DocEntry);
					continue;
				}
				if(docRef.DocType == "13")
				{
					deliveries.Add(docRef.DocEntry);
				}
			}

			if(deliveries.Count > 0 || orders.Count > 0)
			{
				DbQueryBuilder queryBuilder = Connection.DbTool.GetQueryBuilder(false);
				// The builder returned by SboCommands is used; the recordset is run for its effect
				// on the locking table only, and is disposed without reading any rows.
				queryBuilder = SboCommands.CreateForUpdateOfLockForTordeniaDocumentLineLockTable(deliveries, orders, Connection.DbTool);
				using(SboRecordsetHelperCommon.RunQuery(s_log, queryBuilder, Connection))
				{
				}
			}
		}
	}
}
