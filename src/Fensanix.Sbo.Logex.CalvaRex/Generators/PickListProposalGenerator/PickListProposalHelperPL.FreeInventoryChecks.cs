using System;
using System.Globalization;
using System.Linq;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.SearchObjects;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Foundation;
using System.Collections.Generic;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Data.ViewObjects;
using Fensanix.Sbo.Logex.Data.SearchParams;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.Diagnostics;
using FensanixErrors = Fensanix.Sbo.Logex.Data.FensanixErrors;

namespace Fensanix.Sbo.Logex.CalvaRex.Generators.PickListProposalGenerator
{
    /// <summary>
    /// Provides pcik list creating methods, that are common for multiple processes.
    /// </summary>
    public partial class PickListProposalHelperPL : SboProvider
    {
        #region Private methods
        /// <summary>
        /// Checks whether it is possible to create a pick list for one item
        /// with one open pick list row.
        /// </summary>
        /// <param name="tordeniaWarehouseCode">TordeniaWarehouse code on which the source inventory must be located.</param>
        /// <param name="itemCode">Item code. The free stock must be calculated for the item.</param>
        /// <param name="qualityStatusCodes">List of quality status codes for which the free quantity must be calculated.</param>
        /// <param name="ignoreObjType">When calculating free quantity, the documents with this object type will be skipped.</param>
        /// <param name="ignoreDocEntry">When calculating free quantity, the documents with this document entry will be skipped together
        /// with <paramref name="ignoreLineNum"/> and <paramref name="ignoreObjType"/> parameters.</param>
        /// <param name="ignoreLineNum">When calculating free quantity, the document rows with this line num will be skipped together
        /// with <paramref name="ignoreDocEntry"/> and <paramref name="ignoreObjType"/> parameters.</param>
        /// <param name="ignoreCardCode">When calculating free quantity, the documents with this card code will be skipped.</param>
        /// <param name="openInvQuantity">Quantity that the free quantity is compared to.</param>
        /// <param name="freeQty">Out. Free quantity that is calculated.</param>
        /// <param name="listOfBatchAttributes">List of batch attributes.</param>
        /// <returns><c>True</c> if there is at least as much free inventory as the <c>openInvQuantity</c> parameter.</returns>
        private bool CheckFreeInventoryQtyOnItem(string tordeniaWarehouseCode, string itemCode, IList<string> qualityStatusCodes, string ignoreObjType,
            int? ignoreDocEntry, int? ignoreLineNum, string ignoreCardCode, double openInvQuantity,
            Fensanix.Sbo.Logex.Data.SearchParams.FreeStockOrderBy orderBy, TordeniaDictionary<string, System.Collections.ObjectModel.Collection<BatchAttributeSelectionInfo>> listOfBatchAttributes, out double freeQty)
        {
            // Assigned first so that the no-row return reports 0. When an exception is thrown the
            // out value is not seen by the caller.
            freeQty = 0;

            // A new provider is created on this helper's connection for each check.
            TordeniaInventoryProvider tordeniaInventoryProv = new TordeniaInventoryProvider(this.Connection);
                        
            // Lost-and-found stock and disallowed locations are left out, so only pickable free
            // stock is compared. The ignore fields keep the given document line and card code from
            // reducing their own free quantity.
            GetFreeStockParams freeStockParams = new GetFreeStockParams
            {
                ItemCode = itemCode,
                GroupingLevel = InventoryGroupingLevel.ItemQualityStatus,
                QualityStatusCodes = qualityStatusCodes,
                IgnoreDocType = ignoreObjType,
                IgnoreDocEntry = ignoreDocEntry,
                IgnoreDocLine = ignoreLineNum,
                IgnoreCardCode = ignoreCardCode,
                TordeniaWarehouseCode = tordeniaWarehouseCode,
                OrderBy = orderBy,
                ExcludeLostAndFound = true,
                ExcludeDisallowedLocations = true,                
                ListOfBatchAttributes = listOfBatchAttributes
            };
            
            // The using block disposes the view on every return and when the exception is thrown.
            using (TordeniaGetFreeStockItemQualityStatusView freeStock = tordeniaInventoryProv.GetFreeStock<TordeniaGetFreeStockItemQualityStatusView>(freeStockParams))
            {
                // With no rows the method returns false and the out value stays 0.
                if (freeStock.RecordCount == 0)
                {
                    return false;
                }
                else if (freeStock.RecordCount == 1)
                {
                    // A single row is taken as is. The comparison uses >=, so free stock exactly
                    // equal to the open quantity counts as enough, for example 10 free against 10
                    // open returns true.
                    freeQty = freeStock.Quantity;

                    return (freeStock.Quantity >= openInvQuantity);
                }
                else
                {
                    // Grouping is by item and quality status, so each requested quality status
                    // code may yield at most one row. More rows than codes means the grouping did
                    // not hold, and summing them would count the same stock twice, so this throws
                    // instead. For example, 2 codes and 3 rows throws, while 2 codes and 2 rows
                    // are summed below.
                    if (freeStock.RecordCount > freeStockParams.QualityStatusCodes.Count)
                    {
                        throw new FensanixException(FensanixErrors.FreeStockForPickListReturnsMoreThanOneRow(s_log, itemCode, qualityStatusCodes[0]));
                    }

                    // Adds up the rows of all the quality statuses onto the zero set at the start.
                    // For example, rows of 5 and 7 against an open quantity of 10 give a free
                    // quantity of 12 and return true.
                    while (!freeStock.EoF)
                    {
                        freeQty += freeStock.Quantity;
                        freeStock.MoveNext();
                    }
                    
                    return (freeQty >= openInvQuantity);
                }
            }
        }

