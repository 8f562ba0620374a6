/*
 * Builds SQL text for command helpers: inserts linking allowed ITRI keys to a document line,
 * selects of batch attribute values and definitions, allergen lookups, warehouse-filtered picklist
 * and route views, an audit trail count, and a country lookup for a sales order line. Every method
 * returns fresh strings and shares no state with the others. Table and column names pass through
 * SqlCommandHelper escaping, and literal values are formatted with the supplied database culture.
 * Methods that take a DbTool build through its query builder, while the rest use a plain
 * StringBuilder. GetBatchAttributes embeds GetTransactionalBatchAttributes twice, and
 * InsertTempAllowedItriList returns several statements for the caller to run in turn.
 */
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Data.Sbo.Utilities;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Text;

namespace Fensanix.Sbo.Logex.Data
{
    public static partial class SboCommands
    {
        // ONLY for internal use inside the assembly.
        internal static IList<string> InsertTempAllowedItriList(int docEntry, int? lineNum, string objType, Collection<int> itriKeys, int userSign, DbTool dbTool)
        {
            // Holds one complete INSERT statement per batch of ITRI keys.
            IList<String> result = new List<String>();
            // On Oracle each row gets its own INSERT with a sequence value for InternalKey. Other
            // servers put many rows in one INSERT ... SELECT joined with UNION ALL and leave
            // InternalKey out of the column list.
            bool oneLinePerInsert = dbTool.DbServerType == DbServerType.Oracle;

            // Read once, so every row in every batch gets the same create and update time.
            DateTime currentTime = DateTime.Now;

            DbQueryBuilder queryBuilder = dbTool.GetQueryBuilder();
            queryBuilder.AppendFormat(" \r\n INSERT INTO {0} (", SqlCommandHelper.EscapeTableName("TORDENIA_TAIK"));
            if (oneLinePerInsert)
            {
                // InternalKey is listed only on Oracle, where its value comes from the sequence
                // NEXTVAL written in each VALUES clause.
                queryBuilder.AppendFormat("{0}, ", SqlCommandHelper.EscapeColumnName("InternalKey"));
            }
            // The order of these nine columns must match the order of the nine values appended for
            // each row below.
            queryBuilder.AppendFormat(
                    " \r\n {0}, {1}, {2}, {3}, {4}, {5}, {6}, {7}, {8})  ",
                    SqlCommandHelper.EscapeColumnName("Canceled"),
                    SqlCommandHelper.EscapeColumnName("UserSign"),
                    SqlCommandHelper.EscapeColumnName("CreateDateTime"),
                    SqlCommandHelper.EscapeColumnName("UpdateDateTime"),
                    SqlCommandHelper.EscapeColumnName("Version"),
                    SqlCommandHelper.EscapeColumnName("BaseEntry"), // no constant for this column name, should never change
                    SqlCommandHelper.EscapeColumnName("BaseLine"), // no constant for this column name, should never change
                    SqlCommandHelper.EscapeColumnName("BaseType"), // no constant for this column name, should never change
                    SqlCommandHelper.EscapeColumnName("ItriKey")
                );

            // Empty before the first row of each batch, so no statement starts with UNION ALL.
            string tableSeparator = "";
            int tableCount = 0;
            // Sets the number of rows per statement: 1 on Oracle, otherwise the builder's
            // MAX_NUMBER_OF_TABLES. For example, with a cap of 3 and 7 keys the result holds
            // statements of 3, 3 and 1 rows.
            int maximumNumberOfItriKeys = oneLinePerInsert ? 1: queryBuilder.MAX_NUMBER_OF_TABLES;
            // save what we have and start again

            string sqlStart = queryBuilder.ToString();

            // A batch is closed only when another key is waiting, so no statement ever holds just
            // the header. sqlStart keeps the INSERT header so each new batch starts from the same
            // text.
            foreach (var itriKey in itriKeys) {
                if (tableCount >= maximumNumberOfItriKeys) {
                    string query = queryBuilder.ToString();
                    result.Add(query);
                    // Starts a new builder from dbTool, seeds it with the saved header, and resets
                    // the row count and separator for the next batch.
                    queryBuilder = dbTool.GetQueryBuilder();
                    queryBuilder.Append(sqlStart);
                    tableCount = 0;
                    tableSeparator = "";              
                }
                queryBuilder.Append(tableSeparator);
                if (oneLinePerInsert)
                {
                    // Oracle row: opens VALUES with the sequence's NEXTVAL for InternalKey. The
                    // matching closing parenthesis is appended after the values.
                    queryBuilder.AppendFormat(
                        "\r\n VALUES ({0},", 
                        SqlCommandHelper.EscapeTableName("TORDENIA_TAIK_S") + ".NEXTVAL"
                    );
                }
                else
                {
                    // Non-Oracle row: a SELECT of literals, so the UNION ALL of rows feeds INSERT
                    // ... SELECT.
                    queryBuilder.Append("\r\n SELECT");
                }
              
                // Values in column order: Canceled "N", the user, the same timestamp for create
                // and update, Version 0, then docEntry, the optional lineNum, objType and the ITRI
                // key.
                queryBuilder.AppendFormat(
                    " {0}, {1}, {2}, {3}, {4}, {5}, {6}, {7}, {8}",
                    SqlCommandHelper.FormatAndEscapeColumnValue("N", dbTool.CultureInfo),
                    SqlCommandHelper.FormatAndEscapeColumnValue(userSign, dbTool.CultureInfo),
                    SqlCommandHelper.FormatAndEscapeColumnValue(currentTime, dbTool.CultureInfo)    ,
                    SqlCommandHelper.FormatAndEscapeColumnValue(currentTime, dbTool.CultureInfo),
                    SqlCommandHelper.FormatAndEscapeColumnValue(0, dbTool.CultureInfo),
                    SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, dbTool.CultureInfo),
                    SqlCommandHelper.FormatAndEscapeColumnValue(lineNum, dbTool.CultureInfo),
                    SqlCommandHelper.FormatAndEscapeColumnValue(objType, dbTool.CultureInfo),
                    SqlCommandHelper.FormatAndEscapeColumnValue(itriKey, dbTool.CultureInfo)
                );
                if (oneLinePerInsert)
                {
                    queryBuilder.Append(" )");
                }
                // Only the rows after the first in a batch get this prefix. On Oracle it never
                // shows, because each batch holds one row and the separator is reset when a batch
                // is flushed.
                tableSeparator = "\r\n UNION ALL ";
                ++tableCount;
            }
             // check if there is a half finished query. If there is, add it.

