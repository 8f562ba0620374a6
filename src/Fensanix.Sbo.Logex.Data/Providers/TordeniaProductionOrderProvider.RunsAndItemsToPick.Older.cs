using System;
using System.Collections.Generic;
using System.Linq;
using System.Transactions;
using SAPbobsCOM;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Common;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Generators.PickingForProductionController;
using System.Collections.ObjectModel;

namespace Fensanix.Sbo.Logex.Data.Providers
{
  public partial class TordeniaProductionOrderProvider : SboProductionOrderProvider<TordeniaProductionOrder, TordeniaProductionOrderLine>
  {
    /// <summary>
    /// Returns different info about the first item (included in the <paramref name="consumeList"/>) with specified <paramref name="itemCode"/>,
    /// that has earliest Best before date or does not have it at all (having at least 1 without date is the case we want to return)
    /// </summary>
    private static ConsumeItemInfo GetEarliestBestBeforeDateOrBatchFromList(string itemCode, Collection<ConsumeItemInfo> consumeList)
    {
      DateTime bestBeforeDate = DateTime.MaxValue;
      SortedList<string, ConsumeItemInfo> itemInfoWithoutBestBeforeDate = new SortedList<string, ConsumeItemInfo>();
      ConsumeItemInfo earliestBestBeforeItemInfo = null;

      foreach (ConsumeItemInfo itemInfo in consumeList)
      {
          if (itemInfo.ItemCode == itemCode)
          {
            if (!itemInfo.BestBeforeDate.HasValue)
            {
              if (!itemInfoWithoutBestBeforeDate.ContainsKey(itemInfo.BatchNumber1))
              {
                itemInfoWithoutBestBeforeDate.Add(itemInfo.BatchNumber1, itemInfo);
              }
            }
            else
            {
              // The comparison is strict, so among entries with equal dates the first one in the
              // list is kept.
              if (bestBeforeDate > itemInfo.BestBeforeDate)
              {
                earliestBestBeforeItemInfo = itemInfo;
                bestBeforeDate = itemInfo.BestBeforeDate.Value;
              }
            }
          }
      }

      // A dated entry always wins over undated ones, even when undated entries exist.
      if (earliestBestBeforeItemInfo != null)
        return earliestBestBeforeItemInfo;
      if (itemInfoWithoutBestBeforeDate.Count > 0)
        return itemInfoWithoutBestBeforeDate[itemInfoWithoutBestBeforeDate.Keys[0]];
      // Null when no entry in the list has the item code.
      return null;
    }

    /// <summary>
    /// Returns first line in the order with <paramref name="itemCode"/> and not fully issued quantity
    /// </summary>
    private static int GetLineNumFromItemCode(TordeniaProductionOrder prodOrder, string itemCode)
    {
      int lineNum = -1;
      foreach (TordeniaProductionOrderLine line in prodOrder.Lines)
      {
        if (line.ItemCode == itemCode)
        {
          lineNum = line.LineNum;
          // The first matching line that is not fully issued stops the search. If every match is
          // fully issued, the last match is returned, and -1 if none match.
          if (line.IssuedQuantity < line.PlannedQuantity)
          {
            break;
          }
        }
      }
      return lineNum;
    }

    /// <summary>
    /// Updates production order with next production run
    /// </summary>
    private void SetNextRun(int productionOrderDocEntry)
    {
      using (TransactionScope transactionScope = TordeniaDbConnection.GetNewTransactionScope())
      {
        // Reading and incrementing the run share one transaction scope. A missing order leaves the
        // run unchanged.
        using (TordeniaProductionOrder prodOrder = GetBO(productionOrderDocEntry))
        {
          if (prodOrder != null)
          {
            prodOrder.ProductionRun++;
            UpdateBO(prodOrder, false, false);
          }
        }
        transactionScope.Complete();
      }
    }

    /// <summary>
    /// Returns quantity produced for current production run
    /// </summary>
    public double GetQuantityProducedForCurrentRun(int productionOrderDocEntry, bool isDisassembly)
    {
      return GetQuantityProducedForRun(productionOrderDocEntry, null, isDisassembly);
    }

    /// <summary>
    /// Returns quantity produced for specified production run
    /// </summary>
    public double GetQuantityProducedForRun(int productionOrderDocEntry, int? run, bool isDisassembly)
    {
      // No rows give 0. A null run is what the current-run overloads pass.
      double quantityProduced = 0.0;

      var queryGetPOReceiptQuantityForRun = isDisassembly ?
        SboCommands.GetQueryGetProducedQuantityForDisassembly(productionOrderDocEntry, run, this.Connection.DbTool) :
        SboCommands.GetQueryGetProducedQuantity(productionOrderDocEntry, run, this.Connection.DbTool);
      using (var recordset = new TordeniaCommandProviderInternal(this.Connection).RunQuery(queryGetPOReceiptQuantityForRun))
      {
        while (!recordset.EoF)
        {
          // Every returned row adds to the total, so the query decides which receipts count.
          quantityProduced += Convert.ToDouble(recordset["U_TORDENIA_PRQY"]);
          recordset.MoveNext();
        }
      }

      return quantityProduced;
    }

