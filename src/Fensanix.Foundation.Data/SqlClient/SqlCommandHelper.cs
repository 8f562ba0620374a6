/*
 * Turns .NET values and column names into SQL text for SQL Server-style queries, and runs
 * multi-batch scripts. A value first passes through EscapeColumnValue, which doubles single quotes
 * in strings. FormatColumnValue then picks a literal form from the runtime type name, matched
 * against the Definitions constants. FormatAndEscapeColumnValue chains the two and is reused for
 * each element of a list. The Add... methods write select-list items such as constants, NULL or
 * CAST columns with an alias, most of them in pairs: one for a plain StringBuilder, escaping
 * through DbQueryBuilder's static helpers, and one for a DbQueryBuilder. ExecuteScript splits a
 * script on CRLF followed by GO and runs each piece on one command, and only inside an ambient
 * transaction.
 */
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Resources;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Transactions;

namespace Fensanix.Foundation.Data.SqlClient
{
    /// <summary>
    /// Static helpers and extension methods with no state of their own, so every call depends only
    /// on its arguments.
    /// </summary>
    public static class SqlCommandHelper
    {
        /// <summary>
        /// This method and the name-escaping methods down to EscapeColumnName forward unchanged to
        /// DbQueryBuilder's static helpers, so the quoting rules for identifiers live there.
        /// </summary>
        public static string EscapeTableName(string tableName)
        {
            return DbQueryBuilder.EscapeTableName(tableName);
        }

        public static string EscapeTableColumnName(string tableName, string columnName)
        {
            return DbQueryBuilder.EscapeTableColumnName(tableName, columnName);
        }

        public static string EscapeTableNameWithAlias(string tableName, string alias)
        {
            return DbQueryBuilder.EscapeTableNameWithAlias(tableName,alias);
        }

        public static string EscapeTableColumnNameWithAlias(string tableName, string columnName, string alias)
        {
            return DbQueryBuilder.EscapeTableColumnNameWithAlias(tableName,columnName,alias);
        }

        public static string EscapeColumnName(string columnName)
        {
            return DbQueryBuilder.EscapeColumnName(columnName);
        } 

        /// <summary>
        /// Only values whose runtime type is System.String are changed, with each ' doubled so that
        /// it's becomes it''s. Null comes back as null, and every other type is returned untouched
        /// for FormatColumnValue to handle.
        /// </summary>
        public static object EscapeColumnValue(object columnValue)
        {
            if (columnValue == null)
                return null;

            if (columnValue.GetType().ToString() == Definitions.TYPE_SYSTEM_STRING)
            {
                return ((string)columnValue).Replace("'", "''");
            }

            return columnValue;
        }

        /// <summary>
        /// With the flag set, strings have '*' turned into '%' after quote escaping, so "ab*"
        /// becomes "ab%"; without it, the asterisk stays literal.
        /// </summary>
        public static object EscapeColumnValue(object columnValue, bool replaceWildCharacters)
        {
            object resultEscape = EscapeColumnValue(columnValue);
            // Null stays null here so that formatting later turns it into the NULL keyword.
            if (resultEscape == null)
                return null;

            if (replaceWildCharacters && resultEscape.GetType().ToString() == Definitions.TYPE_SYSTEM_STRING)
            {
                return ((string)resultEscape).Replace("*", "%");
            }

            return resultEscape;
        }

        /// <summary>
        /// Escaping has to run before formatting because FormatColumnValue wraps strings in quotes
        /// without escaping them itself; an argument of it's yields N'it''s'.
        /// </summary>
        public static string FormatAndEscapeColumnValue(object columnValue, CultureInfo cultureDatabase)
        {
            return FormatColumnValue(EscapeColumnValue(columnValue), cultureDatabase);
        }

        /// <summary>
        /// With the flag set, ab* comes out of escaping as ab%, and formatting then gives N'ab%'.
        /// </summary>
        public static string FormatAndEscapeColumnValue(object columnValue, bool replaceWildCharacters, CultureInfo cultureDatabase)
        {
            return FormatColumnValue(EscapeColumnValue(columnValue, replaceWildCharacters), cultureDatabase);
        }

