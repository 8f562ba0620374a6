/*
 * Spreads a requested quantity across all stock rows of a location in proportion to their size, so
 * each row gives roughly the same share instead of one row being emptied first. GetItemsToConsume
 * loads the FEFO inventory into a DataSet sorted by ascending quantity and sums it. For each row
 * it takes remainingQuantity divided by the stock not yet visited as that row's share. Rows of one
 * step or less, rows under a threshold from the location's "SCA-CIBP" parameter, and rows reached
 * once the share hits 100% are taken whole. Rounding to the unit's decimals is tracked in
 * decimalDifference, which widens the final completeness check.
 */
using System;
using System.Collections.ObjectModel;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Data.ViewObjects;
using Fensanix.Foundation.Data.Sbo.Utilities;
using System.Data;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;

namespace Fensanix.Sbo.Logex.Data.Algorithms.ConsummationAlgorithms
{
   public class TankConsumptionAlgorithm : SboProvider, IConsumptionAlgorithm
   {
      private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

      public TankConsumptionAlgorithm()
         : base()
      { }

      public TankConsumptionAlgorithm(TordeniaDbConnection dbConn)
      {
         this.Connection = dbConn;
      }

      private static class Definitions
      {
         public const double minValidQuantity = 0.000001;
      }

      public static class Grouping
      {
         public const string General = "General";
      }

