/*
 * Expands each document line into its returnable packaging, then appends one line per distinct
 * returnable item. The first pass looks up each line's returnables, records a per-unit returnable
 * price on the line, and sums the quantities for each returnable item across the document. The
 * second pass maps those inventory returnables to their non-inventory counterparts and adds them
 * as new lines through the document's provider. The new lines come after the first pass has
 * finished, so they are never expanded themselves.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics;
using System.Reflection;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Data.Utilities {
    /// <summary>
    /// Helpers that add returnable packaging lines to Tordenia documents.
    /// </summary>
    public static class TordeniaDocumentHelper {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Provide <paramref name="itemInfosCache"/> to speed up queries.
        /// </summary>
        public static void AddReturnableItemsToDocument<T, S>(T document, TordeniaDictionary<String, TordeniaItemInfo> itemInfosCache, SboConnection conn)
            where T : TordeniaDocument<S>, new()
            where S : TordeniaDocumentLine, new() {

            // Maps each item code to its returnables and per-unit counts, so an item that appears
            // on several lines is queried only once per call.
            TordeniaDictionary<String, TordeniaDictionary<ReturnableItemInfo, Double>> returnableItemsInDocument = new TordeniaDictionary<String, TordeniaDictionary<ReturnableItemInfo, double>>();
            // Totals each returnable item over the whole document and drives the lines added at
            // the end.
            TordeniaDictionary<ReturnableItemInfo, Double> flattenReturnableItemsInDocument = new TordeniaDictionary<ReturnableItemInfo, double>();
            
            TordeniaItemProvider itemProvider = new TordeniaItemProvider(conn);
                    
            foreach (S line in document.Lines) {
                if (String.IsNullOrEmpty(line.ItemCode)) {
                    // Throws before anything is appended to the document, but U_TORDENIA_RIPI may
                    // already be set on earlier lines.
                    throw new FensanixException(FensanixErrors.ItemCodeNotFilledInOnDocumentLine(s_log, (int)document.DocEntry, (int)line.LineNum));
                }
                
                TordeniaDictionary<ReturnableItemInfo, Double> returnableItems;
                
                if (!returnableItemsInDocument.TryGetValue(line.ItemCode, out returnableItems)) {
                    // The lookup depends on the document's customer (CardCode) and its creation
                    // time, so the same item can give different returnables on different
                    // documents.
                    returnableItems = itemProvider.GetReturnableItemsOfItem(line.ItemCode, Convert.ToString(document["CardCode"]), document.CreateDateTime, itemInfosCache, null);
                    returnableItemsInDocument.Add(line.ItemCode, returnableItems);
                }
                
                Double totalReturnableItemPrice = 0;
                
                foreach (KeyValuePair<ReturnableItemInfo, double> returnableItemInfo in returnableItems) {
                    ReturnableItemInfo returnableItem = returnableItemInfo.Key;
                    double quantity = returnableItemInfo.Value;
                    // For example, a line quantity of 10 with 2 crates per unit adds 20 to that
                    // crate's document total.
                    double totalReturnableItemQuantity = line.Quantity * returnableItemInfo.Value;

                    if (flattenReturnableItemsInDocument.ContainsKey(returnableItem)) {
                        flattenReturnableItemsInDocument[returnableItem] += totalReturnableItemQuantity;
                    } else {
                        flattenReturnableItemsInDocument.Add(returnableItem, totalReturnableItemQuantity);
                    }

                    // This uses the crate count for one unit, not the line quantity, so U_TORDENIA_RIPI
                    // is the returnable price for one unit of the line item.
                    totalReturnableItemPrice += returnableItem.Price * quantity;
                }
                // With a crate price of 1.5 and 2 crates per unit, this stores 3 on the line.
                line["U_TORDENIA_RIPI"] = totalReturnableItemPrice;
            }
            
            Collection<String> returnableItemsCodes = new Collection<string>();

            foreach (KeyValuePair<ReturnableItemInfo, double> returnableItem in flattenReturnableItemsInDocument) {
                returnableItemsCodes.Add(returnableItem.Key.ItemCode);
            }

            // Maps each inventory returnable code to its non-inventory code, and the added lines
            // use that mapped code.
            TordeniaDictionary<String, String> notInventoryReturnableItems = itemProvider.GetNotInventoryReturnableItemsOfInventoryReturnableItems(returnableItemsCodes);

            // The explicit cast throws InvalidCastException if the registered provider for this
            // document type is not a TordeniaDocumentProvider<T, S>.
            TordeniaDocumentProvider<T, S> provider = (TordeniaDocumentProvider<T, S>)SboBusinessObjectHelper.GetProvider(document.GetType());

            foreach (KeyValuePair<ReturnableItemInfo, double> returnableItemInfo in flattenReturnableItemsInDocument) {
                ReturnableItemInfo returnableItem = returnableItemInfo.Key;
                // One new line for each distinct returnable item, carrying its unit price and the
                // quantity summed over all lines.
                TordeniaDocumentLine returnableLine = provider.GetNewAddedLine(document);
                returnableLine.ItemCode = notInventoryReturnableItems[returnableItem.ItemCode];
                returnableLine["Price"] = returnableItem.Price;
                returnableLine.Quantity = returnableItemInfo.Value;
            }
        }
    }
}