        /// <summary>
        /// The default branch uses the standard s pattern, yyyy-MM-ddTHH:mm:ss in quotes, which
        /// drops fractions of a second. With useDateTimeMilliSec the value is written in invariant
        /// culture with three fractional digits, inside a TO_TIMESTAMP call with a matching format
        /// mask.
        /// </summary>
        public static string FormatDateTimeColumnValue(DateTime columnValue, CultureInfo cultureDatabase, bool useDateTimeMilliSec = false)
        {
            if (useDateTimeMilliSec)
                return "TO_TIMESTAMP('" + columnValue.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture) + "','YYYY-MM-DD HH24:MI:SS.FF3')";
            else
                return "'" + columnValue.ToString("s", cultureDatabase) + "'";
        }

        /// <summary>
        /// Expects values that are already escaped; the only quoting added here is for char. Null
        /// becomes the bare NULL keyword, and integers use cultureDatabase while fractional numbers
        /// use invariant culture, so the decimal point is always '.'.
        /// </summary>
        public static string FormatColumnValue(object columnValue, CultureInfo cultureDatabase)
        {
            if (columnValue == null)
                return Definitions.NULL;

            // Each case is chosen by comparing the full runtime type name with the Definitions
            // constants, so a boxed int reports System.Int32. Types with no case of their own,
            // such as bool, fall through to the default branch.
            switch (columnValue.GetType().ToString())
            {
                case Definitions.TYPE_SYSTEM_UINT16:
                    {
                        var typedColumnvalue = (System.UInt16)columnValue;

                        return typedColumnvalue.ToString("D", cultureDatabase);
                    }
                case Definitions.TYPE_SYSTEM_UINT32:
                    {
                        var typedColumnvalue = (System.UInt32)columnValue;

                        return typedColumnvalue.ToString("D", cultureDatabase);
                    }
                case Definitions.TYPE_SYSTEM_UINT64:
                    {
                        var typedColumnvalue = (System.UInt64)columnValue;

                        return typedColumnvalue.ToString("D", cultureDatabase);
                    }
                // G in invariant culture keeps '.' as the decimal separator and can switch to
                // exponent form for very large or very small magnitudes, so 1e20 is written 1E+20.
                case Definitions.TYPE_SYSTEM_SINGLE:
                    {
                        var typedColumnvalue = (float)columnValue;
                        return typedColumnvalue.ToString("G", CultureInfo.InvariantCulture);
                    }
                case Definitions.TYPE_SYSTEM_DOUBLE:
                    {
                        var typedColumnvalue = (double)columnValue;

                        return typedColumnvalue.ToString("G", CultureInfo.InvariantCulture);
                    }
                // For decimal, G keeps the stored scale, so 1.50m is written 1.50.
                case Definitions.TYPE_SYSTEM_DECIMAL:
                    {
                        var typedColumnvalue = (decimal)columnValue;

                        return typedColumnvalue.ToString("G", CultureInfo.InvariantCulture);
                    }
                // Unlike strings, a char is escaped here, so a single ' becomes ''''.
                case Definitions.TYPE_CHAR:
                case Definitions.TYPE_SYSTEM_CHAR:
                    return "'" + columnValue.ToString().Replace("'", "''") + "'";

                // Always takes the default, second-precision branch of FormatDateTimeColumnValue.
                case Definitions.TYPE_SYSTEM_DATETIME:
                    DateTime typedColumnValueDateTime = (DateTime)columnValue;
                    return FormatDateTimeColumnValue(typedColumnValueDateTime, cultureDatabase);

                case Definitions.TYPE_ULONG:
                    {
                        var typedColumnvalue = (ulong)columnValue;

                        return typedColumnvalue.ToString("D", cultureDatabase);
                    }
                case Definitions.TYPE_UINT:
                    {
                        var typedColumnvalue = (uint)columnValue;

                        return typedColumnvalue.ToString("D", cultureDatabase);
                    }
                case Definitions.TYPE_SYSTEM_INT16:
                    {
                        var typedColumnvalue = (Int16)columnValue;

                        return typedColumnvalue.ToString("D", cultureDatabase);
                    }
                case Definitions.TYPE_SYSTEM_INT64:
                    {
                        var typedColumnvalue = (Int64)columnValue;

                        return typedColumnvalue.ToString("D", cultureDatabase);
                    }
                case Definitions.TYPE_LONG:
                    {
                        var typedColumnvalue = (long)columnValue;
                        return typedColumnvalue.ToString("D", cultureDatabase);
                    }
                // Handle NString
                case Definitions.TYPE_STRING:
                case Definitions.TYPE_SYSTEM_STRING:
                    {
                        // Exactly Y and N get plain quotes. Every other string gets the N prefix
                        // of a Unicode literal, so abc becomes N'abc' while Y becomes 'Y'.
                        if (!Object.Equals(columnValue, "Y")
                            && !Object.Equals(columnValue, "N"))
                        {
                            return "N'" + columnValue + "'";
                        }
                        return "'" + columnValue + "'";
                    }
                case Definitions.TYPE_INT:
                case Definitions.TYPE_SYSTEM_INT32:
                    {
                        int int32Value = (int)columnValue;
                        return int32Value.ToString("D", cultureDatabase);
                    }
                default:
                    // Lists become comma-separated literals, with each element escaped and
                    // formatted again and no parentheses added. new object[] { 1, "a'b", null }
                    // becomes 1, N'a''b', NULL, and an empty list gives an empty string.
                    if (columnValue is IList)
                    {
                        IList list = (IList)columnValue;
                        System.Text.StringBuilder listStr = new StringBuilder();
                        for (int i = 0; i < list.Count; i++)
                        {
                            if (i > 0)
                                listStr.Append(", ");
                            listStr.Append(FormatAndEscapeColumnValue(list[i], cultureDatabase));
                        }

                        return listStr.ToString();
                    }

                    // Other sequences get the same treatment through foreach; the separator starts
                    // as null, so nothing is written before the first element. Strings never reach
                    // this branch because their own case matches first.
                    if (columnValue is IEnumerable)
                    {
                        IEnumerable enumerator = (IEnumerable)columnValue;
                        System.Text.StringBuilder listStr = new StringBuilder();
                        string separator = null;
                        foreach (object obj in enumerator)
                        {
                            listStr.Append(separator);
                            separator = ", ";
                            listStr.Append(FormatAndEscapeColumnValue(obj, cultureDatabase));
                        }

                        return listStr.ToString();
                    }

                    // Anything left, such as a bool, is converted to text with the database
                    // culture and then escaped and quoted as a string, so true becomes N'True'.
                    return FormatColumnValue(EscapeColumnValue(Convert.ToString(columnValue, cultureDatabase)), cultureDatabase);  
            }
        }

