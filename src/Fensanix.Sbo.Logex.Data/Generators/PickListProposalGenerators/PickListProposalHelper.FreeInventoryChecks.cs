/*
 * Determines whether enough free stock of an item exists in a warehouse to cover an open quantity,
 * and keeps a static cache of location codes that a query marks as disallowed. Each check fills a
 * GetFreeStockParams, asks a TordeniaInventoryProvider for a free-stock view, and turns the
 * returned rows into a yes/no answer plus the free quantity found. The item-level check groups by
 * quality status and can sum several rows, while the specific checks group by batch or logistic
 * unit and accept at most one row. Overloads without an out parameter forward to the full versions
 * and drop the quantity. A separate helper rewrites values tagged with a date convertor code into
 * the invariant culture's text form.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using Fensanix.Foundation;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Data.SearchObjects;
using Fensanix.Sbo.Logex.Data.SearchParams;
using Fensanix.Sbo.Logex.Data.ViewObjects;

namespace Fensanix.Sbo.Logex.Data.Generators.PickListProposalGenerators
{
    /// <summary>
    /// Class used in the generating proposal for PickList Draft.
    /// </summary>
    public partial class PickListProposalHelper : PickListProposalHelperBase
    {
        /// <summary>
        /// Returns the location codes from the disallowed-locations query. The query runs only when
        /// the static set is null, so later calls, from any instance, reuse the set until
        /// ClearDisallowedLocations resets it.
        /// </summary>
        private Collection<string> GetDisallowedLocationsForOrderByLevelLUID()
        {
            // A null set means not loaded yet; an empty set after loading still counts as loaded,
            // so a query that returned no rows is not rerun.
            if (s_setOfDisallowedLocations == null)
            {
                s_setOfDisallowedLocations = new HashSet<string>();
                string sqlToRetrieveDisallowedInvLocations = SboCommands.GetQueryGetDisallowedLocationsForOrderByLevelLUID();

                // The using block disposes the recordset after all rows are read, or if reading
                // throws.
                using (ISboRecordset sboTordeniaViewRecordset = Foundation.Data.Sbo.Utilities.SboRecordsetHelperCommon.RunQuery(s_log, sqlToRetrieveDisallowedInvLocations, Connection, null))
                {
                    while (!sboTordeniaViewRecordset.EoF)
                    {
                        // Each row's "Code" column is added once, so a code returned by several
                        // rows appears a single time.
                        string invLocationCode = sboTordeniaViewRecordset.GetTypedValue<String>("Code");
                        if (!s_setOfDisallowedLocations.Contains(invLocationCode))
                        {
                            s_setOfDisallowedLocations.Add(invLocationCode);
                        }
                        // MoveNext is what moves the recordset toward EoF; without it the loop
                        // would never end.
                        sboTordeniaViewRecordset.MoveNext();
                    }
                }
            }
            // A fresh Collection built from a copy of the set is returned, so callers adding or
            // removing entries do not change the cache. Its order follows the HashSet enumeration,
            // not the query's row order.
            return new Collection<string>(s_setOfDisallowedLocations.ToList());
        }

        /// <summary>
        /// Drops the cached set so the next GetDisallowedLocationsForOrderByLevelLUID call queries
        /// again. Calling it when nothing is cached does nothing.
        /// </summary>
        private static void ClearDisallowedLocations()
        {
            if (s_setOfDisallowedLocations != null)
            {
                s_setOfDisallowedLocations.Clear();
                s_setOfDisallowedLocations = null;
            }
        }

        /// <summary>
        /// Single-status form of the item-level check. The one code is wrapped in a list and the
        /// free quantity found is discarded.
        /// </summary>
        private Boolean CheckFreeInventoryQtyOnItem(
            String tordeniaWarehouseCode, 
            String itemCode, 
            String qualityStatusCode, 
            String ignoreObjType,
            int? ignoreDocEntry,
            int? ignoreLineNum,
            String ignoreCardCode, 
            Double openInvQuantity, 
            FreeStockOrderBy orderBy,
            TordeniaDictionary<string, Collection<BatchAttributeSelectionInfo>> listOfBatchAttributes)
        { 
            Collection<string> qualityStatusCodeList = new Collection<string>();

            qualityStatusCodeList.Add(qualityStatusCode);
            double freeQty;
            return CheckFreeInventoryQtyOnItem(tordeniaWarehouseCode, itemCode, qualityStatusCodeList, ignoreObjType, ignoreDocEntry, ignoreLineNum, ignoreCardCode, openInvQuantity, orderBy, listOfBatchAttributes, out freeQty);
        }

        /// <summary>
        /// Item-level check grouped by item and quality status. It returns false when no rows come
        /// back; otherwise it returns true only when the free quantity is at least openInvQuantity.
        /// freeQty receives that quantity, or 0 when nothing was found.
        /// </summary>
        private Boolean CheckFreeInventoryQtyOnItem(
            String tordeniaWarehouseCode,
            String itemCode,
            IList<String> qualityStatusCodes,
            String ignoreObjType,
            int? ignoreDocEntry,
            int? ignoreLineNum,
            String ignoreCardCode,
            Double openInvQuantity,
            FreeStockOrderBy orderBy,
            TordeniaDictionary<string, Collection<BatchAttributeSelectionInfo>> listOfBatchAttributes,
            out double freeQty)
        { 
            TordeniaInventoryProvider inventoryProvider = new TordeniaInventoryProvider(Connection);
            GetFreeStockParams getFreeStockParams = new GetFreeStockParams();
            getFreeStockParams.ItemCode = itemCode;
            // With this grouping, the row count is compared below with the number of status codes,
            // and more rows than codes is treated as an error.
            getFreeStockParams.GroupingLevel = InventoryGroupingLevel.ItemQualityStatus;
            getFreeStockParams.QualityStatusCodes = qualityStatusCodes;
            getFreeStockParams.IgnoreDocType = ignoreObjType;
            getFreeStockParams.IgnoreDocEntry = ignoreDocEntry;
            getFreeStockParams.IgnoreDocLine = ignoreLineNum;
            getFreeStockParams.IgnoreCardCode = ignoreCardCode;
            getFreeStockParams.TordeniaWarehouseCode = tordeniaWarehouseCode;
            getFreeStockParams.OrderBy = orderBy;
            // Stock in lost-and-found and in disallowed locations is left out of the free
            // quantity, as in both specific checks.
            getFreeStockParams.ExcludeLostAndFound = true;
            getFreeStockParams.ExcludeDisallowedLocations = true;

            getFreeStockParams.ListOfBatchAttributes = listOfBatchAttributes;
            // Set before the query so the no-row path reports 0.
            freeQty = 0;
            // The view is disposed whether the method returns from any case or throws.
            using (TordeniaGetFreeStockItemQualityStatusView stocks = inventoryProvider.GetFreeStock<TordeniaGetFreeStockItemQualityStatusView>(getFreeStockParams))
            {
                switch (stocks.RecordCount)
                {
                    // No rows means no free stock, so the check fails whatever openInvQuantity is,
                    // even 0.
                    case 0:
                        return false;
                    case 1:
                        {           
                            // With a single row, its Quantity is read directly, without any
                            // MoveNext.
                            freeQty = stocks.Quantity;
                            // Written as not-less-than so an exact match passes: free 5 against
                            // open 5 gives true, while free 4.5 against open 5 gives false.
                            return !(stocks.Quantity < openInvQuantity);
                        }
                    default:
                        {
                            // More rows than requested status codes is raised as an exception, and
                            // the message is built with the first status code only.
                            if (stocks.RecordCount > getFreeStockParams.QualityStatusCodes.Count)
                            {
                                throw new FensanixException(FensanixErrors.FreeStockForPickListReturnsMoreThanOneRow(s_log, itemCode, qualityStatusCodes[0]));                        
                            }
                            else
                            {
                                // Sums each row from the current position to the end. For example,
                                // two status codes with rows of 3 and 4 and openInvQuantity 6 give
                                // freeQty 7 and true.
                                while (!stocks.EoF)
                                {
                                    freeQty += stocks.Quantity;
                                    stocks.MoveNext();
                                }

                                return !(freeQty < openInvQuantity);
                            }
                        }
                }
            }
        }

        /// <summary>
        /// Forwards to the batch or logistic-unit check and drops the free quantity it finds.
        /// </summary>
        private Boolean CheckFreeInventoryQtyOnItemSpecific(
            String tordeniaWarehouseCode, 
            String itemCode,
            String qualityStatusCode,
            String ignoreObjType, 
            int? ignoreDocEntry, 
            int? ignoreLineNum,
            String ignoreCardCode,
            int? itemTransactionalInfoKey, 
            Double openInvQuantity, 
            int? luid, 
            FreeStockOrderBy orderBy,
            TordeniaDictionary<string, Collection<BatchAttributeSelectionInfo>> listOfBatchAttributes)
        {
            double freeQty;
            return CheckFreeInventoryQtyOnItemSpecific(tordeniaWarehouseCode, itemCode, qualityStatusCode, ignoreObjType, ignoreDocEntry, ignoreLineNum, ignoreCardCode,
                itemTransactionalInfoKey, openInvQuantity, luid, orderBy, listOfBatchAttributes, out freeQty);
        }

        /// <summary>
        /// Same check for one item, batch and logistic unit combination (grouped by batch, or by
        /// LUID when a unit is given), with one quality status code. At most one row is expected.
        /// A second row raises an exception rather than being summed.
        /// </summary>
        private Boolean CheckFreeInventoryQtyOnItemSpecific(
            String tordeniaWarehouseCode,
            String itemCode,
            String qualityStatusCode,
            String ignoreObjType,
            int? ignoreDocEntry,
            int? ignoreLineNum,
            String ignoreCardCode,
            int? itemTransactionalInfoKey,
            Double openInvQuantity,
            int? luid,
            FreeStockOrderBy orderBy,
            TordeniaDictionary<string, Collection<BatchAttributeSelectionInfo>> listOfBatchAttributes,
            out double freeQty)
        {
            // Set first so the no-row result leaves freeQty at 0.
            freeQty = 0;
            GetFreeStockParams getFreeStockParams = new GetFreeStockParams();
            getFreeStockParams.GroupingLevel = luid.HasValue ? InventoryGroupingLevel.LUID : InventoryGroupingLevel.BatchNumberBestBeforeDate;
            getFreeStockParams.ItemCode = itemCode;
            getFreeStockParams.QualityStatusCodes.Add(qualityStatusCode);
            getFreeStockParams.ItemTransactionalInfoKey = itemTransactionalInfoKey;
            getFreeStockParams.LogisticUnitIdentificationKey = luid;
            getFreeStockParams.IgnoreDocType = ignoreObjType;
            getFreeStockParams.IgnoreDocEntry = ignoreDocEntry;
            getFreeStockParams.IgnoreDocLine = ignoreLineNum;
            getFreeStockParams.IgnoreCardCode = ignoreCardCode;
            getFreeStockParams.TordeniaWarehouseCode = tordeniaWarehouseCode;
            getFreeStockParams.OrderBy = orderBy;
            getFreeStockParams.ExcludeLostAndFound = true;
            getFreeStockParams.ExcludeDisallowedLocations = true;

            getFreeStockParams.ListOfBatchAttributes = listOfBatchAttributes;
            TordeniaInventoryProvider inventoryProvider = new TordeniaInventoryProvider(Connection);
            // The same batch and best-before view type is read for both grouping levels.
            using (TordeniaGetFreeStockBatchNumberBestBeforeDateView stocks = inventoryProvider.GetFreeStock<TordeniaGetFreeStockBatchNumberBestBeforeDateView>(getFreeStockParams))
            {
                switch (stocks.RecordCount)
                {
                    case 0:
                        {
                            return false;
                        }
                    case 1:
                        {
                            // Same not-less-than comparison as the item-level check: free 10
                            // against open 10 passes.
                            freeQty = stocks.Quantity;
                            return !(stocks.Quantity < openInvQuantity);
                        }
                    default:
                        {
                            // Unlike the item-level check, extra rows are never summed. The
                            // exception carries the item, status, batch key and unit key.
                            throw new FensanixException(FensanixErrors.FreeStockByLUIDForPickListReturnsMoreThanOneRow(
                                s_log, itemCode, qualityStatusCode, itemTransactionalInfoKey, luid));
                        }
                }
            }
        }

        /// <summary>
        /// Forwards to the forced-unit check and drops the free quantity it finds.
        /// </summary>
        private Boolean CheckFreeInventoryQtyOnItemSpecificLuid(
            String tordeniaWarehouseCode,
            String itemCode,
            String qualityStatusCode,
            String ignoreObjType,
            int? ignoreDocEntry,
            int? ignoreLineNum,
            String ignoreCardCode,
            int? itemTransactionalInfoKey,
            Double openInvQuantity,
            int? luid,
            FreeStockOrderBy orderBy,
            TordeniaDictionary<string, Collection<BatchAttributeSelectionInfo>> listOfBatchAttributes)
        {
            double freeQty;
            return CheckFreeInventoryQtyOnItemSpecificLuid(tordeniaWarehouseCode, itemCode, qualityStatusCode, ignoreObjType, ignoreDocEntry, ignoreLineNum, ignoreCardCode,
                itemTransactionalInfoKey, openInvQuantity, luid, orderBy, listOfBatchAttributes, out freeQty);
        }

        /// <summary>
        /// Differs from CheckFreeInventoryQtyOnItemSpecific only in using LUID grouping
        /// always and forcing the given logistic unit key. The one-row rule and the true/false
        /// outcome are the same.
        /// </summary>
        private Boolean CheckFreeInventoryQtyOnItemSpecificLuid(
            String tordeniaWarehouseCode,
            String itemCode,
            String qualityStatusCode,
            String ignoreObjType, 
            int? ignoreDocEntry,
            int? ignoreLineNum,
            String ignoreCardCode,
            int? itemTransactionalInfoKey, 
            Double openInvQuantity, 
            int? luid, 
            FreeStockOrderBy orderBy, 
            TordeniaDictionary<string, Collection<BatchAttributeSelectionInfo>> listOfBatchAttributes,
            out double freeQty)
        {
            // Stays 0 when no row matches.
            freeQty = 0;
            GetFreeStockParams getFreeStockParams = new GetFreeStockParams();
            // LUID grouping is used even when luid is null, whereas
            // CheckFreeInventoryQtyOnItemSpecific falls back to batch grouping in that case.
            getFreeStockParams.GroupingLevel = InventoryGroupingLevel.LUID;
            getFreeStockParams.ItemCode = itemCode;
            getFreeStockParams.QualityStatusCodes.Add(qualityStatusCode);
            getFreeStockParams.ItemTransactionalInfoKey = itemTransactionalInfoKey;
            getFreeStockParams.LogisticUnitIdentificationKey = luid;
            getFreeStockParams.ForceSpecificLogisticUnitIdentificationKey = true;
            getFreeStockParams.IgnoreDocType = ignoreObjType;
            getFreeStockParams.IgnoreDocEntry = ignoreDocEntry;
            getFreeStockParams.IgnoreDocLine = ignoreLineNum;
            getFreeStockParams.IgnoreCardCode = ignoreCardCode;
            getFreeStockParams.TordeniaWarehouseCode = tordeniaWarehouseCode;
            getFreeStockParams.OrderBy = orderBy;
            getFreeStockParams.ExcludeLostAndFound = true;
            getFreeStockParams.ExcludeDisallowedLocations = true;

            getFreeStockParams.ListOfBatchAttributes = listOfBatchAttributes;
            TordeniaInventoryProvider inventoryProvider = new TordeniaInventoryProvider(Connection);
            using (TordeniaGetFreeStockBatchNumberBestBeforeDateView stocks = inventoryProvider.GetFreeStock<TordeniaGetFreeStockBatchNumberBestBeforeDateView>(getFreeStockParams))
            {
                switch (stocks.RecordCount)
                {
                    case 0:
                        {
                            return false;
                        }
                    case 1:
                        {
                            freeQty = stocks.Quantity;
                            return !(stocks.Quantity < openInvQuantity);
                        }
                    default:
                        {
                            throw new FensanixException(FensanixErrors.FreeStockByLUIDForPickListReturnsMoreThanOneRow(
                                s_log, itemCode, qualityStatusCode, itemTransactionalInfoKey, luid));
                        }
                }
            }
        }

        /// <summary>
        /// Only values whose convertor code is "CONVDTTM" are changed; every other value is
        /// returned as given. A value starting with a four-digit year is read by the invariant
        /// culture's general parse or as the compact "yyyyMMdd" form; any other value by the date
        /// format from SboFormattingHelper first, then by the invariant parse, so a day-first company
        /// date is not read month-first. The first success wins.
        /// </summary>
        private static string ReFormatDateTimeIfNecessary(string value, string convertorCode)
        {
            // Ordinal, case-sensitive comparison, so a code with different casing leaves the value
            // unchanged.
            if (convertorCode == "CONVDTTM")
            {
                DateTime dateTime;
                // yearFirst needs more than four characters, the first four of them digits. Null,
                // empty or a bare four-digit year give false, and a false value skips the first
                // parse entirely.
                bool yearFirst = value != null && value.Length > 4 && value.Substring(0, 4).All(Char.IsDigit);
                // The conditions short-circuit: each parse runs only if every earlier one failed,
                // and the out value keeps the first success. When yearFirst is false the first
                // parse is skipped, but the compact "yyyyMMdd" form is still tried before the
                // company format.
                if (!(yearFirst && DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out dateTime))
                   && !DateTime.TryParseExact(value, "yyyyMMdd",
                        CultureInfo.InvariantCulture, DateTimeStyles.None, out dateTime)
                    && !DateTime.TryParseExact(value, SboFormattingHelper.GetDateFormat(),
                    CultureInfo.InvariantCulture, DateTimeStyles.None, out dateTime)
                   && !DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out dateTime))
                {
                    // A value that no parse accepts, including null, is returned unchanged rather
                    // than raising.
                    return value;
                }

                // Written with the invariant culture's general pattern, month first and with a
                // time part, so a date-only input comes back with a midnight time.
                return dateTime.ToString(CultureInfo.InvariantCulture);
            }
            else
            {
                // Values with any other convertor code pass through untouched.
                return value;
            }
        }
    }
}
