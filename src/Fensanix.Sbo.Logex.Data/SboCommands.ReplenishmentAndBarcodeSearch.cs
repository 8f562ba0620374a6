/*
 * Builds SQL text for stock replenishment, for tracing links between pick lists and move lines,
 * and for barcode lookup, all over tables and views named with a TORDENIA prefix. Each Get method
 * starts a new builder, either from the DbTool or a plain StringBuilder, appends identifiers
 * through SqlCommandHelper and argument values through FormatAndEscapeColumnValue, and returns the
 * finished text without running it. No state is shared, so the methods can be called in any order.
 * The two public Add methods instead write a fragment into a DbQueryBuilder the caller owns, and
 * the caller supplies the surrounding clauses. The move and pick-list queries join the link table
 * TORDENIA_LPLM to move lines and optional transactional info, and turn missing batch, date or
 * LUID arguments into IS NULL tests.
 */
namespace Fensanix.Sbo.Logex.Data
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Text;
    using Fensanix.Foundation.Data.DbClient;
    using Fensanix.Foundation.Data.Sbo.Utilities;
    using Fensanix.Foundation.Data.SqlClient;

    /// <summary>
    /// Commands for db.
    /// </summary>
    public static partial class SboCommands
    {
        /// <summary>
        /// Gets the query get locations to replenish.
        /// </summary>
        /// <param name="locationCodes">The location codes.</param>
        /// <param name="dbTool">The database tool.</param>
        /// <param name="tordeniaWarehouse">Logex warehouse code.</param>
        /// <returns>
        /// A query string.
        /// </returns>
        internal static string GetQueryGetLocationsToReplenish(List<string> locationCodes, DbTool dbTool, string tordeniaWarehouse)
        {
            // Each column is given an alias equal to its own name, so code that reads the result
            // can address columns by these exact names however the helper escapes the
            // table-qualified identifier.
            var qryBuilder = dbTool.GetQueryBuilder(false);
            qryBuilder.Append("SELECT ");
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "TORDENIA_LOCATIONS_TO_REPLENISH", "ItemCode", "ItemCode");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "TORDENIA_LOCATIONS_TO_REPLENISH", "MaxNumberOfItems", "MaxNumberOfItems");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "TORDENIA_LOCATIONS_TO_REPLENISH", "MinNumberOfItems", "MinNumberOfItems");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "TORDENIA_LOCATIONS_TO_REPLENISH", "QtyOnRepOrder", "QtyOnRepOrder");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "TORDENIA_LOCATIONS_TO_REPLENISH", "QtyOnStorLoc", "QtyOnStorLoc");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "TORDENIA_LOCATIONS_TO_REPLENISH", "QtyToReplenish", "QtyToReplenish");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "TORDENIA_LOCATIONS_TO_REPLENISH", "ReplenishQty", "ReplenishQty");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "TORDENIA_LOCATIONS_TO_REPLENISH", "StorLocCode", "StorLocCode");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "TORDENIA_LOCATIONS_TO_REPLENISH", "PickListQuantity", "PickListQuantity");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "TORDENIA_LOCATIONS_TO_REPLENISH", "QtyToReplenishPickList", "QtyToReplenishPickList");
            qryBuilder.Append(" FROM ");
            // The INNER JOIN drops any replenishment row whose StorLocCode has no TORDENIA_OSEL
            // row in the requested warehouse. The warehouse test sits in the ON clause rather than
            // in a WHERE, so the optional filter below can open its own WHERE without needing an
            // AND.
            qryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_LOCATIONS_TO_REPLENISH"));
            qryBuilder.Append(" \r\n  INNER JOIN ");
            qryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSEL"));
            qryBuilder.Append(" ON ( ");
            qryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_LOCATIONS_TO_REPLENISH", "StorLocCode"));
            qryBuilder.Append(" = ");
            qryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSEL", "Code"));
            qryBuilder.Append(" AND ");
            qryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSEL", "TordeniaWhsCode"));
            qryBuilder.Append(" = ");
            // The warehouse code is formatted with the invariant culture, while the location list
            // further down uses dbTool.CultureInfo.
            qryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(tordeniaWarehouse, CultureInfo.InvariantCulture));
            qryBuilder.Append(" ) ");
            // A null or empty list adds no filter, so every replenishment row for the warehouse is
            // returned. For a list such as A1 and B2, the list overload's output goes between the
            // IN parentheses.
            if (locationCodes != null && locationCodes.Count > 0)
            {
                qryBuilder.Append(" WHERE ");
                SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_LOCATIONS_TO_REPLENISH", "StorLocCode");
                qryBuilder.Append(" IN ( ");
                qryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(locationCodes, dbTool.CultureInfo));
                qryBuilder.Append(" ) ");
            }

            return qryBuilder.ToString();
        }

        /// <summary>
        /// Gets the query get items to replenish.
        /// </summary>
        /// <returns>
        /// A query string.
        /// </returns>
        internal static string GetQueryGetItemsToReplenish()
        {
            // Takes no arguments and adds no WHERE or ORDER BY, so the query returns every row of
            // TORDENIA_ITEMS_TO_REPLENISH in whatever order the database gives. Callers must not
            // rely on row order.
            var sbSql = new StringBuilder();
            sbSql.Append("SELECT ");
            SqlCommandHelper.AddTableColumnNameWithAs(sbSql, "TORDENIA_ITEMS_TO_REPLENISH", "ItemCode", "ItemCode");
            sbSql.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sbSql, "TORDENIA_ITEMS_TO_REPLENISH", "EstimatedSalesQuantityByMonth", "EstimatedSalesQuantityByMonth");
            sbSql.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sbSql, "TORDENIA_ITEMS_TO_REPLENISH", "MaximumQuantityOnPickLocations", "MaximumQuantityOnPickLocations");
            sbSql.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sbSql, "TORDENIA_ITEMS_TO_REPLENISH", "OpenQuantityOnPickList", "OpenQuantityOnPickList");
            sbSql.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sbSql, "TORDENIA_ITEMS_TO_REPLENISH", "QuantityOnOrder", "QuantityOnOrder");
            sbSql.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sbSql, "TORDENIA_ITEMS_TO_REPLENISH", "QuantityOnPickLocation", "QuantityOnPickLocation");
            sbSql.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sbSql, "TORDENIA_ITEMS_TO_REPLENISH", "TordeniaWhsCode", "TordeniaWhsCode");
            sbSql.Append(" FROM ");
            sbSql.Append(SqlCommandHelper.EscapeTableName("TORDENIA_ITEMS_TO_REPLENISH"));
            return sbSql.ToString();
        }

        /// <summary>
        /// Gets the query get locations by item to replenish.
        /// </summary>
        /// <param name="locationCodes">The location codes.</param>
        /// <param name="dbTool">The database tool.</param>
        /// <returns>
        /// A query string.
        /// </returns>
        internal static string GetQueryGetLocationsByItemToReplenish(List<string> locationCodes, DbTool dbTool)
        {
            // Has the same shape as GetQueryGetLocationsToReplenish, but with no warehouse join.
            // The warehouse code comes back as a column rather than acting as a filter, and
            // OpenQuantity takes the place of the pick-list columns.
            var qryBuilder = dbTool.GetQueryBuilder(false);
            qryBuilder.Append("SELECT ");
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "TORDENIA_REPLENISH_ITEMS_BY_LOCATION", "ItemCode", "ItemCode");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "TORDENIA_REPLENISH_ITEMS_BY_LOCATION", "MaxNumberOfItems", "MaxNumberOfItems");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "TORDENIA_REPLENISH_ITEMS_BY_LOCATION", "MinNumberOfItems", "MinNumberOfItems");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "TORDENIA_REPLENISH_ITEMS_BY_LOCATION", "QtyOnRepOrder", "QtyOnRepOrder");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "TORDENIA_REPLENISH_ITEMS_BY_LOCATION", "QtyOnStorLoc", "QtyOnStorLoc");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "TORDENIA_REPLENISH_ITEMS_BY_LOCATION", "ReplenishQty", "ReplenishQty");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "TORDENIA_REPLENISH_ITEMS_BY_LOCATION", "StorLocCode", "StorLocCode");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "TORDENIA_REPLENISH_ITEMS_BY_LOCATION", "OpenQuantity", "OpenQuantity");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(qryBuilder, "TORDENIA_REPLENISH_ITEMS_BY_LOCATION", "TordeniaWhsCode", "TordeniaWhsCode");
            qryBuilder.Append(" FROM ");
            qryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_REPLENISH_ITEMS_BY_LOCATION"));
            // As in the warehouse variant, a null or empty list means no location filter, so rows
            // for all locations are returned.
            if (locationCodes != null && locationCodes.Count > 0)
            {
                qryBuilder.Append(" WHERE ");
                SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_REPLENISH_ITEMS_BY_LOCATION", "StorLocCode");
                qryBuilder.Append(" IN ( ");
                qryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(locationCodes, dbTool.CultureInfo));
                qryBuilder.Append(" ) ");
            }

            // Sorting by ItemCode, then PickSequence, keeps each item's rows together, with its
            // locations in pick-sequence order. PickSequence is used only for sorting and is not a
            // selected column.
            qryBuilder.Append(" ORDER BY  ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_REPLENISH_ITEMS_BY_LOCATION", "ItemCode");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_REPLENISH_ITEMS_BY_LOCATION", "PickSequence");

            return qryBuilder.ToString();
        }

        /// <summary>
        /// Gets the query get ose parent element packing line for location.
        /// </summary>
        /// <param name="locationCode">The location code.</param>
        /// <param name="dbCultureInfo">The database culture information.</param>
        /// <returns>
        /// A query string.
        /// </returns>
        internal static string GetQueryGetOseParentElementPackingLineForLocation(string locationCode, CultureInfo dbCultureInfo)
        {
            // Returns the location's ParentCode, plus the TORDENIA_OSPA Code for that parent when
            // one exists. A location code with no TORDENIA_OSEL row gives no rows at all, which
            // differs from a NULL second column.
            var sbSql = new StringBuilder();
            sbSql.Append("SELECT ");
            SqlCommandHelper.AddTableColumnName(sbSql, "TORDENIA_OSEL", "ParentCode");
            sbSql.Append(", ");
            SqlCommandHelper.AddTableColumnName(sbSql, "TORDENIA_OSPA", "Code");
            sbSql.Append(" FROM ");
            sbSql.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSEL"));
            // LEFT JOIN keeps the location row when its parent has no TORDENIA_OSPA entry; the second
            // column is then NULL, which tells a parent with a packing line apart from one
            // without.
            sbSql.Append(" LEFT JOIN ");
            sbSql.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSPA"));
            sbSql.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(sbSql, "TORDENIA_OSEL", "ParentCode");
            sbSql.Append(" = ");
            SqlCommandHelper.AddTableColumnName(sbSql, "TORDENIA_OSPA", "Code");
            sbSql.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(sbSql, "TORDENIA_OSEL", "Code");
            sbSql.Append(" = ");
            // The location code is formatted with the caller's database culture, not the invariant
            // one.
            sbSql.Append(SqlCommandHelper.FormatAndEscapeColumnValue(locationCode, dbCultureInfo));
            return sbSql.ToString();
        }

        /// <summary>
        /// Gets the query get ose parent element.
        /// </summary>
        /// <param name="locationCode">The location code.</param>
        /// <param name="dbCultureInfo">The database culture information.</param>
        /// <returns>
        /// A query string.
        /// </returns>
        internal static string GetQueryGetOseParentElement(string locationCode, CultureInfo dbCultureInfo)
        {
            // Like GetQueryGetOseParentElementPackingLineForLocation but without the TORDENIA_OSPA
            // join, so only ParentCode is returned for the matching TORDENIA_OSEL row.
            var sbSql = new StringBuilder();
            sbSql.Append("SELECT ");
            SqlCommandHelper.AddTableColumnName(sbSql, "TORDENIA_OSEL", "ParentCode");
            sbSql.Append(" FROM ");
            sbSql.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OSEL"));
            sbSql.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(sbSql, "TORDENIA_OSEL", "Code");
            sbSql.Append(" = ");
            sbSql.Append(SqlCommandHelper.FormatAndEscapeColumnValue(locationCode, dbCultureInfo));
            return sbSql.ToString();
        }

        /// <summary>
        /// Gets the query get move document entry and line number.
        /// </summary>
        /// <param name="pickListDocEntry">The pick list document entry.</param>
        /// <param name="pickListLineNum">The pick list line num.</param>
        /// <param name="itemCode">The item code.</param>
        /// <param name="batchNumber">The batch number.</param>
        /// <param name="bestbeforeDate">The bestbefore date.</param>
        /// <param name="locationCode">The location code.</param>
        /// <param name="qualityStatusCode">The quality status code.</param>
        /// <param name="luid">The LUID.</param>
        /// <param name="dbCultureInfo">The database culture information.</param>
        /// <param name="dbTool">The database tool.</param>
        /// <returns>
        /// A query string.
        /// </returns>
        internal static string GetQueryGetMoveDocEntryLineNum(int pickListDocEntry, int? pickListLineNum, string itemCode, string batchNumber, DateTime? bestbeforeDate, string locationCode, string qualityStatusCode, int? luid, CultureInfo dbCultureInfo, DbTool dbTool)
        {
            // Finds the move lines linked to a pick list whose destination matches the given item,
            // quality status and location, and also the batch, best-before date and LUID exactly.
            // For each it returns the move key, quantity and the link back to the pick list.
            var qryBuilder = dbTool.GetQueryBuilder(false);
            qryBuilder.Append("SELECT ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_LPLM", "MoveDocEntry");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_LPLM", "MoveLineNum");
            qryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_LPLM", "Quantity");
            qryBuilder.Append(", ");
            // The three nullable columns are built by SboRecordsetHelper rather than
            // AddTableColumnName, and the text it returns is appended whole. The alias argument
            // repeats the column name.
            qryBuilder.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_LPLM", "QuantityUom2", "QuantityUom2"));
            qryBuilder.Append(", ");
            qryBuilder.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_LPLM", "PickListDocEntry", "PickListDocEntry"));
            qryBuilder.Append(", ");
            qryBuilder.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_LPLM", "PickListLineNum", "PickListLineNum"));
            qryBuilder.Append(" FROM ");
            qryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_LPLM"));
            qryBuilder.Append(" INNER JOIN ");
            qryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_MVLI"));
            // The builder's WITH_NOLOCK text follows only the TORDENIA_MVLI table name.
            // TORDENIA_LPLM and TORDENIA_ITRI are joined without it.
            qryBuilder.Append(qryBuilder.WITH_NOLOCK);
            // Move lines are keyed by DocEntry plus LineNum, so both must match the link row's
            // MoveDocEntry and MoveLineNum. One column alone would pair a link with every line of
            // the move document.
            qryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_MVLI", "DocEntry");
            qryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_LPLM", "MoveDocEntry");
            qryBuilder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_MVLI", "LineNum");
            qryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_LPLM", "MoveLineNum");
            qryBuilder.Append(" LEFT JOIN ");
            qryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_ITRI"));
            qryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_MVLI", "ItemTransactionalInfoKey");
            qryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_ITRI", "InternalKey");
            qryBuilder.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_LPLM", "PickListDocEntry");
            qryBuilder.Append(" = ");
            qryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(pickListDocEntry, dbCultureInfo));
            // With no line number, every link row of the pick list document is a candidate. For
            // example, entry 42 and a null line give PickListDocEntry = 42 followed straight by
            // the item test.
            if (pickListLineNum != null)
            {
                qryBuilder.Append(" AND ");
                SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_LPLM", "PickListLineNum");
                qryBuilder.Append(" = ");
                qryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(pickListLineNum, dbCultureInfo));
            }

            // Item, quality status and destination location are always compared with =. Only
            // batch, best-before date and LUID below switch to IS NULL when no value is given.
            qryBuilder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_MVLI", "ItemCode");
            qryBuilder.Append(" = ");
            qryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, dbCultureInfo));
            qryBuilder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_MVLI", "DestQualityStatusCode");
            qryBuilder.Append(" = ");
            qryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(qualityStatusCode, dbCultureInfo));
            qryBuilder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_MVLI", "DestStorLocCode");
            qryBuilder.Append(" = ");
            qryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(locationCode, dbCultureInfo));
            qryBuilder.Append(" AND ");
            // TORDENIA_ITRI is LEFT JOINed, so a move line with no transactional info has NULL here;
            // the IS NULL branches below are what let such lines match when no batch or date is
            // given.
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_ITRI", "BatchNumber");
            // A null and an empty batch number are treated alike and both become IS NULL. No
            // argument acts as a wildcard: leaving one out means the value must be absent, not
            // that any value is accepted.
            if (string.IsNullOrEmpty(batchNumber))
            {
                qryBuilder.Append(" IS NULL ");
            }
            else
            {
                qryBuilder.Append(" = ");
                qryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(batchNumber, dbCultureInfo));
            }

            qryBuilder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_ITRI", "BestBeforeDate");
            // A given best-before date is compared with = after formatting with dbCultureInfo. A
            // null date matches only move lines with no date, including lines with no
            // TORDENIA_ITRI row at all.
            if (bestbeforeDate == null)
            {
                qryBuilder.Append(" IS NULL ");
            }
            else
            {
                qryBuilder.Append(" = ");
                qryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(bestbeforeDate.Value, dbCultureInfo));
            }

            qryBuilder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_MVLI", "DestLogUnitIdentKey");
            // DestLogUnitIdentKey belongs to the move line itself, not to the LEFT JOINed table.
            // So a null LUID matches only move lines whose destination has no logistic unit key.
            if (luid == null)
            {
                qryBuilder.Append(" IS NULL ");
            }
            else
            {
                qryBuilder.Append(" = ");
                qryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(luid.Value, dbCultureInfo));
            }

            return qryBuilder.ToString();
        }

        /// <summary>
        /// Gets the query get pick list line number for picking.
        /// </summary>
        /// <param name="pickListDocEntry">The pick list document entry.</param>
        /// <param name="itemCode">The item code.</param>
        /// <param name="batchNumber">The batch number.</param>
        /// <param name="bestbeforeDate">The bestbefore date.</param>
        /// <param name="locationCode">The location code.</param>
        /// <param name="qualityStatusCode">The quality status code.</param>
        /// <param name="luid">The LUID.</param>
        /// <param name="dbCultureInfo">The database culture information.</param>
        /// <param name="dbTool">The database tool.</param>
        /// <returns>
        /// A query string.
        /// </returns>
        internal static string GetQueryGetPickListLineNumForPicking(int pickListDocEntry, string itemCode, string batchNumber, DateTime? bestbeforeDate, string locationCode, string qualityStatusCode, int? luid, CultureInfo dbCultureInfo, DbTool dbTool)
        {
            // Uses the same joins and destination filters as GetQueryGetMoveDocEntryLineNum but
            // returns only pick list line numbers. This answers which lines of this pick list have
            // moves to this exact destination.
            var qryBuilder = dbTool.GetQueryBuilder(false);
            qryBuilder.Append("SELECT DISTINCT ");
            qryBuilder.Append(SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull("TORDENIA_LPLM", "PickListLineNum", "PickListLineNum"));
            qryBuilder.Append(" FROM ");
            qryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_LPLM"));
            qryBuilder.Append(" INNER JOIN ");
            qryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_MVLI"));
            qryBuilder.Append(qryBuilder.WITH_NOLOCK);
            qryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_MVLI", "DocEntry");
            qryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_LPLM", "MoveDocEntry");
            qryBuilder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_MVLI", "LineNum");
            qryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_LPLM", "MoveLineNum");
            qryBuilder.Append(" LEFT JOIN ");
            qryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_ITRI"));
            qryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_MVLI", "ItemTransactionalInfoKey");
            qryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_ITRI", "InternalKey");
            qryBuilder.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_LPLM", "PickListDocEntry");
            qryBuilder.Append(" = ");
            // There is no line-number filter here, because the line number is what this query is
            // looking for.
            qryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(pickListDocEntry, dbCultureInfo));
            qryBuilder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_MVLI", "ItemCode");
            qryBuilder.Append(" = ");
            qryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, dbCultureInfo));
            qryBuilder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_MVLI", "DestQualityStatusCode");
            qryBuilder.Append(" = ");
            qryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(qualityStatusCode, dbCultureInfo));
            qryBuilder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_MVLI", "DestStorLocCode");
            qryBuilder.Append(" = ");
            qryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(locationCode, dbCultureInfo));
            qryBuilder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_ITRI", "BatchNumber");
            // Batch, date and LUID follow the same rules as in GetQueryGetMoveDocEntryLineNum: a
            // null or empty batch, a null date or a null LUID each require the value to be absent.
            if (string.IsNullOrEmpty(batchNumber))
            {
                qryBuilder.Append(" IS NULL ");
            }
            else
            {
                qryBuilder.Append(" = ");
                qryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(batchNumber, dbCultureInfo));
            }

            qryBuilder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_ITRI", "BestBeforeDate");
            // A null best-before date adds IS NULL, which also matches move lines that have no
            // transactional info row.
            if (bestbeforeDate == null)
            {
                qryBuilder.Append(" IS NULL ");
            }
            else
            {
                qryBuilder.Append(" = ");
                qryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(bestbeforeDate.Value, dbCultureInfo));
            }

            qryBuilder.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(qryBuilder, "TORDENIA_MVLI", "DestLogUnitIdentKey");
            // A null LUID limits the result to move lines with no destination logistic unit key.
            if (luid == null)
            {
                qryBuilder.Append(" IS NULL ");
            }
            else
            {
                qryBuilder.Append(" = ");
                qryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(luid.Value, dbCultureInfo));
            }

            return qryBuilder.ToString();
        }

        /// <summary>
        /// Gets the query get pick list document entry and line number.
        /// </summary>
        /// <param name="moveDocEntry">The move document entry.</param>
        /// <param name="moveLineNum">The move line num.</param>
        /// <param name="dbCultureInfo">The database culture information.</param>
        /// <returns>
        /// A query string.
        /// </returns>
        internal static string GetQueryGetPickListDocEntryLineNum(int moveDocEntry, int moveLineNum, CultureInfo dbCultureInfo)
        {
            // This is the reverse of the lookups above: given one move line, identified by both
            // document entry and line number, it returns the pick list document and line it is
            // linked to. It joins nothing and adds no lock hint, so a move line with no link row
            // gives an empty result.
            var sbSql = new StringBuilder();
            sbSql.Append("SELECT ");
            SqlCommandHelper.AddTableColumnName(sbSql, "TORDENIA_LPLM", "PickListDocEntry");
            sbSql.Append(", ");
            SqlCommandHelper.AddTableColumnName(sbSql, "TORDENIA_LPLM", "PickListLineNum");
            sbSql.Append(" FROM ");
            sbSql.Append(SqlCommandHelper.EscapeTableName("TORDENIA_LPLM"));
            sbSql.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(sbSql, "TORDENIA_LPLM", "MoveDocEntry");
            sbSql.Append(" = ");
            sbSql.Append(SqlCommandHelper.FormatAndEscapeColumnValue(moveDocEntry, dbCultureInfo));
            sbSql.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(sbSql, "TORDENIA_LPLM", "MoveLineNum");
            sbSql.Append(" = ");
            sbSql.Append(SqlCommandHelper.FormatAndEscapeColumnValue(moveLineNum, dbCultureInfo));
            return sbSql.ToString();
        }

        /// <summary>
        /// Adds the where clause search for a barcode.
        /// </summary>
        /// <param name="qryBuilder">The query builder.</param>
        /// <param name="gtin">The GTIN.</param>
        public static void AddWhereClauseSearchForBarcode(DbQueryBuilder qryBuilder, string gtin)
        {
            // Passes the call straight through, so both public methods append the same condition.
            // It also has the same requirements for the caller's WHERE and FROM clauses.
            AddWhereClauseSearchForBarcodePackagingType(qryBuilder, gtin);
        }

        /// <summary>
        /// Adds the where clause search for a barcode in packaging type.
        /// </summary>
        /// <param name="qryBuilder">The query builder.</param>
        /// <param name="gtin">The GTIN.</param>
        public static void AddWhereClauseSearchForBarcodePackagingType(DbQueryBuilder qryBuilder, string gtin)
        {
            // The condition is wrapped in parentheses so it can follow AND or OR in the caller's
            // WHERE clause without changing precedence. The caller must write the WHERE or AND
            // itself and must put TORDENIA_OITM_MANAGED_BY_TORDENIA in FROM.
            qryBuilder.Append(" (");
            // An item matches when its main CodeBars equals the GTIN, or when any OBCD row with
            // BcdCode equal to the GTIN names its ItemCode. The result has the form ( CodeBars =
            // gtin OR ItemCode IN (SELECT ItemCode FROM OBCD WHERE BcdCode = gtin )).
            qryBuilder.Append(qryBuilder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "CodeBars"));
            qryBuilder.Append(" = ");
            // Both uses of the GTIN are formatted with the invariant culture, the same way each
            // time, so the two tests compare against identical text.
            qryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(gtin, CultureInfo.InvariantCulture));
            qryBuilder.Append(" OR ");
            qryBuilder.Append(qryBuilder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode"));
            qryBuilder.Append(" IN (SELECT ");
            qryBuilder.Append(qryBuilder.AsIdentifier("OBCD", "ItemCode"));
            qryBuilder.Append(" FROM ");
            qryBuilder.Append(SqlCommandHelper.EscapeTableName("OBCD"));
            qryBuilder.Append(" WHERE ");
            qryBuilder.Append(qryBuilder.AsIdentifier("OBCD", "BcdCode"));
            qryBuilder.Append(" = ");
            qryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(gtin, CultureInfo.InvariantCulture));
            // This closes the subquery and then the outer group opened at the start, so the
            // fragment ends balanced.
            qryBuilder.Append(" ))");
        }

        /// <summary>
        /// Adds the Barcode Using Packaging Unit To groupBy.
        /// </summary>
        /// <param name="qryBuilder">The query builder.</param>
        /// <param name="packagingUnit">The packaging unit.</param>
        public static void AddBarcodeUsingPackagingUnitToGroupBy(DbQueryBuilder qryBuilder, PackagingUnit packagingUnit)
        {
            // Appends a comma-separated column list with no leading or trailing comma, so the
            // caller must place the separators around it. Purchasing and Sales each add their unit
            // count column, CodeBars and one further U_ column. Inventory adds only CodeBars, and
            // any value not listed adds nothing.
            switch (packagingUnit)
            {
                case PackagingUnit.Purchasing:
                    // In SQL, every non-aggregated column the caller selects must appear in the
                    // GROUP BY. So these three columns must match the Purchasing columns in the
                    // caller's select list.
                    qryBuilder.Append(qryBuilder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "NumInBuy"));
                    qryBuilder.Append(", ");
                    qryBuilder.Append(qryBuilder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "CodeBars"));
                    qryBuilder.Append(", ");
                    qryBuilder.Append(qryBuilder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_PBCO"));
                    break;
                case PackagingUnit.Sales:
                    // The Sales case mirrors Purchasing, with NumInSale and U_TORDENIA_SBCO in
                    // place of NumInBuy and U_TORDENIA_PBCO.
                    qryBuilder.Append(qryBuilder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "NumInSale"));
                    qryBuilder.Append(", ");
                    qryBuilder.Append(qryBuilder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "CodeBars"));
                    qryBuilder.Append(", ");
                    qryBuilder.Append(qryBuilder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_SBCO"));
                    break;
                case PackagingUnit.Inventory:
                    // Inventory groups by the item's own barcode alone, with no unit count column.
                    qryBuilder.Append(qryBuilder.AsIdentifier("TORDENIA_OITM_MANAGED_BY_TORDENIA", "CodeBars"));
                    break;
            }
        }
    }
}
