/*
 * Builds SQL text for inventory queries: a table-lock statement, the serial numbers tied to one
 * goods-issue document, the logistic-unit lines of a picking wave, and the SELECT and WHERE
 * fragments of a free-stock query. Each public-facing method takes a fresh DbQueryBuilder from the
 * DbTool and returns its text; nothing is executed here. The free-stock helpers all write into one
 * builder passed in by the caller. The select part emits the free-quantity expressions, the
 * columns for the chosen InventoryGroupingLevel and then the optional constant columns. The WHERE
 * builder reuses the same free-quantity expression as its positive-stock filter, and all three
 * grouping switches throw a FensanixException for a level they do not handle.
 */
using System;
using Fensanix.Foundation;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data.SearchObjects;
using Fensanix.Sbo.Logex.Data.SearchParams;

namespace Fensanix.Sbo.Logex.Data
{
	public static partial class SboCommands
	{
		/// <summary>
		/// Used only to hand to FensanixErrors when a grouping level is not supported, so the error
		/// is logged against this class.
		/// </summary>
		private static readonly ILog s_log = LogProvider.GetLogger(typeof(SboCommands));

		#region INBOUND
		/// <summary>
		/// Returns, without running it, a single LOCK TABLE statement that takes an exclusive lock
		/// on the given table; executing it and choosing the transaction it lives in is up to the
		/// caller.
		/// </summary>
		internal static string ObtainTableLockForHana(string tableName, DbTool dbTool)
		{
			DbQueryBuilder qryBuilder = dbTool.GetQueryBuilder();

			// The table name is escaped by SqlCommandHelper before being concatenated, so a name
			// that needs quoting still yields a valid statement; the trailing semicolon is part of
			// the returned text.
			qryBuilder.Append(@"LOCK TABLE " + SqlCommandHelper.EscapeTableName(tableName) + " IN EXCLUSIVE MODE;");

			return qryBuilder.ToString();
		}
		#endregion

		#region OUTBOUND

		/// <summary>
		/// Returns a query listing each serial number once that is linked to the given goods-issue
		/// document and belongs to an item whose U_TORDENIA_HSER flag is 'Y'. Items without that
		/// flag are dropped by the inner join, so they never appear even when serial links exist.
		/// </summary>
		internal static string GetSerialNumbersToDecommission(int goodsIssueDocEntry, DbTool dbTool)
		{
            DbQueryBuilder qryBuilder = dbTool.GetQueryBuilder();

            // Join path: TORDENIA_SELD rows point to serials through SerialKey =
            // TORDENIA_SENU.InternalKey, and the document filter sits on TORDENIA_SELD (BaseEntry
            // plus BaseType '60'). DISTINCT keeps one row per serial when several link rows match
            // the same document. The values are rendered through AsOwnType rather than added as
            // parameters.
            qryBuilder
                .Select.Distinct
                .EscTableColumnNameWithAlias("TORDENIA_SENU", "SerialNumber", "SerialNumber").CRLF
            .From.EscTableName("TORDENIA_SENU").WithNoLock.CRLF
                .InnerJoin.EscTableName("TORDENIA_SELD").WithNoLock
                    .On.EscTableColumnName("TORDENIA_SELD", "SerialKey").Eq.EscTableColumnName("TORDENIA_SENU", "InternalKey")
                .CRLF
                .InnerJoin.EscTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA").WithNoLock
                    .On.EscTableColumnName("TORDENIA_SENU", "ItemCode").Eq.EscTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode")
                    .And.EscTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_HSER").Eq.Append(qryBuilder.AsOwnType("Y")).CRLF
            .Where.EscTableColumnName("TORDENIA_SELD", "BaseEntry").Eq.Append(qryBuilder.AsOwnType(goodsIssueDocEntry))
                .And.EscTableColumnName("TORDENIA_SELD", "BaseType").Eq.Append(qryBuilder.AsOwnType("60"));

            return qryBuilder.ToString();
        }

        #region GetFreeStock

