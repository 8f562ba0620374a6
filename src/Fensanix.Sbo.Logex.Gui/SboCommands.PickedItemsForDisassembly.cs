/*
 * Builds the SQL text for one production order but does not run it. For the item the order makes,
 * it lists what is held at one storage location, with batch and logistic unit details, next to the
 * TORDENIA_INLD quantities tied to that order, which are reported as QtyConsumed. The order row is
 * joined to the item master, then to the inventory rows at the location, their batch and logistic
 * unit records, and the matching TORDENIA_INLD lines, and the result is grouped per item, batch
 * and logistic unit. SqlCommandHelper inlines every value as an escaped literal, so the returned
 * string carries no parameters.
 */
using System.Globalization;

using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.SqlClient;

namespace Fensanix.Sbo.Logex.Gui
{
    internal partial class SboCommands
    {
        /// <summary>
        /// prodOrderDocEntry is used twice, once to pick the OWOR row and once to pick the
        /// TORDENIA_INLD lines. storLocCode limits the inventory rows, and cultureInfo formats the
        /// inlined literals.
        /// </summary>
        internal static string GetQueryGetProdOrderPickedItemsWithDetailsForDisassembly(int prodOrderDocEntry, string storLocCode, CultureInfo cultureInfo, DbTool dbTool)
        {
            var queryBuilder = dbTool.GetQueryBuilder(false);

            // The item master columns get aliases (ItemDescr, UomDecimals, Uom), while the
            // inventory, batch and logistic unit columns below keep their own names.
            queryBuilder.AppendFormat("SELECT {0}", SqlCommandHelper.EscapeTableColumnNameWithAlias(tableName: "TORDENIA_OITM_MANAGED_BY_TORDENIA", columnName: "ItemCode", alias: "ItemCode"));
            queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnNameWithAlias(tableName: "TORDENIA_OITM_MANAGED_BY_TORDENIA", columnName: "ItemName", alias: "ItemDescr"));
            queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnNameWithAlias(tableName: "TORDENIA_OITM_MANAGED_BY_TORDENIA", columnName: "U_TORDENIA_UOMD", alias: "UomDecimals"));
            queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnNameWithAlias(tableName: "TORDENIA_OITM_MANAGED_BY_TORDENIA", columnName: "InvntryUom", alias: "Uom"));
            queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName(tableName: "TORDENIA_INVT", columnName: "ItemTransactionalInfoKey"));
            queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName(tableName: "TORDENIA_ITRI", columnName: "BatchNumber"));
            queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName(tableName: "TORDENIA_ITRI", columnName: "InternalBatchNumber"));
            queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName(tableName: "TORDENIA_ITRI", columnName: "BestBeforeDate"));
            queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName(tableName: "TORDENIA_INVT", columnName: "LogUnitIdentKey"));
            queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName(tableName: "TORDENIA_LUID", columnName: "SSCC"));

            // Push opens a flag section that Pop closes at the end of the aggregate columns. It
            // covers the lines that write IFNULL literally.
            queryBuilder.Flags(QBF.Push | QBF.Translate);
            // The two one-to-many joins multiply rows, so each SUM is divided by the distinct
            // count of the other side's key. Example: one inventory row of 10 matched by 3 INLD
            // lines appears 3 times, and SUM 30 / 3 distinct INLD keys gives 10. With no INLD
            // match the count is 0, and NULLIF plus IFNULL turn it into 1 to avoid dividing by
            // zero.
            queryBuilder.AppendFormat(", SUM( {0} ) / IFNULL( NULLIF( COUNT( DISTINCT {1} ), 0 ), 1 ) AS {2}", SqlCommandHelper.EscapeTableColumnName(tableName: "TORDENIA_INVT", columnName: "Quantity"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_INLD", "InternalKey"), SqlCommandHelper.EscapeColumnName("QtyAtLine"));
            // This is the mirror of the line above. The INLD quantity is summed and divided by the
            // number of distinct inventory rows it was repeated across.
            queryBuilder.AppendFormat(", SUM( {0} ) / IFNULL( NULLIF( COUNT( DISTINCT {1} ), 0 ), 1 ) AS {2}", SqlCommandHelper.EscapeTableColumnName(tableName: "TORDENIA_INLD", columnName: "Quantity"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVT", "InternalKey"), SqlCommandHelper.EscapeColumnName("QtyConsumed"));
            // The second-unit quantities are wrapped in the builder's IFNULL with 0, so a NULL
            // QuantityUom2 counts as zero and does not drop out of the sum.
            queryBuilder.AppendFormat(", SUM( {0} ) / IFNULL( NULLIF( COUNT( DISTINCT {1} ), 0 ), 1 ) AS {2}", string.Format(queryBuilder.IFNULL + "({0}, 0)", SqlCommandHelper.EscapeTableColumnName(tableName: "TORDENIA_INVT", columnName: "QuantityUom2")), SqlCommandHelper.EscapeTableColumnName("TORDENIA_INLD", "InternalKey"), SqlCommandHelper.EscapeColumnName("QtyUom2AtLine"));
            queryBuilder.AppendFormat(", SUM( {0} ) / IFNULL( NULLIF( COUNT( DISTINCT {1} ), 0 ), 1 ) AS {2}", string.Format(queryBuilder.IFNULL + "({0}, 0)", SqlCommandHelper.EscapeTableColumnName(tableName: "TORDENIA_INLD", columnName: "QuantityUom2")), SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVT", "InternalKey"), SqlCommandHelper.EscapeColumnName("QtyUom2Consumed"));
            queryBuilder.Append(", ");
            // Every row gets LineNum as a NULL cast to int, because no joined table supplies that
            // column.
            SqlCommandHelper.AddNullColumnCastedWithName(queryBuilder, "LineNum", "int");
            queryBuilder.Flags(QBF.Pop);

            queryBuilder.AppendFormat("\r\nFROM {0}", SqlCommandHelper.EscapeTableName("OWOR"));
            // The inner join drops the order's item when it is not in TORDENIA_OITM_MANAGED_BY_TORDENIA, and
            // the query then returns no rows.
            queryBuilder.AppendFormat("\r\nINNER JOIN {0}", SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA"));
            queryBuilder.Append(queryBuilder.WITH_NOLOCK);
            queryBuilder.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode"), SqlCommandHelper.EscapeTableColumnName("OWOR", "ItemCode"));
            // With LEFT JOIN, the order's row still comes back when the location holds none of the
            // item. The inventory, batch and logistic unit columns are then NULL.
            queryBuilder.AppendFormat("\r\nLEFT JOIN {0}", SqlCommandHelper.EscapeTableName("TORDENIA_INVT"));
            // The storage location is inlined as a formatted, escaped literal rather than compared
            // to a column.
            queryBuilder.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName(tableName: "TORDENIA_INVT", columnName: "StorLocCode"), SqlCommandHelper.FormatAndEscapeColumnValue(storLocCode, cultureInfo));
            queryBuilder.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName(tableName: "TORDENIA_INVT", columnName: "ItemCode"), SqlCommandHelper.EscapeTableColumnName(tableName: "OWOR", columnName: "ItemCode"));
            queryBuilder.AppendFormat("\r\nLEFT JOIN {0}", SqlCommandHelper.EscapeTableName("TORDENIA_ITRI"));
            queryBuilder.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_ITRI", "InternalKey"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVT", "ItemTransactionalInfoKey"));
            queryBuilder.AppendFormat("\r\nLEFT JOIN {0}", SqlCommandHelper.EscapeTableName("TORDENIA_LUID"));
            queryBuilder.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_LUID", "InternalKey"), SqlCommandHelper.EscapeTableColumnName("TORDENIA_INVT", "LogUnitIdentKey"));

            queryBuilder.AppendFormat("\r\nLEFT JOIN {0}", SqlCommandHelper.EscapeTableName("TORDENIA_INLD"));
            // Only INLD lines with BaseType equal to 202, passed as a string value, and with
            // BaseEntry equal to this order count. The following conditions tie each line to the
            // same location, item, batch key and logistic unit as the inventory row.
            queryBuilder.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName(tableName: "TORDENIA_INLD", columnName: "BaseType"), SqlCommandHelper.FormatAndEscapeColumnValue(202.ToString(), cultureInfo));
            queryBuilder.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName(tableName: "TORDENIA_INLD", columnName: "BaseEntry"), SqlCommandHelper.FormatAndEscapeColumnValue(prodOrderDocEntry, cultureInfo));
            queryBuilder.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName(tableName: "TORDENIA_INLD", columnName: "StorLocCode"), SqlCommandHelper.EscapeTableColumnName(tableName: "TORDENIA_INVT", columnName: "StorLocCode"));
            queryBuilder.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName(tableName: "TORDENIA_INLD", columnName: "ItemCode"), SqlCommandHelper.EscapeTableColumnName(tableName: "TORDENIA_INVT", columnName: "ItemCode"));

            queryBuilder.Flags(QBF.Push | QBF.Translate);
            // Both sides are wrapped in IFNULL with 0 so that two NULL keys match each other. A
            // plain equality would never match NULL to NULL and would lose lines without a batch
            // or logistic unit.
            queryBuilder.AppendFormat(" AND IFNULL( {0}, 0 ) = IFNULL( {1}, 0 )", SqlCommandHelper.EscapeTableColumnName(tableName: "TORDENIA_INLD", columnName: "ItemTransactionalInfoKey"), SqlCommandHelper.EscapeTableColumnName(tableName: "TORDENIA_INVT", columnName: "ItemTransactionalInfoKey"));
            queryBuilder.AppendFormat(" AND IFNULL( {0}, 0 ) = IFNULL( {1}, 0 )", SqlCommandHelper.EscapeTableColumnName(tableName: "TORDENIA_INLD", columnName: "LogUnitIdentKey"), SqlCommandHelper.EscapeTableColumnName(tableName: "TORDENIA_INVT", columnName: "LogUnitIdentKey"));
            queryBuilder.Flags(QBF.Pop);

            // The query is restricted to this single production order.
            queryBuilder.AppendFormat("\r\nWHERE {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OWOR", "DocEntry"), SqlCommandHelper.FormatAndEscapeColumnValue(prodOrderDocEntry, cultureInfo));

            // The grouping lists every selected column that is not aggregated, so each group is
            // one item, batch and logistic unit combination.
            queryBuilder.AppendFormat("\r\nGROUP BY {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemCode"));
            queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "ItemName"));
            queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_UOMD"));
            queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_OITM_MANAGED_BY_TORDENIA", "InvntryUom"));
            queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName(tableName: "TORDENIA_INVT", columnName: "ItemTransactionalInfoKey"));
            queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName(tableName: "TORDENIA_INVT", columnName: "LogUnitIdentKey"));
            queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName(tableName: "TORDENIA_LUID", columnName: "SSCC"));
            queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName(tableName: "TORDENIA_ITRI", columnName: "BatchNumber"));
            queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName(tableName: "TORDENIA_ITRI", columnName: "InternalBatchNumber"));
            queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName(tableName: "TORDENIA_ITRI", columnName: "BestBeforeDate"));

            // Sorting the negated value descending is ascending by the highest INLD key. Example:
            // keys 5 and 9 become -5 and -9, so the group with key 5 comes first. Where groups
            // without INLD lines fall depends on the engine's NULL placement for a descending
            // sort.
            queryBuilder.AppendFormat("\r\nORDER BY  - MAX( {0} ) DESC", SqlCommandHelper.EscapeTableColumnName(tableName: "TORDENIA_INLD", columnName: "InternalKey"));
            // The highest inventory key and then the batch key break ties between groups with the
            // same INLD ordering.
            queryBuilder.AppendFormat(", MAX( {0} )", SqlCommandHelper.EscapeTableColumnName(tableName: "TORDENIA_INVT", columnName: "InternalKey"));
            queryBuilder.AppendFormat(", {0}", SqlCommandHelper.EscapeTableColumnName(tableName: "TORDENIA_INVT", columnName: "ItemTransactionalInfoKey"));


            // Only the SQL string is returned, and running it is left to the caller.
            return queryBuilder.ToString();
        }
    }
}
