/*
 * Builds SQL text for pick list work: document entries from views, the warehouses on document
 * lines, user configuration tables, item dimensions, order shipping data and pick list checks.
 * Every method only composes a string through the DbQueryBuilder that the given DbTool returns and
 * hands it back. None of them run the query. Identifiers are either written bare or passed through
 * SqlCommandHelper escaping. Integer arguments are written as number literals, and string values
 * go through the builder's AsString.
 */
using System.Collections.Generic;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.SqlClient;

namespace Fensanix.Sbo.Logex.MiviRex
{
	public static class SboCommands
	{
        /// <summary>
        /// The view must expose a SalesOrderDocEntry column. The query returns that one column for
        /// every row of the view.
        /// </summary>
        public static string GetSalesOrdersForCreatingPicklists(string viewName, DbTool dbTool)
        {
            return GetDocEntriesFromView(viewName, dbTool, "SalesOrderDocEntry");
        }

        public static string GetWhsTransferRequestsForCreatingPicklists(string viewName, DbTool dbTool)
        {
            return GetDocEntriesFromView(viewName, dbTool, "WhsTransferRequestDocEntry");
        }

        public static string GetPicklistsToGroupByPriority(string viewName, DbTool dbTool)
        {
            return GetDocEntriesFromView(viewName, dbTool, "PicklistDocEntry");
        }

        /// <summary>
        /// Produces the same SQL as GetPicklistsToGroupByPriority; only the view name that the
        /// caller passes tells the two apart.
        /// </summary>
        public static string GetPicklistsToGroupWithoutPriority(string viewName, DbTool dbTool)
        {
            return GetDocEntriesFromView(viewName, dbTool, "PicklistDocEntry");
        }

        /// <summary>
        /// Both the view and the column name are appended verbatim, without escaping. Example:
        /// ("V_PL", dbTool, "PicklistDocEntry") gives "SELECT PicklistDocEntry\r\n FROM V_PL".
        /// </summary>
        private static string GetDocEntriesFromView(string viewName, DbTool dbTool, string docEntryColumnName)
        {
            var sb = dbTool.GetQueryBuilder()
                .Append("SELECT ").Append(docEntryColumnName).Append("\r\n")
                .Append(" FROM ").Append(viewName);
            return sb.ToString();
        }

        /// <summary>
        /// Reads the line table RDR1 and filters on the DocEntry of the order's lines.
        /// </summary>
        public static string GetWarehousesFromSalesOrderLinesByDocEntry(DbTool dbTool, int docEntry)
        {
            return GetWarehousesFromDocumentLinesByDocEntry(dbTool, docEntry, "WhsCode", "RDR1", "DocEntry");
        }

        public static string GetWarehousesFromWhsTransferRequestLinesByDocEntry(DbTool dbTool, int docEntry)
        {
            return GetWarehousesFromDocumentLinesByDocEntry(dbTool, docEntry, "WhsCode", "WTQ1", "DocEntry");
        }

        /// <summary>
        /// DISTINCT lists each warehouse once, even when several lines use it. Example: docEntry 42
        /// on WTQ1 gives "SELECT DISTINCT WhsCode\r\n FROM WTQ1\r\n WHERE DocEntry = 42".
        /// </summary>
        private static string GetWarehousesFromDocumentLinesByDocEntry(DbTool dbTool, int docEntry, string warehouseColumnName, string documentLineTableName, string docEntryColumnName)
        {
            var sb = dbTool.GetQueryBuilder()
                .Append("SELECT DISTINCT ").Append(warehouseColumnName).Append("\r\n")
                .Append(" FROM ").Append(documentLineTableName).Append("\r\n")
                .Append(" WHERE ").Append(docEntryColumnName).Append(" = ").Append(docEntry);
            return sb.ToString();
        }