        /// <summary>
        /// Checks whether it is possible to create a pick list for one item
        /// with one open pick list row.
        /// </summary>
        /// <param name="tordeniaWarehouseCode">TordeniaWarehouse code on which the source inventory must be located.</param>
        /// <param name="itemCode">Item code. The free stock must be calculated for the item.</param>
        /// <param name="qualityStatusCode">Quality status code for which the free quantity must be calculated.</param>
        /// <param name="ignoreObjType">When calculating free quantity, the documents with this object type will be skipped.</param>
        /// <param name="ignoreDocEntry">When calculating free quantity, the documents with this document entry will be skipped together
        /// with <paramref name="ignoreLineNum"/> and <paramref name="ignoreObjType"/> parameters.</param>
        /// <param name="ignoreLineNum">When calculating free quantity, the document rows with this line num will be skipped together
        /// with <paramref name="ignoreDocEntry"/> and <paramref name="ignoreObjType"/> parameters.</param>
        /// <param name="ignoreCardCode">When calculating free quantity, the documents with this card code will be skipped.</param>
        /// <param name="itemTransactionalInfoKey">Item transactional information key of the batch number that the quantity must be checked on.</param>
        /// <param name="openInvQuantity">Quantity that the free quantity is compared to.</param>
        /// <param name="listOfBatchAttributes">List of batch attributes.</param>
        /// <returns><c>True</c> if there is at least as much free inventory as the <c>openInvQuantity</c> parameter.</returns>
        private bool CheckFreeInventoryQtyOnItemSpecific(string tordeniaWarehouseCode, string itemCode, string qualityStatusCode, string ignoreObjType,
            int? ignoreDocEntry, int? ignoreLineNum, string ignoreCardCode, int? itemTransactionalInfoKey,
            double openInvQuantity, int? luid, Fensanix.Sbo.Logex.Data.SearchParams.FreeStockOrderBy orderBy, TordeniaDictionary<string, System.Collections.ObjectModel.Collection<BatchAttributeSelectionInfo>> listOfBatchAttributes)
        {
            // Overload for callers that need only the yes/no answer. The computed free quantity is
            // discarded.
            double freeQty;
            return CheckFreeInventoryQtyOnItemSpecific(tordeniaWarehouseCode, itemCode, qualityStatusCode, ignoreObjType, ignoreDocEntry, ignoreLineNum, ignoreCardCode, itemTransactionalInfoKey, openInvQuantity, luid, orderBy, listOfBatchAttributes, out freeQty);
        }

