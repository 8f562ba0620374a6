/*
 * Builds a SELECT over a document line table joined to its header table on DocEntry, returning
 * either every line of one document or a single line of it. The table names come from the caller,
 * so the same text serves any line and header pair that has these columns. The numbered trailing
 * comments record each result column's position, so adding or reordering a column shifts every
 * later position.
 */
using System.Globalization;
using System.Text;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Data.Sbo.Utilities;

namespace Fensanix.Sbo.Logex.AddOn
{
    static partial class SboCommands
    {
        #region DOCUMENT

        internal static string GetDocumentLineInfo(int docEntry, string lineTableName, string tableName, int? lineNum
            , CultureInfo cultureInfo)
        {
            StringBuilder query = new StringBuilder();
            query.Append("SELECT ");
            query.Append(SqlCommandHelper.EscapeTableColumnName(lineTableName, "LineNum")); // 1
            query.Append(", ");
            query.Append(SqlCommandHelper.EscapeTableColumnName(lineTableName, "DocEntry")); // 2
            query.Append(", ");
            // InvQty is returned under the alias Quantity, so the result column carries that name
            // and not InvQty.
            query.Append(SqlCommandHelper.EscapeTableColumnNameWithAlias(lineTableName, "InvQty", "Quantity")); // 3
            query.Append(", ");
            query.Append(SqlCommandHelper.EscapeTableColumnName(lineTableName, "BaseType")); // 4
            query.Append(", ");
            query.Append(SqlCommandHelper.EscapeTableColumnName(lineTableName, "BaseLine")); // 5
            query.Append(", ");
            query.Append(SqlCommandHelper.EscapeTableColumnName(lineTableName, "BaseEntry")); // 6
            query.Append(", ");
            query.Append(SqlCommandHelper.EscapeTableColumnName(lineTableName, "ItemCode")); // 7
            query.Append(", ");
            query.Append(SqlCommandHelper.EscapeTableColumnName(lineTableName, "CodeBars")); // 8
            query.Append(", ");
            query.Append(SqlCommandHelper.EscapeTableColumnName(lineTableName, "Dscription")); // 9
            query.Append(", ");
            // Each helper call here fills two positions, which is why the numbering jumps by two
            // for every user field.
            SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(query, lineTableName, "U_TORDENIA_BATC", "U_TORDENIA_BATC"); // 10, 11
            query.Append(", ");
            SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(query, lineTableName, "U_TORDENIA_BAT2", "U_TORDENIA_BAT2"); // 12, 13
            query.Append(", ");
            SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(query, lineTableName, "U_TORDENIA_BBDT", "U_TORDENIA_BBDT"); // 14, 15
            query.Append(", ");
            SboRecordsetHelper.GetSelectPartsColumnAndIsColumnNull(query, lineTableName, "U_TORDENIA_QUAN", "U_TORDENIA_QUAN"); // 16, 17
            query.Append(", ");
            // DocNum is the only column read from the header table, and the join exists to supply
            // it.
            query.Append(SqlCommandHelper.EscapeTableColumnName(tableName, "DocNum")); // 18
            query.Append(" FROM ");
            query.Append(SqlCommandHelper.EscapeTableName(lineTableName));
            // Because this is an inner join, a line with no matching header row is not returned.
            query.Append(" INNER JOIN ");
            query.Append(SqlCommandHelper.EscapeTableName(tableName));
            query.Append(" ON ");
            query.Append(SqlCommandHelper.EscapeTableColumnName(lineTableName, "DocEntry"));
            query.Append(" = ");
            query.Append(SqlCommandHelper.EscapeTableColumnName(tableName, "DocEntry"));

            query.AppendFormat(" WHERE {0} = {1}",
                SqlCommandHelper.EscapeTableColumnName(lineTableName, "DocEntry"),
                SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, cultureInfo));

            // A null lineNum returns all lines of the document; lineNum 0 still has a value and so
            // restricts the result to the line numbered 0.
            if (lineNum.HasValue)
            {
                query.AppendFormat(" AND {0} = {1}",
                    SqlCommandHelper.EscapeTableColumnName(lineTableName, "LineNum"),
                    SqlCommandHelper.FormatAndEscapeColumnValue(lineNum.Value, cultureInfo));
            }
            return query.ToString();
        }
        #endregion
    }
}
