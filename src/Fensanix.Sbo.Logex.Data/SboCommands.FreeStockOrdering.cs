/*
 * Builds SQL text for a delivery lookup and for ordering free-stock rows.
 * GetSalesDeliveryInfoForCreatingSalesInvoice selects one delivery's header, lines and matching
 * batch rows, then returns the query as a finished string with its values written in.
 * BuildCombinedFreeStockOrderBy only appends an ORDER BY clause to a builder the caller has
 * already filled, so it must run after the SELECT, FROM, JOIN and WHERE parts and before the query
 * is executed. Most of its sort keys are unqualified column names, and a few are table-qualified,
 * so the caller's query must expose every column the chosen ordering names.
 */
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Sbo.Logex.Data.SearchParams;
using System.Globalization;
using System.Linq;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;

namespace Fensanix.Sbo.Logex.Data
{
    public static partial class SboCommands
    {
        /// <summary>
        /// Returns the delivery info for creating sales invoice
        /// </summary>
        /// <param name="docEntry">Delivery doc entry</param>
        /// <param name="dbTool">Database connection</param>
        /// <returns>Query string</returns>
        internal static string GetSalesDeliveryInfoForCreatingSalesInvoice(int docEntry, DbTool dbTool)
        {
            var qry = dbTool.GetQueryBuilder();
            // The BATCH columns go through SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull
            // rather than plain escaping, unlike the ODLN and DLN1 columns. ODLN supplies the
            // business partner and document status, and DLN1 supplies the per-line item, quantity,
            // units per measure, keys and the user field.
            qry.Select.EscTableColumnName("ODLN", "CardCode").Comma.EscTableColumnName("ODLN", "DocStatus").Comma.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("BATCH", "DistNumber", "DistNumber")).Comma.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("BATCH", "ExpDate", "ExpDate"))
                .Comma.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("BATCH", "AllocQty", "AllocQty")).Comma.EscTableColumnName("DLN1", "ItemCode").Comma.EscTableColumnName("DLN1", "Quantity").Comma.EscTableColumnName("DLN1", "NumPerMsr").Comma.EscTableColumnName("DLN1", "DocEntry").Comma.EscTableColumnName("DLN1", "LineNum").Comma.EscTableColumnName("DLN1", "U_TORDENIA_BBDT").CRLF
                .From.EscTableName("DLN1").WithNoLock.CRLF.InnerJoin.EscTableName("ODLN").WithNoLock.On.EscTableColumnName("DLN1", "DocEntry").Eq.EscTableColumnName("ODLN", "DocEntry");

            // The helper appends the batch join, and the ON clause links each batch row to its
            // delivery line by document entry, line number (DocLine = LineNum) and object type. A
            // line with several batch rows therefore appears once per batch row. The WHERE value
            // is formatted with the connection's culture and written into the text directly. For
            // example, docEntry 42 yields a condition comparing ODLN.DocEntry with 42.
            GetBatchJoinSelectPart(qry, "BATCH", docEntry, SboObjectTypes.SalesDelivery, null, true, false)
                .On.EscTableColumnName("BATCH", "DocEntry").Eq.EscTableColumnName("DLN1", "DocEntry").And.EscTableColumnName("BATCH", "DocLine").Eq.EscTableColumnName("DLN1", "LineNum").And.EscTableColumnName("BATCH", "DocType").Eq.EscTableColumnName("DLN1", "ObjType").CRLF.Where.EscTableColumnName("ODLN", "DocEntry").Eq.Append(SqlCommandHelper.FormatColumnValue(docEntry, dbTool.CultureInfo));
            // The builder's prepared-statement parameters are replaced by their values, so the
            // caller receives a single SQL string rather than a builder with a parameter list.
            return SboRecordsetHelper.ReplacePreparedStatementParametersToValues(qry);
        }

        /// <summary>
        /// Appends an ORDER BY clause chosen in three steps. A non-empty customOrderBy is used as
        /// given. Otherwise the ItemQualityStatus grouping sorts by item and quality status and
        /// ignores orderBy. Otherwise the switch on orderBy writes the keys, and many branches add
        /// extra keys only for the Detail grouping (some also for LUID). prioritizeByPickLocations
        /// is read only in the FEFO and FEFO_PickLocation branch with the BatchNumberBestBeforeDate
        /// grouping. Every switch branch ends with Quantity DESC except FIFO_Quantity_LUID, so
        /// among otherwise equal rows the larger quantity comes first.
        /// </summary>
        private static void BuildCombinedFreeStockOrderBy(DbQueryBuilder qryBuilder, InventoryGroupingLevel groupingLevel, FreeStockOrderBy orderBy, string customOrderBy, bool prioritizeByPickLocations)
        {
            // A null or empty string counts as no custom ordering, so the built-in rules apply.
            if (string.IsNullOrEmpty(customOrderBy))
            {
                // At this grouping level, orderBy and prioritizeByPickLocations have no effect,
                // and the two keys are qualified with the InventoryItem table name, which the
                // query must therefore contain.
                if (groupingLevel == InventoryGroupingLevel.ItemQualityStatus)
                {
                    // The clause starts on a new line with a leading space, so it can follow any
                    // text already in the builder without running into it.
                    qryBuilder.Append("\r\n ORDER BY ");
                    SqlCommandHelper.AddTableColumnName(qryBuilder, "InventoryItem", "ItemCode");
                    qryBuilder.Append(", ");
                    SqlCommandHelper.AddTableColumnName(qryBuilder, "InventoryItem", "QualityStatus");
                }
                else
                {
                    var projectedValueListPrefix = "";
                    qryBuilder.Append("\r\n ORDER BY ");
                    switch (orderBy)
                    {
                        // The serial number is qualified with OldestSerialPerLuid, so this
                        // ordering works only when the query joins something under that name. Rows
                        // with the same serial number fall back to the larger quantity first.
                        case FreeStockOrderBy.FIFO_Serial_Alphanumeric:
                            SqlCommandHelper.AddTableColumnName(qryBuilder, "OldestSerialPerLuid", "SerialNumber");
                            qryBuilder.Append(", ");
                            qryBuilder.Append(SqlCommandHelper.EscapeColumnName("Quantity"));
                            qryBuilder.Append(" DESC ");
                            break;
                        // Earliest best-before date first, then batch numbers. At Detail level,
                        // lower IsPickLoc values sort first, e.g. 0 before 1. After that, the
                        // LogUnitIdentKey companion column from GetSpecialColumnNameForNullCheck
                        // sorts descending, then LogUnitIdentKey ascending.
                        case FreeStockOrderBy.FEFO_PickProduction:
                            qryBuilder.Append(SqlCommandHelper.EscapeColumnName("BestBeforeDate"));
                            qryBuilder.Append(", ");
                            qryBuilder.Append(SqlCommandHelper.EscapeColumnName("BatchNumber"));
                            qryBuilder.Append(", ");
                            qryBuilder.Append(SqlCommandHelper.EscapeColumnName("BatchNumber2"));
                            if (groupingLevel == InventoryGroupingLevel.Detail)
                            {
                                qryBuilder.Append(", ");
                                qryBuilder.Append(SqlCommandHelper.EscapeColumnName("IsPickLoc"));
                                qryBuilder.Append(" ASC ,");
                                qryBuilder.Append(SqlCommandHelper.EscapeColumnName(SboRecordsetHelper.GetSpecialColumnNameForNullCheck("LogUnitIdentKey")));
                                qryBuilder.Append(" DESC, ");
                                qryBuilder.Append(SqlCommandHelper.EscapeColumnName("LogUnitIdentKey"));
                                qryBuilder.Append(" ASC ");
                            }
                            qryBuilder.Append(", ");
                            qryBuilder.Append(SqlCommandHelper.EscapeColumnName("Quantity"));
                            qryBuilder.Append(" DESC ");
                            break;
                        // Same key sequence as FEFO_PickProduction, except that the
                        // LogUnitIdentKey companion column sorts ascending (no direction given)
                        // instead of descending.
                        case FreeStockOrderBy.FEFO_LUID_PickProduction:
                            qryBuilder.Append(SqlCommandHelper.EscapeColumnName("BestBeforeDate"));
                            qryBuilder.Append(", ");
                            qryBuilder.Append(SqlCommandHelper.EscapeColumnName("BatchNumber"));
                            qryBuilder.Append(", ");
                            qryBuilder.Append(SqlCommandHelper.EscapeColumnName("BatchNumber2"));
                            if (groupingLevel == InventoryGroupingLevel.Detail)
                            {
                                qryBuilder.Append(", ");
                                qryBuilder.Append(SqlCommandHelper.EscapeColumnName("IsPickLoc"));
                                qryBuilder.Append(" ASC ,");
                                qryBuilder.Append(SqlCommandHelper.EscapeColumnName(SboRecordsetHelper.GetSpecialColumnNameForNullCheck("LogUnitIdentKey")));
                                qryBuilder.Append(", ");
                                qryBuilder.Append(SqlCommandHelper.EscapeColumnName("LogUnitIdentKey"));
                                qryBuilder.Append(" ASC ");
                            }
                            qryBuilder.Append(", ");
                            qryBuilder.Append(SqlCommandHelper.EscapeColumnName("Quantity"));
                            qryBuilder.Append(" DESC ");
                            break;
                        // At Detail or LUID level, the logistic-unit keys come before the
                        // best-before date, so rows are grouped per unit first. At Detail level,
                        // IsPickLoc ASC follows within each unit. Other grouping levels start
                        // directly with the date. The keys are identical to those of the LUID case
                        // below.
                        case FreeStockOrderBy.LUID_PickProduction:
                            if (groupingLevel == InventoryGroupingLevel.Detail || groupingLevel == InventoryGroupingLevel.LUID)
                            {
                                qryBuilder.Append(projectedValueListPrefix);
                                qryBuilder.Append(SqlCommandHelper.EscapeColumnName(SboRecordsetHelper.GetSpecialColumnNameForNullCheck("LogUnitIdentKey")));
                                qryBuilder.Append(" ASC , ");
                                qryBuilder.Append(SqlCommandHelper.EscapeColumnName("LogUnitIdentKey"));
                                // The trailing comma is the separator before either IsPickLoc or
                                // BestBeforeDate, since both can follow here.
                                qryBuilder.Append(" ASC ,");
                                if (groupingLevel == InventoryGroupingLevel.Detail)
                                {
                                    qryBuilder.Append(SqlCommandHelper.EscapeColumnName("IsPickLoc"));
                                    qryBuilder.Append(" ASC ,");
                                }
                                projectedValueListPrefix = "";
                            }
                            qryBuilder.Append(projectedValueListPrefix);
                            qryBuilder.Append(SqlCommandHelper.EscapeColumnName("BestBeforeDate"));
                            qryBuilder.Append(", ");
                            qryBuilder.Append(SqlCommandHelper.EscapeColumnName("BatchNumber"));
                            qryBuilder.Append(", ");
                            qryBuilder.Append(SqlCommandHelper.EscapeColumnName("BatchNumber2"));
                            qryBuilder.Append(", ");
                            qryBuilder.Append(SqlCommandHelper.EscapeColumnName("Quantity"));
                            qryBuilder.Append(" DESC ");
                            break;
                        // Like FEFO_PickProduction, but at Detail level IsFullPallet DESC is
                        // inserted after IsPickLoc ASC. Within the same date and batch, rows with
                        // a higher IsFullPallet value, e.g. 1 before 0, come first, ahead of the
                        // logistic-unit keys.
                        case FreeStockOrderBy.FEFO_FullPallet_PickProduction:
                            qryBuilder.Append(SqlCommandHelper.EscapeColumnName("BestBeforeDate"));
                            qryBuilder.Append(", ");
                            qryBuilder.Append(SqlCommandHelper.EscapeColumnName("BatchNumber"));
                            qryBuilder.Append(", ");
                            qryBuilder.Append(SqlCommandHelper.EscapeColumnName("BatchNumber2"));
                            if (groupingLevel == InventoryGroupingLevel.Detail)
                            {
                                qryBuilder.Append(", ");
                                qryBuilder.Append(SqlCommandHelper.EscapeColumnName("IsPickLoc"));
                                qryBuilder.Append(" ASC , ");
                                qryBuilder.Append(SqlCommandHelper.EscapeColumnName("IsFullPallet"));
                                qryBuilder.Append(" DESC ,");
                                qryBuilder.Append(SqlCommandHelper.EscapeColumnName(SboRecordsetHelper.GetSpecialColumnNameForNullCheck("LogUnitIdentKey")));
                                qryBuilder.Append(", ");
                                qryBuilder.Append(SqlCommandHelper.EscapeColumnName("LogUnitIdentKey"));
                                qryBuilder.Append(" ASC ");
                            }
                            qryBuilder.Append(", ");
                            qryBuilder.Append(SqlCommandHelper.EscapeColumnName("Quantity"));
                            qryBuilder.Append(" DESC ");
                            break;
                        // Both values share one branch. The PriorityPicking, location-sequence,
                        // IsPickLoc DESC and MasterLUID keys at Detail level are added only for
                        // FEFO, and the common Detail tail follows for both.
                        case FreeStockOrderBy.FEFO_PickLocation:
                        case FreeStockOrderBy.FEFO:
                            // With BatchNumberBestBeforeDate grouping and
                            // prioritizeByPickLocations set, IsPickLoc DESC leads the clause. A
                            // row with IsPickLoc 1 and a later date then sorts before a row with
                            // IsPickLoc 0 and an earlier date.
                            if (groupingLevel == InventoryGroupingLevel.BatchNumberBestBeforeDate & prioritizeByPickLocations)
                            {
                                qryBuilder.Append(SqlCommandHelper.EscapeColumnName("IsPickLoc"));
                                qryBuilder.Append(" DESC ");
                                qryBuilder.Append(", ");
                            }

                            qryBuilder.Append(SqlCommandHelper.EscapeColumnName("BestBeforeDate"));
                            qryBuilder.Append(", ");
                            qryBuilder.Append(SqlCommandHelper.EscapeColumnName("BatchNumber"));
                            qryBuilder.Append(", ");
                            qryBuilder.Append(SqlCommandHelper.EscapeColumnName("BatchNumber2"));
                            // Full Detail key order for FEFO: date, BatchNumber, BatchNumber2,
                            // PriorityPicking DESC, location sequence, IsPickLoc DESC, MasterLUID
                            // companion DESC, MasterLUID, LogUnitIdentKey companion, IsFullPallet
                            // DESC, Sequence, LogUnitIdentKey, InternalKey, Quantity DESC.
                            // FEFO_PickLocation skips the five keys from PriorityPicking through
                            // MasterLUID.
                            if (groupingLevel == InventoryGroupingLevel.Detail)
                            {
                                if (orderBy == FreeStockOrderBy.FEFO)
                                {
                                    qryBuilder.Append(", ");
                                    qryBuilder.Append(SqlCommandHelper.EscapeColumnName("PriorityPicking"));
                                    qryBuilder.Append(" DESC ");
                                    qryBuilder.Append(", ");
                                    // Rows without a TORDENIA_OSWA code get 1000000000 instead of the
                                    // TORDENIA_OSSL sequence. This sorts them after every row whose
                                    // sequence is below that value, rather than leaving NULL
                                    // placement to the database.
                                    qryBuilder.AppendFormat("CASE WHEN {0} IS NOT NULL THEN {1} ELSE 1000000000 END", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSWA", "Code"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSSL", "Sequence"));
                                    // Here IsPickLoc sorts descending, so higher values come
                                    // first, the opposite of the PickProduction orderings, which
                                    // use ASC.
                                    qryBuilder.Append(", ");
                                    qryBuilder.Append(SqlCommandHelper.EscapeColumnName("IsPickLoc"));
                                    qryBuilder.Append(" DESC ");
                                    qryBuilder.Append(", ");
                                    // The MasterLUID companion column sorts descending before
                                    // MasterLUID itself, the same pattern the other branches use
                                    // for LogUnitIdentKey.
                                    qryBuilder.Append(SqlCommandHelper.EscapeColumnName(SboRecordsetHelper.GetSpecialColumnNameForNullCheck("MasterLUID")));
                                    qryBuilder.Append(" DESC ");
                                    qryBuilder.Append(", ");
                                    qryBuilder.Append(SqlCommandHelper.EscapeColumnName("MasterLUID"));
                                }
                                // This tail is written for both FEFO and FEFO_PickLocation at
                                // Detail level. The unqualified Sequence here is a separate key
                                // from the table-qualified TORDENIA_OSSL sequence used inside the
                                // CASE expression above.
                                qryBuilder.Append(", ");
                                qryBuilder.Append(SqlCommandHelper.EscapeColumnName(SboRecordsetHelper.GetSpecialColumnNameForNullCheck("LogUnitIdentKey")));
                                qryBuilder.Append(", ");
                                qryBuilder.Append(SqlCommandHelper.EscapeColumnName("IsFullPallet"));
                                qryBuilder.Append(" DESC, ");
                                qryBuilder.Append(SqlCommandHelper.EscapeColumnName("Sequence"));
                                qryBuilder.Append(" ASC ,");
                                qryBuilder.Append(SqlCommandHelper.EscapeColumnName("LogUnitIdentKey"));
                                qryBuilder.Append(", ");
                                qryBuilder.Append(SqlCommandHelper.EscapeColumnName("InternalKey"));
                            }

                            qryBuilder.Append(", ");
                            qryBuilder.Append(SqlCommandHelper.EscapeColumnName("Quantity"));
                            qryBuilder.Append(" DESC ");
                            break;
                        // Orders by ItemTransactionalInfoKey instead of the two batch-number
                        // columns. At Detail level, rows with higher IsPickLoc values come first,
                        // followed by the same logistic-unit, full-pallet and sequence tail as
                        // FEFO.
                        case FreeStockOrderBy.FEFO_ITRI_PickLocation:
                            qryBuilder.Append(SqlCommandHelper.EscapeColumnName("BestBeforeDate"));
                            qryBuilder.Append(", ");
                            qryBuilder.Append(SqlCommandHelper.EscapeColumnName("ItemTransactionalInfoKey"));
                            if (groupingLevel == InventoryGroupingLevel.Detail)
                            {
                                if (orderBy == FreeStockOrderBy.FEFO_ITRI_PickLocation)
                                {
                                    qryBuilder.Append(", ");
                                    qryBuilder.Append(SqlCommandHelper.EscapeColumnName("IsPickLoc"));
                                    qryBuilder.Append(" DESC ");
                                }

                                qryBuilder.Append(", ");
                                qryBuilder.Append(SqlCommandHelper.EscapeColumnName(SboRecordsetHelper.GetSpecialColumnNameForNullCheck("LogUnitIdentKey")));
                                qryBuilder.Append(", ");
                                qryBuilder.Append(SqlCommandHelper.EscapeColumnName("IsFullPallet"));
                                qryBuilder.Append(" DESC, ");
                                qryBuilder.Append(SqlCommandHelper.EscapeColumnName("Sequence"));
                                qryBuilder.Append(" ASC ,");
                                qryBuilder.Append(SqlCommandHelper.EscapeColumnName("LogUnitIdentKey"));
                                qryBuilder.Append(", ");
                                qryBuilder.Append(SqlCommandHelper.EscapeColumnName("InternalKey"));
                            }

                            qryBuilder.Append(", ");
                            qryBuilder.Append(SqlCommandHelper.EscapeColumnName("Quantity"));
                            qryBuilder.Append(" DESC ");
                            break;
                        // At Detail level, PriorityPicking and the location sequence come before
                        // full-pallet status, and IsPickLoc sorts ascending near the end. Within
                        // one date and batch, rows with higher IsFullPallet values come first,
                        // then lower IsPickLoc values.
                        case FreeStockOrderBy.FEFO_FullPalletBulkPickLocation:
                            qryBuilder.Append(SqlCommandHelper.EscapeColumnName("BestBeforeDate"));
                            qryBuilder.Append(", ");
                            qryBuilder.Append(SqlCommandHelper.EscapeColumnName("BatchNumber"));
                            qryBuilder.Append(", ");
                            qryBuilder.Append(SqlCommandHelper.EscapeColumnName("BatchNumber2"));


                            if (groupingLevel == InventoryGroupingLevel.Detail)
                            {
                                qryBuilder.Append(", ");
                                qryBuilder.Append(SqlCommandHelper.EscapeColumnName("PriorityPicking"));
                                qryBuilder.Append(" DESC ");
                                qryBuilder.Append(", ");
                                // Like the FEFO branch, this references TORDENIA_OSWA and
                                // TORDENIA_OSSL by table name, so Detail-level queries using this
                                // ordering must join both tables. The expression ranks below
                                // PriorityPicking here as well.
                                qryBuilder.AppendFormat("CASE WHEN {0} IS NOT NULL THEN {1} ELSE 1000000000 END", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSWA", "Code"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSSL", "Sequence"));
                                qryBuilder.Append(", ");
                                qryBuilder.Append(SqlCommandHelper.EscapeColumnName("IsFullPallet"));
                                qryBuilder.Append(" DESC, ");
                                qryBuilder.Append(SqlCommandHelper.EscapeColumnName(SboRecordsetHelper.GetSpecialColumnNameForNullCheck("MasterLUID")));
                                qryBuilder.Append(" DESC, ");
                                qryBuilder.Append(SqlCommandHelper.EscapeColumnName("MasterLUID"));
                                qryBuilder.Append(", ");
                                qryBuilder.Append(SqlCommandHelper.EscapeColumnName("IsPickLoc"));
                                qryBuilder.Append(" ASC, ");
                                qryBuilder.Append(SqlCommandHelper.EscapeColumnName(SboRecordsetHelper.GetSpecialColumnNameForNullCheck("LogUnitIdentKey")));
                                qryBuilder.Append(", ");
                                qryBuilder.Append(SqlCommandHelper.EscapeColumnName("Sequence"));
                                qryBuilder.Append(" ASC ,");
                                qryBuilder.Append(SqlCommandHelper.EscapeColumnName("LogUnitIdentKey"));
                                qryBuilder.Append(", ");
                                qryBuilder.Append(SqlCommandHelper.EscapeColumnName("InternalKey"));
                            }
                            qryBuilder.Append(", ");
                            qryBuilder.Append(SqlCommandHelper.EscapeColumnName("Quantity"));
                            qryBuilder.Append(" DESC ");
                            break;
                        // Lowest InternalKey first, then larger quantity. No date, batch or
                        // location key takes part, and the grouping level does not change this
                        // ordering.
                        case FreeStockOrderBy.FIFO:
                            qryBuilder.Append(SqlCommandHelper.EscapeColumnName("InternalKey"));
                            qryBuilder.Append(", ");
                            qryBuilder.Append(SqlCommandHelper.EscapeColumnName("Quantity"));
                            qryBuilder.Append(" DESC ");
                            break;
                        // The keys are identical to LUID_PickProduction. At Detail or LUID level,
                        // rows are grouped by logistic unit ahead of the best-before date.
                        case FreeStockOrderBy.LUID:
                            if (groupingLevel == InventoryGroupingLevel.Detail || groupingLevel == InventoryGroupingLevel.LUID)
                            {
                                qryBuilder.Append(projectedValueListPrefix);
                                qryBuilder.Append(SqlCommandHelper.EscapeColumnName(SboRecordsetHelper.GetSpecialColumnNameForNullCheck("LogUnitIdentKey")));
                                qryBuilder.Append(" ASC , ");
                                qryBuilder.Append(SqlCommandHelper.EscapeColumnName("LogUnitIdentKey"));
                                qryBuilder.Append(" ASC ,");

                                if (groupingLevel == InventoryGroupingLevel.Detail)
                                {
                                    qryBuilder.Append(SqlCommandHelper.EscapeColumnName("IsPickLoc"));
                                    qryBuilder.Append(" ASC ,");
                                }
                                projectedValueListPrefix = "";
                            }

                            qryBuilder.Append(projectedValueListPrefix);
                            qryBuilder.Append(SqlCommandHelper.EscapeColumnName("BestBeforeDate"));
                            qryBuilder.Append(", ");
                            qryBuilder.Append(SqlCommandHelper.EscapeColumnName("BatchNumber"));
                            qryBuilder.Append(", ");
                            qryBuilder.Append(SqlCommandHelper.EscapeColumnName("BatchNumber2"));
                            qryBuilder.Append(", ");
                            qryBuilder.Append(SqlCommandHelper.EscapeColumnName("Quantity"));
                            qryBuilder.Append(" DESC ");
                            break;
                        // At Detail level, location, pallet and logistic-unit keys lead, so a
                        // unit's rows stay together ahead of any date ordering. Other levels sort
                        // by date and ItemTransactionalInfoKey only. The trailing comma at the end
                        // of the Detail block separates it from BestBeforeDate.
                        case FreeStockOrderBy.BULK_FULL_LUID_BBD_ITRI:
                            if (groupingLevel == InventoryGroupingLevel.Detail)
                            {
                                qryBuilder.Append(SqlCommandHelper.EscapeColumnName("IsPickLoc"));
                                qryBuilder.Append(" ASC, ");
                                qryBuilder.Append(SqlCommandHelper.EscapeColumnName("IsFullPallet"));
                                qryBuilder.Append(" DESC, ");
                                qryBuilder.Append(SqlCommandHelper.EscapeColumnName(SboRecordsetHelper.GetSpecialColumnNameForNullCheck("LogUnitIdentKey")));
                                qryBuilder.Append(", ");
                                qryBuilder.Append(SqlCommandHelper.EscapeColumnName("LogUnitIdentKey"));
                                qryBuilder.Append(", ");
                            }
                            qryBuilder.Append(SqlCommandHelper.EscapeColumnName("BestBeforeDate"));
                            qryBuilder.Append(", ");
                            qryBuilder.Append(SqlCommandHelper.EscapeColumnName("ItemTransactionalInfoKey"));
                            qryBuilder.Append(", ");
                            qryBuilder.Append(SqlCommandHelper.EscapeColumnName("Quantity"));
                            qryBuilder.Append(" DESC ");
                            break;
                        // Differs from BULK_FULL_LUID_BBD_ITRI only in where the logistic-unit
                        // keys go. Here they follow BestBeforeDate and ItemTransactionalInfoKey,
                        // so at Detail level the date ranks above unit grouping. For example, an
                        // earlier-dated row of a second unit sorts before a later-dated row of the
                        // first.
                        case FreeStockOrderBy.BULK_FULL_LUID_BBD_ITRI_LUID:
                            if (groupingLevel == InventoryGroupingLevel.Detail)
                            {
                                qryBuilder.Append(SqlCommandHelper.EscapeColumnName("IsPickLoc"));
                                qryBuilder.Append(" ASC, ");
                                qryBuilder.Append(SqlCommandHelper.EscapeColumnName("IsFullPallet"));
                                qryBuilder.Append(" DESC, ");
                            }
                            qryBuilder.Append(SqlCommandHelper.EscapeColumnName("BestBeforeDate"));
                            qryBuilder.Append(", ");
                            qryBuilder.Append(SqlCommandHelper.EscapeColumnName("ItemTransactionalInfoKey"));
                            if (groupingLevel == InventoryGroupingLevel.Detail)
                            {
                                qryBuilder.Append(", ");
                                qryBuilder.Append(SqlCommandHelper.EscapeColumnName(SboRecordsetHelper.GetSpecialColumnNameForNullCheck("LogUnitIdentKey")));
                                qryBuilder.Append(", ");
                                qryBuilder.Append(SqlCommandHelper.EscapeColumnName("LogUnitIdentKey"));
                            }
                            qryBuilder.Append(", ");
                            qryBuilder.Append(SqlCommandHelper.EscapeColumnName("Quantity"));
                            qryBuilder.Append(" DESC ");
                            break;
                        // The only branch where Quantity leads. The largest quantity comes first
                        // regardless of date, and LogUnitIdentKey ascending breaks ties between
                        // equal quantities.
                        case FreeStockOrderBy.FIFO_Quantity_LUID:
                            qryBuilder.Append(SqlCommandHelper.EscapeColumnName("Quantity"));
                            qryBuilder.Append("DESC , ");
                            qryBuilder.Append(SqlCommandHelper.EscapeColumnName("LogUnitIdentKey"));
                            qryBuilder.Append(" ASC ");
                            break;
                    }
                }
            }
            else
            {
                // The custom text follows the ORDER BY keyword without escaping or validation. It
                // must be a complete, valid sort list for the caller's query, without the keyword
                // itself.
                qryBuilder.Append("\r\n ORDER BY ");
                qryBuilder.Append(customOrderBy);
            }
        }
    }
}