    /// <summary>
    /// Returns quantity disassembled for current production run and item
    /// </summary>
    public double GetQuantityDisassembledForCurrentRun(int productionOrderDocEntry, string itemCode)
    {
      return GetQuantityDisassembledForRun(productionOrderDocEntry, null, itemCode);
    }

    /// <summary>
    /// Returns quantity disassembled for specific run and itme
    /// </summary>
    public double GetQuantityDisassembledForRun(int productionOrderDocEntry, int? run, string itemCode)
    {
      double quantityProduced = 0.0;

      var queryGetPOReceiptQuantityForRun = SboCommands.GetQueryGetProducedQuantityForDisassembly(productionOrderDocEntry, run, itemCode, this.Connection.DbTool);
      using (var recordset = new TordeniaCommandProviderInternal(this.Connection).RunQuery(queryGetPOReceiptQuantityForRun))
      {
        while (!recordset.EoF)
        {
          quantityProduced += Convert.ToDouble(recordset["Quantity"]);
          recordset.MoveNext();
        }
      }

      return quantityProduced;
    }

    /// <summary>
    /// Validates that <paramref name="line"/> (assigned in Production Order) has 'I - Item' type
    /// </summary>
    /// <remarks>
    /// 'I - Item' type instead 'T - Resource' must be checked for all methods using Production Order Lines[SLCONSUMELIGHT-417]
    /// </remarks>
    private static bool IsItemItemtype(TordeniaProductionOrderLine line)
    {
      return line.ItemType == (ProductionItemType)0;
    }

