/*
 * Builds SQL text for lookup lists, a location search tree, location-type lists and serial-number
 * queries; each method only returns a query string and executes nothing. Most methods follow one
 * pattern: a column list, a FROM clause, optional filters chained by a WHERE-then-AND toggle, and
 * an ORDER BY. Some methods use a plain StringBuilder with SqlCommandHelper escaping, while others
 * get a DbQueryBuilder from the DbTool so that server-specific parts such as the lock hint or
 * dialect translation can be written. On HANA the search-tree method returns two statements: a
 * procedure call through its out parameter and a SELECT that reads a table the SELECT itself does
 * not create, so callers run the out statement first.
 */
using System;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.WinGui;

namespace Fensanix.Sbo.Logex.Gui
{
    internal partial class SboCommands
    {
        #region Lookup
        /// <summary>
        /// Gets the query search tree view.
        /// </summary>
        /// <param name="searchCriterium">The search criterium.</param>
        /// <param name="preQueryForHana">Out param for Pre-Query of select.</param>
        /// <returns></returns>
        internal static string GetQuerySearchTreeView(string searchCriterium, out string preQueryForHana, DbTool dbTool, bool onlySame)
        {
            // The server type picks between two unrelated query shapes: a stored-procedure call
            // plus a SELECT on HANA, or one self-contained recursive CTE elsewhere.
            bool isHana = dbTool.DbServerType == DbServerType.HANA;
            // Stays null on every non-HANA server, so callers must check it before trying to run a
            // pre-query.
            preQueryForHana = null;

            DbQueryBuilder dbsBuilder = dbTool.GetQueryBuilder();
            // The criterion is escaped once here and then spliced between hand-written quotes in
            // both branches, so neither branch escapes it again. The null-conditional call keeps a
            // null criterion null instead of throwing.
            searchCriterium = SqlCommandHelper.EscapeColumnValue(searchCriterium)?.ToString();

            if (isHana)
            {
                // On HANA the location hierarchy is not built inline; the procedure call is
                // captured as the pre-query text and the builder is then replaced.
                dbsBuilder.Append("CALL ", dbsBuilder.AsIdentifier("TORDENIA_SP_GetLocationSearchTreeInTmp"), "()");
                preQueryForHana = dbsBuilder.ToString();

                // A fresh builder is needed because the old one still holds the CALL text;
                // appending to it would put the procedure call in front of the SELECT.
                dbsBuilder = dbTool.GetQueryBuilder();
                // Rows whose Code equals the criterion exactly are tagged 0 so the final sort can
                // put them first.
                dbsBuilder.Append("SELECT \"TreeLabel\", \"PathLabel\", 0 AS \"OrderBy\" FROM " + dbsBuilder.AsIdentifier("TMP_LocationSearch"));
                dbsBuilder.Append(" WHERE \"Code\" = ");
                dbsBuilder.Append("'");
                dbsBuilder.Append(searchCriterium);
                dbsBuilder.Append("'");
                // When onlySame is false, a second branch adds every row whose label contains the
                // criterion, tagged 1. UNION only merges identical rows, and the tag differs, so a
                // location can appear twice: code "A1" named "Shelf" has label "Shelf ( A1 )",
                // which also matches '%A1%', giving one row with 0 and one with 1.
                if (!onlySame)
                {
                    dbsBuilder.Append(" UNION ");
                    dbsBuilder.Append("SELECT \"TreeLabel\", \"PathLabel\", 1 AS \"OrderBy\" FROM " + dbsBuilder.AsIdentifier("TMP_LocationSearch"));
                    dbsBuilder.Append(" WHERE \"TreeLabel\" LIKE ");
                    dbsBuilder.Append("'%");
                    dbsBuilder.Append(searchCriterium);
                    dbsBuilder.Append("%'");
                }
                // Sorting on the tag puts the exact match ahead of the partial matches; within
                // each group no order is set.
                dbsBuilder.Append(" ORDER BY \"OrderBy\" ");
            }
            else
            {
                // Non-HANA branch: a recursive CTE walks the hierarchy inside the same statement,
                // so no pre-query is produced.
                dbsBuilder.Append("WITH CTE ");
                dbsBuilder.Append("As ( ");
                dbsBuilder.Append("SELECT ");
                // Anchor member. PathSequence is converted to VARCHAR(MAX) because SQL Server
                // requires the anchor and recursive members of a recursive CTE to have matching
                // column types, and the recursive member converts its path the same way.
                dbsBuilder.Append("rootTree.TreeLabel, CONVERT(VARCHAR(MAX),rootTree.PathSequence) AS PathLabel , roottree.code");
                dbsBuilder.Append(" FROM ( ");
                dbsBuilder.Append("SELECT ");
                // The root label is "Name ( Code )" and the root path is "Code//"; a root named
                // "Hall" with code "H" yields the label "Hall ( H )" and the path "H//".
                dbsBuilder.Append(SqlCommandHelper.EscapeColumnName("Name"));
                dbsBuilder.Append(" + ' ( ' + ");
                dbsBuilder.Append(SqlCommandHelper.EscapeColumnName("Code"));
                dbsBuilder.Append(" + ' )' AS TreeLabel ");
                dbsBuilder.Append(", ");
                dbsBuilder.Append(SqlCommandHelper.EscapeColumnName("Code"));
                dbsBuilder.Append(" + '//' AS PathSequence ");
                dbsBuilder.Append(", ");
                dbsBuilder.Append(SqlCommandHelper.EscapeColumnName("Code"));
                dbsBuilder.Append(" FROM ");
                dbsBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSEL"));
                dbsBuilder.Append(" WHERE ");
                dbsBuilder.Append(SqlCommandHelper.EscapeColumnName("ParentCode"));
                // Only rows without a parent start the recursion. A location whose parent chain
                // never reaches a null parent, including any row in a parent cycle, is never
                // reached and so never appears.
                dbsBuilder.Append(" IS NULL ");// RootTree
                dbsBuilder.Append(") rootTree ");
                dbsBuilder.Append(" UNION ALL ");
                dbsBuilder.Append("SELECT ");
                // Recursive member: the child path is the parent's PathLabel followed by the
                // child's own "Code//". A child "R1" under root "H" therefore gets "H//R1//", and
                // a grandchild "B2" under it gets "H//R1//B2//".
                dbsBuilder.Append("subtree.TreeLabel, CONVERT(VARCHAR(MAX),subtree.PathLabel + subtree.PathSequence) AS PathLabel , subtree.code ");
                dbsBuilder.Append(" FROM ( ");
                dbsBuilder.Append("SELECT ");
                // The inner select joins each already-found row c to its children, taking
                // PathLabel from the parent row and building the child's label and path segment in
                // the same "Name ( Code )" and "Code//" forms as the roots.
                dbsBuilder.Append("child.Name + ' ( ' + child.code + ' )' AS TreeLabel, PathLabel, PathSequence = child.Code + '//' ,child.code ");
                dbsBuilder.Append(" FROM CTE c ");
                dbsBuilder.Append(" INNER JOIN ");
                dbsBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSEL"));
                dbsBuilder.Append(" child ON ");
                // Recursion stops at rows that have no children, so leaves end the walk.
                dbsBuilder.Append(" child.ParentCode = c.Code ");
                dbsBuilder.Append(") subTree ");
                dbsBuilder.Append(") ");
                // The outer query reads only from the finished CTE, so it can match a location at
                // any depth while still returning its full path from the root.
                dbsBuilder.Append("SELECT ");
                dbsBuilder.Append("TreeLabel, PathLabel , 0 AS OrderBy");
                dbsBuilder.Append(" FROM ");
                dbsBuilder.Append(" CTE ");
                dbsBuilder.Append(" WHERE ");
                dbsBuilder.Append(SqlCommandHelper.EscapeColumnName("Code"));
                dbsBuilder.Append(" = ");
                dbsBuilder.Append("'");
                dbsBuilder.Append(searchCriterium);
                dbsBuilder.Append("'");
                // Same partial-match rule as in the HANA branch: a contains match on the label,
                // tagged 1 so it sorts after the exact match.
                if (!onlySame)
                {
                    dbsBuilder.Append("UNION ");
                    dbsBuilder.Append("SELECT ");
                    dbsBuilder.Append("TreeLabel, PathLabel, 1 AS OrderBy ");
                    dbsBuilder.Append(" FROM ");
                    dbsBuilder.Append(" CTE ");
                    dbsBuilder.Append(" WHERE ");
                    dbsBuilder.Append(" TreeLabel LIKE ");
                    dbsBuilder.Append("'%");
                    dbsBuilder.Append(searchCriterium);
                    dbsBuilder.Append("%'");
                }
                // Exact match first, then the label matches; the order inside each group is left
                // to the server.
                dbsBuilder.Append(" ORDER BY OrderBy ");
            }

            // Only the main SELECT is returned here; on HANA the procedure call travels through
            // the out parameter.
            return dbsBuilder.ToString();
        }