        /// <summary>
        /// Appends the WHERE clause of the free-stock query. The first condition, a positive free
        /// quantity, is always written, which is why every later filter can simply start with " AND
        /// ". The optional filters are added only for the columns that exist at the requested
        /// grouping level; an unsupported level throws after the common filters have been appended.
        /// </summary>
        private static void BuildCombinedFreeStockWhereClause(DbQueryBuilder qryBuilder, SearchObjects.GetFreeStockParams parameters, System.Globalization.CultureInfo cultureDatabase)
        {
            qryBuilder.Append("\r\n WHERE ");

            // In this mode the positive-stock test uses only the item-level free quantity
            // (InventoryItem minus LockedItem, locked null read as 0), so a batch whose own free
            // quantity is zero can still pass; the select part returns the batch's locked amounts
            // and IsPickLoc as separate columns for this same combination.
            if (parameters.GroupingLevel == InventoryGroupingLevel.BatchNumberBestBeforeDate && parameters.PrioritizeByPickLocations)
            {
                qryBuilder
                    .EscTableColumnName("InventoryItem", "InventoryQuantity").Append(" - ").Append(qryBuilder.IFNULL).Append("(")
                        .EscTableColumnName("LockedItem", "LockedQuantity").Append(", 0) > 0 ");
            }
            else
            {
                // Otherwise the filter uses the same smallest-free-quantity expression that the
                // select part outputs as Quantity, so only rows with Quantity above zero are
                // returned.
                BuildCombinedFreeStockQuantityColumn(qryBuilder, parameters.GroupingLevel);
                qryBuilder.Append(" > 0 ");
            }

            // Null and empty ItemCode both mean "all items"; the value is bound as a parameter,
            // not inlined.
            if (!string.IsNullOrEmpty(parameters.ItemCode))
            {
                qryBuilder.Append(" AND ");

                SqlCommandHelper.AddTableColumnName(qryBuilder, "InventoryItem", "ItemCode");
                qryBuilder.Append(" = ")
                    .ParameterWithValue(parameters.ItemCode);
            }

            // An empty list adds no filter, so every quality status is allowed.
            if (parameters.QualityStatusCodes.Count > 0)
            {
                qryBuilder.Append(" AND ");

                SqlCommandHelper.AddTableColumnName(qryBuilder, "InventoryItem", "QualityStatus");
                qryBuilder.Append(" IN (");

                bool isFirst = true;

                foreach (string qualityStatus in parameters.QualityStatusCodes)
                {
                    // Each code becomes its own parameter and only entries after the first get a
                    // leading comma; for codes A and B the text is "IN (" + first parameter + ", "
                    // + second parameter + ")".
                    qryBuilder.Append(isFirst ? string.Empty : ", ").ParameterWithValue(qualityStatus);

                    isFirst = false;
                }

                qryBuilder.Append(")");
            }

            // Deeper levels repeat the filters of the shallower ones: batch filters apply from
            // BatchNumberBestBeforeDate down, LUID filters from LUID down, and location filters
            // only at Detail.
            switch (parameters.GroupingLevel)
            {
                // Item-level grouping has no batch, LUID or location columns, so no further
                // filters apply.
                case InventoryGroupingLevel.ItemQualityStatus:
                    break;
                case InventoryGroupingLevel.BatchNumberBestBeforeDate:
                    {
                        // Only null skips this filter; an empty BatchNumber, unlike an empty
                        // ItemCode, still filters on an empty batch number.
                        if (parameters.BatchNumber != null)
                        {
                            qryBuilder.Append(" AND ");
                            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_ITRI", "BatchNumber");
                            qryBuilder.Append(" = ").ParameterWithValue(parameters.BatchNumber);
                        }

                        if (parameters.ItemTransactionalInfoKey != null)
                        {
                            qryBuilder.Append(" AND ");

                            SqlCommandHelper.AddTableColumnName(qryBuilder, "InventoryBatch", "ItriKey");
                            qryBuilder.Append(" = ").ParameterWithValue(parameters.ItemTransactionalInfoKey.Value);
                        }

                        if (parameters.BestBeforeDate != null)
                        {
                            qryBuilder.Append(" AND ");
                            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_ITRI", "BestBeforeDate");
                            // .Date drops the time part, so a best-before date carrying a time of
                            // day still matches the stored date.
                            qryBuilder.Append(" = ").ParameterWithValue(parameters.BestBeforeDate.Value.Date);
                        }

                        // GetExpiredStock is three-state: null adds nothing, true keeps batches
                        // whose best-before date is before the reference date, false keeps batches
                        // on or after it plus those with no best-before date. The reference date
                        // is required whenever the flag is set; Validate.IsNotNull checks it
                        // before any text is written.
                        if (parameters.GetExpiredStock != null)
                        {
                            Validate.IsNotNull(parameters.DateToGetExpiredStockToUse, "BestBeforeDate");
                            // The opening bracket keeps the later OR inside this condition;
                            // without it "OR ... IS NULL" would bind against the whole AND chain
                            // and let rows bypass the other filters.
                            qryBuilder.Append(" AND (");
                            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_ITRI", "BestBeforeDate");

                            if (parameters.GetExpiredStock.Value)
                            {
                                qryBuilder.Append(" < ");
                            }
                            else
                            {
                                qryBuilder.Append(" >= ");
                            }
                            qryBuilder.ParameterWithValue(parameters.DateToGetExpiredStockToUse.Value.Date);

                            // For false the text becomes " AND (BestBeforeDate >= p OR
                            // BestBeforeDate IS NULL ) ", so stock without a best-before date
                            // counts as not expired; for true no IS NULL branch is added, so such
                            // stock is excluded.
                            if (!parameters.GetExpiredStock.Value)
                            {
                                qryBuilder.Append(" OR ");
                                SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_ITRI", "BestBeforeDate");
                                qryBuilder.Append(" IS NULL ");
                            }

                            qryBuilder.Append(") ");
                        }

                        break;
                    }
                // Same batch and expiry filters as the batch level, plus a LUID filter placed
                // first.
                case InventoryGroupingLevel.LUID:
                    {
                        // A given LUID key restricts to that logistic unit; with no key,
                        // ForceSpecificLogisticUnitIdentificationKey instead restricts to stock
                        // whose LUID is NULL, i.e. stock not held on any logistic unit. With
                        // neither set, LUID is not filtered.
                        if (parameters.LogisticUnitIdentificationKey != null)
                        {
                            qryBuilder.Append(" AND ");

                            SqlCommandHelper.AddTableColumnName(qryBuilder, "InventoryLUID", "LUID");
                            qryBuilder.Append(" = ").ParameterWithValue(parameters.LogisticUnitIdentificationKey.Value);
                        }
                        else if (parameters.ForceSpecificLogisticUnitIdentificationKey)
                        {
                            qryBuilder.Append(" AND ");

                            SqlCommandHelper.AddTableColumnName(qryBuilder, "InventoryLUID", "LUID");
                            qryBuilder.Append(" IS NULL ");
                        }

                        if (parameters.BatchNumber != null)
                        {
                            qryBuilder.Append(" AND ");
                            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_ITRI", "BatchNumber");
                            qryBuilder.Append(" = ").ParameterWithValue(parameters.BatchNumber);
                        }

                        if (parameters.ItemTransactionalInfoKey != null)
                        {
                            qryBuilder.Append(" AND ");

                            SqlCommandHelper.AddTableColumnName(qryBuilder, "InventoryBatch", "ItriKey");
                            qryBuilder.Append(" = ").ParameterWithValue(parameters.ItemTransactionalInfoKey.Value);
                        }

                        if (parameters.BestBeforeDate != null)
                        {
                            qryBuilder.Append(" AND ");
                            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_ITRI", "BestBeforeDate");
                            qryBuilder.Append(" = ").ParameterWithValue(parameters.BestBeforeDate.Value.Date);
                        }

                        // Same three-state expiry rule as in the batch level: the reference date
                        // is required and false also accepts a missing best-before date.
                        if (parameters.GetExpiredStock != null)
                        {
                            Validate.IsNotNull(parameters.DateToGetExpiredStockToUse, "BestBeforeDate");
                            qryBuilder.Append(" AND (");
                            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_ITRI", "BestBeforeDate");

                            if (parameters.GetExpiredStock.Value)
                            {
                                qryBuilder.Append(" < ");
                            }
                            else
                            {
                                qryBuilder.Append(" >= ");
                            }
                            qryBuilder.ParameterWithValue(parameters.DateToGetExpiredStockToUse.Value.Date);

                            if (!parameters.GetExpiredStock.Value)
                            {
                                qryBuilder.Append(" OR ");
                                SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_ITRI", "BestBeforeDate");
                                qryBuilder.Append(" IS NULL ");
                            }

                            qryBuilder.Append(") ");
                        }

                        break;
                    }
                // The most detailed level adds storage-location and location-type filters ahead of
                // the same LUID, batch and expiry filters used at the LUID level.
                case InventoryGroupingLevel.Detail:
                    {
                        // Only null skips the location filter; the code is bound as a parameter.
                        if (parameters.StorageLocationCode != null)
                        {
                            qryBuilder.Append(" AND ");
                            SqlCommandHelper.AddTableColumnName(qryBuilder, "InventoryDetail", "LocationCode");
                            qryBuilder.Append(" = ").ParameterWithValue(parameters.StorageLocationCode);
                        }

                        // A null or empty LocationTypes list adds no filter; otherwise each type
                        // is its own parameter inside IN (...), comma-separated as for quality
                        // statuses.
                        if (parameters.LocationTypes != null && parameters.LocationTypes.Count > 0)
                        {
                            qryBuilder.Append(" AND ");
                            SqlCommandHelper.AddTableColumnName(qryBuilder, "InventoryDetail", "LocationType");
                            qryBuilder.Append(" IN (");

                            bool isFirst = true;

                            foreach (string lt in parameters.LocationTypes)
                            {
                                qryBuilder.Append(isFirst ? "" : ", ").ParameterWithValue(lt);

                                isFirst = false;
                            }

                            qryBuilder.Append(")");
                        }

                        // Same LUID rule as the LUID level: a key selects one unit, otherwise the
                        // force flag selects stock not on any unit.
                        if (parameters.LogisticUnitIdentificationKey != null)
                        {
                            qryBuilder.Append(" AND ");

                            SqlCommandHelper.AddTableColumnName(qryBuilder, "InventoryLUID", "LUID");
                            qryBuilder.Append(" = ").ParameterWithValue(parameters.LogisticUnitIdentificationKey.Value);
                        }
                        else if (parameters.ForceSpecificLogisticUnitIdentificationKey)
                        {
                            qryBuilder.Append(" AND ");

                            SqlCommandHelper.AddTableColumnName(qryBuilder, "InventoryLUID", "LUID");
                            qryBuilder.Append(" IS NULL ");
                        }

                        if (parameters.BatchNumber != null)
                        {
                            qryBuilder.Append(" AND ");
                            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_ITRI", "BatchNumber");
                            qryBuilder.Append(" = ").ParameterWithValue(parameters.BatchNumber);
                        }

                        if (parameters.ItemTransactionalInfoKey != null)
                        {
                            qryBuilder.Append(" AND ");

                            SqlCommandHelper.AddTableColumnName(qryBuilder, "InventoryBatch", "ItriKey");
                            qryBuilder.Append(" = ").ParameterWithValue(parameters.ItemTransactionalInfoKey.Value);
                        }

                        if (parameters.BestBeforeDate != null)
                        {
                            qryBuilder.Append(" AND ");
                            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_ITRI", "BestBeforeDate");
                            qryBuilder.Append(" = ").ParameterWithValue(parameters.BestBeforeDate.Value.Date);
                        }

                        // Same three-state expiry condition as the other levels, in brackets so
                        // the optional OR stays local.
                        if (parameters.GetExpiredStock != null)
                        {
                            Validate.IsNotNull(parameters.DateToGetExpiredStockToUse, "BestBeforeDate");
                            qryBuilder.Append(" AND (");
                            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_ITRI", "BestBeforeDate");

                            if (parameters.GetExpiredStock.Value)
                            {
                                qryBuilder.Append(" < ");
                            }
                            else
                            {
                                qryBuilder.Append(" >= ");
                            }
                            qryBuilder.ParameterWithValue(parameters.DateToGetExpiredStockToUse.Value.Date);

                            if (!parameters.GetExpiredStock.Value)
                            {
                                qryBuilder.Append(" OR ");
                                SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_ITRI", "BestBeforeDate");
                                qryBuilder.Append(" IS NULL ");
                            }

                            qryBuilder.Append(") ");
                        }

                        break;
                    }
                // Reached only for an InventoryGroupingLevel value not listed above; the error
                // text carries the level's name.
                default:
                    {
                        throw new FensanixException(FensanixErrors.InventoryGroupingLevelNotSupported(s_log, parameters.GroupingLevel.ToString()));
                    }
            }
        }

