/*
 * Decides whether a report may be printed for a logistic unit, pick list or sales delivery by
 * reading the customer-collect flag of the shipping methods linked to the document's lines.
 * PrintReport picks one of three static builders by event type, and each builder returns SQL text
 * for the provider's connection. The query runs through SboRecordsetHelper, and every returned
 * flag value must be 'N' for printing to go ahead. The builders share the same select list and the
 * same pair of OSHP joins and differ only in how they reach the order or invoice lines.
 */
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using System.Globalization;
using System.Reflection;

namespace Fensanix.Sbo.Logex.Data.Extensions
{
    /// <summary>
    /// Print filter that lets a report through only when the shipping method linked to the document
    /// is not flagged as customer collect (U_TORDENIA_CUCO = 'N'). Any other value, no matching row, or
    /// an unsupported event type blocks printing.
    /// </summary>
    public class PrintReportFilterNotForCustomerCollect : SboProvider, IPrintReportFilter
    {
        /// <summary>
        /// One logger per class, named after the declaring type found by reflection; it is shared
        /// by all instances and is also passed to the query helper.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Returns true only when the built query yields at least one row and every row carries
        /// 'N'; unsupported events, empty query text and empty results all return false. The
        /// parameter value is used only in the warning message.
        /// </summary>
        public bool PrintReport(TordeniaPrintReportEventType eventType, int key, string parameterValue)
        {
            // Despite its name, this variable holds the SQL text produced by one of the builders,
            // not the flag itself.
            string isCustomerCollect = null;
            switch (eventType)
            {
                // Both logistic-unit events use the same query, which treats the key as the
                // destination logistic unit identifier of the move lines.
                case TordeniaPrintReportEventType.PickingNewLogisticUnitFull:
                case TordeniaPrintReportEventType.WarehouseCreatedLogisticUnit:
                    isCustomerCollect = GetIsCustomerCollectForLUID(key, Connection.DbTool);
                    break;
                // Here the key is the pick list header's DocEntry.
                case TordeniaPrintReportEventType.ShippingPicklistShipped:
                    isCustomerCollect = GetIsCustomerCollectForPickList(key, Connection.DbTool);
                    break;
                // Here the key is the DocEntry of the delivery, matched against the delivery line
                // table.
                case TordeniaPrintReportEventType.ShippingSalesDeliveryNoteCreated:
                    isCustomerCollect = GetIsCustomerCollectForSalesDelivery(key, Connection.DbTool);
                    break;
                // An unknown event logs a warning and returns before any query is built, so no
                // database call is made.
                default:
                    s_log.WarnFormat("The event type {0} is not supported by this report filter for key '{1}' and value '{2}'. Therefore the report will not be printed.", eventType, key, parameterValue);
                    return false;
            }

            // Guards against empty query text before it reaches the recordset helper.
            if (string.IsNullOrEmpty(isCustomerCollect)) return false;
            // The using block disposes the recordset on every return path, including the early
            // exit from the loop.
            using (ISboRecordset result = SboRecordsetHelper.RunQuery(s_log, isCustomerCollect, Connection, null))
            {
                // Every row is read, because the query is SELECT DISTINCT and can return several
                // rows when linked lines carry different shipping methods; the report is printed
                // only when all rows are 'N'. No row at all means no print.
                bool print = !result.EoF;
                while (print && !result.EoF)
                {
                    // The column name must match the alias set by the builders' AS clause;
                    // renaming one without the other breaks this read. Trace for rows 'N' then
                    // 'Y': print stays true after the first row, turns false on the second, and
                    // the loop stops.
                    print = result.GetTypedValue<string>("U_TORDENIA_CUCO") == "N";
                    result.MoveNext();
                }
                return print;
            }
        }

        /// <summary>
        /// This overload ignores its arguments and blocks printing on every call, whatever the
        /// event type.
        /// </summary>
        public bool PrintReport(TordeniaPrintReportEventType eventType, TordeniaDictionary<string, object> parameters, string parameterValue)
        {
            return false;
        }

