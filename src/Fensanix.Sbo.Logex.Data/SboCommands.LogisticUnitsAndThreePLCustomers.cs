/*
 * Builds SQL text for warehouse, production and third-party-logistics lookups. Each static method
 * returns one query string for the caller to run. Every statement is assembled piece by piece:
 * table and column names go through SqlCommandHelper's escaping methods, and filter values go
 * through its formatting helpers with the supplied culture. Where dialect pieces such as IFNULL or
 * string literals are needed, the text is built in a DbQueryBuilder taken from DbTool. No state is
 * shared between calls. The invoicing queries nest inside one another: the two customer-having
 * queries become NOT IN subqueries of the customers-requiring query, and the linked-partner query
 * becomes an IN subquery of the goods-receipt count.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Text;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.SlimScreen.Interfaces.Definitions.KnownDataSets;

namespace Fensanix.Sbo.Logex.Data
{
    public static partial class SboCommands
    {
        /// <summary>
        /// Finds the inventory rows that carry the given SSCC, with their storage location and the
        /// warehouse that location belongs to. The result columns take the SSCCDataSet column names
        /// as aliases, so the rows match that data set's schema. Both joins are inner joins, so no
        /// row comes back when the unit's location has no TORDENIA_OSEL row or names a warehouse
        /// missing from TORDENIA_OSWH. DISTINCT merges inventory rows whose selected columns are
        /// identical into one row.
        /// </summary>
        public static string GetSSCCInfo(string sscc, CultureInfo cultureInfo)
        {
            StringBuilder query = new StringBuilder();

            query.Append("SELECT DISTINCT ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_INVT", "StorLocCode", SSCCDataSet.Columns.STORAGE_LOCATION_CODE.Name);
            query.Append(',');
            SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_INVT", "LogUnitIdentKey", SSCCDataSet.Columns.LUID.Name);
            query.Append(',');
            SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_INVT", "SSCC", SSCCDataSet.Columns.SSCC.Name);
            query.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnNameWithAlias("TORDENIA_OSEL", "TordeniaWhsCode", SSCCDataSet.Columns.TORDENIA_WAREHOUSE_CODE.Name));
            query.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnNameWithAlias("TORDENIA_OSWH", "Name", SSCCDataSet.Columns.TORDENIA_WAREHOUSE_NAME.Name));
            query.AppendFormat("FROM {0} ", SqlCommandHelper.EscapeTableName("TORDENIA_INVT"));
            query.AppendFormat("\r\n INNER JOIN {0}", SqlCommandHelper.EscapeTableName("TORDENIA_OSEL"));
            query.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSEL", "Code"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVT", "StorLocCode"));
            query.AppendFormat("\r\n INNER JOIN {0}", SqlCommandHelper.EscapeTableName("TORDENIA_OSWH"));
            query.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSEL", "TordeniaWhsCode"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSWH", "Code"));
            // The SSCC goes into the statement as a literal, formatted with the given culture.
            query.AppendFormat("WHERE {0}.{1} = {2} ",
                SqlCommandHelper.EscapeTableName("TORDENIA_INVT"),
                SqlCommandHelper.EscapeColumnName("SSCC"),
                SqlCommandHelper.FormatAndEscapeColumnValue(sscc, cultureInfo));
            return query.ToString();
        }

        /// <summary>
        /// Existence check. A row comes back only when the unit appears as a master in TORDENIA_LMLU,
        /// and TOP 1 stops after the first match.
        /// </summary>
        internal static string CheckIfLuidIsMasterLuid(int luid, CultureInfo cultureInfo)
        {
            // Callers only need to know whether a row exists, so the single selected column just
            // marks a match. An empty result means the unit is not a master.
            StringBuilder strbQuery = new StringBuilder();
            strbQuery.Append("SELECT TOP 1 ");
            SqlCommandHelper.AddTableColumnName(strbQuery, "TORDENIA_LMLU", "MasterLUID");
            strbQuery.Append(" FROM ");
            strbQuery.Append(SqlCommandHelper.EscapeTableName("TORDENIA_LMLU"));
            strbQuery.Append(" WHERE ");
            strbQuery.Append(SqlCommandHelper.EscapeTableName("TORDENIA_LMLU"));
            strbQuery.Append(".");
            strbQuery.Append(SqlCommandHelper.EscapeColumnName("MasterLUID"));
            strbQuery.Append(" = ");
            strbQuery.Append(SqlCommandHelper.FormatAndEscapeColumnValue(luid, cultureInfo));
            return strbQuery.ToString();
        }

        /// <summary>
        /// Returns the subset of the given units that occur as master units, one row per matching
        /// TORDENIA_LMLU entry.
        /// </summary>
        internal static string GetMasterLuids(List<int> luids, DbTool dbTool)
        {
            // Both the builder and the culture used to format the list come from dbTool, so this
            // method takes no separate CultureInfo.
            DbQueryBuilder strbQuery = dbTool.GetQueryBuilder(false);
            strbQuery.Append("SELECT ");
            SqlCommandHelper.AddTableColumnName(strbQuery, "TORDENIA_LMLU", "MasterLUID");
            strbQuery.Append(" FROM ");
            strbQuery.Append(SqlCommandHelper.EscapeTableName("TORDENIA_LMLU"));
            strbQuery.Append(" WHERE ");
            strbQuery.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_LMLU", "MasterLUID"));
            strbQuery.Append(" IN ( ");
            // The whole list is formatted into the value list of the IN clause. Listing a unit
            // twice in luids does not double its rows, because IN only tests membership.
            strbQuery.Append(SqlCommandHelper.FormatAndEscapeColumnValue(luids, dbTool.CultureInfo));
            strbQuery.Append(" ) ");
            return strbQuery.ToString();
        }

        /// <summary>
        /// creates the query for checking which of the given luids are in the inventory
        /// </summary>
        /// <param name="luids"></param>
        /// <param name="cultureInfo"></param>
        /// <returns></returns>
        public static string CheckIsLuidsInInventory(Collection<int> luids, CultureInfo cultureInfo)
        {
            // A unit comes back once for each of its TORDENIA_INVT rows, paired with that row's
            // storage location. A unit with no inventory row does not appear.
            StringBuilder strbQuery = new StringBuilder();
            strbQuery.Append("SELECT  ");
            SqlCommandHelper.AddTableColumnName(strbQuery, "TORDENIA_INVT", "LogUnitIdentKey");
            strbQuery.Append(", ");
            SqlCommandHelper.AddTableColumnName(strbQuery, "TORDENIA_INVT", "StorLocCode");
            strbQuery.Append(" FROM ");
            strbQuery.Append(SqlCommandHelper.EscapeTableName("TORDENIA_INVT"));
            strbQuery.Append(" WHERE ");

            // A null or empty collection would leave an empty IN list, which is not valid SQL. The
            // else branch writes a predicate that is always false instead, so the statement still
            // runs and returns no rows.
            if (luids != null && luids.Count > 0)
            {
                SqlCommandHelper.AddTableColumnName(strbQuery, "TORDENIA_INVT", "LogUnitIdentKey");
                strbQuery.AppendFormat(" IN ( {0} ) ", SqlCommandHelper.FormatAndEscapeColumnValue(luids, cultureInfo));
            }
            else
            {
                strbQuery.Append(" 1 = 0 ");
            }

            return strbQuery.ToString();
        }

        /// <summary>
        /// creates the query for getting possible values for a batch attribute
        /// </summary>
        /// <param name="batchAttributeTypeCode">the code of the batch attribute type.</param>
        /// <param name="cultureInfo"></param>
        /// <returns></returns>
        public static string GetBatchAttributeValidValues(string batchAttributeTypeCode, CultureInfo cultureInfo)
        {
            StringBuilder strbQuery = new StringBuilder();

            strbQuery.Append("SELECT ");
            SqlCommandHelper.AddTableColumnName(strbQuery, "@TORDENIA_BAVV", "U_BatchAttributeType");
            strbQuery.Append(", ");
            SqlCommandHelper.AddTableColumnName(strbQuery, "@TORDENIA_BAVV", "U_Value");
            strbQuery.Append(" FROM ");
            strbQuery.Append(SqlCommandHelper.EscapeTableName("@TORDENIA_BAVV"));

            // With a null or empty type code the WHERE clause is left out, and every valid value
            // of every batch attribute type comes back. The type column is selected so the caller
            // can still tell those values apart.
            if (!string.IsNullOrEmpty(batchAttributeTypeCode))
            {
                strbQuery.Append(" WHERE ");
                strbQuery.Append(SqlCommandHelper.EscapeTableColumnName("@TORDENIA_BAVV", "U_BatchAttributeType"));
                strbQuery.Append(" = ");
                strbQuery.Append(SqlCommandHelper.FormatAndEscapeColumnValue(batchAttributeTypeCode, cultureInfo));
            }

            return strbQuery.ToString();
        }

        /// <summary>
        /// creates the query for getting possible values for a quality type
        /// </summary>
        /// <param name="qualityTypeCode">the code of the quality type.</param>
        /// <param name="cultureInfo"></param>
        /// <returns></returns>
        public static string GetQualityTypeValidValues(string qualityTypeCode, CultureInfo cultureInfo)
        {
            StringBuilder strbQuery = new StringBuilder();

            strbQuery.Append("SELECT ");
            SqlCommandHelper.AddTableColumnName(strbQuery, "@TORDENIA_QUVV", "U_QualityType");
            strbQuery.Append(", ");
            SqlCommandHelper.AddTableColumnName(strbQuery, "@TORDENIA_QUVV", "U_Value");
            strbQuery.Append(" FROM ");
            strbQuery.Append(SqlCommandHelper.EscapeTableName("@TORDENIA_QUVV"));

            // Works like the batch attribute query but reads the quality type table. A null or
            // empty code drops the filter and returns the values of all quality types, each tagged
            // with its type.
            if (!string.IsNullOrEmpty(qualityTypeCode))
            {
                strbQuery.Append(" WHERE ");
                strbQuery.Append(SqlCommandHelper.EscapeTableColumnName("@TORDENIA_QUVV", "U_QualityType"));
                strbQuery.Append(" = ");
                strbQuery.Append(SqlCommandHelper.FormatAndEscapeColumnValue(qualityTypeCode, cultureInfo));
            }

            return strbQuery.ToString();
        }
        /// <summary>
        /// query string for getting expired components for production orders
        /// </summary>
        /// <param name="productionLineCode"></param>
        /// <param name="docEntries"></param>
        /// <param name="itemCodes"></param>
        /// <returns></returns>
        public static string GetExpiredComponentsForProductionOrder(string productionLineCode, Collection<int> docEntries, Collection<string> itemCodes, int? itriKey, DbTool dbTool)
        {
            // Reads component lines of orders in OWOR and returns the stock at the order's
            // production line input location whose batch best-before date comes before the order's
            // derived due date. Stock is matched to a component by item code. The location comes
            // from TORDENIA_OSPL and the batch data from TORDENIA_ITRI. The 'P' and 'B' literals
            // and IFNULL are produced by the builder.
            DbQueryBuilder strbQuery = dbTool.GetQueryBuilder(false);

            // The thirteen plain columns end with a comma because the derived DocDueDate column
            // follows them.
            strbQuery.AppendFormat(@"SELECT DISTINCT {0}, {1}, {2}, {3}, {4}, {5}, {6}, {7}, {8}, {9}, {10}, {11}, {12},",
                SqlCommandHelper.EscapeTableColumnName("WOR1", "ItemCode"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVT", "ItemTransactionalInfoKey"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_ITRI", "BatchNumber"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_ITRI", "InternalBatchNumber"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_ITRI", "BestBeforeDate"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVT", "StorLocCode"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVT", "LogUnitIdentKey"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVT", "SSCC"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVT", "QualityStatusCode"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVT", "Quantity"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVT", "Uom"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVT", "Uom2"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVT", "QuantityUom2"));

            // Derived due date per component line. A U_TORDENIA_BBDO of 'P' uses the current time, 'B'
            // uses the order's U_TORDENIA_BBDT or its DueDate when that is null, and any other value
            // uses DueDate. For example, 'B' with a null U_TORDENIA_BBDT takes DueDate.
            strbQuery.AppendFormat("\r\n CASE WHEN {0} = {1} THEN CURRENT_TIMESTAMP WHEN {0} = {2} THEN " + strbQuery.IFNULL + "( {3}, {4} ) ELSE {4} END AS {5}",
                SqlCommandHelper.EscapeTableColumnName("WOR1", "U_TORDENIA_BBDO"),
                strbQuery.AsString("P"),
                strbQuery.AsString("B"),
                SqlCommandHelper.EscapeTableColumnName("OWOR", "U_TORDENIA_BBDT"),
                SqlCommandHelper.EscapeTableColumnName("OWOR", "DueDate"),
                SqlCommandHelper.EscapeColumnName("DocDueDate"));

            // The join chain links each order to its lines by DocEntry, each order to its
            // production line by U_TORDENIA_PLCD, and the line's input location plus the
            // component's item code to inventory. It then links inventory to batch info by
            // ItemTransactionalInfoKey. All four joins are inner joins, so orders without a
            // matching production line, and components with no stock at the input location, drop
            // out.
            strbQuery.Append("\r\n FROM ");
            strbQuery.Append(SqlCommandHelper.EscapeTableName("OWOR"));
            strbQuery.Append("\r\n INNER JOIN ");
            strbQuery.Append(SqlCommandHelper.EscapeTableName("WOR1"));
            strbQuery.Append(" ON ");
            strbQuery.Append(SqlCommandHelper.EscapeTableColumnName("OWOR", "DocEntry"));
            strbQuery.Append(" = ");
            strbQuery.Append(SqlCommandHelper.EscapeTableColumnName("WOR1", "DocEntry"));
            strbQuery.Append("\r\n INNER JOIN ");
            strbQuery.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSPL"));
            strbQuery.Append(" ON ");
            strbQuery.Append(SqlCommandHelper.EscapeTableColumnName("OWOR", "U_TORDENIA_PLCD"));
            strbQuery.Append(" = ");
            strbQuery.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSPL", "Code"));
            strbQuery.Append("\r\n INNER JOIN ");
            strbQuery.Append(SqlCommandHelper.EscapeTableName("TORDENIA_INVT"));
            strbQuery.Append(" ON ");
            strbQuery.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVT", "StorLocCode"));
            strbQuery.Append(" = ");
            strbQuery.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSPL", "InputLocationCode"));
            strbQuery.Append("\r\n AND ");
            strbQuery.Append(SqlCommandHelper.EscapeTableColumnName("WOR1", "ItemCode"));
            strbQuery.Append(" = ");
            strbQuery.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVT", "ItemCode"));
            strbQuery.Append("\r\n INNER JOIN ");
            strbQuery.Append(SqlCommandHelper.EscapeTableName("TORDENIA_ITRI"));
            strbQuery.Append(" ON ");
            strbQuery.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVT", "ItemTransactionalInfoKey"));
            strbQuery.Append(" = ");
            strbQuery.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_ITRI", "InternalKey"));
            // The CASE expression is repeated here because the DocDueDate alias cannot be used in
            // the WHERE clause of the same SELECT. A row is kept only when the derived date is
            // later than BestBeforeDate. For example, a derived date on the 10th and a best-before
            // date on the 8th keeps the row, while equal dates drop it. A null BestBeforeDate
            // makes the comparison unknown, so such batches are not returned.
            strbQuery.AppendFormat("\r\n WHERE CASE WHEN {0} = {1} THEN CURRENT_TIMESTAMP WHEN {0} = {2} THEN " + strbQuery.IFNULL + "( {3}, {4} ) ELSE {4} END > {5} ",
                SqlCommandHelper.EscapeTableColumnName("WOR1", "U_TORDENIA_BBDO"),
                strbQuery.AsString("P"),
                strbQuery.AsString("B"),
                SqlCommandHelper.EscapeTableColumnName("OWOR", "U_TORDENIA_BBDT"),
                SqlCommandHelper.EscapeTableColumnName("OWOR", "DueDate"),
                SqlCommandHelper.EscapeTableColumnName("TORDENIA_ITRI", "BestBeforeDate"));

            // Each optional filter below is added only when it has a value. With none of them, the
            // query covers every order in OWOR.
            if (docEntries != null && docEntries.Count > 0)
            {
                strbQuery.Append("\r\n  AND ");
                SqlCommandHelper.AddTableColumnName(strbQuery, "OWOR", "DocEntry");
                strbQuery.AppendFormat(@" IN ( {0} ) ", SqlCommandHelper.FormatAndEscapeColumnValue(docEntries, dbTool.CultureInfo));
            }

            if (itemCodes != null && itemCodes.Count > 0)
            {
                strbQuery.Append("\r\n  AND ");
                SqlCommandHelper.AddTableColumnName(strbQuery, "WOR1", "ItemCode");
                strbQuery.AppendFormat(@" IN ( {0} ) ", SqlCommandHelper.FormatAndEscapeColumnValue(itemCodes, dbTool.CultureInfo));
            }

            // The production line code is written through the builder's AsString, the same way as
            // the 'P' and 'B' literals, and not through FormatAndEscapeColumnValue.
            if (!string.IsNullOrEmpty(productionLineCode))
            {
                strbQuery.Append("\r\n  AND ");
                strbQuery.Append(SqlCommandHelper.EscapeTableColumnName("OWOR", "U_TORDENIA_PLCD"));
                strbQuery.Append(" = ");
                strbQuery.Append(strbQuery.AsString(productionLineCode));
            }

            // itriKey is an int, so its value is appended as a number. A null itriKey leaves all
            // batches in scope.
            if (itriKey != null)
            {
                strbQuery.Append("\r\n  AND ");
                strbQuery.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_ITRI", "InternalKey"));
                strbQuery.Append(" = ");
                strbQuery.Append(itriKey.Value);
            }
            return strbQuery.ToString();
        }

        /// <summary>
        /// creates the query for getting sbo warehouse info
        /// </summary>
        /// <param name="sboWarehouseCode">sbo warehouse code</param>
        /// <param name="cultureInfo"></param>
        /// <returns></returns>
        public static string GetSboWarehouses(string sboWarehouseCode, CultureInfo cultureInfo)
        {
            // A null or empty code returns the code and name of every row in OWHS. Otherwise only
            // rows with exactly that code come back.
            StringBuilder strbQuery = new StringBuilder();

            strbQuery.Append("SELECT ");
            SqlCommandHelper.AddTableColumnName(strbQuery, "OWHS", "WhsCode");
            strbQuery.Append(", ");
            SqlCommandHelper.AddTableColumnName(strbQuery, "OWHS", "WhsName");
            strbQuery.Append(" FROM ");
            strbQuery.Append(SqlCommandHelper.EscapeTableName("OWHS"));

            if (!string.IsNullOrEmpty(sboWarehouseCode))
            {
                strbQuery.Append(" WHERE ");
                strbQuery.Append(SqlCommandHelper.EscapeTableColumnName("OWHS", "WhsCode"));
                strbQuery.Append(" = ");
                strbQuery.Append(SqlCommandHelper.FormatAndEscapeColumnValue(sboWarehouseCode, cultureInfo));
            }

            return strbQuery.ToString();
        }

        /// <summary>
        /// Collects warehouse codes from two sources. The first SELECT takes the warehouse of the
        /// destination location, and the second takes the warehouses of each location where the
        /// unit has inventory. UNION removes duplicates, so a unit already in the destination's
        /// warehouse gives a single row. More than one row means the locations span several
        /// warehouses. A unit with no inventory yields only the destination's warehouse, and an
        /// unknown destination code adds nothing.
        /// </summary>
        internal static string GetWarehousesOfLuidAndLocation(int luid, string destinationLocationCode, CultureInfo cultureInfo)
        {
            StringBuilder strbQuery = new StringBuilder();

            strbQuery.Append("SELECT ");
            SqlCommandHelper.AddTableColumnName(strbQuery, "TORDENIA_OSEL", "TordeniaWhsCode");
            strbQuery.Append("\r\n  FROM ");
            strbQuery.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSEL"));
            strbQuery.Append("\r\n  WHERE ");
            strbQuery.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSEL", "Code"));
            strbQuery.Append(" = ");
            strbQuery.Append(SqlCommandHelper.FormatAndEscapeColumnValue(destinationLocationCode, cultureInfo));
            // Both SELECT lists have the same single column, which UNION requires.
            strbQuery.Append("\r\n  UNION \r\n ");
            strbQuery.Append("\r\n  SELECT ");
            SqlCommandHelper.AddTableColumnName(strbQuery, "TORDENIA_OSEL", "TordeniaWhsCode");
            strbQuery.Append("\r\n  FROM ");
            strbQuery.Append(SqlCommandHelper.EscapeTableName("TORDENIA_INVT"));
            strbQuery.Append("\r\n INNER JOIN ");
            strbQuery.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSEL"));
            strbQuery.Append(" ON ");
            strbQuery.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVT", "StorLocCode"));
            strbQuery.Append(" = ");
            strbQuery.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSEL", "Code"));
            strbQuery.Append("\r\n  WHERE ");
            strbQuery.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVT", "LogUnitIdentKey"));
            strbQuery.Append(" = ");
            strbQuery.Append(SqlCommandHelper.FormatAndEscapeColumnValue(luid, cultureInfo));

            return strbQuery.ToString();
        }

        /// <summary>
        /// Returns the distinct customer codes of invoices whose U_TORDENIA_3PLP value lies in the
        /// range. Both bounds are cut to midnight with .Date and compared inclusively, so a toDate
        /// at 17:30 still admits a value at midnight of that day.
        /// GetQueryCustomersRequiring3PLInvoicing embeds this statement as a NOT IN subquery, so it
        /// must keep selecting exactly one column.
        /// </summary>
        internal static string GetCustomersHaving3PLInvoices(DateTime fromDate, DateTime toDate, CultureInfo cultureInfo)
        {
            StringBuilder strbQuery = new StringBuilder();
            strbQuery.Append("SELECT DISTINCT ");
            SqlCommandHelper.AddTableColumnName(strbQuery, "OINV", "CardCode");
            strbQuery.Append(" FROM ");
            strbQuery.Append(SqlCommandHelper.EscapeTableName("OINV"));
            strbQuery.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(strbQuery, "OINV", "U_TORDENIA_3PLP");
            strbQuery.AppendFormat(" >= {0} ", SqlCommandHelper.FormatAndEscapeColumnValue(fromDate.Date, cultureInfo));
            strbQuery.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(strbQuery, "OINV", "U_TORDENIA_3PLP");
            strbQuery.AppendFormat(" <= {0} ", SqlCommandHelper.FormatAndEscapeColumnValue(toDate.Date, cultureInfo));
            return strbQuery.ToString();
        }

        /// <summary>
        /// Uses the same inclusive range filter as the invoice query, but over ODRF, and only for
        /// ObjType 13. The number is appended as a bare integer, and rows with other object types
        /// are ignored. This statement is also a NOT IN subquery, so its select list must stay at
        /// one column.
        /// </summary>
        internal static string GetCustomersHaving3PLInvoiceDrafts(DateTime fromDate, DateTime toDate, CultureInfo cultureInfo)
        {
            StringBuilder strbQuery = new StringBuilder();
            strbQuery.Append("SELECT DISTINCT ");
            SqlCommandHelper.AddTableColumnName(strbQuery, "ODRF", "CardCode");
            strbQuery.Append(" FROM ");
            strbQuery.Append(SqlCommandHelper.EscapeTableName("ODRF"));
            strbQuery.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(strbQuery, "ODRF", "ObjType");
            strbQuery.AppendFormat(" = {0}", 13);
            strbQuery.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(strbQuery, "ODRF", "U_TORDENIA_3PLP");
            strbQuery.AppendFormat(" >= {0} ", SqlCommandHelper.FormatAndEscapeColumnValue(fromDate.Date, cultureInfo));
            strbQuery.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(strbQuery, "ODRF", "U_TORDENIA_3PLP");
            strbQuery.AppendFormat(" <= {0} ", SqlCommandHelper.FormatAndEscapeColumnValue(toDate.Date, cultureInfo));
            return strbQuery.ToString();
        }

        /// <summary>
        /// Customers (CardType 'C') who have no 3PL invoice and no matching draft in the period.
        /// They must also be named as linked partner (U_TORDENIA_LBPA) by at least one business partner.
        /// Both exclusion lists are embedded as subqueries, so the whole check runs as one
        /// statement.
        /// </summary>
        internal static string GetQueryCustomersRequiring3PLInvoicing(DateTime fromDate, DateTime toDate,
                                                                      CultureInfo cultureInfo)
        {
            StringBuilder strbQuery = new StringBuilder();
            strbQuery.Append("SELECT ");
            SqlCommandHelper.AddTableColumnName(strbQuery, "OCRD", "CardCode");
            strbQuery.Append(", ");
            SqlCommandHelper.AddTableColumnName(strbQuery, "OCRD", "CardName");
            strbQuery.Append(" FROM ");
            strbQuery.Append(SqlCommandHelper.EscapeTableName("OCRD"));
            strbQuery.Append(" WHERE ");

            // A customer must appear in neither the invoice list nor the draft list for the
            // period. A customer with only a draft in the range is therefore excluded just like
            // one with an invoice.
            SqlCommandHelper.AddTableColumnName(strbQuery, "OCRD", "CardCode");
            strbQuery.Append(" NOT IN ( ");
            strbQuery.Append(GetCustomersHaving3PLInvoices(fromDate, toDate, cultureInfo));
            strbQuery.Append(" ) ");

            strbQuery.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(strbQuery, "OCRD", "CardCode");
            strbQuery.Append(" NOT IN ( ");
            strbQuery.Append(GetCustomersHaving3PLInvoiceDrafts(fromDate, toDate, cultureInfo));
            strbQuery.Append(" ) ");

            strbQuery.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(strbQuery, "OCRD", "CardType");
            strbQuery.AppendFormat(" = {0} ", SqlCommandHelper.FormatAndEscapeColumnValue("C", cultureInfo));

            // The last IN subquery keeps only cards that some OCRD row names in U_TORDENIA_LBPA.
            // DISTINCT there only shortens the list and does not change which customers match.
            strbQuery.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(strbQuery, "OCRD", "CardCode");
            strbQuery.Append(" IN ( ");
            strbQuery.Append("SELECT DISTINCT ");
            SqlCommandHelper.AddTableColumnName(strbQuery, "OCRD", "U_TORDENIA_LBPA");
            strbQuery.Append(" FROM ");
            strbQuery.Append(SqlCommandHelper.EscapeTableName("OCRD"));
            strbQuery.Append(" ) ");
            return strbQuery.ToString();
        }

        internal static string GetQueryBusinessPartnersForLinked(Collection<string> cardCodes,
            CultureInfo cultureInfo)
        {
            // Performs the reverse lookup from linked partner to the partners that point to it: it
            // returns the card codes of partners whose U_TORDENIA_LBPA is one of the given codes.
            // For example, if A and B both carry X, passing X yields A and B. The goods-receipt
            // count uses this statement as an IN subquery, so it selects a single column.
            StringBuilder strbQuery = new StringBuilder();
            strbQuery.Append("SELECT ");
            SqlCommandHelper.AddTableColumnName(strbQuery, "OCRD", "CardCode");
            strbQuery.Append(" FROM ");
            strbQuery.Append(SqlCommandHelper.EscapeTableName("OCRD"));
            strbQuery.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(strbQuery, "OCRD", "U_TORDENIA_LBPA");
            strbQuery.Append(" IN (");
            strbQuery.Append(SqlCommandHelper.FormatAndEscapeColumnValue(cardCodes, cultureInfo));
            strbQuery.Append(")");
            return strbQuery.ToString();
        }

        /// <summary>
        /// Counts goods receipts per linked partner (U_TORDENIA_LBPA) of the receipt's business partner
        /// within the inclusive date range. The IS NOT NULL condition drops receipts whose partner
        /// has no link, so the LEFT JOIN yields only linked rows.
        /// </summary>
        internal static string GetQueryGoodsReceiptsPerCustomers(DateTime fromDate, DateTime toDate,
            Collection<string> customerCodes, bool isFor3PL, CultureInfo cultureInfo)
        {
            // Each result row is a linked partner code with the number of matching OPDN rows, in a
            // column aliased Count.
            StringBuilder strbQuery = new StringBuilder();
            strbQuery.Append("SELECT ");
            SqlCommandHelper.AddTableColumnName(strbQuery, "OCRD", "U_TORDENIA_LBPA");
            strbQuery.Append(", COUNT(1) as Count");
            strbQuery.Append(" FROM ");
            strbQuery.Append(SqlCommandHelper.EscapeTableName("OPDN"));
            strbQuery.Append(" LEFT JOIN ");
            strbQuery.Append(SqlCommandHelper.EscapeTableName("OCRD"));
            strbQuery.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(strbQuery, "OCRD", "CardCode");
            strbQuery.Append(" = ");
            SqlCommandHelper.AddTableColumnName(strbQuery, "OPDN", "CardCode");
            strbQuery.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(strbQuery, "OCRD", "U_TORDENIA_LBPA");
            strbQuery.Append(" IS NOT NULL ");
            strbQuery.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(strbQuery, "OPDN", "DocDate");
            strbQuery.AppendFormat(" >= {0} ",
                                   SqlCommandHelper.FormatAndEscapeColumnValue(fromDate.Date, cultureInfo));
            strbQuery.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(strbQuery, "OPDN", "DocDate");
            strbQuery.AppendFormat(" <= {0} ",
                                   SqlCommandHelper.FormatAndEscapeColumnValue(toDate.Date, cultureInfo));

            // When codes are given, a receipt counts only if its own partner links to one of them,
            // which the nested partner query checks. For example, with codes {X}, where A and B
            // link to X, three receipts for A and two for B give one row: X with 5. A null or
            // empty collection skips this filter and counts receipts for every linked partner.
            if (customerCodes != null && customerCodes.Count > 0)
            {
                strbQuery.Append(" AND ");
                SqlCommandHelper.AddTableColumnName(strbQuery, "OPDN", "CardCode");
                strbQuery.Append(" IN (");
                strbQuery.Append(GetQueryBusinessPartnersForLinked(customerCodes, cultureInfo));
                strbQuery.Append(")");
            }

            // Without isFor3PL, receipts are counted whatever U_TORDENIA_EX3P holds.
            if (isFor3PL)
            {
                strbQuery.Append(" AND ");
                SqlCommandHelper.AddTableColumnName(strbQuery, "OPDN", "U_TORDENIA_EX3P");
                // In SQL a null U_TORDENIA_EX3P makes this comparison unknown, so receipts with no
                // value are excluded along with those marked 'Y'.
                strbQuery.Append(" <> 'Y'");
            }
            // Grouping by the linked code merges the receipts of all partners that share one link
            // into a single count.
            strbQuery.Append(" GROUP BY ");
            SqlCommandHelper.AddTableColumnName(strbQuery, "OCRD", "U_TORDENIA_LBPA");
            return strbQuery.ToString();
        }
    }
}
