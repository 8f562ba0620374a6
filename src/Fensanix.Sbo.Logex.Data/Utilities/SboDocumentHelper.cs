using Fensanix.Foundation;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.XmlSerializing;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Licensing;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.BusinessObjects.XmlSerializing;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace Fensanix.Sbo.Logex.Data.Utilities {
   /// <summary>
   /// Builds extra document lines for returnable items (such as crates) that belong to the products
   /// already on a document.
   /// </summary>
   public static class SboDocumentHelper {
      private static readonly ILog s_log = LogProvider.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

      /// <summary>
      /// Indicates if inventory items should be used to keep track of returnable items
      /// </summary>
      /// <param name="conn"></param>
      /// <param name="locationCode"></param>
      /// <param name="retItemStorLocCode"></param>
      /// <returns></returns>
      public static bool UseInventoryItemsForReturnableItems(SboConnection conn, string locationCode, out string retItemStorLocCode) {
         // Stays null when neither setting enables inventory returnable items, so the method then
         // returns false.
         retItemStorLocCode = null;
         bool continuousStockManagement = StartUpValues.GetStartUpValues(conn).ContinuousStockManagement;
         TordeniaOseCompanyProvider oseCompanyProvider = new TordeniaOseCompanyProvider(conn);
         TordeniaOseWarehouseProvider warehouseProvider = new TordeniaOseWarehouseProvider(conn);

         // Either continuous stock management or the company setting is enough to look up a
         // storage location for returnable items.
         if (continuousStockManagement || oseCompanyProvider.UseInventoryReturnableItems()) {
            retItemStorLocCode = warehouseProvider.GetStorageLocationForReturnableItems(locationCode);
         }

         return !string.IsNullOrEmpty(retItemStorLocCode);
      }

      /// <summary>
      /// Add returnable items to TordeniaDocument
      /// </summary>
      /// <typeparam name="T"></typeparam>
      /// <typeparam name="S"></typeparam>
      /// <param name="conn"></param>
      /// <param name="document"></param>
      /// <param name="itemInfosCache"></param>
      /// <returns></returns>
      public static Collection<S> AddReturnableItemsToDocument<T, S>(SboConnection conn, T document, TordeniaDictionary<string, TordeniaItemInfo> itemInfosCache)
         where T : SboDocument<S>, new()
         where S : SboDocumentLine, new() {

         // Returned empty when the business partner is unknown or its settings skip returnable
         // items.
         Collection<S> addedLines = new Collection<S>();
         bool continuousStockManagement = StartUpValues.GetStartUpValues(conn).ContinuousStockManagement;
         TordeniaOseCompanyProvider oseCompanyProvider = new TordeniaOseCompanyProvider(conn);

         TordeniaBusinessPartner bp = new TordeniaBusinessPartnerProvider(conn).GetBO(document.CardCode);
         // && binds tighter than ||, so No always skips, whatever the company flag.
         // TakeSettingFromCompany skips only when the company check is also off.
         if (bp == null || (!oseCompanyProvider.GetCompanyInfo().CheckToAddReturnableItems &&
            bp.CheckToAddReturnableItems == TordeniaCheckToAddReturnableItemsTypes.TakeSettingFromCompany ||
            bp.CheckToAddReturnableItems == TordeniaCheckToAddReturnableItemsTypes.No)) {
            return addedLines;
         }

         #region Collect items and quantities
         //Collection contains for each product the returnable items list where we keep the lines how many of each
         TordeniaDictionary<string, TordeniaDictionary<ReturnableItemInfo, double>> returnableItemsOfItemList = new TordeniaDictionary<string, TordeniaDictionary<ReturnableItemInfo, double>>();
         // Total count of each returnable item over all lines; one new line per key is added
         // later.
         TordeniaDictionary<ReturnableItemInfo, double> retItemList = new TordeniaDictionary<ReturnableItemInfo, double>();

         TordeniaItemProvider itemProvider = new TordeniaItemProvider(conn);
         foreach (SboDocumentLine line in document.Lines) {
            string itemCode = line.ItemCode;
            if (string.IsNullOrEmpty(itemCode)) {
               throw new FensanixException(FensanixErrors.ItemCodeNotFilledInOnDocumentLine(s_log, document.DocEntry, line.LineNum));
            }
            TordeniaDictionary<ReturnableItemInfo, double> retItems;
            // Lookups are cached per item code. Later lines with the same item reuse the result of
            // the first line, including that line's warehouse and the document date.
            if (!returnableItemsOfItemList.TryGetValue(itemCode, out retItems)) {
               retItems = itemProvider.GetReturnableItemsOfItem(itemCode, document.CardCode, document.DocDate, itemInfosCache, line.WarehouseCode);
               returnableItemsOfItemList.Add(itemCode, retItems);
            }

            double totalReturnableItemPrice = 0;
            foreach (var retItemNrPair in retItems) {
               ReturnableItemInfo retItemInfo = retItemNrPair.Key;
               double nrOfReturnableItemPairs = retItemNrPair.Value;
               // The count scales with line quantity. Example: quantity 10 with 2 crates per unit
               // adds 20 crates.
               double numberOfReturnableItems = line.Quantity * retItemNrPair.Value;
               if (retItemList.ContainsKey(retItemInfo)) {
                  retItemList[retItemInfo] += numberOfReturnableItems;
               } else {
                  retItemList.Add(retItemInfo, numberOfReturnableItems);
               }
               // Price for one unit of the product, not scaled by quantity. With 2 crates at 1.5
               // each, U_TORDENIA_RIPI becomes 3 whatever the line quantity.
               totalReturnableItemPrice += retItemInfo.Price * nrOfReturnableItemPairs;
            }
            line["U_TORDENIA_RIPI"] = totalReturnableItemPrice;
         }
         #endregion

         //Collect the item codes
         Collection<string> returnableItemCodes = new Collection<string>();
         // An item code may appear more than once if several ReturnableItemInfo keys share it.
         foreach (var retItem in retItemList) {
            returnableItemCodes.Add(retItem.Key.ItemCode);
         }

         #region Check which item returnable items may be used as inventory items
         string qualityStatusCodeForReturnableItems = null; //Used for returnable items of WH item and stored in storage locations
         TordeniaDictionary<string, string> storageLocationsOfInventoryReturnableItems = new TordeniaDictionary<string, string>();
         if ((continuousStockManagement || oseCompanyProvider.UseInventoryReturnableItems())) {
            TordeniaOseWarehouseProvider warehouseProvider = new TordeniaOseWarehouseProvider(conn);

            foreach (SboDocumentLine line in document.Lines) {
               // Each warehouse is decided by its first line that yields a location. A warehouse
               // without one is not recorded, so its later lines are tried again.
               if (!storageLocationsOfInventoryReturnableItems.ContainsKey(line.WarehouseCode)) {        //if no line from this warehouse
                  // A missing U_TORDENIA_LOCO counts as empty. Only the first non-empty location
                  // of a line is checked; both branches break.
                  foreach (string storageLocationCode in (line["U_TORDENIA_LOCO"] as string ?? string.Empty).Split(new char[] { '|' })) {  //the line can have multiple storage locations
                     if (!string.IsNullOrEmpty(storageLocationCode)) {
                        string retItemStorLocCode = warehouseProvider.GetStorageLocationForReturnableItems(storageLocationCode);   //we check if the current location has returnable items
                        if (string.IsNullOrEmpty(retItemStorLocCode)) {       //when it does not have we save this warehouse as not inventory returnable items
                           break;
                        } else {
                           storageLocationsOfInventoryReturnableItems.Add(line.WarehouseCode, retItemStorLocCode);
                           break;
                        }
                     }
                  }
               }
            }

            //we collect the default quality status code for returnable items.
            qualityStatusCodeForReturnableItems = oseCompanyProvider.GetCompanyInfo().QualityStatusCodeForReturnableItems;
         }

         //Check if not all items from list are inventory returnable items
         TordeniaDictionary<string, string> notInventoryReturnableItems = itemProvider.GetNotInventoryReturnableItemsOfInventoryReturnableItems(returnableItemCodes);
         #endregion

         // Assumes the provider registered for the document's runtime type is an
         // SboDocumentProvider<T, S>; otherwise the cast throws.
         var provider = (SboDocumentProvider<T, S>)SboBusinessObjectHelper.GetProvider(document.GetType());
         //Add collection to document
         foreach (var retItemNrPair in retItemList) {
            ReturnableItemInfo retItemInfo = retItemNrPair.Key;
            // The new line is created through the provider on the document itself, so it is
            // already part of the document when it is filled in.
            S line = provider.GetNewAddedDocumentLine(document);
            line.Price = retItemInfo.Price;
            line.Quantity = retItemNrPair.Value;

            // VAT group is set only for purchase or sales delivery notes and returns. Other
            // document types, or an empty group, keep the line's default.
            if (oseCompanyProvider.SetVatGroupReturnableItems()) {
               string vatGroup = null;

               if (document is TordeniaPurchaseDeliveryNote || document is TordeniaPurchaseReturn) {
                  vatGroup = retItemInfo.VatGroupPurchase;
               }

               if (document is TordeniaSalesDeliveryNote || document is TordeniaSalesReturn) {
                  vatGroup = retItemInfo.VatGroupSales;
               }

               if (!string.IsNullOrEmpty(vatGroup)) {
                  line.VatGroup = vatGroup;
               }
            }

            //If the Warehouse is in the keys list we can use it as inventory returnable item
            if (storageLocationsOfInventoryReturnableItems.ContainsKey(retItemInfo.SapWhs)) {
               // Inventory returnable items keep their own item code, the storage location found
               // above and the company's quality status.
               line.ItemCode = retItemInfo.ItemCode;
               line["U_TORDENIA_LOCO"] = storageLocationsOfInventoryReturnableItems[retItemInfo.SapWhs];
               line["U_TORDENIA_QYSC"] = qualityStatusCodeForReturnableItems;
               line.WarehouseCode = retItemInfo.SapWhs;
            } else {
               // Expects a mapped item code for every returnable item code; the indexer is used
               // without a presence check.
               line.ItemCode = notInventoryReturnableItems[retItemInfo.ItemCode];
            }
            addedLines.Add(line);
         }

         return addedLines;
      }

      /// <summary>
      /// Add returnable items to XmlDocument (BOBO)
      /// </summary>
      /// <typeparam name="T1"></typeparam>
      /// <param name="conn"></param>
      /// <param name="document"></param>
      /// <param name="documentLines"></param>
      /// <param name="itemInfosCache"></param>
      /// <returns></returns>
      internal static Collection<TordeniaBOMBODocumentLinesRow> AddReturnableItemsToDocument<T1>(
         SboConnection conn,
         TordeniaBOMBODocumentRow document,
         System.Collections.Generic.List<TordeniaBOMBODocumentLinesRow> documentLines,
         TordeniaDictionary<string, TordeniaItemInfo> itemInfosCache) {

         // Same rules as the SboDocument overload, but lines are XML rows and T1 only selects the
         // VAT group side.
         Collection<TordeniaBOMBODocumentLinesRow> addedLines = new Collection<TordeniaBOMBODocumentLinesRow>();
         bool continuousStockManagement = StartUpValues.GetStartUpValues(conn).ContinuousStockManagement;
         TordeniaOseCompanyProvider oseCompanyProvider = new TordeniaOseCompanyProvider(conn);

         TordeniaBusinessPartner bp = new TordeniaBusinessPartnerProvider(conn).GetBO(document.CardCode);
         if (bp == null || (!oseCompanyProvider.GetCompanyInfo().CheckToAddReturnableItems &&
            bp.CheckToAddReturnableItems == TordeniaCheckToAddReturnableItemsTypes.TakeSettingFromCompany ||
            bp.CheckToAddReturnableItems == TordeniaCheckToAddReturnableItemsTypes.No)) {
            return addedLines;
         }

         #region Collect items and quantities
         //Collection contains for each product the returnable items list where we keep the lines how many of each
         TordeniaDictionary<string, TordeniaDictionary<ReturnableItemInfo, double>> returnableItemsOfItemList = new TordeniaDictionary<string, TordeniaDictionary<ReturnableItemInfo, double>>();
         TordeniaDictionary<ReturnableItemInfo, double> retItemList = new TordeniaDictionary<ReturnableItemInfo, double>();

         TordeniaItemProvider itemProvider = new TordeniaItemProvider(conn);
         foreach (TordeniaBOMBODocumentLinesRow line in documentLines) {
            string itemCode = line.ItemCode;
            if (string.IsNullOrEmpty(itemCode)) {
               // DocEntry and LineNum are cast to int for the error message.
               throw new FensanixException(FensanixErrors.ItemCodeNotFilledInOnDocumentLine(s_log, (int)document.DocEntry, (int)line.LineNum));
            }
            TordeniaDictionary<ReturnableItemInfo, double> retItems;
            if (!returnableItemsOfItemList.TryGetValue(itemCode, out retItems)) {
               string c_DateFormat = "yyyyMMdd";
               // DocDate is a yyyyMMdd string, for example "20240131". If it cannot be parsed, the
               // current date is used for the price and setup lookup.
               if (!DateTime.TryParseExact(document.DocDate, c_DateFormat, null, System.Globalization.DateTimeStyles.None, out DateTime docDate))
                  docDate = DateTime.Now;

               retItems = itemProvider.GetReturnableItemsOfItem(itemCode, document.CardCode, docDate, itemInfosCache, line.WarehouseCode);
               returnableItemsOfItemList.Add(itemCode, retItems);
            }

            double totalReturnableItemPrice = 0;
            foreach (var retItemNrPair in retItems) {
               ReturnableItemInfo retItemInfo = retItemNrPair.Key;
               double nrOfReturnableItemPairs = retItemNrPair.Value;
               double numberOfReturnableItems = line.Quantity * retItemNrPair.Value;
               if (retItemList.ContainsKey(retItemInfo)) {
                  retItemList[retItemInfo] += numberOfReturnableItems;
               } else {
                  retItemList.Add(retItemInfo, numberOfReturnableItems);
               }
               totalReturnableItemPrice += retItemInfo.Price * nrOfReturnableItemPairs;
            }
            // Price of the returnable items needed for one unit of the product, as in the overload
            // above.
            line.ReturnableItemsPriceForOneItem = totalReturnableItemPrice;
         }
         #endregion

         //Collect the item codes
         Collection<string> returnableItemCodes = new Collection<string>();
         foreach (var retItem in retItemList) {
            returnableItemCodes.Add(retItem.Key.ItemCode);
         }

         #region Check which item returnable items may be used as inventory items
         string qualityStatusCodeForReturnableItems = null; //Used for returnable items of WH item and stored in storage locations
         TordeniaDictionary<string, string> storageLocationsOfInventoryReturnableItems = new TordeniaDictionary<string, string>();
         if ((continuousStockManagement || oseCompanyProvider.UseInventoryReturnableItems())) {
            TordeniaOseWarehouseProvider warehouseProvider = new TordeniaOseWarehouseProvider(conn);

            foreach (TordeniaBOMBODocumentLinesRow line in documentLines) {
               if (!storageLocationsOfInventoryReturnableItems.ContainsKey(line.WarehouseCode)) {        //if no line from this warehouse
                  // A missing StorageLocationCode counts as empty; only the first non-empty location
                  // of a line decides.
                  foreach (string storageLocationCode in (line.StorageLocationCode ?? string.Empty).Split(new char[] { '|' })) {  //the line can have multiple storage locations
                     if (!string.IsNullOrEmpty(storageLocationCode)) {
                        string retItemStorLocCode = warehouseProvider.GetStorageLocationForReturnableItems(storageLocationCode);   //we check if the current location has returnable items
                        if (string.IsNullOrEmpty(retItemStorLocCode)) {       //when it does not have we save this warehouse as not inventory returnable items
                           break;
                        } else {
                           storageLocationsOfInventoryReturnableItems.Add(line.WarehouseCode, retItemStorLocCode);
                           break;
                        }
                     }
                  }
               }
            }

            //we collect the default quality status code for returnable items.
            qualityStatusCodeForReturnableItems = oseCompanyProvider.GetCompanyInfo().QualityStatusCodeForReturnableItems;
         }

         //Check if not all items from list are inventory returnable items
         TordeniaDictionary<string, string> notInventoryReturnableItems = itemProvider.GetNotInventoryReturnableItemsOfInventoryReturnableItems(returnableItemCodes);
         #endregion

         //Add collection to document
         foreach (var retItemNrPair in retItemList) {
            ReturnableItemInfo retItemInfo = retItemNrPair.Key;
            // Rows are created here and appended to documentLines, unlike the provider-created
            // lines above.
            var line = new TordeniaBOMBODocumentLinesRow();
            // Set before Add, so numbering continues after the existing rows. Example: 5 rows give
            // the new row LineNum 5.
            line.LineNum = documentLines.Count;
            line.Price = retItemInfo.Price;
            line.Quantity = retItemNrPair.Value;
            // The quantity is also stored as text with the current culture's formatting.
            line.TordeniaQuantity = line.Quantity.ToString();

            if (oseCompanyProvider.SetVatGroupReturnableItems()) {
               string vatGroup = null;

               // Compares T1 exactly, so subclasses of these XML types do not get a VAT group.
               if (typeof(T1) == typeof(TordeniaXmlPurchaseDeliveryNote) || typeof(T1) == typeof(TordeniaXmlPurchaseReturn)) {
                  vatGroup = retItemInfo.VatGroupPurchase;
               }

               if (typeof(T1) == typeof(TordeniaXmlSalesDeliveryNote) || typeof(T1) == typeof(TordeniaXmlSalesReturn)) {
                  vatGroup = retItemInfo.VatGroupSales;
               }

               if (!string.IsNullOrEmpty(vatGroup)) {
                  line.VatGroup = vatGroup;
               }
            }

            //If the Warehouse is in the keys list we can use it as inventory returnable item
            if (storageLocationsOfInventoryReturnableItems.ContainsKey(retItemInfo.SapWhs)) {
               line.ItemCode = retItemInfo.ItemCode;
               line.StorageLocationCode = storageLocationsOfInventoryReturnableItems[retItemInfo.SapWhs];
               line.QualityStatusCode = qualityStatusCodeForReturnableItems;
               line.WarehouseCode = retItemInfo.SapWhs;
            } else {
               // Expects a mapping for every returnable item code, as above.
               line.ItemCode = notInventoryReturnableItems[retItemInfo.ItemCode];
            }
            // documentLines is changed in place; addedLines holds only the new rows.
            documentLines.Add(line);
            addedLines.Add(line);
         }

         return addedLines;
      }
   }//Class
}