        /// <summary>
        /// Finds the open pick lists whose move lines put goods into the given logistic unit, then
        /// follows each pick list proposal line to its base order or invoice line and that line's
        /// shipping method.
        /// </summary>
        public static string GetIsCustomerCollectForLUID(int luid, DbTool dbTool)
        {
            DbQueryBuilder queryBuilder = dbTool.GetQueryBuilder(false);
            // Both aliases refer to the same OSHP table, which is joined once for the order side
            // and once for the invoice side, so each join needs its own name.
            string tableName1 = "OSHP1";
            string tableName2 = "OSHP2";
            queryBuilder.Append("SELECT DISTINCT ");
            // Produces IFNULL(OSHP1.U_TORDENIA_CUCO, IFNULL(OSHP2.U_TORDENIA_CUCO, 'N')): the sales order's
            // shipping method wins, the invoice's is the fallback, and 'N' is used when neither is
            // linked. For example, a line based on an invoice whose method has U_TORDENIA_CUCO = 'Y'
            // yields 'Y', and a line with no base document yields 'N' and is printed. The IFNULL
            // keyword comes from the builder so the same text works on each supported database.
            queryBuilder.AppendFormat(" {0}( {1}, " + queryBuilder.IFNULL + "({2}, 'N' )) AS {3} ",
                queryBuilder.IFNULL, SqlCommandHelper.EscapeTableColumnName(tableName1, "U_TORDENIA_CUCO"),
                                     SqlCommandHelper.EscapeTableColumnName(tableName2, "U_TORDENIA_CUCO"),
                                     SqlCommandHelper.EscapeColumnName("U_TORDENIA_CUCO"));
            // The inner joins from pick list header to proposal, link and move line mean that a
            // logistic unit with no complete chain yields no rows, so PrintReport returns false.
            queryBuilder.Append(" FROM ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLHE"));
            queryBuilder.Append(" INNER JOIN ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLPL"));
            queryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLPL", "DocEntry");
            queryBuilder.Append(" = ");
            // Each header is tied to its proposal lines through the proposal entry stored on the
            // header.
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLHE", "PickListProposalEntry");
            queryBuilder.Append(" INNER JOIN ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_LPLM"));
            queryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_LPLM", "PickListDocEntry");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLHE", "DocEntry");
            // The move line is matched on both DocEntry and LineNum, so each link row reaches
            // exactly one move line.
            queryBuilder.Append(" INNER JOIN ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_MVLI"));
            // The builder supplies the lock hint text, so the query stays valid on databases that
            // use a different hint or none.
            queryBuilder.Append(queryBuilder.WITH_NOLOCK);
            queryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_MVLI", "DocEntry");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_LPLM", "MoveDocEntry");
            queryBuilder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_MVLI", "LineNum");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_LPLM", "MoveLineNum");
            // The order and invoice lines are left joins: a proposal line based on neither still
            // produces a row and falls back to 'N' through IFNULL.
            queryBuilder.Append(" LEFT JOIN ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("RDR1"));
            queryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "RDR1", "DocEntry");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLPL", "BaseEntry");
            queryBuilder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "RDR1", "LineNum");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLPL", "BaseLine");
            queryBuilder.Append(" AND ");
            // Matching ObjType against the proposal line's BaseType keeps a base entry number that
            // exists in both order and invoice tables from matching the wrong document.
            SqlCommandHelper.AddTableColumnName(queryBuilder, "RDR1", "ObjType");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLPL", "BaseType");
            queryBuilder.Append(" LEFT JOIN ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("OSHP"));
            // Ties the first alias to the order line's shipping code, so its flag is the one
            // IFNULL tries first.
            queryBuilder.AppendFormat(" {0} ON ", SqlCommandHelper.EscapeTableName(tableName1));
            SqlCommandHelper.AddTableColumnName(queryBuilder, tableName1, "TrnspCode");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "RDR1", "TrnsCode");
            queryBuilder.Append(" LEFT JOIN ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("INV1"));
            queryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "INV1", "DocEntry");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLPL", "BaseEntry");
            queryBuilder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "INV1", "LineNum");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLPL", "BaseLine");
            queryBuilder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "INV1", "ObjType");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLPL", "BaseType");
            queryBuilder.Append(" LEFT JOIN ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("OSHP"));
            // The second alias carries the invoice line's shipping method, used only when the
            // order side gives NULL.
            queryBuilder.AppendFormat(" {0} ON ", SqlCommandHelper.EscapeTableName(tableName2));
            SqlCommandHelper.AddTableColumnName(queryBuilder, tableName2, "TrnspCode");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "INV1", "TrnsCode");
            // Only open pick lists are searched, so a logistic unit that was moved only by closed
            // pick lists yields no rows and is not printed.
            queryBuilder.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLHE", "DocStatus");
            queryBuilder.Append(" = ");
            // The status literal is formatted and escaped by the helper, not written into the text
            // directly.
            queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue("O", CultureInfo.InvariantCulture));
            queryBuilder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_MVLI", "DestLogUnitIdentKey");
            queryBuilder.Append(" = ");
            // The key is formatted with the invariant culture, so the number text in the SQL does
            // not depend on the thread culture.
            queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(luid, CultureInfo.InvariantCulture));
            return queryBuilder.ToString();
        }

        /// <summary>
        /// Reads every line of one delivery and resolves each line's shipping method through its
        /// base order or invoice line.
        /// </summary>
        public static string GetIsCustomerCollectForSalesDelivery(int deliveryDocEntry, DbTool dbTool)
        {
            DbQueryBuilder queryBuilder = dbTool.GetQueryBuilder(false);
            string tableName1 = "OSHP1";
            string tableName2 = "OSHP2";
            queryBuilder.Append("SELECT DISTINCT ");
            queryBuilder.AppendFormat(" {0}( {1}, " + queryBuilder.IFNULL + "({2}, 'N' )) AS {3} ",
                queryBuilder.IFNULL, SqlCommandHelper.EscapeTableColumnName(tableName1, "U_TORDENIA_CUCO"),
                                     SqlCommandHelper.EscapeTableColumnName(tableName2, "U_TORDENIA_CUCO"),
                                     SqlCommandHelper.EscapeColumnName("U_TORDENIA_CUCO"));
            // There are no inner joins here: each line of the delivery returns a row, and a
            // delivery that does not exist returns none.
            queryBuilder.Append(" FROM ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("DLN1"));
            // The base columns on the delivery line point at either an order or an invoice line;
            // the ObjType match picks the table that fits.
            queryBuilder.Append(" LEFT JOIN ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("RDR1"));
            queryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "RDR1", "DocEntry");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "DLN1", "BaseEntry");
            queryBuilder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "RDR1", "LineNum");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "DLN1", "BaseLine");
            queryBuilder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "RDR1", "ObjType");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "DLN1", "BaseType");
            // Same fallback order as the other builders: the order's method first, then the
            // invoice's.
            queryBuilder.Append(" LEFT JOIN ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("OSHP"));
            queryBuilder.AppendFormat(" {0} ON ", SqlCommandHelper.EscapeTableName(tableName1));
            SqlCommandHelper.AddTableColumnName(queryBuilder, tableName1, "TrnspCode");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "RDR1", "TrnsCode");
            queryBuilder.Append(" LEFT JOIN ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("INV1"));
            queryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "INV1", "DocEntry");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "DLN1", "BaseEntry");
            queryBuilder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "INV1", "LineNum");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "DLN1", "BaseLine");
            queryBuilder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "INV1", "ObjType");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "DLN1", "BaseType");
            queryBuilder.Append(" LEFT JOIN ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("OSHP"));
            queryBuilder.AppendFormat(" {0} ON ", SqlCommandHelper.EscapeTableName(tableName2));
            SqlCommandHelper.AddTableColumnName(queryBuilder, tableName2, "TrnspCode");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "INV1", "TrnsCode");
            // The filter is on the delivery line's DocEntry, so all lines of that one delivery are
            // included.
            queryBuilder.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "DLN1", "DocEntry");
            queryBuilder.Append(" = ");
            // As in the other builders, the key is escaped and formatted with the invariant
            // culture.
            queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(deliveryDocEntry, CultureInfo.InvariantCulture));
            return queryBuilder.ToString();
        }

        /// <summary>
        /// Follows one pick list's proposal lines to their base order or invoice lines; unlike the
        /// logistic-unit query, it applies no status filter, so closed pick lists are included as
        /// well.
        /// </summary>
        public static string GetIsCustomerCollectForPickList(int pickListDocEntry, DbTool dbTool)
        { 
            DbQueryBuilder queryBuilder = dbTool.GetQueryBuilder(false);
            // These aliases fill the same roles as tableName1 and tableName2 in the other
            // builders: order side first, invoice side second.
            string skipTableName = "OSHP1";
            string docTableName = "OSHP2";
            queryBuilder.Append("SELECT DISTINCT ");
            queryBuilder.AppendFormat(" {0}( {1}, " + queryBuilder.IFNULL + "({2}, 'N' )) AS {3} ",
                queryBuilder.IFNULL, SqlCommandHelper.EscapeTableColumnName(skipTableName, "U_TORDENIA_CUCO"), SqlCommandHelper.EscapeTableColumnName(docTableName, "U_TORDENIA_CUCO"), SqlCommandHelper.EscapeColumnName("U_TORDENIA_CUCO"));
            queryBuilder.Append(" FROM ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLHE"));
            // A pick list with no proposal lines, or a DocEntry with no header, gives an empty
            // result and so blocks printing.
            queryBuilder.Append(" INNER JOIN ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLPL"));
            queryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLPL", "DocEntry");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLHE", "PickListProposalEntry");
            // From here the joins match the logistic-unit query, keyed on the proposal line's base
            // columns.
            queryBuilder.Append(" LEFT JOIN ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("RDR1"));
            queryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "RDR1", "DocEntry");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLPL", "BaseEntry");
            queryBuilder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "RDR1", "LineNum");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLPL", "BaseLine");
            queryBuilder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "RDR1", "ObjType");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLPL", "BaseType");
            queryBuilder.Append(" LEFT JOIN ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("OSHP"));
            queryBuilder.AppendFormat(" {0} ON ", SqlCommandHelper.EscapeTableName(skipTableName));
            SqlCommandHelper.AddTableColumnName(queryBuilder, skipTableName, "TrnspCode");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "RDR1", "TrnsCode");
            queryBuilder.Append(" LEFT JOIN ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("INV1"));
            queryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "INV1", "DocEntry");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLPL", "BaseEntry");
            queryBuilder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "INV1", "LineNum");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLPL", "BaseLine");
            queryBuilder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "INV1", "ObjType");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLPL", "BaseType");
            queryBuilder.Append(" LEFT JOIN ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("OSHP"));
            queryBuilder.AppendFormat(" {0} ON ", SqlCommandHelper.EscapeTableName(docTableName));
            SqlCommandHelper.AddTableColumnName(queryBuilder, docTableName, "TrnspCode");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "INV1", "TrnsCode");
            // Selects a single header by DocEntry; the rows come from all of its proposal lines.
            queryBuilder.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_PLHE", "DocEntry");
            queryBuilder.Append(" = ");
            queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(pickListDocEntry, CultureInfo.InvariantCulture));
            return queryBuilder.ToString();
        }
        
    }
}
