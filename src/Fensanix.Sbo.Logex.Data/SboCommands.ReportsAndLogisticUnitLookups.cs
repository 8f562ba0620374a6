/*
 * Builds SQL SELECT text for looking up report records by path and page size, and logistic units
 * by SSCC, LUID or supplier pallet number. Each method appends the query piece by piece, escaping
 * table and column names through SqlCommandHelper and writing literal values formatted with a
 * database culture, then returns the string for a caller to run. Methods that take a CultureInfo
 * use a plain StringBuilder, while those that take a DbTool get a DbQueryBuilder from it, which
 * also supplies the WITH_NOLOCK text and the culture. Optional filters become extra AND conditions
 * only when their argument has a value. The methods share no state and can be called in any order.
 */
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.SqlClient;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Fensanix.Sbo.Logex.Data
{
    /// <summary>
    /// Stores database commands used to retrieve/manipulate data in SBO database
    /// </summary>
    public static partial class SboCommands
    {
        /// <summary>
        /// Gets the command to check if a report with specific path exists.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <param name="ignoreThisCode">Ignore this report code (e.g. when saving existing report).</param>
        /// <param name="cultureDatabase">The culture database.</param>
        /// <returns>Command.</returns>
        public static string GetQueryGetReportByPath(string path, int? ignoreThisCode, CultureInfo cultureDatabase)
        {
            // 255 is only the starting capacity; the builder grows if the path or key makes the
            // text longer.
            StringBuilder queryBuilder = new StringBuilder(255);
            queryBuilder.Append("SELECT ");
            queryBuilder.Append(SqlCommandHelper.EscapeColumnName("InternalKey"));
            queryBuilder.Append(" FROM ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_RPRT"));
            queryBuilder.Append(" WHERE ");
            queryBuilder.Append(SqlCommandHelper.EscapeColumnName("Path"));
            queryBuilder.Append(" = ");
            // The path is matched by exact equality, with the value formatted and escaped under
            // cultureDatabase rather than the current thread culture.
            queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(path, cultureDatabase));

            // When a saved report is being checked, its own key is excluded so it does not count
            // as a clash with itself. For example, path "A" with ignoreThisCode 7 yields Path
            // equal to "A" and InternalKey not equal to 7, so any row returned is a different
            // report using that path.
            if (ignoreThisCode.HasValue)
            {
                queryBuilder.Append(" AND ");
                queryBuilder.Append(SqlCommandHelper.EscapeColumnName("InternalKey"));
                queryBuilder.Append(" <> ");
                queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(ignoreThisCode.Value, cultureDatabase));
            }

            // Only InternalKey is selected, so the caller gets the keys of matching reports, and
            // an empty result means the path is free.
            return queryBuilder.ToString();
        }

        /// <summary>
        /// Gets the query get report by path and page size.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <param name="pageSize">The page size.</param>
        /// <param name="ignoreThisCode">Ignore this report code (e.g. when saving existing report).</param>
        /// <param name="cultureDatabase">The culture database.</param>
        /// <returns>System.String.</returns>
        public static string GetQueryGetReportByPathAndPageSize(string path, string pageSize, int? ignoreThisCode, CultureInfo cultureDatabase)
        {
            // Same shape as GetQueryGetReportByPath, with one more equality condition, so a row
            // matches only when both path and page size code are equal.
            StringBuilder queryBuilder = new StringBuilder(255);

            queryBuilder.Append("SELECT ");
            queryBuilder.Append(SqlCommandHelper.EscapeColumnName("InternalKey"));
            queryBuilder.Append(" FROM ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_RPRT"));
            queryBuilder.Append(" WHERE ");
            queryBuilder.Append(SqlCommandHelper.EscapeColumnName("Path"));
            queryBuilder.Append(" = ");
            queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(path, cultureDatabase));

            queryBuilder.Append(" AND ");
            queryBuilder.Append(SqlCommandHelper.EscapeColumnName("PageSizeCode"));
            queryBuilder.Append(" = ");
            // pageSize is compared against the PageSizeCode column as a formatted string value.
            queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(pageSize, cultureDatabase));

            // The same self-exclusion as in GetQueryGetReportByPath; a null code leaves every
            // report with this path and page size in the result.
            if (ignoreThisCode.HasValue)
            {
                queryBuilder.Append(" AND ");
                queryBuilder.Append(SqlCommandHelper.EscapeColumnName("InternalKey"));
                queryBuilder.Append(" <> ");
                queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(ignoreThisCode.Value, cultureDatabase));
            }

            return queryBuilder.ToString();
        }

        /// <summary>
        /// Gets the query get reports by page size.
        /// </summary>
        /// <param name="pageSizeCode">The page size code.</param>
        /// <param name="cultureDatabase">The culture database.</param>
        /// <returns>System.String.</returns>
        public static string GetQueryGetReportsByPageSize(string pageSizeCode, CultureInfo cultureDatabase)
        {
            // There is no exclusion here, so every report using the given page size code is
            // returned.
            StringBuilder queryBuilder = new StringBuilder(255);

            queryBuilder.Append("SELECT ");
            queryBuilder.Append(SqlCommandHelper.EscapeColumnName("InternalKey"));
            queryBuilder.Append(" FROM ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_RPRT"));
            queryBuilder.Append(" WHERE ");
            queryBuilder.Append(SqlCommandHelper.EscapeColumnName("PageSizeCode"));
            queryBuilder.Append(" = ");
            queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(pageSizeCode, cultureDatabase));

            return queryBuilder.ToString();
        }

        /// <summary>
        /// Gets the query get luid by sscc.
        /// </summary>
        /// <param name="sscc">The sscc.</param>
        /// <param name="ignoreLocationCode">The ignore location code.</param>
        /// <param name="dbTool">The database tool.</param>
        /// <returns>System.String.</returns>
        public static string GetQueryGetLUIDBySSCC(string sscc, string ignoreLocationCode, DbTool dbTool)
        {
            // The builder comes from dbTool, which makes WITH_NOLOCK available below and provides
            // the culture used to format the SSCC and location values.
            DbQueryBuilder queryBuilder = dbTool.GetQueryBuilder(false);
            queryBuilder.Append("SELECT ");
            queryBuilder.Append(SqlCommandHelper.EscapeColumnName("LogUnitIdentKey"));
            queryBuilder.Append(", ");
            queryBuilder.Append(SqlCommandHelper.EscapeColumnName("LogisticCarrierCode"));
            queryBuilder.Append(" FROM ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_INVT"));

            // The inner join keeps only inventory rows whose unit key has a matching TORDENIA_LUID
            // row, and a unit held in several inventory rows appears once per row.
            queryBuilder.Append(" INNER JOIN ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_LUID"));
            // The WITH_NOLOCK text is appended after the TORDENIA_LUID table name only, not after
            // TORDENIA_INVT.
            queryBuilder.Append(queryBuilder.WITH_NOLOCK);
            queryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_LUID", "InternalKey");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_INVT", "LogUnitIdentKey");

            queryBuilder.Append(" WHERE ");
            // SSCC is qualified with the TORDENIA_INVT table name, so the filter is applied to the
            // inventory row's SSCC.
            queryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVT", "SSCC"));
            queryBuilder.Append(" = ");
            queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(sscc, dbTool.CultureInfo));

            // A null or empty ignoreLocationCode adds no location condition; otherwise inventory
            // at that storage location is left out, for example stock at the location the unit is
            // being moved from.
            if (!string.IsNullOrEmpty(ignoreLocationCode))
            {
                queryBuilder.Append(" AND ");
                queryBuilder.Append(SqlCommandHelper.EscapeColumnName("StorLocCode"));
                queryBuilder.Append(" <> ");
                queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(ignoreLocationCode, dbTool.CultureInfo));
            }

            return queryBuilder.ToString();
        }

        /// <summary>
        /// Gets the query for master LUID using SSCC.
        /// </summary>
        /// <param name="sscc">The SSCC.</param>
        /// <param name="dbTool">The database tool.</param>
        /// <returns>System.String.</returns>
        public static string GetQueryGetMasterLUIDBySSCC(string sscc, DbTool dbTool)
        {
            // Looks up the master unit for an SSCC by reading TORDENIA_LMLU and joining it to
            // TORDENIA_LUID on the master unit key.
            DbQueryBuilder queryBuilder = dbTool.GetQueryBuilder(false);
            queryBuilder.Append("SELECT ");
            queryBuilder.Append(SqlCommandHelper.EscapeColumnName("MasterLUID"));
            queryBuilder.Append(", ");
            queryBuilder.Append(SqlCommandHelper.EscapeColumnName("LogisticCarrierCode"));
            queryBuilder.Append(" FROM ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_LMLU"));
            queryBuilder.Append(" INNER JOIN ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_LUID"));
            queryBuilder.Append(" ON ");
            // The join condition is TORDENIA_LUID.InternalKey equal to TORDENIA_LMLU.MasterLUID,
            // so each result row pairs a master LUID with a TORDENIA_LUID row.
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_LUID", "InternalKey");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_LMLU", "MasterLUID");

            queryBuilder.Append(" WHERE ");
            // SSCC is written unqualified here, unlike in GetQueryGetLUIDBySSCC, so the database
            // decides which joined table it refers to.
            queryBuilder.Append(SqlCommandHelper.EscapeColumnName("SSCC"));
            queryBuilder.Append(" = ");
            queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(sscc, dbTool.CultureInfo));

            return queryBuilder.ToString();
        }

        /// <summary>
        /// Gets the query get luid by sscc no stock.
        /// </summary>
        /// <param name="sscc">The sscc.</param>
        /// <param name="orderBy">By which column should be result ordered (optional)</param>
        /// <param name="dbTool">The database tool.</param>
        /// <returns>System.String.</returns>
        public static string GetQueryGetLUIDBySSCCNoStock(string sscc, string orderBy, DbTool dbTool)
        {
            // Reads TORDENIA_LUID directly with no inventory join, so a unit is found by SSCC even
            // when it has no stock rows.
            DbQueryBuilder queryBuilder = dbTool.GetQueryBuilder(false);
            queryBuilder.Append("SELECT ");
            // InternalKey is returned under the alias LogUnitIdentKey, so the result columns have
            // the same names as those of GetQueryGetLUIDBySSCC.
            SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, "TORDENIA_LUID", "InternalKey", "LogUnitIdentKey");
            queryBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(queryBuilder, "TORDENIA_LUID", "LogisticCarrierCode", "LogisticCarrierCode");

            queryBuilder.Append(" FROM ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_LUID"));
            queryBuilder.Append(queryBuilder.WITH_NOLOCK);

            queryBuilder.Append(" WHERE ");
            queryBuilder.Append(SqlCommandHelper.EscapeColumnName("SSCC"));
            queryBuilder.Append(" = ");
            queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(sscc, dbTool.CultureInfo));

            // orderBy is appended as given, without escaping, so the caller must pass a complete
            // and valid ORDER BY expression; null or empty leaves the order to the database.
            if (!string.IsNullOrEmpty(orderBy))
            {
                queryBuilder.Append(" ORDER BY ");
                queryBuilder.Append(orderBy);
            }

            return queryBuilder.ToString();
        }

        /// <summary>
        /// Gets the query get SSCC by luid.
        /// </summary>
        /// <param name="luid">The luid.</param>
        /// <param name="cultureDatabase">The culture database.</param>
        /// <returns>System.String.</returns>
        public static string GetQueryGetSSCCByLUID(int luid, CultureInfo cultureDatabase)
        {
            // Returns the SSCC of the single unit whose InternalKey equals luid, or no row when
            // that key does not exist.
            StringBuilder queryBuilder = new StringBuilder(255);
            queryBuilder.Append("SELECT ");
            queryBuilder.Append(SqlCommandHelper.EscapeColumnName("SSCC"));
            queryBuilder.Append(" FROM ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_LUID"));
            queryBuilder.Append(" WHERE ");
            queryBuilder.Append(SqlCommandHelper.EscapeColumnName("InternalKey"));
            queryBuilder.Append(" = ");
            queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(luid, cultureDatabase));

            return queryBuilder.ToString();
        }

        /// <summary>
        /// Gets the query for SSCC using LUID list.
        /// </summary>
        /// <param name="luids">The LUIDs.</param>
        /// <param name="dbTool">The database tool.</param>
        /// <returns>System.String.</returns>
        public static string GetQueryGetSSCCByLUIDs(List<int> luids, DbTool dbTool)
        {
            // Batch version of GetQueryGetSSCCByLUID that reads with WITH_NOLOCK and uses the
            // culture of dbTool.
            DbQueryBuilder queryBuilder = dbTool.GetQueryBuilder(false);
            queryBuilder.Append("SELECT ");
            queryBuilder.Append(SqlCommandHelper.EscapeColumnName("SSCC"));
            queryBuilder.Append(", ");
            // InternalKey is returned next to SSCC so the caller can tell which LUID each SSCC
            // belongs to, since rows come back in no stated order.
            queryBuilder.Append(SqlCommandHelper.EscapeColumnName("InternalKey"));
            queryBuilder.Append(" FROM ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_LUID"));
            queryBuilder.Append(queryBuilder.WITH_NOLOCK);
            queryBuilder.Append(" WHERE ");
            queryBuilder.Append(SqlCommandHelper.EscapeColumnName("InternalKey"));
            queryBuilder.Append(" IN ( ");
            // The whole list is formatted by one SqlCommandHelper call and written between the IN
            // parentheses; for example the list 3, 5 gives a condition that InternalKey is one of
            // 3 or 5.
            queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(luids, dbTool.CultureInfo));
            queryBuilder.Append(" ) ");

            return queryBuilder.ToString();
        }

        /// <summary>
        /// Gets the query get luid by supplier pallet number.
        /// </summary>
        /// <param name="supplierPalletNumber">The supplier pallet number.</param>
        /// <param name="itemCode">The item number.</param>
        /// <param name="batchNumber">The batch number.</param>
        /// <param name="bestBeforeDate">The best before date.</param>
        /// <param name="ignoreLocationCode">The location code to ignore when searching for LUID.</param>
        /// <param name="cultureDatabase">The culture database.</param>
        /// <returns>System.String.</returns>
        public static string GetQueryGetLUIDBySupplierPalletNumber(string supplierPalletNumber, string itemCode, string batchNumber, DateTime? bestBeforeDate, string ignoreLocationCode, CultureInfo cultureDatabase)
        {
            // DISTINCT makes each unit key appear once even when several inventory rows for the
            // same unit match the filters.
            StringBuilder queryBuilder = new StringBuilder(255);
            queryBuilder.Append("SELECT DISTINCT");
            queryBuilder.Append(SqlCommandHelper.EscapeColumnName("LogUnitIdentKey"));
            queryBuilder.Append(" FROM ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_INVT"));
            queryBuilder.Append(" INNER JOIN ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_LUID"));
            queryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_LUID", "InternalKey");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_INVT", "LogUnitIdentKey");
            // The left join keeps inventory rows that have no TORDENIA_ITRI row, joined on
            // ItemTransactionalInfoKey equal to the ITRI InternalKey.
            queryBuilder.Append(" LEFT JOIN ");
            queryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_ITRI"));
            queryBuilder.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_INVT", "ItemTransactionalInfoKey");
            queryBuilder.Append(" = ");
            SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_ITRI", "InternalKey");

            queryBuilder.Append(" WHERE ");
            // The supplier pallet number is the only required condition; every later filter
            // narrows the result further.
            queryBuilder.Append(SqlCommandHelper.EscapeColumnName("SupplierLogisticUnitID"));
            queryBuilder.Append(" = ");
            queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(supplierPalletNumber, cultureDatabase));

            // As in GetQueryGetLUIDBySSCC, a null or empty location code adds no condition.
            if (!string.IsNullOrEmpty(ignoreLocationCode))
            {
                queryBuilder.Append(" AND ");
                queryBuilder.Append(SqlCommandHelper.EscapeColumnName("StorLocCode"));
                queryBuilder.Append(" <> ");
                queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(ignoreLocationCode, cultureDatabase));
            }

            // Each optional filter is added independently. For example, itemCode "X" with a null
            // batchNumber and a set bestBeforeDate gives conditions on SupplierLogisticUnitID,
            // ItemCode and BestBeforeDate only.
            if (!string.IsNullOrEmpty(itemCode))
            {
                queryBuilder.Append(" AND ");
                // ItemCode is qualified with TORDENIA_INVT, so the filter is applied to the
                // inventory row's item code.
                SqlCommandHelper.AddTableColumnName(queryBuilder, "TORDENIA_INVT", "ItemCode");
                queryBuilder.Append(" = ");
                queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, cultureDatabase));
            }

            if (!string.IsNullOrEmpty(batchNumber))
            {
                queryBuilder.Append(" AND ");
                queryBuilder.Append(SqlCommandHelper.EscapeColumnName("BatchNumber"));
                queryBuilder.Append(" = ");
                queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(batchNumber, cultureDatabase));
            }

            // The date is compared by equality after being formatted with cultureDatabase, so the
            // stored value must equal it exactly, including any time part.
            if (bestBeforeDate.HasValue)
            {
                queryBuilder.Append(" AND ");
                queryBuilder.Append(SqlCommandHelper.EscapeColumnName("BestBeforeDate"));
                queryBuilder.Append(" = ");
                queryBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(bestBeforeDate.Value, cultureDatabase));
            }

            // The returned text selects only unit keys; the caller has to resolve those keys to
            // full units if it needs more.
            return queryBuilder.ToString();
        }
    }
}