    /// <summary>
    /// Returns maximal bulk of quantity, that can be produced now
    /// </summary>
    /// <param name="logisticCarrierLocationCode">input/output LC location code</param>
    /// <param name="areLogisticCarrierStoredOnOneLocation">Are Logistic Carriers (i.e. EWMs) stored on one location </param>
    public double? GetMaximumQuantityToProduce(int productionOrderDocEntry, double? quantityToProduce, bool areLogisticCarrierStoredOnOneLocation,
      string logisticCarrierLocationCode, TordeniaItemInfo tordeniaItemInfo)
    {
      // MaxValue is the "nothing limits this yet" sentinel. Every limit is applied with Math.Min
      // against it.
      const double MaxValue = double.MaxValue;
      double? maximumMultiplesInOnePart = MaxValue;
      double maximumQuantityAhead = MaxValue;
      var inventoryProvider = new TordeniaInventoryProvider(Connection);
      var itemProvider = new TordeniaItemAllConnectionsProvider(Connection);
      var qualityStatusProvider = new TordeniaQualityStatusProvider(Connection);
      var prodOrderProvider = new TordeniaProductionOrderAllConnectionsProvider(Connection);
      var osesl = new TordeniaOseStorageLocationProvider(Connection);

      int uomDecimals = tordeniaItemInfo.UomDecimals;
      using (var prodOrder = GetBO(productionOrderDocEntry))
      {
        if (prodOrder != null)
        {
          //for disbursement - we count with quantity in storage location
          if (prodOrder.Type == SboProductionOrderType.Disassembly)
          {
            TordeniaItemInfo prodOrderItemInfo = itemProvider.GetCachedItemInfo(prodOrder.ItemCode);
            if (prodOrderItemInfo.IsInventoryItem)
            {
              string locationCode;
              // The parent item's stock is read at the shared logistic-carrier location only for
              // logistic carriers when that option is on. Otherwise it is read at the production
              // line.
              if(areLogisticCarrierStoredOnOneLocation && prodOrderItemInfo.IsLogisticCarrier)
              {
                locationCode = logisticCarrierLocationCode;
              }
              else
              {
                locationCode = prodOrder.ProductionLineCode;
              }
              double stockQuantityDisassembly = inventoryProvider.GetStockQuantityExtended(prodOrder.ItemCode, null, false, null, null, locationCode,
                qualityStatusProvider.GetQualityStatusesCanBeUsedForProductionAsCollection(), null, false, false, out _) * 100d / 100d;
              maximumMultiplesInOnePart = Math.Min(maximumMultiplesInOnePart.Value, stockQuantityDisassembly);
              maximumQuantityAhead = Math.Min(maximumQuantityAhead, stockQuantityDisassembly);
            }
            // The produced quantity is subtracted only when stock actually set a limit. The result
            // is floored at 0, so over-production yields 0 and never a negative maximum.
            if (maximumQuantityAhead != MaxValue)
            {
              //decrease allowed quantity to produce by quantity planned on current production task in case of discarding an existing production task
              var quantityPickedForCurrentRun = FormattingHelper.RoundSAPDecimal(GetQuantityProducedForCurrentRun(productionOrderDocEntry, true), prodOrderItemInfo.UomDecimals);
              // The produced quantity is rounded to the item's decimals before subtracting, so a
              // floating-point residue cannot leave a tiny positive remainder.
              maximumQuantityAhead = Math.Max(0, maximumQuantityAhead - quantityPickedForCurrentRun);
              maximumMultiplesInOnePart = Math.Min(maximumMultiplesInOnePart.Value, maximumQuantityAhead);
            }
          }
          else
          {
            var qualityStatusesThatCanBeUsedForProductionCollection = qualityStatusProvider.GetQualityStatusesCanBeUsedForProductionAsCollection();
            if (prodOrder.ProductionOrderStepListKey == null)
            {
              var isCached = new TordeniaDictionary<string, bool>();
              var linedUpLocationProvider = new TordeniaLinedUpLocationProvider(Connection);
              var usedMaximalPortionsUpAheadWarehousePiecesForOneBatch = new TordeniaDictionary<string, double>();
              var prodOrderLines = new List<KeyValuePair<string, double>>();
              var itemsAvailabilityList = new TordeniaDictionary<string, double>();
              var linedUpLocationsWithPlannedQuantitySum = new TordeniaDictionary<string, TordeniaDictionary<string, TordeniaDictionary<QuantityTypes, double>>>();
              // This is declared outside the loop so its last value survives for the
              // produced-quantity check after the loop.
              string linedUpLocationIngredientTobeProduced = null;
              foreach (TordeniaProductionOrderLine line in prodOrder.Lines)
              {
                if (!line.HasToBeLinedUp)
                {
                  // This list takes every line that is not lined up, including manual and optional
                  // ones, so their planned quantities count toward the per-item share.
                  prodOrderLines.Add(new KeyValuePair<string, double>(line.ItemCode, line.PlannedQuantity));
                }
              }
              double prdPlannedQuantity = prodOrder.PlannedQuantity;
              foreach (TordeniaProductionOrderLine prodOrderLine in prodOrder.Lines)
              {
                if (prodOrderLine.IssueType != SboIssueMethod.Manual)
                {
                  double plannedLineQuantity = prodOrderLine.PlannedQuantity;
                  double quantityTolerancePercentage = prodOrderLine.QuantityTolerancePercentage;
                  int lineNum = prodOrderLine.LineNum;
                  bool isOptional = prodOrderLine.Optional;
                  bool hasToBeLinedUp = prodOrderLine.HasToBeLinedUp;
                  // A tolerance of 99.99% or more would make the divisor 100 - tolerance near
                  // zero, so such lines, optional lines and unplanned lines never limit the
                  // result.
                  if (!isOptional)
                    if (quantityTolerancePercentage < 99.99)
                      if (plannedLineQuantity > 0)
                      {
                        // handling issue [SLCONSUMELIGHT-417]
                        if (TordeniaStartUpProviderBase.SapDbVersion < 910190 || IsItemItemtype(prodOrderLine))
                        {
                          string lineItemCode = prodOrderLine.ItemCode;
                          if (!hasToBeLinedUp)
                          {
                            var itemInfo = itemProvider.GetCachedItemInfo(lineItemCode);
                            if (itemInfo.IsInventoryItem && !itemInfo.UseForTimeRegistration)
                            {
                              string locationCode;

                              string productionLineInputLocationCode = null;
                              string productionManagerType = null;
                              var queryGetProductionLineInputLocation = SboCommands.GetQueryGetInputLocationForProductionLine(prodOrder.ProductionLineCode, this.Connection.DbTool);
                              using (var recordset = new TordeniaCommandProviderInternal(this.Connection).RunQuery(queryGetProductionLineInputLocation))
                              {
                                // Only the first row is read. With no row, the manager type stays
                                // null and stock is read at the production line code.
                                if (!recordset.EoF)
                                {
                                  productionLineInputLocationCode = recordset.GetTypedValue<string>("InputLocationCode");
                                  productionManagerType = recordset.GetTypedValue<string>("ProductionManagerType");
                                }
                              }

                              // The shared logistic-carrier location is used only for production
                              // lines of manager type MPL_CONS_INPUT. Other lines read stock at
                              // the production line itself.
                              if (areLogisticCarrierStoredOnOneLocation && itemInfo.IsLogisticCarrier && productionManagerType == "MPL_CONS_INPUT")
                              {
                                locationCode = logisticCarrierLocationCode;
                              }
                              else
                              {
                                if (productionManagerType != "MPL_CONS_INPUT") locationCode = prodOrder.ProductionLineCode;
                                else locationCode = productionLineInputLocationCode;
                              }

                              double itemStockQuantity;
                              // Stock is queried once per item code, at the location chosen for
                              // the first line of that item.
                              if (!itemsAvailabilityList.TryGetValue(lineItemCode, out itemStockQuantity))
                              {
                                itemStockQuantity = inventoryProvider.GetStockQuantityExtended(lineItemCode, null, false, null, null, locationCode,
                                  qualityStatusesThatCanBeUsedForProductionCollection, null, false, false, out _);
                                itemsAvailabilityList.Add(lineItemCode, itemStockQuantity);
                              }
                              if (plannedLineQuantity / prdPlannedQuantity != 0)
                              {
                                double plannedLineQuantityFractionWithTolerance;
                                if (!usedMaximalPortionsUpAheadWarehousePiecesForOneBatch.TryGetValue(lineItemCode, out plannedLineQuantityFractionWithTolerance))
                                {
                                  // The share per unit adds up every non-lined-up line with this
                                  // item code, so an item on two lines is measured against one
                                  // stock figure. It is cached per item, so later lines for the
                                  // item reuse it but still apply their own tolerance.
                                  plannedLineQuantityFractionWithTolerance = prodOrderLines.Where(l => l.Key == lineItemCode).Sum(x => x.Value / prdPlannedQuantity);
                                  usedMaximalPortionsUpAheadWarehousePiecesForOneBatch.Add(lineItemCode, plannedLineQuantityFractionWithTolerance);
                                }
                                // Stock is converted into product units, with the tolerance
                                // allowing extra. With stock 50, line planned 20 and order planned
                                // 10, the share is 2 per unit. At 0% tolerance that gives 25
                                // units; at 20% it gives 50 / 2 * 100 / 80 = 31.25. The tolerance
                                // check above keeps the divisor 100 - tolerance above 0.01.
                                double maximumPortionsUpAhead = itemStockQuantity / plannedLineQuantityFractionWithTolerance * 100 / (100 - quantityTolerancePercentage);
                                maximumMultiplesInOnePart = Math.Min(maximumMultiplesInOnePart.Value, maximumPortionsUpAhead);
                                maximumQuantityAhead = Math.Min(maximumQuantityAhead, maximumPortionsUpAhead);
                              }
                            }
                          }
                          else //[SLCONSUMELIGHT-18155] - linedup items
                          {
                            if (plannedLineQuantity / prdPlannedQuantity != 0)
                            {
                              var sotChildOrder = new KeyValuePair<string, bool>();
                              sotChildOrder = linedUpLocationProvider.GetFirstLinedUpLocationCodeAndIngredientMustBeProducedForProductionLine(prodOrder.ProductionLineCode, lineNum, productionOrderDocEntry);
                              linedUpLocationIngredientTobeProduced = sotChildOrder.Key;
                              bool ingredientMustBeProduced = sotChildOrder.Value;
                              //Item line is  linedUp
                              if (linedUpLocationIngredientTobeProduced != null)
                              {
                                if (!ingredientMustBeProduced)
                                {
                                  //check if item with that keys was already linedUp 
                                  //multiple situation - normal -> FIRSTLU, NORMAL, NorMAL 
                                  //type of location determines type of entry in dictionary and counting of value is than different!!!
                                  double itemQuantityWithinLinedUp;
                                  // This is the planned share per product unit for this item at
                                  // this lined-up location. With stock 30 there and two lines
                                  // planned 10 and 20 for an order of 10, the combined share is 3,
                                  // which limits production to 10 units.
                                  double sumOfPlanedQties = (plannedLineQuantity) / prdPlannedQuantity;
                                  TordeniaDictionary<string, TordeniaDictionary<QuantityTypes, double>> itemAvailability;
                                  if (!linedUpLocationsWithPlannedQuantitySum.TryGetValue(lineItemCode, out itemAvailability))
                                  {
                                    itemAvailability = new TordeniaDictionary<string, TordeniaDictionary<QuantityTypes, double>>();
                                    var linedUpItemsCollection = new TordeniaDictionary<QuantityTypes, double>();
                                    itemQuantityWithinLinedUp = inventoryProvider.GetStockQuantity(lineItemCode, null, false, null, null, linedUpLocationIngredientTobeProduced);
                                    linedUpItemsCollection.Add(QuantityTypes.QuantityInStock, itemQuantityWithinLinedUp);
                                    linedUpItemsCollection.Add(QuantityTypes.PlannedQuantity, plannedLineQuantity);
                                    itemAvailability.Add(linedUpLocationIngredientTobeProduced, linedUpItemsCollection);
                                    linedUpLocationsWithPlannedQuantitySum.Add(lineItemCode, itemAvailability);
                                  }
                                  else
                                  {
                                    TordeniaDictionary<QuantityTypes, double> linedItemLocationCodeCollection;
                                    if (!itemAvailability.TryGetValue(linedUpLocationIngredientTobeProduced, out linedItemLocationCodeCollection))
                                    {
                                      linedItemLocationCodeCollection = new TordeniaDictionary<QuantityTypes, double>();
                                      itemQuantityWithinLinedUp = inventoryProvider.GetStockQuantity(lineItemCode, null, false, null, null, linedUpLocationIngredientTobeProduced);
                                      linedItemLocationCodeCollection.Add(QuantityTypes.QuantityInStock, itemQuantityWithinLinedUp);
                                      linedItemLocationCodeCollection.Add(QuantityTypes.PlannedQuantity, plannedLineQuantity);
                                      itemAvailability.Add(linedUpLocationIngredientTobeProduced, linedItemLocationCodeCollection);
                                    }
                                    else
                                    {
                                      linedItemLocationCodeCollection.TryGetValue(QuantityTypes.QuantityInStock, out itemQuantityWithinLinedUp);
                                      double quantitiInPlan;
                                      linedItemLocationCodeCollection.TryGetValue(QuantityTypes.PlannedQuantity, out quantitiInPlan);
                                      // A further line for the same item and location adds its
                                      // plan to the stored total, so the location's stock is
                                      // divided by the combined share and not counted twice.
                                      sumOfPlanedQties = (quantitiInPlan + plannedLineQuantity) / prdPlannedQuantity;
                                      linedItemLocationCodeCollection.Remove(QuantityTypes.PlannedQuantity);
                                      // The running planned total is replaced, so the next line
                                      // for this item and location starts from the sum so far.
                                      linedItemLocationCodeCollection.Add(QuantityTypes.PlannedQuantity, (quantitiInPlan + plannedLineQuantity));
                                    }
                                  }

                                  // This is the same tolerance formula as for plain lines. For
                                  // example, stock 30 with share 3 and 10% tolerance gives 30 / 3
                                  // * 100 / 90 = 11.11 units.
                                  double plannedLineQuantityFractionWithTolerance = itemQuantityWithinLinedUp / sumOfPlanedQties * 100 / (100 - quantityTolerancePercentage);

                                  // The per-part maximum is always limited by lined-up stock. The
                                  // quantity ahead is limited only when the location is not
                                  // direct-consumption (see below).
                                  maximumMultiplesInOnePart = Math.Min(maximumMultiplesInOnePart.Value, plannedLineQuantityFractionWithTolerance);

                                  bool maximumQuantityAdaptedToConsiderDirectConsumptionLu;
                                  // Whether a location is direct-consumption is looked up once per
                                  // location code and then reused.
                                  if (!isCached.TryGetValue(linedUpLocationIngredientTobeProduced, out maximumQuantityAdaptedToConsiderDirectConsumptionLu))
                                  {
                                    maximumQuantityAdaptedToConsiderDirectConsumptionLu = osesl.DirectConsumptionLinedUpLocation(linedUpLocationIngredientTobeProduced);
                                    isCached.Add(linedUpLocationIngredientTobeProduced, maximumQuantityAdaptedToConsiderDirectConsumptionLu);
                                  }
                                  if (!maximumQuantityAdaptedToConsiderDirectConsumptionLu)
                                  {
                                    maximumQuantityAhead = Math.Min(maximumQuantityAhead, plannedLineQuantityFractionWithTolerance);
                                  }
                                }
                                else //child order is being produced
                                {
                                  var orderDocEntry = prodOrderProvider.GetProductionOrderForLinedUpLocationToBeProduced(lineItemCode, linedUpLocationIngredientTobeProduced);
                                  if (!orderDocEntry.HasValue)
                                  {//child order for the item is not planned to be produced, and there is not enough material => result is 0 => validation error
                                    // With no child order to supply the ingredient, both limits
                                    // drop to 0, and 0 is what the method returns.
                                    maximumMultiplesInOnePart = 0;
                                    maximumQuantityAhead = 0;
                                  }
                                  else
                                  {
                                    var tordeniaItemInfo1 = itemProvider.GetCachedItemInfo(lineItemCode);
                                    // This recurses into the child order that produces this
                                    // ingredient. The ingredient's item info is passed, so the
                                    // child's result is rounded to the ingredient's decimals.
                                    double? childOrderMaximumQuantity = GetMaximumQuantityToProduce(orderDocEntry.Value, null, areLogisticCarrierStoredOnOneLocation, logisticCarrierLocationCode, tordeniaItemInfo1);
                                    if (childOrderMaximumQuantity == -1)
                                      childOrderMaximumQuantity = null;
                                    maximumMultiplesInOnePart = Math.Min(maximumMultiplesInOnePart.Value, childOrderMaximumQuantity ?? MaxValue);
                                    maximumQuantityAhead = Math.Min(maximumQuantityAhead, childOrderMaximumQuantity ?? MaxValue);
                                  }
                                }
                              }
                              else //if line is linedUp, but does not have any location linedUp, because it is not storage managed => no item can be produced
                              {
                                // A lined-up line with no lined-up location caps the whole order
                                // at 0.
                                maximumMultiplesInOnePart = 0;
                                maximumQuantityAhead = 0;
                              }
                            }
                          }
                        }
                      }
                }
              }
              if (maximumQuantityAhead != MaxValue)
              {
                //decrease allowed quantity to produce by quantity planned on current production task in case of discarding an existing production task
                double currentlyProducedQuantities = GetQuantityProducedForCurrentRun(productionOrderDocEntry, prodOrder.Type == SboProductionOrderType.Disassembly);
                // The lined-up location checked here is the one from the last lined-up line
                // visited in the loop, not from each line. When that location is
                // direct-consumption, quantity already produced this run is not subtracted.
                if (string.IsNullOrEmpty(linedUpLocationIngredientTobeProduced) || !osesl.DirectConsumptionLinedUpLocation(linedUpLocationIngredientTobeProduced))
                {
                  //the material is decreased from stock in goods receipt PO (disassemly) or backflush or from production receipt in case of output line lineup location
                  //so ingredient materials of the plan must be decreased - hence decrease the multip  les to produce
                  maximumQuantityAhead = Math.Max(0, maximumQuantityAhead - currentlyProducedQuantities);
                }

                maximumMultiplesInOnePart = Math.Min(maximumMultiplesInOnePart.Value, maximumQuantityAhead);
              }
            }
            else
            {
              //try to resolve the multiplier based on the prod step list
              if (quantityToProduce.HasValue)
              {
                var SlProvider = new TordeniaProductionOrderStepListProvider(this.Connection);
                int productionStepListKey = prodOrder.ProductionOrderStepListKey.Value;
                // Convert.ToInt32 rounds to the nearest integer, with halves going to even, so 2.5
                // requests the step-list input for 2 units.
                var input = SlProvider.GetProductionInputAndOutputForStepList(productionStepListKey, Convert.ToInt32(quantityToProduce));
                var usedOptionalInputItem = new TordeniaDictionary<string, double>();
                foreach (var item in input.InputList)
                {
                  if (item.Optional)
                  {
                    //check if we have it, add it
                    double stock = inventoryProvider.GetStockQuantityExtended(item.ItemCode, null, false, null, null, prodOrder.ProductionLineCode,
                      qualityStatusesThatCanBeUsedForProductionCollection, null, false, false, out _);
                    if (stock > 0)
                    {
                      // Optional inputs with stock at the production line are totalled per item
                      // code and handed to the consumption calculation as available.
                      if (!usedOptionalInputItem.ContainsKey(item.ItemCode))
                      {
                        usedOptionalInputItem.Add(item.ItemCode, 0);
                      }
                      usedOptionalInputItem[item.ItemCode] += stock;
                    }
                  }
                }

                //prepare how much we wanna produce
                var wannaProduceQuantity = GetQuantityProducedForCurrentRun(productionOrderDocEntry, prodOrder.Type == SboProductionOrderType.Disassembly);
                wannaProduceQuantity += quantityToProduce.Value;

                // In this branch the result is either the requested quantity or 0. Any single
                // inventory input short at the production line gives 0.
                maximumMultiplesInOnePart = quantityToProduce.Value;
                var consumptionInput = SlProvider.GetProductionInputAndOutputForConsumation(productionStepListKey, Convert.ToInt32(wannaProduceQuantity), new TordeniaDictionary<string, double>(), usedOptionalInputItem);
                foreach (var item in consumptionInput.InputList)
                {
                  if (item.ItemInfo.IsInventoryItem && !item.ItemInfo.UseForTimeRegistration)
                  {
                    double stock = inventoryProvider.GetStockQuantityExtended(item.ItemCode, null, false, null, null, prodOrder.ProductionLineCode,
                      qualityStatusesThatCanBeUsedForProductionCollection, null, false, false, out _);
                    if (item.Quantity > stock)
                    {
                      maximumMultiplesInOnePart = 0;
                      break;
                    }
                  }
                }
              }
              else
              {
                //when we return "null," it means as much as we want => take the initial value
                maximumMultiplesInOnePart = null;
              }
            }
          }
        }
        else
        {
          // An order that is not found allows nothing to be produced.
          maximumMultiplesInOnePart = 0;
        }
      }
      if (maximumMultiplesInOnePart.HasValue)
      {
        // The untouched MaxValue sentinel means no line set a limit, and callers receive -1 for
        // that.
        if (maximumMultiplesInOnePart.Value == MaxValue)
        {//maxValue means, that nothing limits the order => -1 (no limit)
          maximumMultiplesInOnePart = -1;
        }
        else
        {
          // The result is truncated down to the unit's decimals. The tiny addend absorbs binary
          // error. With 2 decimals, 3.456 becomes 3.45, and 0.29 (stored as 0.2899999…) still
          // becomes 0.29 rather than 0.28.
          double subunitPrecision = Math.Pow(10, uomDecimals);
          maximumMultiplesInOnePart = (FormattingHelper.RoundSAPDecimal(Math.Floor(maximumMultiplesInOnePart.Value * subunitPrecision + 0.000001) / subunitPrecision, (int)uomDecimals));
        }
      }
      return maximumMultiplesInOnePart;
    }