        /// <summary>
        /// The qualified column and its alias are built by DbQueryBuilder.AsIdentifierWithAliasS.
        /// The StringBuilder overload below assembles table.column AS alias by hand from the escape
        /// helpers instead.
        /// </summary>
        public static void AddTableColumnNameWithAs(this DbQueryBuilder qb, string tableName, string columnName, string newName)
        {
            Validate.IsNotNull(qb, "DbQueryBuilder");
            
            qb.Append(DbQueryBuilder.AsIdentifierWithAliasS(tableName, columnName, newName));
        }

        public static void AddTableColumnNameWithAs(this StringBuilder strBuilder, string tableName, string columnName, string newName)
        {
            Validate.IsNotNull(strBuilder, "StringBuilder");

            AddTableColumnName(strBuilder, tableName, columnName);
            strBuilder.Append(" AS ");
            strBuilder.Append(DbQueryBuilder.EscapeColumnName(newName));
        }

        public static void AddColumnNameWithAs(DbQueryBuilder qb, string columnName, string newName)
        {
            Validate.IsNotNull(qb, "DbQueryBuilder");
            
            qb.Append(DbQueryBuilder.AsIdentifierWithAliasS(columnName,newName));
        }

        public static void AddColumnNameWithAs(StringBuilder strBuilder, string columnName, string newName)
        {
            Validate.IsNotNull(strBuilder, "StringBuilder");

            // Passing null as the table makes AddTableColumnName skip the table prefix.
            AddTableColumnName(strBuilder, null, columnName);
            strBuilder.Append(" AS ");
            strBuilder.Append(DbQueryBuilder.EscapeColumnName(newName));
        }

