/*
 * Builds a weigh order from a production order. Only lines flagged as needing weighing are copied,
 * and each one becomes either a single weigh order line or several batch lines. The header takes
 * its base reference, due date, default priority and weighing room from the production order, its
 * finished item and the given warehouse code. Lines are added to the order in memory through
 * AddLine, and the whole order is then saved with one AddBO call.
 */
using System.Data.Common;
using System.Collections.Generic;

using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Convertors;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;

namespace Fensanix.Sbo.Logex.Data.Providers
{
	public class TordeniaWeighOrderProvider : TordeniaWeighOrderProviderCommon
	{

		public TordeniaWeighOrderProvider(TordeniaDbConnection dbConn) : base(dbConn)
		{
		}

		public int? GenerateWeighOrderForProductionOrder(int productionOrderDocEntry, string tordeniaWhsCode)
		{
			TordeniaItemProvider prov = new TordeniaItemProvider(SboConnection);
			TordeniaItemAllConnectionsProvider itemProvider = new TordeniaItemAllConnectionsProvider(this.Connection);
			TordeniaProductionOrderProvider porp = new TordeniaProductionOrderProvider(SboConnection);
			TordeniaOseWeighingRoomProvider ormp = new TordeniaOseWeighingRoomProvider(Connection);
			TordeniaPriorityProvider lPriorityProvider = new TordeniaPriorityProvider(Connection);

			TordeniaProductionOrder ooProductionOrder = porp.GetBO(productionOrderDocEntry);

			List<TordeniaProductionOrderLine> lineList = new List<TordeniaProductionOrderLine>();
			foreach (TordeniaProductionOrderLine ooPodl in ooProductionOrder.Lines)
			{
				if (ooPodl.WeighingNeeded)
				{
					lineList.Add(ooPodl);
				}
			}

			// When no line needs weighing, no weigh order is created and the method returns null.
			if (lineList.Count > 0)
			{
				TordeniaItem ooItem = prov.GetBO(ooProductionOrder.ItemCode);

				TordeniaWeighStrategyConvertor weighStrategyConvertor = new TordeniaWeighStrategyConvertor();

				TordeniaWeighOrder ooWeighOrder = GetNewBO();
				ooWeighOrder.BaseEntry = ooProductionOrder.DocEntry;
				ooWeighOrder.BaseType = SboObjectTypes.ProductionOrder;
				ooWeighOrder.DueDate = ooProductionOrder.DueDate;
				ooWeighOrder.Priority = lPriorityProvider.GetDefaultPriority().Sequence;
				// The room is the first active one that matches the warehouse code and the
				// finished item's weigh strategy, converted to its column value.
				ooWeighOrder.WeighingRoomCode = ormp.GetFirstActiveWeighingRoomByName(tordeniaWhsCode, (string)weighStrategyConvertor.ConvertBOPropertyToColumn(ooItem.WeighOrderStrategy));

				foreach (TordeniaProductionOrderLine podl in ooProductionOrder.Lines)
				{
					if (podl.WeighingNeeded)
					{
						// A line is split into batches only when its batch quantity is above one.
						// For example, planned 10 over 3 batches with 2 decimals gives a per-batch
						// quantity of 3.33 (if RoundSAPDecimal rounds to those decimals). The
						// remainder is then 3.33 + 10 - 9.99, about 3.34. Batches 1 and 2 get 3.33
						// and batch 3 gets 3.34, so the lines still sum to the planned quantity.
						if (podl.WeighOrderBatchQuantity > 1)
						{
							int itemDecimals = itemProvider.GetCachedItemInfo(podl.ItemCode).UomDecimals;
							double plannedQuantityPerBatch = FormattingHelper.RoundSAPDecimal(podl.PlannedQuantity / podl.WeighOrderBatchQuantity, itemDecimals);
							double plannedQuantityRemainder = plannedQuantityPerBatch + podl.PlannedQuantity - plannedQuantityPerBatch * podl.WeighOrderBatchQuantity;

							int nmbOfBatchesLeft = podl.WeighOrderBatchQuantity - 1;
							int batchNum = 1;
							while (nmbOfBatchesLeft > 0)
							{
								this.AddLine(itemProvider, ooWeighOrder, podl, plannedQuantityPerBatch, batchNum);
								nmbOfBatchesLeft--;
								batchNum++;
							}

							AddLine(itemProvider, ooWeighOrder, podl, plannedQuantityRemainder, batchNum);

						}
						else
						{
							// An unsplit line keeps the full planned quantity and has no batch
							// sequence.
							AddLine(itemProvider, ooWeighOrder, podl, podl.PlannedQuantity, null);
						}
					}
				}

				AddBO(ooWeighOrder);

				return ooWeighOrder.DocEntry;
			}

			return null;
		}

		/// <summary>
		/// Opens each line fully unweighed: the open quantity equals the line quantity, the weighed
		/// quantity is zero, and the unit comes from the cached item info for the production line's
		/// item.
		/// </summary>
		private void AddLine(TordeniaItemAllConnectionsProvider itemProvider, TordeniaWeighOrder wo, TordeniaProductionOrderLine prodOrderLine, double lineQuantity, int? batchSequence)
		{
			TordeniaWeighOrderLine ooWeighOrderLine = GetNewAddedLine(wo, true);

			ooWeighOrderLine.BaseLine = prodOrderLine.LineNum;
			ooWeighOrderLine.BatchSequence = batchSequence;
			ooWeighOrderLine.Quantity = lineQuantity;
			ooWeighOrderLine.OpenQuantity = lineQuantity;
			ooWeighOrderLine.QuantityWeighed = 0;
			ooWeighOrderLine.Uom = itemProvider.GetCachedItemInfo(prodOrderLine.ItemCode).InventoryUom;
			ooWeighOrderLine.ItemCode = prodOrderLine.ItemCode;
		}
	}
}
