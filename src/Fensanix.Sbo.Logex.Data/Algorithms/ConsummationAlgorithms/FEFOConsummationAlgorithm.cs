/*
 * Picks stock rows to cover a requested quantity by walking the FEFO inventory query in the order
 * it returns rows and taking from each row until the request is met. GetItemsToConsume opens one
 * TordeniaInventoryView with all the caller's filters passed through. It turns each row that holds
 * stock into an InventoryItemInfo and tracks what is still needed in remainingQuantity, stopping
 * at the first row that brings that to zero or below. Catch-weight items also get a second-unit
 * quantity, copied from the row when the row is used whole and recalculated from pieces otherwise.
 */
using System;
using System.Collections.ObjectModel;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Data.ViewObjects;

namespace Fensanix.Sbo.Logex.Data.Algorithms.ConsummationAlgorithms
{
   public class FEFOConsummationAlgorithm : SboProvider, IConsumptionAlgorithm
   {
      private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

      public FEFOConsummationAlgorithm()
         : base()
      { }

      public FEFOConsummationAlgorithm(SboConnection conn)
      {
         this.Connection = conn;
      }

      /// <param name="lockedByDocRefOrFree">Set to null to exclude locked stock from search, to a free document reference to return unlocked stock, or to retrieve stock locked by the doc reference</param>
      public Collection<InventoryItemInfo> GetItemsToConsume(string storLocCode, string sboWhsCode, string itemCode, Collection<string> batchNumbers, DateTime? bestBeforeDate, int? luid, Collection<string> qualityStatusCodes, DocumentRef lockedByDocRefOrFree, double quantity, bool useStockFromNonTordeniaWarehouse, out bool isFullQuantity)
      {
         Collection<InventoryItemInfo> itemsToConsume = new Collection<InventoryItemInfo>();
         TordeniaInventoryProvider inventoryInvoiceProvider = new TordeniaInventoryProvider(this.Connection);
         TordeniaItemAllConnectionsProvider itemInfoForTordeniaAddonProvider = new TordeniaItemAllConnectionsProvider(this.Connection);
         double remainingQuantity = quantity;

         using (TordeniaInventoryView inventoryReader = inventoryInvoiceProvider.GetInventoryForFEFOExtended(storLocCode, sboWhsCode, itemCode, batchNumbers, bestBeforeDate, luid, qualityStatusCodes, null, false, lockedByDocRefOrFree, null, useStockFromNonTordeniaWarehouse))
         {

            // Rows are read one at a time, so MoveNext has to run on every pass, skipped rows
            // included, for the loop to advance.
            while (!inventoryReader.EoF)
            {
               // Rows below 0.000001 count as empty and are passed over without consuming
               // anything.
               if (inventoryReader.Quantity >= 0.000001)
               {
                  TordeniaItemInfo itemInfo = itemInfoForTordeniaAddonProvider.GetCachedItemInfo(inventoryReader.ItemCode);
                  InventoryItemInfo itemToConsume = new InventoryItemInfo();

                  itemToConsume.BatchNumber = inventoryReader.BatchNumber;
                  itemToConsume.SecondBatchNumber = inventoryReader.BatchNumber2;
                  itemToConsume.BestBeforeDate = inventoryReader.BestBeforeDate;
                  itemToConsume.ItemTransactionalInfoKey = inventoryReader.ItemTransactionalKey;
                  itemToConsume.ItemCode = inventoryReader.ItemCode;
                  itemToConsume.ItemDescription = inventoryReader.ItemName;
                  itemToConsume.LocationCode = inventoryReader.StorLocCode;
                  itemToConsume.LogisticUnitIdentKey = inventoryReader.LUID;
                  itemToConsume.QualityStatusCode = inventoryReader.QualityStatusCode;
                  itemToConsume.SSCC = inventoryReader.SSCC;
                  // Each entry takes the smaller of what is still needed and what the row holds;
                  // with 10 requested and rows of 4 then 8, the entries are 4 and 6.
                  itemToConsume.Quantity = Math.Min(remainingQuantity, inventoryReader.Quantity);
                  if (itemInfo.IsCatchWeightItem)
                  {
                     itemToConsume.Uom2 = itemInfo.Uom2;
                     // Equality means the row was taken whole, so its recorded second-unit
                     // quantity is copied; otherwise the weight for the partial piece count is
                     // computed and capped at the row's own weight.
                     if (itemToConsume.Quantity == inventoryReader.Quantity)
                     {
                        itemToConsume.QuantityUom2 = inventoryReader.QuantityUom2;
                     }
                     else
                     {
                        double calculatedQuantityUom2 = TordeniaItemAllConnectionsProvider.CalculateWeightFromPieces(itemToConsume.Quantity, itemInfo).Value;
                        itemToConsume.QuantityUom2 = Math.Min(inventoryReader.QuantityUom2.Value, calculatedQuantityUom2);
                     }
                  }
                  remainingQuantity -= itemToConsume.Quantity;
                  itemToConsume.Uom = inventoryReader.Uom;
                  itemsToConsume.Add(itemToConsume);

                  // The check follows the add, so a request of 0 still adds one entry of quantity
                  // 0 before stopping.
                  if (remainingQuantity <= 0)
                  {
                     break;
                  }
               }
               inventoryReader.MoveNext();
            }
         }

         // If the rows run out before the need is covered, this is false and the list holds
         // everything that was found.
         isFullQuantity = remainingQuantity <= 0;

         return itemsToConsume;
      }
   }
}
