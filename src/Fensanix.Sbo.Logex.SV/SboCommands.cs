/*
 * Builds SQL for a warehouse database. It looks up TORDENIA_OSWA codes by an input location, reads
 * move lines matched to those codes, reads open pick-list lines for a set of (DocEntry, LineNum)
 * pairs, and finds current pick-list line numbers from an original line number. Each method takes
 * a fresh builder from the given DbTool and only composes the query; the caller runs it. The first
 * two methods bind values through ParameterWithValue and return the builder. The last two write
 * escaped literals into the text with SqlCommandHelper and the culture given, and return a string.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.SqlClient;

namespace Fensanix.Sbo.Logex.SV
{
    public static class SboCommands
    {
        /// <summary>
        /// Checks both location columns, so a location is found whether it is stored as the plain
        /// input location or the input-with-box location. Several rows come back if several
        /// TORDENIA_OSWA rows match.
        /// </summary>
        public static DbQueryBuilder GetWACodeForInputLocation(string inputlocation, DbTool dbTool)
        {
            DbQueryBuilder dbQueryBuilder = dbTool.GetQueryBuilder(false);
            dbQueryBuilder.Select.EscTableColumnName("TORDENIA_OSWA", "Code")
                         .From.EscTableName("TORDENIA_OSWA")
                         .Where.EscTableColumnName("TORDENIA_OSWA", "InputLocationCode").Eq.ParameterWithValue(inputlocation).Or.EscTableColumnName("TORDENIA_OSWA", "InputWithBoxLocationCode").Eq.ParameterWithValue(inputlocation);
            return dbQueryBuilder;
        }

        /// <summary>
        /// The inner join drops move lines whose DestStorLocCode matches neither location column of
        /// any TORDENIA_OSWA row. A line that matches two rows comes back once per row, each time
        /// with that row's Code.
        /// </summary>
        public static DbQueryBuilder GetMoveLinesForDocentry(int docEntry, DbTool dbTool)
        {
            DbQueryBuilder dbQueryBuilder = dbTool.GetQueryBuilder(false);
            dbQueryBuilder.Select.EscTableColumnName("TORDENIA_MVLI", "DocEntry").Comma.EscTableColumnName("TORDENIA_MVLI", "LineNum").Comma
                .EscTableColumnName("TORDENIA_MVLI", "ItemCode").Comma.EscTableColumnName("TORDENIA_MVLI", "Quantity").Comma
                .EscTableColumnName("TORDENIA_MVLI", "QuantityPerUom").Comma
                .EscTableColumnName("TORDENIA_OSWA", "Code")
                .From.EscTableName("TORDENIA_MVLI").InnerJoin.EscTableName("TORDENIA_OSWA").On.EscTableColumnName("TORDENIA_MVLI", "DestStorLocCode").Eq.EscTableColumnName("TORDENIA_OSWA", "InputLocationCode").Or.EscTableColumnName("TORDENIA_MVLI", "DestStorLocCode").Eq.EscTableColumnName("TORDENIA_OSWA", "InputWithBoxLocationCode")
                .Where.EscTableColumnName("TORDENIA_MVLI", "DocEntry").Eq.ParameterWithValue(docEntry);
            return dbQueryBuilder;
        }

        /// <summary>
        /// Returns finished SQL text rather than a builder, because every value is written into the
        /// text as a formatted literal and no parameters are bound.
        /// </summary>
        internal static string GetAllInfoDocumentsLines(List<KeyValuePair<string, string>> docEntriesLines, CultureInfo cultureInfo, DbTool dbTool)
        {
            var dbQueryBuilder = dbTool.GetQueryBuilder(false);

            dbQueryBuilder.Append("SELECT  ");
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLLI", "DocEntry"));
            dbQueryBuilder.Append(", ");
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLLI", "LineNum"));
            dbQueryBuilder.Append(", ");
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLHE", "DueDate"));
            dbQueryBuilder.Append(", ");
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLHE", "DestStorLocCode"));
            dbQueryBuilder.Append(", ");
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLLI", "Quantity"));
            dbQueryBuilder.Append(", ");
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLLI", "Uom"));
            dbQueryBuilder.Append(", ");
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLLI", "QualityStatusCode"));
            dbQueryBuilder.Append(", ");
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLLI", "ItemCode"));
            dbQueryBuilder.Append(", ");
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLLI", "OpenQty"));
            dbQueryBuilder.Append(", ");
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLLI", "QtyPicked"));
            dbQueryBuilder.Append(", ");
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLLI", "QuantityPerUom"));
            dbQueryBuilder.Append(", ");
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_ITRI", "BestBeforeDate"));
            dbQueryBuilder.Append(", ");
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_ITRI", "BatchNumber"));
            dbQueryBuilder.Append(", ");
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_ITRI", "InternalBatchNumber"));
            dbQueryBuilder.Append(", ");
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLLI", "LogUnitIdentKey"));
            dbQueryBuilder.Append(", ");
            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLLI", "ItemTransactionalInfoKey"));
            dbQueryBuilder.Append("\r\n FROM ");

            dbQueryBuilder.Append(SqlCommandHelper.EscapeTableName("TORDENIA_PLLI"));
            // Both joins are LEFT joins, so a line with no header row or no ITRI row is still
            // returned, with nulls in those columns.
            dbQueryBuilder.AppendFormat("\r\n LEFT JOIN {0}", SqlCommandHelper.EscapeTableName("TORDENIA_PLHE"));
            dbQueryBuilder.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLHE", "DocEntry")
                , SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLLI", "DocEntry"));
            dbQueryBuilder.AppendFormat("\r\n LEFT JOIN {0}", SqlCommandHelper.EscapeTableName("TORDENIA_ITRI"));
            dbQueryBuilder.AppendFormat(" ON {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_ITRI", "InternalKey")
                , SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLLI", "ItemTransactionalInfoKey"));
            // Opens two parentheses that the append after the loop closes, so the OR-ed pair
            // conditions form one group ahead of the AND on LineStatus.
            dbQueryBuilder.AppendFormat(" \r\n WHERE ((");

            // The separator is empty for the first pair and ") OR (" afterwards. For pairs (5,1)
            // and (5,2) the filter becomes (( DocEntry=a AND LineNum=b) OR ( DocEntry=c AND
            // LineNum=d )), where each letter is that pair value as rendered by
            // FormatAndEscapeColumnValue.
            string condition = String.Empty;
            if (docEntriesLines != null && docEntriesLines.Count > 0)
            {
                foreach (var line in docEntriesLines)
                {
                    // Key is matched against DocEntry and Value against LineNum. A duplicate pair
                    // only repeats an OR branch and does not duplicate rows.
                    dbQueryBuilder.AppendFormat("{0} {1}={2} AND {3}={4}", condition, SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLLI", "DocEntry"), SqlCommandHelper.FormatAndEscapeColumnValue(line.Key, cultureInfo), SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLLI", "LineNum"), SqlCommandHelper.FormatAndEscapeColumnValue(line.Value, cultureInfo));
                    condition = ") OR (";
                }
            }
            else
            {
                // With a null or empty list, the group holds " -1 " and no pair conditions, which
                // keeps the parentheses balanced.
                dbQueryBuilder.Append(" -1 ");
            }

            dbQueryBuilder.Append(" )) ");
            // Applies to every pair, so only lines whose LineStatus equals the formatted "O" are
            // returned.
            dbQueryBuilder.AppendFormat(" AND {0} = {1}", SqlCommandHelper.EscapeTableColumnName("TORDENIA_PLLI", "LineStatus"), SqlCommandHelper.FormatAndEscapeColumnValue("O", cultureInfo));
            return dbQueryBuilder.ToString();
        }

        /// <summary>
        /// Orders LineNum descending, so the first row holds the largest line number among all
        /// lines of the document that carry this OriginalPickListLineNum. No match yields an empty
        /// result.
        /// </summary>
        public static string GetActualPickListLineNum(int docEntry, int originalLineNum, DbTool dbTool)
        {
            var dbQueryBuilder = dbTool.GetQueryBuilder(false);

            // WITH_NOLOCK is appended straight after the table name. The WHERE columns are
            // unqualified, which works because only one table is queried.
            return dbQueryBuilder.Select.EscTableColumnName("TORDENIA_PLLI", "LineNum")
                                        .From.EscTableName("TORDENIA_PLLI").Append(dbQueryBuilder.WITH_NOLOCK)
                                        .CRLF.Where.EscColumnName("DocEntry").Eq.Append(SqlCommandHelper.FormatAndEscapeColumnValue(docEntry, dbTool.CultureInfo)).And
                                             .EscColumnName("OriginalPickListLineNum").Eq.Append(SqlCommandHelper.FormatAndEscapeColumnValue(originalLineNum, dbTool.CultureInfo))
                                        .OrderBy.EscTableColumnName("TORDENIA_PLLI", "LineNum").Desc.ToString();
        }
    }
}