        /// <summary>
        /// Checks whether it is possible to create a pick list for one item
        /// with one open pick list row.
        /// </summary>
        /// <param name="tordeniaWarehouseCode">TordeniaWarehouse code on which the source inventory must be located.</param>
        /// <param name="itemCode">Item code. The free stock must be calculated for the item.</param>
        /// <param name="qualityStatusCode">Quality status code for which the free quantity must be calculated.</param>
        /// <param name="ignoreObjType">When calculating free quantity, the documents with this object type will be skipped.</param>
        /// <param name="ignoreDocEntry">When calculating free quantity, the documents with this document entry will be skipped together
        /// with <paramref name="ignoreLineNum"/> and <paramref name="ignoreObjType"/> parameters.</param>
        /// <param name="ignoreLineNum">When calculating free quantity, the document rows with this line num will be skipped together
        /// with <paramref name="ignoreDocEntry"/> and <paramref name="ignoreObjType"/> parameters.</param>
        /// <param name="ignoreCardCode">When calculating free quantity, the documents with this card code will be skipped.</param>
        /// <param name="itemTransactionalInfoKey">Item transactional information key of the batch number that the quantity must be checked on.</param>
        /// <param name="openInvQuantity">Quantity that the free quantity is compared to.</param>
        /// <param name="freeQty">Out. Free quantity that is calculated.</param>
        /// <param name="listOfBatchAttributes">List of batch attributes.</param>
        /// <returns><c>True</c> if there is at least as much free inventory as the <c>openInvQuantity</c> parameter.</returns>
        private bool CheckFreeInventoryQtyOnItemSpecific(string tordeniaWarehouseCode, string itemCode, string qualityStatusCode, string ignoreObjType,
            int? ignoreDocEntry, int? ignoreLineNum, string ignoreCardCode, int? itemTransactionalInfoKey,
            double openInvQuantity, int? luid, Fensanix.Sbo.Logex.Data.SearchParams.FreeStockOrderBy orderBy, TordeniaDictionary<string, System.Collections.ObjectModel.Collection<BatchAttributeSelectionInfo>> listOfBatchAttributes, out double freeQty)
        {
            // Assigned first so that the no-row return reports 0.
            freeQty = 0;
                        
            GetFreeStockParams freeStockParams = new GetFreeStockParams
            {
                GroupingLevel = InventoryGroupingLevel.BatchNumberBestBeforeDate,
                ItemCode = itemCode,
                QualityStatusCodes = { qualityStatusCode },
                ItemTransactionalInfoKey = itemTransactionalInfoKey,
                LogisticUnitIdentificationKey = luid,
                IgnoreDocType = ignoreObjType,
                IgnoreDocEntry = ignoreDocEntry,
                IgnoreDocLine = ignoreLineNum,
                IgnoreCardCode = ignoreCardCode,
                TordeniaWarehouseCode = tordeniaWarehouseCode,
                OrderBy = orderBy,
                ExcludeLostAndFound = true,
                ExcludeDisallowedLocations = true,
                ListOfBatchAttributes = listOfBatchAttributes
            };
            
            TordeniaInventoryProvider tordeniaInventoryProv = new TordeniaInventoryProvider(this.Connection);
            // The using block disposes the view on each return path and on the throw.
            using (TordeniaGetFreeStockBatchNumberBestBeforeDateView freeStock = tordeniaInventoryProv.GetFreeStock<TordeniaGetFreeStockBatchNumberBestBeforeDateView>(freeStockParams))
            {
                if (freeStock.RecordCount == 0)
                {
                    return false;
                }
                else if (freeStock.RecordCount == 1)
                {
                    // freeQty is reported even when the check fails, so callers can see how much
                    // is short.
                    freeQty = freeStock.Quantity;

                    return (freeStock.Quantity >= openInvQuantity);
                }
                else
                {
                    // With batch grouping for one quality status, one transactional info key and
                    // one LUID, more than one row cannot be reduced to a single quantity, so it is
                    // reported as an error rather than one row being picked.
                    throw new FensanixException(FensanixErrors.FreeStockByLUIDForPickListReturnsMoreThanOneRow(s_log, itemCode, qualityStatusCode, itemTransactionalInfoKey, luid));
                }
            }
        }

