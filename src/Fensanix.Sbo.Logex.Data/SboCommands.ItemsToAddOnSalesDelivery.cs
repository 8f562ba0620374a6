/*
 * Builds one SQL query that lists the pending lines of TORDENIA_ADD_SALES_DELIVERY_NOTE that can
 * still go onto a sales delivery note, optionally limited to a set of pick-list entries. An inner
 * SELECT reads the line columns, left-joins business partner data from OCRD, SSCC data from
 * TORDENIA_LUID, and a grouped subquery named Temp. Temp fills in the missing sales-document keys
 * from sibling rows that share the same LogUnitIdentKey and PickListLineDocEntry. The inner result
 * is wrapped as GROUPED_TABLE and sorted by fallback-filled sort keys. Caller-supplied columns, a
 * join clause and extra sort terms are placed inside or outside the wrapper, depending on a flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.SqlClient;

namespace Fensanix.Sbo.Logex.Data
{
    public static partial class SboCommands
    {
        /// <summary>
        /// Returns a DbQueryBuilder holding the finished statement, after it is passed through
        /// SapHanaWorkaroundNoSubplanSharing. filterColumns and joinClause are raw SQL fragments
        /// and are appended without escaping. addAdditionalDataToHeaderLevel chooses whether they
        /// go in the outer query over GROUPED_TABLE or in the inner query over the base tables, so
        /// they must name tables that are visible at that level. filterColumnsStartsOrderBy and
        /// additionalOrderBy only change the ORDER BY.
        /// </summary>
        internal static DbQueryBuilder GetQueryGetItemsToAddOnSalesDeliveryNote(IList<Int32> pickListEntries, bool filterColumnsStartsOrderBy, IList<String> filterColumns, String joinClause, String additionalOrderBy, Boolean addAdditionalDataToHeaderLevel, DbTool dbTool)
        {
            DbQueryBuilder cmd = dbTool.GetQueryBuilder(false);
            cmd.AppendFormat(@"SELECT {0}.* ", SqlCommandHelper.EscapeTableName("GROUPED_TABLE"));

            // In header-level mode the extra columns are selected beside GROUPED_TABLE.*, so they
            // can use tables brought in by joinClause after the wrapper. Null or empty entries are
            // skipped, so they never produce a stray comma.
            if (addAdditionalDataToHeaderLevel && (filterColumns != null) && filterColumns.Count > 0)
            {
                foreach (String column in filterColumns)
                {
                    if (!String.IsNullOrEmpty(column))
                    {
                        cmd.Append(", ");
                        cmd.Append(column);
                    }
                }
            }

            cmd.Append(@" FROM ( 
 SELECT ");

            // The column list below sets the shape of GROUPED_TABLE.*, which is what the outer
            // SELECT returns. Columns go either through the GetSelectPartsColumnAndIsColumnNull
            // helpers or through AddTableColumnName.
            cmd.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_ADD_SALES_DELIVERY_NOTE", "ItriKey", "ItriKey"));

            cmd.Append(", ");
            cmd.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_ADD_SALES_DELIVERY_NOTE", "BatchNumber1", "BatchNumber1"));

            cmd.Append(", ");
            cmd.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_ADD_SALES_DELIVERY_NOTE", "BatchNumber2", "BatchNumber2"));

            cmd.Append(", ");
            cmd.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_ADD_SALES_DELIVERY_NOTE", "BestBeforeDate", "BestBeforeDate"));
            
            cmd.Append(", ");
            SqlCommandHelper.AddTableColumnName(cmd, "TORDENIA_ADD_SALES_DELIVERY_NOTE", "ItemCode");

            cmd.Append(", ");
            SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(cmd, "TORDENIA_ADD_SALES_DELIVERY_NOTE", "LogUnitIdentKey", "LogUnitIdentKey");
            
            cmd.Append(", ");
            SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(cmd, "TORDENIA_ADD_SALES_DELIVERY_NOTE", "MasterLUID", "MasterLUID");

            cmd.Append(", ");
            SqlCommandHelper.AddTableColumnName(cmd, "TORDENIA_ADD_SALES_DELIVERY_NOTE", "PickListLineDocEntry");

            cmd.Append(", ");
            cmd.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_ADD_SALES_DELIVERY_NOTE", "PickListLineLineNum", "PickListLineLineNum"));

            cmd.Append(", ");
            cmd.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_ADD_SALES_DELIVERY_NOTE", "MoveDocEntry", "MoveDocEntry"));

            cmd.Append(", ");
            cmd.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_ADD_SALES_DELIVERY_NOTE", "MoveLineNum", "MoveLineNum"));

            cmd.Append(", ");
            SqlCommandHelper.AddTableColumnName(cmd, "TORDENIA_ADD_SALES_DELIVERY_NOTE", "QualityStatusCode");

            cmd.Append(", ");
            SqlCommandHelper.AddTableColumnName(cmd, "TORDENIA_ADD_SALES_DELIVERY_NOTE", "Quantity");

            cmd.Append(", ");
            cmd.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_ADD_SALES_DELIVERY_NOTE", "QuantityUom2", "QuantityUom2"));

            cmd.Append(", ");
            cmd.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_ADD_SALES_DELIVERY_NOTE", "SalesDeliveryNoteLineDocEntry", "SalesDeliveryNoteLineDocEntry"));

            cmd.Append(", ");
            cmd.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_ADD_SALES_DELIVERY_NOTE", "SalesDeliveryNoteLineLineNum", "SalesDeliveryNoteLineLineNum"));

            cmd.Append(", ");
            cmd.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_ADD_SALES_DELIVERY_NOTE", "SalesDocType", "SalesDocType"));

            cmd.Append(", ");
            cmd.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_ADD_SALES_DELIVERY_NOTE", "SalesDocEntry", "SalesDocEntry"));

            cmd.Append(", ");
            cmd.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_ADD_SALES_DELIVERY_NOTE", "SalesDocLineNum", "SalesDocLineNum"));

            cmd.Append(", ");
            SqlCommandHelper.AddTableColumnName(cmd, "TORDENIA_ADD_SALES_DELIVERY_NOTE", "SboWhsCode");

            cmd.Append(", ");
            SqlCommandHelper.AddTableColumnName(cmd, "TORDENIA_ADD_SALES_DELIVERY_NOTE", "StorLocCode");

            cmd.Append(", ");
            SqlCommandHelper.AddTableColumnName(cmd, "TORDENIA_ADD_SALES_DELIVERY_NOTE", "SalesItemItemCode");

            cmd.Append(", ");
            SqlCommandHelper.AddTableColumnName(cmd, "TORDENIA_ADD_SALES_DELIVERY_NOTE", "SalesItemLineNum");

            cmd.Append(", ");
            SqlCommandHelper.AddTableColumnName(cmd, "TORDENIA_ADD_SALES_DELIVERY_NOTE", "SalesItemSboWhsCode");

            cmd.Append(", ");
            SqlCommandHelper.AddTableColumnName(cmd, "TORDENIA_ADD_SALES_DELIVERY_NOTE", "SalesItemQuantity");

            cmd.Append(", ");
            cmd.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_ADD_SALES_DELIVERY_NOTE", "SalesItemTreeType", "SalesItemTreeType"));

            cmd.Append(", ");
            SqlCommandHelper.AddTableColumnName(cmd, "TORDENIA_ADD_SALES_DELIVERY_NOTE", "ComponentQuantity");

            cmd.Append(", ");
            SqlCommandHelper.AddTableColumnName(cmd, "TORDENIA_ADD_SALES_DELIVERY_NOTE", "ItemDescription");

            cmd.Append(", ");
            SqlCommandHelper.AddTableColumnName(cmd, "TORDENIA_ADD_SALES_DELIVERY_NOTE", "Uom");

            cmd.Append(", ");
            SqlCommandHelper.AddTableColumnName(cmd, "TORDENIA_ADD_SALES_DELIVERY_NOTE", "QuantityPerUom");

            cmd.Append(", ");
            SqlCommandHelper.AddTableColumnName(cmd, "TORDENIA_ADD_SALES_DELIVERY_NOTE", "SalesItemItemDescription");

            cmd.Append(", ");
            SqlCommandHelper.AddTableColumnName(cmd, "TORDENIA_ADD_SALES_DELIVERY_NOTE", "SalesDocLineVisOrder");

            cmd.Append(", ");
            SqlCommandHelper.AddTableColumnName(cmd, "TORDENIA_ADD_SALES_DELIVERY_NOTE", "TordeniaSalesShippingDocEntry");

            cmd.Append(", ");
            SqlCommandHelper.AddTableColumnName(cmd, "TORDENIA_ADD_SALES_DELIVERY_NOTE", "TordeniaSalesShippingLineNum");

            cmd.Append(", ");
            SqlCommandHelper.AddTableColumnName(cmd, "OCRD", "U_TORDENIA_GSDL");

            cmd.Append(", ");
            SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(cmd, "TORDENIA_LUID", "SSCC", "SSCC");

            // Sort key for the document type. The line's own value comes first, then the MAX from
            // Temp for the same logistic unit and pick-list line, then the text '99999999'. A row
            // with neither value sorts after rows whose type is lower than that text.
            cmd.AppendFormat(", COALESCE({0}, {1}, '99999999') AS {2}",
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_ADD_SALES_DELIVERY_NOTE", "SalesDocType"),
                SqlCommandHelper.EscapeTableColumnName("Temp", "SalesDocType"),
                SqlCommandHelper.EscapeColumnName("SalesDocTypeLogCar"));

            // Same fallback chain for the document entry, with a numeric 99999999. For example, a
            // row with no SalesDocEntry whose sibling in the same
            // LogUnitIdentKey/PickListLineDocEntry group has 120 gets 120, so it sorts beside that
            // sibling's rows.
            cmd.AppendFormat(", COALESCE({0}, {1}, 99999999) AS {2}",
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_ADD_SALES_DELIVERY_NOTE", "SalesDocEntry"),
                SqlCommandHelper.EscapeTableColumnName("Temp", "SalesDocEntry"),
                SqlCommandHelper.EscapeColumnName("SalesDocEntryLogCar"));

            // The visible line order has no Temp fallback, only the numeric sentinel. Rows without
            // it therefore come last within their document.
            cmd.AppendFormat(@", 
 " + cmd.IFNULL + @"({0}, 99999999 ) AS {1} ",
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_ADD_SALES_DELIVERY_NOTE", "SalesDocLineVisOrder"),
                SqlCommandHelper.EscapeColumnName("SalesDocLineVisOrderLogCar"));

            // CardCode falls back to the Temp group's MAX, so lines without their own partner
            // still sort under the partner of their logistic unit. This alias is also the CardCode
            // column that the ORDER BY uses.
            cmd.AppendFormat(@", 
 " + cmd.IFNULL + @"({0}, {1} ) AS {2} ",
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_ADD_SALES_DELIVERY_NOTE", "CardCode"),
                SqlCommandHelper.EscapeTableColumnName("Temp", "CardCode"),
                SqlCommandHelper.EscapeColumnName("CardCode"));
            
            cmd.Append(", ");
            SqlCommandHelper.AddTableColumnName(cmd, "TORDENIA_ADD_SALES_DELIVERY_NOTE", "DLPLKey");

            cmd.Append(", ");
            SqlCommandHelper.AddTableColumnName(cmd, "TORDENIA_ADD_SALES_DELIVERY_NOTE", "UnitPrice");

            // Mirror of the header-level branch. Here the extra columns join the inner SELECT and
            // become part of GROUPED_TABLE.*.
            if (!addAdditionalDataToHeaderLevel && (filterColumns != null) && filterColumns.Count > 0)
            {
                foreach (String column in filterColumns)
                {
                    if (!String.IsNullOrEmpty(column))
                    {
                        cmd.Append(", ");
                        cmd.Append(column);
                    }
                }
            }

            cmd.Append(@"
 FROM ");
            cmd.Append(SqlCommandHelper.EscapeTableName("TORDENIA_ADD_SALES_DELIVERY_NOTE"));

            cmd.Append(@"
 LEFT JOIN ");
            cmd.Append(SqlCommandHelper.EscapeTableName("OCRD"));
            cmd.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(cmd, "OCRD", "CardCode");
            cmd.Append(" = ");
            SqlCommandHelper.AddTableColumnName(cmd, "TORDENIA_ADD_SALES_DELIVERY_NOTE", "CardCode");

            cmd.Append(@"
 LEFT JOIN ");
            cmd.Append(SqlCommandHelper.EscapeTableName("TORDENIA_LUID"));
            cmd.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(cmd, "TORDENIA_LUID", "InternalKey");
            cmd.Append(" = ");
            SqlCommandHelper.AddTableColumnName(cmd, "TORDENIA_ADD_SALES_DELIVERY_NOTE", "LogUnitIdentKey");

            // Temp gives one row per LogUnitIdentKey and PickListLineDocEntry. MAX skips nulls, so
            // each value is the highest non-null one among that group's lines. Rows whose
            // LogUnitIdentKey is null never match the equality join, so they always drop straight
            // to the sentinel fallbacks.
            cmd.Append(@"
 LEFT JOIN (");
            cmd.AppendFormat(@" 
 SELECT MAX ({0}) AS {1}, MAX ({2}) AS {3}, MAX ({4}) AS {5}, {6}, {7} FROM {8} ",
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_ADD_SALES_DELIVERY_NOTE", "SalesDocType"),
                SqlCommandHelper.EscapeColumnName("SalesDocType"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_ADD_SALES_DELIVERY_NOTE", "SalesDocEntry"),
                SqlCommandHelper.EscapeColumnName("SalesDocEntry"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_ADD_SALES_DELIVERY_NOTE", "CardCode"),
                SqlCommandHelper.EscapeColumnName("CardCode"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_ADD_SALES_DELIVERY_NOTE", "LogUnitIdentKey"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_ADD_SALES_DELIVERY_NOTE", "PickListLineDocEntry"),
                SqlCommandHelper.EscapeTableName("TORDENIA_ADD_SALES_DELIVERY_NOTE"));

            // Temp only looks at lines that are not yet on a delivery note, so values from lines
            // already delivered never leak into the fallbacks.
            cmd.Append(@"
 WHERE ");
            SqlCommandHelper.AddTableColumnName(cmd, "TORDENIA_ADD_SALES_DELIVERY_NOTE", "SalesDeliveryNoteLineDocEntry");
            cmd.Append(" IS NULL ");

            cmd.AppendFormat(@" 
 GROUP BY {0}, {1} ", 
                    SqlCommandHelper.EscapeTableColumnName("TORDENIA_ADD_SALES_DELIVERY_NOTE", "LogUnitIdentKey"),
                    SqlCommandHelper.EscapeTableColumnName("TORDENIA_ADD_SALES_DELIVERY_NOTE", "PickListLineDocEntry"));

            cmd.AppendFormat(@") AS {0} ", SqlCommandHelper.EscapeTableName("Temp"));
            cmd.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(cmd, "Temp", "LogUnitIdentKey");
            cmd.Append(" = ");
            SqlCommandHelper.AddTableColumnName(cmd, "TORDENIA_ADD_SALES_DELIVERY_NOTE", "LogUnitIdentKey");
            cmd.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(cmd, "Temp", "PickListLineDocEntry");
            cmd.Append(" = ");
            SqlCommandHelper.AddTableColumnName(cmd, "TORDENIA_ADD_SALES_DELIVERY_NOTE", "PickListLineDocEntry");

            // In inner mode joinClause is added after the Temp join and before the WHERE. It must
            // be a complete JOIN fragment over the base tables.
            if (!addAdditionalDataToHeaderLevel && !String.IsNullOrEmpty(joinClause))
            {
                cmd.Append(joinClause);
            }

            // A line qualifies only if it is on no delivery note, no sales shipping document and
            // no stock transfer, and has no MoveToWarehouse. It must also pass one of the two
            // alternatives that follow.
            cmd.Append(@"

 WHERE ");
            SqlCommandHelper.AddTableColumnName(cmd, "TORDENIA_ADD_SALES_DELIVERY_NOTE", "SalesDeliveryNoteLineDocEntry");
            cmd.Append(@" IS NULL 
AND ");
            SqlCommandHelper.AddTableColumnName(cmd, "TORDENIA_ADD_SALES_DELIVERY_NOTE", "TordeniaSalesShippingDocEntry");
            cmd.Append(@" IS NULL 
AND ");
            SqlCommandHelper.AddTableColumnName(cmd, "TORDENIA_ADD_SALES_DELIVERY_NOTE", "StockTransferDocEntry");
            cmd.Append(@" IS NULL 
AND ");
            SqlCommandHelper.AddTableColumnName(cmd, "TORDENIA_ADD_SALES_DELIVERY_NOTE", "MoveToWarehouse");
            cmd.Append(@" IS NULL 
AND (
");
                // First alternative: the line's logistic unit appears in the table under one of
                // the requested pick lists, counting only undelivered entries. This lets every
                // line of that unit qualify, even lines tied to a different pick list. If a row's
                // LogUnitIdentKey is null, the IN test is never true for it, so such rows can pass
                // only through the second alternative.
                cmd.Append("(\r\n");
                SqlCommandHelper.AddTableColumnName(cmd, "TORDENIA_ADD_SALES_DELIVERY_NOTE", "LogUnitIdentKey");
                cmd.Append(@" IN ( 
SELECT ");
                SqlCommandHelper.AddTableColumnName(cmd, "TORDENIA_ADD_SALES_DELIVERY_NOTE", "LogUnitIdentKey");
                cmd.Append(@"
 FROM ");
                cmd.Append(SqlCommandHelper.EscapeTableName("TORDENIA_ADD_SALES_DELIVERY_NOTE"));
                // If no pick-list entries are given, the subquery has no WHERE. Any logistic unit
                // present in the table then qualifies.
                if (pickListEntries != null && pickListEntries.Count > 0)
                {
                    cmd.Append(@"
 WHERE "); ;
                    cmd.Append(" ( ");
                    String separator = "";
                    foreach (Int32 pickListEntry in pickListEntries)
                    {
                        cmd.Append(separator);
                        cmd.Append(" ( ");
                        SqlCommandHelper.AddTableColumnName(cmd, "TORDENIA_ADD_SALES_DELIVERY_NOTE", "PickListLineDocEntry");
                        // A single entry goes through cmd.Eq.ParameterWithValue. With several
                        // entries, each value is written into the text as " = " and the number,
                        // one OR-joined group per entry.
                        if (pickListEntries.Count == 1)
                        {
                            cmd.Eq.ParameterWithValue(pickListEntry);
                        }
                        else
                        {
                            cmd.Append(" = ", pickListEntry);
                        }
                        cmd.Append(@"
 AND ");
                        SqlCommandHelper.AddTableColumnName(cmd, "TORDENIA_ADD_SALES_DELIVERY_NOTE", "SalesDeliveryNoteLineDocEntry");
                        cmd.Append(" IS NULL ");
                        cmd.Append(" ) ");
                        // The separator is set after the first group, so no leading OR comes
                        // before it.
                        separator = @"
 OR ";
                    }
                    // Closes the bracket that was opened around the OR chain. The next line closes
                    // the IN subquery in every case.
                    cmd.Append(" \r\n) ");
                }

                cmd.Append(" \r\n) ");
                // Closes the first alternative and opens the second: lines that are not inventory
                // items, which have no logistic unit to match on. The value 'N' is passed through
                // cmd.AsOwnType.
                cmd.Append(@") 
OR 
(");
                SqlCommandHelper.AddTableColumnName(cmd, "TORDENIA_ADD_SALES_DELIVERY_NOTE", "IsInventoryItem");
                cmd.Append(" = ", cmd.AsOwnType("N"));
                // The same pick-list restriction applies here, with one parameter for a single
                // entry and an IN list of formatted values for several. With no entries, every
                // non-inventory line that passed the IS NULL checks qualifies.
                if (pickListEntries != null && pickListEntries.Count > 0)
                {
                    cmd.Append(" AND ");
                    SqlCommandHelper.AddTableColumnName(cmd, "TORDENIA_ADD_SALES_DELIVERY_NOTE", "PickListLineDocEntry");
                    if (pickListEntries.Count == 1)
                    {
                        cmd.Eq.ParameterWithValue(pickListEntries[0]);
                    }
                    else
                    {
                        cmd.Append(" IN ( ", SqlCommandHelper.FormatAndEscapeColumnValue(pickListEntries, dbTool.CultureInfo), ")");
                    }
                }
                cmd.Append(@"
)");
                // Closes the AND ( group that holds both alternatives. The following close bracket
                // ends the FROM ( that was opened before the inner SELECT.
                cmd.Append(@"
) ");
            cmd.Append(@"
)  AS ");
            SqlCommandHelper.AddTableName(cmd, "GROUPED_TABLE");
            
            // In header-level mode joinClause follows the GROUPED_TABLE alias, so it can join
            // against the wrapped result.
            if (addAdditionalDataToHeaderLevel && !String.IsNullOrEmpty(joinClause))
            {
                cmd.Append(joinClause);
            }

            cmd.Append(" \r\n ORDER BY ");
            // additionalOrderBy takes priority over filterColumns for sorting. When it is
            // non-empty, filterColumns never reach the ORDER BY. A leading "$" means the text,
            // with the "$" removed, is placed before the fixed keys. The trailing comma is safe
            // because the fixed keys always follow.
            if (!String.IsNullOrEmpty(additionalOrderBy))
            {
                if (additionalOrderBy.StartsWith("$"))
                {
                    cmd.AppendFormat(" {0} , ", additionalOrderBy.Substring(1));
                }
            }
            else if ((filterColumns != null) && filterColumns.Count > 0 && filterColumnsStartsOrderBy)
            {
                foreach (String column in filterColumns)
                {
                    if (!String.IsNullOrEmpty(column))
                    {
                        String columnTemp = column;
                        // The " AS " search needs a space on both sides, so a column whose text
                        // merely contains those letters (for example inside a name such as
                        // "BASE") is kept whole. Whatever follows the first match becomes the
                        // sort expression.
                        if (columnTemp.ToUpper().Contains(" AS "))
                        {
                            // Keeps only the text after the first " AS ". For "T0.Foo AS Bar" the
                            // start index is 6 + 4 = 10 and the length is 13 - 6 - 4 = 3, giving
                            // "Bar", so the ORDER BY uses the alias.
                            columnTemp = columnTemp.Substring(columnTemp.ToUpper().IndexOf(" AS ", StringComparison.Ordinal) + 4, columnTemp.Length - columnTemp.ToUpper().IndexOf(" AS ", StringComparison.Ordinal) - 4);
                        }
                        cmd.Append(columnTemp);
                        cmd.Append(" , ");
                    }
                }
            }

            // Fixed sort keys: document type, partner, document entry, then visible line order.
            // All of them use the fallback-filled aliases, so lines with no own value group with
            // their logistic unit's document or fall to the end.
            SqlCommandHelper.AddTableColumnName(cmd, "GROUPED_TABLE", "SalesDocTypeLogCar");
            cmd.Append(" , ");
            SqlCommandHelper.AddTableColumnName(cmd, "GROUPED_TABLE", "CardCode");
            cmd.Append(" , ");
            SqlCommandHelper.AddTableColumnName(cmd, "GROUPED_TABLE", "SalesDocEntryLogCar");
            cmd.Append(" , ");
            SqlCommandHelper.AddTableColumnName(cmd, "GROUPED_TABLE", "SalesDocLineVisOrderLogCar");
            // Without a "$" prefix, additionalOrderBy is added after the fixed keys. With "$" it
            // was already placed at the start, so nothing is added here.
            if (!String.IsNullOrEmpty(additionalOrderBy))
            {
                if (!additionalOrderBy.StartsWith("$"))
                {
                    cmd.AppendFormat(" , {0}", additionalOrderBy);
                }
            }
            else if ((filterColumns != null) && filterColumns.Count > 0 && !filterColumnsStartsOrderBy)
            {
                foreach (String column in filterColumns)
                {
                    if (!String.IsNullOrEmpty(column))
                    {
                        String columnTemp = column;
                        // Same alias extraction as in the leading loop. For "T0.Foo AS Bar", only
                        // "Bar" is appended.
                        if (columnTemp.ToUpper().Contains(" AS "))
                        {
                            columnTemp = columnTemp.Substring(columnTemp.ToUpper().IndexOf(" AS ", StringComparison.Ordinal) + 4, columnTemp.Length - columnTemp.ToUpper().IndexOf(" AS ", StringComparison.Ordinal) - 4);
                        }
                        cmd.Append(" , ");
                        cmd.Append(columnTemp);
                    }
                }
            }
            // The finished builder and dbTool are handed to SapHanaWorkaroundNoSubplanSharing, and
            // its return value is what callers receive.
            return SapHanaWorkaroundNoSubplanSharing(cmd, dbTool);
        }
    }
}
