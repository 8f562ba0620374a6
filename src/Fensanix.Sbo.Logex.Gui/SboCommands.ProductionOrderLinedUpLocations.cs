/*
 * Assembles, but does not run, the SQL text that lists each flagged ingredient line of one
 * production order with the storage locations lined up for it. The selected columns come from the
 * order, its lines, the item, the location and the line-up configuration. Quantities come from
 * three correlated subqueries over TORDENIA_INLD and from aggregates over TORDENIA_INVT stock
 * rows. Optional WHERE clauses depend on the direct-consumption flags and the auto-selection
 * filter, and the query ends with GROUP BY and ORDER BY. The DbTool supplies the query builder,
 * and the CultureInfo formats every literal value written into the text.
 */
using System;
using System.Globalization;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Data.DbClient;
using SAPbobsCOM;


namespace Fensanix.Sbo.Logex.Gui
{
    internal partial class SboCommands
    {
        /// <summary>
        /// Builds a grouped query with one row per ingredient line of the given production order
        /// and lined-up storage location. Only lines flagged U_TORDENIA_HBLU = 'Y' are included. A null
        /// filterAutoSelectItems applies no auto-selection filter.
        /// </summary>
        internal static string GetQueryGetProdOrderLinedUpLocations(int prodOrderDocEntry, bool? filterAutoSelectItems, bool alsoGetDirectConsumptionLocations, bool alsoGetDirectConsumptionsLinesWithHasToBePicked, CultureInfo cultureInfo, DbTool dbTool)
        {

            // The builder collects the SQL text piece by piece, and the finished string is read
            // back only by the ToString call at the end of the method.
            DbQueryBuilder builder = dbTool.GetQueryBuilder(false);

            builder.Append("SELECT ");
            // Each plain column chosen here must have a matching entry in the GROUP BY list
            // further down. A column added to the SELECT without also being added there makes the
            // grouped query invalid.
            SqlCommandHelper.AddTableColumnNameWithAs(builder, "OWOR", "DocNum", "DocNum");
            builder.Append(",");
            SqlCommandHelper.AddTableColumnNameWithAs(builder, "WOR1", "LineNum", "ProdOrderLineNum");
            builder.Append(",");
            SqlCommandHelper.AddTableColumnNameWithAs(builder, "WOR1", "U_TORDENIA_APLU", "AllowToPickForLineUp");
            builder.Append(",");
            SqlCommandHelper.AddTableColumnNameWithAs(builder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode", "ItemCode");
            builder.Append(",");
            SqlCommandHelper.AddTableColumnNameWithAs(builder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemName", "ItemDescr");
            builder.Append(",");
            SqlCommandHelper.AddTableColumnNameWithAs(builder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_UOMD", "UomDecimals");
            builder.Append(",");
            SqlCommandHelper.AddTableColumnNameWithAs(builder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "InvntryUom", "Uom");
            builder.Append(",");
            SqlCommandHelper.AddTableColumnNameWithAs(builder, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_ALUS", "AutoLineUpSelection");
            builder.Append(",");
            SqlCommandHelper.AddTableColumnNameWithAs(builder, "TORDENIA_OSSL", "Code", "TankCode");
            builder.Append(",");
            SqlCommandHelper.AddTableColumnNameWithAs(builder, "TORDENIA_OSSL", "Name", "TankName");
            builder.Append(",");
            SqlCommandHelper.AddTableColumnNameWithAs(builder, "TORDENIA_CBLU", "IngredientMustBeProduced", "IngredientMustBeProduced");

            // Push|TranslateOff keeps the builder from rewriting the IFNULL text written here, and
            // Pop restores normal handling for the rest of the query. Each Push
            // must be paired with a Pop, or the later SQL would stay unconverted.
            builder.Flags(QBF.Push | QBF.TranslateOff);

            // QtyStillNeeded = planned - issued - quantity already recorded in TORDENIA_INLD for this
            // location, item and order. For example, planned 100, issued 30 and 20 in TORDENIA_INLD
            // gives 50. MAX is used because the WOR1 values repeat on every joined inventory row
            // of the group.
            builder.AppendFormat(", \r\n MAX( {0} ) - MAX( {1} ) - IFNULL( (",
                SqlCommandHelper.EscapeTableColumnName("WOR1", "PlannedQty"),
                SqlCommandHelper.EscapeTableColumnName("WOR1", "IssuedQty"));

            builder.Flags(QBF.Pop);
            
            // The subquery is correlated to the outer row through TORDENIA_OSSL.Code and the item
            // code. When a line has no lined-up location, TankCode is NULL, so StorLocCode = NULL
            // matches nothing and the IFNULL yields 0.0.
            builder.AppendFormat("\r\n    SELECT SUM( {0} )", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INLD", "Quantity"));
            builder.AppendFormat("\r\n    FROM {0}", SqlCommandHelper.EscapeTableName("TORDENIA_INLD"));
            builder.AppendFormat("\r\n    WHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INLD", "StorLocCode"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSSL", "Code"));
            builder.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INLD", "ItemCode"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode"));
            // BaseType is compared with the numeric production-order object type written as a text
            // literal, and BaseEntry with this order's DocEntry. Only TORDENIA_INLD rows based on
            // this same order are counted. The same four conditions are repeated in all three
            // subqueries and have to be kept identical.
            builder.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INLD", "BaseType"), SqlCommandHelper.FormatAndEscapeColumnValue(((int)BoObjectTypes.oProductionOrders).ToString(), cultureInfo));
            builder.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INLD", "BaseEntry"), SqlCommandHelper.FormatAndEscapeColumnValue(prodOrderDocEntry, cultureInfo));
            // IFNULL turns the NULL from SUM over no TORDENIA_INLD rows into 0.0. Without it the whole
            // subtraction would be NULL.
            builder.AppendFormat("\r\n), 0.0 ) AS {0} \r\n", SqlCommandHelper.EscapeColumnName("QtyStillNeeded"));
            
            // These sums add up every TORDENIA_INVT row for the location and item. When the LEFT JOIN
            // finds no stock, Qty is NULL rather than 0.
            builder.AppendFormat(", SUM( {0} ) AS {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVT", "Quantity"), SqlCommandHelper.EscapeColumnName("Qty"));
            // Unlike Qty, each QuantityUom2 value is wrapped in the builder's null-substitution
            // function before summing. A location with no TORDENIA_INVT row therefore reports 0
            // here instead of NULL.
            builder.AppendFormat(", SUM( {0} ) AS {1}", string.Format(builder.IFNULL + "({0}, 0)", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVT", "QuantityUom2")), SqlCommandHelper.EscapeColumnName("QtyUom2"));

            builder.Flags(QBF.Push | QBF.TranslateOff);

            builder.Append(", \r\n IFNULL( (");
            
            builder.Flags(QBF.Pop);

            // QtyConsumed is the same TORDENIA_INLD sum that is subtracted inside QtyStillNeeded,
            // so QtyStillNeeded always equals MAX(PlannedQty) - MAX(IssuedQty) - QtyConsumed for
            // the row.
            builder.AppendFormat("\r\n    SELECT SUM( {0} )", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INLD", "Quantity"));
            builder.AppendFormat("\r\n    FROM {0}", SqlCommandHelper.EscapeTableName("TORDENIA_INLD"));
            builder.AppendFormat("\r\n    WHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INLD", "StorLocCode"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSSL", "Code"));
            builder.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INLD", "ItemCode"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode"));
            builder.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INLD", "BaseType"), SqlCommandHelper.FormatAndEscapeColumnValue(((int)BoObjectTypes.oProductionOrders).ToString(), cultureInfo));
            builder.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INLD", "BaseEntry"), SqlCommandHelper.FormatAndEscapeColumnValue(prodOrderDocEntry, cultureInfo));
            builder.AppendFormat("\r\n), 0.0 ) AS {0} \r\n", SqlCommandHelper.EscapeColumnName("QtyConsumed"));

            builder.Flags(QBF.Push | QBF.TranslateOff);

            builder.Append(",\r\n IFNULL( (");

            builder.Flags(QBF.Pop);

            // Here each QuantityUom2 row is wrapped in the null-substitution function, so rows
            // with a NULL second-unit quantity count as 0. The outer IFNULL still covers the case
            // where no rows match at all.
            builder.AppendFormat("\r\n    SELECT SUM( {0} )", string.Format(builder.IFNULL + "({0}, 0)", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INLD", "QuantityUom2")));
            builder.AppendFormat("\r\n    FROM {0}", SqlCommandHelper.EscapeTableName("TORDENIA_INLD"));
            builder.AppendFormat("\r\n    WHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INLD", "StorLocCode"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSSL", "Code"));
            builder.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INLD", "ItemCode"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode"));
            builder.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INLD", "BaseType"), SqlCommandHelper.FormatAndEscapeColumnValue(((int)BoObjectTypes.oProductionOrders).ToString(), cultureInfo));
            builder.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_INLD", "BaseEntry"), SqlCommandHelper.FormatAndEscapeColumnValue(prodOrderDocEntry, cultureInfo));
            builder.AppendFormat("\r\n), 0.0 ) AS {0} \r\n", SqlCommandHelper.EscapeColumnName("QtyUom2Consumed"));

            builder.Append(",");
            // DirectConsumptionOnProductionManager is returned as stored, possibly NULL. The WHERE
            // filters below treat NULL as 'N'.
            SqlCommandHelper.AddTableColumnNameWithAs(builder, "TORDENIA_OSSL", "DirectConsumptionOnProductionManager", "DirectConsumptionOnProductionManager");

            builder.Append(",");
            // IssuedQty is also grouped, so it can be selected plainly here even though
            // QtyStillNeeded reads the same column through MAX.
            SqlCommandHelper.AddTableColumnNameWithAs(builder, "WOR1", "IssuedQty", "QtyIssued");

            builder.AppendFormat("\r\nFROM {0}", SqlCommandHelper.EscapeTableName("OWOR"));
            builder.AppendFormat("\r\nINNER JOIN {0}", SqlCommandHelper.EscapeTableName("WOR1"));
            builder.AppendFormat(" ON {0}.{1} = {2}.{3}", SqlCommandHelper.EscapeTableName("OWOR"), SqlCommandHelper.EscapeColumnName("DocEntry"), SqlCommandHelper.EscapeTableName("WOR1"), SqlCommandHelper.EscapeColumnName("DocEntry"));
            // Because these are INNER JOINs, an order line whose item has no row in
            // TORDENIA_OITM_MANAGED_BY_TORDENIA disappears from the result. Likewise, an order
            // whose U_TORDENIA_PLCD has no TORDENIA_OSPL row returns nothing at all.
            builder.AppendFormat("\r\nINNER JOIN {0}", SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA"));
            // The lock hint text comes from the builder and is attached to this one joined table
            // only.
            builder.Append(builder.WITH_NOLOCK);
            builder.AppendFormat(" ON {0}.{1} = {2}.{3}", SqlCommandHelper.EscapeTableName("WOR1"), SqlCommandHelper.EscapeColumnName("ItemCode"), SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA"), SqlCommandHelper.EscapeColumnName("ItemCode"));
            builder.AppendFormat("\r\nINNER JOIN {0}", SqlCommandHelper.EscapeTableName("TORDENIA_OSPL"));
            builder.AppendFormat(" ON {0}.{1} = {2}.{3}", SqlCommandHelper.EscapeTableName("OWOR"), SqlCommandHelper.EscapeColumnName("U_TORDENIA_PLCD"), SqlCommandHelper.EscapeTableName("TORDENIA_OSPL"), SqlCommandHelper.EscapeColumnName("Code"));
            // The parenthesised join pairs TORDENIA_LIUP with active TORDENIA_OSSL locations first. A
            // line-up whose location is inactive therefore leaves both sides NULL, and the order
            // line is still returned with a NULL TankCode.
            builder.Append("\r\nLEFT JOIN (");
            builder.AppendFormat(" {0}", SqlCommandHelper.EscapeTableName("TORDENIA_LIUP"));
            builder.AppendFormat("\r\n   INNER JOIN {0}", SqlCommandHelper.EscapeTableName("TORDENIA_OSSL"));
            builder.AppendFormat(" ON {0}.{1} = {2}.{3}", SqlCommandHelper.EscapeTableName("TORDENIA_LIUP"), SqlCommandHelper.EscapeColumnName("LinedUpLocationCode"), SqlCommandHelper.EscapeTableName("TORDENIA_OSSL"), SqlCommandHelper.EscapeColumnName("Code"));
            builder.AppendFormat(" AND {0}.{1} = {2}", SqlCommandHelper.EscapeTableName("TORDENIA_OSSL"), SqlCommandHelper.EscapeColumnName("IsActive"), SqlCommandHelper.FormatAndEscapeColumnValue("Y", cultureInfo));
            // A line-up row must match the production line, the order line number and the order
            // DocEntry. An order line with several line-up rows yields one output row per lined-up
            // location.
            builder.AppendFormat("\r\n) ON {0}.{1} = {2}.{3}", SqlCommandHelper.EscapeTableName("TORDENIA_OSPL"), SqlCommandHelper.EscapeColumnName("Code"), SqlCommandHelper.EscapeTableName("TORDENIA_LIUP"), SqlCommandHelper.EscapeColumnName("ProductionLineCode"));
            builder.AppendFormat(" AND {0}.{1} = {2}.{3}", SqlCommandHelper.EscapeTableName("WOR1"), SqlCommandHelper.EscapeColumnName("LineNum"), SqlCommandHelper.EscapeTableName("TORDENIA_LIUP"), SqlCommandHelper.EscapeColumnName("ProductionOrderLineNum"));
            builder.AppendFormat(" AND {0}.{1} = {2}.{3}", SqlCommandHelper.EscapeTableName("WOR1"), SqlCommandHelper.EscapeColumnName("DocEntry"), SqlCommandHelper.EscapeTableName("TORDENIA_LIUP"), SqlCommandHelper.EscapeColumnName("ProductionOrderDocEntry"));
            // TORDENIA_CBLU is matched on the production line and the lined-up location. When no match
            // exists, IngredientMustBeProduced is NULL.
            builder.AppendFormat("\r\nLEFT JOIN {0}", SqlCommandHelper.EscapeTableName("TORDENIA_CBLU"));
            builder.AppendFormat(" ON {0}.{1} = {2}.{3}", SqlCommandHelper.EscapeTableName("TORDENIA_CBLU"), SqlCommandHelper.EscapeColumnName("ParentCode"), SqlCommandHelper.EscapeTableName("OWOR"), SqlCommandHelper.EscapeColumnName("U_TORDENIA_PLCD"));
            builder.AppendFormat(" AND {0}.{1} = {2}.{3}", SqlCommandHelper.EscapeTableName("TORDENIA_CBLU"), SqlCommandHelper.EscapeColumnName("CanBeLinedUpLocationCode"), SqlCommandHelper.EscapeTableName("TORDENIA_LIUP"), SqlCommandHelper.EscapeColumnName("LinedUpLocationCode"));

            // The TORDENIA_INVT join yields one row per inventory record, so the outer query has to
            // GROUP BY every non-aggregated column.
            builder.AppendFormat("\r\nLEFT JOIN {0}", SqlCommandHelper.EscapeTableName("TORDENIA_INVT"));
            // Stock rows are matched on the lined-up location and the order line's item. Several
            // stock records for the same pair are collapsed by the SUM aggregates.
            builder.AppendFormat(" ON {0}.{1} = {2}.{3}", SqlCommandHelper.EscapeTableName("TORDENIA_INVT"), SqlCommandHelper.EscapeColumnName("StorLocCode"), SqlCommandHelper.EscapeTableName("TORDENIA_OSSL"), SqlCommandHelper.EscapeColumnName("Code"));
            builder.AppendFormat(" AND {0}.{1} = {2}.{3}", SqlCommandHelper.EscapeTableName("WOR1"), SqlCommandHelper.EscapeColumnName("ItemCode"), SqlCommandHelper.EscapeTableName("TORDENIA_INVT"), SqlCommandHelper.EscapeColumnName("ItemCode"));

            // The order DocEntry is formatted into the text as a literal with the given culture,
            // in the same way as in the subqueries, rather than bound as a parameter.
            builder.AppendFormat("\r\nWHERE {0}.{1} = {2}", SqlCommandHelper.EscapeTableName("OWOR"), SqlCommandHelper.EscapeColumnName("DocEntry"), SqlCommandHelper.FormatAndEscapeColumnValue(prodOrderDocEntry, cultureInfo));
            builder.AppendFormat(" AND {0}.{1} = {2}", SqlCommandHelper.EscapeTableName("WOR1"), SqlCommandHelper.EscapeColumnName("U_TORDENIA_HBLU"), SqlCommandHelper.FormatAndEscapeColumnValue("Y", cultureInfo));

            // With neither flag set, rows at direct-consumption locations are removed. Because
            // NULL counts as 'N', lines with no lined-up location are still kept. When both flags
            // are true, this branch is skipped and the next one applies.
            if (!alsoGetDirectConsumptionLocations && !alsoGetDirectConsumptionsLinesWithHasToBePicked)
            {
                builder.Flags(QBF.Push | QBF.TranslateOff);
                builder.AppendFormat(" AND IFNULL({0}, {1}) <> {2}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSSL", "DirectConsumptionOnProductionManager"), SqlCommandHelper.FormatAndEscapeColumnValue("N", cultureInfo), SqlCommandHelper.FormatAndEscapeColumnValue("Y", cultureInfo));
                builder.Flags(QBF.Pop);
            }

            else if (alsoGetDirectConsumptionsLinesWithHasToBePicked)
            {
                // TranslateOff is needed because IFNULL is written literally in the condition
                // below. The Pop must follow, as with the other pushes.
                builder.Flags(QBF.Push | QBF.TranslateOff);
                // This keeps non-direct-consumption locations, plus direct-consumption ones where
                // the line allows picking for line-up (U_TORDENIA_APLU = 'Y'). When only
                // alsoGetDirectConsumptionLocations is set, no location filter is added.
                builder.AppendFormat(" AND (IFNULL({0}, {1}) <> {2} OR ({3} = {2} AND IFNULL({0}, {1}) = {2}))", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OSSL", "DirectConsumptionOnProductionManager"),
                    SqlCommandHelper.FormatAndEscapeColumnValue("N", cultureInfo), SqlCommandHelper.FormatAndEscapeColumnValue("Y", cultureInfo), SqlCommandHelper.EscapeTableColumnName("WOR1", "U_TORDENIA_APLU"));
                builder.Flags(QBF.Pop);
            }

            // The whole auto-selection condition sits inside one pair of parentheses, opened here
            // and closed after the branch. This keeps the OR terms from escaping the AND chain of
            // the WHERE clause.
            if (filterAutoSelectItems != null)
            {
                // The first comparison checks the item's U_TORDENIA_ALUS against 'Y' when the
                // filter is true and against 'N' when it is false.
                builder.AppendFormat(" AND ( {0}.{1} = {2}", SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA"), SqlCommandHelper.EscapeColumnName("U_TORDENIA_ALUS"), SqlCommandHelper.FormatAndEscapeColumnValue((filterAutoSelectItems.Value) ? "Y" : "N", cultureInfo));

                if (!filterAutoSelectItems.Value) // select false, than also return null values that are not the default value N
                {
                    // In the false case, a row passes when ALUS is 'N', ALUS is NULL, or the line
                    // allows picking for line-up. For example, an item with ALUS 'Y' on a line
                    // with APLU 'Y' is returned when the filter is false.
                    builder.AppendFormat(" OR {0}.{1} IS NULL ", SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA"), SqlCommandHelper.EscapeColumnName("U_TORDENIA_ALUS"));
                    builder.AppendFormat(" OR {0}.{1} = {2} ", SqlCommandHelper.EscapeTableName("WOR1"), SqlCommandHelper.EscapeColumnName("U_TORDENIA_APLU"), SqlCommandHelper.FormatAndEscapeColumnValue("Y", cultureInfo));
                }
                else
                {
                    // In the true case, a row needs ALUS 'Y' and the line must not allow picking
                    // for line-up. That same example row, with ALUS 'Y' and APLU 'Y', is therefore
                    // excluded when the filter is true.
                    builder.AppendFormat(" AND {0}.{1} = {2} ", SqlCommandHelper.EscapeTableName("WOR1"), SqlCommandHelper.EscapeColumnName("U_TORDENIA_APLU"), SqlCommandHelper.FormatAndEscapeColumnValue("N", cultureInfo));
                }

                builder.Append(" )");
            }

            // Every selected column that is not aggregated has to appear here. OWOR.U_TORDENIA_PLCD is
            // grouped even though it is not selected, which is harmless because the order is
            // fixed.
            builder.AppendFormat("\r\nGROUP BY {0}.{1}", SqlCommandHelper.EscapeTableName("OWOR"), SqlCommandHelper.EscapeColumnName("U_TORDENIA_PLCD"));
            // The entries from here on mirror the plain SELECT columns one for one. Removing any
            // of them while its column is still selected breaks the query.
            builder.AppendFormat(", {0}.{1}", SqlCommandHelper.EscapeTableName("OWOR"), SqlCommandHelper.EscapeColumnName("DocNum"));

            builder.AppendFormat(", {0}.{1}", SqlCommandHelper.EscapeTableName("WOR1"), SqlCommandHelper.EscapeColumnName("LineNum"));
            builder.AppendFormat(", {0}.{1}", SqlCommandHelper.EscapeTableName("WOR1"), SqlCommandHelper.EscapeColumnName("U_TORDENIA_APLU"));
                        
            builder.AppendFormat(", {0}.{1}", SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA"), SqlCommandHelper.EscapeColumnName("ItemCode"));
            builder.AppendFormat(", {0}.{1}", SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA"), SqlCommandHelper.EscapeColumnName("ItemName"));
            builder.AppendFormat(", {0}.{1}", SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA"), SqlCommandHelper.EscapeColumnName("U_TORDENIA_UOMD"));
            builder.AppendFormat(", {0}.{1}", SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA"), SqlCommandHelper.EscapeColumnName("InvntryUom"));
            builder.AppendFormat(", {0}.{1}", SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA"), SqlCommandHelper.EscapeColumnName("U_TORDENIA_ALUS"));

            builder.AppendFormat(", {0}.{1}", SqlCommandHelper.EscapeTableName("TORDENIA_OSSL"), SqlCommandHelper.EscapeColumnName("Code"));
            builder.AppendFormat(", {0}.{1}", SqlCommandHelper.EscapeTableName("TORDENIA_OSSL"), SqlCommandHelper.EscapeColumnName("Name"));

            builder.AppendFormat(", {0}.{1}", SqlCommandHelper.EscapeTableName("TORDENIA_CBLU"), SqlCommandHelper.EscapeColumnName("IngredientMustBeProduced"));

            // DirectConsumptionOnProductionManager and IssuedQty are selected after the
            // aggregates, so they are listed last here as well.
            builder.AppendFormat(", {0}.{1}", SqlCommandHelper.EscapeTableName("TORDENIA_OSSL"), SqlCommandHelper.EscapeColumnName("DirectConsumptionOnProductionManager"));

            builder.AppendFormat(", {0}.{1}", SqlCommandHelper.EscapeTableName("WOR1"), SqlCommandHelper.EscapeColumnName("IssuedQty"));

            // Rows are ordered by order line first and then by location name, so the locations of
            // one ingredient line come out together.
            builder.AppendFormat("\r\nORDER BY {0}.{1}", SqlCommandHelper.EscapeTableName("WOR1"), SqlCommandHelper.EscapeColumnName("LineNum"));
            builder.AppendFormat("\r\n, {0}.{1}", SqlCommandHelper.EscapeTableName("TORDENIA_OSSL"), SqlCommandHelper.EscapeColumnName("Name"));

            // Only the SQL text is returned. Executing it and reading the aliased columns is left
            // to the caller.
            return builder.ToString();

        }
        
    }
}