        /// <summary>
        /// Checks whether it is possible to create a pick list for one item
        /// with one open pick list row.
        /// </summary>
        /// <param name="tordeniaWarehouseCode">TordeniaWarehouse code on which the source inventory must be located.</param>
        /// <param name="itemCode">Item code. The free stock must be calculated for the item.</param>
        /// <param name="qualityStatusCode">Quality status code for which the free quantity must be calculated.</param>
        /// <param name="ignoreObjType">When calculating free quantity, the documents with this object type will be skipped.</param>
        /// <param name="ignoreDocEntry">When calculating free quantity, the documents with this document entry will be skipped together
        /// with <paramref name="ignoreLineNum"/> and <paramref name="ignoreObjType"/> parameters.</param>
        /// <param name="ignoreLineNum">When calculating free quantity, the document rows with this line num will be skipped together
        /// with <paramref name="ignoreDocEntry"/> and <paramref name="ignoreObjType"/> parameters.</param>
        /// <param name="ignoreCardCode">When calculating free quantity, the documents with this card code will be skipped.</param>
        /// <param name="itemTransactionalInfoKey">Item transactional information key of the batch number that the quantity must be checked on.</param>
        /// <param name="openInvQuantity">Quantity that the free quantity is compared to.</param>
        /// <param name="luid">Specific LUID.</param>
        /// <param name="orderBy">Order by.</param>
        /// <param name="listOfBatchAttributes">List of batch attributes.</param>
        /// <returns><c>True</c> if there is at least as much free inventory as the <c>openInvQuantity</c> parameter.</returns>
        private bool CheckFreeInventoryQtyOnItemSpecificLuid(string tordeniaWarehouseCode, string itemCode, string qualityStatusCode, string ignoreObjType,
            int? ignoreDocEntry, int? ignoreLineNum, string ignoreCardCode, int? itemTransactionalInfoKey,
            double openInvQuantity, int? luid, FreeStockOrderBy orderBy, TordeniaDictionary<string, System.Collections.ObjectModel.Collection<BatchAttributeSelectionInfo>> listOfBatchAttributes)
        {
            // Overload for callers that need only the yes/no answer. The computed free quantity is
            // discarded.
            double freeQty;
            return CheckFreeInventoryQtyOnItemSpecificLuid(tordeniaWarehouseCode, itemCode, qualityStatusCode, ignoreObjType, ignoreDocEntry, ignoreLineNum, ignoreCardCode, itemTransactionalInfoKey, openInvQuantity, luid, orderBy, listOfBatchAttributes, out freeQty);
        }

