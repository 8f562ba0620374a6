/*
 * Builds the text of SQL queries for the Logex data layer. The queries read open sales order and
 * invoice lines, a business partner, whether a table exists, user queries in a category, candidate
 * pick-list destination locations, pick list headers and lines, and move order headers. Each
 * method is static and stateless: it takes a new query builder from the DbTool (or a
 * StringBuilder), appends fragments in order, and returns the result, so calls can come in any
 * order. Optional arguments add WHERE filters only when they carry a value. Some methods return
 * the finished string; others return the DbQueryBuilder itself.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors;

namespace Fensanix.Sbo.Logex.Data
{
    #region public class SboCommands

    public static partial class SboCommands
    {
        #region public static string GetQueryGetOpenSalesInvoiceLine(int salesInvoiceDocEntry, string itemCode, string cardCode, DbTool dbTool)

        /// <summary>
        /// Returns DocEntry, CardCode and CardName for each line of the given invoice whose
        /// ItemCode matches, joined to its OINV header. Only headers with isIns = 'Y' and
        /// InvntSttus = 'O' qualify. Two lines with the same item on one invoice give two rows, so
        /// callers see duplicates rather than one merged row. No rows means the item is not on an
        /// invoice in that state.
        /// </summary>
        public static string GetQueryGetOpenSalesInvoiceLine(int salesInvoiceDocEntry, string itemCode, string cardCode, DbTool dbTool)
        {
            // A new builder is taken on every call, so no text carries over between queries.
            DbQueryBuilder dbQueryBuilder = dbTool.GetQueryBuilder();
            // String arguments go through AsString, while the integer document entry is appended
            // as the number itself. The join on DocEntry ties each INV1 line to the OINV header
            // whose status columns are tested.
            dbQueryBuilder.Append("SELECT ", dbQueryBuilder.AsIdentifier("INV1", "DocEntry"), ", ", dbQueryBuilder.AsIdentifier("OINV", "CardCode"), ", ", dbQueryBuilder.AsIdentifier("OINV", "CardName"), @"
 FROM ", dbQueryBuilder.AsIdentifier("INV1"), @"
 INNER JOIN ", dbQueryBuilder.AsIdentifier("OINV"), " ON ", dbQueryBuilder.AsIdentifier("OINV", "DocEntry"), " = ", dbQueryBuilder.AsIdentifier("INV1", "DocEntry"), @"
 WHERE ", dbQueryBuilder.AsIdentifier("INV1", "ItemCode"), " = ", dbQueryBuilder.AsString(itemCode), " AND ", dbQueryBuilder.AsIdentifier("INV1", "DocEntry"), " = ", salesInvoiceDocEntry, " AND ", dbQueryBuilder.AsIdentifier("OINV", "isIns"), " = ", dbQueryBuilder.AsString("Y"), " AND ", dbQueryBuilder.AsIdentifier("OINV", "InvntSttus"), " = ", dbQueryBuilder.AsString("O"));
            // A null or empty cardCode adds no partner filter, so the query matches any customer.
            // For example, "C001" adds AND OINV.CardCode = 'C001'.
            if (!String.IsNullOrEmpty(cardCode))
            {
                dbQueryBuilder.Append(" AND ", dbQueryBuilder.AsIdentifier("OINV", "CardCode"), " = ", dbQueryBuilder.AsString(cardCode));
            }
            // ToString returns everything appended so far, including the optional partner filter.
            return dbQueryBuilder.ToString();
        }

        #endregion

        #region public static string GetQueryGetBusinessPartner(string cardCode, CultureInfo cultureDatabase)

        /// <summary>
        /// Gets the query get business partner.
        /// </summary>
        /// <param name="cardCode">The card code.</param>
        /// <param name="cultureDatabase"></param>
        /// <returns>System.String.</returns>
        public static string GetQueryGetBusinessPartner(string cardCode, CultureInfo cultureDatabase)
        {
            // This query uses a plain StringBuilder with SqlCommandHelper escaping instead of a
            // DbTool builder. Value formatting therefore depends on the cultureDatabase passed in,
            // not on a DbTool's culture.
            StringBuilder query = new StringBuilder();

            query.Append("SELECT ");

            // AddTableColumnName writes a table-qualified column for each selected field. The
            // selected fields are CardCode, CardName and CardType of OCRD.
            query.AddTableColumnName("OCRD", "CardCode");
            query.Append(", ");
            query.AddTableColumnName("OCRD", "CardName");
            query.Append(", ");
            query.AddTableColumnName("OCRD", "CardType");

            query.Append(" FROM ");
            // The table name is escaped separately from the qualified column names written by
            // AddTableColumnName.
            query.Append(SqlCommandHelper.EscapeTableName("OCRD"));
            query.Append(" WHERE ");
            query.AddTableColumnName("OCRD", "CardCode");
            query.Append(" = ");
            // The card code is formatted and escaped for the given culture before being compared.
            // The query returns no rows when no partner has that code.
            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(cardCode, cultureDatabase));

            return query.ToString();
        }
        #endregion

        #region internal static string GetQueryGetOpenSalesOrderLineWithLockedQuantity(int salesOrderDocEntry, string itemCode, DbTool dbTool)

        /// <summary>
        /// Gets the query get open sales order line with locked quantity.
        /// </summary>
        /// <param name="salesOrderDocEntry">The sales order doc entry.</param>
        /// <param name="itemCode">The item code.</param>
        /// <param name="dbTool">dbTool</param>
        /// <returns></returns>
        internal static string GetQueryGetOpenSalesOrderLineWithLockedQuantity(int salesOrderDocEntry, string itemCode, DbTool dbTool)
        {
            // Builds the query returning each open line of the item on the sales order, together
            // with its summed TORDENIA_INLD quantity.
            var dbQueryBuilder = dbTool.GetQueryBuilder();
            // The LEFT JOIN keeps order lines with no TORDENIA_INLD rows, and IFNULL turns their null
            // SUM into 0. GROUP BY gives one row per line, with the summed TORDENIA_INLD quantity next
            // to the open quantity. Matching on BaseType = ObjType keeps rows that point at
            // another document type with the same entry and line from being counted.
            dbQueryBuilder.Append("SELECT ", dbQueryBuilder.AsIdentifier("RDR1", "OpenInvQty"), ", ",
                dbQueryBuilder.AsIdentifier("RDR1", "LineNum"), ", ", dbQueryBuilder.IFNULL, "( SUM( ",
                dbQueryBuilder.AsIdentifier("TORDENIA_INLD", "Quantity"),
                " ), 0 ) AS ", dbQueryBuilder.AsIdentifier("Quantity"), @"
 FROM ", dbQueryBuilder.AsIdentifier("RDR1"), @"
 LEFT JOIN ", dbQueryBuilder.AsIdentifier("TORDENIA_INLD"), " ON ",
                dbQueryBuilder.AsIdentifier("TORDENIA_INLD", "BaseEntry"), " = ", dbQueryBuilder.AsIdentifier("RDR1", "DocEntry"), " AND ",
                dbQueryBuilder.AsIdentifier("TORDENIA_INLD", "BaseLine"), " = ", dbQueryBuilder.AsIdentifier("RDR1", "LineNum"),
                " AND ", dbQueryBuilder.AsIdentifier("TORDENIA_INLD", "BaseType"), " = ", dbQueryBuilder.AsIdentifier("RDR1", "ObjType"), @"
 WHERE ", dbQueryBuilder.AsIdentifier("RDR1", "ItemCode"), " = ", dbQueryBuilder.AsString(itemCode), " AND ", dbQueryBuilder.AsIdentifier("RDR1", "DocEntry"), " = ", salesOrderDocEntry, " AND ", dbQueryBuilder.AsIdentifier("RDR1", "LineStatus"), " = ", dbQueryBuilder.AsString("O"), @"
 GROUP BY ", dbQueryBuilder.AsIdentifier("RDR1", "OpenInvQty"), ", ", dbQueryBuilder.AsIdentifier("RDR1", "LineNum"));
            // Worked case: a line with OpenInvQty 10 and two TORDENIA_INLD rows of 3 and 4 yields
            // one row with Quantity 7. A line with no such rows yields Quantity 0. A line that is
            // not open (LineStatus other than 'O') yields no row.
            return dbQueryBuilder.ToString();
        }

        #endregion

        #region internal static string GetQueryGetOpenSalesInvoiceLineWithLockedQuantity(int salesInvoiceDocEntry, string itemCode, DbTool dbTool)

        /// <summary>
        /// Gets the query get open sales invoice line with locked quantity.
        /// </summary>
        /// <param name="salesInvoiceDocEntry">The sales invoice doc entry.</param>
        /// <param name="itemCode">The item code.</param>
        /// <param name="dbTool">dbTool</param>
        /// <returns></returns>
        internal static string GetQueryGetOpenSalesInvoiceLineWithLockedQuantity(int salesInvoiceDocEntry, string itemCode, DbTool dbTool)
        {
            // Unlike the order query, which tests the line's own LineStatus, this query tests the
            // OINV header's InvntSttus and isIns. Because those header columns are tested in
            // WHERE, a line whose header row is absent cannot pass the filter even though OINV is
            // joined with LEFT JOIN.
            var dbQueryBuilder = dbTool.GetQueryBuilder();
            // This is the same shape as the sales order query, but for invoice lines. Lines with
            // no TORDENIA_INLD rows report 0.
            dbQueryBuilder.Append("SELECT ", dbQueryBuilder.AsIdentifier("INV1", "OpenInvQty"), ", ",
                dbQueryBuilder.AsIdentifier("INV1", "LineNum"), ", ", dbQueryBuilder.IFNULL, "( SUM(", dbQueryBuilder.AsIdentifier("TORDENIA_INLD", "Quantity"),
                " ), 0 ) AS ", dbQueryBuilder.AsIdentifier("Quantity"), @"
 FROM ", dbQueryBuilder.AsIdentifier("INV1"), @"
 LEFT JOIN ", dbQueryBuilder.AsIdentifier("TORDENIA_INLD"), " ON ", dbQueryBuilder.AsIdentifier("TORDENIA_INLD", "BaseEntry"), " = ",
                dbQueryBuilder.AsIdentifier("INV1", "DocEntry"), " AND ", dbQueryBuilder.AsIdentifier("TORDENIA_INLD", "BaseLine"), " = ", dbQueryBuilder.AsIdentifier("INV1", "LineNum"), " AND ", dbQueryBuilder.AsIdentifier("TORDENIA_INLD", "BaseType"), " = ", dbQueryBuilder.AsIdentifier("INV1", "ObjType"), @"
 LEFT JOIN ", dbQueryBuilder.AsIdentifier("OINV"), " ON ", dbQueryBuilder.AsIdentifier("OINV", "DocEntry"), " = ", dbQueryBuilder.AsIdentifier("INV1", "DocEntry"), @"
 WHERE ", dbQueryBuilder.AsIdentifier("INV1", "ItemCode"), " = ", dbQueryBuilder.AsString(itemCode), " AND ",
                dbQueryBuilder.AsIdentifier("INV1", "DocEntry"), " = ", salesInvoiceDocEntry, " AND ", dbQueryBuilder.AsIdentifier("OINV", "InvntSttus"), " = ",
                dbQueryBuilder.AsString("O"), " AND ", dbQueryBuilder.AsIdentifier("OINV", "isIns"), " = ", dbQueryBuilder.AsString("Y"), @"
 GROUP BY ", dbQueryBuilder.AsIdentifier("INV1", "OpenInvQty"), ", ",
                dbQueryBuilder.AsIdentifier("INV1", "LineNum"));
            // The returned rows carry OpenInvQty, LineNum and the summed Quantity, grouped per
            // invoice line.
            return dbQueryBuilder.ToString();
        }

        #endregion
        #region public static string GetTableExistsQuery(string tableName, DbTool dbTool)

        /// <summary>
        /// Gets the query that allows you to determine if the given table exists in the database.
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="dbTool"></param>
        /// <returns>Returns the query that counts the tables with the given name in the database.</returns>
        public static string GetTableExistsQuery(string tableName, DbTool dbTool)
        {
            // The result is a single count. A value above 0 means a table of that name was found.
            var queryBuilder = dbTool.GetQueryBuilder();
            // The branch is needed because HANA keeps its catalogue in SYS.TABLES, while the other
            // path reads information_schema.tables.
            if (dbTool.DbServerType == DbServerType.HANA)
            { 
                // On HANA the count is limited to the current schema, so a same-named table in
                // another schema is not counted.
                queryBuilder.Append("SELECT COUNT(*) FROM SYS.TABLES WHERE SCHEMA_NAME = CURRENT_SCHEMA AND TABLE_NAME = ", queryBuilder.AsString(tableName));
            }
            else
            {
                // This path has no schema filter, so tables of that name in any schema visible
                // through information_schema.tables are counted.
                queryBuilder.Append("SELECT Count(*) FROM information_schema.tables WHERE table_name = ", queryBuilder.AsString(tableName));
            }
            return queryBuilder.ToString();
        }

        #endregion

        #region public static string GetQueriesForMobileCustomization(DbTool dbTool, string categoryName)

        /// <summary>
        /// Gets the queries for mobile customization.
        /// </summary>
        /// <param name="dbTool">The database tool.</param>
        /// <param name="categoryName">Name of the category.</param>
        /// <returns>System.String.</returns>
        public static string GetQueriesForMobileCustomization(DbTool dbTool, string categoryName)
        {
            // Returns IntrnalKey, QName and QString from OUQR for the user queries whose category,
            // joined through OQCN, has the given CatName.
            var queryBuilder = dbTool.GetQueryBuilder();

            // Each fluent member appends its fragment and returns the builder, so the chain reads
            // left to right as the SQL. OUQR and OQCN are listed with a comma, and the join
            // condition QCategory = CategoryId sits in the WHERE clause.
            queryBuilder.
                Select.CRLF.EscTableColumnName("OUQR", "IntrnalKey").CRLF.
                Comma.EscTableColumnName("OUQR", "QName").CRLF.
                Comma.EscTableColumnName("OUQR", "QString").CRLF.
                From.CRLF.EscTableName("OUQR").CRLF.
                Comma.EscTableName("OQCN").CRLF.
                Where.CRLF.EscTableColumnName("OUQR", "QCategory").
                Eq.EscTableColumnName("OQCN", "CategoryId").CRLF.
                And.EscTableColumnName("OQCN", "CatName").
                Eq.AppendConstantValues(categoryName);

            // The builder converts implicitly to the finished SQL text.
            return queryBuilder;
        }

        #endregion
        #region GetQueryGetAllDestinationsForPickList
        /// <summary>
        /// Shorthand with no SBO warehouse list and no dock restriction. It passes null and false
        /// to the full overload.
        /// </summary>
        public static string GetQueryGetAllDestinationsForPickList(string warehouseCode, DbTool dbTool)
        {
            return GetQueryGetAllDestinationsForPickList(warehouseCode, null, false, dbTool);
        }

        /// <summary>
        /// Shorthand that keeps the SBO warehouse filter but does not restrict results to docks.
        /// </summary>
        public static string GetQueryGetAllDestinationsForPickList(string warehouseCode, IList<string> sboWarehouses, DbTool dbTool)
        {
            return GetQueryGetAllDestinationsForPickList(warehouseCode, sboWarehouses, false, dbTool);
        }

        /// <summary>
        /// Returns Code and Name of TORDENIA_OSEL locations that can be picking destinations.
        /// onlyDocks adds a join to TORDENIA_OSDO. warehouseCode and sboWarehouses narrow the
        /// result when supplied.
        /// </summary>
        public static string GetQueryGetAllDestinationsForPickList(string warehouseCode,IList<string> sboWarehouses, bool onlyDocks, DbTool dbTool)
        {
            // Tables are joined in a fixed order: the optional dock join comes before the
            // warehouse joins, and the WHERE clause follows all joins.
            var queryBuilder = dbTool.GetQueryBuilder();
            queryBuilder.Append("SELECT ");
            queryBuilder.AddTableColumnName("TORDENIA_OSEL", "Code");
            queryBuilder.Append(", ");
            queryBuilder.AddTableColumnName("TORDENIA_OSEL", "Name");
            queryBuilder.Append(@" FROM ");
            // The builder's WITH_NOLOCK fragment is appended after each table name in this query.
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSEL"), queryBuilder.WITH_NOLOCK);

            // The inner join keeps only locations that also have a TORDENIA_OSDO row with the same
            // code.
            if (onlyDocks)
            {
                queryBuilder.AppendFormat("\r\n INNER JOIN {0}",SqlCommandHelper.EscapeTableName("TORDENIA_OSDO"));
                queryBuilder.Append(queryBuilder.WITH_NOLOCK);
                queryBuilder.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSDO", "Code"),SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSEL", "Code"));
            }

           // This inner join drops locations whose TordeniaWhsCode has no matching TORDENIA_OSWH
           // row. The resulting OSWH row supplies the SboWhsCode used by the next join and by the
           // IN filter.
           queryBuilder.AppendFormat("\r\n INNER JOIN {0}", SqlCommandHelper.EscapeTableName("TORDENIA_OSWH"));
            queryBuilder.Append(queryBuilder.WITH_NOLOCK);
            queryBuilder.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSWH", "Code"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSEL", "TordeniaWhsCode"));

            // This is an inner join with the U_TORDENIA_IMBP = 'Y' test inside the ON clause. Locations
            // whose SBO warehouse does not have that flag are dropped.
            queryBuilder.Append(@"
 INNER JOIN ");
            // The 'Y' in this join is formatted with InvariantCulture, while the WHERE values
            // below use dbTool.CultureInfo.
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("OWHS"), queryBuilder.WITH_NOLOCK);
            queryBuilder.Append(" ON ");
            queryBuilder.AddTableColumnName("OWHS", "WhsCode");
            queryBuilder.Append(" = ");
            queryBuilder.AddTableColumnName("TORDENIA_OSWH", "SboWhsCode");
            queryBuilder.Append("\r\n AND ");
            queryBuilder.AddTableColumnName("OWHS", "U_TORDENIA_IMBP");
            queryBuilder.Append(" = ");
            queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue("Y", CultureInfo.InvariantCulture));

            // This is a LEFT JOIN, so locations without a TORDENIA_OSSL row are still returned.
            queryBuilder.Append(" LEFT JOIN ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSSL"), queryBuilder.WITH_NOLOCK);
            queryBuilder.Append(" ON ");
            queryBuilder.AddTableColumnName("TORDENIA_OSSL", "Code");
            queryBuilder.Append(" = ");
            queryBuilder.AddTableColumnName("TORDENIA_OSEL", "Code");


            // IsDestinationForPicking, IsActive and TordeniaWhsCode are written without a table
            // name. The database resolves them among the joined tables.
            queryBuilder.Append(@" WHERE ");
            queryBuilder.Append(SqlCommandHelper.EscapeColumnName("IsDestinationForPicking"));
            queryBuilder.Append(" = ");
            queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue("Y",dbTool.CultureInfo));
            // The parentheses are needed because AND binds tighter than OR. Without them, a row
            // with IsActive NULL would pass whatever its IsDestinationForPicking value. With them,
            // IsDestinationForPicking = 'Y' and IsActive NULL passes, while IsActive 'N' fails.
            queryBuilder.Append(" AND (");
            queryBuilder.Append(SqlCommandHelper.EscapeColumnName("IsActive"));
            queryBuilder.Append(" = ");
            queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue("Y", dbTool.CultureInfo));
            queryBuilder.Append(" OR ");
            queryBuilder.Append(SqlCommandHelper.EscapeColumnName("IsActive"));
            queryBuilder.Append(" IS NULL ) ");

            // A null or empty warehouseCode leaves locations of every Tordenia warehouse in the
            // result.
            if (!String.IsNullOrEmpty(warehouseCode))
            {
                queryBuilder.Append(" AND ");
                queryBuilder.Append(SqlCommandHelper.EscapeColumnName("TordeniaWhsCode"));
                queryBuilder.Append(" = ");
                queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(warehouseCode, dbTool.CultureInfo));
            }

            // A null or empty list adds nothing. Otherwise the whole list is formatted into one IN
            // clause; for example, "01" and "02" give SboWhsCode IN ( '01', '02' ).
            if (sboWarehouses != null && sboWarehouses.Count > 0)
            {
                queryBuilder.AppendFormat("\r\n AND {0} IN ( {1} )", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSWH", "SboWhsCode"),
                    SqlCommandHelper.FormatAndEscapeColumnValue(sboWarehouses, dbTool.CultureInfo));
            }

            // The builder's text is returned as a string, unlike the header and line queries
            // below, which return the builder.
            return queryBuilder.ToString();
        }

        #endregion
        #region public static string GetQueryGetAllDestinationsForPickListForProduction(string warehouseCode, IList<string> sboWarehouses, DbTool dbTool)

        /// <summary>
        /// Returns the distinct destinations used as pick-to or input locations by TORDENIA_OSPL rows.
        /// </summary>
        public static string GetQueryGetAllDestinationsForPickListForProduction(string warehouseCode, IList<string> sboWarehouses, DbTool dbTool)
        {
            // Unlike the pick-list overloads, this query does not test IsDestinationForPicking. It
            // keeps only locations referenced by TORDENIA_OSPL rows, requires a TORDENIA_OSSL row
            // through an inner join, and accepts IsActive = 'Y' only, so NULL is excluded.
            var queryBuilder = dbTool.GetQueryBuilder();
            // DISTINCT is needed because one location can match several TORDENIA_OSPL rows through the
            // join below.
            queryBuilder.Append(@"SELECT DISTINCT ", queryBuilder.AsIdentifier("TORDENIA_OSEL","Code"));
            queryBuilder.Append(@", ", queryBuilder.AsIdentifier("TORDENIA_OSEL", "Name"));
            queryBuilder.Append(@" FROM ", queryBuilder.AsIdentifier("TORDENIA_OSEL"));
            queryBuilder.Append(queryBuilder.WITH_NOLOCK);
            queryBuilder.Append(@"
 INNER JOIN ",queryBuilder.AsIdentifier("TORDENIA_OSPL"));
            queryBuilder.Append(queryBuilder.WITH_NOLOCK);
            // IFNULL takes PickToLocationCode and falls back to InputLocationCode only when the
            // former is null. A row with PickTo NULL and Input "L1" matches location L1. A row
            // with PickTo "L2" matches L2 even when its Input is set.
            queryBuilder.AppendFormat(" ON " + queryBuilder.IFNULL + "({0},{1}) = {2}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSPL", "PickToLocationCode"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSPL", "InputLocationCode"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSEL", "Code"));
            queryBuilder.Append(@"
 INNER JOIN ", queryBuilder.AsIdentifier("TORDENIA_OSWH"));
            queryBuilder.Append(queryBuilder.WITH_NOLOCK);
            queryBuilder.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSWH", "Code"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSEL", "TordeniaWhsCode"));
            queryBuilder.Append(@"
 INNER JOIN ", queryBuilder.AsIdentifier("OWHS"));
            queryBuilder.Append(queryBuilder.WITH_NOLOCK);
            queryBuilder.Append(" ON ", queryBuilder.AsIdentifier("OWHS", "WhsCode"));
            queryBuilder.Append(" = ", queryBuilder.AsIdentifier("TORDENIA_OSWH", "SboWhsCode"));
            // As in the non-production query, only SBO warehouses flagged U_TORDENIA_IMBP = 'Y'
            // are kept. Here the test sits in the ON clause of an inner join.
            queryBuilder.Append(@" AND ");
            queryBuilder.AddTableColumnName("OWHS", "U_TORDENIA_IMBP");
            queryBuilder.Append(" = ", queryBuilder.AsString("Y"));

            // This is an inner join, unlike the LEFT JOIN in the other overloads, so a location
            // without a TORDENIA_OSSL row is not returned here.
            queryBuilder.Append(@"
 INNER JOIN ", queryBuilder.AsIdentifier("TORDENIA_OSSL"));
            queryBuilder.Append(queryBuilder.WITH_NOLOCK);
            queryBuilder.Append(" ON ",queryBuilder.AsIdentifier("TORDENIA_OSSL","Code"));
            queryBuilder.Append(" = ", queryBuilder.AsIdentifier("TORDENIA_OSEL", "Code"));

            // Only 'Y' passes this test. A NULL IsActive fails it, whereas the other overloads
            // accept NULL.
            queryBuilder.Append("\r\n WHERE ", queryBuilder.AsIdentifier("IsActive"));
            queryBuilder.Append(" = ",queryBuilder.AsString("Y"));
            if (!String.IsNullOrEmpty(warehouseCode))
            {
                // An empty or null warehouseCode skips this filter, exactly as in the other
                // destination query.
                queryBuilder.Append(" AND ", queryBuilder.AsIdentifier("TordeniaWhsCode"));
                queryBuilder.Append(" = ", queryBuilder.AsString(warehouseCode));
            }
            if (sboWarehouses != null && sboWarehouses.Count > 0)
            {
                // The warehouse list is rendered by the builder's AsOwnType rather than by
                // SqlCommandHelper as in the other overload. A null or empty list skips the IN
                // filter.
                queryBuilder.AppendFormat(" AND {0} IN ( {1} )", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSWH", "SboWhsCode"), queryBuilder.AsOwnType(sboWarehouses));
            }

            return queryBuilder.ToString();
        }

        #endregion

        #region public static DbQueryBuilder GetPickListHeaderInfo(int? docEntry, TordeniaDocumentStatus? docStatus, string cardCode, int? priority, string destStorLocCode, TordeniaPickListStatus? pickListStatus, int? waveKey, string pickListType, DbTool dbTool)

        /// <summary>
        /// Gets the pick list header information.
        /// </summary>
        /// <param name="docEntry">The document entry.</param>
        /// <param name="docStatus">The document status.</param>
        /// <param name="cardCode">The card code.</param>
        /// <param name="priority">The priority.</param>
        /// <param name="destStorLocCode">The dest stor loc code.</param>
        /// <param name="pickListStatus">The pick list status.</param>
        /// <param name="waveKey">The wave key</param>
        /// <param name="pickListType">Pick List Type from Shipping Type</param>
        /// <param name="dbTool">The database tool.</param>
        /// <returns>DbQueryBuilder.</returns>
        public static DbQueryBuilder GetPickListHeaderInfo(int? docEntry, TordeniaDocumentStatus? docStatus, string cardCode, int? priority, string destStorLocCode, TordeniaPickListStatus? pickListStatus, int? waveKey, string pickListType, DbTool dbTool)
        {
            // Reads TORDENIA_PLHE headers. Every argument except dbTool is optional, and each
            // non-null or non-empty value adds one equality filter. With no filters the query
            // returns all headers, ordered by DocEntry.
            DbQueryBuilder dbQueryBuilder = dbTool.GetQueryBuilder();
            // Version is selected through HashMD5 and aliased back to Version, so the caller
            // receives a hash of the column rather than its raw value. "1 = 1" lets every optional
            // filter start with AND, whichever filters are present.
            dbQueryBuilder.Select.EscColumnName("DocEntry").Comma.HashMD5("Version", "Version").Comma.EscColumnName("WaveKey").Comma.EscColumnName("PickListType").Comma.EscColumnName("Priority").Comma.EscColumnName("DocStatus").Comma.EscColumnName("PickListStatus").Comma.EscColumnName("CardCode").Comma.EscColumnName("ShipToCode").Comma.EscColumnName("DestStorLocCode").Comma.EscColumnName("PickPackRemarks").CRLF.From.EscTableName("TORDENIA_PLHE").Where.Append("1 = 1");
            if (docEntry.HasValue)
            {
                dbQueryBuilder.CRLF.And.EscColumnName("DocEntry").Eq.AppendConstantValues(docEntry.Value);
            }
            if (docStatus.HasValue)
            {
                // Enum values are mapped to their stored column values by the matching convertor
                // before being appended as constants.
                dbQueryBuilder.CRLF.And.EscColumnName("DocStatus").Eq.AppendConstantValues(TordeniaDocumentStatusConvertor.Me.ConvertBOPropertyToColumn(docStatus.Value));
            }
            if (!String.IsNullOrEmpty(cardCode))
            {
                dbQueryBuilder.CRLF.And.EscColumnName("CardCode").Eq.AppendConstantValues(cardCode);
            }
            if (!String.IsNullOrEmpty(destStorLocCode))
            {
                dbQueryBuilder.CRLF.And.EscColumnName("DestStorLocCode").Eq.AppendConstantValues(destStorLocCode);
            }
            if (pickListStatus.HasValue)
            {
                dbQueryBuilder.CRLF.And.EscColumnName("PickListStatus").Eq.AppendConstantValues(TordeniaPickListStatusConvertor.Me.ConvertBOPropertyToColumn(pickListStatus.Value));
            }
            if (!String.IsNullOrEmpty(pickListType))
            {
                // A null or empty pickListType adds no filter, the same rule as cardCode and
                // destStorLocCode.
                dbQueryBuilder.CRLF.And.EscColumnName("PickListType").Eq.AppendConstantValues(pickListType);
            }
            if (priority.HasValue)
            {
                dbQueryBuilder.CRLF.And.EscColumnName("Priority").Eq.AppendConstantValues(priority.Value);
            }
            if (waveKey.HasValue)
            {
                dbQueryBuilder.CRLF.And.EscColumnName("WaveKey").Eq.AppendConstantValues(waveKey.Value);
            }
            // The builder itself is returned with ORDER BY appended, so a caller can still treat
            // it as a DbQueryBuilder.
            return dbQueryBuilder.CRLF.OrderBy.EscColumnName("DocEntry");
        }

        #endregion

        #region public static DbQueryBuilder GetPickListLineInfo(int docEntry, int? lineNum, TordeniaDocumentLineStatus? lineStatus, string itemCode, string storLocCode, int? logUnitIdentKey, string sSCC, string qualityStatusCode, TordeniaPickListStatus? pickListLineStatus, int? itemTransactionalInfoKey, string batchNumber, DbTool dbTool)

        /// <summary>
        /// Gets the pick list line information.
        /// </summary>
        /// <param name="docEntry">The document entry.</param>
        /// <param name="lineNum">The line number.</param>
        /// <param name="lineStatus">The line status.</param>
        /// <param name="itemCode">The item code.</param>
        /// <param name="storLocCode">The stor loc code.</param>
        /// <param name="logUnitIdentKey">The log unit ident key.</param>
        /// <param name="sSCC">The sscc.</param>
        /// <param name="qualityStatusCode">The quality status code.</param>
        /// <param name="pickListLineStatus">The pick list line status.</param>
        /// <param name="itemTransactionalInfoKey">The item transactional info key.</param>
        /// <param name="batchNumber">The batch number.</param>
        /// <param name="dbTool">The database tool.</param>
        /// <returns>DbQueryBuilder.</returns>
        public static DbQueryBuilder GetPickListLineInfo(int docEntry, int? lineNum, TordeniaDocumentLineStatus? lineStatus, string itemCode, string storLocCode, int? logUnitIdentKey, string sSCC, string qualityStatusCode, TordeniaPickListStatus? pickListLineStatus, int? itemTransactionalInfoKey, string batchNumber, DbTool dbTool)
        {
            // Reads TORDENIA_PLLI lines of one pick list, given by the required docEntry, with
            // optional filters on the other arguments. Lines are ordered by DocEntry and LineNum.
            DbQueryBuilder dbQueryBuilder = dbTool.GetQueryBuilder();
            // TORDENIA_LUID and TORDENIA_ITRI are left-joined, so lines without a logistic unit or
            // transactional info still appear with null SSCC, BatchNumber and BestBeforeDate. The
            // docEntry filter is the only unconditional WHERE term, so later filters join with
            // AND.
            dbQueryBuilder.Select.EscTableColumnName("TORDENIA_PLLI", "DocEntry").Comma.EscTableColumnName("TORDENIA_PLLI", "LineNum").Comma.HashMD5("TORDENIA_PLLI", "Version", "Version").Comma.EscTableColumnName("TORDENIA_PLLI", "LineStatus").Comma.EscTableColumnName("TORDENIA_PLLI", "PickListLineStatus").Comma.EscTableColumnName("TORDENIA_PLLI", "ItemCode").Comma.EscTableColumnName("TORDENIA_PLLI", "StorLocCode").Comma.EscTableColumnName("TORDENIA_PLLI", "QualityStatusCode").Comma.EscTableColumnName("TORDENIA_PLLI", "LogUnitIdentKey").Comma.EscTableColumnName("TORDENIA_LUID", "SSCC").Comma.EscTableColumnName("TORDENIA_PLLI", "ItemTransactionalInfoKey").Comma.EscTableColumnName("TORDENIA_ITRI", "BatchNumber").Comma.EscTableColumnName("TORDENIA_ITRI", "BestBeforeDate").Comma.EscTableColumnName("TORDENIA_PLLI", "Quantity").Comma.EscTableColumnName("TORDENIA_PLLI", "OpenQty").Comma.EscTableColumnName("TORDENIA_PLLI", "QtyPicked").Comma.EscTableColumnName("TORDENIA_PLLI", "QtyPacked").Comma.EscTableColumnName("TORDENIA_PLLI", "Uom").Comma.EscTableColumnName("TORDENIA_PLLI", "QuantityPerUom").Comma.EscTableColumnName("TORDENIA_PLLI", "QuantityUom2").Comma.EscTableColumnName("TORDENIA_PLLI", "OpenQtyUom2").Comma.EscTableColumnName("TORDENIA_PLLI", "QtyPickedUom2").Comma.EscTableColumnName("TORDENIA_PLLI", "QtyPackedUom2").Comma.EscTableColumnName("TORDENIA_PLLI", "Uom2").Comma.EscTableColumnName("TORDENIA_PLLI", "SentToWAS").CRLF.From.EscTableName("TORDENIA_PLLI").CRLF.LeftJoin.EscTableName("TORDENIA_LUID").On.EscTableColumnName("TORDENIA_PLLI", "LogUnitIdentKey").Eq.EscTableColumnName("TORDENIA_LUID", "InternalKey").CRLF.LeftJoin.EscTableName("TORDENIA_ITRI").On.EscTableColumnName("TORDENIA_PLLI", "ItemTransactionalInfoKey").Eq.EscTableColumnName("TORDENIA_ITRI", "InternalKey").CRLF.Where.EscTableColumnName("TORDENIA_PLLI", "DocEntry").Eq.AppendConstantValues(docEntry);
            if (lineNum.HasValue)
            {
                // LineNum is unqualified here, unlike the other filters. The database resolves it
                // among TORDENIA_PLLI and the joined tables.
                dbQueryBuilder.CRLF.And.EscColumnName("LineNum").Eq.AppendConstantValues(lineNum.Value);
            }
            if (lineStatus.HasValue)
            {
                // The line status goes through TordeniaDocumentLineStatusConvertor, while
                // pickListLineStatus below uses TordeniaPickListStatusConvertor.
                dbQueryBuilder.CRLF.And.EscTableColumnName("TORDENIA_PLLI", "LineStatus").Eq.AppendConstantValues(TordeniaDocumentLineStatusConvertor.Me.ConvertBOPropertyToColumn(lineStatus.Value));
            }
            // As in the header query, null or empty strings add no filter.
            if (!String.IsNullOrEmpty(itemCode))
            {
                dbQueryBuilder.CRLF.And.EscTableColumnName("TORDENIA_PLLI", "ItemCode").Eq.AppendConstantValues(itemCode);
            }
            if (!String.IsNullOrEmpty(storLocCode))
            {
                dbQueryBuilder.CRLF.And.EscTableColumnName("TORDENIA_PLLI", "StorLocCode").Eq.AppendConstantValues(storLocCode);
            }
            if (!String.IsNullOrEmpty(qualityStatusCode))
            {
                dbQueryBuilder.CRLF.And.EscTableColumnName("TORDENIA_PLLI", "QualityStatusCode").Eq.AppendConstantValues(qualityStatusCode);
            }
            if (pickListLineStatus.HasValue)
            {
                dbQueryBuilder.CRLF.And.EscTableColumnName("TORDENIA_PLLI", "PickListLineStatus").Eq.AppendConstantValues(TordeniaPickListStatusConvertor.Me.ConvertBOPropertyToColumn(pickListLineStatus.Value));
            }
            if (logUnitIdentKey.HasValue)
            {
                dbQueryBuilder.CRLF.And.EscTableColumnName("TORDENIA_PLLI", "LogUnitIdentKey").Eq.AppendConstantValues(logUnitIdentKey.Value);
            }
            else if (!String.IsNullOrEmpty(sSCC))
            {
                // The SSCC filter applies only when no logistic unit key is given, so a key always
                // takes precedence and a supplied SSCC is then ignored. Filtering on the
                // left-joined TORDENIA_LUID column drops lines that have no logistic unit.
                dbQueryBuilder.CRLF.And.EscTableColumnName("TORDENIA_LUID", "SSCC").Eq.AppendConstantValues(sSCC);
            }
            if (itemTransactionalInfoKey.HasValue)
            {
                dbQueryBuilder.CRLF.And.EscTableColumnName("TORDENIA_PLLI", "ItemTransactionalInfoKey").Eq.AppendConstantValues(itemTransactionalInfoKey.Value);
            }
            else if (!String.IsNullOrEmpty(batchNumber))
            {
                // Likewise, the batch number applies only when no transactional info key is given.
                // Filtering on the left-joined TORDENIA_ITRI column drops lines that have no
                // transactional info.
                dbQueryBuilder.CRLF.And.EscTableColumnName("TORDENIA_ITRI", "BatchNumber").Eq.AppendConstantValues(batchNumber);
            }

            // Ordering by both DocEntry and LineNum keeps lines in line order within the single
            // pick list selected.
            return dbQueryBuilder.CRLF.OrderBy.EscTableColumnName("TORDENIA_PLLI", "DocEntry").Comma.EscTableColumnName("TORDENIA_PLLI", "LineNum");
        }

        #endregion

        #region public static DbQueryBuilder GetMoveOrderHeaders(DbTool dbTool, int? docEntry = null, TordeniaMoveOrderStatus? moveOrderStatus = null, DateTime? dueDate = null, int? priority = null, TordeniaMoveOrderType? moveOrderType = null, TordeniaMoveInOneTime? moveInOneTime = null, int? lockedBy = null, string fromTordeniaWhsCode = null, string toTordeniaWhsCode = null, string remarks = null, TordeniaDocumentStatus? docStatus = null, bool? canceled = null, int? userSign = null)

        /// <summary>
        /// Reads TORDENIA_MOHE move order headers. All filters are optional named arguments that
        /// default to null, and each one supplied adds an equality test. Calling with only dbTool
        /// returns every header, ordered by DocEntry.
        /// </summary>
        public static DbQueryBuilder GetMoveOrderHeaders(DbTool dbTool, int? docEntry = null,
            TordeniaMoveOrderStatus? moveOrderStatus = null, DateTime? dueDate = null, int? priority = null,
            TordeniaMoveOrderType? moveOrderType = null,
            TordeniaMoveInOneTime? moveInOneTime = null, int? lockedBy = null, string fromTordeniaWhsCode = null,
            string toTordeniaWhsCode = null, string remarks = null, TordeniaDocumentStatus? docStatus = null,
            bool? canceled = null, int? userSign = null)
        {
            // Version is again returned as an MD5 hash under the Version alias. "1 = 1" lets each
            // optional filter begin with And.
            var dbQueryBuilder = dbTool.GetQueryBuilder().Select.EscTableColumnName("TORDENIA_MOHE","DocEntry").Comma
                .HashMD5("TORDENIA_MOHE","Version", "Version").Comma
                .EscTableColumnName("TORDENIA_MOHE","MoveOrderStatus").Comma
                .EscTableColumnName("TORDENIA_MOHE","DueDate").Comma
                .EscTableColumnName("TORDENIA_MOHE","Priority").Comma
                .EscTableColumnName("TORDENIA_MOHE","MoveOrderType").Comma
                .EscTableColumnName("TORDENIA_MOHE","MoveLogUnitIn1Time").Comma
                .EscTableColumnName("TORDENIA_MOHE","LockedBy").Comma
                .EscTableColumnName("TORDENIA_MOHE","FromTordeniaWhsCode").Comma
                .EscTableColumnName("TORDENIA_MOHE","ToTordeniaWhsCode").Comma
                .EscTableColumnName("TORDENIA_MOHE","Remarks").Comma
                .EscTableColumnName("TORDENIA_MOHE","DocStatus").Comma
                .EscTableColumnName("TORDENIA_MOHE","Canceled").Comma
                .EscTableColumnName("TORDENIA_MOHE","UserSign").
                From.
                EscTableName("TORDENIA_MOHE").
                Where.Append("1 = 1");

            // These filters are appended without CRLF, unlike the pick list queries, so they stay
            // on the WHERE line of the SQL text.
            if (docEntry.HasValue)
            {
                dbQueryBuilder.And.EscTableColumnName("TORDENIA_MOHE", "DocEntry").Eq.AppendConstantValues(docEntry);
            }

            if (moveOrderStatus.HasValue)
            {
                // The nullable enum is passed to the convertor as it is; it is only reached when
                // HasValue is true.
                dbQueryBuilder.And.EscTableColumnName("TORDENIA_MOHE", "MoveOrderStatus").Eq.AppendConstantValues(TordeniaMoveOrderStatusConvertor.Me.ConvertBOPropertyToColumn(moveOrderStatus));
            }

            if (dueDate.HasValue)
            {
                dbQueryBuilder.And.EscTableColumnName("TORDENIA_MOHE", "DueDate").Eq.AppendConstantValues(dueDate);
            }

            if (priority.HasValue)
            {
                dbQueryBuilder.And.EscTableColumnName("TORDENIA_MOHE", "Priority").Eq.AppendConstantValues(priority);
            }

            if (moveOrderType.HasValue)
            {
                dbQueryBuilder.And.EscTableColumnName("TORDENIA_MOHE", "MoveOrderType").Eq.AppendConstantValues(TordeniaMoveOrderTypeConvertor.Me.ConvertBOPropertyToColumn(moveOrderType));
            }

            if (moveInOneTime.HasValue)
            {
                // The moveInOneTime argument is compared against the MoveLogUnitIn1Time column.
                dbQueryBuilder.And.EscTableColumnName("TORDENIA_MOHE", "MoveLogUnitIn1Time").Eq.AppendConstantValues(TordeniaMoveInOneTimeConvertor.Me.ConvertBOPropertyToColumn(moveInOneTime));
            }

            if (lockedBy.HasValue)
            {
                dbQueryBuilder.And.EscTableColumnName("TORDENIA_MOHE", "LockedBy").Eq.AppendConstantValues(lockedBy);
            }

            // The string filters here test only for null, so an empty string still adds a filter.
            // This differs from the IsNullOrEmpty checks in the other methods of this class.
            if (fromTordeniaWhsCode != null)
            {
                dbQueryBuilder.And.EscTableColumnName("TORDENIA_MOHE", "FromTordeniaWhsCode").Eq.AppendConstantValues(fromTordeniaWhsCode);
            }

            if (toTordeniaWhsCode != null)
            {
                dbQueryBuilder.And.EscTableColumnName("TORDENIA_MOHE", "ToTordeniaWhsCode").Eq.AppendConstantValues(toTordeniaWhsCode);
            }

            if (remarks != null)
            {
                dbQueryBuilder.And.EscTableColumnName("TORDENIA_MOHE", "Remarks").Eq.AppendConstantValues(remarks);
            }

            if (docStatus.HasValue)
            {
                // DocStatus uses the same convertor as the pick list header query.
                dbQueryBuilder.And.EscTableColumnName("TORDENIA_MOHE", "DocStatus").Eq.AppendConstantValues(TordeniaDocumentStatusConvertor.Me.ConvertBOPropertyToColumn(docStatus));
            }

            if (canceled.HasValue)
            {
                dbQueryBuilder.And.EscTableColumnName("TORDENIA_MOHE", "Canceled").Eq.AppendConstantValues(canceled);
            }

            if (userSign.HasValue)
            {
                dbQueryBuilder.And.EscTableColumnName("TORDENIA_MOHE","UserSign").Eq.AppendConstantValues(userSign);
            }
            
            // DocEntry is the only ordering key, so headers come back in document order.
            return dbQueryBuilder.OrderBy.EscTableColumnName("TORDENIA_MOHE", "DocEntry");
        }
        #endregion
    }
    #endregion
}