    /// <summary>
    /// Gets maximum quantity that can be received to Goods Receipt PO for disassembling (type 2 - Disassembly) of one run.
    /// Uses quantity in storage location
    /// </summary>
    /// <param name="productionOrderDocEntry">Unique production order identifier</param>
    /// <param name="productionOrderLineNum">Line to fill initial production batch for</param>
    /// <param name="stillToQuantity">Quantity that is still to issue for this line item</param>
    /// <returns>Maximum quantity that can be disassembled in one run of the production.</returns>
    public double? GetMaximumQuantityToReceiveForDisassembly(int productionOrderDocEntry, int productionOrderLineNum, out double? stillToQuantity)
    {
      double? maxQuantityOut = null;
      // This stays null when the order or the line number is not found.
      stillToQuantity = null;

      var inventoryProvider = new TordeniaInventoryProvider(Connection);
      var itemProvider = new TordeniaItemAllConnectionsProvider(Connection);

      // If no line matches the line number, rounding falls back to whole units.
      int uomDecimals = 0;

      using (var prodOrder = GetBO(productionOrderDocEntry))
      {
        if (prodOrder != null)
        {
          // Quantity of produced product in storage
          double prodOrderQuantityInWarehouse = inventoryProvider.GetStockQuantity(prodOrder.ItemCode, null, false, null, null, prodOrder.ProductionLineCode);

          // The batch-size cap applies only when both values are set and there is more than one
          // batch.
          if (prodOrder.ProdBatchSize is { } prodBatchSize && prodOrder.NrOfProdBatches is { } nrOfProdBatches && nrOfProdBatches > 1)
          {
            // production must be batched - then one batch must not have more than maximal planned size of the batch
            prodOrderQuantityInWarehouse = Math.Min(prodOrderQuantityInWarehouse, prodBatchSize);
          }

          foreach (TordeniaProductionOrderLine prodOrderLine in prodOrder.Lines)
          {
            if (prodOrderLine.LineNum == productionOrderLineNum)
            {
              uomDecimals = itemProvider.GetCachedItemInfo(prodOrderLine.ItemCode).UomDecimals;

              double quantityPickedForRun = GetQuantityDisassembledForRun(productionOrderDocEntry, prodOrder.ProductionRun, prodOrderLine.ItemCode);

              // This is the base quantity still to receive for the line, floored at 0. Product
              // stock 40, line planned 20 and order planned 10 give 80 minus what was already
              // disassembled this run.
              stillToQuantity = Math.Max(0,
                prodOrderQuantityInWarehouse * prodOrderLine.PlannedQuantity / prodOrder.PlannedQuantity
                - quantityPickedForRun);

              if (!prodOrderLine.Optional && prodOrderLine.QuantityTolerancePercentage < 99.99)
              {
                // (optional line with tolerance is totaly ignored, because it is optional - can not be picked)
                // rounding - see IsQuantityPickedWithinTolerance()
                // max val = base quantity to be disassembled * tolerance
                maxQuantityOut = (prodOrderQuantityInWarehouse
                                  * prodOrderLine.PlannedQuantity / prodOrder.PlannedQuantity * 100) / (100 - prodOrderLine.QuantityTolerancePercentage)
                                // - quantity already "picked"
                                 - quantityPickedForRun;
                break;
              }
              else
              {
                // Optional or near-100%-tolerance lines get -1, meaning no upper limit.
                maxQuantityOut = -1;
              }
            }
          }
        }
        else
        {
          // PO not found
          maxQuantityOut = 0;
        }
      }
      if (maxQuantityOut.HasValue)
      {
        if (maxQuantityOut.Value == Double.MaxValue)
        {
          // no lines (no items to pick) - no limit on "picking"
          maxQuantityOut = -1;
        }
        else
        {
          // A -1 passes through this truncation unchanged: with 2 decimals, -100 + 0.000001 floors
          // to -100, giving -1 again.
          double subUnitPrecision = Math.Pow(10, uomDecimals);
          maxQuantityOut = (FormattingHelper.RoundSAPDecimal
            (Math.Floor(maxQuantityOut.Value * subUnitPrecision + 0.000001) / subUnitPrecision, (int)uomDecimals));
        }
      }
      return maxQuantityOut;
    }