        /// <summary>
        /// Columns come back in the listed order: Code and Name first, then the five user fields.
        /// The @-prefixed table name is escaped, while the column names are written bare.
        /// </summary>
        public static string GetPicklistTypes(DbTool dbTool)
        {
            var sb = dbTool.GetQueryBuilder()
                .Append("SELECT ").Append("Code").Append(", ")
                .Append("Name").Append(", ")
                .Append("U_TORDENIA_FQ_WIIM").Append(", ")
                .Append("U_TORDENIA_FQ_HEIM").Append(", ")
                .Append("U_TORDENIA_FQ_DEIM").Append(", ")
                .Append("U_TORDENIA_FQ_NPIC").Append(", ")
                .Append("U_TORDENIA_FQ_MAVO").Append("\r\n")
                .Append(" FROM ").Append(SqlCommandHelper.EscapeTableName("@TORDENIA_PLTY"));
            return sb.ToString();
        }

        /// <summary>
        /// The {EXTRA-DB-SCHEMA} token is written literally into the text and is not replaced by
        /// this method. The function's rows are filtered to the single pick list docEntry.
        /// </summary>
        public static string GetPicklistTotalVolume(DbTool dbTool, int docEntry)
        {
            var sb = dbTool.GetQueryBuilder();
            sb.Append("SELECT ").Append("TotalVolume").Append("\r\n")
                .Append(" FROM ").Append("{EXTRA-DB-SCHEMA}.TORDENIA_FN_GetOpenDocumentPickList()").Append("\r\n")
                .Append(" WHERE ").Append("DocEntry").Append(" = ").Append(docEntry);
            return sb.ToString();
        }

        /// <summary>
        /// Each stored size is multiplied by its own unit's SizeInMM from a separate OLGT alias and
        /// then divided by 1000.0, which keeps the division from being integer division. Example:
        /// SWidth1 25 with a width unit of SizeInMM 10 gives 25 * 10 / 1000.0 = 0.25. Because the
        /// joins are inner joins, an item whose unit code on any of the three dimensions finds no
        /// OLGT row returns no row at all.
        /// </summary>
        public static string GetItemDimensions(DbTool dbTool, string itemCode) 
        {
            var sb = dbTool.GetQueryBuilder();
            sb.Append("SELECT oitm.SWidth1 * swu.SizeInMM / 1000.0 as Width, oitm.SHeight1 * shu.SizeInMM / 1000.0 as Height, oitm.SLength1 * slu.SizeInMM / 1000.0 as Depth")
                .Append(" FROM ").Append(SqlCommandHelper.EscapeTableName("OITM"))
                .Append(" JOIN ").Append(SqlCommandHelper.EscapeTableNameWithAlias("OLGT", "swu")).Append(" ON ").Append(SqlCommandHelper.EscapeTableColumnName("OITM", "SWdth1Unit")).Append(" = ").Append(SqlCommandHelper.EscapeTableColumnName("swu", "UnitCode"))
                .Append(" JOIN ").Append(SqlCommandHelper.EscapeTableNameWithAlias("OLGT", "shu")).Append(" ON ").Append(SqlCommandHelper.EscapeTableColumnName("OITM", "SHght1Unit")).Append(" = ").Append(SqlCommandHelper.EscapeTableColumnName("shu", "UnitCode"))
                .Append(" JOIN ").Append(SqlCommandHelper.EscapeTableNameWithAlias("OLGT", "slu")).Append(" ON ").Append(SqlCommandHelper.EscapeTableColumnName("OITM", "SLen1Unit")).Append(" = ").Append(SqlCommandHelper.EscapeTableColumnName("slu", "UnitCode"))
                .Append(" WHERE ").Append(SqlCommandHelper.EscapeTableColumnName("OITM", "ItemCode")).Append(" = ").Append(sb.AsString(itemCode));
            return sb.ToString();
        }

