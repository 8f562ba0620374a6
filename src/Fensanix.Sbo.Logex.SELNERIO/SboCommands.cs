/*
 * Builds SQL text, one static method per query, for reading configuration, purchase prices, sales
 * export rows and special prices. Table and column names go through the helper's escaping methods,
 * and each literal value goes through FormatAndEscapeColumnValue using the database culture. The
 * methods only return strings; callers run them, as the provider does through the recordset
 * helper.
 */
using System;
using System.Text;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.Sbo.Providers;
using System.Data.SqlClient;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Data.SqlClient;
using System.Globalization;

namespace Fensanix.Sbo.Logex.SELNERIO
{
    /// <summary>
    /// This sbo class contains the standard commands for the operations that are done with the SBO DB
    /// </summary>
    public static class SboCommands
    {

        /// <summary>
        /// Get SQL to determine purchase price lists.
        /// </summary>
        /// <param name="dbCultureInfo">database culture</param>
        /// <returns></returns>
        public static string GetPurchasePriceListsFromConfig(CultureInfo dbCultureInfo)
        {

            // Produces SELECT Code, ConfigValue FROM the configuration table WHERE Code IN three
            // fixed codes. GetPriceList caches the result rows by Code.
            StringBuilder stringBuilder = new StringBuilder();

            stringBuilder.Append("SELECT ");

            SqlCommandHelper.AddTableColumnNameWithAs(stringBuilder, "TORDENIA_CNFG", "Code", "Code");
            stringBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnNameWithAs(stringBuilder, "TORDENIA_CNFG", "ConfigValue", "ConfigValue");

            stringBuilder.Append(" FROM ");
            stringBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_CNFG"));
            stringBuilder.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(stringBuilder, "TORDENIA_CNFG", "Code");
            stringBuilder.Append(" IN ( ");
            // Only these three codes are read, so GetPriceList can return a number only for one of
            // them.
            stringBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue("SELNERIO_GPPL", dbCultureInfo));
            stringBuilder.Append(", ");
            stringBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue("SELNERIO_NPPL", dbCultureInfo));
            stringBuilder.Append(", ");
            stringBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue("SELNERIO_LPPL", dbCultureInfo));
            stringBuilder.Append(" ) ");

            return stringBuilder.ToString();
        }

        /// <summary>
        /// Returns only a condition without the WHERE keyword: the escaped ItemCode column, "=",
        /// and the formatted item code. The caller has to place it inside a full statement, and 254
        /// is only the starting buffer size.
        /// </summary>
        public static string GetWhereClauseGetPurchasePricesByItem(string itemCode, CultureInfo cultureDatabase)
        {
            StringBuilder sbWhereClause = new StringBuilder(254);

            sbWhereClause.Append(SqlCommandHelper.EscapeColumnName("ItemCode"));
            sbWhereClause.Append("=");
            sbWhereClause.Append(SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, cultureDatabase));

            return sbWhereClause.ToString();
        }

        /// <summary>
        /// Returns a column list without the ORDER BY keyword, sorting by item, then card, then
        /// Sequence.
        /// </summary>
        public static string GetOrderByClauseGetPurchasePricesByItem(CultureInfo cultureDatabase)
        {
            StringBuilder sbOrderByClause = new StringBuilder(254);

            sbOrderByClause.Append(SqlCommandHelper.EscapeColumnName("ItemCode"));
            sbOrderByClause.Append(", ");
            sbOrderByClause.Append(SqlCommandHelper.EscapeColumnName("CardCode"));
            sbOrderByClause.Append(", ");
            sbOrderByClause.Append(SqlCommandHelper.EscapeColumnName("Sequence"));

            return sbOrderByClause.ToString();
        }

        /// <summary>
        /// Selects every column of the export view for one document date, sorted by DeliveryNumber.
        /// The date is first converted with ConvertDateToSboDate and then formatted as a value.
        /// </summary>
        public static string GetSalesExportData(DateTime deliveryDate, CultureInfo dbCultureInfo)
        {
            StringBuilder stringBuilder = new StringBuilder();

            stringBuilder.Append("SELECT * ");
            stringBuilder.Append(" FROM ");
            stringBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_SELNERIO_TRANS_O_FLEX"));
            stringBuilder.Append(" WHERE ");
            SqlCommandHelper.AddTableColumnName(stringBuilder, "TORDENIA_SELNERIO_TRANS_O_FLEX", "DocDate");
            stringBuilder.Append(" = ");
            stringBuilder.Append(SqlCommandHelper.FormatAndEscapeColumnValue(SboHelper.ConvertDateToSboDate(deliveryDate), dbCultureInfo));
            stringBuilder.Append(" ORDER BY ");
            SqlCommandHelper.AddTableColumnName(stringBuilder, "TORDENIA_SELNERIO_TRANS_O_FLEX", "DeliveryNumber");

            return stringBuilder.ToString();
        }

        /// <summary>
        /// GeneratePriceAgreements relies on this sort order. Rows of one card and item must be
        /// next to each other; otherwise that pair would be loaded and saved once for each separate
        /// group of rows.
        /// </summary>
        public static string GetPriceAgreementsData(CultureInfo dbCultureInfo)
        {
            StringBuilder stringBuilder = new StringBuilder();

            stringBuilder.Append("SELECT * ");
            stringBuilder.Append(" FROM ");
            stringBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_SELNERIO_SPECIAL_PRICES"));
            stringBuilder.Append(" ORDER BY ");
            SqlCommandHelper.AddTableColumnName(stringBuilder, "TORDENIA_SELNERIO_SPECIAL_PRICES", "CardCode");
            stringBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnName(stringBuilder, "TORDENIA_SELNERIO_SPECIAL_PRICES", "ItemCode");
            stringBuilder.Append(", ");
            SqlCommandHelper.AddTableColumnName(stringBuilder, "TORDENIA_SELNERIO_SPECIAL_PRICES", "Quantity");
            return stringBuilder.ToString();
        }
    }
}
