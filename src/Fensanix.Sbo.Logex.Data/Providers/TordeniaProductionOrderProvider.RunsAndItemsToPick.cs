/*
 * Works out how much a production order can still produce or receive, sums the quantities booked
 * for a run, advances the run counter and hands ingredient picking to a picking controller.
 * GetMaximumQuantityToProduce is the core: it loads the order, turns each limiting ingredient's
 * stock at a resolved location into a limit on the finished quantity, and keeps the smallest
 * limit. It subtracts what the current run already produced, then rounds down to the item's unit
 * decimals; -1 means no limit. It calls itself for ingredients that another order must produce
 * first, and it reads run totals through GetQuantityProducedForCurrentRun. The three picking
 * methods share one pattern: fetch a controller and its parameters, then forward the call.
 */
namespace Fensanix.Sbo.Logex.Data.Providers
{
    using System;
    using System.Collections.Generic;
    using Fensanix.Foundation.Collections;
    using Fensanix.Foundation.Data.Sbo;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects;
    using Fensanix.Sbo.Logex.Data.BusinessObjects;
    using Fensanix.Sbo.Logex.Data.DataObjects;
    using System.Collections.ObjectModel;
    using SAPbobsCOM;
    using Fensanix.Foundation.Data.Sbo.Providers;
    using Fensanix.Foundation.Data.Sbo.Providers.Generics;
    using Fensanix.Foundation.Utilities;
    using System.Linq;
    using System.Transactions;


    public partial class TordeniaProductionOrderProvider : SboProductionOrderProvider<TordeniaProductionOrder, TordeniaProductionOrderLine>
    {
        /// <summary>
        /// The value of this method is that it chooses the batch for the customer depending on the BestBeforeDate. The earliest batch is chosen by the best before date.
        /// If the item has no Best Before Date then the earliest batch is chosen.
        /// </summary>
        private ConsumeItemInfo GetEarliestBestBeforeDateOrBatchFromList(string itemCode, Collection<ConsumeItemInfo> consumeList)
        {
            // DateTime.MaxValue is only a start value, so the first dated item for the code always
            // replaces it; the value itself is never returned.
            var bestBeforeDateMinValue = DateTime.MaxValue;
            // Undated candidates are keyed by batch number, and SortedList keeps them in key
            // order, so Keys[0] is the smallest batch number by the default string comparer. A
            // null batch number throws here, because SortedList does not accept null keys.
            var bestBeforeDateMinValueEntries = new SortedList<string, ConsumeItemInfo>();

            ConsumeItemInfo resultConsumeItem = null;

            // Example: dated items on day 5 and day 2 plus undated batches "B2" and "B1" return
            // the day-2 item. The undated ones are used only when no matching item has a date.
            foreach (var item in consumeList)
            {
                if (item.ItemCode != itemCode)
                {
                    continue;
                }

                if (item.BestBeforeDate != null)
                {
                    // The comparison is strict, so when several items share the earliest date, the
                    // first one in the list wins.
                    if (bestBeforeDateMinValue > item.BestBeforeDate.Value)
                    {
                        resultConsumeItem = item;
                        bestBeforeDateMinValue = item.BestBeforeDate.Value;
                    }
                    continue;
                }

                // For a repeated batch number, the first item seen is kept.
                if (!bestBeforeDateMinValueEntries.ContainsKey(item.BatchNumber1))
                {
                    bestBeforeDateMinValueEntries.Add(item.BatchNumber1, item);
                }
            }
            // A dated item always beats an undated one, whatever its batch number.
            if (resultConsumeItem != null)
            {
                return resultConsumeItem;
            }
            if (bestBeforeDateMinValueEntries.Count > 0)
            {
                return bestBeforeDateMinValueEntries[bestBeforeDateMinValueEntries.Keys[0]];
            }
            // Reached when no item has the requested item code, which includes an empty list.
            return null;
        }

        /// <summary>
        /// According to the item code, the method gets the line number that is to be completed first.
        /// </summary>
        private int GetLineNumFromItemCode(TordeniaProductionOrder prodOrder, string itemCode)
        {
            // Stays -1 when no line carries the item code.
            var lineNumSum = -1;
            foreach (var line in prodOrder.Lines)
            {
                if (line.ItemCode == itemCode)
                {
                    lineNumSum = line.LineNum;
                    if (line.IssuedQuantity < line.PlannedQuantity)
                    {
                        break;
                    }
                }
            }

            return lineNumSum;
        }

        #region Public methods

