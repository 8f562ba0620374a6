/*
 * Builds SQL SELECT statements as strings for production orders and line-up locations, and runs
 * none of them. Every table and column name goes through SqlCommandHelper escaping, and every
 * parameter value goes through its culture-aware formatting. The first query lists the items
 * produced by orders (Status 'R', U_TORDENIA_PRST 'S') whose line outputs to a location that the
 * given order's line must have produced for it. The second lists the locations a line can line up
 * from, with stock summed per location and unit. It then unions in the output locations of
 * matching orders, with zero quantities. The last method forwards to a wider overload.
 */
using System;
using System.Text;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Data.DbClient;
using System.Collections.Generic;
using System.Globalization;

namespace Fensanix.Sbo.Logex.Gui
{
	/// <summary>
	/// Class provides commands for querying data from Sbo.
	/// </summary>
	internal partial class SboCommands
    {        
        /// <summary>
        /// Gets the query get DistinctItemCodes of DistinctItemCodes that need to be produced.
        /// </summary>
        /// <param name="productionDocEntry">Preselected item DocEntry from production order.</param>
        /// <returns>DistinctItemCodes query string.</returns>
        internal static string GetQueryGetItemCodesThatNeedToBeProducedForProductionOrder(int productionDocEntry, CultureInfo cultureInfo)
        {
            // The result has the shape SELECT DISTINCT OWOR.ItemCode FROM OWOR JOIN TORDENIA_OSPL
            // WHERE OutputLocationCode IN (subquery) AND two OWOR filters; DISTINCT collapses
            // several qualifying orders for the same item into one row.
            StringBuilder sb = new StringBuilder();
            sb.Append("SELECT DISTINCT ");
            SqlCommandHelper.AddTableColumnNameWithAs(sb, "OWOR", "ItemCode", "ItemCode");
			sb.AppendFormat(" FROM {0}",
				SqlCommandHelper.EscapeTableName("OWOR"));
			sb.AppendFormat(" INNER JOIN {0}",
				SqlCommandHelper.EscapeTableName("TORDENIA_OSPL"));
			sb.AppendFormat(" ON {0}.{1} = {2}.{3}",
				SqlCommandHelper.EscapeTableName("TORDENIA_OSPL"),
				SqlCommandHelper.EscapeColumnName("Code"),
				SqlCommandHelper.EscapeTableName("OWOR"),
				SqlCommandHelper.EscapeColumnName("U_TORDENIA_PLCD"));
			// An outer order qualifies when its line, found through U_TORDENIA_PLCD, outputs to a
			// location that the subquery returns.
			sb.AppendFormat(" WHERE {0}.{1} IN ( ",
				SqlCommandHelper.EscapeTableName("TORDENIA_OSPL"),
				SqlCommandHelper.EscapeColumnName("OutputLocationCode"));
			// The subquery names OWOR again without an alias, so inside it OWOR means the
			// subquery's own table: it finds the line of the order productionDocEntry and returns
			// that line's can-be-lined-up locations flagged IngredientMustBeProduced 'Y'.
			sb.Append("SELECT DISTINCT ");
			SqlCommandHelper.AddTableColumnNameWithAs(sb, "TORDENIA_CBLU", "CanBeLinedUpLocationCode", "CanBeLinedUpLocationCode");
			sb.AppendFormat(" FROM {0}",
				SqlCommandHelper.EscapeTableName("OWOR"));
			sb.AppendFormat(" INNER JOIN {0}",
				SqlCommandHelper.EscapeTableName("TORDENIA_CBLU"));
			sb.AppendFormat(" ON {0}.{1} = {2}.{3}",
				SqlCommandHelper.EscapeTableName("TORDENIA_CBLU"),
				SqlCommandHelper.EscapeColumnName("ParentCode"),
				SqlCommandHelper.EscapeTableName("OWOR"),
				SqlCommandHelper.EscapeColumnName("U_TORDENIA_PLCD"));
			sb.AppendFormat(" WHERE {0}.{1} = {2} ",
				SqlCommandHelper.EscapeTableName("OWOR"),
				SqlCommandHelper.EscapeColumnName("DocEntry"),
				SqlCommandHelper.FormatAndEscapeColumnValue(productionDocEntry, cultureInfo));
			sb.AppendFormat(" AND {0}.{1} = {2}",
				SqlCommandHelper.EscapeTableName("TORDENIA_CBLU"),
                SqlCommandHelper.EscapeColumnName("IngredientMustBeProduced"),
                SqlCommandHelper.FormatAndEscapeColumnValue("Y", cultureInfo));
			// The leading ")" closes the IN subquery, so this condition and the next filter the
			// outer orders, not the order productionDocEntry; placing them before the ")" would
			// change which order they test.
			sb.AppendFormat(" ) AND {0}.{1} = {2}",
				SqlCommandHelper.EscapeTableName("OWOR"),
				SqlCommandHelper.EscapeColumnName("Status"),
				SqlCommandHelper.FormatAndEscapeColumnValue("R", cultureInfo));
			sb.AppendFormat(" AND {0}.{1} = {2}",
				SqlCommandHelper.EscapeTableName("OWOR"),
				SqlCommandHelper.EscapeColumnName("U_TORDENIA_PRST"),
				SqlCommandHelper.FormatAndEscapeColumnValue("S", cultureInfo));
            // Example: order 10's line has location T1 flagged 'Y'; orders 11 and 12 both match
            // the filters, sit on lines outputting to T1 and produce item A, so the result is a
            // single row A.
            return sb.ToString();
        }

