using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace Fensanix.Sbo.Logex.Tools.SupportTool
{
    /// <summary>
    /// Checks on SQL text the user types into the tool.
    /// </summary>
    public static class SqlHelper
    {
        /// <summary>
        /// Statements that change data or structure or run code; a clause holding one as a word is
        /// suspect.
        /// </summary>
        private static readonly string[] s_dangerousWords = { "INSERT", "UPDATE", "DELETE", "MERGE", "DROP", "CREATE", "ALTER", "TRUNCATE", "EXEC", "EXECUTE", "GRANT", "REVOKE", "SHUTDOWN" };

        private static readonly string[] s_keywords =
        {
            "SELECT", "FROM", "WHERE", "GROUP", "ORDER", "BY", "HAVING", "UNION", "INSERT", "INTO", "VALUES", "UPDATE", "SET",
            "DELETE", "JOIN", "INNER", "LEFT", "RIGHT", "OUTER", "FULL", "CROSS", "ON", "TOP", "DISTINCT", "AS", "CASE", "WHEN",
            "THEN", "ELSE", "END", "WITH", "ASC", "DESC", "DECLARE", "BEGIN", "IF", "EXEC", "EXECUTE", "CREATE", "ALTER", "DROP"
        };

        private static readonly string[] s_subKeywords = { "AND", "OR", "NOT", "IN", "IS", "NULL", "LIKE", "BETWEEN", "EXISTS", "ALL", "ANY", "SOME" };

        private static readonly string[] s_functions =
        {
            "COUNT", "SUM", "MIN", "MAX", "AVG", "ISNULL", "COALESCE", "NULLIF", "CAST", "CONVERT", "SUBSTRING", "LEN", "UPPER",
            "LOWER", "LTRIM", "RTRIM", "REPLACE", "CHARINDEX", "GETDATE", "DATEADD", "DATEDIFF", "DATEPART", "YEAR", "MONTH",
            "DAY", "ROUND", "ABS", "FLOOR", "CEILING", "ROW_NUMBER", "OVER", "PARTITION"
        };

        /// <summary>
        /// A statement or clause keyword, in any case.
        /// </summary>
        public static bool IsSqlKeyword(string word)
        {
            return s_keywords.Contains(word.ToUpperInvariant());
        }

        /// <summary>
        /// A logical or comparison word of a condition, in any case.
        /// </summary>
        public static bool IsSqlSubKeyword(string word)
        {
            return s_subKeywords.Contains(word.ToUpperInvariant());
        }

        /// <summary>
        /// The name of a built-in function, in any case.
        /// </summary>
        public static bool IsSqlFunction(string word)
        {
            return s_functions.Contains(word.ToUpperInvariant());
        }

        /// <summary>
        /// True when a WHERE or ORDER BY clause could end the statement or smuggle in another one:
        /// a statement separator, a comment, or a data-changing or code-running keyword outside a
        /// quoted literal.
        /// </summary>
        public static bool IsPossibleSqlInjection(string clause)
        {
            if (string.IsNullOrEmpty(clause))
                return false;

            // Literals are dropped first, so a ';' or a keyword inside quotes does not count.
            string code = Regex.Replace(clause, "'([^']|'')*'", "''");
            if (code.Contains(";") || code.Contains("--") || code.Contains("/*"))
                return true;

            return Regex.Split(code.ToUpperInvariant(), @"[^A-Z_]+").Any(word => s_dangerousWords.Contains(word));
        }
    }
}