        /// <summary>
        /// do the following updates for the production order:
        /// 1. set the next run
        /// </summary>
        private void SetNextRun(int productionOrderDocEntry)
        {
            // The increment runs inside a transaction scope, so the order update is committed only
            // once Complete is reached.
            using (var scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                using (var productionOrder = this.GetBO(productionOrderDocEntry))
                {
                    // An unknown doc entry leaves the run unchanged, but the scope is still
                    // completed.
                    if (productionOrder != null)
                    {
                        // GetMaximumQuantityToReceiveForDisassembly passes ProductionRun as the
                        // run number. After this increment, disassembly totals are therefore read
                        // for the new run.
                        productionOrder.ProductionRun += 1;

                        this.UpdateBO(productionOrder, false, false);
                    }
                }
                scope.Complete();
            }
        }

        /// <summary>
        /// This method gets total quantity produced for the PRODUCTION ORDER RUN.
        /// </summary>
        public double GetQuantityProducedForCurrentRun(int productionOrderDocEntry, bool isDisassembly)
        {
            // A null run is handed to the query builder, which is how this wrapper asks for the
            // current run instead of a numbered one.
            return this.GetQuantityProducedForRun(productionOrderDocEntry, null, isDisassembly);
        }

        /// <summary>
        /// This method gets total quantity produced for the PRODUCTION ORDER respective RUN.
        /// </summary>
        public double GetQuantityProducedForRun(int productionOrderDocEntry, int? run, bool isDisassembly)
        {
            double producedQty = 0;
            // Disassembly orders use their own query; both queries take the same doc entry,
            // optional run and database tool.
            var fpcomQ = isDisassembly ? SboCommands.GetQueryGetProducedQuantityForDisassembly(productionOrderDocEntry, run, this.Connection.DbTool) : SboCommands.GetQueryGetProducedQuantity(productionOrderDocEntry, run, this.Connection.DbTool);

            using (ISboRecordset rs = (new TordeniaCommandProviderInternal(this.Connection)).RunQuery(fpcomQ))
            {
                // Every row's U_TORDENIA_PRQY is added, so several receipts in one run add up; no
                // rows gives 0.
                while (!rs.EoF)
                {
                    producedQty += Convert.ToDouble(rs["U_TORDENIA_PRQY"]);
                    rs.MoveNext();
                }
            }

            return producedQty;
        }

        /// <summary>
        /// This method gets total quantity disassembled for the current PRODUCTION ORDER run.
        /// </summary>
        public double GetQuantityDisassembledForCurrentRun(int productionOrderDocEntry, string itemCode)
        {
            // Same null-run convention as GetQuantityProducedForCurrentRun.
            return this.GetQuantityDisassembledForRun(productionOrderDocEntry, null, itemCode);
        }

        /// <summary>
        /// This method gets total quantity disassembled for the respective PRODUCTION ORDER run.
        /// </summary>
        public double GetQuantityDisassembledForRun(int productionOrderDocEntry, int? run, string itemCode)
        {
            double producedQty = 0;
            // This query also filters by item code, so each output line of a disassembly is
            // totalled separately.
            var fpcomQ = SboCommands.GetQueryGetProducedQuantityForDisassembly(productionOrderDocEntry, run, itemCode, this.Connection.DbTool);

            using (ISboRecordset rs = (new TordeniaCommandProviderInternal(this.Connection)).RunQuery(fpcomQ))
            {
                while (!rs.EoF)
                {
                    // Sums the Quantity column rather than U_TORDENIA_PRQY.
                    producedQty += Convert.ToDouble(rs["Quantity"]);
                    rs.MoveNext();
                }
            }

            return producedQty;
        }

        /// <summary>
        /// True when the line's ItemType equals the enum's default (zero) value.
        /// GetMaximumQuantityToProduce uses it to choose which lines to check on newer database
        /// versions.
        /// </summary>
        private static bool IsItemItemtype(TordeniaProductionOrderLine line)
        {
             return line.ItemType == default(ProductionItemType);
        }