		/// <summary>
		/// Gets the query get can be lined up locations.
		/// </summary>
		/// <param name="itemCode">The item code.</param>
		/// <param name="allowToPickForLineUp">If true the list contains all can be lined up locations, else only the locations that hold the given itemCode.</param>
		/// <returns></returns>
		internal static string GetQueryGetCanBeLinedUpLocations(string prodLineCode, string itemCode, int prodOrderDocEntry, bool allowToPickForLineUp, DbTool dbTool)
		{			
			// Alias for a second OWOR join in the UNION branch, which is needed because OWOR is
			// already joined there for the orders that produce the item.
			string tableName2 = "OWOR2";

            // The builder from dbTool supplies the IFNULL and WITH_NOLOCK fragments used below,
            // and its ToString gives the final SQL.
            DbQueryBuilder sb = dbTool.GetQueryBuilder(false);
			sb.Append("SELECT ");
			SqlCommandHelper.AddTableColumnNameWithAs(sb, "TORDENIA_OSSL", "Code", "TankCode");
			sb.Append(",");
			SqlCommandHelper.AddTableColumnNameWithAs(sb, "TORDENIA_OSSL", "Name", "TankName");
			// Both UNION branches must return the same seven columns in this order: TankCode,
			// TankName, Qty, QtyUom2, UomDecimals, Uom, IngredientMustBeProduced. Qty sums raw
			// Quantity, so a location with no matching TORDENIA_INVT row gets Qty NULL.
			sb.AppendFormat(", SUM( {0}.{1} ) AS {2}",
				SqlCommandHelper.EscapeTableName("TORDENIA_INVT"),
                SqlCommandHelper.EscapeColumnName("Quantity"),
                SqlCommandHelper.EscapeColumnName("Qty"));
            // QuantityUom2 is replaced by 0 before summing, so a location with no matching stock
            // row gets QtyUom2 0 rather than NULL, unlike Qty.
            sb.AppendFormat(", SUM( {0} ) AS {1}",
                string.Format(sb.IFNULL + "({0}.{1}, 0)",
                    SqlCommandHelper.EscapeTableName("TORDENIA_INVT"),
                    SqlCommandHelper.EscapeColumnName("QuantityUom2")),
                SqlCommandHelper.EscapeColumnName("QtyUom2"));
			// UomDecimals is NULL in both branches, so callers receive the column but never a
			// value for it from this query.
			sb.AppendFormat(", NULL AS {0}", SqlCommandHelper.EscapeColumnName("UomDecimals"));
			sb.Append(",");
			SqlCommandHelper.AddTableColumnNameWithAs(sb, "TORDENIA_INVT", "Uom", "Uom");
			sb.Append(",");
			SqlCommandHelper.AddTableColumnNameWithAs(sb, "TORDENIA_CBLU", "IngredientMustBeProduced", "IngredientMustBeProduced");
			sb.AppendFormat(" FROM {0}",
				SqlCommandHelper.EscapeTableName("TORDENIA_OSSL"));
			sb.AppendFormat(" INNER JOIN {0}",
				SqlCommandHelper.EscapeTableName("TORDENIA_CBLU"));
			sb.AppendFormat(" ON {0}.{1} = {2}.{3}",
				SqlCommandHelper.EscapeTableName("TORDENIA_OSSL"),
				SqlCommandHelper.EscapeColumnName("Code"),
				SqlCommandHelper.EscapeTableName("TORDENIA_CBLU"),
                SqlCommandHelper.EscapeColumnName("CanBeLinedUpLocationCode"));
			sb.AppendFormat(" LEFT JOIN {0}",
				SqlCommandHelper.EscapeTableName("TORDENIA_INVT"));
			sb.AppendFormat(" ON {0}.{1} = {2}.{3}",
				SqlCommandHelper.EscapeTableName("TORDENIA_OSSL"),
				SqlCommandHelper.EscapeColumnName("Code"),
				SqlCommandHelper.EscapeTableName("TORDENIA_INVT"),
                SqlCommandHelper.EscapeColumnName("StorLocCode"));
			// With allowToPickForLineUp, the item condition sits in the LEFT JOIN, so every
			// line-up location is kept and only stock of other items is dropped; a location
			// without the item still appears, with Qty and Uom NULL.
			if (allowToPickForLineUp)
			{
				sb.AppendFormat(" AND {0}.{1} = {2}",
					SqlCommandHelper.EscapeTableName("TORDENIA_INVT"),
                    SqlCommandHelper.EscapeColumnName("ItemCode"),
                    SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, dbTool.CultureInfo));
			}
			sb.AppendFormat(" LEFT JOIN {0}",
				SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA"));
			sb.Append(sb.WITH_NOLOCK);
			sb.AppendFormat(" ON {0}.{1} = {2}.{3}",
				SqlCommandHelper.EscapeTableName("TORDENIA_INVT"),
                SqlCommandHelper.EscapeColumnName("ItemCode"),
				SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA"),
                SqlCommandHelper.EscapeColumnName("ItemCode"));
			sb.AppendFormat(" LEFT JOIN {0}",
				SqlCommandHelper.EscapeTableName("TORDENIA_QYST"));
			sb.AppendFormat(" ON {0}.{1} = {2}.{3}",
				SqlCommandHelper.EscapeTableName("TORDENIA_INVT"),
                SqlCommandHelper.EscapeColumnName("QualityStatusCode"),
				SqlCommandHelper.EscapeTableName("TORDENIA_QYST"),
                SqlCommandHelper.EscapeColumnName("Code"));
			// The quality status condition is part of the LEFT JOIN, so stock whose status cannot
			// be used for production still joins and is still summed; it only leaves the
			// TORDENIA_QYST columns NULL.
			sb.AppendFormat(" AND {0}.{1} = {2}",
				SqlCommandHelper.EscapeTableName("TORDENIA_QYST"),
                SqlCommandHelper.EscapeColumnName("CanBeUsedForProduction"),
                SqlCommandHelper.FormatAndEscapeColumnValue("Y", dbTool.CultureInfo));

			// Only active locations on line prodLineCode are listed; prodLineCode is used only in
			// this branch, while the UNION branch finds its line through prodOrderDocEntry.
			sb.AppendFormat(" WHERE {0}.{1} = {2}",
				SqlCommandHelper.EscapeTableName("TORDENIA_OSSL"),
				SqlCommandHelper.EscapeColumnName("IsActive"),
                SqlCommandHelper.FormatAndEscapeColumnValue("Y", dbTool.CultureInfo));
			sb.AppendFormat(" AND {0}.{1} = {2}",
				SqlCommandHelper.EscapeTableName("TORDENIA_CBLU"),
                SqlCommandHelper.EscapeColumnName("ParentCode"),
                SqlCommandHelper.FormatAndEscapeColumnValue(prodLineCode, dbTool.CultureInfo));
			// Without allowToPickForLineUp, the item condition is in WHERE, which removes rows
			// where the LEFT JOIN found no stock of the item, so only locations holding itemCode
			// remain.
			if (!allowToPickForLineUp)
			{
				sb.AppendFormat(" AND {0}.{1} = {2}",
					SqlCommandHelper.EscapeTableName("TORDENIA_INVT"),
                    SqlCommandHelper.EscapeColumnName("ItemCode"),
                    SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, dbTool.CultureInfo));
			}
			//Only select the ingredient locations.
			sb.AppendFormat(" AND {0}.{1} = {2}",
				SqlCommandHelper.EscapeTableName("TORDENIA_CBLU"),
				SqlCommandHelper.EscapeColumnName("IngredientMustBeProduced"),
                SqlCommandHelper.FormatAndEscapeColumnValue("N", dbTool.CultureInfo));

