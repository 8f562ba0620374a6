/*
 * Builds the SQL text for the uploader's two queries with the DbTool query builder. One query
 * selects the next purchase order waiting for attachment upload, and the other lists one order's
 * attachment lines. Identifiers pass through the SqlCommandHelper escaping calls, and the caller
 * runs the returned string itself.
 */
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.SqlClient;
using System.Collections.Generic;
using System.Globalization;

namespace Fensanix.Sbo.Logex.Garritix.AttachmentsUploader
{
    /// <summary>
    /// Utilities used to execute SAP Business One SQL commands.
    /// </summary>
    public static class SboCommands
    {
        /// <summary>
        /// Selects one order: it must be confirmed and have status null, "W" or "E" (null counts as
        /// "W"). It must also have U_TXDate empty, U_TXStop not "Y" (null counts as "N"), and
        /// U_IntegPar equal to "ECC". Orders with status "T" or "U" are never returned.
        /// </summary>
        internal static string GetQueryFirstPurchaseOrderToUpload(List<int> docEntriesToExclude, DbTool dbTool)
        {
            // SELECT TOP 1 OPOR.DocEntry, OPOR.DocNum
            //  FROM OPOR
            //  JOIN OCRD ON OPOR.CardCode = OCRD.CardCode
            //  WHERE Confirmed = 'Y'
            //  AND IFNULL(U_GT_TXStatus, 'W') IN ('W', 'E')
            //  AND U_TXDate IS NULL
            //  AND IFNULL(U_TXStop, 'N') <> 'Y'
            //  AND U_IntegPar = 'ECC'
            // ORDER BY OPOR.DocEntry;

            var sb = dbTool.GetQueryBuilder();
            const string tableAlias = "OPOR";

            sb.Append("SELECT TOP 1 ");
            SqlCommandHelper.AddTableColumnName(sb, tableAlias, "DocEntry");
            sb.Append(", ");
            SqlCommandHelper.AddTableColumnName(sb, tableAlias, "DocNum");
            sb.Append("\r\n FROM ");
            sb.Append(SqlCommandHelper.EscapeTableName("OPOR"));
            sb.Append("\r\n JOIN ");
            sb.Append(SqlCommandHelper.EscapeTableName("OCRD"));
            sb.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName(tableAlias, "CardCode"), SqlCommandHelper.EscapeTableColumnName("OCRD", "CardCode"));

            sb.Append("\r\n WHERE ");
            sb.Append(SqlCommandHelper.EscapeColumnName("Confirmed"));
            sb.Append(" = 'Y'");
            sb.Flags(QBF.AND);
            sb.AppendFormat(" AND IFNULL({0}, '{1}') IN ('{2}', '{3}')", SqlCommandHelper.EscapeColumnName("U_GT_TXStatus"), "W", "W", "E");
            sb.Flags(QBF.ACTION_SEARCH);
            sb.Append(" AND ");
            sb.Append(SqlCommandHelper.EscapeColumnName("U_TXDate"));
            sb.Append(" IS NULL");
            sb.Flags(QBF.AND);
            sb.AppendFormat(" AND IFNULL({0}, '{1}') <> '{2}'", SqlCommandHelper.EscapeColumnName("U_TXStop"), "N", "Y");
            sb.Flags(QBF.ACTION_SEARCH);
            sb.Append(" AND ");
            sb.Append(SqlCommandHelper.EscapeColumnName("U_IntegPar"));
            sb.AppendFormat(" = '{0}'", Definitions.DB_OCRD_INTEGRATION_PARTNER_ECC);

            // filter the already processed documents:
            if (docEntriesToExclude != null && docEntriesToExclude.Count > 0)
            {
                sb.Append(" AND ");
                sb.Append(SqlCommandHelper.EscapeTableColumnName(tableAlias, "DocEntry"));
                sb.Append(" NOT IN ( ", sb.AsOwnType(docEntriesToExclude), " )");
            }

            // TOP 1 together with this ORDER BY returns the lowest DocEntry still matching;
            // without it, the single row chosen would be arbitrary.
            sb.Append("\r\n ORDER BY ");
            SqlCommandHelper.AddTableColumnName(sb, tableAlias, "DocEntry");

            return sb.ToString();
        }
        /// <summary>
        /// Returns one row per ATC1 line of the order's attachment set, reached through
        /// OPOR.AtcEntry and OATC. An order with no AtcEntry yields no rows, which the caller
        /// treats as zero attachments.
        /// </summary>
        internal static string GetQueryPurchaseOrderAttachments(int docEntry, CultureInfo cultureInfo, DbTool dbTool)
        {
            // SELECT ATC1.AbsEntry, ATC1.Line
            //  , CAST(ATC1.trgtPath AS NVARCHAR(512)) || '' AS trgtPath
            //  , ATC1.FileName || '.' || ATC1.FileExt AS FileExt
            //  FROM OPOR
            //  JOIN OATC ON OATC.AbsEntry = OPOR.AtcEntry
            //  JOIN ATC1 ON ATC1.AbsEntry = OATC.AbsEntry
            //  WHERE DocEntry = @docEntry;

            var sb = dbTool.GetQueryBuilder();
            sb.Append("SELECT ");
            SqlCommandHelper.AddTableColumnName(sb, "ATC1", "AbsEntry");
            sb.Append(", ");
            sb.Flags(QBF.APPEND_TO_SAME_LINE);
            SqlCommandHelper.AddTableColumnName(sb, "ATC1", "Line");
            sb.AppendFormat(", CAST({0} AS NVARCHAR(512)) || '' AS {1}", SqlCommandHelper.EscapeTableColumnName("ATC1", "trgtPath"), "trgtPath");
            // The alias FileExt carries the joined name, so the parts "report" and "pdf" come back
            // as "report.pdf"; trgtPath and FileExt are the column names the caller reads.
            sb.AppendFormat(", {0} || '.' || {1} AS {2}", SqlCommandHelper.EscapeTableColumnName("ATC1", "FileName"), SqlCommandHelper.EscapeTableColumnName("ATC1", "FileExt"), "FileExt");

            sb.Flags(QBF.ACTION_SEARCH);
            sb.Append("\r\n FROM ");
            sb.Append(SqlCommandHelper.EscapeTableName("OPOR"));
            sb.Append("\r\n JOIN ");
            sb.Append(SqlCommandHelper.EscapeTableName("OATC"));
            sb.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("OATC", "AbsEntry"), SqlCommandHelper.EscapeTableColumnName("OPOR", "AtcEntry"));
            sb.Append("\r\n JOIN ");
            sb.Append(SqlCommandHelper.EscapeTableName("ATC1"));
            sb.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("ATC1", "AbsEntry"), SqlCommandHelper.EscapeTableColumnName("OATC", "AbsEntry"));

            sb.Append("\r\n WHERE ");
            sb.Append(SqlCommandHelper.EscapeColumnName("DocEntry"));
            sb.Append(" = ");
            // The DocEntry is written into the text as a literal formatted with the connection's
            // culture, not passed as a parameter.
            sb.Append(SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, cultureInfo));

            return sb.ToString();
        }
    } // class SboCommands
}