        public static void AddTableColumnName(this StringBuilder strBuilder, string tableName, string columnName)
        {
            Validate.IsNotNull(strBuilder, "StringBuilder");

            // Only null skips the prefix; an empty table name still emits an escaped name followed
            // by a dot.
            if (tableName != null)
            {
                strBuilder.Append(DbQueryBuilder.EscapeTableName(tableName));
                strBuilder.Append(".");
            }
            strBuilder.Append(DbQueryBuilder.EscapeColumnName(columnName));
        }

        /// <summary>
        /// Returns the builder so that calls can be chained.
        /// </summary>
        public static DbQueryBuilder AddTableColumnName(this DbQueryBuilder qb, string tableName, string columnName)
        {
            Validate.IsNotNull(qb, "DbQueryBuilder");
            if (tableName != null)
            {
                qb.Append(DbQueryBuilder.EscapeTableName(tableName));
                qb.Append(".");
            }
            return qb.Append(DbQueryBuilder.EscapeColumnName(columnName));
        }

        public static void AddTableName(DbQueryBuilder qb, string tableName)
        {
            Validate.IsNotNull(qb, "DbQueryBuilder");
            qb.Append(DbQueryBuilder.EscapeTableName(tableName));
        }

        public static void AddNullColumnWithName(this StringBuilder strBuilder, string columnName)
        {
            Validate.IsNotNull(strBuilder, "StringBuilder");

            strBuilder.Append(" " + Definitions.NULL + " AS ");
            strBuilder.Append(DbQueryBuilder.EscapeColumnName(columnName));
        }

        public static void AddNullColumnWithName(this DbQueryBuilder qb, string columnName)
        {
            Validate.IsNotNull(qb, "DbQueryBuilder");

            qb.Append(" "+Definitions.NULL+" AS ", DbQueryBuilder.AsIdentifierS(columnName));
        }

        public static void AddNullColumnCastedWithName(DbQueryBuilder qb, String columnName, String castType)
        {
            Validate.IsNotNull(qb, "DbQueryBuilder");

            qb.AppendFormat(" CAST(NULL AS {0}) AS {1} ", castType, DbQueryBuilder.AsIdentifierS(columnName));
        }

        public static void AddNullColumnCastedWithName(StringBuilder qb, String columnName, String castType)
        {
            Validate.IsNotNull(qb, "StringBuilder");

            qb.AppendFormat(" CAST(NULL AS {0}) AS {1} ", castType, DbQueryBuilder.EscapeColumnName(columnName));
        }

        public static void AddStringNullColumnWithName(StringBuilder strBuilder, string columnName)
        {
            Validate.IsNotNull(strBuilder, "StringBuilder");

            strBuilder.Append(" CAST( "+Definitions.NULL+" AS NVARCHAR(255)) AS ");
            strBuilder.Append(DbQueryBuilder.EscapeColumnName(columnName));
        }

        public static void AddStringNullColumnWithName(DbQueryBuilder qb, String columnName)
        {
            Validate.IsNotNull(qb, "DbQueryBuilder");

            qb.Append(" CAST( "+Definitions.NULL+" AS NVARCHAR(255)) AS ", DbQueryBuilder.AsIdentifierS(columnName));
        }

        /// <summary>
        /// Adds two select items: a NULL cast to NVARCHAR(255) under columnName, and a constant 1,
        /// equal to Definitions.COLUMN_IS_NULL, under the name from
        /// GetSpecialColumnNameForNullCheck. For Price this gives Price plus Price_IsNull = 1.
        /// </summary>
        public static void AddStringNullColumnWithNameAndIsColumnNull(DbQueryBuilder qb, String columnName)
        {
            Validate.IsNotNull(qb, "DbQueryBuilder");

            qb.Append(" CAST( NULL AS NVARCHAR(255)) AS ", DbQueryBuilder.AsIdentifierS(columnName), ", ",
                String.Format("1 AS {0}", DbQueryBuilder.EscapeColumnName(GetSpecialColumnNameForNullCheck(columnName))));
        }

