/*
 * Builds SQL query text, without running it, for reading company and user settings from the SBO
 * tables OADM, OUDG and OUSR. Every table and column name goes through SqlCommandHelper escaping.
 * The only value placed in a query, the user sign, is formatted and escaped with the given
 * culture. GetUIFormattingParameters also takes a DbTool because its null-to-empty function
 * differs between HANA and other servers.
 */
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Text;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Utilities;

namespace Fensanix.Foundation.SboGui {

	[SuppressMessage("Microsoft.Design", "CA1053:StaticHolderTypesShouldNotHaveDefaultConstructors", Justification = "Used by other classes")]
	public class SboCommands {
        #region MIIBC migraltion

        internal static string GetFormColor(CultureInfo cultInfo) {
            //"SELECT Color FROM OADM" 
            var command = new StringBuilder();
            // Selects the Color column of OADM, qualified with the table name.
            command
                .Append("SELECT ")
                .Append(SqlCommandHelper.EscapeColumnName("OADM"))
                .Append(".")
                .Append(SqlCommandHelper.EscapeColumnName("Color"))
                .AppendFormat(" FROM {0}"
                , SqlCommandHelper.EscapeTableName("OADM"));

            return command.ToString();
        }

        internal static string GetUserFormColor(int userSign, CultureInfo cultInfo) {
            //SELECT OUDG.Color FROM OUDG INNER JOIN OUSR ON OUSR.DfltsGroup = OUDG.Code WHERE OUSR.INTERNAL_K = userSign
            var command = new StringBuilder();
            // Joins each user to its defaults group through OUSR.DfltsGroup = OUDG.Code and
            // filters on INTERNAL_K. For user sign 5 the query returns the Color of that user's
            // group, and the inner join yields no row when the user or the group is missing.
            command
               .Append("SELECT ")
               .Append(SqlCommandHelper.EscapeColumnName("OUDG"))
               .Append(".")
               .Append(SqlCommandHelper.EscapeColumnName("Color"))
               .AppendFormat(" FROM {0}"
                , SqlCommandHelper.EscapeTableName("OUDG"))
               .AppendFormat(" INNER JOIN {0}"
                , SqlCommandHelper.EscapeTableName("OUSR"))
               .AppendFormat(" ON {0} = {1}"
                , SqlCommandHelper.EscapeTableColumnName("OUSR", "DfltsGroup")
                , SqlCommandHelper.EscapeTableColumnName("OUDG", "Code"))
               .AppendFormat(" WHERE {0} = {1}"
                , SqlCommandHelper.EscapeTableColumnName("OUSR", "INTERNAL_K")
                , SqlCommandHelper.FormatAndEscapeColumnValue(userSign, cultInfo));

            return command.ToString();
        }

        internal static string GetUIFormattingParameters(CultureInfo cultInfo, DbTool dbTool) {
            var query = new StringBuilder();
            // TOP 1 limits the result to a single OADM row. The order of the select list below and
            // the ThousSep alias fix the shape of that row for whoever reads it.
            query.Append("SELECT TOP 1 ");
            //decimal separator options
            SqlCommandHelper.AddTableColumnName(query, "OADM", "SumDec");
            query.Append(",");
            SqlCommandHelper.AddTableColumnName(query, "OADM", "PriceDec");
            query.Append(",");
            SqlCommandHelper.AddTableColumnName(query, "OADM", "RateDec");
            query.Append(",");
            SqlCommandHelper.AddTableColumnName(query, "OADM", "QtyDec");
            query.Append(",");
            SqlCommandHelper.AddTableColumnName(query, "OADM", "PercentDec");
            query.Append(",");
            SqlCommandHelper.AddTableColumnName(query, "OADM", "MeasureDec");
            query.Append(",");
            SqlCommandHelper.AddTableColumnName(query, "OADM", "QueryDec");
            query.Append(",");
            SqlCommandHelper.AddTableColumnName(query, "OADM", "DecSep");

            // HANA has no ISNULL with two arguments, so IFNULL is used there; both turn a null
            // thousands separator into an empty string.
            if(dbTool.DbServerType == DbServerType.HANA) {
                // The closing parenthesis and the empty-string default are appended after the
                // column below and are shared by both branches.
                query.Append(", IFNULL(");    
            } else {
                query.Append(", ISNULL(");
            }
             
            SqlCommandHelper.AddTableColumnName(query, "OADM", "ThousSep");
            // The alias is needed because a wrapped column would otherwise come back without a
            // column name; AS ThousSep keeps the same name as the raw column.
            query.Append(", '') AS ");
            query.Append("ThousSep");
            query.Append(",");

            //date and time separator options
            SqlCommandHelper.AddTableColumnName(query, "OADM", "DateSep");
            query.Append(",");
            SqlCommandHelper.AddTableColumnName(query, "OADM", "DateFormat");
            query.Append(",");
            SqlCommandHelper.AddTableColumnName(query, "OADM", "TimeFormat");
            query.Append(",");
            SqlCommandHelper.AddTableColumnName(query, "OADM", "CurOnRight");
            query.Append(" FROM ");
            query.Append(SqlCommandHelper.EscapeTableName("OADM"));
		    return query.ToString();
		}

        /// <summary>
        /// Reads the decimal and thousands separators of the company.
        /// </summary>
        internal static string GetAdminInfo() {
            //SELECT OADM.DecSep, OADM.ThousSep FROM OADM
            var query = new StringBuilder();
            // Unlike GetUIFormattingParameters, ThousSep is selected raw here, so a null reaches
            // the reader as null, and no TOP limit is applied.
            query.Append("SELECT ");
            SqlCommandHelper.AddTableColumnName(query, "OADM", "DecSep");
            query.Append(",");
            SqlCommandHelper.AddTableColumnName(query, "OADM", "ThousSep");
            query.Append(" FROM ");
            query.Append(SqlCommandHelper.EscapeTableName("OADM"));
            return query.ToString();
        }

	    #endregion
	}
}