        /// <summary>
        /// Appends an expression for the free base-unit quantity: for each level down to the
        /// grouping level it takes inventory minus locked (locked NULL read as 0) and returns the
        /// smallest. Stock can only be used if it is free at every level, so the tightest level
        /// decides. Example at batch level: item 100 - 10 = 90, batch 50 - 5 = 45, so the CASE
        /// yields 45.
        /// </summary>
        private static void BuildCombinedFreeStockQuantityColumn(DbQueryBuilder qryBuilder, InventoryGroupingLevel groupingLevel)
        {
            switch (groupingLevel)
            {
                case InventoryGroupingLevel.ItemQualityStatus:
                    {
                        // NO_SUBQUERY_BRACKETS is switched on only for this one append and reset
                        // with QBF.CLEAR right after, so it does not leak into the rest of the
                        // query.
                        qryBuilder.Flags(QBF.NO_SUBQUERY_BRACKETS);

                        qryBuilder.AppendFormat(
                            " ( {0} - IFNULL({1}, 0) )",
                            SqlCommandHelper.EscapeTableColumnName("InventoryItem", "InventoryQuantity"),
                            SqlCommandHelper.EscapeTableColumnName("LockedItem", "LockedQuantity"));

                        qryBuilder.Flags(QBF.CLEAR);
                    }
                    break;
                case InventoryGroupingLevel.BatchNumberBestBeforeDate:
                    {
                        qryBuilder.Flags(QBF.NO_SUBQUERY_BRACKETS);

                        // Two-way minimum: item free if it is not above batch free, otherwise
                        // batch free; a tie returns the item value, which equals the batch value
                        // anyway.
                        qryBuilder.AppendFormat(
                            " (CASE WHEN {0} - IFNULL({1}, 0)  <= {2} - IFNULL({3}, 0) " + Environment.NewLine
                            + "  THEN {0} - IFNULL({1}, 0) " + Environment.NewLine
                            + " ELSE " + Environment.NewLine
                            + " {2} - IFNULL({3}, 0) " + Environment.NewLine
                            + " END ) ",
                            SqlCommandHelper.EscapeTableColumnName("InventoryItem", "InventoryQuantity"),
                            SqlCommandHelper.EscapeTableColumnName("LockedItem", "LockedQuantity"),
                            SqlCommandHelper.EscapeTableColumnName("InventoryBatch", "InventoryQuantity"),
                            SqlCommandHelper.EscapeTableColumnName("LockedBatch", "LockedQuantity"));

                        qryBuilder.Flags(QBF.CLEAR);
                    }
                    break;
                case InventoryGroupingLevel.LUID:
                    {
                        qryBuilder.Flags(QBF.NO_SUBQUERY_BRACKETS);

                        // Three-way minimum in order item, batch, LUID. Example: item 90, batch
                        // 45, LUID 30: the first WHEN fails because 90 > 45, the second fails
                        // because 45 > 30, so ELSE returns 30.
                        qryBuilder.AppendFormat(
                            " " + Environment.NewLine
                            + "( CASE WHEN {0} - IFNULL({1}, 0)  <= {2} - IFNULL({3}, 0)  "
                            + "AND {0} - IFNULL({1}, 0)  <= {4} - IFNULL({5}, 0)" + Environment.NewLine
                            + "    THEN {0} - IFNULL({1}, 0)" + Environment.NewLine
                            + "WHEN {2} - IFNULL({3}, 0)  <= {4} - IFNULL({5}, 0)  " + Environment.NewLine
                            + "    THEN {2} - IFNULL({3}, 0)  " + Environment.NewLine
                            + "ELSE" + Environment.NewLine
                            + "    {4} - IFNULL({5}, 0) " + Environment.NewLine
                            + "END ) ",
                            SqlCommandHelper.EscapeTableColumnName("InventoryItem", "InventoryQuantity"),
                            SqlCommandHelper.EscapeTableColumnName("LockedItem", "LockedQuantity"),
                            SqlCommandHelper.EscapeTableColumnName("InventoryBatch", "InventoryQuantity"),
                            SqlCommandHelper.EscapeTableColumnName("LockedBatch", "LockedQuantity"),
                            SqlCommandHelper.EscapeTableColumnName("InventoryLUID", "InventoryQuantity"),
                            SqlCommandHelper.EscapeTableColumnName("LockedLUID", "LockedQuantity"));

                        qryBuilder.Flags(QBF.CLEAR);
                    }
                    break;
                case InventoryGroupingLevel.Detail:
                    {
                        qryBuilder.Flags(QBF.NO_SUBQUERY_BRACKETS);

                        // Four-way minimum in order item, batch, LUID, detail. Each WHEN picks a
                        // level only if it is not above every later level, and ELSE falls to
                        // detail. Example: item 90, batch 45, LUID 30, detail 40: the item and
                        // batch WHENs fail, LUID 30 <= 40 holds, so the result is 30.
                        qryBuilder.AppendFormat(
                            " " + Environment.NewLine
                            + "( CASE WHEN {0} - IFNULL({1}, 0)  <= {2} - IFNULL({3}, 0)  "
                            + "AND {0} - IFNULL({1}, 0)  <= {4} - IFNULL({5}, 0)  "
                            + "AND {0} - IFNULL({1}, 0)  <= {6} - IFNULL({7}, 0)" + Environment.NewLine
                            + "    THEN {0} - IFNULL({1}, 0) "
                            + Environment.NewLine + " WHEN {2} - IFNULL({3}, 0)  <= {4} - IFNULL({5}, 0)   "
                            + "AND {2} - IFNULL({3}, 0)  <= {6} - IFNULL({7}, 0) " + Environment.NewLine
                            + "    THEN {2} - IFNULL({3}, 0) " + Environment.NewLine
                            + " WHEN {4} - IFNULL({5}, 0)  <= {6} - IFNULL({7}, 0) "
                            + Environment.NewLine + "    THEN {4} - IFNULL({5}, 0)  " + Environment.NewLine
                            + " ELSE " + Environment.NewLine
                            + "    {6} - IFNULL({7}, 0) " + Environment.NewLine + "END ) ",
                            SqlCommandHelper.EscapeTableColumnName("InventoryItem", "InventoryQuantity"),
                            SqlCommandHelper.EscapeTableColumnName("LockedItem", "LockedQuantity"),
                            SqlCommandHelper.EscapeTableColumnName("InventoryBatch", "InventoryQuantity"),
                            SqlCommandHelper.EscapeTableColumnName("LockedBatch", "LockedQuantity"),
                            SqlCommandHelper.EscapeTableColumnName("InventoryLUID", "InventoryQuantity"),
                            SqlCommandHelper.EscapeTableColumnName("LockedLUID", "LockedQuantity"),
                            SqlCommandHelper.EscapeTableColumnName("InventoryDetail", "InventoryQuantity"),
                            SqlCommandHelper.EscapeTableColumnName("LockedDetail", "LockedQuantity"));

                        qryBuilder.Flags(QBF.CLEAR);
                    }
                    break;
                // The WHERE builder and the select part both call this, so a new grouping level
                // must be added here as well as in both switches there.
                default:
                    {
                        throw new FensanixException(FensanixErrors.InventoryGroupingLevelNotSupported(s_log, groupingLevel.ToString()));
                    }
            }
        }