        /// <summary>
        /// calculates the maximum quantity of ingredients available in stock for input and the quantity already produced for output.
        /// </summary>
        public double? GetMaximumQuantityToProduce(int productionOrderDocEntry, double? quantityToProduce, bool areLogisticCarrierStoredOnOneLocation, string logisticCarrierLocationCode, TordeniaItemInfo tordeniaItemInfo)
        {
            // double.MaxValue in both totals means that no limit has been found yet.
            // accumulatedQty collects every limit, while ingredientQty collects only the limits
            // from which the current run's produced quantity is later subtracted.
            double? accumulatedQty = double.MaxValue;
            double ingredientQty = double.MaxValue;
            var inventoryProvider = new TordeniaInventoryProvider(this.Connection);
            var itemProvider = new TordeniaItemAllConnectionsProvider(this.Connection);
            var qualityStatusProvider = new TordeniaQualityStatusProvider(this.Connection);
            var productionOrderProvider = new TordeniaProductionOrderAllConnectionsProvider(this.Connection);
            var linedUpLocationProvider = new TordeniaOseStorageLocationProvider(this.Connection);
            // The final rounding uses the decimals of the item info passed in, not those of the
            // order's header item.
            var uomDecimals = tordeniaItemInfo.UomDecimals;

            using (var productionOrder = this.GetBO(productionOrderDocEntry))
            {
                if (productionOrder != null)
                {
                    // In a disassembly the header item is the input, so its stock at the chosen
                    // location bounds what can be taken apart.
                    if (productionOrder.Type == SboProductionOrderType.Disassembly)
                    {
                        var disassemblyOutputInfo = itemProvider.GetCachedItemInfo(productionOrder.ItemCode);
                        if (disassemblyOutputInfo.IsInventoryItem)
                        {
                            string locationCode;
                            // When the caller says carriers share one location, logistic carriers
                            // are read there; every other item is read at the production line.
                            if (areLogisticCarrierStoredOnOneLocation && disassemblyOutputInfo.IsLogisticCarrier)
                            {
                                locationCode = logisticCarrierLocationCode;
                            }
                            else
                            {
                                locationCode = productionOrder.ProductionLineCode;
                            }
                            // The stock counted here is limited to the quality statuses allowed
                            // for production.
                            var disassemblyStockQuantity = inventoryProvider.GetStockQuantityExtended(productionOrder.ItemCode,
                                null,
                                false,
                                null,
                                null,
                                locationCode,
                                qualityStatusProvider.GetQualityStatusesCanBeUsedForProductionAsCollection(),
                                null,
                                false,
                                false,
                                out _) * 100 / 100;
                            accumulatedQty = Math.Min(accumulatedQty.Value, disassemblyStockQuantity);
                            ingredientQty = Math.Min(ingredientQty, disassemblyStockQuantity);
                        }

                        // Still MaxValue when the header item is not an inventory item; nothing is
                        // then subtracted, and the result becomes -1.
                        if (ingredientQty != double.MaxValue)
                        {
                            // The produced quantity is rounded to the output item's decimals.
                            // Example: stock 10 and 4 produced in the current run give at most 6;
                            // 12 produced is clamped to 0 by Math.Max.
                            var producedQuantity = FormattingHelper.RoundSAPDecimal(this.GetQuantityProducedForCurrentRun(productionOrderDocEntry, true), disassemblyOutputInfo.UomDecimals);
                            ingredientQty = Math.Max(0, ingredientQty - producedQuantity);
                            accumulatedQty = Math.Min(accumulatedQty.Value, ingredientQty);
                        }
                    }
                    else
                    {
                        var allowedQualityStatusesCommaSeparated = qualityStatusProvider.GetQualityStatusesCanBeUsedForProductionAsCollection();
                        // Orders without a step list check every ingredient line; orders with one
                        // take the step-list branch further down.
                        if (!productionOrder.ProductionOrderStepListKey.HasValue)
                        {
                            // These are per-call caches: the lined-up location check by location,
                            // quantity per unit by item, stock by item, and lined-up stock with
                            // summed planned quantity by item and location.
                            var lineLocationCodes = new TordeniaDictionary<string, bool>();

                            var linedUpLocationProdLineProvider = new TordeniaLinedUpLocationProvider(this.Connection);

                            var linedUpLocationCodes = new TordeniaDictionary<string, double>();

                            var operationLocationCodes = new List<KeyValuePair<string, double>>();

                            var itemStockInLineLocation = new TordeniaDictionary<string, double>();

                            var itemLinedUpStockInLocations = new TordeniaDictionary<string, TordeniaDictionary<string, TordeniaDictionary<QuantityTypes, double>>>();
                            //avoid the expensive method if the order doesn't have and routing step list assigned, because all ingredients need to be validated
                            foreach (var line in productionOrder.Lines)
                            {
                                if (!line.HasToBeLinedUp)
                                {
                                    operationLocationCodes.Add(new KeyValuePair<string, double>(line.ItemCode, line.PlannedQuantity));
                                }
                            }
                            var prdPlannedQuantity = productionOrder.PlannedQuantity;
                            foreach (var line in productionOrder.Lines)
                            {
                                // Manual issue lines never limit the quantity.
                                if (line.IssueType == SboIssueMethod.Manual)
                                {
                                    continue;
                                }
                                var lineQuantity = line.PlannedQuantity;
                                var quantityTolerancePercentage = line.QuantityTolerancePercentage;
                                var lineNumber = line.LineNum;
                                var isOptional = line.Optional;
                                var isHasToBeLinedUp = line.HasToBeLinedUp;

                                // Optional lines, lines with a tolerance of 99.99% or more, and
                                // lines without a planned quantity do not limit. From database
                                // version 910190 onward, only lines whose ItemType is the default
                                // value are checked.
                                if (isOptional == false
                                    && quantityTolerancePercentage < 99.99
                                    && lineQuantity > 0
                                    && (TordeniaStartUpProviderBase.SapDbVersion < 910190 || IsItemItemtype(line))
                                    )
                                {
                                    var lineItemCode = line.ItemCode;

                                    //the location can be retrived from the location provider if and only if the line quantity is not 0. 
                                    // the lines with zero qty could be source lines but they are not to be taken int account
                                    if (isHasToBeLinedUp == false)
                                    {
                                        // Non-inventory items and items used for time registration
                                        // are skipped.
                                        var lineItem = itemProvider.GetCachedItemInfo(lineItemCode);
                                        if (lineItem.IsInventoryItem == false || lineItem.UseForTimeRegistration)
                                        {
                                            continue;
                                        }

                                        // The same query runs again for each such line. When it
                                        // returns no row, both values stay null and the production
                                        // line code is used as the location.
                                        var fpcomQ = SboCommands.GetQueryGetInputLocationForProductionLine(productionOrder.ProductionLineCode, this.Connection.DbTool);

                                        string inputLocationCode = null;
                                        string productionManagerType = null;
                                        using (ISboRecordset rs = (new TordeniaCommandProviderInternal(this.Connection)).RunQuery(fpcomQ))
                                        {
                                            if (!rs.EoF)
                                            {
                                                inputLocationCode = rs.GetTypedValue<string>("InputLocationCode");
                                                productionManagerType = rs.GetTypedValue<string>("ProductionManagerType");
                                            }
                                        }
                                        string locationCode;
                                        // MPL_CONS_INPUT lines read stock at the line's input
                                        // location, or at the shared carrier location for carriers
                                        // when that option is on. Every other manager type reads
                                        // stock at the production line.
                                        if (areLogisticCarrierStoredOnOneLocation && lineItem.IsLogisticCarrier && productionManagerType == "MPL_CONS_INPUT")
                                        {
                                            locationCode = logisticCarrierLocationCode;
                                        }
                                        else
                                        {
                                            if (productionManagerType != "MPL_CONS_INPUT")
                                            {
                                                locationCode = productionOrder.ProductionLineCode;
                                            }
                                            else
                                            {
                                                locationCode = inputLocationCode;
                                            }
                                        }

                                        double lineItemStockInLineLocation;
                                        // Stock is cached by item code only, so a later line with
                                        // the same item reuses the location the first line
                                        // resolved.
                                        if (!itemStockInLineLocation.TryGetValue(lineItemCode, out lineItemStockInLineLocation))
                                        {
                                            lineItemStockInLineLocation = inventoryProvider.GetStockQuantityExtended(lineItemCode,
                                                null,
                                                false,
                                                null,
                                                null,
                                                locationCode,
                                                allowedQualityStatusesCommaSeparated,
                                                null,
                                                false,
                                                false,
                                                out _);
                                            itemStockInLineLocation.Add(lineItemCode, lineItemStockInLineLocation);
                                        }
                                        if (lineQuantity / prdPlannedQuantity != 0)
                                        {
                                            double quantityPerPrd;
                                            if (!linedUpLocationCodes.TryGetValue(lineItemCode, out quantityPerPrd))
                                            {
                                                // The quantity per unit of finished product is the
                                                // planned quantity of all non-lined-up lines with
                                                // this item divided by the order's planned quantity,
                                                // cached per item.
                                                quantityPerPrd =
                                                    operationLocationCodes.Where(l => l.Key == lineItemCode).Sum(x => x.Value / prdPlannedQuantity);
                                                linedUpLocationCodes.Add(lineItemCode, quantityPerPrd);
                                            }

                                            // Example: stock 50, two lines for the item planned 20
                                            // and 5, order planned 100 → per unit 0.25 → 200. A
                                            // 20% tolerance then gives 200 × 100 / 80 = 250.
                                            var qty = lineItemStockInLineLocation / quantityPerPrd * 100 / (100 - quantityTolerancePercentage);

                                            accumulatedQty = Math.Min(accumulatedQty.Value, qty);
                                            ingredientQty = Math.Min(ingredientQty, qty);
                                        }
                                    }
                                    else if (lineQuantity / prdPlannedQuantity != 0)
                                    {
                                        // Lined-up lines use the first lined-up location for this
                                        // line, together with a flag saying whether the ingredient
                                        // must be produced first.
                                        var locationToBeProducedBefore = linedUpLocationProdLineProvider.GetFirstLinedUpLocationCodeAndIngredientMustBeProducedForProductionLine(productionOrder.ProductionLineCode, lineNumber, productionOrderDocEntry);
                                        var locationCodeToBeProducedBefore = locationToBeProducedBefore.Key;
                                        var mustBeProduced = locationToBeProducedBefore.Value;
                                        if (locationCodeToBeProducedBefore != null)
                                        {
                                            // Stock already at the lined-up location limits the
                                            // quantity; it is read without a quality status
                                            // filter.
                                            if (mustBeProduced == false)
                                            {
                                                double locationStock;
                                                var quantityPerPrd = lineQuantity / prdPlannedQuantity;
                                                TordeniaDictionary<QuantityTypes, double> lineValues;
                                                double lineQuantityPlanned;
                                                bool isBuffer;
                                                // The first line for an item and location stores
                                                // that location's stock and the line's planned
                                                // quantity. A later line for the same pair adds its
                                                // planned quantity, so both lines share one stock.
                                                // Example: stock 30, lines planned 10 and 5, order
                                                // planned 100 → the first line gives 30 / 0.1 = 300,
                                                // the second 30 / 0.15 = 200.
                                                if (!itemLinedUpStockInLocations.TryGetValue(lineItemCode, out var lineDict))
                                                {
                                                    lineDict = new TordeniaDictionary<string, TordeniaDictionary<QuantityTypes, double>>();
                                                    var values = new TordeniaDictionary<QuantityTypes, double>();
                                                    locationStock = inventoryProvider.GetStockQuantity(lineItemCode, null, false, null, null, locationCodeToBeProducedBefore, null, null, false, false);
                                                    values.Add(QuantityTypes.QuantityInStock, locationStock);
                                                    values.Add(QuantityTypes.PlannedQuantity, lineQuantity);
                                                    lineDict.Add(locationCodeToBeProducedBefore, values);
                                                    itemLinedUpStockInLocations.Add(lineItemCode, lineDict);
                                                }
                                                else
                                                {
                                                    if (!lineDict.TryGetValue(locationCodeToBeProducedBefore, out lineValues))
                                                    {
                                                        lineValues = new TordeniaDictionary<QuantityTypes, double>();
                                                        locationStock = inventoryProvider.GetStockQuantity(lineItemCode, null, false, null, null, locationCodeToBeProducedBefore, null, null, false, false);
                                                        lineValues.Add(QuantityTypes.QuantityInStock, locationStock);
                                                        lineValues.Add(QuantityTypes.PlannedQuantity, lineQuantity);
                                                        lineDict.Add(locationCodeToBeProducedBefore, lineValues);
                                                    }
                                                    else
                                                    {
                                                        lineValues.TryGetValue(QuantityTypes.QuantityInStock, out locationStock);
                                                        lineValues.TryGetValue(QuantityTypes.PlannedQuantity, out lineQuantityPlanned);
                                                        quantityPerPrd = (lineQuantityPlanned + lineQuantity) / prdPlannedQuantity;
                                                        lineValues.Remove(QuantityTypes.PlannedQuantity);
                                                        lineValues.Add(QuantityTypes.PlannedQuantity, lineQuantityPlanned + lineQuantity);
                                                    }
                                                }

                                                var qty = locationStock / quantityPerPrd * 100 / (100 - quantityTolerancePercentage);
                                                accumulatedQty = Math.Min(accumulatedQty.Value, qty);
                                                // The location check is called at most once per
                                                // location code in a call.
                                                if (!lineLocationCodes.TryGetValue(locationCodeToBeProducedBefore, out isBuffer))
                                                {
                                                    isBuffer = linedUpLocationProvider.DirectConsumptionLinedUpLocation(locationCodeToBeProducedBefore);
                                                    lineLocationCodes.Add(locationCodeToBeProducedBefore, isBuffer);
                                                }
                                                // When the check returns true, the limit reaches
                                                // accumulatedQty only and is not reduced by the
                                                // produced quantity later.
                                                if (isBuffer == false)
                                                {
                                                    ingredientQty = Math.Min(ingredientQty, qty);
                                                }
                                            }
                                            else
                                            {
                                                //get all orders the we have to produce the ingredient for; select the ord w/ smallest quantity
                                                var ingrPrdOrdNum = productionOrderProvider.GetProductionOrderForLinedUpLocationToBeProduced(lineItemCode, locationCodeToBeProducedBefore);
                                                // With no order to produce the ingredient, nothing
                                                // can be produced.
                                                if (ingrPrdOrdNum == null)
                                                {
                                                    accumulatedQty = 0;
                                                    ingredientQty = 0;

                                                    // Both totals are taken by Math.Min, so later lines
                                                    // cannot raise them above 0 again.
                                                    continue;
                                                }

                                                //check if there is enough of ingredient
                                                var dependingItem = itemProvider.GetCachedItemInfo(lineItemCode);
                                                // This is a recursive call with no
                                                // quantityToProduce. If the depending order has a
                                                // step list, it returns null; null and the -1
                                                // "unlimited" value do not limit the quantity.
                                                var maxQtyForDependingProd = GetMaximumQuantityToProduce(ingrPrdOrdNum.Value, null, areLogisticCarrierStoredOnOneLocation, logisticCarrierLocationCode, dependingItem);
                                                if (maxQtyForDependingProd.HasValue && maxQtyForDependingProd.Value != -1)
                                                {
                                                    // The depending order's limit is rounded to its own
                                                    // item's decimals and applied as a quantity of this
                                                    // order's finished product.
                                                    accumulatedQty = Math.Min(accumulatedQty.Value, maxQtyForDependingProd.Value);
                                                    ingredientQty = Math.Min(ingredientQty, maxQtyForDependingProd.Value);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            //no location has been defined for the line; prod can not be started
                                            accumulatedQty = 0;
                                            ingredientQty = 0;
                                        }
                                    }
                                }
                            }

                            // The subtraction happens only when at least one ingredient limit was
                            // found. With none, the result stays MaxValue and becomes -1.
                            if (ingredientQty != double.MaxValue)
                            {
                                var quantityProduced = this.GetQuantityProducedForCurrentRun(productionOrderDocEntry, productionOrder.Type == SboProductionOrderType.Disassembly);
                                // Example: a limit of 250 with 40 produced in the current run
                                // leaves 210.
                                ingredientQty = Math.Max(0, ingredientQty - quantityProduced);
                                accumulatedQty = Math.Min(accumulatedQty.Value, ingredientQty);
                            }
                        }
                        else
                        {
                            // Step-list orders need a requested quantity. Without one, null is
                            // returned before any rounding, which the recursive caller treats as
                            // no limit.
                            if (!quantityToProduce.HasValue)
                            {
                                return null;
                            }

                            var provider = new TordeniaProductionOrderStepListProvider(this.Connection);
                            // Convert.ToInt32 rounds to the nearest integer, and halves go to the
                            // even neighbour, so 2.5 becomes 2 and 3.5 becomes 4.
                            var io = provider.GetProductionInputAndOutputForStepList(productionOrder.ProductionOrderStepListKey.Value, Convert.ToInt32(quantityToProduce));
                            TordeniaDictionary<string, double> optionalInputs = new TordeniaDictionary<string, double>();
                            // Optional inputs with positive stock at the production line are
                            // summed per item and handed to the consumption calculation below.
                            foreach (var input in io.InputList)
                            {
                                if (input.Optional)
                                {
                                    var inputStock = inventoryProvider.GetStockQuantityExtended(input.ItemCode,
                                        null,
                                        false,
                                        null,
                                        null,
                                        productionOrder.ProductionLineCode,
                                        allowedQualityStatusesCommaSeparated,
                                        null,
                                        false,
                                        false,
                                        out _);
                                    if (inputStock > 0)
                                    {
                                        if (!optionalInputs.ContainsKey(input.ItemCode))
                                        {
                                            optionalInputs.Add(input.ItemCode, 0);
                                        }

                                        optionalInputs[input.ItemCode] += inputStock;
                                    }
                                }
                            }

                            // Inputs are computed for the run's produced quantity plus the
                            // requested one, not for the requested quantity alone.
                            var alreadyProduced = this.GetQuantityProducedForCurrentRun(productionOrderDocEntry, productionOrder.Type == SboProductionOrderType.Disassembly);
                            alreadyProduced += quantityToProduce.Value;

                            // This branch either allows the full requested quantity or 0; it never
                            // returns a partial amount.
                            accumulatedQty = quantityToProduce.Value;
                            var io2 = provider.GetProductionInputAndOutputForConsumation(productionOrder.ProductionOrderStepListKey.Value, Convert.ToInt32(alreadyProduced), new TordeniaDictionary<string, double>(), optionalInputs);
                            //get the quantity to be consumed and verify if the required quantity for all inputs is in stock
                            foreach (var iin in io2.InputList)
                            {
                                // Each inventory input other than a time-registration item must
                                // have at least the computed quantity in stock at the production
                                // line. The first shortfall sets the result to 0.
                                if (iin.ItemInfo.IsInventoryItem && !iin.ItemInfo.UseForTimeRegistration)
                                {
                                    var inputInStock = inventoryProvider.GetStockQuantityExtended(iin.ItemCode,
                                        null,
                                        false,
                                        null,
                                        null,
                                        productionOrder.ProductionLineCode,
                                        allowedQualityStatusesCommaSeparated,
                                        null,
                                        false,
                                        false,
                                        out _);
                                    if (iin.Quantity > inputInStock)
                                    {
                                        accumulatedQty = 0;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // An unknown doc entry yields 0.
                    accumulatedQty = 0;
                }
            }

            if (accumulatedQty.HasValue)
            {
                // MaxValue means that no line limited the quantity, and it is returned as -1,
                // meaning unlimited.
                if (accumulatedQty.Value == double.MaxValue)
                {
                    accumulatedQty = -1;
                }
                else
                {

                    // Rounds down to uomDecimals. The small epsilon keeps a product such as 0.29 ×
                    // 100, which is 28.999999999999996 as a double, from dropping to 28. Example:
                    // 12.3456 with 2 decimals becomes 12.34.
                    var m = Math.Pow(10, uomDecimals);
                    accumulatedQty =
                        FormattingHelper.RoundSAPDecimal(
                            Math.Floor(accumulatedQty.Value * m + 0.000001) / m,
                            uomDecimals);
                }
            }

            return accumulatedQty;
        }

        /// <summary>
        /// Computes the quantity still receivable for one output line of a disassembly order and
        /// sets stillToQuantity to the share not yet received, without tolerance. It returns null,
        /// with stillToQuantity null, when no line has that number. It returns 0 when the order is
        /// missing, and -1 when the line is optional or its tolerance is 99.99% or more.
        /// </summary>
        public double? GetMaximumQuantityToReceiveForDisassembly(int productionOrderDocEntry, int productionOrderLineNum, out double? stillToQuantity)
        {
            double? accumulatedQty = null;
            stillToQuantity = null;

            var inventoryProvider = new TordeniaInventoryProvider(this.Connection);
            var itemProvider = new TordeniaItemAllConnectionsProvider(this.Connection);
            // Stays 0 when no line matches, but accumulatedQty is then null, so nothing is
            // rounded.
            var uomDecimals = 0;

            using (var productionOrder = this.GetBO(productionOrderDocEntry))
            {
                if (productionOrder != null)
                {
                    // The input is the header item at the production line, read without a quality
                    // status filter.
                    var inputStock = inventoryProvider.GetStockQuantity(productionOrder.ItemCode, null, false, null, null, productionOrder.ProductionLineCode, null, null, false, false); //input is get from production Line - for disassembly
                    // With more than one production batch, the input counted is at most one batch
                    // size.
                    if (productionOrder.ProdBatchSize != null && productionOrder.NrOfProdBatches != null && productionOrder.NrOfProdBatches > 1)
                    {
                        inputStock = Math.Min(inputStock, productionOrder.ProdBatchSize.Value);
                    }

                    foreach (var line in productionOrder.Lines)
                    {
                        if (line.LineNum == productionOrderLineNum)
                        {
                            uomDecimals = itemProvider.GetCachedItemInfo(line.ItemCode).UomDecimals;
                            // The received quantity is read for the order's current ProductionRun
                            // and this line's item.
                            var producedQty = this.GetQuantityDisassembledForRun(productionOrderDocEntry, productionOrder.ProductionRun, line.ItemCode);
                            // Example: input 40, line planned 30, order planned 10 → 120 expected;
                            // with 50 already received, stillToQuantity is 70.
                            stillToQuantity = Math.Max(0, inputStock * line.PlannedQuantity / productionOrder.PlannedQuantity - producedQty);

                            //determine if it is at least one quantity to produce for output to produce, pay attention not to be optional..if so, the qtyTolerance != 100%
                            if (!line.Optional && line.QuantityTolerancePercentage < 99.99)
                            {
                                // In the same example a 20% tolerance gives 120 × 100 / 80 − 50 =
                                // 100. Unlike stillToQuantity this value is not clamped, so a
                                // receipt above the limit yields a negative number.
                                accumulatedQty = inputStock * line.PlannedQuantity / productionOrder.PlannedQuantity * 100 / (100 - line.QuantityTolerancePercentage) - producedQty;
                                break;
                            }

                            // A line that does not limit gets -1, and the rounding below leaves it
                            // at -1.
                            accumulatedQty = -1;
                        }
                    }
                }
                else
                {
                    // A missing order gives 0 and leaves stillToQuantity null.
                    accumulatedQty = 0;
                }
            }

            if (accumulatedQty.HasValue)
            {
                if (accumulatedQty.Value == double.MaxValue)
                {
                    accumulatedQty = -1;
                }
                else
                {
                    var m = Math.Pow(10, uomDecimals);
                    accumulatedQty = FormattingHelper.RoundSAPDecimal(Math.Floor(accumulatedQty.Value * m + 0.000001) / m, uomDecimals);
                }
            }

            return accumulatedQty;
        }

        public PickingItemInfo GetItemToPick(int productionOrderDocEntry, int productionOrderLineNum, double inMemoryQuantityAlreadyPicked, Collection<MoveItemInfo> moveItemsInMemory, bool isContinuousPicking)
        {
            //move to new controller depending on the picking options defined in SBO - parameter  group PROD_IngrdPick
            PickingItemInfo iToPick = null;
            // GetPickingForProductionController picks the controller; when it returns null, this
            // method returns null.
            var pickingProdContr = this.GetPickingForProductionController();
            // The parameters are read before the null check, so they are fetched even when no
            // controller exists.
            var tordeniaParams = TordeniaProductionOrderProviderCommon.GetParametersPickingForProductionController(this.Connection);
            if (pickingProdContr != null)
            {
                iToPick = pickingProdContr.GetItemToPick(tordeniaParams, productionOrderDocEntry, productionOrderLineNum, inMemoryQuantityAlreadyPicked, moveItemsInMemory, isContinuousPicking);
            }

            return iToPick;
        }

        public Collection<PickingItemInfo> GetItemsToPick(int productionOrderDocEntry, int productionOrderLineNum, double inMemoryQuantityAlreadyPicked, int? luid, Collection<MoveItemInfo> moveItemsInMemory, bool isContinuousPicking)
        {
            //move to new controller depending on the picking options defined in SBO - parameter  group PROD_IngrdPick
            var pickingProdContr = this.GetPickingForProductionController();
            var tordeniaParams = TordeniaProductionOrderProviderCommon.GetParametersPickingForProductionController(this.Connection);
            Collection<PickingItemInfo> iToPick = null;
            if (pickingProdContr != null)
            {
                // Forwards the call like GetItemToPick, with a fixed -1 as the controller's fifth
                // argument and the luid passed through unchanged.
                iToPick = pickingProdContr.GetItemsToPick(tordeniaParams, productionOrderDocEntry, productionOrderLineNum, inMemoryQuantityAlreadyPicked, -1, luid, moveItemsInMemory, isContinuousPicking);
            }

            return iToPick;
        }

        public PickingItemInfo GetItemToPickForBeasProduction(BeasProductionOrderInfo beasProduction, double inMemoryQuantityAlreadyPicked, Collection<MoveItemInfo> moveItemsInMemory, bool isContinuousPicking)
        {
            //move to new controller depending on the picking options defined in SBO - parameter  group PROD_IngrdPick
            var pickingProdContr = this.GetPickingForProductionController();
            var tordeniaParams = TordeniaProductionOrderProviderCommon.GetParametersPickingForProductionController(this.Connection);
            PickingItemInfo iToPick = null;
            if (pickingProdContr != null)
            {
                // Beas production orders reach the controller as their info object instead of a
                // doc entry and line number.
                iToPick = pickingProdContr.GetItemToPickForBeasProduction(tordeniaParams, beasProduction, inMemoryQuantityAlreadyPicked, moveItemsInMemory, isContinuousPicking);
            }

            return iToPick;
        }

        #endregion
    }
}
