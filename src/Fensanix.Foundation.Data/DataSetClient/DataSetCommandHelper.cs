/*
 * Builds pieces of T-SQL text from names and CLR values and runs multi-batch scripts. Identifiers
 * are wrapped in square brackets, and values become literals through FormatAndEscapeColumnValue,
 * which doubles quotes in EscapeColumnValue before FormatColumnValue renders the literal. The Add*
 * methods append select-list items such as "[T].[C] AS [N]" or "NULL AS [N]" to a caller's
 * StringBuilder. Scripts are split on "\r\nGO" and each batch is run in order, but only while an
 * ambient System.Transactions transaction exists.
 */
using Fensanix.Foundation.Resources;
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.SqlClient;
using System.Reflection;


using System.Transactions;
using Fensanix.Foundation.Diagnostics;
using System.Globalization;

namespace Fensanix.Foundation.Data.DataSetClient
{
    public static class DataSetCommandHelper
    {
        #region Inner classes

        /// <summary>
        /// Type names compared against GetType().ToString() in the switch statements below.
        /// </summary>
        private static class Definitions
        {
            public const string TYPE_SYSTEM_STRING = "System.String";
            public const string TYPE_STRING = "string";
            public const string TYPE_SYSTEM_DATETIME = "System.DateTime";
            public const string TYPE_ULONG = "ulong";
            public const string TYPE_UINT = "uint";
            public const string TYPE_SYSTEM_UINT16 = "System.UInt16";
            public const string TYPE_SYSTEM_UINT32 = "System.UInt32";
            public const string TYPE_SYSTEM_UINT64 = "System.UInt64";
            public const string TYPE_LONG = "long";
            public const string TYPE_INT = "int";
            public const string TYPE_SYSTEM_INT16 = "System.Int16";
            public const string TYPE_SYSTEM_INT32 = "System.Int32";
            public const string TYPE_SYSTEM_INT64 = "System.Int64";
            public const string TYPE_SYSTEM_SINGLE = "System.Single";
            public const string TYPE_SYSTEM_DOUBLE = "System.Double";
            public const string TYPE_SYSTEM_DECIMAL = "System.Decimal";
            public const string NULL = "NULL";
        }

        #endregion

        /// <summary>
        /// Calls Validate.IsNotNullOrEmpty and then wraps the name, so "Orders" becomes "[Orders]".
        /// </summary>
        public static string EscapeTableName(string tableName)
        {
            Validate.IsNotNullOrEmpty(tableName, "TableName");
            return "[" + tableName + "]";
        }

        public static string EscapeColumnName(string columnName)
        {
            Validate.IsNotNullOrEmpty(columnName, "ColumnName");
            return "[" + columnName + "]";
        }

        /// <summary>
        /// Null and any type other than string or double are returned unchanged.
        /// </summary>
        public static object EscapeColumnValue(object columnValue)
        {
            if (columnValue == null)
            {
                return columnValue;
            }

            switch (columnValue.GetType().ToString())
            {
                case Definitions.TYPE_SYSTEM_STRING:
                    // Doubles single quotes, so O'Brien becomes O''Brien and cannot end the
                    // literal that FormatColumnValue wraps around it.
                    return ((string)columnValue).Replace("'", "''");
                case Definitions.TYPE_SYSTEM_DOUBLE:
                    // A double becomes an invariant string, for example 1.5 gives "1.5" with a '.'
                    // separator whatever the thread culture, so FormatColumnValue then takes the
                    // string case and emits '1.5'.
                    return Convert.ToString(columnValue, CultureInfo.InvariantCulture);
            }
            return columnValue;
        }

        public static string FormatAndEscapeColumnValue(object columnValue, CultureInfo cultureDatabase)
        {
            return FormatColumnValue(EscapeColumnValue(columnValue), cultureDatabase);
        }