    /// <summary>
    /// Get item to pick for given production order.
    /// </summary>
    /// <param name="productionOrderDocEntry">Production order identifier.</param>
    /// <param name="productionOrderLineNum">Production order line number.</param>
    /// <param name="inMemoryQuantityAlreadyPicked">In-memory-quantity already picked.</param>
    /// <param name="moveItemsInMemory">Items already included to the task internally - recognizes the just currently created task</param>
    /// <param name="isContinuousPicking">Is it continuous picking?</param>
    /// <returns>Returns item to pick.</returns>
    public PickingItemInfo GetItemToPick(int productionOrderDocEntry, int productionOrderLineNum,
                                         double inMemoryQuantityAlreadyPicked, Collection<MoveItemInfo> moveItemsInMemory, bool isContinuousPicking)
    {
      PickingItemInfo result = null;
      IPickingForProductionController picking = GetPickingForProductionController();
      TordeniaDictionary<string, TordeniaParameterValue> parameters = TordeniaProductionOrderProviderCommon.GetParametersPickingForProductionController(this.Connection);
      if (picking != null)
      {
        // Null is returned when no picking controller is available.
        result = picking.GetItemToPick(parameters, productionOrderDocEntry, productionOrderLineNum, inMemoryQuantityAlreadyPicked, moveItemsInMemory, isContinuousPicking);
      }
      return result;
    }