        public static void AddEmptyStringColumnWithName(StringBuilder strBuilder, string columnName)
        {
            Validate.IsNotNull(strBuilder, "StringBuilder");

            strBuilder.Append(" '' AS ");
            strBuilder.Append(DbQueryBuilder.EscapeColumnName(columnName));
        }

        public static void AddEmptyStringColumnWithName(DbQueryBuilder qb, string columnName)
        {
            Validate.IsNotNull(qb, "DbQueryBuilder");

            qb.Append(" '' AS ", DbQueryBuilder.AsIdentifierS(columnName));
        }

        /// <summary>
        /// Starts the item from the builder's NULL member, then appends AS and the quoted
        /// identifier.
        /// </summary>
        public static void AddEmptyColumnWithName(this DbQueryBuilder qb, string columnName)
        {
            Validate.IsNotNull(qb, "DbQueryBuilder");

            qb.NULL.Append(" AS ", DbQueryBuilder.AsIdentifierS(columnName));
        }

        public static void AddDoubleQuantityColumnWithName(StringBuilder strBuilder, string columnName, double qty)
        {
            Validate.IsNotNull(strBuilder, "StringBuilder");

            // The quantity is written in invariant culture, so 2.5 appears as 2.5 in any culture.
            // The DbQueryBuilder overload below passes the raw double to Append instead.
            strBuilder.AppendFormat("CAST( {0} AS numeric(19,6)) AS ", qty.ToString(CultureInfo.InvariantCulture));
            strBuilder.Append(DbQueryBuilder.EscapeColumnName(columnName));
        }

        public static void AddDoubleQuantityColumnWithName(DbQueryBuilder qb, string columnName, double qty)
        {
            Validate.IsNotNull(qb, "DbQueryBuilder");

            qb.Append("CAST( ", qty, " AS numeric(19,6)) AS ", DbQueryBuilder.AsIdentifierS(columnName));
        }

        public static void AddDoubleZeroColumnWithName(DbQueryBuilder qb, string columnName)
        {
            Validate.IsNotNull(qb, "DbQueryBuilder");

            qb.Append("0.0 AS ", DbQueryBuilder.AsIdentifierS(columnName));
        }

        public static void AddDoubleZeroColumnWithName(StringBuilder strBuilder, string columnName)
        {
            Validate.IsNotNull(strBuilder, "StringBuilder");

            strBuilder.Append("0.0 AS ");
            strBuilder.Append(DbQueryBuilder.EscapeColumnName(columnName));
        }

        public static void AddIntQuantityColumnWithName(StringBuilder strBuilder, string columnName, int quantity)
        {
            Validate.IsNotNull(strBuilder, "StringBuilder");

            // AppendFormat without a provider formats the integer with the current culture.
            strBuilder.AppendFormat(" {0} AS ", quantity);
            strBuilder.Append(DbQueryBuilder.EscapeColumnName(columnName));
        }

        public static void AddIntQuantityColumnWithName(DbQueryBuilder qb, string columnName, int quantity)
        {
            Validate.IsNotNull(qb, "DbQueryBuilder");

            qb.Append(" ", quantity, " AS ", DbQueryBuilder.AsIdentifierS(columnName));
        }

        /// <summary>
        /// Add string value as new column. value will be enclosed in quotes ('). For value that are not string consider using FormatAndEscapeColumnValue
        /// </summary>
        public static void AddStringValueColumnWithName(StringBuilder strBuilder, string columnName, string value, CultureInfo cultureDatabase)
        {
            Validate.IsNotNull(strBuilder, "StringBuilder");

            // The value goes through FormatAndEscapeColumnValue. Null gives NULL, Y and N keep
            // plain quotes, and any other text is escaped and given the N prefix.
            strBuilder.AppendFormat(" {0} AS ", FormatAndEscapeColumnValue(value, cultureDatabase));
            strBuilder.Append(DbQueryBuilder.EscapeColumnName(columnName));
        }

