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
