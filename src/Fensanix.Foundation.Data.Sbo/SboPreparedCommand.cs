using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reflection;
using System.Text;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Diagnostics;

namespace Fensanix.Foundation.Data.Sbo
{
    /// <summary>
    /// Command prepared for validation and usage with SldDi compatible API
    /// </summary>
    /// <remarks>
    /// Thanks to the usage of side API (SldDi), we are converting the command and all the parameters to the string.
    /// This string is a fully valid SQL query text, depending on the server connection to which it gets executed.
    /// </remarks>
    public class SboPreparedCommand
    {
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Command text splitted to no-parameterized parts
        /// </summary>
        private readonly Collection<string> m_commandParts;

        /// <summary>
        /// The names of parameters in the same order as hey appear in the query, as in the CommandParts collection
        /// </summary>
        private readonly Collection<string> m_parameterNames;

        /// <summary>
        /// The base command
        /// </summary>
        private readonly SboCommand m_sboCommand;

        /// <summary>
        /// Initializes a new instance of the <see cref="SboPreparedCommand" /> class.
        /// </summary>
        /// <param name="sboCommand">The SBO command.</param>
        public SboPreparedCommand(SboCommand sboCommand)
        {
            Validate.IsNotNull(sboCommand, "SboCommand");

            m_commandParts = new Collection<string>();
            m_parameterNames = new Collection<string>();

            m_sboCommand = sboCommand;
            ParseCommand(m_sboCommand.CommandText);
        }

        /// <summary>
        /// Parses the command.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <exception cref="System.ArgumentNullException">Command</exception>
        private void ParseCommand(string command)
        {
            Validate.IsNotNull(command, "SboCommand.CommandText");

            // Every '@' outside a single-quoted string literal in the query text begins a
            // parameter name.
            var commands = SplitOutsideLiterals(command);

            // The two lists run in parallel: at each index either a text part is set, or the part
            // is null and the parameter name is set.
            m_parameterNames.Add(null);
            m_commandParts.Add(commands[0]);

            for (int i = 1; i < commands.Length; ++i)
            {
                // A name ends at the first character that is not a letter, digit or underscore;
                // a space right after the name is consumed, any other character is kept.
                var nameEnd = 0;
                while (nameEnd < commands[i].Length && (char.IsLetterOrDigit(commands[i][nameEnd]) || commands[i][nameEnd] == '_'))
                {
                    ++nameEnd;
                }
                var rest = commands[i].Substring(nameEnd);
                var subCommand = rest.Length == 0
                    ? new[] { commands[i] }
                    : new[] { commands[i].Substring(0, nameEnd), rest[0] == ' ' ? rest.Substring(1) : rest };

                m_parameterNames.Add(subCommand[0]);
                m_commandParts.Add(null);

                if (subCommand.Length > 1)
                {
                    m_parameterNames.Add(null);
                    m_commandParts.Add(subCommand[1]);
                }
            }
        }

        /// <summary>
        /// Splits the command at each '@' that is not inside a single-quoted string literal.
        /// </summary>
        private static string[] SplitOutsideLiterals(string command)
        {
            var parts = new List<string>();
            var inLiteral = false;
            var start = 0;
            for (int i = 0; i < command.Length; ++i)
            {
                if (command[i] == '\'')
                {
                    inLiteral = !inLiteral;
                }
                else if (command[i] == '@' && !inLiteral)
                {
                    parts.Add(command.Substring(start, i - start));
                    start = i + 1;
                }
            }
            parts.Add(command.Substring(start));
            return parts.ToArray();
        }

        /// <summary>
        /// Builds the text of the command to execute.
        /// </summary>
        /// <returns></returns>
        private string GetCommandToExecute()
        {
            // The value 254 is only the initial capacity; the builder grows as needed.
            var result = new StringBuilder(254);

            var culture = m_sboCommand.Connection.DbCultureInfo;

            for (int i = 0; i < this.m_commandParts.Count; ++i)
            {
                var part = this.m_commandParts[i];

                if (part == null)
                {
                    var parameterName = this.m_parameterNames[i];
                    // Looks up the parameter by name; a name with no matching parameter fails
                    // here.
                    var parameter = this.m_sboCommand.Parameters[parameterName];

                    // Values are written into the text escaped for the connection's culture, not
                    // sent as bound parameters.
                    result.Append(SqlCommandHelper.FormatAndEscapeColumnValue(parameter.Value, culture));
                    // A space is added after each value to replace the one consumed by the split,
                    // so "@a FROM" gives "<value> FROM".
                    result.Append(" ");
                }
                else
                {
                    result.Append(part);
                }
            }

            return result.ToString();
        }

        /// <summary>
        /// Executes the non query.
        /// </summary>
        /// <returns>The number of rows affected by the query.</returns>
        /// <exception cref="FensanixException">Thrown when the command fails with an error coming from the SBO API.</exception>
        public int ExecuteNonQuery()
        {
            Validate.IsNotNull(m_sboCommand.Connection, "SboCommand.Connection");

            SboRecordsetHelper.RunQueryNoReturn(s_log, GetCommandToExecute(), m_sboCommand.Connection);

            // Always returns 0; the real number of affected rows is not read.
            return 0;
        }
    }
}