        /// <summary>
        /// Renders a value as a SQL literal. Null gives NULL, strings and dates are quoted, and
        /// numbers are written unquoted, integers in cultureDatabase's format and others in the
        /// invariant format.
        /// </summary>
        public static string FormatColumnValue(object columnValue, CultureInfo cultureDatabase)
        {
            // Null becomes the bare SQL keyword, with no quotes.
            if (columnValue == null)
            {
                return Definitions.NULL;
            }

            switch (columnValue.GetType().ToString())
            {
                case Definitions.TYPE_STRING:
                case Definitions.TYPE_SYSTEM_STRING:
                    // Quotes are not doubled here; callers that need that go through
                    // FormatAndEscapeColumnValue.
                    return "'" + columnValue + "'";
                case Definitions.TYPE_SYSTEM_DATETIME:
                    // The "s" sortable pattern (yyyy-MM-ddTHH:mm:ss) is culture-independent.
                    return "'" + ((DateTime)columnValue).ToString("s", cultureDatabase) + "'";
                case Definitions.TYPE_ULONG:
                case Definitions.TYPE_SYSTEM_UINT64:
                    return ((ulong)columnValue).ToString("D", cultureDatabase);
                case Definitions.TYPE_UINT:
                case Definitions.TYPE_SYSTEM_UINT32:
                    return ((uint)columnValue).ToString("D", cultureDatabase);
                case Definitions.TYPE_SYSTEM_UINT16:
                    return ((ushort)columnValue).ToString("D", cultureDatabase);
                case Definitions.TYPE_LONG:
                case Definitions.TYPE_SYSTEM_INT64:
                    // "D" writes digits with only a leading minus sign, so -42 becomes "-42".
                    return ((long)columnValue).ToString("D", cultureDatabase);
                case Definitions.TYPE_INT:
                case Definitions.TYPE_SYSTEM_INT32:
                    return ((int)columnValue).ToString("D", cultureDatabase);
                case Definitions.TYPE_SYSTEM_INT16:
                    return ((short)columnValue).ToString("D", cultureDatabase);
                case Definitions.TYPE_SYSTEM_SINGLE:
                    // The invariant culture keeps '.' as the decimal separator, which SQL literals
                    // need.
                    return ((float)columnValue).ToString("G", CultureInfo.InvariantCulture);
                case Definitions.TYPE_SYSTEM_DOUBLE:
                    return ((double)columnValue).ToString("G", CultureInfo.InvariantCulture);
                case Definitions.TYPE_SYSTEM_DECIMAL:
                    return ((decimal)columnValue).ToString("G", CultureInfo.InvariantCulture);
                default:
                    // Any other type is turned into a string and formatted again, which lands in
                    // the string case, so for example a Guid comes out quoted.
                    return FormatColumnValue(Convert.ToString(columnValue, cultureDatabase), cultureDatabase);
            }
        }

        /// <summary>
        /// Produces "[T].[C] AS [N]", or "[C] AS [N]" when tableName is null.
        /// </summary>
        public static void AddTableColumnNameWithAs(StringBuilder strBuilder, string tableName, string columnName, string newName)
        {
            Validate.IsNotNull(strBuilder, "StringBuilder");
            AddTableColumnName(strBuilder, tableName, columnName);
            strBuilder.Append(" AS ");
            strBuilder.Append(EscapeColumnName(newName));
        }

        public static void AddTableColumnName(StringBuilder strBuilder, string tableName, string columnName)
        {
            Validate.IsNotNull(strBuilder, "StringBuilder");
            // A null table name leaves out the prefix, while an empty one is still passed to
            // EscapeTableName and its validation.
            if (tableName != null)
            {
                strBuilder.Append(DataSetCommandHelper.EscapeTableName(tableName));
                strBuilder.Append(".");
            }
            strBuilder.Append(DataSetCommandHelper.EscapeColumnName(columnName));
        }

        public static void AddNullColumnWithName(StringBuilder strBuilder, string columnName)
        {
            Validate.IsNotNull(strBuilder, "StringBuilder");
            strBuilder.Append("NULL AS ");
            strBuilder.Append(DataSetCommandHelper.EscapeColumnName(columnName));
        }

        /// <summary>
        /// Appends a constant "0.0 AS [N]" column to a select list.
        /// </summary>
        public static void AddDoubleZeroColumnWithName(StringBuilder strBuilder, string columnName)
        {
            Validate.IsNotNull(strBuilder, "StringBuilder");
            strBuilder.Append("0.0 AS ");
            strBuilder.Append(DataSetCommandHelper.EscapeColumnName(columnName));
        }

        public static List<string> SplitSqlScript(ILog log, string script)
        {
            // The separator is matched exactly, so GO must be uppercase and come right after a
            // CRLF; a script using bare LF line endings stays one batch.
            List<string> lines = new List<string>(script.Split(new string[] { "\r\nGO" }, StringSplitOptions.RemoveEmptyEntries));
            // Walks backwards so RemoveAt does not shift entries not yet checked. For
            // "A\r\nGO\r\nB\r\nGO\r\n" the split gives "A", "\r\nB" and "\r\n", and the last is
            // dropped, leaving 2 batches.
            for (int i = lines.Count - 1; i >= 0; i--)
            {
                if (lines[i].Trim().Length == 0)
                {
                    lines.RemoveAt(i);
                }
            }
            log.DebugFormat("The query '{0}' is split in '{1}'. The split is done on '{2}'", script, lines.Count, "\r\nGO");
            return lines;
        }

        public static void ExecuteScript(ILog log, SqlConnection conn, Assembly assembly, string scriptName)
        {
            // Reads the named resource from the given assembly as text and runs it through the
            // overload below.
            string content = ResourceHelper.ReadResourceContentAsString(assembly, scriptName);
            ExecuteScript(log, conn, content);
        }

        public static void ExecuteScript(ILog log, SqlConnection conn, String script)
        {
            // Checks for an ambient transaction before any batch runs, and throws
            // FensanixException when there is none.
            if (System.Transactions.Transaction.Current == null)
            {
                throw new FensanixException("ExecuteScript(...) requires a transaction to be active !");
            }

            // Batches run one after another on the same connection; an exception from
            // ExecuteNonQuery stops the loop, so later batches are not run.
            foreach (string scriptLine in SplitSqlScript(log, script))
            {
                SqlCommand command = conn.CreateCommand();
                command.CommandText = scriptLine;
                command.ExecuteNonQuery();
            }
        }
    }
}
