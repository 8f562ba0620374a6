using System.Text;
using System.Globalization;
using Fensanix.Foundation.Data.SqlClient;

namespace Fensanix.Sbo.Logex.Dralefen
{
    public static class SboCommands
    {
        /// <summary>
        /// Builds the query that reads the days, months and years offsets of the expiry definition
        /// linked to an item through TORDENIA_OITM_MANAGED_BY_TORDENIA. The item code goes in through
        /// FormatAndEscapeColumnValue rather than being appended directly. No matching row gives an
        /// empty result, not zeros.
        /// </summary>
        internal static string GetQueryGetExpiryDefinitionForProduction(string itemCode, CultureInfo cultureDatabase)
        {
            var sbCommand = new StringBuilder();

            // ISNULL turns each empty offset into 0, so a definition that sets only some parts
            // still adds nothing for the rest.
            sbCommand.Append("SELECT ISNULL(");
            SqlCommandHelper.AddTableColumnName(sbCommand, "@TORDENIA_EXDE", "U_TORDENIA_DAYS");
            sbCommand.Append(",0) AS ");
            sbCommand.Append(SqlCommandHelper.EscapeColumnName("U_TORDENIA_DAYS"));
            sbCommand.Append(", ISNULL(");
            SqlCommandHelper.AddTableColumnName(sbCommand, "@TORDENIA_EXDE", "U_TORDENIA_MONT");
            sbCommand.Append(",0) AS ");
            sbCommand.Append(SqlCommandHelper.EscapeColumnName("U_TORDENIA_MONT"));
            sbCommand.Append(", ISNULL(");
            SqlCommandHelper.AddTableColumnName(sbCommand, "@TORDENIA_EXDE", "U_TORDENIA_YEAR");
            sbCommand.Append(",0) AS ");
            sbCommand.Append(SqlCommandHelper.EscapeColumnName("U_TORDENIA_YEAR"));
            sbCommand.Append(" FROM ");
            sbCommand.Append(SqlCommandHelper.EscapeTableName("@TORDENIA_EXDE"));
            sbCommand.Append(" INNER JOIN ");
            sbCommand.Append(SqlCommandHelper.EscapeTableName("TORDENIA_OITM_MANAGED_BY_TORDENIA"));
            sbCommand.Append(" ON ");
            SqlCommandHelper.AddTableColumnName(sbCommand, "TORDENIA_OITM_MANAGED_BY_TORDENIA", "U_TORDENIA_EXDP");
            sbCommand.Append(" = ");
            SqlCommandHelper.AddTableColumnName(sbCommand, "@TORDENIA_EXDE", "Code");
            sbCommand.Append(" WHERE ");
            sbCommand.Append(SqlCommandHelper.EscapeColumnName("ItemCode"));
            sbCommand.Append(" = ");
            sbCommand.Append(SqlCommandHelper.FormatAndEscapeColumnValue(itemCode, cultureDatabase));

            return sbCommand.ToString();
        }
    }
}