        /// <summary>
        /// Joins the order header to OSHP through TrnspCode and to RDR12 through DocEntry. Both
        /// joins are inner, so an order missing either match yields no row.
        /// </summary>
        public static string GetCountryCodeAndShippingTypeNameBySalesOrder(DbTool dbTool, int docEntry)
        {
            DbQueryBuilder sb = dbTool.GetQueryBuilder();
            sb.Append(" SELECT ").Append(SqlCommandHelper.EscapeTableColumnName("RDR12", "CountryS")).Append(", ")
                .Append(SqlCommandHelper.EscapeTableColumnName("OSHP", "TrnspName"))
                .Append(" FROM ").Append(SqlCommandHelper.EscapeTableName("ORDR"))
                .Append(" JOIN ").Append(SqlCommandHelper.EscapeTableName("OSHP"))
                .Append(" ON ").Append(SqlCommandHelper.EscapeTableColumnName("ORDR", "TrnspCode"))
                .Append(" = ").Append(SqlCommandHelper.EscapeTableColumnName("OSHP", "TrnspCode"))
                .Append(" JOIN ").Append(SqlCommandHelper.EscapeTableName("RDR12"))
                .Append(" ON ").Append(SqlCommandHelper.EscapeTableColumnName("ORDR", "DocEntry"))
                .Append(" = ").Append(SqlCommandHelper.EscapeTableColumnName("RDR12", "DocEntry"))
                .Append(" WHERE ").Append(SqlCommandHelper.EscapeTableColumnName("ORDR", "DocEntry")).Append(" = ").Append(docEntry);
            return sb.ToString();
        }

        /// <summary>
        /// Reads the priority configuration user table and returns Code, Name and three user
        /// fields, in that order.
        /// </summary>
        public static string GetPriorityConfigurationTable(DbTool dbTool)
        {
            var sb = dbTool.GetQueryBuilder();
            sb.Append("SELECT ").Append("Code").Append(", ")
                .Append("Name").Append(", ")
                .Append("U_TORDENIA_FQ_SHTY").Append(", ")
                .Append("U_TORDENIA_FQ_CNTR").Append(", ")
                .Append(SqlCommandHelper.EscapeTableName("U_TORDENIA_FQ_PRIO")).Append("\r\n")
                .Append(" FROM ").Append(SqlCommandHelper.EscapeTableName("@TORDENIA_FQ_PRCO"));
            return sb.ToString();
        }

        /// <summary>
        /// Yields a single row holding 1 when a TORDENIA_PLHE entry outside the given list carries
        /// waveKey, and no row otherwise. Example: entries [5, 7] and waveKey 3 give "WHERE
        /// DocEntry NOT IN ( 5, 7 )  AND WaveKey = 3".
        /// </summary>
        public static string DoesPicklistExistWithTheSameWaweKeyExcept(DbTool dbTool, List<int> plDocEntries, int waveKey)
        {
            var sb = dbTool.GetQueryBuilder();
            sb
                .Append("SELECT DISTINCT 1")
                .Append("\r\n")
                .Append(" FROM ").Append("TORDENIA_PLHE")
                .Append("\r\n")
                .Append(" WHERE ").Append("DocEntry")
                .Append(" NOT IN ( ").Append(string.Join(", ", plDocEntries)).Append(" ) ")
                .Append(" AND ").Append("WaveKey").Append(" = ").Append(waveKey);
            return sb.ToString();
        }

        /// <summary>
        /// The fulfilment type (sales order field U_FulFilBT) of the sales orders behind the lines
        /// of the given pick list proposals, one row per proposal and order.
        /// </summary>
        public static string GetStackAssistInfo(List<int> proposalDocEntries, DbTool dbTool)
        {
            var sb = dbTool.GetQueryBuilder();
            sb.Append("SELECT DISTINCT ").Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "DocEntry")).Append(", ")
                .Append(SqlCommandHelper.EscapeTableColumnName("ORDR", "U_FulFilBT")).Append("\r\n")
                .Append(" FROM ").Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLPL"))
                .Append(" JOIN ").Append(SqlCommandHelper.EscapeTableName("ORDR")).Append(" ON ").Append(SqlCommandHelper.EscapeTableColumnName("ORDR", "DocEntry")).Append(" = ").Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "BaseEntry"))
                .Append(" AND ").Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "BaseType")).Append(" = ").Append(sb.AsString("17")).Append("\r\n")
                .Append(" WHERE ").Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPL", "DocEntry"));
            // The entries are numbers, so they are written into the list as they are.
            sb.Append(proposalDocEntries.Count == 0 ? " IS NULL" : " IN (" + string.Join(", ", proposalDocEntries) + ")");
            return sb.ToString();
        }
	}
}