			// Grouping includes Uom, so a location holding the item in two units returns two rows,
			// each summed separately.
			sb.AppendFormat(" GROUP BY {0}.{1}, {2}.{3}, {4}.{5}",
				SqlCommandHelper.EscapeTableName("TORDENIA_OSSL"),
				SqlCommandHelper.EscapeColumnName("Code"),
				SqlCommandHelper.EscapeTableName("TORDENIA_OSSL"),
				SqlCommandHelper.EscapeColumnName("Name"),
				SqlCommandHelper.EscapeTableName("TORDENIA_INVT"),
                SqlCommandHelper.EscapeColumnName("Uom"));
			// The helper appends the fourth grouping column after this comma; it must be grouped
			// because it is selected without an aggregate.
			sb.Append(",");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_CBLU", "IngredientMustBeProduced");
			// UNION, unlike UNION ALL, also removes rows that come out identical across the two
			// branches.
			sb.Append(" UNION SELECT DISTINCT ");
			SqlCommandHelper.AddTableColumnNameWithAs(sb, "TORDENIA_OSPL", "OutputLocationCode", "TankCode");
			sb.Append(",");
			SqlCommandHelper.AddTableColumnNameWithAs(sb, "TORDENIA_OSSL", "Name", "TankName");
			// Output locations carry no stock figures here, so Qty and QtyUom2 are fixed at 0 and
			// Uom at NULL to fit the first branch's column list.
			sb.AppendFormat(", 0 AS {0}", SqlCommandHelper.EscapeColumnName("Qty"));
			sb.AppendFormat(", 0 AS {0}", SqlCommandHelper.EscapeColumnName("QtyUom2"));
			sb.AppendFormat(", NULL AS {0}", SqlCommandHelper.EscapeColumnName("UomDecimals"));
			sb.AppendFormat(", NULL AS {0}", SqlCommandHelper.EscapeColumnName("Uom"));
			sb.Append(",");
			SqlCommandHelper.AddTableColumnNameWithAs(sb, "TORDENIA_CBLU", "IngredientMustBeProduced", "IngredientMustBeProduced");
			// Starting from TORDENIA_OITM_MANAGED_BY_TORDENIA with an INNER JOIN to OWOR keeps
			// only orders whose item has a row in that table.
			sb.AppendFormat(" FROM {0}",
				SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA"));
			sb.Append(sb.WITH_NOLOCK);
			sb.AppendFormat(" INNER JOIN {0}",
				SqlCommandHelper.EscapeTableName("OWOR"));
			sb.AppendFormat(" ON {0}.{1} = {2}.{3}",
				SqlCommandHelper.EscapeTableName("OWOR"),
				SqlCommandHelper.EscapeColumnName("ItemCode"),
				SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA"),
                SqlCommandHelper.EscapeColumnName("ItemCode"));

			// Each order leads to its line through U_TORDENIA_PLCD, then to that line's output
			// location, whose name comes from TORDENIA_OSSL.
			sb.AppendFormat(" INNER JOIN {0}",
				SqlCommandHelper.EscapeTableName("TORDENIA_OSPL"));
			sb.AppendFormat(" ON {0}.{1} = {2}.{3}",
				SqlCommandHelper.EscapeTableName("TORDENIA_OSPL"),
				SqlCommandHelper.EscapeColumnName("Code"),
				SqlCommandHelper.EscapeTableName("OWOR"),
				SqlCommandHelper.EscapeColumnName("U_TORDENIA_PLCD"));

			sb.AppendFormat(" INNER JOIN {0}",
				SqlCommandHelper.EscapeTableName("TORDENIA_OSSL"));
			sb.AppendFormat(" ON {0}.{1} = {2}.{3}",
				SqlCommandHelper.EscapeTableName("TORDENIA_OSSL"),
				SqlCommandHelper.EscapeColumnName("Code"),
				SqlCommandHelper.EscapeTableName("TORDENIA_OSPL"),
				SqlCommandHelper.EscapeColumnName("OutputLocationCode"));
			
			// The output location must also be a can-be-lined-up location of some line, which is
			// recorded as ParentCode.
			sb.AppendFormat(" INNER JOIN {0}",
				SqlCommandHelper.EscapeTableName("TORDENIA_CBLU"));
			sb.AppendFormat(" ON {0}.{1} = {2}.{3}",
				SqlCommandHelper.EscapeTableName("TORDENIA_CBLU"),
                SqlCommandHelper.EscapeColumnName("CanBeLinedUpLocationCode"),
				SqlCommandHelper.EscapeTableName("TORDENIA_OSPL"),
				SqlCommandHelper.EscapeColumnName("OutputLocationCode"));

			// The second OWOR copy ties that ParentCode to the line of the order
			// prodOrderDocEntry, so only output locations that this order's line can line up from
			// are kept.
			sb.AppendFormat(" INNER JOIN {0} AS {1} ",
				SqlCommandHelper.EscapeTableName("OWOR"),
				SqlCommandHelper.EscapeTableName(tableName2));
			sb.AppendFormat(" ON {0}.{1} = {2}.{3}",
				SqlCommandHelper.EscapeTableName(tableName2),
				SqlCommandHelper.EscapeColumnName("U_TORDENIA_PLCD"),
				SqlCommandHelper.EscapeTableName("TORDENIA_CBLU"),
				SqlCommandHelper.EscapeColumnName("ParentCode"));
			sb.AppendFormat(" AND {0}.{1} = {2}",
				SqlCommandHelper.EscapeTableName(tableName2),
                SqlCommandHelper.EscapeColumnName("DocEntry"),
                SqlCommandHelper.FormatAndEscapeColumnValue(prodOrderDocEntry, dbTool.CultureInfo));

			// The orders joined as OWOR must produce itemCode and match Status 'R' and
			// U_TORDENIA_PRST 'S', the same filters as the first query uses.
			sb.AppendFormat(" WHERE {0}.{1} = {2}",
				SqlCommandHelper.EscapeTableName("OWOR"),
				SqlCommandHelper.EscapeColumnName("ItemCode"),
                SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, dbTool.CultureInfo));
			sb.AppendFormat(" AND {0}.{1} = {2}",
				SqlCommandHelper.EscapeTableName("OWOR"),
				SqlCommandHelper.EscapeColumnName("Status"),
                SqlCommandHelper.FormatAndEscapeColumnValue("R", dbTool.CultureInfo));
			sb.AppendFormat(" AND {0}.{1} = {2}",
				SqlCommandHelper.EscapeTableName("OWOR"),
				SqlCommandHelper.EscapeColumnName("U_TORDENIA_PRST"),
                SqlCommandHelper.FormatAndEscapeColumnValue("S", dbTool.CultureInfo));
			// ORDER BY uses the alias TankName and sorts the combined UNION result, not just the
			// second branch.
			sb.AppendFormat(" ORDER BY {0}",
				SqlCommandHelper.EscapeColumnName("TankName"));

			return sb.ToString();
		}
		        
        /// <summary>
        /// Forwards to the eight-parameter overload and passes false for its bool between
        /// sboWarehouses and cultInfo; all other arguments pass through unchanged.
        /// </summary>
        internal static string GetQueryGetProdLineOverview(string productionLineCode, bool onlyGetStarted, int? prodOrderDocEntry, IList<Int32> itemGroups, IList<string> sboWarehouses, CultureInfo cultInfo, DbTool dbTool)
        {
            return GetQueryGetProdLineOverview(productionLineCode, onlyGetStarted, prodOrderDocEntry, itemGroups, sboWarehouses, false, cultInfo, dbTool);
        }
    }
}
