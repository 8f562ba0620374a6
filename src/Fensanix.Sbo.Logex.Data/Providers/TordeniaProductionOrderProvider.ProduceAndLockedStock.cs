/*
 * Reserves ingredient stock for a production order and then books the finished product, all inside
 * one transaction scope. For a normal order, each ingredient row from the ingredients query is
 * handled in one of two ways. Stocked ingredients get locking detail records at the
 * LockAfterLinedUp level, either created or enlarged. Ingredients flagged as must-be-produced are
 * first produced through a ProduceAndLock overload, and the resulting stock is locked.
 * ProduceExtended then performs the production, and one InventoryItemInfo is built per returned
 * identifier. Disassembly orders take a separate path: locks are keyed to line -1, a single
 * quantity is produced, and the result carries only the identifier. The ref lists are passed
 * through so nested and later production steps in the same transaction share them.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.Data.Algorithms.ConsummationAlgorithms;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using SAPbobsCOM;
// ReSharper disable StringLiteralTypo
// ReSharper disable CommentTypo

namespace Fensanix.Sbo.Logex.Data.Providers

{
    public partial class TordeniaProductionOrderProvider : SboProductionOrderProvider<TordeniaProductionOrder, TordeniaProductionOrderLine>
    {
        #region Public

        /// <summary>
        /// <para>Locks the stock of the ingredients of the production order and produces the product.</para>
        /// <para>Ingredients that must be produced are produced first by their own production order.</para>
        /// </summary>
        /// <param name="storageLocationLogisticCarriers">Storage location logistic carriers.</param>
        /// <param name="luid">if setLUID, this should contain already existing luid</param>
        /// <param name="listOfPackagingTypes">contain packaging types</param>
        /// <param name="outputLocationCode">Output warehouse when filled</param>
        /// <param name="depth">To prevent endless loop, this is internal variable.</param>
        /// <param name="batchInfo">Contain generated batch with bby date for itemcode to produce</param>
        /// <param name="listOfTransactionalBatchAttributeInfos">Contain batch attribute infos to batch number of item to produce</param>
        /// <param name="listOfSerialNumbers">If it is filled, list of serials which should be created, number of records should be the same like quantity to produce(will be splitted by 1)</param>
        /// <param name="quantityUom2ToProduce">quantity uom2 to produce.</param>
        /// <param name="alreadyConsumedWithinTransaction">List of already conusumed stock within this transaction.</param>
        /// <param name="alreadyProducedWithinTransaction">List of already produced stock within this transaction.</param>
        /// <param name="lineNumByProduct">line number of product to be produced.</param>
        /// <param name="createdReceipts">Output parameter containing list of created receipts.</param>
        public List<InventoryItemInfo> ProduceAndLock(
            int productionOrderDocEntry,
            double quantityToProduce,
            int depth,
            string storageLocationLogisticCarriers,
            string logisticCarrierCode,
            int? luid,
            bool setLUID,
            string itemCodeToProduce,
            string outputLocationCode,
            Collection<ItemTransactionalPackagingTypeInfo> listOfPackagingTypes,
            TordeniaDictionary<string, GeneratedBatchAndBestBeforeDateInfo> batchInfo,
            Collection<string> listOfSerialNumbers,
            Collection<ItemTransactionalBatchAttributeInfo> listOfTransactionalBatchAttributeInfos,
            double? quantityUom2ToProduce,
            int? lineNumByProduct,
            int splitInNrOfLogUnits,
            ref List<InventoryItemInfo> alreadyConsumedWithinTransaction,
            ref List<InventoryItemInfo> alreadyProducedWithinTransaction,
            out List<int> createdReceipts)
        {
            // The production order object type, as a string in baseTypeString, is the BaseType
            // written on every locking detail created here. It is also the key used to find
            // existing locks and other documents' locks for this order.
            const int ObjType = (int)BoObjectTypes.oProductionOrders;

            // Result list. On the normal path it gets one entry per identifier returned by
            // ProduceExtended, so it stays empty when none are returned. On the disassembly path
            // it gets exactly one entry.
            var newInventoryItemsToLock = new List<InventoryItemInfo>();
            string baseTypeString = ObjType.ToString();

            // Caps recursion through the must-be-produced branch. The check runs before the
            // increment, so a call arriving with depth 100 still runs and one arriving with 101
            // throws.
            if (depth > 100)
                throw new FensanixException(FensanixErrors.EndlessLoopDetected(s_log, depth, $"{nameof(TordeniaProductionOrderProvider)}.{nameof(ProduceAndLock)}()"));

            // depth is a value parameter, so only this call's copy grows. The nested
            // ProduceAndLock call receives this incremented value.
            depth++;

            // Every lock, nested production and produce step below runs in this scope. Complete is
            // called only after both paths finish, so any exception thrown below leaves the scope
            // without Complete.
            using (var newTransactionScope = TordeniaDbConnection.GetNewTransactionScope())
            {
                // Each call builds its own set of providers on the same Connection, so their work
                // falls inside the transaction scope opened above.
                var qualityStatusProvider = new TordeniaQualityStatusProvider(Connection);
                var lockingProvider = new TordeniaInventoryLockingDetailProvider(Connection);
                var allConnectionsProductionOrderProvider = new TordeniaProductionOrderAllConnectionsProvider(Connection);
                var allConnectionsItemProvider = new TordeniaItemAllConnectionsProvider(Connection);
                var itemTransactionalInfoProvider = new TordeniaItemTransactionalInfoProviderBase(Connection);
                var storageLocationProvider = new TordeniaOseStorageLocationProvider(Connection);
                var itemTransactionalPackagingTypeProvider = new TordeniaItemTransactionalPackagingTypeProvider(Connection);
                var prodLineProvider = new TordeniaOseProductionLineProvider(Connection);

                // Fetched once and passed to every GetItemsToConsumeExtended call. Only stock in
                // one of these quality statuses is offered for consumption.
                Collection<string> qualityStatesCodesWhichCanBeUsedForProduction = qualityStatusProvider.GetQualityStatusesCanBeUsedForProductionAsCollection();
                var warehouseProvider = new TordeniaOseWarehouseProvider(Connection);

                // Filled from the production location of the first ingredient row read, then
                // stamped as TordeniaWhsCode on every new locking detail. It stays null if the
                // query returns no rows.
                string warehouse = null;
                // Chooses between the normal ingredient path and the disassembly path below. The
                // two paths lock and produce differently.
                bool isDisassembledOrder = allConnectionsProductionOrderProvider.IsProductionOrderDisassembly(productionOrderDocEntry);
                string query;
                // Read once per call. It decides how an existing lock is enlarged: through the
                // business object with UpdateBO when true, or through UpdateLockingQuantities with
                // the SBO user's internal key when false.
                var auditTrailExistsOnLockingTable = lockingProvider.AuditTrailExistsOnLockingTable();
                // Shared by every GetItemsToConsumeExtended call in this invocation, on both
                // paths, so that call can reuse what it stored for earlier rows.
                var cachedConsumptionAlgorithm = new TordeniaDictionary<string, IConsumptionAlgorithm>();

                // if not disassembly order
                if (!isDisassembledOrder)
                {
                    // Ingredients are locked only when no by-product line number is given. With
                    // lineNumByProduct set, the method goes straight to batch generation and
                    // production.
                    if (!lineNumByProduct.HasValue)
                    {
                        // Adds what was already produced in the current run to the requested
                        // quantity, so the requirement covers the whole run. Locks already placed
                        // for that earlier quantity are subtracted later through
                        // SumOfLockedStockForOrder.
                        double quantityProducedForCurrentRun = GetQuantityProducedForCurrentRun(productionOrderDocEntry, false);

                        // Each row returned is one ingredient line of the order. Its planned
                        // quantities, tolerance, batch types, rounding decimals and location
                        // fields drive the locking below.
                        query = SboCommands.GetQueryGetProductionIngredients(productionOrderDocEntry, this.Connection.DbTool);
                        
                        // key => LinedupLocationCode + ItemCode + BatchTypes
                        // value => Items to consume for previous data
                        var itemsToConsume = new TordeniaDictionary<string, KeyValuePair<Collection<InventoryItemInfo>, bool>>();

                        using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, Connection))
                        {
                            // Holds the production location of the row being processed. It is the
                            // fallback target location when the row has no lined-up location and
                            // is not in MPL_CONS_INPUT mode.
                            string currentLocationCode = "";

                            while (!rs.EoF)
                            {
                                if (string.IsNullOrEmpty(warehouse)) // take the first context warehouse (from production line)
                                {
                                    warehouse = warehouseProvider.GetWarehouseOfElement(rs.GetTypedValue<string>("U_TORDENIA_PLCD")); //we know this cannot be empty, so don't check
                                }

                                // Rows with U_TORDENIA_OPTI set to "Y" and non-inventory items are
                                // skipped entirely. They still reach MoveNext at the end of the
                                // loop.
                                if (rs.GetTypedValue<string>("U_TORDENIA_OPTI") != "Y" && rs.GetTypedValue<string>("InvntItem") == "Y")
                                {
                                    // Scales the run quantity by the line's share of the order's
                                    // planned quantity. Example: producing 10 with 5 already
                                    // produced this run, line planned 30, order planned 60, gives
                                    // 15 × 0.5 = 7.5.
                                    double quantity = (quantityToProduce + quantityProducedForCurrentRun) * (rs.GetTypedValue<double>("WOR1_PlannedQty") / rs.GetTypedValue<double>("PlannedQty"));
                                    // A percentage. With 7.5 required and 4 percent tolerance,
                                    // toleranceQuantity is 0.3, so a shortfall of up to 0.3 is
                                    // accepted by the stock check after the lock loop.
                                    double toleranceRatio = rs.GetTypedValue<double>("U_TORDENIA_QTYTOLPCT");
                                    double toleranceQuantity = quantity * toleranceRatio / 100;
                                    // A pipe-separated list of batch types. It is split below into
                                    // the filter passed to GetItemsToConsumeExtended.
                                    string batchTypes = rs.GetTypedValue<string>("U_TORDENIA_BTPK");
                                    string itemCode = rs.GetTypedValue<string>("ItemCode");
                                    int lineNum = rs.GetTypedValue<int>("LineNum");
                                    int uomRoundingDecimals = rs.GetTypedValue<int>("U_TORDENIA_UOMD");
                                    TordeniaItemInfo itemInfo = allConnectionsItemProvider.GetCachedItemInfo(itemCode);
                                    string linedUpLocationCode = rs.GetTypedValue<string>("LinedUpLocationCode");
                                    string productionManagerType = rs.GetTypedValue<string>("ProductionManagerType");
                                    string inputLocationCode = rs.GetTypedValue<string>("InputLocationCode");
                                    currentLocationCode = rs.GetTypedValue<string>("U_TORDENIA_PLCD");

                                    //the desired location code is the lined up location if present,
                                    //otherwise (if GE mode) the input location, otherwise the default production location code
                                    string newLocationCode = string.IsNullOrEmpty(linedUpLocationCode) ? productionManagerType == "MPL_CONS_INPUT" ? inputLocationCode : currentLocationCode : linedUpLocationCode;

                                    // Stays null when the line has no batch types, which passes no
                                    // batch type filter. A value of "A|B" becomes the two entries
                                    // "A" and "B".
                                    Collection<string> batchTypesSplitted = null;

                                    if (!string.IsNullOrEmpty(batchTypes))
                                    {
                                        batchTypesSplitted = new Collection<string>();

                                        foreach (string batchType in batchTypes.Split('|'))
                                        {
                                            batchTypesSplitted.Add(batchType);
                                        }
                                    }

                                    // Ingredients flagged as must-be-produced skip stock lookup
                                    // and instead go to the nested production in the else branch.
                                    if (rs.GetTypedValue<string>("IngredientMustBeProduced") != "Y")
                                    {
                                        // With direct consumption on the production manager, this
                                        // row gets no lock and no shortage check.
                                        if (rs.GetTypedValue<string>("DirectConsumptionOnProductionManager") != "Y")
                                        {
                                            Collection<InventoryItemInfo> itemsToConsumeCollection;

                                            // Joins location, item and raw batch types with '#',
                                            // for example "L1#ITEM1#A|B". Two lines of the same
                                            // item, location and batch types therefore share one
                                            // candidate list.
                                            string itemsToConsumeKey = newLocationCode + "#" + itemCode + "#" + batchTypes;

                                            // The candidate list is fetched once per key and
                                            // reused. How much of each entry is still free is
                                            // recomputed in the loop from the locking table, not
                                            // from this list.
                                            if (!itemsToConsume.TryGetValue(itemsToConsumeKey, out KeyValuePair<Collection<InventoryItemInfo>, bool> itemsToConsumeForCodeAndLocation))
                                            {
                                                var isReason27 = false;
                                                // double.MaxValue requests all matching stock rather
                                                // than this line's need. That lets the cached list
                                                // serve later rows with different quantities.
                                                itemsToConsumeCollection = storageLocationProvider.GetItemsToConsumeExtended(newLocationCode, null, itemCode, batchTypesSplitted, null, null, qualityStatesCodesWhichCanBeUsedForProduction, null, double.MaxValue, false, out isReason27, cachedConsumptionAlgorithm);

                                                itemsToConsumeForCodeAndLocation = new KeyValuePair<Collection<InventoryItemInfo>, bool>(itemsToConsumeCollection, isReason27);
                                                itemsToConsume.Add(itemsToConsumeKey, itemsToConsumeForCodeAndLocation);
                                            }
                                            else
                                            {
                                                itemsToConsumeCollection = itemsToConsumeForCodeAndLocation.Key;
                                            }

                                            // Reduces the need by what is already locked for this
                                            // order line, so a repeated call locks only the
                                            // difference. Example: 7.5 needed with 4 locked leaves
                                            // 3.5. If the existing lock covers the need, quantity
                                            // is zero or less and the loop below ends at once.
                                            quantity = FormattingHelper.RoundSAPDecimal(quantity - SumOfLockedStockForOrder(itemCode, baseTypeString, productionOrderDocEntry, lineNum), uomRoundingDecimals);
                                            foreach (InventoryItemInfo itemToConsume in itemsToConsumeCollection)
                                            {
                                                // Stops walking candidate stock as soon as the
                                                // line's remaining need is covered.
                                                if (quantity <= 0) //Quantity to lock in total
                                                {
                                                    break;
                                                }

                                                // Declared outside the try so the finally below can
                                                // dispose whichever business object was loaded or
                                                // created.
                                                TordeniaInventoryLockingDetail ild = null;
                                                try
                                                {
                                                    //Getting sum of quantities locked by other documents.
                                                    var lockedStock = itemToConsume.Quantity - lockingProvider.GetQuantityLockedByOtherDocuments(
                                                            itemCode,
                                                            itemToConsume.ItemTransactionalInfoKey,
                                                            itemToConsume.LogisticUnitIdentKey,
                                                            itemToConsume.QualityStatusCode,
                                                            itemToConsume.LocationCode,
                                                            TordeniaInventoryLockingLevel.LockAfterLinedUp,
                                                            baseTypeString,
                                                            productionOrderDocEntry,
                                                            lineNum,
                                                            null,
                                                            false);

                                                    // lockedStock is the part of this stock entry not
                                                    // locked by other documents. Example: entry 10 with
                                                    // 6 locked elsewhere gives 4, and with 3.5 still
                                                    // needed, 3.5 is taken. If other locks exceed the
                                                    // entry, the value is negative and nothing is locked
                                                    // from it.
                                                    double quantityToLock = Math.Min(lockedStock, quantity); //Quantity to lock by item from the stock.
                                                    if (quantityToLock > 0 && quantity > 0)
                                                    {
                                                        //Rounding quantity to lock according to line UoM.
                                                        quantityToLock = FormattingHelper.RoundSAPDecimal(quantityToLock, uomRoundingDecimals);

                                                        //Quantity to lock is zero because of rounding. Rounding it with general rouding to Item UoM.
                                                        if(quantityToLock == 0)
                                                        {
                                                            // Example: the line rounds to 0 decimals and 0.4
                                                            // remains, so rounding gives 0. The lock amount is
                                                            // then recomputed from the same minimum with the
                                                            // item's UoM decimals via CeilingForDecimals, so a
                                                            // fraction finer than the line precision can still
                                                            // be locked.
                                                            quantityToLock = FormattingHelper.CeilingForDecimals(Math.Min(lockedStock, quantity), itemInfo.UomDecimals);
                                                        }

                                                        // Finds an existing lock for the same item,
                                                        // transactional info, logistic unit, quality status,
                                                        // location, level and order line. A non-negative Key
                                                        // is its internal key, and Value holds the locked
                                                        // quantity and its UoM2 quantity.
                                                        KeyValuePair<int, KeyValuePair<double, double>> existingLockingDetail = lockingProvider.GetTopInventoryLockingDetailInternalKeyAndQuantityByProductAndBase(
                                                                itemCode,
                                                                itemToConsume.ItemTransactionalInfoKey,
                                                                itemToConsume.LogisticUnitIdentKey,
                                                                itemToConsume.QualityStatusCode,
                                                                itemToConsume.LocationCode,
                                                                TordeniaInventoryLockingLevel.LockAfterLinedUp,
                                                                baseTypeString,
                                                                productionOrderDocEntry,
                                                                lineNum,
                                                                null,
                                                                true);

                                                        if (existingLockingDetail.Key >= 0) //there already exists a locking detail record
                                                        {
                                                            int lockingDetailInternalKey = existingLockingDetail.Key;
                                                            double oldLockedStock = existingLockingDetail.Value.Key;
                                                            double oldLockedStockUom2 = existingLockingDetail.Value.Value;

                                                            // The lock grows only when the free amount exceeds
                                                            // what this line already holds. Otherwise the entry
                                                            // adds nothing and quantity is not reduced. Example:
                                                            // free 4, old lock 3 and 3.5 wanted gives an
                                                            // increase of 1, for a new total of 4.
                                                            if (lockedStock > oldLockedStock)
                                                            {
                                                                quantityToLock = FormattingHelper.RoundSAPDecimal(Math.Min(lockedStock - oldLockedStock, quantityToLock), uomRoundingDecimals);
                                                                double? newQuantityUom2 = TordeniaItemAllConnectionsProvider.CalculateWeightFromPieces(oldLockedStockUom2 + quantityToLock, itemInfo);

                                                                if (auditTrailExistsOnLockingTable)
                                                                {
                                                                    var existingInventoryLockingDetail = lockingProvider.GetInventoryLockingDetailsByProductAndBase(itemCode,
                                                                        itemToConsume.ItemTransactionalInfoKey,
                                                                        itemToConsume.LogisticUnitIdentKey,
                                                                        itemToConsume.QualityStatusCode,
                                                                        itemToConsume.LocationCode,
                                                                        TordeniaInventoryLockingLevel.LockAfterLinedUp,
                                                                        baseTypeString,
                                                                        productionOrderDocEntry,
                                                                        lineNum,
                                                                        null,
                                                                        true);

                                                                    // The internal-key lookup found a lock, so the
                                                                    // business object is expected too. If none comes
                                                                    // back, the exception aborts the whole call.
                                                                    if (existingInventoryLockingDetail.Count > 0)
                                                                    {
                                                                        ild = existingInventoryLockingDetail[0];
                                                                        ild.Quantity = oldLockedStock + quantityToLock;
                                                                        ild.QuantityUom2 = newQuantityUom2;
                                                                        lockingProvider.UpdateBO(ild, false, false);
                                                                    } else
                                                                    {
                                                                        throw new Exception("No inventory locking detail BO found for update.");
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    lockingProvider.UpdateLockingQuantities(lockingDetailInternalKey, (oldLockedStock + quantityToLock), newQuantityUom2, Connection.InternalKeySboUser);
                                                                }

                                                                // Only the increase counts against the remaining
                                                                // need, not the full existing lock.
                                                                quantity = FormattingHelper.RoundSAPDecimal(quantity - quantityToLock, uomRoundingDecimals);
                                                            }
                                                        }
                                                        else //there is no pre-existing locking detail, create a new locking detail record
                                                        {
                                                            try
                                                            {
                                                                // The new lock ties this exact stock entry
                                                                // (transactional info, logistic unit, quality
                                                                // status, location) to the order's doc entry and
                                                                // line, at the LockAfterLinedUp level.
                                                                ild = lockingProvider.GetNewBO();
                                                                ild.BaseEntry = productionOrderDocEntry;
                                                                ild.BaseLine = lineNum;
                                                                ild.BaseType = baseTypeString;
                                                                ild.InventoryLockingLevel = TordeniaInventoryLockingLevel.LockAfterLinedUp;
                                                                ild.ItemCode = itemCode;
                                                                ild.ItemTransactionalInfoKey = itemToConsume.ItemTransactionalInfoKey;
                                                                ild.LogisticUnitIdentKey = itemToConsume.LogisticUnitIdentKey;
                                                                ild.QualityStatusCode = itemToConsume.QualityStatusCode;
                                                                ild.StorageLocationCode = itemToConsume.LocationCode;
                                                                ild.Quantity = quantityToLock;
                                                                ild.QuantityUom2 = TordeniaItemAllConnectionsProvider.CalculateWeightFromPieces(ild.Quantity, itemInfo);
                                                                ild.TordeniaWhsCode = warehouse;

                                                                // A lock whose rounded quantity is not above the
                                                                // tiny threshold is not stored. The remaining need
                                                                // is reduced by quantityToLock either way.
                                                                if (FormattingHelper.RoundSAPDecimal(ild.Quantity, uomRoundingDecimals) > 0.0000001)
                                                                    lockingProvider.AddBO(ild);

                                                                quantity = FormattingHelper.RoundSAPDecimal(quantity - quantityToLock, uomRoundingDecimals);
                                                            }
                                                            finally
                                                            {
                                                                ild?.Dispose();
                                                            }
                                                        }
                                                    }
                                                }
                                                finally
                                                {
                                                    ild?.Dispose();
                                                }
                                            }

                                            // After all candidates, the rounded remainder may
                                            // exceed the tolerance only by the threshold. Example:
                                            // 0.2 left with 0.3 tolerance passes. 0.5 left throws,
                                            // reporting 0.2 beyond tolerance.
                                            if (FormattingHelper.RoundSAPDecimal(quantity, uomRoundingDecimals) - toleranceQuantity > 0.0000001)
                                            {
                                                throw new FensanixException(FensanixErrors.NotEnoughStockForConsumption(s_log, newLocationCode, itemCode, productionOrderDocEntry, FormattingHelper.RoundSAPDecimal(quantity, uomRoundingDecimals) - toleranceQuantity, toleranceQuantity));
                                            }
                                        }
                                    }
                                    else //ingredient must be produced, means that there is produce and lock for the ingredient
                                    {
                                        // Here the need is quantityToProduce times the row's
                                        // BaseQty, for example 10 × 0.25 = 2.5. The current-run
                                        // quantity and tolerance used above are not applied.
                                        quantity = quantityToProduce * rs.GetTypedValue<double>("BaseQty");
                                        // Looks up the order that produces this ingredient into
                                        // its lined-up location. A null result throws the error
                                        // below.
                                        int? productionProductionOrderDocEntry = allConnectionsProductionOrderProvider.GetProductionOrderForLinedUpLocationToBeProduced(itemCode, linedUpLocationCode);
                                        if (productionProductionOrderDocEntry != null)
                                        {
                                            // Calls the ProduceAndLock overload with these
                                            // arguments, passing the incremented depth and
                                            // producing into the lined-up location. The UoM2
                                            // quantity is derived from pieces, and
                                            // alreadyProducedWithinTransaction is shared with the
                                            // nested call.
                                            InventoryItemInfo newPuttedItemInfo = ProduceAndLock(productionProductionOrderDocEntry.Value, quantity, depth, storageLocationLogisticCarriers, null, null, true, itemCode, linedUpLocationCode, null, null, null, null,
                                                        TordeniaItemAllConnectionsProvider.CalculateWeightFromPieces(quantity, itemInfo), ref alreadyProducedWithinTransaction);
                                            if (newPuttedItemInfo != null)
                                            {
                                                // With direct consumption, the produced ingredient
                                                // is left unlocked for this order.
                                                if (rs.GetTypedValue<string>("DirectConsumptionOnProductionManager") != "Y")
                                                {
                                                    // create inventory locking detail
                                                    TordeniaInventoryLockingDetail ild = null;
                                                    try
                                                    {
                                                        bool newBO = false;

                                                        // Matches an existing lock on exactly the produced
                                                        // stock for this order line. If one is found it is
                                                        // enlarged; otherwise a new one is created.
                                                        var existingLockingdetails = lockingProvider.GetInventoryLockingDetailsByProductAndBase(itemCode, newPuttedItemInfo.ItemTransactionalInfoKey, newPuttedItemInfo.LogisticUnitIdentKey, newPuttedItemInfo.QualityStatusCode, newPuttedItemInfo.LocationCode, TordeniaInventoryLockingLevel.LockAfterLinedUp, baseTypeString, productionOrderDocEntry, lineNum, null, true);

                                                        if(existingLockingdetails.Count > 0)
                                                        {
                                                            ild = existingLockingdetails[0];
                                                        }

                                                        if (ild == null)
                                                        {
                                                            ild = lockingProvider.GetNewBO();
                                                            newBO = true;
                                                        }

                                                        if (newBO)
                                                        {
                                                            ild.BaseEntry = productionOrderDocEntry;
                                                            ild.BaseLine = lineNum;
                                                            ild.BaseType = baseTypeString;
                                                            ild.InventoryLockingLevel = TordeniaInventoryLockingLevel.LockAfterLinedUp;
                                                            ild.ItemCode = itemCode;
                                                            ild.ItemTransactionalInfoKey = newPuttedItemInfo.ItemTransactionalInfoKey;
                                                            ild.LogisticUnitIdentKey = newPuttedItemInfo.LogisticUnitIdentKey;
                                                            ild.QualityStatusCode = newPuttedItemInfo.QualityStatusCode;
                                                            ild.StorageLocationCode = newPuttedItemInfo.LocationCode;
                                                            // A new lock takes the produced quantity rounded to
                                                            // the line's decimals. The UoM2 value is computed
                                                            // from that rounded amount.
                                                            ild.Quantity = FormattingHelper.RoundSAPDecimal(newPuttedItemInfo.Quantity, uomRoundingDecimals);
                                                            ild.QuantityUom2 = TordeniaItemAllConnectionsProvider.CalculateWeightFromPieces(ild.Quantity, itemInfo);
                                                            ild.TordeniaWhsCode = warehouse;

                                                            lockingProvider.AddBO(ild);
                                                        }
                                                        else
                                                        {
                                                            // An existing lock grows by the produced quantity,
                                                            // and its UoM2 value is recomputed from the new
                                                            // total.
                                                            ild.Quantity += newPuttedItemInfo.Quantity;
                                                            ild.QuantityUom2 = TordeniaItemAllConnectionsProvider.CalculateWeightFromPieces(ild.Quantity, itemInfo);
                                                            lockingProvider.UpdateBO(ild, false, false);
                                                        }
                                                    }
                                                    finally
                                                    {
                                                        ild?.Dispose();
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // A null result from the nested production is
                                                // reported with the same error as a missing
                                                // production order.
                                                throw new FensanixException(FensanixErrors.CannotFindProductionOrderForIngredientThatNeedsToBeProduced(s_log, productionOrderDocEntry, itemCode));
                                            }
                                        }
                                        else
                                        {
                                            throw new FensanixException(FensanixErrors.CannotFindProductionOrderForIngredientThatNeedsToBeProduced(s_log, productionOrderDocEntry, itemCode));
                                        }
                                    }
                                }

                                // Reached for every row, including skipped ones. An exception
                                // thrown above leaves the loop and the scope.
                                rs.MoveNext();
                            }
                        }
                    }

                    // for the finished output product we need to generate batchnumber
                    if (batchInfo == null)
                    {
                        // When the caller passed no batch data, batch number and best-before date
                        // for the product come from the order itself. The caller's batch attribute
                        // infos are then dropped.
                        batchInfo = new TordeniaDictionary<string, GeneratedBatchAndBestBeforeDateInfo>();
                        batchInfo.Add(itemCodeToProduce, GetBatchAndBestBeforeDate(productionOrderDocEntry));
                        listOfTransactionalBatchAttributeInfos = null; //no need to save these to ITM tables, will generate other ones, withheld for later use
                    }

                    // This item info is replaced by the out parameter of
                    // GetQualityStatusCodeProduction inside the loop below. The batch check then
                    // uses that value.
                    TordeniaItemInfo itemToProduceInfo = allConnectionsItemProvider.GetCachedItemInfo(itemCodeToProduce);
                    // Splits the produced quantity into per-unit entries using
                    // splitInNrOfLogUnits, quantityUom2ToProduce and the serial numbers. Each
                    // entry holds one unit's share.
                    List<InventoryItemInfo> itemsToProduce = GetSplittedLogisticUnitsQuantities(quantityToProduce, quantityUom2ToProduce, splitInNrOfLogUnits, itemToProduceInfo, listOfSerialNumbers);
                    // Performs the actual production. It returns the created identifiers used as
                    // LogisticUnitIdentKey below, fills createdReceipts, and updates both ref
                    // lists.
                    List<int> createdInventoryTransfers = ProduceExtended(productionOrderDocEntry, itemsToProduce, outputLocationCode, null, logisticCarrierCode, luid, setLUID, null, null, null, batchInfo, listOfTransactionalBatchAttributeInfos, lineNumByProduct, ref alreadyConsumedWithinTransaction, ref alreadyProducedWithinTransaction, out createdReceipts);

                    // One returned item is built per created identifier. Each returned item
                    // carries its split share of the produced quantity; when all shares went onto
                    // one given identifier, that item carries the full quantity.
                    if (createdInventoryTransfers != null && createdInventoryTransfers.Count > 0)
                    {
                        // Position in itemsToProduce that matches the current identifier. It is
                        // used only when both lists have the same count.
                        int unitIndex = 0;
                        foreach (int newLuid in createdInventoryTransfers)
                        {
                            // Example: 3 splits and 3 identifiers means identifier i gets split
                            // i's quantities. With 3 splits and 1 identifier the counts differ, so
                            // that item gets quantityToProduce and quantityUom2ToProduce.
                            InventoryItemInfo splitUnit = itemsToProduce != null && itemsToProduce.Count == createdInventoryTransfers.Count ? itemsToProduce[unitIndex] : null;
                            unitIndex++;
                            // The production quality status is looked up once per identifier. Its
                            // out parameter refreshes itemToProduceInfo for the batch check that
                            // follows.
                            var newItemInfo = new InventoryItemInfo
                            {
                                ItemCode = itemCodeToProduce,
                                LocationCode = outputLocationCode,
                                LogisticUnitIdentKey = newLuid,
                                QualityStatusCode = allConnectionsItemProvider.GetQualityStatusCodeProduction(itemCodeToProduce, out itemToProduceInfo),
                                Quantity = splitUnit?.Quantity ?? quantityToProduce,
                                QuantityUom2 = splitUnit != null ? splitUnit.QuantityUom2 : quantityUom2ToProduce,
                            };

                            // Batch fields and a transactional info key are attached only when the
                            // product tracks a batch, second batch or best-before date. Their
                            // values come from the batchInfo entry for itemCodeToProduce.
                            if (itemToProduceInfo.HasBatchnumber || itemToProduceInfo.HasBestBeforeDate || itemToProduceInfo.HasSecondBatchNumber)
                            {
                                newItemInfo.SecondBatchNumber = batchInfo[itemCodeToProduce].BatchNumber2;
                                newItemInfo.BatchNumber = batchInfo[itemCodeToProduce].BatchNumber;
                                newItemInfo.BestBeforeDate = batchInfo[itemCodeToProduce].BestBeforeDate;
                                // Looks up an existing transactional info record for this batch
                                // combination. Only when none is found is one created.
                                int? itemTransactionalInfoKey = itemTransactionalInfoProvider.GetItemTransactionalInfoKey(itemCodeToProduce, batchInfo[itemCodeToProduce].BatchNumber, batchInfo[itemCodeToProduce].BatchNumber2, batchInfo[itemCodeToProduce].BestBeforeDate);

                                if (itemTransactionalInfoKey == null)
                                {
                                    itemTransactionalInfoKey = itemTransactionalInfoProvider.GetCreateItemTransactionalInfoKey(itemCodeToProduce, batchInfo[itemCodeToProduce].BatchNumber, batchInfo[itemCodeToProduce].BatchNumber2, batchInfo[itemCodeToProduce].BestBeforeDate);
                                    // Packaging types are recorded only for a transactional info
                                    // key created in this step, not for one that already existed.
                                    if (itemTransactionalInfoKey != null && listOfPackagingTypes != null)
                                    {
                                        foreach (ItemTransactionalPackagingTypeInfo tempPackagingTypeInfo in listOfPackagingTypes)
                                        {
                                            using (var packaging = itemTransactionalPackagingTypeProvider.GetNewBO())
                                            {
                                                // Each packaging entry becomes a record linked to
                                                // the new key. The using block disposes the business
                                                // object after AddBO.
                                                packaging.ItemTransactionalInfoKey = itemTransactionalInfoKey.Value;
                                                packaging.PackagingTypeCode = tempPackagingTypeInfo.PackagingTypeCode;
                                                packaging.Quantity = tempPackagingTypeInfo.Quantity;
                                                itemTransactionalPackagingTypeProvider.AddBO(packaging);
                                            }
                                        }
                                    }
                                }

                                newItemInfo.ItemTransactionalInfoKey = itemTransactionalInfoKey;
                            }

                            // Collected for the caller; nothing in this method locks these
                            // produced items.
                            newInventoryItemsToLock.Add(newItemInfo);
                        }
                    }
                }
                else // disassebled production order
                {
                    // Disassembly locks use -1 as BaseLine, both when stored and when looked up.
                    // Each ingredient is told apart only by item and stock identity.
                    const int itemLineNum = -1;
                    // amount that has been already disassembled during this run (for multiple finished subordinated items we need to calculate all of them at once)
                    double quantityProducedForCurrentRun = GetQuantityProducedForCurrentRun(productionOrderDocEntry, true);
                    // Returns the items produced by disassembly. Their stock at the production
                    // location is locked as the input of this order.
                    query = SboCommands.GetQueryGetProductionIngredientsForDisassembly(productionOrderDocEntry, this.Connection.DbTool);

                    using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, query, Connection))
                    {
                        while (!rs.EoF)
                        {
                            if (string.IsNullOrEmpty(warehouse)) // take the first context warehouse (from production line)
                            {
                                warehouse = warehouseProvider.GetWarehouseOfElement(rs.GetTypedValue<string>("U_TORDENIA_PLCD")); //we know this cannot be empty, so don't check
                            }

                            // Covers the whole run, for example 5 + 3 = 8. Existing locks are not
                            // subtracted here because an existing lock is overwritten rather than
                            // added to.
                            double quantityRequired = quantityToProduce + quantityProducedForCurrentRun;
                            string itemCode = rs.GetTypedValue<string>("ItemCode");
                            string locationCode = rs.GetTypedValue<string>("U_TORDENIA_PLCD");
                            int uomRoundingDecimals = rs.GetTypedValue<int>("U_TORDENIA_UOMD");
                            TordeniaItemInfo itemInfo = allConnectionsItemProvider.GetCachedItemInfo(itemCode);

                            // Unlike the normal path, this requests exactly quantityRequired and
                            // applies no batch type filter.
                            foreach (InventoryItemInfo itemToConsume in storageLocationProvider.GetItemsToConsumeExtended(locationCode, null, itemCode, null, null, null, qualityStatesCodesWhichCanBeUsedForProduction, null, quantityRequired, false, out var isReason27, cachedConsumptionAlgorithm))
                            {
                                TordeniaInventoryLockingDetail ild = null;
                                try
                                {
                                    bool newBO = false;

                                    // Finds an existing disassembly lock (line -1) on this stock
                                    // entry for the order.
                                    var existingLockingdetails = lockingProvider.GetInventoryLockingDetailsByProductAndBase(itemCode, itemToConsume.ItemTransactionalInfoKey, itemToConsume.LogisticUnitIdentKey, itemToConsume.QualityStatusCode, itemToConsume.LocationCode, TordeniaInventoryLockingLevel.LockAfterLinedUp, baseTypeString, productionOrderDocEntry, itemLineNum, null, true);

                                    if (existingLockingdetails.Count > 0)
                                    {
                                        ild = existingLockingdetails[0];
                                    }

                                    if (ild == null)
                                    {
                                        ild = lockingProvider.GetNewBO();
                                        newBO = true;
                                    }

                                    if (newBO)
                                    {
                                        ild.BaseEntry = productionOrderDocEntry;
                                        ild.BaseLine = itemLineNum;
                                        ild.BaseType = baseTypeString;
                                        ild.InventoryLockingLevel = TordeniaInventoryLockingLevel.LockAfterLinedUp;
                                        ild.ItemCode = itemCode;
                                        ild.ItemTransactionalInfoKey = itemToConsume.ItemTransactionalInfoKey;
                                        ild.LogisticUnitIdentKey = itemToConsume.LogisticUnitIdentKey;
                                        ild.QualityStatusCode = itemToConsume.QualityStatusCode;
                                        ild.StorageLocationCode = itemToConsume.LocationCode;
                                        // Locks the lesser of this entry's quantity and what is
                                        // still required, rounded to the line's decimals.
                                        ild.Quantity = FormattingHelper.RoundSAPDecimal(Math.Min(itemToConsume.Quantity, quantityRequired), uomRoundingDecimals);
                                        ild.QuantityUom2 = TordeniaItemAllConnectionsProvider.CalculateWeightFromPieces(ild.Quantity, itemInfo);
                                        ild.TordeniaWhsCode = warehouse;

                                        // A rounded quantity not above the tiny threshold is not
                                        // stored. The remaining requirement is still reduced by it
                                        // below.
                                        if (FormattingHelper.RoundSAPDecimal(ild.Quantity, uomRoundingDecimals) > 0.0000001)
                                            lockingProvider.AddBO(ild);
                                    }
                                    else
                                    {
                                        // An existing lock is set to the new amount rather than
                                        // increased. Example: old lock 2, entry 6 and 8 required
                                        // sets the lock to 6.
                                        ild.Quantity = FormattingHelper.RoundSAPDecimal(Math.Min(itemToConsume.Quantity, quantityRequired), uomRoundingDecimals);
                                        ild.QuantityUom2 = TordeniaItemAllConnectionsProvider.CalculateWeightFromPieces(ild.Quantity, itemInfo);
                                        lockingProvider.UpdateBO(ild, false, false);
                                    }

                                    // Example: 8 required minus 6 locked leaves 2 for the next
                                    // stock entry.
                                    quantityRequired = FormattingHelper.RoundSAPDecimal(quantityRequired - ild.Quantity, uomRoundingDecimals);
                                }
                                finally
                                {
                                    ild?.Dispose();
                                }
                            }

                            // No tolerance applies on this path. Any remainder above the threshold
                            // throws, and the error reports a tolerance of 0.
                            if (FormattingHelper.RoundSAPDecimal(quantityRequired, uomRoundingDecimals) - 0 > 0.0000001)
                            {
                                throw new FensanixException(FensanixErrors.NotEnoughStockForConsumption(s_log, locationCode, itemCode, productionOrderDocEntry, FormattingHelper.RoundSAPDecimal(quantityRequired, uomRoundingDecimals), 0));
                            }

                            // Reached only when the row's requirement was fully locked.
                            rs.MoveNext();
                        }
                    }

                    // for the finished output product we need to generate batchnumber
                    if (batchInfo == null)
                    {
                        // Same batch generation as on the normal path: batch data comes from the
                        // order, and caller attribute infos are dropped.
                        batchInfo = new TordeniaDictionary<string, GeneratedBatchAndBestBeforeDateInfo>();
                        batchInfo.Add(itemCodeToProduce, GetBatchAndBestBeforeDate(productionOrderDocEntry));
                        listOfTransactionalBatchAttributeInfos = null; //no need to save these to ITM tables, will generate other ones, withheld for later use
                    }
                   
                    // This ProduceExtended overload takes one quantity, without splitting into
                    // units, and returns a single identifier, which may be null.
                    int? luIdent = ProduceExtended(productionOrderDocEntry, quantityToProduce, outputLocationCode, null, logisticCarrierCode, luid, setLUID, false, null, null, batchInfo, null, listOfTransactionalBatchAttributeInfos, null, null, ref alreadyConsumedWithinTransaction, ref alreadyProducedWithinTransaction, out createdReceipts);
                    // The returned item carries only the identifier. Item code, quantity, location
                    // and batch data are left unset.
                    var newItemInfo = new InventoryItemInfo
                    {
                        LogisticUnitIdentKey = luIdent
                    };

                    newInventoryItemsToLock.Add(newItemInfo);
                }

                // Reached only when every ingredient row and the production succeeded on the path
                // taken.
                newTransactionScope.Complete();
            }

            // The list is returned after the transaction scope has been disposed.
            return newInventoryItemsToLock;
        }

        #endregion

        #region Private
        /// <summary>
        /// Sums the stock already locked for one order line: item, object type, doc entry and line
        /// number. It returns the Quantity column of the first result row, or 0 when the query
        /// returns no row. The normal path subtracts this from the line's need so locks are not
        /// placed twice.
        /// </summary>
        private double SumOfLockedStockForOrder(string itemCode, string objType, int docEntry, int lineNum)
        {
            using (ISboRecordset rs = SboRecordsetHelper.RunQuery(s_log, SboCommands.GetQueryGetSumOfLockedStockForOrder(itemCode, objType, docEntry, lineNum, Connection.DbTool), Connection))
            {
                if (!rs.EoF)
                {
                    return rs.GetTypedValue<double>("Quantity");
                }
            }

            return 0;
        }
        #endregion
    }
}