            if (tableCount > 0)
            {
                // Flushes the last, partly filled batch. An empty itriKeys leaves tableCount at 0
                // and returns an empty list.
                string query = queryBuilder.ToString();
                result.Add(query);
            }
            return result;
        }


        /// <summary>
        /// Combines attribute values already stored for the ITRI record with the item's attribute
        /// definitions that have no stored value yet. Both SELECTs must return the same number of
        /// columns. In the second one, NULL, NULL and 1 stand where the first has ItriKey and the
        /// InternalKey parts.
        /// </summary>
        public static string GetBatchAttributes(int itriKey, string itemCode, CultureInfo cultureDatabase)
        {
            StringBuilder query = new StringBuilder();

            // First branch: the stored values for itriKey.
            query.Append(GetTransactionalBatchAttributes(itriKey, cultureDatabase));

            // UNION, not UNION ALL, so duplicate rows across the two branches are removed.
            query.Append(" UNION SELECT ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_IBAT", "ItemCode");
            query.Append(", NULL, NULL, 1, ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_IBAT", "BatchAttributeCode");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, "@TORDENIA_BATT", "Name");
            // The NULL fills the AttributeValue position, because a definition without entered
            // data has no value.
            query.Append(", NULL ," );
            // U+Convertor from BATT table
            SqlCommandHelper.AddTableColumnName(query, "@TORDENIA_BATT", "U_Convertor");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_IBAT", "ValueEntryOption");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_IBAT", "IsLinkedToBatch");
            query.Append(" FROM ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_IBAT"));
            query.Append(" INNER JOIN ");       // Join with batch attribute headers
            query.Append(SqlCommandHelper.EscapeTableName("@TORDENIA_BATT"));
            query.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(query, "@TORDENIA_BATT", "Code");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_IBAT", "BatchAttributeCode");
            // The transactional query is joined a second time as the derived table EnteredData.
            // Together with the IS NULL test below, this keeps only definitions for which no value
            // was stored, so such an attribute is not listed twice.
            query.Append(" LEFT JOIN ");
            query.Append(" ( ");
            query.Append(GetTransactionalBatchAttributes(itriKey, cultureDatabase));
            query.Append(" ) AS ");
            query.Append(SqlCommandHelper.EscapeTableName("EnteredData"));
            query.Append(" ON "); 
            SqlCommandHelper.AddTableColumnName(query, "EnteredData", "BatchAttributeCode");
            query.Append(" = "); 
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_IBAT", "BatchAttributeCode");
            query.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_IBAT", "ItemCode");
            query.Append(" = ");
            // Second branch is limited to the given item code.
            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, cultureDatabase));
            query.AppendFormat(" AND {0} IS NULL ", SqlCommandHelper.EscapeTableColumnName("EnteredData", "BatchAttributeCode"));
            // ORDER BY applies to the whole union, so it uses the unqualified output column name.
            query.Append(" ORDER BY  ");
            query.Append(SqlCommandHelper.EscapeColumnName("BatchAttributeCode"));
            return query.ToString();
        }

        /// <summary>
        /// Selects the attribute values stored for one ITRI record. The join to TORDENIA_IBAT on
        /// both item code and attribute code keeps only attributes that are defined for that item,
        /// and supplies the entry option and batch link flag.
        /// </summary>
        internal static string GetTransactionalBatchAttributes(int itriKey, CultureInfo cultureDatabase)
        {
            // Inner joins throughout, so an ITRI record without linked attribute rows yields no
            // rows.
            StringBuilder query = new StringBuilder();
            query.Append("SELECT ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_ITRI", "ItemCode");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_ITRI", "InternalKey", "ItriKey");
            query.Append(", ");
            // The helper adds the select parts for ITBA InternalKey. Their column count must match
            // the placeholders in the second branch of GetBatchAttributes.
            SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(query, "TORDENIA_ITBA", "InternalKey", "InternalKey");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_ITBA", "BatchAttributeCode");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, "@TORDENIA_BATT", "Name");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_ITBA", "AttributeValue");
            query.Append(", ");
            // U+Convertor from BATT table
            SqlCommandHelper.AddTableColumnName(query, "@TORDENIA_BATT", "U_Convertor");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_IBAT", "ValueEntryOption");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_IBAT", "IsLinkedToBatch");
            query.Append(" FROM ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_ITRI"));
            query.Append(" INNER JOIN ");       // Join with item-to-batch linking table
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_ITBA"));
            query.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_ITBA", "ItriKey");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_ITRI", "InternalKey");
            query.Append(" INNER JOIN ");       // Join with batch attribute headers
            query.Append(SqlCommandHelper.EscapeTableName("@TORDENIA_BATT"));
            query.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(query, "@TORDENIA_BATT", "Code");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_ITBA", "BatchAttributeCode");
            query.Append(" INNER JOIN "); // We need to add item to batch attribute join to link 
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_IBAT"));
            query.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_IBAT", "ItemCode");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_ITRI", "ItemCode");
            query.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_IBAT", "BatchAttributeCode");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "@TORDENIA_BATT", "Code");
            // Restricts the result to the one ITRI record given by itriKey.
            query.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_ITRI", "InternalKey");
            query.Append(" = ");
            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(itriKey, cultureDatabase));
            return query.ToString();
        }


        /// <summary>
        /// Returns only the condition, without the WHERE keyword and with an unqualified ItemCode
        /// column, for callers that place it into their own query.
        /// </summary>
        internal static String GetWhereClauseGetAllergensOfItem(String itemCode, System.Globalization.CultureInfo cultureDatabase) {
            var allergensWhereClause = new StringBuilder(255);
            allergensWhereClause.Append(SqlCommandHelper.EscapeColumnName("ItemCode"));
            allergensWhereClause.Append(" = ");
            allergensWhereClause.Append(SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, cultureDatabase));
            return allergensWhereClause.ToString();
        }        

        /// <summary>
        /// Reads the allergen link rows for one item and one allergen code. Each column is aliased
        /// to its own name, so readers can address the result columns by those names.
        /// </summary>
        public static String GetAllAllergenInfoForItemCodeAndAllergen(String itemCode, string allergenCode, System.Globalization.CultureInfo cultureDatabase)
        {
            StringBuilder query = new StringBuilder();
            query.Append("SELECT ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_ITAL", "ItemCode", "ItemCode");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_ITAL", "AllergenCode", "AllergenCode");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_ITAL", "CanContainAllergen", "CanContainAllergen");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_ITAL", "InternalKey", "InternalKey");
            query.Append(" FROM ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_ITAL"));
            query.Append(" WHERE ");
            query.Append(SqlCommandHelper.EscapeColumnName("TORDENIA_ITAL"));
            query.Append(".");
            query.Append(SqlCommandHelper.EscapeColumnName("ItemCode"));
            query.Append(" = ");
            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, cultureDatabase));
            query.Append(" AND  ");
            query.Append(SqlCommandHelper.EscapeColumnName("TORDENIA_ITAL"));
            query.Append(".");
            query.Append(SqlCommandHelper.EscapeColumnName("AllergenCode"));
            query.Append(" = ");
            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(allergenCode, cultureDatabase));
            return query.ToString();
        }

        /// <summary>
        /// Returns query for getting items allergens 
        /// </summary>
        /// <param name="itemCode">Item code for search</param>
        /// <param name="cultureDatabase">Database culture info</param>
        /// <returns>Items allergens query</returns>
        public static String GetQueryGetItemAllergens(String itemCode, System.Globalization.CultureInfo cultureDatabase)
        {
            // Returns only the allergen codes linked to the item, one row per matching link row.
            StringBuilder query = new StringBuilder();
            query.Append("SELECT ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_ITAL", "AllergenCode");
            query.Append(" FROM ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_ITAL"));
            query.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_ITAL", "ItemCode");
            query.Append(" = ");
            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, cultureDatabase));
            return query.ToString();
        }
        /// <summary>
        /// Reads every column of the given view. When sboWarehouses is null or empty, no join or
        /// filter is added and all rows come back. orderBy is inserted as given without escaping,
        /// so the caller must pass a valid ORDER BY expression.
        /// </summary>
        internal static string GetQueryGetPicklistsAndProposalsWithoutRoute(IList<string> sboWarehouses, string viewName, string orderBy, DbTool dbTool)
        {
            DbQueryBuilder queryBuilder = dbTool.GetQueryBuilder();
            queryBuilder.AppendFormat("SELECT * \r\n FROM {0}", SqlCommandHelper.EscapeTableName(viewName));
            if (sboWarehouses != null && sboWarehouses.Count > 0)
            {
                // The join maps the view's TordeniaWhsCode to the warehouse table Code, so the
                // filter can use the SBO warehouse code.
                queryBuilder.AppendFormat("\r\n INNER JOIN {0}", SqlCommandHelper.EscapeTableName("TORDENIA_OSWH"));
                queryBuilder.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSWH", "Code"), SqlCommandHelper.EscapeTableColumnName(viewName, "TordeniaWhsCode"));
            }
            // This uses the same test as the join above, because the WHERE clause refers to
            // TORDENIA_OSWH and needs that join.
            if (sboWarehouses != null && sboWarehouses.Count > 0)
            {
                // AsOwnType on the builder renders the warehouse list for the IN clause.
                queryBuilder.AppendFormat("\r\n WHERE {0} IN ( {1} )", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSWH", "SboWhsCode"), queryBuilder.AsOwnType(sboWarehouses));
            }
            if (!string.IsNullOrEmpty(orderBy))
            {
                queryBuilder.AppendFormat("\r\n ORDER BY {0}", orderBy);
            }

            return queryBuilder.ToString();
        }

        /// <summary>
        /// Same shape as the picklist query: optional warehouse join and filter on the SBO
        /// warehouse code, and an optional raw ORDER BY. Only the view name passed in differs.
        /// </summary>
        internal static string GetQueryGetOpenRoutes(IList<string> sboWarehouses, string viewName, string orderBy, DbTool dbTool)
        {
            DbQueryBuilder queryBuilder = dbTool.GetQueryBuilder();
            queryBuilder.AppendFormat("SELECT * \r\n FROM {0}", SqlCommandHelper.EscapeTableName(viewName));
            if (sboWarehouses != null && sboWarehouses.Count > 0)
            {
                queryBuilder.AppendFormat("\r\n INNER JOIN {0}", SqlCommandHelper.EscapeTableName("TORDENIA_OSWH"));
                queryBuilder.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSWH", "Code"), SqlCommandHelper.EscapeTableColumnName(viewName, "TordeniaWhsCode"));
            }
            if (sboWarehouses != null && sboWarehouses.Count > 0)
            {
                queryBuilder.AppendFormat("\r\n WHERE {0} IN ( {1} )", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSWH", "SboWhsCode"), queryBuilder.AsOwnType(sboWarehouses));
            }
            if (!string.IsNullOrEmpty(orderBy))
            {
                queryBuilder.AppendFormat("\r\n ORDER BY {0}", orderBy);
            }
            return queryBuilder.ToString();
        }

        /// <summary>
        /// Selects the lines of one route from the given view and always orders them by Sequence.
        /// </summary>
        internal static string GetQueryGetRouteLinesWithDetails(int routeDocEntry, string viewName, DbTool dbTool)
        {
            DbQueryBuilder queryBuilder = dbTool.GetQueryBuilder();
            queryBuilder.AppendFormat("SELECT * \r\n FROM {0}", SqlCommandHelper.EscapeTableName(viewName));           
            // The route entry is rendered by the builder's AsOwnType and compared with the view's
            // RouteDocEntry column.
            queryBuilder.AppendFormat("\r\n WHERE {0} = ( {1} )", SqlCommandHelper.EscapeTableColumnName(viewName, "RouteDocEntry"), queryBuilder.AsOwnType(routeDocEntry));
            queryBuilder.AppendFormat(" ORDER BY {0}", SqlCommandHelper.EscapeColumnName("Sequence"));

            return queryBuilder.ToString();
        }

        /// <summary>
        /// Selects the header row or rows of one route by the view's DocEntry. The optional orderBy
        /// is appended unescaped.
        /// </summary>
        internal static string GetQueryGetRouteDetailHeader(int routeDocEntry, string viewName, string orderBy, DbTool dbTool)
        {
            DbQueryBuilder queryBuilder = dbTool.GetQueryBuilder();
            queryBuilder.AppendFormat("SELECT * \r\n FROM {0}", SqlCommandHelper.EscapeTableName(viewName));
            queryBuilder.AppendFormat("\r\n WHERE {0} = ( {1} )", SqlCommandHelper.EscapeTableColumnName(viewName, "DocEntry"), queryBuilder.AsOwnType(routeDocEntry));
            if (!string.IsNullOrEmpty(orderBy))
            {
                queryBuilder.AppendFormat("\r\n ORDER BY {0}", orderBy);
            }
            return queryBuilder.ToString();
        }

        /// <summary>
        /// Counts audit trail lines joined to their headers for one table name. The inner join
        /// means a header without lines adds nothing. A row whose Canceled is NULL also fails the
        /// &lt;&gt; 'Y' tests, because in SQL a comparison with NULL is not true.
        /// </summary>
        internal static string GetQueryGetAuditTrailCount(string tableName, CultureInfo cultureDatabase, DbTool dbTool)
        {
            DbQueryBuilder queryBuilder = dbTool.GetQueryBuilder();
            queryBuilder.Append("SELECT COUNT(1) AS ");
            queryBuilder.Append(SqlCommandHelper.EscapeColumnName("Count"));
            queryBuilder.Append(" FROM ");
            SqlCommandHelper.AddTableName(queryBuilder, "TORDENIA_HCOH");
            queryBuilder.Append(" JOIN ");
            SqlCommandHelper.AddTableName(queryBuilder, "TORDENIA_HCOL");
            queryBuilder.AppendFormat(" ON {0} = {1} ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_HCOH", "InternalKey"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_HCOL", "ParentKey"));
            // Both header and line must be uncancelled for a line to count.
            queryBuilder.AppendFormat(" WHERE {0} <> 'Y' ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_HCOH", "Canceled"));
            queryBuilder.AppendFormat(" AND {0} <> 'Y' ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_HCOL", "Canceled"));
            queryBuilder.AppendFormat(" AND {0} = {1} ", SqlCommandHelper.EscapeTableColumnName("TORDENIA_HCOH", "TableName"), SqlCommandHelper.FormatAndEscapeColumnValue(tableName, cultureDatabase));
            return queryBuilder.ToString();
        }
        /// <summary>
        /// Looks up the country for one sales order line. IFNULL prefers the business partner
        /// address country from CRD1 and falls back to CountryS from RDR12.
        /// </summary>
        internal static string GetQueryGetCountryCodeForSalesOrderLine(int docentry, int lineNumber, bool isShippingAddress, CultureInfo cultureInfo, DbTool dbTool)
        {
            DbQueryBuilder builder = dbTool.GetQueryBuilder();
            builder.Append("SELECT TOP 1 ");

            // The IFNULL select expression is bracketed by two Flags calls on the builder. Keep
            // that pairing around the expression if it changes.
            builder.Flags(QBF.W_TABLE_COL_EQ_VAL_AS_TABLE_COL);
            builder.AppendFormat(" IFNULL({0}, {1}) AS {2}",
                SqlCommandHelper.EscapeTableColumnName($@"CRD1", $@"Country"),
                SqlCommandHelper.EscapeTableColumnName($@"RDR12", $@"CountryS"), 
                SqlCommandHelper.EscapeColumnName($@"Country")
            );
            builder.Flags(QBF.NEXT_VALUE);

            builder.Append($@" FROM ");
            builder.Append(SqlCommandHelper.EscapeTableName($@"RDR1"));
            builder.Append($@" JOIN ");
            builder.Append(SqlCommandHelper.EscapeTableName($@"ORDR"));
            builder.Append($@" ON ");
            builder.Append(SqlCommandHelper.EscapeTableColumnName($@"ORDR", $@"DocEntry"));
            builder.Append($@" = ");
            builder.Append(SqlCommandHelper.EscapeTableColumnName($@"RDR1", $@"DocEntry"));
            // LEFT JOIN, so the line is still returned when the partner has no matching address,
            // and IFNULL then uses the RDR12 value. If both are missing, Country is NULL.
            builder.Append($@" LEFT JOIN ");
            builder.Append(SqlCommandHelper.EscapeTableName($@"CRD1"));
            builder.Append($@" ON ");
            builder.Append(SqlCommandHelper.EscapeTableColumnName($@"CRD1", $@"CardCode"));
            builder.Append($@" = ");
            builder.Append(SqlCommandHelper.EscapeTableColumnName($@"ORDR", $@"CardCode"));
            builder.Append($@" AND ");
            // The address row must match the line's ShipToCode and the address type chosen below.
            builder.Append(SqlCommandHelper.EscapeTableColumnName($@"CRD1", $@"Address"));
            builder.Append($@" = ");
            builder.Append(SqlCommandHelper.EscapeTableColumnName($@"RDR1", $@"ShipToCode"));
            builder.Append($@" AND ");
            builder.Append(SqlCommandHelper.EscapeTableColumnName($@"CRD1", $@"AdresType"));
            builder.Append($@" = ");
            // isShippingAddress selects type 'S'; otherwise 'B' is used.
            if (isShippingAddress) builder.Append(SqlCommandHelper.FormatAndEscapeColumnValue($@"S", cultureInfo));
            else builder.Append(SqlCommandHelper.FormatAndEscapeColumnValue($@"B", cultureInfo));
            // RDR12 is joined on DocEntry alone, and TOP 1 keeps a single row whatever that join
            // returns.
            builder.Append($@" LEFT JOIN ");
            builder.Append(SqlCommandHelper.EscapeTableName($@"RDR12"));
            builder.Append($@" ON ");
            builder.Append(SqlCommandHelper.EscapeTableColumnName($@"RDR12", $@"DocEntry"));
            builder.Append($@" = ");
            builder.Append(SqlCommandHelper.EscapeTableColumnName($@"ORDR", $@"DocEntry"));
            // Identifies the order line by document entry and line number.
            builder.Append($@" WHERE ");
            builder.Append(SqlCommandHelper.EscapeTableColumnName($@"RDR1", $@"DocEntry"));
            builder.Append($@" = ");
            builder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(docentry, cultureInfo));
            builder.Append($@" AND ");
            builder.Append(SqlCommandHelper.EscapeTableColumnName($@"RDR1", $@"LineNum"));
            builder.Append($@" = ");
            builder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(lineNumber, cultureInfo));
            return builder.ToString();

        }
    }
}
