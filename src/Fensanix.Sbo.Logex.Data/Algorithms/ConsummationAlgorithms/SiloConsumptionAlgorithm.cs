/*
 * Chooses stock to consume from a storage location in ascending InventoryKey order, rounding each
 * amount to the unit's decimal places. GetItemsToConsume reads the location's parameters and
 * fetches inventory through the FIFO query, with the caller's batch, best-before, LUID and
 * quality-status filters passed as null. It copies the result into a DataSet and sorts it by
 * InventoryKey. Each row yields one InventoryItemInfo and lowers remainingQuantity until that
 * falls below 0.000001, and isFullQuantity is judged on the rounded remainder.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Data.ViewObjects;

namespace Fensanix.Sbo.Logex.Data.Algorithms.ConsummationAlgorithms
{
   public class SiloConsumptionAlgorithm : SboProvider, IConsumptionAlgorithm
   {
      private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

      public SiloConsumptionAlgorithm()
         : base()
      { }

      public SiloConsumptionAlgorithm(TordeniaDbConnection dbConn)
      {
         this.Connection = dbConn;
      }

      private static class Definitions
      {
         /// <summary>
         /// Quantities below this count as zero, both when skipping empty rows and when deciding
         /// that the request is covered.
         /// </summary>
         public const double minValidQuantity = 0.000001;
      }

      private TordeniaDictionary<string, TordeniaDictionary<string, TordeniaParameterValue>> m_listOfParameterValuesByCode = new TordeniaDictionary<string, TordeniaDictionary<string, TordeniaParameterValue>>();

      /// <param name="lockedByDocRefOrFree">Set to null to exclude locked stock from search, to a free document reference to return unlocked stock, or to retrieve stock locked by the doc reference</param>
      public Collection<InventoryItemInfo> GetItemsToConsume(string storLocCode, string sboWhsCode, string itemCode, Collection<string> batchNumbers, DateTime? bestBeforeDate, int? luid, Collection<string> qualityStatusCodes, DocumentRef lockedByDocRefOrFree, double quantity, bool useStockFromNonTordeniaWarehouse, out bool isFullQuantity)
      {
         TordeniaDictionary<string, TordeniaParameterValue> parameterValuesDictionary = this.GetParameters(storLocCode);
         // Declared outside the loop because the completeness check after it uses the decimal
         // count of the last row read; with no rows it stays 0.
         int itemDecimals = 0;
         Collection<InventoryItemInfo> itemsToConsume = new Collection<InventoryItemInfo>();
         double remainingQuantity = quantity;
         double siloCIBPercantage = TordeniaParameterValueProvider.GetParameterValue(parameterValuesDictionary, "SCA-CIBP", 1d);
         TordeniaInventoryProvider inventoryInvoiceProvider = new TordeniaInventoryProvider(this.Connection);
         TordeniaItemAllConnectionsProvider itemInfoForTordeniaAddonProvider = new TordeniaItemAllConnectionsProvider(this.Connection);

         using (TordeniaInventoryView inventoryReader = inventoryInvoiceProvider.GetInventoryForFIFOExtended(storLocCode, sboWhsCode, itemCode, null, null, null, null, null, false, lockedByDocRefOrFree, null, useStockFromNonTordeniaWarehouse))
         {

            // Sorting the DataSet rows by InventoryKey sets the consumption order in place of the
            // order the query returned.
            foreach (DataRow dr in SboRecordsetHelper.ConvertRecordsetToDataSet(s_log, inventoryReader).Tables[0].Select(null, String.Format("{0} ASC", Fensanix.Foundation.Data.DataSetClient.DataSetCommandHelper.EscapeColumnName("InventoryKey"))))
            {
               // Checked before each row, so a remainder that rounding has pushed below zero ends
               // the loop.
               if (remainingQuantity < Definitions.minValidQuantity)
               {
                  break;
               }

               TordeniaItemInfo itemInfo = itemInfoForTordeniaAddonProvider.GetCachedItemInfo(dr["ItemCode"] as string);
               // Reset for each row, so a row without UomDecimals falls back to whole units (0
               // decimals, step 1) instead of keeping the previous row's setting.
               itemDecimals = 0;
               double smallestDitigChange = 1;
               if (!dr.IsNull("UomDecimals"))
               {
                  itemDecimals = Convert.ToInt32(dr["UomDecimals"]);
                  // Two decimals give a step of about 0.01.
                  smallestDitigChange = Math.Pow(0.1, itemDecimals);
               }
               double quantityAvailable = Convert.ToDouble(dr["Quantity"]);
               if (quantityAvailable < Definitions.minValidQuantity)
               {
                  continue;
               }

               double quantityToConsume;
               // A row no bigger than one step is taken whole even when less is needed: with 2
               // decimals, 0.004 still needed and a row of 0.008, the entry is 0.008.
               if (quantityAvailable <= smallestDitigChange)
               {
                  quantityToConsume = quantityAvailable;
               }
               else
               {
                  // Otherwise the rounded need is capped by the rounded row amount, and that
                  // amount is never below one step: with 2 decimals, 5.237 needed and a row of
                  // 3.004 give 3.00; a following row of 10 then gives 2.24, leaving about -0.003.
                  quantityToConsume = Math.Min(FormattingHelper.RoundSAPDecimal(remainingQuantity, itemDecimals), Math.Max(smallestDitigChange, FormattingHelper.RoundSAPDecimal(quantityAvailable, itemDecimals)));
               }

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
               itemToConsume.Quantity = quantityToConsume;
               itemToConsume.Uom = dr["Uom"] as string;
               if (itemInfo.IsCatchWeightItem)
               {
                  itemToConsume.Uom2 = itemInfo.Uom2;
                  // The second-unit quantity is always recalculated from the consumed pieces
                  // rather than copied from the row.
                  itemToConsume.QuantityUom2 = TordeniaItemAllConnectionsProvider.CalculateWeightFromPieces(itemToConsume.Quantity, itemInfo);
               }

               itemsToConsume.Add(itemToConsume);
               remainingQuantity -= itemToConsume.Quantity;
            }
         }

         // In the example above, -0.003 rounded to two decimals is below 0.000001, so the request
         // counts as full.
         isFullQuantity = FormattingHelper.RoundSAPDecimal(remainingQuantity, itemDecimals) < Definitions.minValidQuantity;

         return itemsToConsume;
      }

      private TordeniaDictionary<string, TordeniaParameterValue> GetParameters(string storLocCode)
      {
         // Parameters are looked up under a key built from the location, such as "A1->CONS_ALG"
         // for location A1.
         return new TordeniaParameterValueProvider(this.Connection).GetParameterValuesAsDictionary(String.Format("{0}->{1}", storLocCode, "CONS_ALG"), true);
      }
   }
}
