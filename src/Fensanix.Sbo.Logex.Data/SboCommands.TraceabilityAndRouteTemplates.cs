/*
 * Builds SQL text for stock traceability reports, backward and forward batch genealogy, stock
 * quantity totals, and route template and route lookups. Each method only returns a query string
 * and never runs it. The traceability and quantity queries come from a DbQueryBuilder obtained
 * from the DbTool. With archive scanning on, the traceability queries read live and archived
 * inventory rows together. The route queries use a plain StringBuilder and format values with the
 * database culture passed in. Optional joins and the WHERE filters that use them are added under
 * the same conditions, so a filter names a joined table only when that join was emitted.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Text;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Sbo.Logex.Data.SearchParams;
using Fensanix.Foundation.Data.DbClient;
using System.Collections.Generic;
using Fensanix.Foundation.Data.SqlClient;


namespace Fensanix.Sbo.Logex.Data
{
    public static partial class SboCommands
    {
        /// <summary>
        /// Lists the distinct item, item name, batch and best-before combinations in inventory rows
        /// that match every filter supplied in the parameters. A null filter, and an empty
        /// SerialNumber, ItemGroups or SboWarehouses, adds no condition. The joins are written in
        /// full before any WHERE text, because the filters below refer to tables that only the
        /// conditional joins bring in.
        /// </summary>
        public static string GetQueryTraceability(TraceabilityReportParams parameters, DbTool dbTool, ArchivingInfo archivingInfo)
        {
            DbQueryBuilder query = dbTool.GetQueryBuilder();
            // The select list refers to the alias TORDENIA_INVD before the FROM source exists. The
            // source text follows either from the archive subquery or from the plain table name at
            // the next step.
            query.Append(@"SELECT DISTINCT ", query.AsIdentifierWithAlias("TORDENIA_INVD", "ItemCode", "ItemCode"), ", ",
                query.AsIdentifierWithAlias("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemName", "ItemName"), ", ",
                SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_ITRI", "BatchNumber", "BatchNumber"), ", ",
                SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_ITRI", "BestBeforeDate", "BestBeforeDate"),
                @"
 FROM ");
            // With archive scanning on, live and archived rows are combined by UNION ALL and the
            // result takes the alias TORDENIA_INVD at the next step. Every later reference to TORDENIA_INVD
            // columns therefore works unchanged in both modes. Only ItemCode, StorLocCode and
            // ItemTransactionalInfoKey are projected, so any new TORDENIA_INVD column used below must
            // be added to both SELECTs here.
            if (archivingInfo.Use.Has(ArchiveUse.ScanForArchivedDocuments))
            {
                // TablePrefix is placed directly in front of the quoted archive table name with no
                // separator. Any qualifier it carries must already include its own trailing dot or
                // equivalent.
                query.Append("(",
                    @"
    SELECT ", query.AsIdentifier("TORDENIA_INVD", "ItemCode"), ", ", query.AsIdentifier("TORDENIA_INVD", "StorLocCode"), ", ", query.AsIdentifier("TORDENIA_INVD", "ItemTransactionalInfoKey"),
                    @"
    FROM ", query.AsIdentifier("TORDENIA_INVD"),
                    @"
    UNION ALL",
                    @"
    SELECT ", query.AsIdentifier("TORDENIA_AR_INVD", "ItemCode"), ", ", query.AsIdentifier("TORDENIA_AR_INVD", "StorLocCode"), ", ", query.AsIdentifier("TORDENIA_AR_INVD", "ItemTransactionalInfoKey"),
                    @"
    FROM ", archivingInfo.TablePrefix, query.AsIdentifier("TORDENIA_AR_INVD"),
                    @"
 ) ");
            }
            // In archive mode this identifier becomes the alias written after the closing
            // parenthesis. Otherwise it is the table itself. The INNER JOIN drops inventory rows
            // whose item has no row in TORDENIA_OITM_MANAGED_BY_TORDENIA, and WITH_NOLOCK is
            // applied to that joined table only.
            query.Append(query.AsIdentifier("TORDENIA_INVD"),
                @"
 INNER JOIN ", query.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA"), query.WITH_NOLOCK, " ON ", query.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode"), " = ", query.AsIdentifier("TORDENIA_INVD", "ItemCode")
            );
            
            // TORDENIA_OSEL and TORDENIA_OSWH are joined only under this condition. The warehouse filter in
            // the WHERE clause uses the identical condition, so change both together or TORDENIA_OSWH
            // will be referenced without being joined.
            if (parameters.SboWarehouses != null && parameters.SboWarehouses.Count > 0)
            {
                // Both joins are INNER, so when a warehouse filter is given, rows whose location
                // has no TORDENIA_OSEL row, or whose warehouse has no TORDENIA_OSWH row, are
                // dropped before the IN test runs.
                query.Append(@"
 INNER JOIN ", query.AsIdentifier("TORDENIA_OSEL"), " ON ", query.AsIdentifier("TORDENIA_OSEL", "Code"), " = ", query.AsIdentifier("TORDENIA_INVD", "StorLocCode"));
                query.Append(@"
 INNER JOIN ", query.AsIdentifier("TORDENIA_OSWH"), " ON ", query.AsIdentifier("TORDENIA_OSWH", "Code"), " = ", query.AsIdentifier("TORDENIA_OSEL", "TordeniaWhsCode"));
            }

            // The TORDENIA_SENU join and the serial-number filter below share this test. An empty
            // string skips both.
            if (!string.IsNullOrEmpty(parameters.SerialNumber))
            {
                query.Append(@"
 INNER JOIN ", query.AsIdentifier("TORDENIA_SENU"), " ON ", query.AsIdentifier("TORDENIA_SENU", "ItemCode"), " = ", query.AsIdentifier("TORDENIA_INVD", "ItemCode"));
                // The two join conditions below contain literal zeros and sit between these two
                // Flags calls. Text appended after ENABLE_ZERO_ESCAPE is handled with the
                // builder's zero escaping switched back on.
                query.Flags(QBF.ESCAPE_ZEROES);
                // Wrapping both sides in IFNULL(..., 0) lets a serial with no ItriKey match
                // inventory rows with no transactional info key. Two NULLs would never compare
                // equal without it.
                query.AppendFormat(" AND IFNULL({0}, 0) = IFNULL({1}, 0)", query.AsIdentifier("TORDENIA_SENU", "ItriKey"), query.AsIdentifier("TORDENIA_INVD", "ItemTransactionalInfoKey"));
                // When the serial's LUID is NULL, the left side takes the inventory row's own
                // value and the test always passes. For example, LUID 5 against LogUnitIdentKey 5
                // passes, LUID 5 against NULL compares 5 to 0 and fails, and a NULL LUID matches
                // any row.
                query.AppendFormat(" AND IFNULL({0}, IFNULL({1},0)) = IFNULL({1},0)", query.AsIdentifier("TORDENIA_SENU", "LUID"), query.AsIdentifier("TORDENIA_INVD", "LogUnitIdentKey"));
                query.Flags(QBF.ENABLE_ZERO_ESCAPE);
            }

            // A LEFT JOIN keeps rows whose location is not a production line output, but the later
            // filter on TORDENIA_OSPL.Code drops them again whenever a line code is given.
            if (parameters.ProductionLineCode != null)
            {
                query.Append(@"
 LEFT JOIN ", query.AsIdentifier("TORDENIA_OSPL"), " ON ", query.AsIdentifier("TORDENIA_OSPL", "OutputLocationCode"), " = ", query.AsIdentifier("TORDENIA_INVD", "StorLocCode"));
            }

            // The LEFT JOIN keeps items without transactional info, and their batch and
            // best-before columns come out NULL. A BatchNumber or BatchNumber2 filter below
            // compares against TORDENIA_ITRI and therefore excludes those rows.
            query.Append(@"
 LEFT JOIN ", query.AsIdentifier("TORDENIA_ITRI"), " ON ", query.AsIdentifier("TORDENIA_ITRI", "InternalKey"), " = ", query.AsIdentifier("TORDENIA_INVD", "ItemTransactionalInfoKey"));

            // The first filter writes WHERE and each later one writes AND, so every filter block
            // must reset this value after appending. With no filters set, the query has no WHERE
            // clause at all.
            string wherePrefix = @"
 WHERE ";

            if (parameters.ItemCode != null)
            {
                query.Append(wherePrefix, query.AsIdentifier("TORDENIA_INVD", "ItemCode"), " = ", query.AsString(parameters.ItemCode));
                wherePrefix = " AND ";
            }

            if (parameters.BatchNumber != null)
            {
                query.Append(wherePrefix, query.AsIdentifier("TORDENIA_ITRI", "BatchNumber"), " = ", query.AsString(parameters.BatchNumber));
                wherePrefix = " AND ";
            }

            if (parameters.BatchNumber2 != null)
            {
                query.Append(wherePrefix, query.AsIdentifier("TORDENIA_ITRI", "InternalBatchNumber"), " = ", query.AsString(parameters.BatchNumber2));
                wherePrefix = " AND ";
            }

            if (!string.IsNullOrEmpty(parameters.SerialNumber))
            {
                query.Append(wherePrefix, query.AsIdentifier("TORDENIA_SENU", "SerialNumber"), " = ", query.AsString(parameters.SerialNumber));
                wherePrefix = " AND ";
            }

            if (parameters.Barcode != null)
            {
                query.Append(wherePrefix, query.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "CodeBars"), " = ", query.AsString(parameters.Barcode));
                wherePrefix = " AND ";
            }

            if (parameters.ProductionLineCode != null)
            {
                query.Append(wherePrefix, query.AsIdentifier("TORDENIA_OSPL", "Code"), " = ", query.AsString(parameters.ProductionLineCode));
                wherePrefix = " AND ";
            }

            if (parameters.DateFrom != null)
            {
                // The date range applies only when DateFrom is set, and a DateTill without a
                // DateFrom is ignored. When DateTill is missing, the upper bound is DateTime.Now
                // at the moment the query text is built, not when it runs. The DateTime values are
                // handed to Append as they are, so the builder decides their SQL form.
                query.Append(wherePrefix, query.AsIdentifier("TORDENIA_INVD", "CreateDate"), " BETWEEN ", parameters.DateFrom.Value , " AND ", parameters.DateTill != null ? parameters.DateTill.GetValueOrDefault() : DateTime.Now);
                wherePrefix = " AND ";
            }

            if (parameters.ItemGroups != null && parameters.ItemGroups.Count > 0)
            {
                // The whole ItemGroups collection is passed to Append, and the builder renders the
                // list inside the parentheses. The Count check keeps an empty list from producing
                // "IN ( )".
                query.Append(wherePrefix, query.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItmsGrpCod"), " IN ( ", parameters.ItemGroups, " )");
                wherePrefix = " AND ";
            }

            if (parameters.SboWarehouses != null && parameters.SboWarehouses.Count > 0)
            {
                // This is the last filter, so it does not reset wherePrefix. A filter added after
                // it must set the prefix here first.
                query.Append(wherePrefix, query.AsIdentifier("TORDENIA_OSWH", "SboWhsCode"), " IN ( ", parameters.SboWarehouses, " )");
            }

            query.Append(@"
 ORDER BY ", query.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemName"));

            return query.ToString();
        }

        /// <summary>
        /// Finds the items and batches linked to one item through inventory rows that share a
        /// BaseEntry. A goods-issue row (oInventoryGenExit) stands as the Ingredient and a
        /// goods-receipt row (oInventoryGenEntry) as the Parent. Forward, the given item is
        /// filtered as the ingredient and its parents are listed. Backward, the aliases used in
        /// SELECT, WHERE and ORDER BY swap, while the join text keeps the fixed Parent and
        /// Ingredient roles.
        /// </summary>
        public static string GetQueryTraceabilityBackwardForward(string itemCode, string batchNumber, DateTime? bestBeforeDate, bool isBackwards, DbTool dbTool, ArchivingInfo archivingInfo)
        {
            string parentAlias;
            string parentItriAlias;
            string ingredientAlias;
            string ingredientItriAlias;

            // Example with isBackwards true: the select reads Ingredient and ITRI_Ingredient
            // columns, and the WHERE tests Parent.ItemCode plus the ITRI_Parent batch and date.
            // The query then lists what went into the receipts of the given item.
            if (isBackwards)
            {
                parentAlias = "Ingredient";
                parentItriAlias = "ITRI_Ingredient";
                ingredientAlias = "Parent";
                ingredientItriAlias = "ITRI_Parent";
            }
            else
            {
                parentAlias = "Parent";
                parentItriAlias = "ITRI_Parent";
                ingredientAlias = "Ingredient";
                ingredientItriAlias = "ITRI_Ingredient";
            }

            // Each side gets its own builder because the two sources need different aliases. In
            // archive mode, SELECT * under UNION ALL requires TORDENIA_INVD and the archive table
            // to have matching column counts and compatible types in the same order. Clear runs
            // only after the text has been taken as a string.
            var queryBuilderParent = dbTool.GetQueryBuilder();
            var parentTableName = archivingInfo.Use.Has(ArchiveUse.ScanForArchivedDocuments)
                ? (string) queryBuilderParent.Append(
                    "(",
                    " SELECT * FROM ", queryBuilderParent.AsIdentifier("TORDENIA_INVD"),
                    " UNION ALL",
                    " SELECT * FROM ", archivingInfo.TablePrefix, queryBuilderParent.AsIdentifier("TORDENIA_AR_INVD"),
                    " ) ", queryBuilderParent.AsIdentifier("Parent"))
                : queryBuilderParent.AsIdentifierWithAlias("TORDENIA_INVD", "Parent");
            queryBuilderParent.Clear();

            var queryBuilderIngredient = dbTool.GetQueryBuilder();
            var ingredientTableName = archivingInfo.Use.Has(ArchiveUse.ScanForArchivedDocuments)
                ? (string) queryBuilderIngredient.Append(
                    "(",
                    " SELECT * FROM ", queryBuilderIngredient.AsIdentifier("TORDENIA_INVD"),
                    " UNION ALL",
                    " SELECT * FROM ", archivingInfo.TablePrefix, queryBuilderIngredient.AsIdentifier("TORDENIA_AR_INVD"),
                    " ) ", queryBuilderIngredient.AsIdentifier("Ingredient"))
                : queryBuilderIngredient.AsIdentifierWithAlias("TORDENIA_INVD", "Ingredient");

            queryBuilderIngredient.Clear();

            DbQueryBuilder query = dbTool.GetQueryBuilder();
            // The join needs the same BaseEntry with the Ingredient row as an issue and the Parent
            // row as a receipt. So only an issue and a receipt that carry the same base entry are
            // paired.
            query.Append(@"SELECT DISTINCT ", query.AsIdentifierWithAlias(parentAlias, "ItemCode", "ItemCode"), ", ",
                query.AsIdentifierWithAlias(parentAlias, "ItemName", "ItemName"), ", ",
                SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(parentItriAlias, "BatchNumber", "BatchNumber"), ", ",
                SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(parentItriAlias, "BestBeforeDate", "BestBeforeDate"),
                @"
 FROM ", parentTableName,
                @"
 INNER JOIN ", ingredientTableName, " ON ", query.AsIdentifier("Ingredient", "BaseEntry"), " = ", query.AsIdentifier("Parent", "BaseEntry"),
                " AND ", query.AsIdentifier("Ingredient", "TransType"), " = ", query.AsString(SboHelper.ConvertObjectTypeToString(SboObjectType.oInventoryGenExit)),
                " AND ", query.AsIdentifier("Parent", "TransType"), " = ", query.AsString(SboHelper.ConvertObjectTypeToString(SboObjectType.oInventoryGenEntry)),
                @"
 LEFT JOIN ", query.AsIdentifierWithAlias("TORDENIA_ITRI", "ITRI_Parent"), " ON ", query.AsIdentifier("ITRI_Parent", "InternalKey"), " = ", query.AsIdentifier("Parent", "ItemTransactionalInfoKey"),
                @"
 LEFT JOIN ", query.AsIdentifierWithAlias("TORDENIA_ITRI", "ITRI_Ingredient"), " ON ", query.AsIdentifier("ITRI_Ingredient", "InternalKey"), " = ", query.AsIdentifier("Ingredient", "ItemTransactionalInfoKey"),
                @"
 WHERE ", query.AsIdentifier(ingredientAlias, "ItemCode"), " = ", query.AsString(itemCode));

            // The batch and best-before filters apply to the side named by itemCode, and null
            // means any batch or any date. The date is compared with "=", so it must equal the
            // stored value exactly.
            if (batchNumber != null)
            {
                query.Append(" AND ", query.AsIdentifier(ingredientItriAlias, "BatchNumber"), " = ", query.AsString(batchNumber));
            }

            if (bestBeforeDate != null)
            {
                query.Append(" AND ", query.AsIdentifier(ingredientItriAlias, "BestBeforeDate"), " = ", bestBeforeDate.Value);
            }

            // The ordering uses the same four result columns as the DISTINCT list, so rows come
            // grouped by item name, then code, batch and best-before.
            query.Append(@"
 ORDER BY ", query.AsIdentifier(parentAlias, "ItemName"), ", ", query.AsIdentifier(parentAlias, "ItemCode"), ", ", query.AsIdentifier(parentItriAlias, "BatchNumber"),
                ", ", query.AsIdentifier(parentItriAlias, "BestBeforeDate"));

            return query.ToString();
        }

        /// <summary>
        /// Sums Quantity and QuantityUom2 over TORDENIA_INVT rows of one item, narrowed by optional
        /// location, logistic unit, quality statuses, transactional key, batch, best-before and
        /// warehouse. Each nullable value pairs with a check flag. A value gives an equality test,
        /// no value with the flag set gives IS NULL, and no value with the flag clear gives no
        /// test. A single flag, checkSpecificBatchBestBefore, covers both batch and best-before,
        /// and an empty string counts as no value.
        /// </summary>
        public static string GetQueryGetQuantityForSpecificItemExtended(
            string itemCode, 
            int? itemTransactionalInfoKey, 
            bool checkSpecificItemTransactionalInfoKey, 
            string batchNumber, 
            DateTime? bestBeforeDate,
            string locationCode, 
            Collection<string> qualityStatusCodes, 
            int? luid,
            bool checkSpecificBatchBestBefore,
            bool checkSpecificLUID,
            bool updateLock,
            string tordeniaWarehouseCode,
            DbTool dbTool)
        {
            DbQueryBuilder query = dbTool.GetQueryBuilder();

            // With no matching rows, SQL SUM returns NULL rather than 0, so the caller receives
            // NULL quantities in that case.
            query.Append("SELECT SUM (");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_INVT", "Quantity");
            query.Append(") AS ");
            query.Append(SqlCommandHelper.EscapeColumnName("Quantity"));

            // IFNULL inside the SUM turns missing second-unit quantities into 0 before adding. For
            // example, rows holding 2 and NULL sum to 2 instead of being skewed by the NULL.
            query.Append(", SUM (");
            query.Append(query.IFNULL + "(");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_INVT", "QuantityUom2");
            query.Append(", 0)");
            query.Append(") AS ");
            query.Append(SqlCommandHelper.EscapeColumnName("QuantityUom2"));

            // The flag sums the raw column, so it is 1 only when no matched row has a QuantityUom2
            // value. For example, two rows that are both NULL give QuantityUom2 0 with flag 1,
            // while rows holding 2 and NULL give 2 with flag 0. The caller can then tell a real
            // zero from no data.
            query.Append(", ");
            query.Append("CASE WHEN (");
            query.Append(" SUM (");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_INVT", "QuantityUom2");
            query.Append(") IS NULL) THEN ");
            query.Append(1);
            query.Append(" ELSE ");
            query.Append(0);
            query.Append(" END AS ");
            query.Append(SqlCommandHelper.EscapeColumnName(SboRecordsetHelper.GetSpecialColumnNameForNullCheck("QuantityUom2")));

            query.Append(@"
 FROM ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_INVT"));
            // The lock hint goes straight after the TORDENIA_INVT name and before the joins, so it
            // applies to that table alone.
            if (updateLock)
            {
                query.Append(query.TableUpdateLock);
            }

            query.Append(@"
 LEFT JOIN ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_ITRI"));
            query.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_INVT", "ItemTransactionalInfoKey");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_ITRI", "InternalKey");

            query.Append(@"
 LEFT JOIN ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSEL"));
            query.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_OSEL", "Code");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_INVT", "StorLocCode");

            query.Append(@"
 WHERE ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_INVT", "ItemCode");
            query.Append(" = ");
            query.Append(query.AsString(itemCode));

            if (!string.IsNullOrEmpty(locationCode))
            {
                query.Append(" AND ");
                query.Append(SqlCommandHelper.EscapeTableName("StorLocCode"));
                query.Append(" = ");
                query.Append(query.AsString(locationCode));
            }

            // Example: luid 7 adds LogUnitIdentKey = 7. A null luid with checkSpecificLUID adds IS
            // NULL, and a null luid without the flag adds nothing.
            if (luid.HasValue)
            {
                query.Append(" AND ");
                query.Append(SqlCommandHelper.EscapeColumnName("LogUnitIdentKey"));
                query.Append(" = ");
                query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(luid.Value, CultureInfo.InvariantCulture));
            }
            else if (checkSpecificLUID)
            {
                query.Append(" AND ");
                query.Append(SqlCommandHelper.EscapeColumnName("LogUnitIdentKey"));
                query.Append(" IS NULL ");
            }

            // The loop writes an empty prefix before the first code and ", " before each later
            // one, so two codes come out as "first, second". The Count check keeps an empty
            // collection from producing "IN ( )".
            if (qualityStatusCodes != null && qualityStatusCodes.Count > 0)
            {
                query.Append(" AND ");
                SqlCommandHelper.AddTableColumnName(query, "TORDENIA_INVT", "QualityStatusCode");
                query.Append(" IN ( ");

                var prefix = "";
                foreach (var qualityStatus in qualityStatusCodes)
                {
                    query.Append(prefix);
                    query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(qualityStatus, CultureInfo.InvariantCulture));
                    prefix = ", ";
                }

                query.Append(" ) ");
            }

            if (itemTransactionalInfoKey.HasValue)
            {
                query.Append(" AND ");
                query.Append(SqlCommandHelper.EscapeColumnName("ItemTransactionalInfoKey"));
                query.Append(" = ");
                query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(itemTransactionalInfoKey.Value, CultureInfo.InvariantCulture));
            }
            else if (checkSpecificItemTransactionalInfoKey)
            {
                query.Append(" AND ");
                query.Append(SqlCommandHelper.EscapeColumnName("TORDENIA_INVT"));
                query.Append(".");
                query.Append(SqlCommandHelper.EscapeColumnName("ItemTransactionalInfoKey"));
                query.Append(" IS NULL ");
            }

            // Example with checkSpecificBatchBestBefore set, a batch given and no date: the query
            // gets BatchNumber = the batch AND BestBeforeDate IS NULL, because each column takes
            // its own branch.
            if (!string.IsNullOrEmpty(batchNumber))
            {
                query.Append(" AND ");
                query.Append(SqlCommandHelper.EscapeColumnName("BatchNumber"));
                query.Append(" = ");
                query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(batchNumber, CultureInfo.InvariantCulture));
            }
            else if (checkSpecificBatchBestBefore)
            {
                // TORDENIA_ITRI is LEFT JOINed, so stock with no ITRI row also yields NULL here and is
                // counted.
                query.Append(" AND ");
                query.Append(SqlCommandHelper.EscapeColumnName("TORDENIA_ITRI"));
                query.Append(".");
                query.Append(SqlCommandHelper.EscapeColumnName("BatchNumber"));
                query.Append(" IS NULL ");
            }

            if (bestBeforeDate.HasValue)
            {
                query.Append(" AND ");
                query.Append(SqlCommandHelper.EscapeColumnName("BestBeforeDate"));
                query.Append(" = ");
                query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(bestBeforeDate.Value, CultureInfo.InvariantCulture));
            }
            else if (checkSpecificBatchBestBefore)
            {
                query.Append(" AND ");
                query.Append(SqlCommandHelper.EscapeColumnName("BestBeforeDate"));
                query.Append(" IS NULL ");
            }

            // TordeniaWhsCode comes from the LEFT JOINed TORDENIA_OSEL, so a location missing there never
            // matches a warehouse filter.
            if (!string.IsNullOrEmpty(tordeniaWarehouseCode))
            {
                query.Append(" AND ");
                query.Append(SqlCommandHelper.EscapeColumnName("TordeniaWhsCode"));
                query.Append(" = ");
                query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(tordeniaWarehouseCode, CultureInfo.InvariantCulture));
            }

            return query.ToString();
        }

        /// <summary>
        /// Returns the code, name and weekday of every route template whose Canceled column equals
        /// "N", in no defined order. The weekday column comes out under the alias "Weekday". The
        /// "N" literal is written with FormatColumnValue and the database culture.
        /// </summary>
        internal static string GetQueryGetAllRouteTemplates(CultureInfo cultureDatabase)
        {
            StringBuilder query = new StringBuilder();
            
            query.Append("SELECT ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_RTTH", "Code", "Code");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(query, "TORDENIA_RTTH", "Name", "Name");
            query.Append(", ");
            query.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_RTTH", "WeekDay", "Weekday"));
            query.Append(" FROM ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_RTTH"));
            query.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_RTTH", "Canceled");
            query.Append(" = ");
            query.Append(SqlCommandHelper.FormatColumnValue("N", cultureDatabase));
            
            return query.ToString();
        }

        /// <summary>
        /// Returns the DocEntry of one route dated on or after fromDate whose RouteStatus is 'N'
        /// and whose template has a line for the given customer and ship-to code. Only the date
        /// part of fromDate is used, so a call at 15:30 still matches routes on that same day. If
        /// getOldest is true the earliest such route comes first, otherwise the latest one does.
        /// TOP 1 picks that first row, and routes sharing a RouteDate have no defined order among
        /// themselves.
        /// </summary>
        internal static string GetQueryGetAvailableRoute(string cardCode, string shipToCode, DateTime fromDate, bool getOldest, 
            CultureInfo cultureDatabase)
        {
            StringBuilder query = new StringBuilder();

            query.Append("SELECT TOP 1 ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_RTHE", "DocEntry");
            query.AppendFormat(" FROM {0} ", SqlCommandHelper.EscapeTableName("TORDENIA_RTHE"));
            query.AppendFormat(" INNER JOIN {0} ON ", SqlCommandHelper.EscapeTableName("TORDENIA_RTTL"));
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_RTHE", "TemplateCode");
            query.Append(" = ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_RTTL", "ParentCode");
            query.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_RTHE", "RouteDate");
            query.AppendFormat(" >= {0} ", SqlCommandHelper.FormatAndEscapeColumnValue(fromDate.Date, cultureDatabase));
            query.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_RTHE", "RouteStatus");
            query.AppendFormat(" = {0} ", SqlCommandHelper.FormatAndEscapeColumnValue('N', cultureDatabase));
            query.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_RTTL", "CardCode");
            query.AppendFormat(" = {0} ", SqlCommandHelper.FormatAndEscapeColumnValue(cardCode, cultureDatabase));
            query.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_RTTL", "ShipToCode");
            query.AppendFormat(" = {0} ", SqlCommandHelper.FormatAndEscapeColumnValue(shipToCode, cultureDatabase));
            query.Append(" ORDER BY ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_RTHE", "RouteDate");
            query.Append(getOldest ? " ASC" : " DESC");

            return query.ToString();
        }

        /// <summary>
        /// Lists routes whose RouteDate equals the full date value, time part included, and whose
        /// template matches, leaving out rows with DocStatus 'C'. There is no TOP, so more than one
        /// route can come back for the same date and template.
        /// </summary>
        internal static string GetQueryGetRouteByDateAndTemplate(DateTime date, string templateCode, CultureInfo cultureDatabase)
        {
            StringBuilder query = new StringBuilder();
            query.Append("SELECT ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_RTHE", "DocEntry");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_RTHE", "RouteDate");
            query.Append(", ");
            SqlCommandHelper.AddTableColumnName(query, "TORDENIA_RTHE", "TemplateCode");
            query.Append(" FROM ");
            query.Append(SqlCommandHelper.EscapeTableName("TORDENIA_RTHE"));
            query.Append(" WHERE ");
            query.Append(SqlCommandHelper.EscapeTableName("RouteDate"));
            query.Append(" = ");
            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(date, cultureDatabase));
            query.Append(" AND ");
            query.Append(SqlCommandHelper.EscapeTableName("TemplateCode"));
            query.Append(" = ");
            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue(templateCode, cultureDatabase));
            query.Append(" AND ");
            query.Append(SqlCommandHelper.EscapeTableName("DocStatus"));
            query.Append(" <> ");
            query.Append(SqlCommandHelper.FormatAndEscapeColumnValue('C', cultureDatabase));

            return query.ToString();
        }
    }
}