        /// <summary>
        /// Gets the query get lookup documents.
        /// </summary>
        /// <param name="searchKey">The search key.</param>
        /// <param name="tableName">The table name.</param>
        /// <param name="whereClause">The where clause.</param>
        /// <param name="cultureInfo">The culture info.</param>
        /// <returns></returns>
        internal static string GetQueryGetLookupDocuments(string searchKey, string tableName, string whereClause,
            CultureInfo cultureInfo)
        {
            // Document header lookup: every selected column is qualified with the caller's table
            // name, so the same query serves any table that has these five columns.
            StringBuilder sqlSb = new StringBuilder(255);
            sqlSb.Append("SELECT ");
            SqlCommandHelper.AddTableColumnName(sqlSb, tableName, "DocEntry");
            sqlSb.Append(", ");
            SqlCommandHelper.AddTableColumnName(sqlSb, tableName, "DocNum");
            sqlSb.Append(", ");
            SqlCommandHelper.AddTableColumnName(sqlSb, tableName, "CardCode");
            sqlSb.Append(", ");
            SqlCommandHelper.AddTableColumnName(sqlSb, tableName, "CardName");
            sqlSb.Append(", ");
            SqlCommandHelper.AddTableColumnName(sqlSb, tableName, "DocDueDate");
            sqlSb.Append(" FROM ");
            sqlSb.Append(SqlCommandHelper.EscapeTableName(tableName));


            // The toggle starts as WHERE and becomes AND once a filter has been written, so the
            // filters can be present in any combination without producing a second WHERE or a
            // leading AND.
            string whereOrAnd = " WHERE ";
            if (!string.IsNullOrEmpty(searchKey))
            {
                sqlSb.Append(whereOrAnd);
                // DocEntry is cast to text so that a typed fragment matches anywhere in the
                // number: the key "12" matches 12, 112 and 1203.
                sqlSb.AppendFormat(" CAST ( {0} AS NVARCHAR(100)) ", SqlCommandHelper.EscapeTableColumnName(tableName, "DocEntry"));
                sqlSb.AppendFormat(" LIKE '%{0}%' ", SqlCommandHelper.EscapeColumnValue(searchKey));
                whereOrAnd = " AND ";
            }
            // The where clause is appended verbatim, without escaping, so it must already be a
            // complete boolean expression in the target SQL dialect.
            if (!string.IsNullOrEmpty(whereClause))
            {
                sqlSb.Append(whereOrAnd);
                sqlSb.Append(whereClause);
                whereOrAnd = " AND ";
            }
            // Results are sorted by DocEntry, the same key the search filters on.
            sqlSb.Append(" ORDER BY ");
            sqlSb.Append(SqlCommandHelper.EscapeColumnName("DocEntry"));
            return sqlSb.ToString();
        }

