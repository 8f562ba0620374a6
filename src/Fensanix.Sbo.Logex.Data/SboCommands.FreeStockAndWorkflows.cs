/*
 * Builds SQL text for production-order disassembly data, free-stock lookups, lined-up locations,
 * workflows, item export, quality status transitions and printers by page size. No method here
 * runs a query: each returns a string or a DbQueryBuilder for the caller to execute. Some methods
 * use the DbTool's query builder and others a plain StringBuilder. Both paths escape names and
 * values through SqlCommandHelper, formatting values with the database culture. The class is
 * static and keeps no shared state. The only call order that matters is inside the free-stock
 * pre-query list, which the caller must run in list order so each temp table is emptied before it
 * is refilled.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Sbo.Logex.Data.SearchObjects;

namespace Fensanix.Sbo.Logex.Data
{
    public static partial class SboCommands
    {
        /// <summary>
        /// Lists the component lines of one production order. Each row carries the order's due
        /// date, type and plan code, the plan's name, and three user fields from the sales order
        /// line the order was made from. Because the order's own tables are joined with LEFT JOINs,
        /// components are still returned when the order has no origin sales order or no plan. If
        /// the origin order has several lines for the produced item, each component line repeats
        /// once per such line.
        /// </summary>
        public static string GetQueryGetDisassemblyInfoForGenerators(int productionOrderDocEntry, CultureInfo cultureDatabase, DbTool dbTool)
        {
            DbQueryBuilder queryBuilder = dbTool.GetQueryBuilder(false);
            queryBuilder.Append("SELECT ");
            queryBuilder.AddTableColumnNameWithAs("WOR1", "ItemCode", "ItemCode");
            queryBuilder.Append(", ");
            queryBuilder.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("RDR1", "U_TORDENIA_BATC", "RDR1_U_TORDENIA_BATC"));
            queryBuilder.Append(", ");
            queryBuilder.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("RDR1", "U_TORDENIA_BAT2", "RDR1_U_TORDENIA_BAT2"));
            queryBuilder.Append(", ");
            queryBuilder.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("RDR1", "U_TORDENIA_BBDT", "RDR1_U_TORDENIA_BBDT"));
            queryBuilder.Append(", ");
            queryBuilder.AddTableColumnNameWithAs("OWOR", "DueDate", "DueDate");
            queryBuilder.Append(", ");
            queryBuilder.AddTableColumnNameWithAs("OWOR", "Type", "Type");
            queryBuilder.Append(", ");
            queryBuilder.AddTableColumnNameWithAs("OWOR", "U_TORDENIA_PLCD", "U_TORDENIA_PLCD");
            queryBuilder.Append(", ");
            queryBuilder.AddTableColumnNameWithAs("TORDENIA_OSPL", "Name", "Name");
            queryBuilder.Append(", ");
            queryBuilder.AddTableColumnNameWithAs("WOR1", "PlannedQty", "PlannedQty");
            // WOR1 rows drive the result, so there is one row per component line. The INNER JOIN
            // to OWOR adds the header fields for that line.
            queryBuilder.AppendFormat("\r\n FROM {0}", SqlCommandHelper.EscapeTableName("WOR1"));
            queryBuilder.AppendFormat("\r\n INNER JOIN {0}", SqlCommandHelper.EscapeTableName("OWOR"));
            queryBuilder.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("WOR1", "DocEntry"), SqlCommandHelper.EscapeTableColumnName("OWOR", "DocEntry"));
            queryBuilder.AppendFormat("\r\n LEFT JOIN {0}", SqlCommandHelper.EscapeTableName("TORDENIA_OSPL"));
            queryBuilder.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSPL", "Code"), SqlCommandHelper.EscapeTableColumnName("OWOR", "U_TORDENIA_PLCD"));
            // The parentheses make ORDR INNER JOIN RDR1 resolve first, and only that combined
            // result is left-joined. Without them the inner join would apply after the LEFT JOIN
            // and drop every component whose order has no matching sales order line.
            queryBuilder.AppendFormat("\r\n LEFT JOIN ( {0}", SqlCommandHelper.EscapeTableName("ORDR"));
            queryBuilder.AppendFormat("\r\n INNER JOIN {0}", SqlCommandHelper.EscapeTableName("RDR1"));
            queryBuilder.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("RDR1", "DocEntry"), SqlCommandHelper.EscapeTableColumnName("ORDR", "DocEntry"));
            // Sales order lines are matched by the order's OriginAbs document and by the produced
            // item code, not by the component item code. So the RDR1 fields describe the finished
            // product's sales line.
            queryBuilder.AppendFormat("\r\n ) ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("ORDR", "DocEntry"), SqlCommandHelper.EscapeTableColumnName("OWOR", "OriginAbs"));
            queryBuilder.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("RDR1", "ItemCode"), SqlCommandHelper.EscapeTableColumnName("OWOR", "ItemCode"));
            // Only one production order is returned; the DocEntry is formatted with the database
            // culture before it is embedded in the text.
            queryBuilder.Append("\r\n WHERE ");
            queryBuilder.AddTableColumnName("OWOR", "DocEntry");
            queryBuilder.AppendFormat(" = {0}", SqlCommandHelper.FormatAndEscapeColumnValue(productionOrderDocEntry, cultureDatabase));
            return queryBuilder.ToString();
        }

        /// <summary>
        /// Returns an ordered list of DELETE and INSERT statements that refill the
        /// TMP_TN_GetFreeStock temp tables. There is one inventory table and one locked table per
        /// grouping level. Each DELETE is listed before its matching INSERT, so a run never appends
        /// to rows left from an earlier call. Each blocking level is included only when
        /// parameters.GroupingLevel compares at or above it in the enum's order. So one grouping
        /// level can enable several blocks, while the item level is always produced.
        /// </summary>
        public static List<DbQueryBuilder> GetFreeStockPreQueries_HANA(GetFreeStockParams parameters, DbTool dbTool)
        {
            List<DbQueryBuilder> queryList = new List<DbQueryBuilder>();

            // Every list entry must be a single statement. After each Add the code takes a new
            // builder, because appending to an added one would merge two statements into one list
            // entry.
            DbQueryBuilder queryBuilder = dbTool.GetQueryBuilder(false);

            // Detail-level tables are filled only when the requested grouping is at least Detail
            // in enum order. The SELECT body comes from BuildCombinedFreeStockInventoryFromPart
            // and BuildCombinedFreeStockLockedFromPart, with the level fixed per block.
            if (parameters.GroupingLevel >= SearchParams.InventoryGroupingLevel.Detail)
            {
                // Clearing the table first means the INSERT that follows leaves exactly this
                // call's rows in it.
                queryBuilder.AppendFormat("DELETE FROM \"TMP_TN_GetFreeStockInventoryDetail\" ");
                queryList.Add(queryBuilder);

                queryBuilder = dbTool.GetQueryBuilder(false);
                queryBuilder.AppendFormat("INSERT INTO \"TMP_TN_GetFreeStockInventoryDetail\" ");
                BuildCombinedFreeStockInventoryFromPart(queryBuilder, "\r\n", null, SearchParams.InventoryGroupingLevel.Detail,
                    parameters.TordeniaWarehouseCode, parameters.BatchNumber, parameters.ExcludeLostAndFound, parameters.ExcludeDisallowedLocations, parameters.IsPickLocation, parameters.OnlyFromBinLocation,
                    parameters.ItemCode, null, parameters.ListOfBatchAttributes, parameters.PrioritizeByPickLocations, dbTool.CultureInfo);
                queryList.Add(queryBuilder);

                queryBuilder = dbTool.GetQueryBuilder(false);
                queryBuilder.AppendFormat("DELETE FROM \"TMP_TN_GetFreeStockLockedDetail\" ");
                queryList.Add(queryBuilder);

                queryBuilder = dbTool.GetQueryBuilder(false);
                queryBuilder.AppendFormat("INSERT INTO \"TMP_TN_GetFreeStockLockedDetail\" ");
                // The locked part also receives the Ignore* document and card values, which the
                // inventory part does not take.
                BuildCombinedFreeStockLockedFromPart(queryBuilder, "\r\n ", null, SearchParams.InventoryGroupingLevel.Detail,
                    parameters.TordeniaWarehouseCode, parameters.BatchNumber, parameters.ExcludeLostAndFound, parameters.ExcludeDisallowedLocations, parameters.IsPickLocation, parameters.OnlyFromBinLocation,
                    parameters.IgnoreDocType, parameters.IgnoreDocEntry, parameters.IgnoreDocLine, parameters.IgnoreCardCode,
                    parameters.ItemCode, null, parameters.ListOfBatchAttributes, dbTool.CultureInfo);
                queryList.Add(queryBuilder);

                // A fresh builder is left ready, so the next block or the item-level DELETE starts
                // from empty text.
                queryBuilder = dbTool.GetQueryBuilder(false);
            }

            // LUID tables follow the same DELETE-then-INSERT pattern, gated on GroupingLevel being
            // at least LUID.
            if (parameters.GroupingLevel >= SearchParams.InventoryGroupingLevel.LUID)
            {
                queryBuilder.AppendFormat("DELETE FROM \"TMP_TN_GetFreeStockInventoryLUID\" ");
                queryList.Add(queryBuilder);

                queryBuilder = dbTool.GetQueryBuilder(false);
                queryBuilder.AppendFormat("INSERT INTO \"TMP_TN_GetFreeStockInventoryLUID\" ");
                BuildCombinedFreeStockInventoryFromPart(queryBuilder, "\r\n ", null, SearchParams.InventoryGroupingLevel.LUID,
                    parameters.TordeniaWarehouseCode, parameters.BatchNumber, parameters.ExcludeLostAndFound, parameters.ExcludeDisallowedLocations, parameters.IsPickLocation, parameters.OnlyFromBinLocation,
                    parameters.ItemCode, null, parameters.ListOfBatchAttributes, parameters.PrioritizeByPickLocations, dbTool.CultureInfo);
                queryList.Add(queryBuilder);

                queryBuilder = dbTool.GetQueryBuilder(false);
                queryBuilder.AppendFormat("DELETE FROM \"TMP_TN_GetFreeStockLockedLUID\" ");
                queryList.Add(queryBuilder);

                queryBuilder = dbTool.GetQueryBuilder(false);
                queryBuilder.AppendFormat("INSERT INTO \"TMP_TN_GetFreeStockLockedLUID\" ");
                BuildCombinedFreeStockLockedFromPart(queryBuilder, "\r\n ", null, SearchParams.InventoryGroupingLevel.LUID,
                    parameters.TordeniaWarehouseCode, parameters.BatchNumber, parameters.ExcludeLostAndFound, parameters.ExcludeDisallowedLocations, parameters.IsPickLocation, parameters.OnlyFromBinLocation,
                    parameters.IgnoreDocType, parameters.IgnoreDocEntry, parameters.IgnoreDocLine, parameters.IgnoreCardCode,
                    parameters.ItemCode, null, parameters.ListOfBatchAttributes, dbTool.CultureInfo);
                queryList.Add(queryBuilder);

                queryBuilder = dbTool.GetQueryBuilder(false);
            }

            // Batch-level tables are gated on GroupingLevel being at least
            // BatchNumberBestBeforeDate.
            if (parameters.GroupingLevel >= SearchParams.InventoryGroupingLevel.BatchNumberBestBeforeDate)
            {
                queryBuilder.AppendFormat("DELETE FROM \"TMP_TN_GetFreeStockInventoryBatch\" ");
                queryList.Add(queryBuilder);

                queryBuilder = dbTool.GetQueryBuilder(false);
                queryBuilder.AppendFormat("INSERT INTO \"TMP_TN_GetFreeStockInventoryBatch\" ");
                BuildCombinedFreeStockInventoryFromPart(queryBuilder, "\r\n ", null, SearchParams.InventoryGroupingLevel.BatchNumberBestBeforeDate,
                    parameters.TordeniaWarehouseCode, parameters.BatchNumber, parameters.ExcludeLostAndFound, parameters.ExcludeDisallowedLocations, parameters.IsPickLocation, parameters.OnlyFromBinLocation,
                    parameters.ItemCode, null, parameters.ListOfBatchAttributes, parameters.PrioritizeByPickLocations, dbTool.CultureInfo);
                queryList.Add(queryBuilder);

                queryBuilder = dbTool.GetQueryBuilder(false);
                queryBuilder.AppendFormat("DELETE FROM \"TMP_TN_GetFreeStockLockedBatch\" ");
                queryList.Add(queryBuilder);

                queryBuilder = dbTool.GetQueryBuilder(false);
                queryBuilder.AppendFormat("INSERT INTO \"TMP_TN_GetFreeStockLockedBatch\" ");
                BuildCombinedFreeStockLockedFromPart(queryBuilder, "\r\n ", null, SearchParams.InventoryGroupingLevel.BatchNumberBestBeforeDate,
                    parameters.TordeniaWarehouseCode, parameters.BatchNumber, parameters.ExcludeLostAndFound, parameters.ExcludeDisallowedLocations, parameters.IsPickLocation, parameters.OnlyFromBinLocation,
                    parameters.IgnoreDocType, parameters.IgnoreDocEntry, parameters.IgnoreDocLine, parameters.IgnoreCardCode,
                    parameters.ItemCode, null, parameters.ListOfBatchAttributes, dbTool.CultureInfo);
                queryList.Add(queryBuilder);

                queryBuilder = dbTool.GetQueryBuilder(false);
            }

            // The item and quality status tables are refilled for any grouping level, so the list
            // always ends with these four statements. For example, a level below all three
            // thresholds yields a list of exactly four queries, while a level that passes all
            // three yields sixteen.
            queryBuilder.AppendFormat("DELETE FROM \"TMP_TN_GetFreeStockInventoryItem\" ");
            queryList.Add(queryBuilder);

            queryBuilder = dbTool.GetQueryBuilder(false);
            queryBuilder.AppendFormat("INSERT INTO \"TMP_TN_GetFreeStockInventoryItem\" ");
            // Only the item-level calls pass ItemTransactionalInfoKey; the Detail, LUID and batch
            // calls pass null in that position.
            BuildCombinedFreeStockInventoryFromPart(queryBuilder, "\r\n ", null, SearchParams.InventoryGroupingLevel.ItemQualityStatus,
                parameters.TordeniaWarehouseCode, parameters.BatchNumber, parameters.ExcludeLostAndFound, parameters.ExcludeDisallowedLocations, parameters.IsPickLocation, parameters.OnlyFromBinLocation,
                parameters.ItemCode, parameters.ItemTransactionalInfoKey, parameters.ListOfBatchAttributes, parameters.PrioritizeByPickLocations, dbTool.CultureInfo);
            queryList.Add(queryBuilder);

            queryBuilder = dbTool.GetQueryBuilder(false);
            queryBuilder.AppendFormat("DELETE FROM \"TMP_TN_GetFreeStockLockedItem\" ");
            queryList.Add(queryBuilder);

            queryBuilder = dbTool.GetQueryBuilder(false);
            queryBuilder.AppendFormat("INSERT INTO \"TMP_TN_GetFreeStockLockedItem\" ");
            BuildCombinedFreeStockLockedFromPart(queryBuilder, "\r\n ", null, SearchParams.InventoryGroupingLevel.ItemQualityStatus,
                parameters.TordeniaWarehouseCode, parameters.BatchNumber, parameters.ExcludeLostAndFound, parameters.ExcludeDisallowedLocations, parameters.IsPickLocation, parameters.OnlyFromBinLocation,
                parameters.IgnoreDocType, parameters.IgnoreDocEntry, parameters.IgnoreDocLine, parameters.IgnoreCardCode,
                parameters.ItemCode, parameters.ItemTransactionalInfoKey, parameters.ListOfBatchAttributes, dbTool.CultureInfo);
            queryList.Add(queryBuilder);

            // Each block adds its statements in DELETE, INSERT, DELETE, INSERT order, so callers
            // must execute the list sequentially.
            return queryList;
        }

        /// <summary>
        /// Builds the main free-stock SELECT from the body and WHERE helpers, then applies one of
        /// three orderings. A non-empty custom code sorts by that code. Customized_Code with an
        /// empty custom code adds no ordering at all. Any other choice uses
        /// BuildCombinedFreeStockOrderBy.
        /// </summary>
        public static DbQueryBuilder GetCombinedFreeStock(GetFreeStockParams parameters, DbTool dbTool)
        {
            DbQueryBuilder queryBuilder = dbTool.GetQueryBuilder(false);

            // For a custom order clause the whole query is wrapped as a derived table named
            // FREESTOCK. The caller's text is then appended after the closing alias, so it can
            // refer to FREESTOCK columns.
            if (parameters.OrderBy == SearchParams.FreeStockOrderBy.Customized_Code && !string.IsNullOrEmpty(parameters.OrderByCustomCode))
            {
                queryBuilder.Select.EscTableName("FREESTOCK").Append(".*").From.CRLF.Append("(");
            }

            // The body and the WHERE clause are appended in this order. The wrapper's opening
            // text, when present, must already be in the builder before them.
            BuildCombinedFreeStockWithoutWhereClause(queryBuilder, parameters, dbTool);

            BuildCombinedFreeStockWhereClause(queryBuilder, parameters, dbTool.CultureInfo);

            // Closes the derived table opened above and appends OrderByCustomCode verbatim. The
            // condition must match the opening one exactly, or the parentheses would not balance.
            if (parameters.OrderBy == SearchParams.FreeStockOrderBy.Customized_Code
                && !string.IsNullOrEmpty(parameters.OrderByCustomCode))
            {
                queryBuilder.CRLF.Append(")").As.EscTableName("FREESTOCK").CRLF
                    .Append(parameters.OrderByCustomCode);
            }
            else if (parameters.OrderBy != SearchParams.FreeStockOrderBy.Customized_Code)
            {
                // Reached only when OrderBy is not Customized_Code. The shared helper then derives
                // the ORDER BY from the grouping level, the order choice, CustomOrderBy and
                // PrioritizeByPickLocations.
                BuildCombinedFreeStockOrderBy(queryBuilder, parameters.GroupingLevel, parameters.OrderBy, parameters.CustomOrderBy, parameters.PrioritizeByPickLocations);
            }

            return queryBuilder;
        }

        /// <summary>
        /// Creates query for getting first lined up location code by line and order.
        /// </summary>
        public static string GetQueryFirstLinedUpLocationCodesAndIngredientMustBeProducedForProductionLine(string productionLineCode, int productionOrderLine, int productionOrderDocEntry, CultureInfo cultureDatabase, DbTool dbTool)
        {
            //Note: Top 1 is needed to prevent an error if by some data there is no unique order line.
            DbQueryBuilder queryBuilder = dbTool.GetQueryBuilder(false);
            // Both columns come from the same TORDENIA_LIUP row. The row is chosen by the production
            // line, order line and order entry.
            queryBuilder.Append("SELECT TOP 1 ");
            // The int arguments are passed to a helper that takes nullable ints, so here both the
            // order line and order entry filters are always present in the WHERE clause.
            queryBuilder.Append(SqlCommandHelper.EscapeColumnName("LinedUpLocationCode"));
            queryBuilder.Append(", ");
            queryBuilder.Append(SqlCommandHelper.EscapeColumnName("IngredientMustBeProduced"));
            queryBuilder.Append(" FROM ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_LIUP"));
            queryBuilder.Append(" WHERE ");
            // Without an ORDER BY, which matching row TOP 1 returns when several match is left to
            // the database.
            queryBuilder.Append(GetWhereClauseGetLinedUpLocationsForProductionLine(productionLineCode, productionOrderLine, productionOrderDocEntry, cultureDatabase));
            return queryBuilder.ToString();
        }

        /// <summary>
        /// Builds only the WHERE condition text, without the WHERE keyword, so callers can embed
        /// it. The production line filter is always present, and the two nullable filters are added
        /// only when they have a value. For example, ("L1", null, 42) gives ProductionLineCode =
        /// &lt;escaped 'L1'&gt; AND ProductionOrderDocEntry = &lt;escaped 42&gt;.
        /// </summary>
        public static string GetWhereClauseGetLinedUpLocationsForProductionLine(string productionLineCode, int? productionOrderLine, int? productionOrderDocEntry, CultureInfo cultureDatabase)
        {
            // The capacity is only an initial size; the builder grows if the clause is longer.
            StringBuilder queryBuilder = new StringBuilder(254);

            queryBuilder.Append(SqlCommandHelper.EscapeColumnName("ProductionLineCode"));
            queryBuilder.Append(" = ");
            queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(productionLineCode, cultureDatabase));

            // A null order line means no filter on ProductionOrderLineNum, so rows for every line
            // of the production line match.
            if (productionOrderLine.HasValue)
            {
                queryBuilder.Append(" AND ");
                queryBuilder.Append(SqlCommandHelper.EscapeColumnName("ProductionOrderLineNum"));
                queryBuilder.Append(" = ");
                queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(productionOrderLine.Value, cultureDatabase));
            }

            // A null entry leaves ProductionOrderDocEntry unfiltered, matching rows across all
            // production orders.
            if (productionOrderDocEntry.HasValue)
            {
                queryBuilder.Append(" AND ");
                queryBuilder.Append(SqlCommandHelper.EscapeColumnName("ProductionOrderDocEntry"));
                queryBuilder.Append(" = ");
                queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(productionOrderDocEntry.Value, cultureDatabase));
            }

            return queryBuilder.ToString();
        }

        /// <summary>
        /// Returns the InternalKey of every TORDENIA_WOFL row whose Name equals the given name, so
        /// an empty result means no workflow has that name.
        /// </summary>
        public static string GetQueryGetWorkflowByName(string name, CultureInfo cultureDatabase)
        {
            StringBuilder queryBuilder = new StringBuilder(255);
            queryBuilder.Append("SELECT ");
            queryBuilder.Append(SqlCommandHelper.EscapeColumnName("InternalKey"));
            queryBuilder.Append(" FROM ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_WOFL"));
            queryBuilder.Append(" WHERE ");
            queryBuilder.Append(SqlCommandHelper.EscapeColumnName("Name"));
            queryBuilder.Append(" = ");
            queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(name, cultureDatabase));
            return queryBuilder.ToString();
        }

        /// <summary>
        /// Same lookup as GetQueryGetWorkflowByName, but rows with the given internalKey are
        /// excluded. Any returned key therefore belongs to a different row with the same name. For
        /// example, name "X" with key 7 lists other workflows named "X" but never workflow 7.
        /// </summary>
        public static string GetQueryGetWorkflowByNameWithAnotherInternalKey(string name, CultureInfo cultureDatabase, DbTool dbTool, int internalKey)
        {
            DbQueryBuilder queryBuilder = dbTool.GetQueryBuilder(false);
            queryBuilder.Select.EscColumnName("InternalKey");
            queryBuilder.CRLF.From.EscTableName("TORDENIA_WOFL");
            // The name goes through the builder's String_ method, while the key below is formatted
            // with cultureDatabase; dbTool and cultureDatabase are both needed.
            queryBuilder.CRLF.Where.EscColumnName("Name").Eq.String_(name);
            queryBuilder.And.EscColumnName("InternalKey").NotEq.Append(SqlCommandHelper.FormatAndEscapeColumnValue(internalKey, cultureDatabase));
            return queryBuilder.ToString();
        }
        /// <summary>
        /// Exports all items listed in TORDENIA_OITM_MANAGED_BY_TORDENIA, with their item group name.
        /// </summary>
        public static string GetItemMasterDataToExport(DbTool dbTool)
        {
            DbQueryBuilder queryBuilder = dbTool.GetQueryBuilder(false);
            queryBuilder.Append("SELECT ");
            queryBuilder.AddTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode");
            queryBuilder.Append(", ");
            queryBuilder.AddTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemName");
            queryBuilder.Append(", ");
            queryBuilder.AddTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "InvntItem");
            queryBuilder.Append(", ");
            queryBuilder.AddTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "SellItem");
            queryBuilder.Append(", ");
            queryBuilder.AddTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "PrchseItem");
            queryBuilder.Append(", ");
            queryBuilder.AddTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ManBtchNum");
            queryBuilder.Append(", ");
            queryBuilder.AddTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ManSerNum");
            queryBuilder.Append(", ");
            queryBuilder.AddTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_HBBD");
            queryBuilder.Append(", ");
            queryBuilder.AddTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_HBN2");
            queryBuilder.Append(", ");
            queryBuilder.AddTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "CodeBars");
            queryBuilder.Append(", ");
            queryBuilder.AddTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItmsGrpCod");
            queryBuilder.Append(", ");
            queryBuilder.AddTableColumnName("OITB", "ItmsGrpNam");
            queryBuilder.Append(" FROM ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA"));
            // The builder's WITH_NOLOCK text is placed directly after the main table name, before
            // the join.
            queryBuilder.Append(queryBuilder.WITH_NOLOCK);
            // LEFT JOIN keeps items whose group code has no OITB row; such items export with a
            // null ItmsGrpNam.
            queryBuilder.Append(" LEFT JOIN ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("OITB"));
            queryBuilder.Append(" ON ");
            queryBuilder.AddTableColumnName("OITB", "ItmsGrpCod");
            queryBuilder.Append(" = ");
            queryBuilder.AddTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItmsGrpCod");
            // Sorting by ItemCode and then ItemName gives the export a fixed row order.
            queryBuilder.Append(" ORDER BY ");
            queryBuilder.AddTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode");
            queryBuilder.Append(", ");
            queryBuilder.AddTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemName");

            return queryBuilder.ToString();
        }


        /// <summary>
        /// Returns the InternalKey of TORDENIA_WFWW rows with the given TypeName. When
        /// ignoreThisCode is set, that key is excluded, so any result means another row already
        /// uses the type name.
        /// </summary>
        public static string GetQueryGetWorkflowByTypeName(string typeName, int? ignoreThisCode, CultureInfo cultureDatabase)
        {
            StringBuilder queryBuilder = new StringBuilder(255);
            queryBuilder.Append("SELECT ");
            queryBuilder.Append(SqlCommandHelper.EscapeColumnName("InternalKey"));
            queryBuilder.Append(" FROM ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_WFWW"));
            queryBuilder.Append(" WHERE ");
            queryBuilder.Append(SqlCommandHelper.EscapeColumnName("TypeName"));
            queryBuilder.Append(" = ");
            queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(typeName, cultureDatabase));
            // A null ignoreThisCode adds no exclusion, and every row with the type name is
            // returned.
            if (ignoreThisCode != null)
            {
                queryBuilder.Append(" AND ");
                queryBuilder.Append(SqlCommandHelper.EscapeColumnName("InternalKey"));
                queryBuilder.Append(" <> ");
                queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(ignoreThisCode.Value, cultureDatabase));
            }
            return queryBuilder.ToString();
        }

        /// <summary>
        /// Selects the BinaryCode column of the TORDENIA_WFSC row with the given InternalKey; there
        /// is one result row per matching key.
        /// </summary>
        public static string GetQueryGetWorkflowScriptBinaryCode(int key, CultureInfo cultureDatabase)
        {
            StringBuilder queryBuilder = new StringBuilder(255);
            queryBuilder.Append("SELECT ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_WFSC", "BinaryCode"));
            queryBuilder.Append("FROM ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_WFSC"));
            queryBuilder.Append(" WHERE ");
            queryBuilder.Append(SqlCommandHelper.EscapeColumnName("InternalKey"));
            queryBuilder.Append(" = ");
            queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(key, cultureDatabase));
            return queryBuilder.ToString();
        }

        /// <summary>
        /// Generic existence query: returns the column itself for each row where it equals value,
        /// so the row count shows how often the value occurs. Table and column names from the
        /// caller pass through the escape helpers. For example, (5, "T", "C") gives SELECT C FROM T
        /// WHERE C = &lt;escaped 5&gt;, with names escaped.
        /// </summary>
        public static string GetQueryGetRowsForValueOnTable(object value,string tableName, string columnName, CultureInfo cultureDatabase)
        {
            StringBuilder queryBuilder = new StringBuilder(255);
            queryBuilder.Append("SELECT ");
            queryBuilder.Append(SqlCommandHelper.EscapeColumnName(columnName));
            queryBuilder.Append(" FROM ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName(tableName));
            queryBuilder.Append(" WHERE ");
            queryBuilder.Append(SqlCommandHelper.EscapeColumnName(columnName));
            queryBuilder.Append(" = ");
            // The value is typed as object, so its formatting depends on its runtime type and on
            // cultureDatabase.
            queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(value, cultureDatabase));
            return queryBuilder.ToString();
        }


        /// <summary>
        /// Returns GoToQualityStatusCode when a transition from fromQualityStatusCode to
        /// toQualityStatusCode exists that the given user may use. An empty result means there is
        /// no such transition for that user.
        /// </summary>
        public static string GetQueryGetQualityStatusTransition (string fromQualityStatusCode, string toQualityStatusCode, int userID, CultureInfo cultureDatabase)
        {
            StringBuilder queryBuilder = new StringBuilder(255);
            queryBuilder.Append("SELECT ");
            queryBuilder.Append(SqlCommandHelper.EscapeColumnName("GoToQualityStatusCode"));
            queryBuilder.Append(" FROM ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_QSTT"));
            //Add line to check user groups
            queryBuilder.AppendFormat("\r\n INNER JOIN {0} ON {1} = {2} OR {2} IS NULL ", SqlCommandHelper.EscapeColumnName("OUSR")
                                                                                       , SqlCommandHelper.EscapeTableColumnName("OUSR", "U_TORDENIA_USGR")
                                                                                       , SqlCommandHelper.EscapeTableColumnName("TORDENIA_QSTT", "UserGroup")
                                                                                       );
            // The join to OUSR pairs each transition with users in its UserGroup. A transition
            // whose UserGroup is NULL pairs with every user, so it is open to all. The filters
            // below then keep the requested source status, which is stored in ParentCode, and the
            // requested target status.
            queryBuilder.AppendFormat("\r\n WHERE {0} = {1} ", SqlCommandHelper.EscapeColumnName("ParentCode")
                                                           , SqlCommandHelper.FormatAndEscapeColumnValue(fromQualityStatusCode, cultureDatabase));
            queryBuilder.AppendFormat("\r\n AND {0} = {1} ", SqlCommandHelper.EscapeColumnName("GoToQualityStatusCode")
                                                           , SqlCommandHelper.FormatAndEscapeColumnValue(toQualityStatusCode, cultureDatabase));
            // Restricting OUSR to one user turns the join into a permission check. For example, if
            // a transition's UserGroup is G, it is returned only when this user's U_TORDENIA_USGR
            // is G.
            queryBuilder.AppendFormat("\r\n AND {0} = {1} ", SqlCommandHelper.EscapeTableColumnName("OUSR", "INTERNAL_K")
                                                           , SqlCommandHelper.FormatAndEscapeColumnValue(userID, cultureDatabase));
            return queryBuilder.ToString();
        }

        /// <summary>
        /// Lists the codes of printers in TORDENIA_OSPR that are set up for the given page size.
        /// </summary>
        public static string GetQueryGetPrintersByPageSize(string pagesizeCode, CultureInfo cultureDatabase)
        {
            StringBuilder queryBuilder = new StringBuilder(255);
            queryBuilder.Append("SELECT ");
            queryBuilder.Append(SqlCommandHelper.EscapeColumnName("TORDENIA_OSPR"));
            queryBuilder.Append(".");
            queryBuilder.Append(SqlCommandHelper.EscapeColumnName("Code"));
            queryBuilder.Append(" FROM ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSPR"));
            queryBuilder.Append(" WHERE ");
            queryBuilder.Append(SqlCommandHelper.EscapeColumnName("TORDENIA_OSPR"));
            queryBuilder.Append(".");
            queryBuilder.Append(SqlCommandHelper.EscapeColumnName("PageSizeCode"));
            queryBuilder.Append(" = ");
            queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(pagesizeCode, cultureDatabase));
            // Sorting IsDefault descending puts rows with the higher IsDefault value first, so a
            // caller reading the first row gets the preferred printer.
            queryBuilder.Append(" ORDER BY ");
            queryBuilder.Append(SqlCommandHelper.EscapeColumnName("TORDENIA_OSPR"));
            queryBuilder.Append(".");
            queryBuilder.Append(SqlCommandHelper.EscapeColumnName("IsDefault"));
            queryBuilder.Append(" DESC ");
            return queryBuilder.ToString();
        }

    }
}