        /// <summary>
        /// Add string value as new column. value will be enclosed in quotes ('). For value that are not string consider using FormatAndEscapeColumnValue
        /// </summary>
        public static void AddStringValueColumnWithName(DbQueryBuilder qb, string columnName, string value)
        {
            Validate.IsNotNull(qb, "DbQueryBuilder");

            // Quoting of the value is left to DbQueryBuilder.AsStringS.
            qb.Append(" ", DbQueryBuilder.AsStringS(value) ," AS ", DbQueryBuilder.AsIdentifierS(columnName));
        }       

        public static List<string> SplitSqlScript(ILog log, string script)
        {
            // The script is split only where a CRLF line break is directly followed by GO, so a
            // script with LF-only line endings stays one piece, and a null script throws. For
            // A\r\nGO\r\nB\r\nGO\r\n the split yields A, \r\nB and \r\n; the last piece is dropped
            // as whitespace, leaving two batches.
            List<string> nullableSqlScript = new List<string>(script.Split(new string[] { "\r\nGO" }, StringSplitOptions.RemoveEmptyEntries));
            // Walks backwards so RemoveAt does not shift entries not yet checked. This pass is
            // needed because RemoveEmptyEntries keeps pieces made only of whitespace.
            for (int i = nullableSqlScript.Count - 1; i >= 0; --i)
            {
                if (nullableSqlScript[i].Trim().Length == 0)
                    nullableSqlScript.RemoveAt(i);
            }

            // Logs the whole script text at debug level, together with the piece count.
            log.DebugFormat("The query '{0}' is split in '{1}'. The split is done on '{2}'", script, nullableSqlScript.Count, "\r\nGO");

            return nullableSqlScript;
        }

        /// <summary>
        /// Reads the named embedded resource of the assembly as a string and runs it through the
        /// string overload.
        /// </summary>
        public static void ExecuteScript(ILog log, SqlConnection conn, Assembly assembly, String scriptName, DbServerType dbServerType = DbServerType.MSSQL)
        {
            var script = ResourceHelper.ReadResourceContentAsString(assembly, scriptName);
            ExecuteScript(log, conn, script, dbServerType);
        }

        public static void ExecuteScript(ILog log, SqlConnection conn, string script, DbServerType dbServerType = DbServerType.MSSQL)
        {
            // An ambient System.Transactions transaction must exist before anything is split or
            // executed; without one, FensanixException is thrown.
            if (Transaction.Current == null)
                throw new FensanixException("ExecuteScript(...) requires a transaction to be active!");

            var nullableSqlScript = SplitSqlScript(log, script);
            // One command is reused for every batch, with only its text changing.
            var sqlcmd = conn.CreateCommand();

            // The 900-second timeout is set only for MSSQL; other server types keep the command's
            // default.
            if (dbServerType == DbServerType.MSSQL)
                sqlcmd.CommandTimeout = 900;

            // Batches run in order, and the first one that throws stops the loop, so no later
            // batch runs.
            foreach (var part in nullableSqlScript)
            {
                sqlcmd.CommandText = part;
                sqlcmd.ExecuteNonQuery();
            }
        }
        /// <summary>
        /// Appends Definitions.LAST_PART_COLUMN_IS_NULL_VALUE, so Price becomes Price_IsNull; a
        /// null columnName yields just _IsNull.
        /// </summary>
        public static string GetSpecialColumnNameForNullCheck(string columnName)
        {
            return columnName + Definitions.LAST_PART_COLUMN_IS_NULL_VALUE;
        }
        
        /// <summary>
        /// Holds the type-name strings compared with GetType().ToString() in the escape and format
        /// methods, the NULL keyword, and the suffix and flag values for the companion is-null
        /// column.
        /// </summary>
        public static class Definitions
        {
            public const string TYPE_SYSTEM_STRING = "System.String";
            public const string TYPE_STRING = "string";
            public const string TYPE_SYSTEM_CHAR = "System.Char";
            public const string TYPE_CHAR = "char";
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

            public const string LAST_PART_COLUMN_IS_NULL_VALUE = "_IsNull";
            public const int COLUMN_IS_NULL = 1;
            public const int COLUMN_IS_NOT_NULL = 0;
        }
    }

}