        /// <summary>
        /// Gets the query get lookup document lines.
        /// </summary>
        /// <param name="searchKey">The search key.</param>
        /// <param name="tableName">The table name.</param>
        /// <param name="tableNameDocumentLine">The table name document line.</param>
        /// <param name="whereClause">The where clause.</param>
        /// <param name="cultureInfo">The culture info.</param>
        /// <returns></returns>
        internal static string GetQueryGetLookupDocumentLines(string searchKey, string tableName,
            string tableNameDocumentLine, string whereClause, CultureInfo cultureInfo)
        {
            // Line lookup: the inner join on DocEntry returns one row per document line, and
            // documents without lines do not appear. Header columns repeat on every line of the
            // same document.
            StringBuilder sqlSb = new StringBuilder(255);
            sqlSb.Append("SELECT ");
            SqlCommandHelper.AddTableColumnName(sqlSb, tableName, "DocEntry");
            sqlSb.Append(", ");
            SqlCommandHelper.AddTableColumnName(sqlSb, tableName, "DocNum");
            sqlSb.Append(", ");
            SqlCommandHelper.AddTableColumnName(sqlSb, tableNameDocumentLine, "LineNum");
            sqlSb.Append(", ");
            SqlCommandHelper.AddTableColumnName(sqlSb, tableNameDocumentLine, "ItemCode");
            sqlSb.Append(", ");
            SqlCommandHelper.AddTableColumnName(sqlSb, tableNameDocumentLine, "Dscription");
            sqlSb.Append(", ");
            SqlCommandHelper.AddTableColumnName(sqlSb, tableNameDocumentLine, "OpenQty");
            sqlSb.Append(", ");
            SqlCommandHelper.AddTableColumnName(sqlSb, tableName, "CardCode");
            sqlSb.Append(", ");
            SqlCommandHelper.AddTableColumnName(sqlSb, tableName, "CardName");
            sqlSb.Append(", ");
            SqlCommandHelper.AddTableColumnName(sqlSb, tableName, "DocDueDate");
            sqlSb.Append(" FROM ");
            sqlSb.Append(SqlCommandHelper.EscapeTableName(tableName));
            sqlSb.Append(" INNER JOIN ");
            sqlSb.Append(SqlCommandHelper.EscapeTableName(tableNameDocumentLine));
            sqlSb.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(sqlSb, tableName, "DocEntry");
            sqlSb.Append(" = ");
            SqlCommandHelper.AddTableColumnName(sqlSb, tableNameDocumentLine, "DocEntry");

            string whereOrAnd = " WHERE ";
            // Same contains search on the header's DocEntry as in the header lookup, so a key
            // matches every line of each matching document.
            if (!string.IsNullOrEmpty(searchKey))
            {
                sqlSb.Append(whereOrAnd);
                sqlSb.AppendFormat(" CAST ( {0} AS NVARCHAR(100)) ", SqlCommandHelper.EscapeTableColumnName(tableName, "DocEntry"));
                sqlSb.AppendFormat(" LIKE '%{0}%' ", SqlCommandHelper.EscapeColumnValue(searchKey));
                whereOrAnd = " AND ";
            }
            if (!string.IsNullOrEmpty(whereClause))
            {
                sqlSb.Append(whereOrAnd);
                sqlSb.Append(whereClause);
                whereOrAnd = " AND ";
            }
            // Sorting by DocEntry and then LineNum keeps each document's lines together and in
            // order.
            sqlSb.Append(" ORDER BY ");
            sqlSb.Append(SqlCommandHelper.EscapeColumnName("DocEntry"));
            sqlSb.Append(" , ");
            sqlSb.Append(SqlCommandHelper.EscapeColumnName("LineNum"));
            return sqlSb.ToString();
        }

