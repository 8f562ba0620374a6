/*
 * Extends an existing inventory transfer request with the part of each scanned logistic unit that
 * the pick lists did not take, and reserves that stock. Picked quantities are first totalled per
 * item and LUI key. Then each distinct LUI's free stock is queried, the picked totals are
 * subtracted from it, and any positive remainder becomes a new request line plus a RESERVED
 * locking detail. The request is saved once after all lines are added and disposed in a finally
 * block. The method returns whether any line was added.
 */
using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.GS1;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Data.SearchObjects;
using Fensanix.Sbo.Logex.Data.ViewObjects;
using System;
using System.Collections.Generic;
using System.Linq;
using Validate = Fensanix.Foundation.Validate;

namespace Fensanix.Sbo.Logex.Garritix.Data.Providers
{
    public class TordeniaGarritixInventoryTransferRequestProvider:SboProvider
    {
        private readonly static ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public TordeniaGarritixInventoryTransferRequestProvider()
        {
        }

        public TordeniaGarritixInventoryTransferRequestProvider(TordeniaDbConnection conn)
        {
            this.Connection = conn;
        }

        /// <summary>
        /// Needs an SboConnection. Returns true only if at least one line was added, but the
        /// request is updated even when none was.
        /// </summary>
        public bool AddInventoryTransferRequestLinesAndLockingForFullPalletsIfNecessary(int inventoryTransferRequestDocEntry, List<TordeniaPickList> pickLists)
        {
            Validate.IsOfType(this.Connection, "Connection", typeof(SboConnection));
            bool returnValue = false;
            TordeniaInventoryProvider inventoryProvider = new TordeniaInventoryProvider(this.SboConnection);
            TordeniaStockTransferRequestProvider sreqProvider = new TordeniaStockTransferRequestProvider(this.SboConnection);
            TordeniaOseWarehouseProvider warehouseProvider = new TordeniaOseWarehouseProvider(this.SboConnection);
            TordeniaInventoryLockingDetailProvider lockingDetailProvider = new TordeniaInventoryLockingDetailProvider(this.SboConnection);
            // first count the scanned full pallets
            Dictionary<string, double> itemLuiQuantities = new Dictionary<string, double>();
            foreach (TordeniaPickList pickList in pickLists)
            {
                foreach (TordeniaPickListLine pickLine in pickList.Lines)
                {
                    String key = pickLine.ItemCode;
                    if (pickLine.LogisticUnitIdentKey != null) key+= "|" + pickLine.LogisticUnitIdentKey;
                    if (itemLuiQuantities.ContainsKey(key))
                    {
                        itemLuiQuantities[key] += pickLine.Quantity;
                    }
                    else
                    {
                        itemLuiQuantities.Add(key, pickLine.Quantity);
                    }
                }
            }
            // Each LUI's free stock is queried only once, even when it appears on several lines or
            // pick lists.
            List<int> addedLuis = new List<int>();
            TordeniaStockTransferRequest stok = null;
            try
            {
                // add lines from complete LUIs on the pick list
                stok = sreqProvider.GetBO(inventoryTransferRequestDocEntry);
                foreach (TordeniaPickList pickList in pickLists)
                {
                    foreach (TordeniaPickListLine pickLine in pickList.Lines)
                    {
                        if (pickLine.LogisticUnitIdentKey != null && !addedLuis.Contains((int)pickLine.LogisticUnitIdentKey))
                        {
                            addedLuis.Add((int)pickLine.LogisticUnitIdentKey);
                            // Free stock is grouped at LUI level, skipping lost-and-found and
                            // disallowed locations, so each row is one item's quantity on that
                            // unit in one warehouse.
                            GetFreeStockParams searchParams = new GetFreeStockParams() { GroupingLevel = Fensanix.Sbo.Logex.Data.SearchParams.InventoryGroupingLevel.LUID, LogisticUnitIdentificationKey = (int)pickLine.LogisticUnitIdentKey, ExcludeLostAndFound = true, ExcludeDisallowedLocations = true};
                            using (var freeStockView = inventoryProvider.GetFreeStock<TordeniaGetFreeStockDetailView>(searchParams))
                            {
                                while (!freeStockView.EoF)
                                {
                                    double remainingQty = freeStockView.Quantity;
                                    String key = freeStockView.ItemCode;
                                    if (freeStockView.LogUnitIdentKey != null) key += "|" + freeStockView.LogUnitIdentKey;
                                    if (itemLuiQuantities.ContainsKey(key))
                                    {
                                        // Worked example: 40 picked against a free row of 100
                                        // leaves 60 to add and drops the counter to 0. A second
                                        // row with the same key then gets no deduction.
                                        double subtractQty = Math.Min(itemLuiQuantities[key], remainingQty);
                                        itemLuiQuantities[key] -= subtractQty;
                                        remainingQty -= subtractQty;
                                    }
                                    // if there is remaining quantity, then we add it to the sreq and locking
                                    if (remainingQty > 0)
                                    {
                                        returnValue = true;
                                        // The target warehouse is the request's own ToWarehouse,
                                        // and the source warehouse is mapped from the row's
                                        // Tordenia warehouse code.
                                        TordeniaStockTransferRequestLine newLine = sreqProvider.GetNewAddedStockTransferRequestLine(stok);
                                        newLine.ItemCode = freeStockView.ItemCode;
                                        newLine.Warehouse = stok.ToWarehouse;
                                        newLine.FromWarehouse = warehouseProvider.GetSboWarehouseCodeForTordeniaWarehouse(freeStockView.TordeniaWarehouseCode);
                                        newLine.Quantity = remainingQty;
                                        // Records the queried LUI on the line so it can be traced
                                        // back to the scanned unit.
                                        newLine["U_TORDENIA_SLUI"] = pickLine.LogisticUnitIdentKey.Value.ToString();
                                        using (var ilD = lockingDetailProvider.GetNewBO())
                                        {
                                            ilD.CardCode = null;
                                            ilD.CardName = null;
                                            // The reservation is at item-plus-LUI level and is
                                            // tied to the new request line through BaseEntry,
                                            // BaseType and the line's LineNum.
                                            ilD.InventoryLockingLevel = TordeniaInventoryLockingLevel.ItemLUID;
                                            ilD.InventoryLockStatusCode = "RESERVED";
                                            ilD.ItemCode = newLine.ItemCode;
                                            ilD.ItemTransactionalInfoKey = null;
                                            ilD.LogisticUnitIdentKey = pickLine.LogisticUnitIdentKey;
                                            ilD.TordeniaWhsCode = freeStockView.TordeniaWarehouseCode;
                                            ilD.QualityStatusCode = freeStockView.QualityStatusCode;
                                            ilD.Quantity = newLine.Quantity;
                                            ilD.BaseEntry = inventoryTransferRequestDocEntry;
                                            ilD.BaseType = "1250000001";
                                            ilD.BaseLine = newLine.LineNum;
                                            // Each locking detail is added inside the loop, before
                                            // the request itself is updated after the loops.
                                            lockingDetailProvider.AddBO(ilD);
                                        }
                                    }
                                    freeStockView.MoveNext();
                                }
                            }
                        }
                    }
                }
                // Single save of all added lines. The finally block disposes the request whether
                // the save succeeds or throws.
                sreqProvider.UpdateBO(stok, false, false);
            }
            finally
            {
                if (stok != null) stok.Dispose();
            }
            return returnValue;
        }
    }
}