        /// <summary>
        /// Same minimum-of-free-quantities logic as the base-unit version, but over the *Uom2
        /// columns. The two CASE expressions are evaluated separately, so Quantity and QuantityUom2
        /// in one row may come from different levels when the levels' quantities do not scale
        /// evenly.
        /// </summary>
        private static void BuildCombinedFreeStockQuantityUom2Column(DbQueryBuilder qryBuilder, InventoryGroupingLevel groupingLevel)
        {
            switch (groupingLevel)
            {
                case InventoryGroupingLevel.ItemQualityStatus:
                    {
                        qryBuilder.Flags(QBF.NO_SUBQUERY_BRACKETS);

                        // Unlike the base-unit item expression this one ends with a trailing
                        // space; the next append in the select part starts with AS.
                        qryBuilder.AppendFormat(
                            " ( {0} - IFNULL({1}, 0) ) ",
                            SqlCommandHelper.EscapeTableColumnName("InventoryItem", "InventoryQuantityUom2"),
                            SqlCommandHelper.EscapeTableColumnName("LockedItem", "LockedQuantityUom2"));

                        qryBuilder.Flags(QBF.CLEAR);
                    }
                    break;
                case InventoryGroupingLevel.BatchNumberBestBeforeDate:
                    {
                        qryBuilder.Flags(QBF.NO_SUBQUERY_BRACKETS);

                        qryBuilder.AppendFormat(
                            "( CASE WHEN {0} - IFNULL({1}, 0)  <= {2} - IFNULL({3}, 0) " + Environment.NewLine
                            + "  THEN {0} - IFNULL({1}, 0) " + Environment.NewLine
                            + " ELSE " + Environment.NewLine
                            + " {2} - IFNULL({3}, 0) " + Environment.NewLine
                            + " END ) ",
                            SqlCommandHelper.EscapeTableColumnName("InventoryItem", "InventoryQuantityUom2"),
                            SqlCommandHelper.EscapeTableColumnName("LockedItem", "LockedQuantityUom2"),
                            SqlCommandHelper.EscapeTableColumnName("InventoryBatch", "InventoryQuantityUom2"),
                            SqlCommandHelper.EscapeTableColumnName("LockedBatch", "LockedQuantityUom2"));

                        qryBuilder.Flags(QBF.CLEAR);
                    }
                    break;
                case InventoryGroupingLevel.LUID:
                    {
                        qryBuilder.Flags(QBF.NO_SUBQUERY_BRACKETS);

                        // Three-way minimum over item, batch and LUID second-unit quantities, same
                        // WHEN order as the base-unit version.
                        qryBuilder.AppendFormat(
                            " " + Environment.NewLine
                            + "( CASE WHEN {0} - IFNULL({1}, 0)  <= {2} - IFNULL({3}, 0)  "
                            + "AND {0} - IFNULL({1}, 0)  <= {4} - IFNULL({5}, 0)" + Environment.NewLine
                            + "    THEN {0} - IFNULL({1}, 0)" + Environment.NewLine
                            + "WHEN {2} - IFNULL({3}, 0)  <= {4} - IFNULL({5}, 0)  " + Environment.NewLine
                            + "    THEN {2} - IFNULL({3}, 0)  " + Environment.NewLine
                            + "ELSE" + Environment.NewLine
                            + "    {4} - IFNULL({5}, 0) " + Environment.NewLine
                            + "END ) ",
                            SqlCommandHelper.EscapeTableColumnName("InventoryItem", "InventoryQuantityUom2"),
                            SqlCommandHelper.EscapeTableColumnName("LockedItem", "LockedQuantityUom2"),
                            SqlCommandHelper.EscapeTableColumnName("InventoryBatch", "InventoryQuantityUom2"),
                            SqlCommandHelper.EscapeTableColumnName("LockedBatch", "LockedQuantityUom2"),
                            SqlCommandHelper.EscapeTableColumnName("InventoryLUID", "InventoryQuantityUom2"),
                            SqlCommandHelper.EscapeTableColumnName("LockedLUID", "LockedQuantityUom2"));

                        qryBuilder.Flags(QBF.CLEAR);
                    }
                    break;
                case InventoryGroupingLevel.Detail:
                    {
                        qryBuilder.Flags(QBF.NO_SUBQUERY_BRACKETS);

                        // Four-way minimum over the second-unit quantities, same branch order and
                        // tie handling as the base-unit Detail expression.
                        qryBuilder.AppendFormat(
                            " " + Environment.NewLine
                            + "( CASE WHEN {0} - IFNULL({1}, 0)  <= {2} - IFNULL({3}, 0)  "
                            + "AND {0} - IFNULL({1}, 0)  <= {4} - IFNULL({5}, 0)  "
                            + "AND {0} - IFNULL({1}, 0)  <= {6} - IFNULL({7}, 0)" + Environment.NewLine
                            + "    THEN {0} - IFNULL({1}, 0) "
                            + Environment.NewLine + " WHEN {2} - IFNULL({3}, 0)  <= {4} - IFNULL({5}, 0)   "
                            + "AND {2} - IFNULL({3}, 0)  <= {6} - IFNULL({7}, 0) " + Environment.NewLine
                            + "    THEN {2} - IFNULL({3}, 0) " + Environment.NewLine
                            + " WHEN {4} - IFNULL({5}, 0)  <= {6} - IFNULL({7}, 0) "
                            + Environment.NewLine + "    THEN {4} - IFNULL({5}, 0)  " + Environment.NewLine
                            + " ELSE " + Environment.NewLine
                            + "    {6} - IFNULL({7}, 0) " + Environment.NewLine + "END ) ",
                            SqlCommandHelper.EscapeTableColumnName("InventoryItem", "InventoryQuantityUom2"),
                            SqlCommandHelper.EscapeTableColumnName("LockedItem", "LockedQuantityUom2"),
                            SqlCommandHelper.EscapeTableColumnName("InventoryBatch", "InventoryQuantityUom2"),
                            SqlCommandHelper.EscapeTableColumnName("LockedBatch", "LockedQuantityUom2"),
                            SqlCommandHelper.EscapeTableColumnName("InventoryLUID", "InventoryQuantityUom2"),
                            SqlCommandHelper.EscapeTableColumnName("LockedLUID", "LockedQuantityUom2"),
                            SqlCommandHelper.EscapeTableColumnName("InventoryDetail", "InventoryQuantityUom2"),
                            SqlCommandHelper.EscapeTableColumnName("LockedDetail", "LockedQuantityUom2"));

                        qryBuilder.Flags(QBF.CLEAR);
                    }
                    break;
                default:
                    {
                        throw new FensanixException(FensanixErrors.InventoryGroupingLevelNotSupported(s_log, groupingLevel.ToString()));
                    }
            }
        }