    /// <summary>
    /// Get items to pick for given production order.
    /// </summary>
    /// <param name="productionOrderDocEntry">Production order identifier.</param>
    /// <param name="productionOrderLineNum">Production order line number.</param>
    /// <param name="inMemoryQuantityAlreadyPicked">In-memory-quantity already picked.</param>
    /// <param name="luid">Defines LogexUid based on which items should be returned.</param>
    /// <param name="moveItemsInMemory">Items already included to the task internally - recognizes the just currently created task</param>
    /// <param name="isContinuousPicking">Is it continuous picking?</param>
    /// <returns>Returns items to pick.</returns>
    public Collection<PickingItemInfo> GetItemsToPick(int productionOrderDocEntry, int productionOrderLineNum,
                                         double inMemoryQuantityAlreadyPicked, int? luid, Collection<MoveItemInfo> moveItemsInMemory, bool isContinuousPicking)
    {
      IPickingForProductionController picking = GetPickingForProductionController();
      TordeniaDictionary<string, TordeniaParameterValue> parameters = TordeniaProductionOrderProviderCommon.GetParametersPickingForProductionController(this.Connection);
      Collection<PickingItemInfo> result = null;
      // Null, not an empty collection, when no picking controller is available.
      if (picking != null)
      {
        result = picking.GetItemsToPick(parameters, productionOrderDocEntry, productionOrderLineNum, inMemoryQuantityAlreadyPicked, -1, luid, moveItemsInMemory, isContinuousPicking);
      }
      return result;

    }