        /// <summary>
        /// Checks whether it is possible to create a pick list for one item
        /// with one open pick list row.
        /// </summary>
        /// <param name="tordeniaWarehouseCode">TordeniaWarehouse code on which the source inventory must be located.</param>
        /// <param name="itemCode">Item code. The free stock must be calculated for the item.</param>
        /// <param name="qualityStatusCode">Quality status code for which the free quantity must be calculated.</param>
        /// <param name="ignoreObjType">When calculating free quantity, the documents with this object type will be skipped.</param>
        /// <param name="ignoreDocEntry">When calculating free quantity, the documents with this document entry will be skipped together
        /// with <paramref name="ignoreLineNum"/> and <paramref name="ignoreObjType"/> parameters.</param>
        /// <param name="ignoreLineNum">When calculating free quantity, the document rows with this line num will be skipped together
        /// with <paramref name="ignoreDocEntry"/> and <paramref name="ignoreObjType"/> parameters.</param>
        /// <param name="ignoreCardCode">When calculating free quantity, the documents with this card code will be skipped.</param>
        /// <param name="itemTransactionalInfoKey">Item transactional information key of the batch number that the quantity must be checked on.</param>
        /// <param name="openInvQuantity">Quantity that the free quantity is compared to.</param>
        /// <param name="luid">Specific LUID.</param>
        /// <param name="orderBy">Order by.</param>
        /// <param name="freeQty">Out. Free quantity that is calculated.</param>
        /// <param name="listOfBatchAttributes">List of batch attributes.</param>
        /// <returns><c>True</c> if there is at least as much free inventory as the <c>openInvQuantity</c> parameter.</returns>
        private bool CheckFreeInventoryQtyOnItemSpecificLuid(string tordeniaWarehouseCode, string itemCode, string qualityStatusCode, string ignoreObjType,
            int? ignoreDocEntry, int? ignoreLineNum, string ignoreCardCode, int? itemTransactionalInfoKey,
            double openInvQuantity, int? luid, FreeStockOrderBy orderBy, TordeniaDictionary<string, System.Collections.ObjectModel.Collection<BatchAttributeSelectionInfo>> listOfBatchAttributes, out double freeQty)
        {
            // Assigned first so that the no-row return reports 0.
            freeQty = 0;

            GetFreeStockParams freeStockParams = new GetFreeStockParams
            {
                GroupingLevel = InventoryGroupingLevel.LUID,
                ItemCode = itemCode,
                QualityStatusCodes = { qualityStatusCode },
                ItemTransactionalInfoKey = itemTransactionalInfoKey,
                LogisticUnitIdentificationKey = luid,
                ForceSpecificLogisticUnitIdentificationKey = true,
                IgnoreDocType = ignoreObjType,
                IgnoreDocEntry = ignoreDocEntry,
                IgnoreDocLine = ignoreLineNum,
                IgnoreCardCode = ignoreCardCode,
                TordeniaWarehouseCode = tordeniaWarehouseCode,
                OrderBy = orderBy,
                ExcludeLostAndFound = true,
                ExcludeDisallowedLocations = true,                
                ListOfBatchAttributes = listOfBatchAttributes
            };
            
            TordeniaInventoryProvider tordeniaInventoryProv = new TordeniaInventoryProvider(this.Connection);
            using (TordeniaGetFreeStockBatchNumberBestBeforeDateView freeStock = tordeniaInventoryProv.GetFreeStock<TordeniaGetFreeStockBatchNumberBestBeforeDateView>(freeStockParams))
            {
                // With no rows the method returns false and the out value stays 0.
                if (freeStock.RecordCount == 0)
                {
                    return false;
                }
                else if (freeStock.RecordCount == 1)
                {
                    freeQty = freeStock.Quantity;
                    
                    return (freeStock.Quantity >= openInvQuantity);

                }
                else
                {
                    // More than one row for the forced LUID is treated the same way as in the
                    // batch overload.
                    throw new FensanixException(FensanixErrors.FreeStockByLUIDForPickListReturnsMoreThanOneRow(s_log, itemCode, qualityStatusCode, itemTransactionalInfoKey, luid));
                }
            }
        }

        /// <summary>
        /// Normalises a date value to invariant-culture text so it reads the same whatever the
        /// client culture is. Other values pass through unchanged.
        /// </summary>
        private static string ReFormatDateTimeIfNecessary(string value, string convertorCode)
        {
            // Only this convertor code is reformatted, and the comparison is exact and
            // case-sensitive.
            if (convertorCode == "CONVDTTM")
            {
                DateTime tmpDate;
                // The formats are tried in this order and the first that parses wins. A value
                // starting with a four-digit year is read the invariant way or as yyyyMMdd; any
                // other value by the company date format first, so it is not read the invariant
                // way, as month before day.
                bool yearFirst = value != null && value.Length > 4 && value.Substring(0, 4).All(Char.IsDigit);
                if ((yearFirst && DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out tmpDate))
                    || DateTime.TryParseExact(value, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out tmpDate)
                    || DateTime.TryParseExact(value, SboFormattingHelper.GetDateFormat(), CultureInfo.InvariantCulture, DateTimeStyles.None, out tmpDate)
                    || DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out tmpDate))
                {
                    // Invariant ToString gives month/day/year followed by hours:minutes:seconds.
                    // The result is the same whichever of the three input formats matched, and a
                    // compact input without a time gets a midnight time.
                    return tmpDate.ToString(CultureInfo.InvariantCulture); // normalize datetime to invariant culture!

                }
            }

            // Values under any other convertor code, and values that none of the formats parse,
            // including null, are returned unchanged.
            return value;
        }

        #endregion
    }
}
