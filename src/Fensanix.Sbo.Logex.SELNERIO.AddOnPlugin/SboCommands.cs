/*
 * Builds SQL query text for supplier and purchase price lookups on an item, returning each query
 * as a string without running it. Every method appends fragments to a fresh StringBuilder, using
 * SqlCommandHelper to escape table and column names and to format literal values with the given
 * database culture. No state is shared between calls, so the methods can be called in any order.
 * Supplier rows come from OSCN joined to OCRD on CardCode, with OCRY attached on OCRD.Country.
 * Price rows come from ITM1 or from TORDENIA_SELNERIO_PUPR.
 */
using Fensanix.Foundation.Data.SqlClient;
using System.Globalization;
using System.Text;

namespace Fensanix.Sbo.Logex.SELNERIO.AddOnPlugin
{
	public static class SboCommands
    {
        /// <summary>
        /// Returns one row per distinct OSCN supplier of itemCode whose OCRD CardType is 'S', with
        /// name, currency and country name. Each row also carries the item's OITM CardCode in a
        /// column named by columnNameDefaultSupplier, so the caller can compare each row's CardCode
        /// with it.
        /// </summary>
        internal static string GetSuppliersForPurchasePrices(string itemCode, string columnNameDefaultSupplier, CultureInfo dbCultureInfo)
        {
            StringBuilder sb = new StringBuilder();
            // DISTINCT collapses rows that become identical after the joins, such as several OSCN
            // rows for the same item and CardCode.
            sb.Append(" SELECT DISTINCT ");
            SqlCommandHelper.AddTableColumnNameWithAs(sb, "OSCN", "CardCode", "CardCode");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sb, "OCRD", "CardName", "CardName");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sb, "OCRD", "Currency", "Currency");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sb, "OCRY", "Name", "Name");
            sb.Append(", (");
            // The subquery filters on the literal itemCode and not on the outer row, so it yields
            // the same scalar for every row. TOP (1) keeps it to a single value, and it is NULL
            // when OITM has no row for the item. Its inner alias is replaced by the outer AS
            // below.
            sb.Append("SELECT TOP (1) ");
            SqlCommandHelper.AddTableColumnNameWithAs(sb, "OITM", "CardCode", "CardCode");
            sb.Append(" FROM ");
            sb.Append(SqlCommandHelper.EscapeTableName("OITM"));
            sb.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(sb, "OITM", "ItemCode");
            sb.Append(" = ");
            sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, dbCultureInfo));
            // The caller-supplied name passes through EscapeColumnName, so it is emitted as an
            // identifier and not as a value.
            sb.AppendFormat(") AS {0}", SqlCommandHelper.EscapeColumnName(columnNameDefaultSupplier));
            sb.Append(" FROM ");
            sb.Append(SqlCommandHelper.EscapeTableName("OSCN"));
            // The INNER JOIN drops OSCN rows whose CardCode has no OCRD row.
            sb.Append(" INNER JOIN ");
            sb.Append(SqlCommandHelper.EscapeTableName("OCRD"));
            sb.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(sb, "OCRD", "CardCode");
            sb.Append(" = ");
            SqlCommandHelper.AddTableColumnName(sb, "OSCN", "CardCode");
            // The LEFT JOIN keeps suppliers whose Country matches no OCRY Code, and Name is NULL
            // for them.
            sb.Append(" LEFT JOIN ");
            sb.Append(SqlCommandHelper.EscapeTableName("OCRY"));
            sb.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(sb, "OCRD", "Country");
            sb.Append(" = ");
            SqlCommandHelper.AddTableColumnName(sb, "OCRY", "Code");
            sb.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(sb, "OSCN", "ItemCode");
            sb.Append(" = ");
            // itemCode is formatted a second time here. Both occurrences must use the same value
            // and culture, or the default-supplier column would describe a different item.
            sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, dbCultureInfo));
            sb.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(sb, "OCRD", "CardType");
            sb.Append(" = ");
            sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue("S", dbCultureInfo));

            return sb.ToString();
        }

        /// <summary>
        /// Unions the item's OITM CardCode row, tagged 0, with the OSCN supplier rows, tagged 1,
        /// and sorts on that tag so the OITM row comes first. Only the second branch filters on
        /// CardType 'S'. UNION removes only fully identical rows, so a supplier present in both
        /// branches appears twice, once with each tag.
        /// </summary>
        internal static string GetSuppliersForPurchasePricesOld(string itemCode, CultureInfo dbCultureInfo)
        {
            StringBuilder sb = new StringBuilder();
            string columnNameOrder = "IsDefaultOrderBy";

            sb.Append("SELECT ");
            SqlCommandHelper.AddTableColumnNameWithAs(sb, "OITM", "CardCode", "CardCode");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sb, "OCRD", "CardName", "CardName");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sb, "OCRY", "Name", "Name");
            sb.Append(", ");
            // The constant passed here (0, against 1 in the second branch) fills the column that
            // the final ORDER BY sorts on.
            SqlCommandHelper.AddIntQuantityColumnWithName(sb, columnNameOrder, 0);
            sb.Append(" FROM ");
            sb.Append(SqlCommandHelper.EscapeTableName("OITM"));
            sb.Append(" INNER JOIN ");
            sb.Append(SqlCommandHelper.EscapeTableName("OCRD"));
            sb.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(sb, "OCRD", "CardCode");
            sb.Append(" = ");
            SqlCommandHelper.AddTableColumnName(sb, "OITM", "CardCode");
            sb.Append(" LEFT JOIN ");
            sb.Append(SqlCommandHelper.EscapeTableName("OCRY"));
            sb.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(sb, "OCRD", "Country");
            sb.Append(" = ");
            SqlCommandHelper.AddTableColumnName(sb, "OCRY", "Code");
            sb.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(sb, "OITM", "ItemCode");
            sb.Append(" = ");
            sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, dbCultureInfo));
            sb.Append(" UNION SELECT ");
            SqlCommandHelper.AddTableColumnNameWithAs(sb, "OSCN", "CardCode", "CardCode");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sb, "OCRD", "CardName", "CardName");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sb, "OCRY", "Name", "Name");
            sb.Append(", ");
            SqlCommandHelper.AddIntQuantityColumnWithName(sb, columnNameOrder, 1);
            sb.Append(" FROM ");
            sb.Append(SqlCommandHelper.EscapeTableName("OSCN"));
            sb.Append(" INNER JOIN ");
            sb.Append(SqlCommandHelper.EscapeTableName("OCRD"));
            sb.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(sb, "OCRD", "CardCode");
            sb.Append(" = ");
            SqlCommandHelper.AddTableColumnName(sb, "OSCN", "CardCode");
            sb.Append(" LEFT JOIN ");
            sb.Append(SqlCommandHelper.EscapeTableName("OCRY"));
            sb.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(sb, "OCRD", "Country");
            sb.Append(" = ");
            SqlCommandHelper.AddTableColumnName(sb, "OCRY", "Code");
            sb.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(sb, "OSCN", "ItemCode");
            sb.Append(" = ");
            sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, dbCultureInfo));
            sb.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(sb, "OCRD", "CardType");
            sb.Append(" = ");
            sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue("S", dbCultureInfo));

            // On a UNION, ORDER BY applies to the combined result, so it has to name the shared
            // column alias rather than a table column.
            sb.Append(" ORDER BY ");
            sb.Append(SqlCommandHelper.EscapeColumnName(columnNameOrder));
            return sb.ToString();
        }

        /// <summary>
        /// Selects ITM1 price and currency for the pair (itemCode, priceList); priceList is
        /// formatted through the same helper as the string value. The query returns no rows when
        /// the item has no entry in that price list.
        /// </summary>
        internal static string GetGrossPurchasePrice(string itemCode, int priceList, CultureInfo dbCultureInfo)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("SELECT ");
            SqlCommandHelper.AddTableColumnNameWithAs(sb, "ITM1", "ItemCode", "ItemCode");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sb, "ITM1", "Price", "Price");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(sb, "ITM1", "Currency", "Currency");
            sb.Append(" FROM ");
            sb.Append(SqlCommandHelper.EscapeTableName("ITM1"));
            sb.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(sb, "ITM1", "ItemCode");
            sb.Append(" = ");
            sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, dbCultureInfo));
            sb.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(sb, "ITM1", "PriceList");
            sb.Append(" = ");
            sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(priceList, dbCultureInfo));
            return sb.ToString();
        }

        /// <summary>
        /// Returns TORDENIA_SELNERIO_PUPR price rows for itemCode with a gross price above zero,
        /// enriched with item, supplier-item and partner columns. Because all three joins are
        /// INNER, a price row is dropped when its item, its OSCN item-supplier pair or its OCRD
        /// partner is absent.
        /// </summary>
        internal static string GetSupplierPricesForItemCode(string itemCode, string cardCode, CultureInfo dbCultureInfo)
        {
            StringBuilder sb = new StringBuilder();
            string columnNameOrder = "IsDefaultSupplier";

            sb.Append("SELECT ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_SELNERIO_PUPR", "CardCode");
            sb.Append(",  ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_SELNERIO_PUPR", "ValidFrom");
            sb.Append(",  ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_SELNERIO_PUPR", "ValidTo");
            sb.Append(",  ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_SELNERIO_PUPR", "Sequence");
            sb.Append(",  ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_SELNERIO_PUPR", "Transport");
            sb.Append(",  ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_SELNERIO_PUPR", "ItemCode");
            sb.Append(",  ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_SELNERIO_PUPR", "ExtraCosts");
            sb.Append(",  ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_SELNERIO_PUPR", "GrossPurchasePrice");
            sb.Append(",  ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_SELNERIO_PUPR", "IsDefault");
            sb.Append(",  ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_SELNERIO_PUPR", "LandedCost");
            sb.Append(",  ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_SELNERIO_PUPR", "NetPurchasePrice");
            sb.Append(",  ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_SELNERIO_PUPR", "QtyDiscCost");
            sb.Append(",  ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_SELNERIO_PUPR", "QtyDiscDiscount");
            sb.Append(",  ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_SELNERIO_PUPR", "QtyDiscQuantity");
            sb.Append(",  ");
            SqlCommandHelper.AddTableColumnName(sb, "OITM", "ItemName");
            sb.Append(",  ");
            SqlCommandHelper.AddTableColumnName(sb, "OSCN", "Substitute");
            sb.Append(",  ");
            SqlCommandHelper.AddTableColumnName(sb, "OSCN", "U_TORDENIA_SELNERIO_ZPCAT");
            sb.Append(",  ");
            SqlCommandHelper.AddTableColumnName(sb, "OCRD", "CardName");
            sb.Append(",  ");
            SqlCommandHelper.AddTableColumnName(sb, "OCRD", "Currency");
            sb.Append(",  ");
            SqlCommandHelper.AddTableColumnName(sb, "OITM", "U_TORDENIA_SELNERIO_PRIC");
			sb.Append(",  ");

			// Marks each row 0 when its CardCode equals cardCode and 1 otherwise, under
			// IsDefaultSupplier. For example, with cardCode "S100", rows for S100 get 0 and all
			// other suppliers get 1. The ORDER BY below does not use this column; it is returned
			// only for the caller.
			sb.Append(" CASE WHEN ");
			SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_SELNERIO_PUPR", "CardCode");
			sb.Append(" = ");
			sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(cardCode, dbCultureInfo));
			sb.AppendFormat(" THEN 0 ELSE 1 END AS {0} ", SqlCommandHelper.EscapeColumnName(columnNameOrder));
            
            sb.Append(" FROM ");
            sb.Append(SqlCommandHelper.EscapeTableName("TORDENIA_SELNERIO_PUPR"));
            sb.Append(" INNER JOIN ");
            sb.Append(SqlCommandHelper.EscapeTableName("OITM"));
            sb.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(sb, "OITM", "ItemCode");
            sb.Append(" = ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_SELNERIO_PUPR", "ItemCode");
            sb.Append(" INNER JOIN ");
            sb.Append(SqlCommandHelper.EscapeTableName("OSCN"));
            sb.Append(" ON ");
            // Joining OSCN on both ItemCode and CardCode keeps only price rows whose supplier is
            // listed for that same item.
            SqlCommandHelper.AddTableColumnName(sb, "OSCN", "ItemCode");
            sb.Append(" = ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_SELNERIO_PUPR", "ItemCode");
            sb.Append(" AND ");
            SqlCommandHelper.AddTableColumnName(sb, "OSCN", "CardCode");
            sb.Append(" = ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_SELNERIO_PUPR", "CardCode");
            sb.Append(" INNER JOIN ");
            sb.Append(SqlCommandHelper.EscapeTableName("OCRD"));
            sb.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(sb, "OCRD", "CardCode");
            sb.Append(" = ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_SELNERIO_PUPR", "CardCode");
            sb.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_SELNERIO_PUPR", "ItemCode");
            sb.Append(" = ");
            sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, dbCultureInfo));
			sb.Append(" AND ");
			SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_SELNERIO_PUPR", "GrossPurchasePrice");
			sb.Append(" > '0' ");

			// Rows sort by IsDefault with the highest value first, then by CardCode, then by
			// ascending QtyDiscQuantity. For example, (1,C2,10), (0,C1,5) and (0,C1,1) come out as
			// C2/10, C1/1, C1/5, so each supplier's quantity tiers run smallest first.
			sb.AppendFormat(" ORDER BY ", "");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_SELNERIO_PUPR", "IsDefault");
            sb.Append(" DESC, ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_SELNERIO_PUPR", "CardCode");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnName(sb, "TORDENIA_SELNERIO_PUPR", "QtyDiscQuantity");

            return sb.ToString();
        }
	}
}