    /// <summary>
    /// Get item to pick for given BEAS production order.
    /// </summary>
    /// <param name="beasProduction">BEAS production order.</param>
    /// <param name="inMemoryQuantityAlreadyPicked">In-memory-quantity already picked.</param>
    /// <param name="moveItemsInMemory">Items already included to the task internally - recognizes the just currently created task</param>
    /// <param name="isContinuousPicking">Is it continuous picking?</param>
    /// <returns>Returns item to pick.</returns>
    public PickingItemInfo GetItemToPickForBeasProduction(BeasProductionOrderInfo beasProduction,
                                                          double inMemoryQuantityAlreadyPicked, Collection<MoveItemInfo> moveItemsInMemory, bool isContinuousPicking)
    {
      PickingItemInfo result = null;
      IPickingForProductionController picking = GetPickingForProductionController();
      TordeniaDictionary<string, TordeniaParameterValue> parameters = TordeniaProductionOrderProviderCommon.GetParametersPickingForProductionController(this.Connection);
      if (picking != null)
      {
        // Null is returned when no picking controller is available.
        result = picking.GetItemToPickForBeasProduction(parameters, beasProduction, inMemoryQuantityAlreadyPicked, moveItemsInMemory, isContinuousPicking);
      }
      return result;
    }

  }
}