      /// <param name="lockedByDocRefOrFree">Set to null to exclude locked stock from search, to a free document reference to return unlocked stock, or to retrieve stock locked by the doc reference</param>
      public Collection<InventoryItemInfo> GetItemsToConsume(string storLocCode, string sboWhsCode, string itemCode, Collection<string> batchNumbers, DateTime? bestBeforeDate, int? luid, Collection<string> qualityStatusCodes, DocumentRef lockedByDocRefOrFree, double quantity, bool useStockFromNonTordeniaWarehouse, out bool isFullQuantity)
      {
         TordeniaDictionary<string, TordeniaParameterValue> parameterValuesDictionary = this.GetParameters(storLocCode);

         Collection<InventoryItemInfo> itemsToConsume = new Collection<InventoryItemInfo>();
         double remainingQuantity = quantity;
         double decimalDifference = 0;
         // Used as a percentage with a default of 1, so 1% of the extractable quantity applies
         // when the location sets no value.
         double tankCIBPercantage = TordeniaParameterValueProvider.GetParameterValue(parameterValuesDictionary, "SCA-CIBP", 1d);

         TordeniaInventoryProvider inventoryInvoiceProvider = new TordeniaInventoryProvider(this.Connection);
         TordeniaItemAllConnectionsProvider itemInfoForTordeniaAddonProvider = new TordeniaItemAllConnectionsProvider(this.Connection);

         using (TordeniaInventoryView inventoryReader = inventoryInvoiceProvider.GetInventoryForFEFOExtended(storLocCode, sboWhsCode, itemCode, null, null, null, null, null, false, lockedByDocRefOrFree, null, useStockFromNonTordeniaWarehouse))
         {
            // Ascending quantity puts the smallest rows first, where the threshold rule is most
            // likely to take them whole.
            Collection<DataRow> dataRows = new Collection<DataRow>(SboRecordsetHelper.ConvertRecordsetToDataSet(s_log, inventoryReader).Tables[0].Select(null, String.Format("{0} ASC", Fensanix.Foundation.Data.DataSetClient.DataSetCommandHelper.EscapeColumnName("Quantity"))));

            double totalAvailableQuantity = 0;
            foreach (DataRow dr in dataRows)
            {
               totalAvailableQuantity += Convert.ToDouble(dr["Quantity"]);
            }
            // With 30 requested, 60 in stock and the default of 1, rows of 0.3 or less are taken
            // whole.
            double totalMinimalExtractableQuantity = Math.Min(quantity, totalAvailableQuantity) * tankCIBPercantage / 100;


            foreach (DataRow dr in dataRows)
            {
               // Stops once the need is covered, leaving later rows untouched.
               if (remainingQuantity < Definitions.minValidQuantity)
               {
                  break;
               }

               int itemDecimals = 0;
               double smallestDigitChange = 1;
               if (!dr.IsNull("UomDecimals"))
               {
                  itemDecimals = Convert.ToInt32(dr["UomDecimals"]);
                  // Rounding the step removes floating-point noise: Math.Pow(0.1, 2) is
                  // 0.010000000000000002, which becomes 0.01.
                  smallestDigitChange = FormattingHelper.RoundSAPDecimal(Math.Pow(0.1, itemDecimals), itemDecimals);
               }
               double availableQuantity = Convert.ToDouble(dr["Quantity"]);
               if (availableQuantity < Definitions.minValidQuantity)
               {
                  continue;
               }

               double quantityToConsume;

               // The share is measured against stock not yet visited, because the total shrinks
               // after each row; with 30 needed from rows of 20 and 40, the share is 0.5 both
               // times, giving 10 and 20.
               double percentageOfTotalQuantity = remainingQuantity / totalAvailableQuantity;

               // A share of 1 or more means the rows left cannot exceed the need, so each of them
               // is emptied.
               if (percentageOfTotalQuantity >= 1 || availableQuantity <= totalMinimalExtractableQuantity || availableQuantity <= smallestDigitChange)
               {
                  quantityToConsume = availableQuantity;
                  // Taking the row whole leaves no rounding difference to widen the completeness
                  // tolerance below.
                  decimalDifference = 0;
               }
               else
               {
                  double quantityBasedOnPercentage = availableQuantity * percentageOfTotalQuantity;
                  quantityToConsume = FormattingHelper.RoundSAPDecimal(quantityBasedOnPercentage, itemDecimals);

                  // A rounded share below one step is raised to one step, and the negative
                  // difference this leaves is ignored by the Math.Max at the end.
                  if (quantityToConsume < smallestDigitChange)
                  {
                     decimalDifference = quantityToConsume - smallestDigitChange;
                     quantityToConsume = smallestDigitChange;
                  }
                  else
                  {
                     // Rounding down leaves a positive difference, for example 0.003 when 3.333
                     // becomes 3.33.
                     decimalDifference = quantityBasedOnPercentage - quantityToConsume;
                  }
               }

               TordeniaItemInfo itemInfo = itemInfoForTordeniaAddonProvider.GetCachedItemInfo(dr["ItemCode"] as string);

               InventoryItemInfo itemToConsume = new InventoryItemInfo();
               itemToConsume.BatchNumber = dr["BatchNumber1"] as string;
               itemToConsume.SecondBatchNumber = dr["BatchNumber2"] as string;
               if (!dr.IsNull("BestBeforeDate"))
               {
                  itemToConsume.BestBeforeDate = Convert.ToDateTime(dr["BestBeforeDate"]);
               }
               itemToConsume.ItemCode = dr["ItemCode"] as string;
               itemToConsume.ItemDescription = dr["ItemName"] as string;
               itemToConsume.LocationCode = dr["StorLocCode"] as string;
               if (!dr.IsNull("LUID"))
               {
                  itemToConsume.LogisticUnitIdentKey = Convert.ToInt32(dr["LUID"]);
               }
               if (!dr.IsNull("ItemTransactionalKey"))
               {
                  itemToConsume.ItemTransactionalInfoKey = Convert.ToInt32(dr["ItemTransactionalKey"]);
               }
               itemToConsume.QualityStatusCode = dr["QualityStatus"] as string;
               itemToConsume.SSCC = dr["SSCC"] as string;
               itemToConsume.Uom = dr["Uom"] as string;

               itemToConsume.Quantity = quantityToConsume;
               if (itemInfo.IsCatchWeightItem)
               {
                  itemToConsume.Uom2 = itemInfo.Uom2;
                  itemToConsume.QuantityUom2 = TordeniaItemAllConnectionsProvider.CalculateWeightFromPieces(itemToConsume.Quantity, itemInfo);
               }

               itemsToConsume.Add(itemToConsume);
               remainingQuantity -= itemToConsume.Quantity;
               // The whole row amount is removed from the total even when only part was consumed,
               // so the next share is computed over the rows still ahead.
               totalAvailableQuantity -= availableQuantity;
            }
         }

         // Only the difference from the last processed row counts; a positive value lets a small
         // rounding remainder still count as full.
         isFullQuantity = remainingQuantity < Definitions.minValidQuantity + Math.Max(0, decimalDifference);

         return itemsToConsume;
      }

      private TordeniaDictionary<string, TordeniaParameterValue> GetParameters(string storLocCode)
      {
         // Parameters are looked up under a key such as "A1->CONS_ALG" for location A1.
         return new TordeniaParameterValueProvider(this.Connection).GetParameterValuesAsDictionary(String.Format("{0}->{1}", storLocCode, "CONS_ALG"), true);
      }
   }
}
