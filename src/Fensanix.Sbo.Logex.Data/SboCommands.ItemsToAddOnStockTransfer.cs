/*
 * Builds SQL text that lists pending lines of TORDENIA_ADD_SALES_DELIVERY_NOTE that have a move-to
 * warehouse but no delivery note line, shipping document or stock transfer yet, optionally
 * narrowed to given pick list entries, plus a query that reads LogCarOn1Loc from TORDENIA_OSCO.
 * The first method appends to a DbQueryBuilder taken from the passed DbTool: plain columns, three
 * computed columns that fill a line's sales document type, entry and card code from other lines of
 * the same logistic unit when its own value is null, two left joins and a filter. The select is
 * wrapped as GROUPED_TABLE so the outer ORDER BY can sort by the computed columns, and the builder
 * is passed through SapHanaWorkaroundNoSubplanSharing to give the returned string. The card code
 * subquery has a different shape on HANA than on other servers. The second method uses a plain
 * StringBuilder and does not depend on the first.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Fensanix.Foundation.Data.SqlClient;
using System.Data.SqlClient;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.DbClient;

namespace Fensanix.Sbo.Logex.Data
{
    public static partial class SboCommands
    {
            /// <summary>
            /// Query for GetItemsToAddOnStockTransferForShipping
            /// </summary>
            internal static string GetQueryGetItemsToAddOnStockTransferForShipping(IList<int> pickListEntries, DbTool dbTool)
        {

            // The builder comes from dbTool, and the later query.IFNULL and query.AsOwnType calls
            // take their text from it rather than from hardcoded SQL.
            DbQueryBuilder query = dbTool.GetQueryBuilder(false);
            // Read only once, to choose between the two card code subqueries further down.
            bool isHana = (DbServerType.HANA == dbTool.DbServerType);

            // Opens a derived table that is closed and named GROUPED_TABLE near the end; the outer
            // SELECT * passes every inner column through unchanged.
            query.Append("SELECT * FROM ( \r\n SELECT ");

            // Each column in this list is followed by its own ", " append. Adding or removing a
            // column must keep exactly one separator between entries, or the generated SQL is
            // malformed.
            query.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_ADD_SALES_DELIVERY_NOTE", "ItriKey", "ItriKey"));
            query.Append(", ");

            query.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_ADD_SALES_DELIVERY_NOTE", "BatchNumber1", "BatchNumber1"));
            query.Append(", ");

            query.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_ADD_SALES_DELIVERY_NOTE", "BatchNumber2", "BatchNumber2"));
            query.Append(", ");

            query.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_ADD_SALES_DELIVERY_NOTE", "BestBeforeDate", "BestBeforeDate"));
            query.Append(", ");

            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_ADD_SALES_DELIVERY_NOTE", "ItemCode");
            query.Append(", ");

            // This overload writes into query directly, while the form used for ItriKey returns a
            // string that is then appended; both forms are mixed in this list.
            SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(query, "TORDENIA_ADD_SALES_DELIVERY_NOTE", "LogUnitIdentKey", "LogUnitIdentKey");
            query.Append(", ");

            SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(query, "TORDENIA_ADD_SALES_DELIVERY_NOTE", "MasterLUID", "MasterLUID");
            query.Append(", ");

            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_ADD_SALES_DELIVERY_NOTE", "PickListLineDocEntry");
            query.Append(", ");

            query.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_ADD_SALES_DELIVERY_NOTE", "PickListLineLineNum", "PickListLineLineNum"));
            query.Append(", ");

            query.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_ADD_SALES_DELIVERY_NOTE", "MoveDocEntry", "MoveDocEntry"));
            query.Append(", ");

            query.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_ADD_SALES_DELIVERY_NOTE", "MoveLineNum", "MoveLineNum"));
            query.Append(", ");

            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_ADD_SALES_DELIVERY_NOTE", "QualityStatusCode");
            query.Append(", ");

            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_ADD_SALES_DELIVERY_NOTE", "Quantity");
            query.Append(", ");

            query.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_ADD_SALES_DELIVERY_NOTE", "QuantityUom2", "QuantityUom2"));
            query.Append(", ");

            query.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_ADD_SALES_DELIVERY_NOTE", "SalesDeliveryNoteLineDocEntry", "SalesDeliveryNoteLineDocEntry"));
            query.Append(", ");

            query.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_ADD_SALES_DELIVERY_NOTE", "SalesDeliveryNoteLineLineNum", "SalesDeliveryNoteLineLineNum"));
            query.Append(", ");

            query.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_ADD_SALES_DELIVERY_NOTE", "SalesDocType", "SalesDocType"));
            query.Append(", ");

            query.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_ADD_SALES_DELIVERY_NOTE", "SalesDocEntry", "SalesDocEntry"));
            query.Append(", ");

            query.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_ADD_SALES_DELIVERY_NOTE", "SalesDocLineNum", "SalesDocLineNum"));
            query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_ADD_SALES_DELIVERY_NOTE", "SboWhsCode");
            query.Append(", ");

            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_ADD_SALES_DELIVERY_NOTE", "StorLocCode");
            query.Append(", ");

            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_ADD_SALES_DELIVERY_NOTE", "SalesItemItemCode");
            query.Append(", ");

            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_ADD_SALES_DELIVERY_NOTE", "SalesItemLineNum");
            query.Append(", ");

            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_ADD_SALES_DELIVERY_NOTE", "SalesItemSboWhsCode");
            query.Append(", ");

            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_ADD_SALES_DELIVERY_NOTE", "SalesItemQuantity");
            query.Append(", ");

            query.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_ADD_SALES_DELIVERY_NOTE", "SalesItemTreeType", "SalesItemTreeType"));
            query.Append(", ");

            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_ADD_SALES_DELIVERY_NOTE", "ComponentQuantity");
            query.Append(", ");

            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_ADD_SALES_DELIVERY_NOTE", "ItemDescription");
            query.Append(", ");

            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_ADD_SALES_DELIVERY_NOTE", "Uom");
            query.Append(", ");

            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_ADD_SALES_DELIVERY_NOTE", "QuantityPerUom");
            query.Append(", ");

            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_ADD_SALES_DELIVERY_NOTE", "SalesItemItemDescription");
            query.Append(", ");

            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_ADD_SALES_DELIVERY_NOTE", "SalesDocLineVisOrder");
            query.Append(", ");

            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_ADD_SALES_DELIVERY_NOTE", "TordeniaSalesShippingDocEntry");
            query.Append(", ");

            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_ADD_SALES_DELIVERY_NOTE", "TordeniaSalesShippingLineNum");
            query.Append(", ");

            // Comes from the OCRD left join on CardCode, so it is null for lines with no matching
            // partner row.
            SqlCommandHelper.AddTableColumnName(query, "OCRD", "U_TORDENIA_GSDL");
            query.Append(", ");

            // Comes from TORDENIA_LUID joined on InternalKey. There is no trailing separator here
            // because the next AppendFormat starts with ", ".
            SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(query, "TORDENIA_LUID", "SSCC", "SSCC");

            // SalesDocTypeLogCar is IFNULL(own SalesDocType, subquery). A line that has its own
            // type keeps it. Otherwise it takes the largest SalesDocType found on other rows of
            // the same logistic unit.
            query.AppendFormat(", \r\n " + query.IFNULL + "({0}, ",
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_ADD_SALES_DELIVERY_NOTE", "SalesDocType")
            );

            // The Temp alias lets the subquery read the same table, while the unaliased table name
            // in the correlation condition still refers to the outer row.
            query.AppendFormat(" \r\n( SELECT MAX ({0}) FROM {1} {2} ",
                SqlCommandHelper.EscapeTableColumnName("Temp", "SalesDocType"),
                SqlCommandHelper.EscapeTableName("TORDENIA_ADD_SALES_DELIVERY_NOTE"),
                SqlCommandHelper.EscapeTableName("Temp")
            );

            // The separator starts as WHERE and switches to AND once a pick list filter has been
            // written, so the logistic unit condition attaches correctly either way. With a null
            // or empty list, the subquery filters only on the logistic unit and also counts lines
            // that already have a delivery note.
            string separator4 = "\r\n WHERE ";
            if (pickListEntries != null && pickListEntries.Count > 0)
            {
                query.Append(separator4);
                query.Append(" ( ");
                string itemSeparator4 = "";
                // Example with entries [10, 12]: the loop writes ( ( Temp.PickListLineDocEntry =
                // 10 AND Temp.SalesDeliveryNoteLineDocEntry IS NULL ) OR (
                // Temp.PickListLineDocEntry = 12 AND … IS NULL ) ), and the logistic unit
                // condition is then added with AND.
                foreach (int pickListEntry in pickListEntries)
                {
                    query.Append(itemSeparator4);
                    query.Append(" ( ");

                    SqlCommandHelper.AddTableColumnName(query, "Temp", "PickListLineDocEntry");
                    query.Append(" = ", pickListEntry);

                    query.Append("\r\n AND ");

                    SqlCommandHelper.AddTableColumnName(query, "Temp", "SalesDeliveryNoteLineDocEntry");
                    query.Append(" IS NULL ");

                    query.Append(" ) ");

                    // The separator is empty before the first entry, so OR appears only between
                    // entries.
                    itemSeparator4 = "\r\n OR ";
                }
                query.Append(" ) ");

                separator4 = "\r\n AND ";
            }
            query.Append(separator4);

            SqlCommandHelper.AddTableColumnName(query, "Temp", "LogUnitIdentKey");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_ADD_SALES_DELIVERY_NOTE", "LogUnitIdentKey");
            // This parenthesis closes the MAX subquery; the next append closes the IFNULL call and
            // names the result.
            query.Append(") ");

            query.AppendFormat(
                ") AS {0} ",
                SqlCommandHelper.EscapeColumnName("SalesDocTypeLogCar")
            );




            // SalesDocEntryLogCar follows the same pattern for SalesDocEntry. The pick list filter
            // is copied into every subquery and into the IN list below, so a change to it has to
            // be made in every copy to keep the columns consistent with one another.
            query.AppendFormat(", " + query.IFNULL + "({0}, ",
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_ADD_SALES_DELIVERY_NOTE", "SalesDocEntry")
            );

            query.AppendFormat("\r\n ( SELECT MAX ({0}) FROM {1} {2} ",
                SqlCommandHelper.EscapeTableColumnName("Temp", "SalesDocEntry"),
                SqlCommandHelper.EscapeTableName("TORDENIA_ADD_SALES_DELIVERY_NOTE"),
                SqlCommandHelper.EscapeTableName("Temp")
            );

            {
                // The extra braces only scope separator5; the SQL they produce has the same shape
                // as the SalesDocType subquery.
                string separator5 = "\r\n WHERE ";
                if (pickListEntries != null && pickListEntries.Count > 0)
                {
                    query.Append(separator5);
                    query.Append(" ( ");
                    string itemSeparator5 = "";
                    foreach (int pickListEntry in pickListEntries)
                    {
                        query.Append(itemSeparator5);
                        query.Append(" ( ");

                        SqlCommandHelper.AddTableColumnName(query, "Temp", "PickListLineDocEntry");
                        query.Append(" = ", pickListEntry);

                        query.Append("\r\n AND ");

                        SqlCommandHelper.AddTableColumnName(query, "Temp", "SalesDeliveryNoteLineDocEntry");
                        query.Append(" IS NULL ");

                        query.Append(" ) ");

                        itemSeparator5 = "\r\n OR ";
                    }
                    query.Append(" ) ");

                    separator5 = "\r\n AND ";
                }
                query.Append(separator5);

                SqlCommandHelper.AddTableColumnName(query, "Temp", "LogUnitIdentKey");
                query.Append(" = ");
                SqlCommandHelper.AddTableColumnName(query, "TORDENIA_ADD_SALES_DELIVERY_NOTE", "LogUnitIdentKey");
                query.Append(") ");

                query.AppendFormat(
                    ") AS {0} ",
                    SqlCommandHelper.EscapeColumnName("SalesDocEntryLogCar")
                );
            }



            // The computed card code is IFNULL(own CardCode, subquery) and is aliased CardCode
            // further down, so in the outer ORDER BY that name means this computed value.
            query.AppendFormat(", " + query.IFNULL + "({0}, ",
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_ADD_SALES_DELIVERY_NOTE", "CardCode")
            );

            if (isHana)
            {
                // On HANA the fallback is the largest CardCode among rows of the same logistic
                // unit that match the pick list filter, which is the same shape as the two columns
                // above.
                query.AppendFormat("\r\n ( SELECT MAX ({0}) FROM {1} {2} ",
                    SqlCommandHelper.EscapeTableColumnName("Temp", "CardCode"),
                    SqlCommandHelper.EscapeTableName("TORDENIA_ADD_SALES_DELIVERY_NOTE"),
                    SqlCommandHelper.EscapeTableName("Temp")
                );

                string separator6 = "\r\n WHERE ";
                if (pickListEntries != null && pickListEntries.Count > 0)
                {
                    query.Append(separator6);
                    query.Append(" ( ");
                    string itemSeparator6 = "";
                    foreach (int pickListEntry in pickListEntries)
                    {
                        query.Append(itemSeparator6);
                        query.Append(" ( ");

                        SqlCommandHelper.AddTableColumnName(query, "Temp", "PickListLineDocEntry");
                        query.Append(" = ", pickListEntry);

                        query.Append("\r\n AND ");

                        SqlCommandHelper.AddTableColumnName(query, "Temp", "SalesDeliveryNoteLineDocEntry");
                        query.Append(" IS NULL ");

                        query.Append(" ) ");

                        itemSeparator6 = "\r\n OR ";
                    }
                    query.Append(" ) ");

                    separator6 = "\r\n AND ";
                }
                query.Append(separator6);

                SqlCommandHelper.AddTableColumnName(query, "Temp", "LogUnitIdentKey");
                query.Append(" = ");
                SqlCommandHelper.AddTableColumnName(query, "TORDENIA_ADD_SALES_DELIVERY_NOTE", "LogUnitIdentKey");
                query.Append(" )");
            }
            else
            {
                // On other servers the fallback is nested. It first finds the largest
                // SalesDocEntry among the unit's filtered rows, then takes the largest CardCode
                // over every row with that SalesDocEntry, with no unit or pick list condition. The
                // card code can therefore come from any line of that sales document. If the inner
                // MAX is null, the equality matches no row and the column stays null.
                query.AppendFormat("\r\n ( SELECT MAX ({0}) FROM {1} {2} ",
                    SqlCommandHelper.EscapeTableColumnName("Temp", "CardCode"),
                    SqlCommandHelper.EscapeTableName("TORDENIA_ADD_SALES_DELIVERY_NOTE"),
                    SqlCommandHelper.EscapeTableName("Temp")
                );
                query.Append("\r\n WHERE ");
                SqlCommandHelper.AddTableColumnName(query, "Temp", "SalesDocEntry");
                query.Append(" = (");

                // This inner Temp alias hides the outer one. The correlation condition names the
                // table without an alias, so it reaches the row of the main FROM.
                query.AppendFormat("\r\n ( SELECT MAX ({0}) FROM {1} {2} ",
                    SqlCommandHelper.EscapeTableColumnName("Temp", "SalesDocEntry"),
                    SqlCommandHelper.EscapeTableName("TORDENIA_ADD_SALES_DELIVERY_NOTE"),
                    SqlCommandHelper.EscapeTableName("Temp")
                );

                string separator7 = "\r\n WHERE ";
                if (pickListEntries != null && pickListEntries.Count > 0)
                {
                    query.Append(separator7);
                    query.Append(" ( ");
                    string itemSeparator7 = "";
                    foreach (int pickListEntry in pickListEntries)
                    {
                        query.Append(itemSeparator7);
                        query.Append(" ( ");

                        SqlCommandHelper.AddTableColumnName(query, "Temp", "PickListLineDocEntry");
                        query.Append(" = ", pickListEntry);

                        query.Append("\r\n AND ");

                        SqlCommandHelper.AddTableColumnName(query, "Temp", "SalesDeliveryNoteLineDocEntry");
                        query.Append(" IS NULL ");

                        query.Append(" ) ");

                        itemSeparator7 = "\r\n OR ";
                    }
                    query.Append(" ) ");

                    separator7 = "\r\n AND ";
                }
                query.Append(separator7);

                SqlCommandHelper.AddTableColumnName(query, "Temp", "LogUnitIdentKey");
                query.Append(" = ");
                SqlCommandHelper.AddTableColumnName(query, "TORDENIA_ADD_SALES_DELIVERY_NOTE", "LogUnitIdentKey");
                // The two parentheses close the inner select and the bracket opened after "=".
                query.Append(")) ");

                // Closes the outer card code select that was opened in this branch.
                query.Append(" )");
            }
            // Closes the IFNULL call in either branch.
            query.AppendFormat(
                ") AS {0} ",
                SqlCommandHelper.EscapeColumnName("CardCode")
            );

            // After the computed columns, each remaining column uses a leading ", " instead of a
            // trailing one.
            query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_ADD_SALES_DELIVERY_NOTE", "DLPLKey");

            query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_ADD_SALES_DELIVERY_NOTE", "MoveToLocationCode");

            query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_ADD_SALES_DELIVERY_NOTE", "MoveToSboWarehouse");

            query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_ADD_SALES_DELIVERY_NOTE", "MoveToWarehouse");

            query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_ADD_SALES_DELIVERY_NOTE", "UnitPrice");

            query.Append("\r\n FROM ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_ADD_SALES_DELIVERY_NOTE"));

            // LEFT JOIN keeps lines that have no business partner row or no logistic unit row.
            // U_TORDENIA_GSDL and SSCC are then null for those lines.
            query.Append("\r\n LEFT JOIN ");
            query.Append(SqlCommandHelper.EscapeTableName("OCRD"));
            query.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(query, "OCRD", "CardCode");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_ADD_SALES_DELIVERY_NOTE", "CardCode");

            query.Append("\r\n LEFT JOIN ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_LUID"));
            query.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_LUID", "InternalKey");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_ADD_SALES_DELIVERY_NOTE", "LogUnitIdentKey");

            // Keeps only lines that have no delivery note line, no shipping document and no stock
            // transfer yet, and that have MoveToWarehouse set. The bracketed OR that follows then
            // requires either logistic unit membership or a non-inventory item.
            query.Append("\r\n WHERE ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_ADD_SALES_DELIVERY_NOTE", "SalesDeliveryNoteLineDocEntry");
            query.Append(" IS NULL AND ");

            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_ADD_SALES_DELIVERY_NOTE", "TordeniaSalesShippingDocEntry");
            query.Append(" IS NULL AND ");

            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_ADD_SALES_DELIVERY_NOTE", "StockTransferDocEntry");
            query.Append(" IS NULL AND ");

            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_ADD_SALES_DELIVERY_NOTE", "MoveToWarehouse");
            query.Append(" IS NOT NULL AND (");



            // The IN subquery is not correlated. With a pick list, it yields every unit that has
            // at least one line on one of those entries without a delivery note, so all pending
            // lines of such a unit pass, even lines on other pick lists.
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_ADD_SALES_DELIVERY_NOTE", "LogUnitIdentKey");
            query.Append(" IN ( SELECT ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_ADD_SALES_DELIVERY_NOTE", "LogUnitIdentKey");
            query.Append("\r\n FROM ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_ADD_SALES_DELIVERY_NOTE"));

            // With a null or empty list, no WHERE is written and every LogUnitIdentKey in the
            // table qualifies. A line with a null LogUnitIdentKey gives an unknown result for IN
            // and passes only through the IsInventoryItem check.
            if (pickListEntries != null && pickListEntries.Count > 0)
            {
                query.Append("\r\n WHERE ");
                query.Append(" ( ");
                string itemSeparator = "";
                foreach (int pickListEntry in pickListEntries)
                {
                    query.Append(itemSeparator);
                    query.Append(" ( ");

                    // The table name is unaliased here and refers to the subquery's own FROM, not
                    // to the outer row.
                    SqlCommandHelper.AddTableColumnName(query, "TORDENIA_ADD_SALES_DELIVERY_NOTE", "PickListLineDocEntry");
                    query.Append(" = ", pickListEntry);

                    query.Append("\r\n AND ");

                    SqlCommandHelper.AddTableColumnName(query, "TORDENIA_ADD_SALES_DELIVERY_NOTE", "SalesDeliveryNoteLineDocEntry");
                    query.Append(" IS NULL ");

                    query.Append(" ) ");

                    itemSeparator = "\r\n OR ";
                }
                query.Append(" ) ");
            }
            // Closes the IN list and joins the alternative condition, so non-inventory lines pass
            // whatever their logistic unit is.
            query.Append(") OR ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_ADD_SALES_DELIVERY_NOTE", "IsInventoryItem");
            query.Append(" = ", query.AsOwnType("N"));
            query.Append(") ");

            // The derived table alias is required, and it is what lets the outer ORDER BY refer to
            // the computed column names.
            query.Append("\r\n)  AS ");
            SqlCommandHelper.AddTableName(query, "GROUPED_TABLE");

            // Sorting by the computed values puts lines that have a null type or entry next to the
            // rest of their logistic unit. Ties are then broken by card code, sales document entry
            // and finally SalesDocLineVisOrder.
            query.Append(" \r\n ORDER BY ");
            query.Append(SqlCommandHelper.EscapeColumnName("SalesDocTypeLogCar"));
            query.Append(" , ");
            query.Append(SqlCommandHelper.EscapeColumnName("CardCode"));
            query.Append(" , ");
            query.Append(SqlCommandHelper.EscapeColumnName("SalesDocEntryLogCar"));
            query.Append(" , ");
            query.Append(SqlCommandHelper.EscapeColumnName("SalesDocLineVisOrder"));

            // The method returns the result of passing the builder and the tool to
            // SapHanaWorkaroundNoSubplanSharing, not the builder text directly, so any text
            // appended after this call would not be included.
            return SapHanaWorkaroundNoSubplanSharing(query, dbTool);
        }

        /// <summary>
        /// Reads the LogCarOn1Loc setting from TORDENIA_OSCO. There is no WHERE clause, so every row of
        /// that table is returned, and the caller decides which row to use.
        /// </summary>
        internal static string GetQueryAreLogisticCarriersStoredOnOneStorageLocation()
        {
            // Built with a plain StringBuilder without going through a DbTool, and returned
            // directly without the workaround step that the other method applies.
            StringBuilder stringBuilderQuery = new StringBuilder();
            stringBuilderQuery
                .Append("SELECT ");
            SqlCommandHelper.AddTableColumnName(stringBuilderQuery, "TORDENIA_OSCO", "LogCarOn1Loc");
            stringBuilderQuery.Append(" FROM ");
            stringBuilderQuery.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSCO"));
            return stringBuilderQuery.ToString();
        }
    }
}
