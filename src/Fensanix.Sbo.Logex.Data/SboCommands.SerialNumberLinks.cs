/*
 * Builds SQL text for serial numbers (TORDENIA_SENU) and their links to documents (TORDENIA_SELD),
 * returning it as strings for callers to run. Each public method assembles one statement in a
 * StringBuilder from shared private helpers that write column lists, joins, optional filters, the
 * update stamp and comma-separated value lists. Queries with optional filters open with "WHERE 1 =
 * 1", so every helper can append its conditions as " AND ..." without tracking which condition
 * comes first. Names go through the SqlCommandHelper escape methods and values through
 * FormatAndEscapeColumnValue with the database culture. Only the serial number insert changes its
 * text by server type, and the stock difference query adds a HANA-only FROM DUMMY.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Text;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Sbo.Logex.Data.DataObjects;

namespace Fensanix.Sbo.Logex.Data
{
    /// <summary>
    /// Serial number and serial number link (TORDENIA_SENU, TORDENIA_SELD) queries the serial number
    /// providers call: the callers run the text as it is and read the columns named here.
    /// </summary>
    public static partial class SboCommands
    {
        /// <summary>
        /// Lists the serial number links of a sales document (or line) whose serial number is not
        /// linked to an open pick list proposal (TORDENIA_PLPH with DocStatus O), with the same
        /// columns as GetQueryGetLinkedDocumentSerialNumberKey.
        /// </summary>
        public static string GeSalesSerialNumbersNotLinkedToProposal(int? serialKey, Collection<string> serialNumbers, int? itriKey,
            string baseType, int? baseEntry, int? baseLine, bool? inStock, string tordeniaWarehouseCode, string itemCode, CultureInfo dbCultureInfo)
        {
            StringBuilder query = new StringBuilder();
            query.Append("SELECT ");
            AppendSerialNumberLinkColumns(query);
            query.Append("\r\n FROM ");
            AppendSerialNumberLinkJoins(query);
            // The constant true condition lets both filter helpers below add their optional terms
            // with a leading AND, whether or not any term comes before them.
            query.Append("\r\n WHERE 1 = 1");
            // Serial number filters are written against TORDENIA_SENU columns. The link filters
            // use their default table-qualified names, because both joined tables have an
            // InternalKey column and the names would otherwise be ambiguous.
            AppendSerialNumberFilters(query, serialKey, serialNumbers, itriKey, inStock, tordeniaWarehouseCode, itemCode, dbCultureInfo);
            AppendLinkFilters(query, baseType, baseEntry, baseLine, dbCultureInfo);
            // The subquery aliases TORDENIA_SELD as PROPLINK so it can compare its rows with the
            // outer link row. A serial number is left out when any other link row with the same
            // SerialKey points to a TORDENIA_PLPH document whose DocStatus is O.
            query.AppendFormat("\r\n AND NOT EXISTS (SELECT 1 FROM {0} {1} INNER JOIN {2} ON {3} = {4}",
                SqlCommandHelper.EscapeTableName("TORDENIA_SELD"), SqlCommandHelper.EscapeColumnName("PROPLINK"), SqlCommandHelper.EscapeTableName("TORDENIA_PLPH"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPH", "DocEntry"), SqlCommandHelper.EscapeTableColumnName("PROPLINK", "BaseEntry"));
            // The second comparison uses the text 'TORDENIA_PLPH' as a column value, matched
            // against PROPLINK.BaseType, and not as a table reference.
            query.AppendFormat(" WHERE {0} = {1} AND {2} = {3} AND {4} = {5})",
                SqlCommandHelper.EscapeTableColumnName("PROPLINK", "SerialKey"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_SELD", "SerialKey"),
                SqlCommandHelper.EscapeTableColumnName("PROPLINK", "BaseType"), SqlCommandHelper.FormatAndEscapeColumnValue("TORDENIA_PLPH", dbCultureInfo),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLPH", "DocStatus"), SqlCommandHelper.FormatAndEscapeColumnValue("O", dbCultureInfo));
            return query.ToString();
        }

        /// <summary>
        /// Deletes the serial number links of a document, or of one line when baseLine is given.
        /// </summary>
        public static string GetQueryDeleteSerialNumberLinkToDocument(string baseType, int? baseEntry, int? baseLine, CultureInfo dbCultureInfo)
        {
            StringBuilder query = new StringBuilder();
            // With an empty baseType and both numbers null, no filter is added and the statement
            // covers every link row.
            query.AppendFormat("DELETE FROM {0} WHERE 1 = 1", SqlCommandHelper.EscapeTableName("TORDENIA_SELD"));
            // Only one table is involved, so the column names are written without the
            // TORDENIA_SELD prefix.
            AppendLinkFilters(query, baseType, baseEntry, baseLine, dbCultureInfo, false);
            return query.ToString();
        }

        /// <summary>
        /// Closes (LinkStatus C) the serial number links of a document, or of one line when baseLine
        /// is given, as an update by the given user.
        /// </summary>
        public static string GetQueryCloseSerialNumberLinkToDocument(string baseType, int? baseEntry, int? baseLine, CultureInfo dbCultureInfo, int userSign)
        {
            StringBuilder query = new StringBuilder();
            query.AppendFormat("UPDATE {0} SET {1} = {2}", SqlCommandHelper.EscapeTableName("TORDENIA_SELD"),
                SqlCommandHelper.EscapeColumnName("LinkStatus"), SqlCommandHelper.FormatAndEscapeColumnValue("C", dbCultureInfo));
            // The stamp text begins with a comma, so it must follow the LinkStatus assignment and
            // come before WHERE to stay inside the SET list.
            AppendUpdateStamp(query, userSign, dbCultureInfo);
            query.Append(" WHERE 1 = 1");
            AppendLinkFilters(query, baseType, baseEntry, baseLine, dbCultureInfo, false);
            return query.ToString();
        }

        /// <summary>
        /// Lists each serial number (SerialNumber, and the link's InternalKey) linked to a pick list
        /// line that the given sales deliveries were made from (TORDENIA_DLPL).
        /// </summary>
        public static string GetQueryGetSerialNumbersLinkedToPickListForDelivery(Collection<int> listOfSalesDeliveryDocEntries, CultureInfo dbCultureInfo)
        {
            StringBuilder query = new StringBuilder();
            query.Append("SELECT DISTINCT ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_SENU", "SerialNumber", "SerialNumber");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_SELD", "InternalKey", "InternalKey");
            query.AppendFormat("\r\n FROM {0} INNER JOIN {1} ON {2} = {3}", SqlCommandHelper.EscapeTableName("TORDENIA_SELD"), SqlCommandHelper.EscapeTableName("TORDENIA_SENU"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_SENU", "InternalKey"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_SELD", "SerialKey"));
            // Only links whose BaseType holds the text 'TORDENIA_PLHE' are read, that is, links to
            // pick list lines.
            query.AppendFormat("\r\n WHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_SELD", "BaseType"),
                SqlCommandHelper.FormatAndEscapeColumnValue("TORDENIA_PLHE", dbCultureInfo));
            // The correlated EXISTS keeps a link when a TORDENIA_DLPL row has the link's BaseEntry
            // and BaseLine as its pick list line and one of the given delivery entries as its
            // delivery line.
            query.AppendFormat("\r\n AND EXISTS (SELECT 1 FROM {0} WHERE {1} = {2} AND {3} = {4} AND {5} IN (",
                SqlCommandHelper.EscapeTableName("TORDENIA_DLPL"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_DLPL", "PickListLineDocEntry"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_SELD", "BaseEntry"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_DLPL", "PickListLineLineNum"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_SELD", "BaseLine"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_DLPL", "SalesDeliveryNoteLineDocEntry"));
            // An empty collection writes nothing between the parentheses, so the caller must pass
            // at least one entry for the IN list to be valid SQL.
            AppendValueList(query, listOfSalesDeliveryDocEntries, dbCultureInfo);
            query.Append("))");
            return query.ToString();
        }

        /// <summary>
        /// Builds one insert per new serial number of the item (TORDENIA_SENU). On HANA each text is
        /// a block that also returns the new row (InternalKey, SerialNumber), since the caller reads
        /// the keys from every statement there; on SQL Server the caller reads them afterwards.
        /// </summary>
        public static Collection<string> InsertSerialNumberList(string itemCode, Collection<SerialNumberInfo> serialNumbers, int? itriKey, bool inStock,
            int userSign, int? luid, string tordeniaWarehouseCode, int? packedOnLuid, CultureInfo dbCultureInfo, DbTool dbTool)
        {
            bool isHana = dbTool.DbServerType == DbServerType.HANA;
            // The time is taken once, so CreateDateTime and UpdateDateTime are equal and every row
            // of the batch gets the same stamp.
            DateTime now = DateTime.Now;
            Collection<string> result = new Collection<string>();
            foreach (SerialNumberInfo serialNumber in serialNumbers)
            {
                StringBuilder query = new StringBuilder();
                if (isHana)
                    query.Append("DO BEGIN\r\n");
                query.AppendFormat("INSERT INTO {0} (", SqlCommandHelper.EscapeTableName("TORDENIA_SENU"));
                // On HANA InternalKey is listed and filled from the TORDENIA_SENU_S sequence. On
                // other servers the column is left out of the insert.
                if (isHana)
                    query.AppendFormat("{0}, ", SqlCommandHelper.EscapeColumnName("InternalKey"));
                query.AppendFormat("{0}, {1}, {2}, {3}, {4}, {5}, {6}, {7}, {8}, {9}, {10}, {11}, {12}, {13}) VALUES (",
                    SqlCommandHelper.EscapeColumnName("Canceled"), SqlCommandHelper.EscapeColumnName("UserSign"), SqlCommandHelper.EscapeColumnName("CreateDateTime"),
                    SqlCommandHelper.EscapeColumnName("UpdateDateTime"), SqlCommandHelper.EscapeColumnName("Version"), SqlCommandHelper.EscapeColumnName("SerialNumber"),
                    SqlCommandHelper.EscapeColumnName("InStock"), SqlCommandHelper.EscapeColumnName("ItriKey"), SqlCommandHelper.EscapeColumnName("ItemCode"),
                    SqlCommandHelper.EscapeColumnName("TordeniaWhsCode"), SqlCommandHelper.EscapeColumnName("LUID"), SqlCommandHelper.EscapeColumnName("Information1"),
                    SqlCommandHelper.EscapeColumnName("Information2"), SqlCommandHelper.EscapeColumnName("PackedOnLuid"));
                // This value must stay in step with the column added above. Both are guarded by
                // the same isHana test, so the column and value lists line up.
                if (isHana)
                    query.AppendFormat("{0}.NEXTVAL, ", SqlCommandHelper.EscapeTableName("TORDENIA_SENU_S"));
                // New rows start with Canceled N and Version 0. The inStock flag becomes Y or N,
                // and nullable keys are passed to the formatter as they are.
                query.AppendFormat("{0}, {1}, {2}, {3}, {4}, {5}, {6}, {7}, {8}, {9}, {10}, {11}, {12}, {13})",
                    SqlCommandHelper.FormatAndEscapeColumnValue("N", dbCultureInfo), SqlCommandHelper.FormatAndEscapeColumnValue(userSign, dbCultureInfo),
                    SqlCommandHelper.FormatAndEscapeColumnValue(now, dbCultureInfo), SqlCommandHelper.FormatAndEscapeColumnValue(now, dbCultureInfo),
                    SqlCommandHelper.FormatAndEscapeColumnValue(0, dbCultureInfo), SqlCommandHelper.FormatAndEscapeColumnValue(serialNumber.SerialNumber, dbCultureInfo),
                    SqlCommandHelper.FormatAndEscapeColumnValue(inStock ? "Y" : "N", dbCultureInfo), SqlCommandHelper.FormatAndEscapeColumnValue(itriKey, dbCultureInfo),
                    SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, dbCultureInfo), SqlCommandHelper.FormatAndEscapeColumnValue(tordeniaWarehouseCode, dbCultureInfo),
                    SqlCommandHelper.FormatAndEscapeColumnValue(luid, dbCultureInfo), SqlCommandHelper.FormatAndEscapeColumnValue(serialNumber.Information1, dbCultureInfo),
                    SqlCommandHelper.FormatAndEscapeColumnValue(serialNumber.Information2, dbCultureInfo), SqlCommandHelper.FormatAndEscapeColumnValue(packedOnLuid, dbCultureInfo));
                if (isHana)
                {
                    // CURRVAL returns the value NEXTVAL just produced in this session, so the
                    // select reads back the row inserted above.
                    query.AppendFormat(";\r\nSELECT {0}, {1} FROM {2} WHERE {0} = {3}.CURRVAL;\r\nEND",
                        SqlCommandHelper.EscapeColumnName("InternalKey"), SqlCommandHelper.EscapeColumnName("SerialNumber"),
                        SqlCommandHelper.EscapeTableName("TORDENIA_SENU"), SqlCommandHelper.EscapeTableName("TORDENIA_SENU_S"));
                }
                // Each serial number gets its own text, and an empty input collection gives an
                // empty result.
                result.Add(query.ToString());
            }
            return result;
        }

        /// <summary>
        /// Returns one number: the stock quantity of the item (TORDENIA_INVT) minus the number of its
        /// serial numbers in stock, for the storage location, batch key and logistic unit when given.
        /// </summary>
        public static string GetQueryGetNumberOfSerialNumbersWithNoSerialNumber(string itemCode, string storLocCode, int? itriKey, int? luid, DbTool dbTool)
        {
            CultureInfo culture = dbTool.CultureInfo;
            StringBuilder query = new StringBuilder();
            // SUM over no rows gives NULL, and COALESCE turns that into 0. For example, a stock of
            // 10 with 7 serial numbers in stock returns 3, and no stock rows with 2 serial numbers
            // in stock returns -2.
            query.AppendFormat("SELECT COALESCE((SELECT SUM({0}) FROM {1} WHERE {2} = {3}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVT", "Quantity"),
                SqlCommandHelper.EscapeTableName("TORDENIA_INVT"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVT", "ItemCode"),
                SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, culture));
            // The storage location narrows only the inventory sum. The serial number count below
            // has no location filter.
            if (!string.IsNullOrEmpty(storLocCode))
                query.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVT", "StorLocCode"), SqlCommandHelper.FormatAndEscapeColumnValue(storLocCode, culture));
            if (itriKey.HasValue)
                query.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVT", "ItemTransactionalInfoKey"), SqlCommandHelper.FormatAndEscapeColumnValue(itriKey.Value, culture));
            if (luid.HasValue)
                query.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVT", "LogUnitIdentKey"), SqlCommandHelper.FormatAndEscapeColumnValue(luid.Value, culture));
            // The subtracted count covers only serial numbers of the item with InStock Y, narrowed
            // by batch key and logistic unit in the same way as the sum.
            query.AppendFormat("), 0) - (SELECT COUNT(*) FROM {0} WHERE {1} = {2} AND {3} = {4}", SqlCommandHelper.EscapeTableName("TORDENIA_SENU"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_SENU", "ItemCode"), SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, culture),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_SENU", "InStock"), SqlCommandHelper.FormatAndEscapeColumnValue("Y", culture));
            if (itriKey.HasValue)
                query.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_SENU", "ItriKey"), SqlCommandHelper.FormatAndEscapeColumnValue(itriKey.Value, culture));
            if (luid.HasValue)
                query.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_SENU", "LUID"), SqlCommandHelper.FormatAndEscapeColumnValue(luid.Value, culture));
            query.Append(")");
            // HANA needs a FROM clause on every SELECT, and DUMMY is its built-in one-row table.
            if (dbTool.DbServerType == DbServerType.HANA)
                query.Append(" FROM DUMMY");
            return query.ToString();
        }

        /// <summary>
        /// Sets out of stock (InStock N) the serial numbers of the given items that are linked to the
        /// document, as an update by the given user.
        /// </summary>
        public static string GetQuerySetSerialNumberOutOfStockForOnReleaseOnly(string baseType, int? baseEntry, Collection<string> itemCodes, CultureInfo dbCultureInfo, int userSign)
        {
            StringBuilder query = new StringBuilder();
            query.AppendFormat("UPDATE {0} SET {1} = {2}", SqlCommandHelper.EscapeTableName("TORDENIA_SENU"),
                SqlCommandHelper.EscapeColumnName("InStock"), SqlCommandHelper.FormatAndEscapeColumnValue("N", dbCultureInfo));
            // The stamp must come right after the InStock assignment, because its text starts with
            // a comma and continues the SET list.
            AppendUpdateStamp(query, userSign, dbCultureInfo);
            query.AppendFormat(" WHERE {0} IN (", SqlCommandHelper.EscapeColumnName("ItemCode"));
            // An empty itemCodes collection leaves "IN ()", so at least one item code is required.
            AppendValueList(query, itemCodes, dbCultureInfo);
            // The subquery collects the SerialKey of each link row of the document. Its filters
            // keep the default table-qualified names.
            query.AppendFormat(") AND {0} IN (SELECT {1} FROM {2} WHERE 1 = 1", SqlCommandHelper.EscapeColumnName("InternalKey"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_SELD", "SerialKey"), SqlCommandHelper.EscapeTableName("TORDENIA_SELD"));
            // No line is passed, so links from every line of the document count. An empty baseType
            // with a null entry leaves the subquery unfiltered.
            AppendLinkFilters(query, baseType, baseEntry, null, dbCultureInfo);
            query.Append(")");
            return query.ToString();
        }

        /// <summary>
        /// Lists the given serial numbers of the item (TORDENIA_SENU) with their batch data and
        /// reservation; all serial numbers of the item when none are given.
        /// </summary>
        public static string GetSerialNumberInfo(Collection<string> serialNumbers, string itemCode, DbTool dbTool)
        {
            CultureInfo culture = dbTool.CultureInfo;
            StringBuilder query = new StringBuilder();
            query.Append("SELECT ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_SENU", "InternalKey", "InternalKey");
            foreach (string column in new[] { "SerialNumber", "ItemCode", "ItriKey", "LUID", "Information1", "Information2", "PoolCode", "ReservationBaseType", "ReservationBaseEntry" })
            {
                query.Append(", ");
                SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_SENU", column, column);
            }
            // The batch columns come from TORDENIA_ITRI. The helper prefixes each one with a
            // comma, which is why it follows the serial number columns.
            AppendBatchColumns(query);
            // A LEFT JOIN keeps serial numbers that have no ItriKey or no matching TORDENIA_ITRI
            // row; their batch columns are then NULL.
            query.AppendFormat("\r\n FROM {0} LEFT JOIN {1} ON {2} = {3}", SqlCommandHelper.EscapeTableName("TORDENIA_SENU"), SqlCommandHelper.EscapeTableName("TORDENIA_ITRI"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_ITRI", "InternalKey"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_SENU", "ItriKey"));
            query.Append("\r\n WHERE 1 = 1");
            // Only the serial number list and the item code are applied. A null or empty list and
            // an empty item code add no condition, so all rows can be returned.
            AppendSerialNumberFilters(query, null, serialNumbers, null, null, null, itemCode, culture);
            return query.ToString();
        }

        /// <summary>
        /// Writes the column list shared by the link queries. The first column has no leading
        /// comma, each later one gets ", ", and every alias equals its column name, so callers read
        /// columns by name.
        /// </summary>
        private static void AppendSerialNumberLinkColumns(StringBuilder query)
        {
            SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_SELD", "InternalKey", "InternalKey");
            foreach (string column in new[] { "SerialKey", "BaseType", "BaseEntry", "BaseLine", "LinkStatus" })
            {
                query.Append(", ");
                SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_SELD", column, column);
            }
            foreach (string column in new[] { "SerialNumber", "ItemCode", "ItriKey", "LUID", "InStock", "Information1", "Information2" })
            {
                query.Append(", ");
                SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_SENU", column, column);
            }
            query.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, "OSRN", "SysNumber", "SysNumber");
            AppendBatchColumns(query);
        }

        /// <summary>
        /// Appends the three TORDENIA_ITRI batch columns, each with a leading ", ". It must
        /// therefore follow at least one column already in the list.
        /// </summary>
        private static void AppendBatchColumns(StringBuilder query)
        {
            foreach (string column in new[] { "BatchNumber", "InternalBatchNumber", "BestBeforeDate" })
            {
                query.Append(", ");
                SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_ITRI", column, column);
            }
        }

        /// <summary>
        /// The INNER JOIN drops link rows with no serial number row. The two LEFT JOINs keep rows
        /// that have no batch data or no OSRN entry. OSRN is matched on the item code and on its
        /// DistNumber equal to the serial number.
        /// </summary>
        private static void AppendSerialNumberLinkJoins(StringBuilder query)
        {
            query.AppendFormat("{0} INNER JOIN {1} ON {2} = {3}", SqlCommandHelper.EscapeTableName("TORDENIA_SELD"), SqlCommandHelper.EscapeTableName("TORDENIA_SENU"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_SENU", "InternalKey"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_SELD", "SerialKey"));
            query.AppendFormat("\r\n LEFT JOIN {0} ON {1} = {2}", SqlCommandHelper.EscapeTableName("TORDENIA_ITRI"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_ITRI", "InternalKey"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_SENU", "ItriKey"));
            query.AppendFormat("\r\n LEFT JOIN {0} ON {1} = {2} AND {3} = {4}", SqlCommandHelper.EscapeTableName("OSRN"),
                SqlCommandHelper.EscapeTableColumnName("OSRN", "ItemCode"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_SENU", "ItemCode"),
                SqlCommandHelper.EscapeTableColumnName("OSRN", "DistNumber"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_SENU", "SerialNumber"));
        }

        /// <summary>
        /// Adds one " AND" condition for each given value. Null nullables and null or empty strings
        /// are skipped. inStock true becomes Y and false becomes N.
        /// </summary>
        private static void AppendSerialNumberFilters(StringBuilder query, int? serialKey, Collection<string> serialNumbers, int? itriKey, bool? inStock,
            string tordeniaWarehouseCode, string itemCode, CultureInfo culture)
        {
            if (serialKey.HasValue)
                query.AppendFormat("\r\n AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_SENU", "InternalKey"), SqlCommandHelper.FormatAndEscapeColumnValue(serialKey.Value, culture));
            // Unlike the direct AppendValueList callers, an empty or null collection adds no IN
            // clause at all, so no empty list can appear here.
            if (serialNumbers != null && serialNumbers.Count > 0)
            {
                query.AppendFormat("\r\n AND {0} IN (", SqlCommandHelper.EscapeTableColumnName("TORDENIA_SENU", "SerialNumber"));
                AppendValueList(query, serialNumbers, culture);
                query.Append(")");
            }
            if (itriKey.HasValue)
                query.AppendFormat("\r\n AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_SENU", "ItriKey"), SqlCommandHelper.FormatAndEscapeColumnValue(itriKey.Value, culture));
            if (inStock.HasValue)
                query.AppendFormat("\r\n AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_SENU", "InStock"), SqlCommandHelper.FormatAndEscapeColumnValue(inStock.Value ? "Y" : "N", culture));
            if (!string.IsNullOrEmpty(tordeniaWarehouseCode))
                query.AppendFormat("\r\n AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_SENU", "TordeniaWhsCode"), SqlCommandHelper.FormatAndEscapeColumnValue(tordeniaWarehouseCode, culture));
            if (!string.IsNullOrEmpty(itemCode))
                query.AppendFormat("\r\n AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_SENU", "ItemCode"), SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, culture));
        }

        /// <summary>
        /// withTableName defaults to true, which prefixes the columns with TORDENIA_SELD for joined
        /// queries and subqueries. Single-table statements pass false to get bare column names.
        /// </summary>
        private static void AppendLinkFilters(StringBuilder query, string baseType, int? baseEntry, int? baseLine, CultureInfo culture, bool withTableName = true)
        {
            Func<string, string> column = name => withTableName ? SqlCommandHelper.EscapeTableColumnName("TORDENIA_SELD", name) : SqlCommandHelper.EscapeColumnName(name);
            if (!string.IsNullOrEmpty(baseType))
                query.AppendFormat("\r\n AND {0} = {1}", column("BaseType"), SqlCommandHelper.FormatAndEscapeColumnValue(baseType, culture));
            if (baseEntry.HasValue)
                query.AppendFormat("\r\n AND {0} = {1}", column("BaseEntry"), SqlCommandHelper.FormatAndEscapeColumnValue(baseEntry.Value, culture));
            if (baseLine.HasValue)
                query.AppendFormat("\r\n AND {0} = {1}", column("BaseLine"), SqlCommandHelper.FormatAndEscapeColumnValue(baseLine.Value, culture));
        }

        /// <summary>
        /// Appends ", Version = Version + 1", the update time and the user. The text starts with a
        /// comma, so it must follow a SET assignment and precede WHERE. The time comes from the
        /// local clock when the text is built.
        /// </summary>
        private static void AppendUpdateStamp(StringBuilder query, int userSign, CultureInfo culture)
        {
            query.AppendFormat(", {0} = {0} + 1, {1} = {2}, {3} = {4}", SqlCommandHelper.EscapeColumnName("Version"),
                SqlCommandHelper.EscapeColumnName("UpdateDateTime"), SqlCommandHelper.FormatAndEscapeColumnValue(DateTime.Now, culture),
                SqlCommandHelper.EscapeColumnName("UserSign"), SqlCommandHelper.FormatAndEscapeColumnValue(userSign, culture));
        }

        /// <summary>
        /// The separator is empty for the first value and ", " after that, so 3, 5 and 8 become "3,
        /// 5, 8". An empty sequence appends nothing.
        /// </summary>
        private static void AppendValueList<T>(StringBuilder query, IEnumerable<T> values, CultureInfo culture)
        {
            string separator = "";
            foreach (T value in values)
            {
                query.Append(separator).Append(SqlCommandHelper.FormatAndEscapeColumnValue(value, culture));
                separator = ", ";
            }
        }
    }
}