        /// <summary>
        /// Gets the query get lookup items.
        /// </summary>
        /// <param name="searchKey">The search key.</param>
        /// <param name="whereClause">The where clause.</param>
        /// <param name="forceLookUp">Indicates if lookup should use the "=" filter option instead of "LIKE".</param>
        /// <param name="cultureInfo">The culture info.</param>
        /// <returns></returns>
        internal static string GetQueryGetLookupItems(string searchKey, string whereClause, bool forceLookUp,
            CultureInfo cultureInfo, DbTool dbTool)
        {
            // A DbQueryBuilder from the DbTool is used here, unlike the header lookups, because
            // the query needs the builder's lock-hint text.
            DbQueryBuilder sqlSb = dbTool.GetQueryBuilder();
            sqlSb.Append("SELECT ");
            SqlCommandHelper.AddTableColumnName(sqlSb, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode");
            sqlSb.Append(", ");
            SqlCommandHelper.AddTableColumnName(sqlSb, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemName");
            sqlSb.Append(", ");
            SqlCommandHelper.AddTableColumnName(sqlSb, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_CUDE");
            sqlSb.Append(" FROM ");
            sqlSb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA"));
            // The builder supplies the hint text, which has to follow the table name directly and
            // come before any WHERE clause.
            sqlSb.Append(sqlSb.WITH_NOLOCK);
            string whereOrAnd = " WHERE ";
            if (!string.IsNullOrEmpty(searchKey))
            {
                sqlSb.Append(whereOrAnd);
                SqlCommandHelper.AddTableColumnName(sqlSb, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode");
                // forceLookUp switches to an exact comparison. FormatAndEscapeColumnValue supplies
                // the literal in its final form, so no quotes are written around it, while the
                // LIKE branch writes its own quotes around the escaped text; for the key "A1" the
                // filter is either = followed by that literal or LIKE '%A1%'.
                if (forceLookUp)
                {
                    sqlSb.AppendFormat(" = {0} ", SqlCommandHelper.FormatAndEscapeColumnValue(searchKey, cultureInfo));
                }
                else
                {
                    sqlSb.AppendFormat(" LIKE '%{0}%' ", SqlCommandHelper.EscapeColumnValue(searchKey));
                }
                whereOrAnd = " AND ";
            }
            if (!string.IsNullOrEmpty(whereClause))
            {
                sqlSb.Append(whereOrAnd);
                sqlSb.Append(whereClause);
                whereOrAnd = " AND ";
            }
            sqlSb.Append(" ORDER BY ");
            sqlSb.Append(SqlCommandHelper.EscapeColumnName("ItemCode"));
            return sqlSb.ToString();
        }

        /// <summary>
        /// Gets the query get lookup business partner.
        /// </summary>
        /// <param name="searchKey">The search key.</param>
        /// <param name="whereClause">The where clause.</param>
        /// <param name="cultureInfo">The culture info.</param>
        /// <returns></returns>
        internal static string GetQueryGetLookupBusinessPartner(string searchKey, string whereClause,
            CultureInfo cultureInfo)
        {
            // Business-partner lookup; the search key is matched as a contains filter on CardCode
            // only, not on CardName.
            StringBuilder sqlSb = new StringBuilder(255);
            sqlSb.Append("SELECT ");
            SqlCommandHelper.AddTableColumnName(sqlSb, "OCRD", "CardType");
            sqlSb.Append(", ");
            SqlCommandHelper.AddTableColumnName(sqlSb, "OCRD", "CardCode");
            sqlSb.Append(", ");
            SqlCommandHelper.AddTableColumnName(sqlSb, "OCRD", "CardName");
            sqlSb.Append(" FROM ");
            sqlSb.Append(SqlCommandHelper.EscapeTableName("OCRD"));

            string whereOrAnd = " WHERE ";
            if (!string.IsNullOrEmpty(searchKey))
            {
                sqlSb.Append(whereOrAnd);
                SqlCommandHelper.AddTableColumnName(sqlSb, "OCRD", "CardCode");
                sqlSb.AppendFormat(" LIKE '%{0}%' ", SqlCommandHelper.EscapeColumnValue(searchKey));
                whereOrAnd = " AND ";
            }
            if (!string.IsNullOrEmpty(whereClause))
            {
                sqlSb.Append(whereOrAnd);
                sqlSb.Append(whereClause);
                whereOrAnd = " AND ";
            }
            sqlSb.Append(" ORDER BY ");
            sqlSb.Append(SqlCommandHelper.EscapeColumnName("CardCode"));
            return sqlSb.ToString();
        }

        internal static string GetQueryGetLookupChartOfAccount(string searchKey, string whereClause, CultureInfo cultureInfo, DbTool dbTool)
        {
            // A DbQueryBuilder is needed here because the segment expression below depends on the
            // builder's translation flags.
            DbQueryBuilder sqlSb = dbTool.GetQueryBuilder();
            sqlSb.Append("SELECT ");
            sqlSb.Append(SqlCommandHelper.EscapeColumnName("AcctCode"));
            sqlSb.Append(", ");
            sqlSb.Append(SqlCommandHelper.EscapeColumnName("AcctName"));
            // Push|Translate and Pop bracket the concatenated segment expression, which is written
            // in HANA syntax with IFNULL and ||. The builder presumably translates that span for
            // other servers, so any new text that depends on the dialect has to stay between the
            // two flags.
            sqlSb.Flags(QBF.Push | QBF.Translate);
            // IFNULL turns a missing segment into an empty string so that one null segment does
            // not make the whole joined code null; segments "100", "20", null and "5" give
            // "100-20--5". The result reuses the alias Segment_0, so that output column holds the
            // joined code and not the raw first segment.
            sqlSb.AppendFormat(", ( IFNULL({0}, '') || '-' || IFNULL({1}, '') || '-' || IFNULL({2}, '') || '-' || IFNULL({3}, '') ) AS {4} ",
                SqlCommandHelper.EscapeColumnName("Segment_0"), SqlCommandHelper.EscapeColumnName("Segment_1"),
                SqlCommandHelper.EscapeColumnName("Segment_2"), SqlCommandHelper.EscapeColumnName("Segment_3"),
                SqlCommandHelper.EscapeColumnName("Segment_0"));
            sqlSb.Flags(QBF.Pop);
            sqlSb.Append(" FROM ");
            sqlSb.Append(SqlCommandHelper.EscapeTableName("OACT"));

            string whereOrAnd = " WHERE ";
            if (!string.IsNullOrEmpty(searchKey))
            {
                sqlSb.Append(whereOrAnd);
                // The search key is matched as a contains filter on the account code, not on the
                // joined segment code.
                SqlCommandHelper.AddTableColumnName(sqlSb, "OACT", "AcctCode");
                sqlSb.AppendFormat(" LIKE '%{0}%' ", SqlCommandHelper.EscapeColumnValue(searchKey));
                whereOrAnd = " AND ";
            }
            if (!string.IsNullOrEmpty(whereClause))
            {
                sqlSb.Append(whereOrAnd);
                sqlSb.Append(whereClause);
                whereOrAnd = " AND ";
            }
            sqlSb.Append(" ORDER BY ");
            sqlSb.Append(SqlCommandHelper.EscapeColumnName("AcctCode"));
            return sqlSb.ToString();
        }

        internal static string GetQueryGetLookupRoute(string searchKey, string whereClause, CultureInfo cultureInfo)
        {
            // Route lookup built with a plain StringBuilder, so no dialect translation is applied
            // to any part of this text.
            StringBuilder sqlSb = new StringBuilder(255);
            sqlSb.Append("SELECT ");
            SqlCommandHelper.AddTableColumnName(sqlSb, "TORDENIA_RTHE", "DocEntry");
            sqlSb.Append(", ");
            SqlCommandHelper.AddTableColumnName(sqlSb, "TORDENIA_RTHE", "Description");
            sqlSb.Append(", ");
            SqlCommandHelper.AddTableColumnName(sqlSb, "TORDENIA_RTHE", "RouteDate");
            sqlSb.Append(", ");
            SqlCommandHelper.AddTableColumnName(sqlSb, "TORDENIA_RTHE", "TemplateCode");
            sqlSb.Append(", ");
            SqlCommandHelper.AddTableColumnName(sqlSb, "TORDENIA_RTHE", "LoadingDock");
            sqlSb.Append(" FROM ");
            sqlSb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_RTHE"));

            string whereOrAnd = " WHERE ";
            if (!string.IsNullOrEmpty(searchKey))
            {
                sqlSb.Append(whereOrAnd);
                // DocEntry is cast to text for a contains match, as in the document lookups; the
                // bracketed type name is SQL Server syntax.
                sqlSb.Append(" CAST( ");
                SqlCommandHelper.AddTableColumnName(sqlSb, "TORDENIA_RTHE", "DocEntry");
                sqlSb.AppendFormat(" AS [nvarchar](50)) LIKE '%{0}%' ", SqlCommandHelper.EscapeColumnValue(searchKey));
                whereOrAnd = " AND ";
            }
            if (!string.IsNullOrEmpty(whereClause))
            {
                sqlSb.Append(whereOrAnd);
                sqlSb.Append(whereClause);
                whereOrAnd = " AND ";
            }
            // Routes are sorted by RouteDate rather than by the DocEntry the search filters on.
            sqlSb.Append(" ORDER BY ");
            sqlSb.Append(SqlCommandHelper.EscapeColumnName("RouteDate"));
            return sqlSb.ToString();
        }
        #endregion Lookup

        #region Location
        public static string GetLocationTypes()
        {
            // Returns Name and Code from a user-defined table, in that column order, with no
            // filter and no ORDER BY, so row order is left to the server.
            StringBuilder stringBuilder = new StringBuilder(255);
            stringBuilder.Append("SELECT ");
            stringBuilder.Append(SqlCommandHelper.EscapeColumnName("Name"));
            stringBuilder.Append(", ");
            stringBuilder.Append(SqlCommandHelper.EscapeColumnName("Code"));
            stringBuilder.Append(" FROM ");
            stringBuilder.Append(SqlCommandHelper.EscapeColumnName("@TORDENIA_LOTY"));
            return stringBuilder.ToString();
        }

        public static string GetItemStorageLocationTypes()
        {
            // Same Name, Code shape as the location-type list, read from a different user-defined
            // table, with no filter or sort.
            StringBuilder stringBuilder = new StringBuilder(255);
            stringBuilder.Append("SELECT ");
            stringBuilder.Append(SqlCommandHelper.EscapeColumnName("Name"));
            stringBuilder.Append(", ");
            stringBuilder.Append(SqlCommandHelper.EscapeColumnName("Code"));
            stringBuilder.Append(" FROM ");
            stringBuilder.Append(SqlCommandHelper.EscapeColumnName("@TORDENIA_ISLT"));
            return stringBuilder.ToString();
        }

        public static string GetPutAwayZones()
        {
            // Same Name, Code shape again for put-away zones, with no filter or sort.
            StringBuilder stringBuilder = new StringBuilder(255);
            stringBuilder.Append("SELECT ");
            stringBuilder.Append(SqlCommandHelper.EscapeColumnName("Name"));
            stringBuilder.Append(", ");
            stringBuilder.Append(SqlCommandHelper.EscapeColumnName("Code"));
            stringBuilder.Append(" FROM ");
            stringBuilder.Append(SqlCommandHelper.EscapeColumnName("@TORDENIA_PAZO"));
            return stringBuilder.ToString();
        }

        #endregion Location

        #region Serial Number Transaction
        internal static string GetTraceabilitySerialNumbersLinkedToDocument(int? docEntry, string objectType, string itemCode,
            string batchNumber, DateTime? bbd, CultureInfo cultureDatabase, DbTool dbTool)
        {
            // Rows start from the table in the FROM clause, which links serials to document lines.
            // The serial table is inner joined on SerialKey, so a link without a serial row is
            // dropped, while the batch and item tables are left joined, so a serial with no batch
            // or item row still appears with nulls there. Every column gets an explicit alias so
            // result column names stay fixed; the item name is exposed as ItemDescription.
            DbQueryBuilder sqlSb = dbTool.GetQueryBuilder();
            sqlSb.Append("SELECT ");
            SqlCommandHelper.AddTableColumnNameWithAs(sqlSb, "TORDENIA_SENU", "ItemCode", "ItemCode");
            sqlSb.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sqlSb, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemName", "ItemDescription");
            sqlSb.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sqlSb, "TORDENIA_SENU", "SerialNumber", "SerialNumber");
            sqlSb.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sqlSb, "TORDENIA_SENU", "Information1", "Information1");
            sqlSb.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sqlSb, "TORDENIA_SENU", "Information2", "Information2");
            sqlSb.Append(", ");
            // The serial-number columns come from an inner join, but the batch columns come from a
            // LEFT JOIN to TORDENIA_ITRI and can be null. This helper emits the column together
            // with a null-indicator column, so callers can tell a missing batch apart from an
            // empty value.
            SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(sqlSb, "TORDENIA_ITRI", "BatchNumber", "BatchNumber");
            sqlSb.Append(", ");
            SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(sqlSb, "TORDENIA_ITRI", "InternalBatchNumber", "InternalBatchNumber");
            sqlSb.Append(", ");
            SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(sqlSb, "TORDENIA_ITRI", "BestBeforeDate", "BestBeforeDate");
            sqlSb.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sqlSb, "TORDENIA_SELD", "InternalKey", "InternalKey");
            sqlSb.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sqlSb, "TORDENIA_SELD", "SerialKey", "SerialKey");
            sqlSb.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sqlSb, "TORDENIA_SELD", "BaseEntry", "BaseEntry");
            sqlSb.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sqlSb, "TORDENIA_SELD", "BaseLine", "BaseLine");
            sqlSb.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sqlSb, "TORDENIA_SELD", "BaseType", "BaseType");
            sqlSb.Append(" FROM ");
            sqlSb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_SELD"));
            sqlSb.Append(" INNER JOIN ");
            sqlSb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_SENU"));
            sqlSb.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(sqlSb, "TORDENIA_SELD", "SerialKey");
            sqlSb.Append(" = ");
            SqlCommandHelper.AddTableColumnName(sqlSb, "TORDENIA_SENU", "InternalKey");
            sqlSb.Append(" LEFT JOIN ");
            sqlSb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_ITRI"));
            sqlSb.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(sqlSb, "TORDENIA_ITRI", "InternalKey");
            sqlSb.Append(" = ");
            SqlCommandHelper.AddTableColumnName(sqlSb, "TORDENIA_SENU", "ItriKey");
            sqlSb.Append(" LEFT JOIN ");
            sqlSb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA"));
            sqlSb.Append(sqlSb.WITH_NOLOCK);
            sqlSb.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(sqlSb, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode");
            sqlSb.Append(" = ");
            SqlCommandHelper.AddTableColumnName(sqlSb, "TORDENIA_SENU", "ItemCode");
            // The object-type filter is always written, so objectType is required; all other
            // filters below are optional and are joined with AND.
            sqlSb.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(sqlSb, "TORDENIA_SELD", "BaseType");
            sqlSb.Append(" = ");
            sqlSb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(objectType, cultureDatabase));

            // Filters by document entry only when one is given; without it the query covers every
            // document of that object type.
            if (docEntry.HasValue)
            {
                sqlSb.Append(" AND ");
                SqlCommandHelper.AddTableColumnName(sqlSb, "TORDENIA_SELD", "BaseEntry");
                sqlSb.Append(" = ");
                sqlSb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(docEntry.Value, cultureDatabase));
            }
            if (!string.IsNullOrEmpty(itemCode))
            {
                sqlSb.Append(" AND ");
                SqlCommandHelper.AddTableColumnName(sqlSb, "TORDENIA_SENU", "ItemCode");
                sqlSb.Append(" = ");
                sqlSb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, cultureDatabase));
            }
            // This filter is on the left-joined batch table, so giving a batch number also drops
            // serials that have no batch row, because a null never equals the value; the
            // best-before filter below behaves the same way.
            if (!string.IsNullOrEmpty(batchNumber))
            {
                sqlSb.Append(" AND ");
                SqlCommandHelper.AddTableColumnName(sqlSb, "TORDENIA_ITRI", "BatchNumber");
                sqlSb.Append(" = ");
                sqlSb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(batchNumber, cultureDatabase));
            }
            if (bbd.HasValue)
            {
                sqlSb.Append(" AND ");
                SqlCommandHelper.AddTableColumnName(sqlSb, "TORDENIA_ITRI", "BestBeforeDate");
                sqlSb.Append(" = ");
                sqlSb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(bbd.Value, cultureDatabase));
            }
            // The sort keeps each document's serials together, grouped by line and then ordered by
            // serial key.
            sqlSb.Append(" ORDER BY ");
            SqlCommandHelper.AddTableColumnName(sqlSb, "TORDENIA_SELD", "BaseEntry");
            sqlSb.Append(", ");
            SqlCommandHelper.AddTableColumnName(sqlSb, "TORDENIA_SELD", "BaseLine");
            sqlSb.Append(", ");
            SqlCommandHelper.AddTableColumnName(sqlSb, "TORDENIA_SELD", "SerialKey");
            return sqlSb.ToString();
        }

        internal static string GetAllSerialNumbersInStock(string itemCode, int? luid, int? itri, TordeniaDbConnection conn)
        {
            // Literal formatting uses the connection's database culture, so dates and numbers are
            // written the way that database expects.
            CultureInfo cultureDatabase = conn.DbCultureInfo;
            StringBuilder stringBuilder = new StringBuilder(254);
            stringBuilder.Append("SELECT ");
            SqlCommandHelper.AddTableColumnNameWithAs(stringBuilder, "TORDENIA_SENU", "SerialNumber", "SerialNumber");
            stringBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(stringBuilder, "TORDENIA_SENU", "Information1", "Information1");
            stringBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(stringBuilder, "TORDENIA_SENU", "Information2", "Information2");
            stringBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(stringBuilder, "TORDENIA_SENU", "ItriKey", "ItriKey");
            stringBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(stringBuilder, "TORDENIA_SENU", "LUID", "LUID");
            stringBuilder.Append(" FROM ");
            stringBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_SENU"));
            stringBuilder.Append(" WHERE ");
            // Only serials flagged "Y" as in stock are returned, and the item code filter is
            // always written, so the caller must pass an item code.
            SqlCommandHelper.AddTableColumnName(stringBuilder, "TORDENIA_SENU", "InStock");
            stringBuilder.Append(" = ");
            stringBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue("Y", cultureDatabase));
            stringBuilder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(stringBuilder, "TORDENIA_SENU", "ItemCode");
            stringBuilder.Append(" = ");
            stringBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, cultureDatabase));
            // The batch key and the LUID narrow the result only when given; passing both requires
            // a serial to match both.
            if (itri.HasValue)
            {
                stringBuilder.Append(" AND ");
                SqlCommandHelper.AddTableColumnName(stringBuilder, "TORDENIA_SENU", "ItriKey");
                stringBuilder.Append(" = ");
                stringBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(itri.Value, cultureDatabase));
            }
            if (luid.HasValue)
            {
                stringBuilder.Append(" AND ");
                SqlCommandHelper.AddTableColumnName(stringBuilder, "TORDENIA_SENU", "LUID");
                stringBuilder.Append(" = ");
                stringBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(luid.Value, cultureDatabase));
            }
            // Results are sorted by serial number text, so the order is alphabetical rather than
            // numeric, with "10" before "9".
            stringBuilder.Append(" ORDER BY ");
            SqlCommandHelper.AddTableColumnName(stringBuilder, "TORDENIA_SENU", "SerialNumber");
            return stringBuilder.ToString();
        }
        #endregion Serial Number Transaction
    }
}