        /// <summary>
        /// Writes the SELECT list of the free-stock query in a fixed order: optional locked-batch
        /// columns, Quantity, QuantityUom2, item columns, level-specific columns, then constant
        /// columns. The void helpers append to the builder passed in, so the chain continues on
        /// qryBuilder after each call. masterLUIDTable is used only for the MasterSSCC column and
        /// must name a table or alias available in the query.
        /// </summary>
        private static void BuildCombinedFreeStockSelectPart(DbQueryBuilder qryBuilder, SearchObjects.GetFreeStockParams parameters, string masterLUIDTable)
        {
            // Select part
            qryBuilder = qryBuilder.Select;

            // Same condition as the special WHERE filter: the batch's locked amounts (NULL read as
            // 0) and its IsPickLoc flag are returned as extra leading columns, each ending with a
            // comma so Quantity follows.
            if (parameters.GroupingLevel == InventoryGroupingLevel.BatchNumberBestBeforeDate && parameters.PrioritizeByPickLocations)
            {
                qryBuilder = qryBuilder.Append(qryBuilder.IFNULL).Append("(")
                    .EscTableColumnName("LockedBatch", "LockedQuantity").Append(", 0) ").As.EscColumnName("LockedQuantity").Comma
                    .Append(qryBuilder.IFNULL).Append("(")
                    .EscTableColumnName("LockedBatch", "LockedQuantityUom2").Append(", 0) ").As.EscColumnName("LockedQuantityUom2").Comma
                    .EscTableColumnNameWithAlias("InventoryBatch", "IsPickLoc", "IsPickLoc").Comma;
            }

            // The free-quantity expression has no alias of its own; the alias Quantity is added
            // right after it.
            BuildCombinedFreeStockQuantityColumn(qryBuilder, parameters.GroupingLevel);

            qryBuilder = qryBuilder.As.EscColumnName("Quantity").Comma;

            BuildCombinedFreeStockQuantityUom2Column(qryBuilder, parameters.GroupingLevel);

            // The common part ends at Uom without a trailing comma, which is why each level case
            // below starts with Comma.
            qryBuilder = qryBuilder.As.EscColumnName("QuantityUom2").Comma

                .EscTableColumnNameWithAlias("InventoryItem", "ItemCode", "ItemCode").Comma
                .EscTableColumnNameWithAlias("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemName", "ItemName").Comma

                .EscTableColumnNameWithAlias("InventoryItem", "QualityStatus", "QualityStatusCode").Comma
                .EscTableColumnNameWithAlias("TORDENIA_OITM_MANAGED_BY_TORDENIA", "InvntryUom", "Uom");

            switch (parameters.GroupingLevel)
            {
                // Item-level results end at Uom with no extra columns.
                case InventoryGroupingLevel.ItemQualityStatus:
                    {
                        break;
                    }
                case InventoryGroupingLevel.BatchNumberBestBeforeDate:
                    {
                        // Batch columns come from TORDENIA_ITRI and InventoryBatch; each is
                        // appended as the text fragment SboRecordsetHelper builds for that column
                        // and alias.
                        qryBuilder = qryBuilder.Comma.Append(
                            SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_ITRI", "BatchNumber", "BatchNumber")).Comma.Append(
                            SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_ITRI", "InternalBatchNumber", "BatchNumber2")).Comma.Append(
                            SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_ITRI", "BestBeforeDate", "BestBeforeDate")).Comma.Append(
                            SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("InventoryBatch", "ItriKey", "ItemTransactionalInfoKey"));

                        break;
                    }
                case InventoryGroupingLevel.LUID:
                    {
                        // LUID columns precede the batch columns, so a LUID-level row carries its
                        // unit, its master unit and the batch data; the same block is reused at
                        // Detail.
                        qryBuilder = qryBuilder.Comma.Append(
                            SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("InventoryLUID", "LUID", "LogUnitIdentKey")).Comma.Append(
                            SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_LUID", "SSCC", "SSCC")).Comma;

                        // IsFullPallet is written as a plain aliased column, between the two
                        // helper-built groups, so the commas around it close one group and open
                        // the next.
                        qryBuilder = qryBuilder.EscTableColumnNameWithAlias("TORDENIA_LUID", "IsFullPallet", "IsFullPallet").Comma;

                        qryBuilder = qryBuilder.Append(
                            SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("InventoryLUID", "MasterLUID", "MasterLUID")).Comma.Append(
                            SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(masterLUIDTable, "SSCC", "MasterSSCC"));

                        qryBuilder = qryBuilder.Comma.Append(
                            SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_ITRI", "BatchNumber", "BatchNumber")).Comma.Append(
                            SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_ITRI", "InternalBatchNumber", "BatchNumber2")).Comma.Append(
                            SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_ITRI", "BestBeforeDate", "BestBeforeDate")).Comma.Append(
                            SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("InventoryBatch", "ItriKey", "ItemTransactionalInfoKey"));

                        break;
                    }
                case InventoryGroupingLevel.Detail:
                    {
                        // Detail adds location columns (code, warehouse code, OSSL sequence and
                        // pick-location flag, and the detail row's InternalKey) and then repeats
                        // the LUID and batch columns, so a Detail row is a superset of the LUID
                        // row.
                        qryBuilder = qryBuilder.Comma
                            .EscTableColumnNameWithAlias("InventoryDetail", "LocationCode", "StorLocCode").Comma
                            .EscTableColumnNameWithAlias("InventoryDetail", "TordeniaWhsCode", "TordeniaWhsCode").Comma
                            .EscTableColumnNameWithAlias("TORDENIA_OSSL", "Sequence", "Sequence").Comma
                            .EscTableColumnNameWithAlias("TORDENIA_OSSL", "IsPickLoc", "IsPickLoc").Comma
                            .EscTableColumnNameWithAlias("InventoryDetail", "InternalKey", "InternalKey");
                        
                        qryBuilder = qryBuilder.Comma.Append(
							SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("InventoryLUID", "LUID", "LogUnitIdentKey")).Comma.Append(
							SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_LUID", "SSCC", "SSCC")).Comma;

						qryBuilder = qryBuilder.EscTableColumnNameWithAlias("TORDENIA_LUID", "IsFullPallet", "IsFullPallet").Comma;

						qryBuilder = qryBuilder.Append(
							SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("InventoryLUID", "MasterLUID", "MasterLUID")).Comma.Append(
							SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(masterLUIDTable, "SSCC", "MasterSSCC"));

						qryBuilder = qryBuilder.Comma.Append(
                            SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_ITRI", "BatchNumber", "BatchNumber")).Comma.Append(
                            SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_ITRI", "InternalBatchNumber", "BatchNumber2")).Comma.Append(
                            SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_ITRI", "BestBeforeDate", "BestBeforeDate")).Comma.Append(
                            SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("InventoryBatch", "ItriKey", "ItemTransactionalInfoKey"));

                        break;
                    }
                default:
                    {
                        // Kept in step with the where and quantity switches; an unknown level
                        // throws before any constant columns are added.
                        throw new FensanixException(FensanixErrors.InventoryGroupingLevelNotSupported(s_log, parameters.GroupingLevel.ToString()));
                    }
            }

            // Constant columns come last so the level-specific column order above stays the same
            // whether or not they are present.
            BuildCombinedFreeStockConstantColumns(qryBuilder, parameters);
        }

        /// <summary>
        /// Adds four constant output columns only when ordering by a custom code and that code is
        /// non-empty; otherwise nothing is appended. Each starts on a new line with a leading
        /// comma, continuing the select list. The ?. operator means a null ConstantColumns hands
        /// null to AppendConstantValues for every column.
        /// </summary>
        private static void BuildCombinedFreeStockConstantColumns(DbQueryBuilder qryBuilder, SearchObjects.GetFreeStockParams parameters)
        {
            if (parameters.OrderBy == FreeStockOrderBy.Customized_Code && !string.IsNullOrEmpty(parameters.OrderByCustomCode))
            {
                qryBuilder
                    .CRLF.Comma.AppendConstantValues(parameters.ConstantColumns?.ProcessingCardCode).As.EscColumnName("ProcessingCardCode")
                    .CRLF.Comma.AppendConstantValues(parameters.ConstantColumns?.ProcessingDocType).As.EscColumnName("ProcessingDocType")
                    .CRLF.Comma.AppendConstantValues(parameters.ConstantColumns?.ProcessingDocEntry).As.EscColumnName("ProcessingDocEntry")
                    .CRLF.Comma.AppendConstantValues(parameters.ConstantColumns?.ProcessingLineNum).As.EscColumnName("ProcessingLineNum");
            }
        }
        #endregion

        #region GetPickingLogisticUnitItems

        /// <summary>
        /// Returns, for every pick list of the given wave, each logistic-unit line's pick-list
        /// DocEntry, its document line number and its ParentKey. Pick-list lines are left-joined,
        /// so a logistic-unit line without a matching pick-list line is still returned.
        /// </summary>
        internal static string GetPickingLogisticUnitItems(int waveKey, DbTool dbTool)
        {
            // Although ILU table, and therefore it has a DocEntry column but the docentry does not indicate an SBO document, so it is not the base document type so no BaseType is used in the join
            // The ILU line identifies either the base document line or the PickList line identified by ParentType/ParentKey and ParentLineKey columns

            var qryBuilder = dbTool.GetQueryBuilder();

            // DocumentLineNum prefers the pick-list line's LineNum and falls back to the
            // logistic-unit line's own DocumentLineNum. Example: a line with DocumentLineNum 3
            // whose pick-list line has OriginalPickListLineNum 3 and LineNum 5 yields 5; with no
            // such pick-list line it yields 3.
            qryBuilder = qryBuilder.Select.EscTableColumnName("TORDENIA_PILU", "DocEntry").Comma
                .AppendFormat("{0}({1},{2}) AS {3}", qryBuilder.IFNULL,
                            SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLLI", "LineNum"),
                            SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLUL", "DocumentLineNum"),
                            SqlCommandHelper.EscapeColumnName("DocumentLineNum")).Comma
                .EscTableColumnName("TORDENIA_PLUL", "ParentKey").CRLF

                .From.EscTableName("TORDENIA_PLUL").WithNoLock.CRLF

                .InnerJoin.EscTableName("TORDENIA_PILU").WithNoLock
                    .On.EscTableColumnName("TORDENIA_PILU", "InternalKey").Eq.EscTableColumnName("TORDENIA_PLUL", "ParentKey")
                .CRLF

                .InnerJoin.EscTableName("TORDENIA_PLHE").WithNoLock
                    .On.EscTableColumnName("TORDENIA_PLHE", "DocEntry").Eq.EscTableColumnName("TORDENIA_PILU", "DocEntry")
                    .And.EscTableColumnName("TORDENIA_PILU", "ObjectType").Eq.Append(SqlCommandHelper.FormatAndEscapeColumnValue("TORDENIA_PLHE", dbTool.CultureInfo))

                .LeftJoin.EscTableName("TORDENIA_PLLI").WithNoLock
                    .On.EscTableColumnName("TORDENIA_PLLI", "DocEntry").Eq.EscTableColumnName("TORDENIA_PLHE", "DocEntry")
                    .And.EscTableColumnName("TORDENIA_PLLI", "OriginalPickListLineNum").Eq.EscTableColumnName("TORDENIA_PLUL", "DocumentLineNum")
                .CRLF

                .Where.EscTableColumnName("TORDENIA_PLHE", "WaveKey").Eq.Append(SqlCommandHelper.FormatColumnValue(waveKey, dbTool.CultureInfo));

            // The wave key and the ObjectType value are formatted as literals with
            // dbTool.CultureInfo, so the returned text needs no parameters when executed.
            return qryBuilder.ToString();
        }
        #endregion

        #endregion OUTBOUND
    }
}
