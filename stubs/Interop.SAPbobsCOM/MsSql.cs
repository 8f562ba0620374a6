// Stand-in for the ERP host's SQL Server: the rules that rewrite the SQL Server (T-SQL) forms the product sends
// into PostgreSQL, for a company served as SQL Server. One source, shared by the DI API stand-in's SQL Server mode
// (Database.cs) and the SQL Server endpoint (stubs/SqlServerStandIn, which links this file);
// tests/Fensanix.Tests/SqlServer/mssql-sql-pairs.txt checks it. SQL Server's catalogue (INFORMATION_SCHEMA, sys.*,
// OBJECT_ID …) and the functions PostgreSQL lacks are views and functions of the database (stubs/db/mssql.sql).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using Npgsql;

namespace SAPbobsCOM
{
    /// <summary>
    /// What the rules need to know of the database a batch runs on: its tables and views with their columns (the
    /// company's schema, SQL Server's catalogue views of schema mssql and "INFORMATION_SCHEMA") and its functions
    /// and procedures, under the names PostgreSQL keeps. Read once per database and read again when it changed.
    /// </summary>
    internal sealed class MsSqlCatalog
    {
        private static readonly Dictionary<string, MsSqlCatalog> s_cache = new Dictionary<string, MsSqlCatalog>();

        /// <summary>A table or view: its schema as the rules write it (null for the company's) and its columns.</summary>
        internal sealed class Relation
        {
            internal string Schema;
            internal string Name;
            internal readonly Dictionary<string, List<Column>> Columns = new Dictionary<string, List<Column>>(StringComparer.OrdinalIgnoreCase);
        }

        internal sealed class Column
        {
            internal string Name;
            internal bool IsText;
            /// <summary>Its type as PostgreSQL writes it (format_type), with SQL Server's varchar collation where it has it.</summary>
            internal string Type;
        }

        internal sealed class Routine
        {
            internal string Schema;
            internal string Name;
            internal bool IsProcedure;
            internal bool ReturnsText;
        }

        private readonly Dictionary<string, List<Relation>> m_relations = new Dictionary<string, List<Relation>>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, List<Routine>> m_routines = new Dictionary<string, List<Routine>>(StringComparer.OrdinalIgnoreCase);
        private string m_signature;

        /// <summary>The name of the database.</summary>
        internal string Database { get; private set; } = string.Empty;

        /// <summary>A catalogue that knows no names (every name stays as written).</summary>
        internal static readonly MsSqlCatalog Empty = new MsSqlCatalog();

        /// <summary>The catalogue of the database the connection is open on.</summary>
        internal static MsSqlCatalog Of(NpgsqlConnection connection)
        {
            string database, schema, signature;
            using (var command = new NpgsqlCommand(
                "SELECT current_database(), current_schema(), " +
                "(SELECT count(*) || ':' || COALESCE(max(c.xmin::text::bigint), 0) FROM pg_class c JOIN pg_namespace n ON n.oid = c.relnamespace " +
                "WHERE n.nspname IN (current_schema(), 'mssql', 'INFORMATION_SCHEMA')) || ':' || " +
                "(SELECT count(*) || ':' || COALESCE(max(p.xmin::text::bigint), 0) FROM pg_proc p JOIN pg_namespace n ON n.oid = p.pronamespace " +
                "WHERE n.nspname IN (current_schema(), 'mssql'))", connection))
            using (var reader = command.ExecuteReader())
            {
                reader.Read();
                database = reader.GetString(0);
                schema = reader.IsDBNull(1) ? string.Empty : reader.GetString(1);
                signature = reader.GetString(2);
            }
            var key = connection.Host + ":" + connection.Port + "/" + database + "/" + schema;
            lock (s_cache)
            {
                MsSqlCatalog catalog;
                if (s_cache.TryGetValue(key, out catalog) && catalog.m_signature == signature)
                {
                    return catalog;
                }
            }
            var read = new MsSqlCatalog { Database = database, m_signature = signature };
            read.Read(connection);
            lock (s_cache)
            {
                s_cache[key] = read;
            }
            return read;
        }

        private void Read(NpgsqlConnection connection)
        {
            using (var command = new NpgsqlCommand(
                "SELECT n.nspname, c.relname, a.attname, t.typcategory = 'S', n.nspname = current_schema(), " +
                "format_type(a.atttypid, a.atttypmod) || CASE WHEN a.attcollation = to_regcollation('mssql.\"varchar\"') THEN ' COLLATE mssql.\"varchar\"' ELSE '' END " +
                "FROM pg_class c JOIN pg_namespace n ON n.oid = c.relnamespace " +
                "LEFT JOIN pg_attribute a ON a.attrelid = c.oid AND a.attnum > 0 AND NOT a.attisdropped " +
                "LEFT JOIN pg_type t ON t.oid = a.atttypid " +
                "WHERE c.relkind IN ('r', 'v', 'm', 'p', 'f', 'S') AND n.nspname IN (current_schema(), 'mssql', 'INFORMATION_SCHEMA') " +
                "ORDER BY n.nspname, c.relname, a.attnum", connection))
            using (var reader = command.ExecuteReader())
            {
                Relation relation = null;
                while (reader.Read())
                {
                    var schema = reader.GetBoolean(4) ? null : reader.GetString(0);
                    var name = reader.GetString(1);
                    if (relation == null || relation.Name != name || relation.Schema != schema)
                    {
                        relation = new Relation { Schema = schema, Name = name };
                        Add(m_relations, Key(schema, name), relation);
                    }
                    if (!reader.IsDBNull(2))
                    {
                        var column = new Column { Name = reader.GetString(2), IsText = !reader.IsDBNull(3) && reader.GetBoolean(3), Type = reader.GetString(5) };
                        Add(relation.Columns, column.Name, column);
                    }
                }
            }
            using (var command = new NpgsqlCommand(
                "SELECT n.nspname, p.proname, p.prokind = 'p', t.typcategory = 'S', n.nspname = current_schema() " +
                "FROM pg_proc p JOIN pg_namespace n ON n.oid = p.pronamespace LEFT JOIN pg_type t ON t.oid = p.prorettype " +
                "WHERE n.nspname IN (current_schema(), 'mssql')", connection))
            using (var reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    var schema = reader.GetBoolean(4) ? null : reader.GetString(0);
                    var routine = new Routine { Schema = schema, Name = reader.GetString(1), IsProcedure = reader.GetBoolean(2), ReturnsText = !reader.IsDBNull(3) && reader.GetBoolean(3) };
                    Add(m_routines, Key(schema, routine.Name), routine);
                }
            }
        }

        private static string Key(string schema, string name)
        {
            return (schema ?? string.Empty) + "." + name;
        }

        private static void Add<T>(Dictionary<string, List<T>> map, string key, T value)
        {
            List<T> list;
            if (!map.TryGetValue(key, out list))
            {
                map.Add(key, list = new List<T>());
            }
            list.Add(value);
        }

        /// <summary>The one of several names that differ in case only which is written as given, else the first.</summary>
        internal static T Pick<T>(List<T> list, Func<T, string> name, string written)
        {
            if (list == null)
            {
                return default(T);
            }
            foreach (var item in list)
            {
                if (name(item) == written)
                {
                    return item;
                }
            }
            return list[0];
        }

        /// <summary>The table or view of a schema (null: the company's) named so, ignoring case.</summary>
        internal Relation Table(string schema, string name)
        {
            List<Relation> list;
            m_relations.TryGetValue(Key(schema, name), out list);
            return Pick(list, r => r.Name, name);
        }

        /// <summary>The function or procedure of a schema (null: the company's) named so, ignoring case.</summary>
        internal Routine Function(string schema, string name)
        {
            List<Routine> list;
            m_routines.TryGetValue(Key(schema, name), out list);
            return Pick(list, r => r.Name, name);
        }
    }

    /// <summary>
    /// SQL Server's T-SQL as PostgreSQL. The forms taken: [bracketed] and "quoted" names and unquoted ones, each
    /// written in its real case where the database has it (tables, views, columns of the statement's own tables,
    /// functions); dbo and the database's own name as qualifiers; sys.x, sysobjects and INFORMATION_SCHEMA.x (the
    /// catalogue views); N'…'; TOP n; table hints (WITH (NOLOCK) …); EXECUTE('…')/EXEC(N'…'); ISNULL; CONVERT and
    /// CAST with SQL Server's type names; DATEADD/DATEDIFF/DATEPART's date part; functions SQL Server has and
    /// PostgreSQL lacks (schema mssql); + between texts; CREATE TABLE's and ALTER TABLE's SQL Server forms
    /// (types, IDENTITY, CLUSTERED, ON [PRIMARY], ADD a, b, ALTER COLUMN); UPDATE t SET t.c; temporary tables (#t); a statement
    /// followed by SELECT @@ROWCOUNT; and procedural batches (DECLARE, SET, SELECT @v = …, IF … [ELSE …],
    /// WHILE, BEGIN … END, cursors with @@FETCH_STATUS, @@ROWCOUNT, table variables, PRINT, RETURN, BREAK,
    /// EXEC of a procedure) as one PL/pgSQL DO block whose result sets are kept in temporary tables and selected
    /// after it; in such a batch, EXEC ( @v ) and INSERT INTO @t EXEC ( @v ) of the batch @v was set to as a literal (a DO
    /// block of its own, whose result set goes into @t), ADD CONSTRAINT … DEFAULT … FOR; CREATE PROCEDURE as PL/pgSQL's.
    /// Text in literals, quoted names and comments stays.
    /// </summary>
    internal static class MsSql
    {
        private enum Kind { Space, Comment, String, Quoted, Word, Variable, Temp, Number, Symbol, Raw }

        private sealed class Token
        {
            internal Kind Kind;
            internal string Text;
            /// <summary>A name's or literal's value (without quotes).</summary>
            internal string Value;
            /// <summary>The expression is text (for +).</summary>
            internal bool IsText;

            internal Token(Kind kind, string text, string value = null)
            {
                Kind = kind;
                Text = text;
                Value = value ?? text;
            }

            internal bool IsWord(string word)
            {
                return Kind == Kind.Word && string.Equals(Text, word, StringComparison.OrdinalIgnoreCase);
            }

            internal bool IsSymbol(string symbol)
            {
                return Kind == Kind.Symbol && Text == symbol;
            }

            internal bool IsName => Kind == Kind.Word || Kind == Kind.Quoted || Kind == Kind.Temp;

            public override string ToString()
            {
                return Text;
            }
        }

        /// <summary>T-SQL's reserved words and the words of its syntax that never name a table or column.</summary>
        private static readonly HashSet<string> s_keywords = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "ADD", "ALL", "ALTER", "AND", "ANY", "AS", "ASC", "BEGIN", "BETWEEN", "BREAK", "BY", "CASCADE", "CASE", "CAST",
            "CHECK", "CLOSE", "CLUSTERED", "COLLATE", "COLUMN", "COMMIT", "CONSTRAINT", "CONTINUE", "CONVERT", "CREATE",
            "CROSS", "CURRENT", "CURSOR", "DEALLOCATE", "DECLARE", "DEFAULT", "DELETE", "DESC", "DISTINCT", "DROP",
            "ELSE", "END", "ESCAPE", "EXCEPT", "EXEC", "EXECUTE", "EXISTS", "FETCH", "FOR", "FOREIGN", "FROM", "FULL",
            "FUNCTION", "GOTO", "GROUP", "HAVING", "IDENTITY", "IF", "IN", "INDEX", "INNER", "INSERT", "INTERSECT", "INTO",
            "IS", "JOIN", "KEY", "LEFT", "LIKE", "NOCHECK", "NONCLUSTERED", "NOT", "NULL", "OF", "OFF", "ON", "OPEN",
            "OPTION", "OR", "ORDER", "OUTER", "OVER", "PERCENT", "PRIMARY", "PRINT", "PROC", "PROCEDURE", "RAISERROR",
            "REFERENCES", "RETURN", "RIGHT", "ROLLBACK", "SELECT", "SET", "SOME", "TABLE", "THEN", "TO", "TOP", "TRAN",
            "TRANSACTION", "TRIGGER", "TRUNCATE", "UNION", "UNIQUE", "UPDATE", "USE", "VALUES", "VIEW", "WHEN", "WHERE",
            "WHILE", "WITH", "NEXT", "ROWS", "ROW", "ONLY", "OFFSET", "FIRST", "LOCAL", "GLOBAL", "APPLY", "OUTPUT",
            "NOCOUNT", "TIES", "LIMIT",
        };

        /// <summary>Words that start a statement (at its own level of parentheses).</summary>
        private static readonly HashSet<string> s_statementWords = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "SELECT", "INSERT", "UPDATE", "DELETE", "CREATE", "ALTER", "DROP", "TRUNCATE", "DECLARE", "SET", "IF",
            "WHILE", "BEGIN", "EXEC", "EXECUTE", "PRINT", "RETURN", "OPEN", "FETCH", "CLOSE", "DEALLOCATE", "BREAK",
            "CONTINUE", "RAISERROR", "USE", "MERGE", "GOTO", "COMMIT", "ROLLBACK",
        };

        /// <summary>Table hints, left out: PostgreSQL takes none.</summary>
        private static readonly HashSet<string> s_hints = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "NOLOCK", "READUNCOMMITTED", "UPDLOCK", "ROWLOCK", "HOLDLOCK", "READPAST", "TABLOCK", "TABLOCKX", "XLOCK",
            "PAGLOCK", "NOWAIT", "SERIALIZABLE", "READCOMMITTED", "REPEATABLEREAD", "FORCESEEK",
        };

        /// <summary>Built-in functions that give text (for +).</summary>
        private static readonly HashSet<string> s_textFunctions = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "LEFT", "RIGHT", "SUBSTRING", "LTRIM", "RTRIM", "TRIM", "UPPER", "LOWER", "REPLACE", "CONCAT", "REPEAT", "CHR",
            "TO_CHAR", "FORMAT", "REVERSE", "STUFF",
        };

        #region Entry

        /// <summary>
        /// One T-SQL batch, as a client sends it, as PostgreSQL text for one command (several statements where
        /// the batch has several; their result sets in the batch's order). The parameters of an RPC call
        /// (sp_executesql: name with its @, value, DBNull for NULL) stand where the batch names them. Its output
        /// parameters (name and T-SQL type) are the batch's variables, set to the values sent, and their values at its
        /// end are its last result set.
        /// </summary>
        internal static string Rewrite(string batch, IDictionary<string, object> parameters, MsSqlCatalog catalog, IDictionary<string, string> outputs = null)
        {
            if (string.IsNullOrWhiteSpace(batch))
            {
                return batch;
            }
            var tokens = Lex(batch);
            if (parameters != null && parameters.Count > 0)
            {
                var values = new Dictionary<string, object>(parameters, StringComparer.OrdinalIgnoreCase);
                for (int i = 0; i < tokens.Count; i++)
                {
                    object value;
                    if (tokens[i].Kind == Kind.Variable && values.TryGetValue(tokens[i].Text, out value) && (outputs == null || !outputs.ContainsKey(tokens[i].Text))
                        && !IsArgumentName(tokens, i))
                    {
                        tokens[i] = Literal(value);
                    }
                }
            }
            if (outputs != null && outputs.Count > 0)
            {
                var declarations = new List<Token>();
                foreach (var output in outputs)
                {
                    object value;
                    declarations.AddRange(Lex("DECLARE " + output.Key + " " + output.Value + ";\r\nSET " + output.Key + " = "));
                    declarations.Add(Literal(parameters != null && parameters.TryGetValue(output.Key, out value) ? value : null));
                    declarations.AddRange(Lex(";\r\n"));
                }
                tokens.InsertRange(0, declarations);
                tokens.AddRange(Lex(";\r\nSELECT " + string.Join(", ", outputs.Keys)));
            }
            return new Batch(catalog ?? MsSqlCatalog.Empty).Rewrite(tokens);
        }

        /// <summary>@p of EXEC procedure [args, ] @p = value: the procedure's parameter that the argument names.</summary>
        private static bool IsArgumentName(List<Token> tokens, int at)
        {
            var previous = Significant(tokens.GetRange(0, at), -1);
            return Significant(tokens, at + 1, true)?.IsSymbol("=") == true && previous != null
                && (previous.IsSymbol(",") || previous.Kind == Kind.Quoted || previous.Kind == Kind.Word && !s_keywords.Contains(previous.Text));
        }

        /// <summary>A parameter's value as a literal.</summary>
        private static Token Literal(object value)
        {
            if (value == null || value is DBNull)
            {
                return new Token(Kind.Raw, "NULL");
            }
            if (value is string || value is char || value is Guid)
            {
                var text = Convert.ToString(value, CultureInfo.InvariantCulture);
                return new Token(Kind.String, "'" + text.Replace("'", "''") + "'", text) { IsText = true };
            }
            if (value is bool)
            {
                return new Token(Kind.Number, (bool)value ? "1" : "0");
            }
            if (value is DateTime)
            {
                return new Token(Kind.Raw, "TIMESTAMP '" + ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss.FFFFFFF", CultureInfo.InvariantCulture).TrimEnd('.') + "'");
            }
            if (value is DateTimeOffset)
            {
                return new Token(Kind.Raw, "TIMESTAMPTZ '" + ((DateTimeOffset)value).ToString("yyyy-MM-dd HH:mm:ss.FFFFFFFzzz", CultureInfo.InvariantCulture) + "'");
            }
            if (value is TimeSpan)
            {
                // SqlClient sends a TimeSpan as SQL Server's time type, but here it becomes a
                // PostgreSQL interval counted in seconds, which is a different type. For example,
                // 01:30:00 becomes INTERVAL '5400 seconds'.
                return new Token(Kind.Raw, "INTERVAL '" + ((TimeSpan)value).TotalSeconds.ToString("R", CultureInfo.InvariantCulture) + " seconds'");
            }
            if (value is byte[])
            {
                var hex = new StringBuilder("CAST('\\x");
                foreach (var b in (byte[])value)
                {
                    hex.Append(b.ToString("x2", CultureInfo.InvariantCulture));
                }
                return new Token(Kind.Raw, hex.Append("' AS bytea)").ToString());
            }
            if (value is double || value is float)
            {
                return new Token(Kind.Number, Convert.ToDouble(value, CultureInfo.InvariantCulture).ToString("R", CultureInfo.InvariantCulture));
            }
            if (value is IConvertible && !(value is Enum))
            {
                return new Token(Kind.Number, Convert.ToString(value, CultureInfo.InvariantCulture));
            }
            var other = Convert.ToString(value, CultureInfo.InvariantCulture);
            return new Token(Kind.String, "'" + other.Replace("'", "''") + "'", other) { IsText = true };
        }

        #endregion

        #region Lexer

        private static List<Token> Lex(string sql)
        {
            var tokens = new List<Token>();
            int i = 0;
            while (i < sql.Length)
            {
                char c = sql[i];
                int start = i;
                if (char.IsWhiteSpace(c))
                {
                    while (i < sql.Length && char.IsWhiteSpace(sql[i]))
                    {
                        i++;
                    }
                    tokens.Add(new Token(Kind.Space, sql.Substring(start, i - start)));
                }
                else if (c == '-' && At(sql, i + 1) == '-')
                {
                    while (i < sql.Length && sql[i] != '\n')
                    {
                        i++;
                    }
                    tokens.Add(new Token(Kind.Comment, sql.Substring(start, i - start)));
                }
                else if (c == '/' && At(sql, i + 1) == '*')
                {
                    int depth = 0;
                    do
                    {
                        if (sql[i] == '/' && At(sql, i + 1) == '*')
                        {
                            depth++;
                            i += 2;
                        }
                        else if (sql[i] == '*' && At(sql, i + 1) == '/')
                        {
                            depth--;
                            i += 2;
                        }
                        else
                        {
                            i++;
                        }
                    }
                    while (depth > 0 && i < sql.Length);
                    tokens.Add(new Token(Kind.Comment, sql.Substring(start, i - start)));
                }
                else if (c == '\'' || (c == 'N' || c == 'n') && At(sql, i + 1) == '\'')
                {
                    i = c == '\'' ? i : i + 1;
                    var value = Quoted(sql, ref i, '\'', '\'');
                    tokens.Add(new Token(Kind.String, "'" + value.Replace("'", "''") + "'", value) { IsText = true });
                }
                else if (c == '[' || c == '"')
                {
                    var value = Quoted(sql, ref i, c, c == '[' ? ']' : '"');
                    // a quoted #name is the temporary table #name
                    tokens.Add(value.StartsWith("#", StringComparison.Ordinal) ? new Token(Kind.Temp, value) : new Token(Kind.Quoted, sql.Substring(start, i - start), value));
                }
                else if (c == '@' || c == '#')
                {
                    i++;
                    while (i < sql.Length && (char.IsLetterOrDigit(sql[i]) || sql[i] == '_' || sql[i] == '@' || sql[i] == '#' || sql[i] == '$'))
                    {
                        i++;
                    }
                    // A name starting with ## is lexed here just like #name, so it becomes a
                    // temporary table of this session only. SQL Server's ##name is a global
                    // temporary table that every session can see.
                    tokens.Add(new Token(c == '@' ? Kind.Variable : Kind.Temp, sql.Substring(start, i - start)));
                }
                else if (char.IsDigit(c) || c == '.' && char.IsDigit(At(sql, i + 1)))
                {
                    if (c == '0' && (At(sql, i + 1) == 'x' || At(sql, i + 1) == 'X'))
                    {
                        i += 2;
                        while (i < sql.Length && Uri.IsHexDigit(sql[i]))
                        {
                            i++;
                        }
                        // SQL Server reads an odd number of hex digits as if a 0 led them, so 0x1
                        // is 0x01. PostgreSQL refuses '\x1' as bytea, because this text keeps the
                        // digits as written.
                        tokens.Add(new Token(Kind.Raw, "CAST('\\x" + sql.Substring(start + 2, i - start - 2) + "' AS bytea)"));
                        continue;
                    }
                    while (i < sql.Length && (char.IsDigit(sql[i]) || sql[i] == '.'))
                    {
                        i++;
                    }
                    if (i < sql.Length && (sql[i] == 'e' || sql[i] == 'E') && (char.IsDigit(At(sql, i + 1)) || (At(sql, i + 1) == '-' || At(sql, i + 1) == '+') && char.IsDigit(At(sql, i + 2))))
                    {
                        i += 2;
                        while (i < sql.Length && char.IsDigit(sql[i]))
                        {
                            i++;
                        }
                        // T-SQL's 1E-9 is a float, PostgreSQL's a numeric
                        tokens.Add(new Token(Kind.Raw, "CAST(" + sql.Substring(start, i - start) + " AS double precision)"));
                        continue;
                    }
                    tokens.Add(new Token(Kind.Number, sql.Substring(start, i - start)));
                }
                else if (char.IsLetter(c) || c == '_')
                {
                    while (i < sql.Length && (char.IsLetterOrDigit(sql[i]) || sql[i] == '_' || sql[i] == '$' || sql[i] == '@' || sql[i] == '#'))
                    {
                        i++;
                    }
                    tokens.Add(new Token(Kind.Word, sql.Substring(start, i - start)));
                }
                else
                {
                    var two = i + 1 < sql.Length ? sql.Substring(i, 2) : null;
                    if (two == "<=" || two == ">=" || two == "<>" || two == "!=" || two == "!<" || two == "!>" || two == "+=" || two == "-=" || two == "*=" || two == "/=" || two == "||" || two == "::")
                    {
                        i += 2;
                        tokens.Add(new Token(Kind.Symbol, two == "!<" ? ">=" : two == "!>" ? "<=" : two));
                    }
                    else
                    {
                        i++;
                        tokens.Add(new Token(Kind.Symbol, c.ToString()));
                    }
                }
            }
            return tokens;
        }

        private static char At(string sql, int i)
        {
            return i < sql.Length ? sql[i] : '\0';
        }

        /// <summary>The value of a literal or quoted name opening at i (its closing character doubled inside); i ends after it.</summary>
        private static string Quoted(string sql, ref int i, char open, char close)
        {
            var value = new StringBuilder();
            i++;
            // A literal or bracketed name that is never closed just ends with the batch here, and
            // the rewrite goes on. SQL Server refuses such a batch with an unclosed quotation
            // error.
            while (i < sql.Length)
            {
                if (sql[i] == close)
                {
                    if (At(sql, i + 1) == close)
                    {
                        value.Append(close);
                        i += 2;
                        continue;
                    }
                    i++;
                    break;
                }
                value.Append(sql[i++]);
            }
            return value.ToString();
        }

        #endregion

        #region Statements

        /// <summary>A statement of a batch: a plain one (its tokens) or IF, WHILE and BEGIN … END with their parts.</summary>
        private sealed class Node
        {
            internal string Word;
            internal List<Token> Tokens = new List<Token>();
            internal List<Token> Condition;
            internal List<Node> Body = new List<Node>();
            internal Node Else;
        }

        /// <summary>Splits tokens into statements, T-SQL's way: at ';' or where a statement's word starts the next one.</summary>
        private sealed class Parser
        {
            private readonly List<Token> m_tokens;
            private int m_at;

            internal Parser(List<Token> tokens)
            {
                m_tokens = tokens;
            }

            private Token Peek(int skip = 0)
            {
                for (int i = m_at; i < m_tokens.Count; i++)
                {
                    if (m_tokens[i].Kind != Kind.Space && m_tokens[i].Kind != Kind.Comment && skip-- == 0)
                    {
                        return m_tokens[i];
                    }
                }
                return null;
            }

            /// <summary>Moves past the next significant token, returning the tokens passed (spaces and comments with it).</summary>
            private void Take(List<Token> into)
            {
                while (m_at < m_tokens.Count)
                {
                    var token = m_tokens[m_at++];
                    into?.Add(token);
                    if (token.Kind != Kind.Space && token.Kind != Kind.Comment)
                    {
                        return;
                    }
                }
            }

            internal List<Node> Statements(bool untilEnd)
            {
                var nodes = new List<Node>();
                while (true)
                {
                    var next = Peek();
                    if (next == null || untilEnd && next.IsWord("END"))
                    {
                        return nodes;
                    }
                    if (next.IsSymbol(";"))
                    {
                        Take(null);
                        continue;
                    }
                    var node = Statement();
                    if (node == null)
                    {
                        // an END or ELSE of no block: kept as a statement of its own, so PostgreSQL says what is wrong
                        node = new Node { Word = next.Text.ToUpperInvariant() };
                        Take(node.Tokens);
                    }
                    nodes.Add(node);
                }
            }

            private Node Statement()
            {
                var first = Peek();
                if (first == null || first.IsWord("END") || first.IsWord("ELSE"))
                {
                    return null;
                }
                var word = first.Kind == Kind.Word ? first.Text.ToUpperInvariant() : string.Empty;
                var node = new Node { Word = word };
                if (word == "IF" || word == "WHILE")
                {
                    Take(null);
                    node.Condition = Condition();
                    var then = Statement();
                    if (then != null)
                    {
                        node.Body.Add(then);
                    }
                    while (Peek() != null && Peek().IsSymbol(";") && word == "IF" && Peek(1) != null && Peek(1).IsWord("ELSE"))
                    {
                        Take(null);
                    }
                    if (word == "IF" && Peek() != null && Peek().IsWord("ELSE"))
                    {
                        Take(null);
                        node.Else = Statement();
                    }
                    return node;
                }
                if (word == "BEGIN" && !(Peek(1) != null && (Peek(1).IsWord("TRAN") || Peek(1).IsWord("TRANSACTION") || Peek(1).IsWord("DISTRIBUTED"))))
                {
                    Take(null);
                    node.Body = Statements(true);
                    if (Peek() != null)
                    {
                        Take(null);
                    }
                    return node;
                }
                Plain(node);
                return node;
            }

            /// <summary>An IF's or WHILE's condition: up to the word that starts its statement.</summary>
            private List<Token> Condition()
            {
                var tokens = new List<Token>();
                int depth = 0;
                while (Peek() != null)
                {
                    var next = Peek();
                    if (depth == 0 && next.Kind == Kind.Word && s_statementWords.Contains(next.Text) && tokens.Count > 0)
                    {
                        break;
                    }
                    depth += next.IsSymbol("(") ? 1 : next.IsSymbol(")") ? -1 : 0;
                    Take(tokens);
                }
                return tokens;
            }

            /// <summary>A plain statement: up to ';', the end of its block, or the next statement's word.</summary>
            private void Plain(Node node)
            {
                var word = node.Word;
                var whole = word == "CREATE" && Peek(1) != null && (Peek(1).IsWord("PROCEDURE") || Peek(1).IsWord("PROC") || Peek(1).IsWord("FUNCTION") || Peek(1).IsWord("TRIGGER") || Peek(1).IsWord("VIEW"));
                Take(node.Tokens);
                int depth = 0;
                int cases = 0;
                bool set = false;
                bool selected = false;
                Token previous = node.Tokens[node.Tokens.Count - 1];
                while (Peek() != null)
                {
                    var next = Peek();
                    if (!whole && depth == 0)
                    {
                        if (next.IsSymbol(";"))
                        {
                            Take(null);
                            return;
                        }
                        if (next.IsWord("END") && cases == 0 || next.IsWord("ELSE") && cases == 0)
                        {
                            return;
                        }
                        if (next.Kind == Kind.Word && s_statementWords.Contains(next.Text) && !Continues(word, next, previous, ref set, ref selected))
                        {
                            return;
                        }
                    }
                    depth += next.IsSymbol("(") ? 1 : next.IsSymbol(")") ? -1 : 0;
                    cases += next.IsWord("CASE") ? 1 : next.IsWord("END") && cases > 0 ? -1 : 0;
                    // INSERT … VALUES (…): a SELECT after it starts the next statement
                    selected |= word == "INSERT" && depth == 0 && next.IsWord("VALUES");
                    Take(node.Tokens);
                    previous = next;
                }
            }

            /// <summary>True when a statement's word continues the statement begun with word (INSERT … SELECT, UPDATE … SET …).</summary>
            private bool Continues(string word, Token next, Token previous, ref bool set, ref bool selected)
            {
                var text = next.Text.ToUpperInvariant();
                switch (text)
                {
                    case "SELECT":
                        if (previous.IsWord("UNION") || previous.IsWord("ALL") || previous.IsWord("EXCEPT") || previous.IsWord("INTERSECT") || previous.IsWord("AS") || previous.IsWord("FOR"))
                        {
                            return true;
                        }
                        if (word == "INSERT" && !selected)
                        {
                            return selected = true;
                        }
                        return false;
                    case "SET":
                        if (word == "UPDATE" && !set)
                        {
                            return set = true;
                        }
                        return false;
                    case "INSERT":
                    case "UPDATE":
                    case "DELETE":
                        return previous.IsWord("ON") || previous.IsWord("FOR") || previous.IsSymbol(",") || previous.IsWord("OF");
                    case "ALTER":
                    case "DROP":
                        return word == "ALTER";
                    case "EXEC":
                    case "EXECUTE":
                        return word == "INSERT" && !selected && (selected = true);
                    case "FETCH":
                        return previous.IsWord("ROWS") || previous.IsWord("ROW");
                    case "OPEN":
                    case "CLOSE":
                        return false;
                    default:
                        return false;
                }
            }
        }

        #endregion

        #region Batch

        /// <summary>A batch being rewritten: its variables, the names it defines and its result sets.</summary>
        private sealed class Batch
        {
            private readonly MsSqlCatalog m_catalog;
            /// <summary>The variables a DO block declares (lower case, with @) and whether they hold text.</summary>
            private readonly Dictionary<string, bool> m_variables = new Dictionary<string, bool>(StringComparer.OrdinalIgnoreCase);
            /// <summary>Names the batch defines (tables, columns, aliases): written as defined.</summary>
            private readonly Dictionary<string, string> m_defined = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            /// <summary>The column aliases of the statement being rewritten.</summary>
            private readonly Dictionary<string, string> m_columnAliases = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            private readonly List<string> m_results = new List<string>();
            /// <summary>The result sets given so far on the way through the block (branches of an IF share theirs).</summary>
            private int m_slot;
            private readonly StringBuilder m_declarations = new StringBuilder();
            /// <summary>The table variables: made where the block begins, as T-SQL's exist for the whole batch.</summary>
            private readonly StringBuilder m_tables = new StringBuilder();
            private readonly StringBuilder m_after = new StringBuilder();
            private bool m_rowCount;
            private bool m_fetchStatus;
            /// <summary>0 for a client's batch; 1 for a batch that one EXEC of it runs, and so on (its own DO block's quote and result sets).</summary>
            private readonly int m_level;
            /// <summary>The variables whose statement EXEC ( @v ) runs.</summary>
            private readonly HashSet<string> m_executed = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

            internal Batch(MsSqlCatalog catalog, int level = 0)
            {
                m_catalog = catalog;
                m_level = level;
            }

            /// <summary>The temporary table of the batch's result set n.</summary>
            private static string Result(int level, int n)
            {
                return "\"#mssql_result_" + (level > 0 ? level.ToString(CultureInfo.InvariantCulture) + "_" : string.Empty) + n.ToString(CultureInfo.InvariantCulture) + "\"";
            }

            internal string Rewrite(List<Token> tokens)
            {
                // T-SQL takes "a", [a] and a for one name: where the batch quotes a name, it is quoted everywhere
                for (int i = 0; i < tokens.Count; i++)
                {
                    if (tokens[i].Kind == Kind.Quoted)
                    {
                        Define(tokens[i]);
                    }
                    int open = Index(tokens, i + 1);
                    if ((tokens[i].IsWord("EXEC") || tokens[i].IsWord("EXECUTE")) && open >= 0 && tokens[open].IsSymbol("(")
                        && Significant(tokens, open + 1, true)?.Kind == Kind.Variable && Significant(tokens, Index(tokens, open + 1) + 1, true)?.IsSymbol(")") == true)
                    {
                        m_executed.Add(Significant(tokens, open + 1, true).Text);
                    }
                }
                var nodes = new Parser(tokens).Statements(false);
                if (nodes.Count == 1 && nodes[0].Word == "CREATE" && (Significant(nodes[0].Tokens, 1)?.IsWord("PROCEDURE") == true || Significant(nodes[0].Tokens, 1)?.IsWord("PROC") == true))
                {
                    return Procedure(nodes[0].Tokens);
                }
                if (!Procedural(nodes))
                {
                    var text = new List<string>();
                    for (int i = 0; i < nodes.Count; i++)
                    {
                        // a statement followed by SELECT @@ROWCOUNT: the rows it touched, counted by RETURNING
                        if (i + 1 < nodes.Count && (nodes[i].Word == "INSERT" || nodes[i].Word == "UPDATE" || nodes[i].Word == "DELETE") && IsRowCount(nodes[i + 1]))
                        {
                            text.Add("WITH \"@@rowcount\" AS (" + Statement(nodes[i].Tokens).Trim() + " RETURNING 1) SELECT CAST(COUNT(*) AS integer) FROM \"@@rowcount\"");
                            i++;
                            continue;
                        }
                        var statement = Statement(nodes[i].Tokens).Trim();
                        if (statement.Length > 0)
                        {
                            text.Add(statement);
                        }
                    }
                    return string.Join(";\n", text);
                }
                var text2 = new StringBuilder("DO " + DollarQuote + "\n").Append(Code(nodes)).Append(DollarQuote);
                // a batch that EXEC runs keeps its result sets for its caller (INSERT … EXEC)
                for (int i = 0; m_level == 0 && i < m_results.Count; i++)
                {
                    text2.Append(";\nSELECT * FROM pg_temp.").Append(m_results[i]);
                }
                return text2.ToString();
            }

            /// <summary>The quote of the batch's DO block (a batch that EXEC runs within it has its own).</summary>
            private string DollarQuote => m_level > 0 ? "$mssql" + m_level.ToString(CultureInfo.InvariantCulture) + "$" : "$mssql$";

            /// <summary>The statements as a PL/pgSQL block: DECLARE … BEGIN … END.</summary>
            private string Code(List<Node> nodes)
            {
                var body = new StringBuilder();
                foreach (var node in nodes)
                {
                    Block(node, body, false);
                }
                var declarations = new StringBuilder(m_declarations.ToString());
                if (m_rowCount)
                {
                    declarations.Append("\"@@rowcount\" integer := 0;\n");
                }
                if (m_fetchStatus)
                {
                    declarations.Append("\"@@fetch_status\" integer := -1;\n");
                }
                var text = new StringBuilder();
                if (declarations.Length > 0)
                {
                    text.Append("DECLARE\n").Append(declarations);
                }
                text.Append("BEGIN\n");
                foreach (var result in m_results)
                {
                    text.Append("DROP TABLE IF EXISTS pg_temp.").Append(result).Append(";\n");
                }
                return text.Append(m_tables).Append(body).Append(m_after).Append("END\n").ToString();
            }

            /// <summary>
            /// CREATE PROC[EDURE] name @p type [OUTPUT], … AS statements: a PL/pgSQL procedure, its OUTPUT parameters INOUT
            /// (CALL assigns them to the caller's variables), its statements a block whose variables its parameters are.
            /// </summary>
            private string Procedure(List<Token> tokens)
            {
                var chain = Chain(tokens, Nth(tokens, 2));
                int asAt = tokens.FindIndex(chain.End, t => t.IsWord("AS"));
                var inner = new Batch(m_catalog, m_level + 1);
                var parameters = new List<string>();
                foreach (var part in Arguments(tokens.GetRange(chain.End, asAt - chain.End), -1))
                {
                    int v = Index(part, 0);
                    if (v < 0)
                    {
                        continue;
                    }
                    int output = part.FindIndex(t => t.IsWord("OUTPUT") || t.IsWord("OUT"));
                    bool isText;
                    // A parameter's default (@p int = 5) is lost here: Type reads only the type's
                    // first word and its parentheses. A call that leaves the parameter out then
                    // fails in PostgreSQL, where SQL Server would use the default.
                    var type = Type(part.GetRange(v + 1, (output < 0 ? part.Count : output) - v - 1), out isText);
                    inner.m_variables[part[v].Text] = isText;
                    parameters.Add((output < 0 ? string.Empty : "INOUT ") + Quote(part[v].Text.ToLowerInvariant()) + " " + type);
                }
                // The procedure's SELECTs fill temporary tables of level 1 that nothing selects
                // afterwards. So CALL hands its caller no result sets, where SQL Server's EXEC
                // returns them.
                var code = inner.Code(new Parser(tokens.GetRange(asAt + 1, tokens.Count - asAt - 1)).Statements(false));
                return "CREATE PROCEDURE " + Quote(chain.Parts[chain.Parts.Count - 1].Value) + "(" + string.Join(", ", parameters) + ") LANGUAGE plpgsql AS "
                    + inner.DollarQuote + "\n" + code + inner.DollarQuote;
            }

            private static bool IsRowCount(Node node)
            {
                var significant = node.Tokens.FindAll(t => t.Kind != Kind.Space && t.Kind != Kind.Comment);
                return significant.Count == 2 && significant[0].IsWord("SELECT") && significant[1].Kind == Kind.Variable && significant[1].Text.Equals("@@ROWCOUNT", StringComparison.OrdinalIgnoreCase);
            }

            /// <summary>True when the batch needs a DO block: variables, control of flow, cursors.</summary>
            private bool Procedural(List<Node> nodes)
            {
                for (int i = 0; i < nodes.Count; i++)
                {
                    var node = nodes[i];
                    if (node.Condition != null || node.Word == "BEGIN" || node.Word == "DECLARE" || node.Word == "PRINT" || node.Word == "RETURN"
                        || node.Word == "OPEN" || node.Word == "FETCH" || node.Word == "CLOSE" || node.Word == "DEALLOCATE" || node.Word == "RAISERROR"
                        || node.Word == "SET" && Significant(node.Tokens, 1)?.Kind == Kind.Variable)
                    {
                        return true;
                    }
                    if (IsRowCount(node) && i > 0 && (nodes[i - 1].Word == "INSERT" || nodes[i - 1].Word == "UPDATE" || nodes[i - 1].Word == "DELETE"))
                    {
                        continue;
                    }
                    if (node.Tokens.Exists(t => t.Kind == Kind.Variable))
                    {
                        return true;
                    }
                }
                return false;
            }

            #region DO block

            private void Block(Node node, StringBuilder body, bool loop, bool branch = false)
            {
                if (node.Condition != null)
                {
                    var condition = Statement(node.Condition).Trim();
                    body.Append(node.Word == "IF" ? "IF " : "WHILE ").Append(condition).Append(node.Word == "IF" ? " THEN\n" : " LOOP\n");
                    int slot = m_slot;
                    foreach (var inner in node.Body)
                    {
                        Block(inner, body, loop || node.Word == "WHILE", true);
                    }
                    if (node.Else != null)
                    {
                        // the branches' result sets stand in the same places: one of them runs
                        int then = m_slot;
                        m_slot = slot;
                        body.Append("ELSE\n");
                        Block(node.Else, body, loop, true);
                        m_slot = Math.Max(then, m_slot);
                    }
                    body.Append(node.Word == "IF" ? "END IF;\n" : "END LOOP;\n");
                    return;
                }
                if (node.Word == "BEGIN")
                {
                    foreach (var inner in node.Body)
                    {
                        Block(inner, body, loop, branch);
                    }
                    return;
                }
                var tokens = node.Tokens;
                var second = Significant(tokens, 1);
                switch (node.Word)
                {
                    case "DECLARE":
                        Declare(tokens, body);
                        return;
                    case "SET":
                        if (second != null && second.Kind == Kind.Variable)
                        {
                            Assign(tokens, body);
                        }
                        // else a session option (NOCOUNT, ANSI_NULLS …): PostgreSQL keeps none of them
                        return;
                    case "PRINT":
                        body.Append("RAISE NOTICE '%', ").Append(Statement(tokens.GetRange(Nth(tokens, 1), tokens.Count - Nth(tokens, 1))).Trim()).Append(";\n");
                        return;
                    case "RAISERROR":
                        // Only the message argument is kept: severity, state and the substitution
                        // arguments for %s or %d are dropped. Every RAISERROR raises an exception
                        // here, while SQL Server treats severity 10 or lower as an informational
                        // message that does not stop the batch.
                        body.Append("RAISE EXCEPTION '%', ").Append(Statement(Arguments(tokens, Nth(tokens, 1))[0]).Trim()).Append(";\n");
                        return;
                    case "RETURN":
                        // A value after RETURN is dropped, because PL/pgSQL's RETURN in a DO block
                        // or procedure takes none. A caller gets no return status, unlike SQL
                        // Server's EXEC @r = procedure.
                        body.Append("RETURN;\n");
                        return;
                    case "BREAK":
                        body.Append("EXIT;\n");
                        return;
                    case "CONTINUE":
                        body.Append("CONTINUE;\n");
                        return;
                    case "DEALLOCATE":
                    // These statements produce nothing inside a DO block. A ROLLBACK here undoes
                    // nothing and a COMMIT commits nothing, unlike SQL Server; the transaction
                    // follows the client's command as a whole.
                    case "COMMIT":
                    case "ROLLBACK":
                    case "BEGIN":
                        return;
                    case "OPEN":
                    case "CLOSE":
                        body.Append(node.Word).Append(' ').Append(Significant(tokens, 1).Text.ToLowerInvariant()).Append(";\n");
                        return;
                    case "FETCH":
                    {
                        // FETCH [NEXT] FROM cursor INTO @a, …: the cursor as its declaration names it (in lower case)
                        int from = tokens.FindIndex(t => t.IsWord("FROM"));
                        int into = tokens.FindIndex(t => t.IsWord("INTO"));
                        var cursor = Significant(tokens, from + 1, true);
                        body.Append("FETCH ").Append(Statement(tokens.GetRange(Nth(tokens, 1), from - Nth(tokens, 1))).Trim()).Append(" FROM ").Append(cursor.Text.ToLowerInvariant())
                            .Append(' ').Append(Statement(tokens.GetRange(into, tokens.Count - into)).Trim()).Append(";\n");
                        m_fetchStatus = true;
                        // Only 0 and -1 are ever set here. SQL Server's -2, for a row of a keyset
                        // cursor that was deleted meanwhile, never appears.
                        body.Append("\"@@fetch_status\" := CASE WHEN FOUND THEN 0 ELSE -1 END;\n");
                        return;
                    }
                    case "EXEC":
                    case "EXECUTE":
                        body.Append(Execute(tokens, true)).Append(";\n");
                        return;
                    case "INSERT":
                    {
                        // INSERT INTO @t EXEC (…): the batch EXEC runs keeps its result set, which goes into @t
                        int exec = tokens.FindIndex(t => t.IsWord("EXEC") || t.IsWord("EXECUTE"));
                        if (exec < 0)
                        {
                            break;
                        }
                        var result = "pg_temp." + Result(m_level + 1, 1);
                        body.Append(Execute(tokens.GetRange(exec, tokens.Count - exec), true)).Append(";\n");
                        body.Append(Statement(tokens.GetRange(0, exec)).Trim()).Append(" SELECT * FROM ").Append(result).Append(";\n");
                        RowCount(body);
                        body.Append("DROP TABLE ").Append(result).Append(";\n");
                        return;
                    }
                }
                if (node.Word == "SELECT" && !tokens.Exists(t => t.IsWord("INTO")))
                {
                    var assigned = Assignments(tokens);
                    if (assigned != null)
                    {
                        body.Append(assigned).Append(";\n");
                        RowCount(body);
                        return;
                    }
                    var result = Result(m_level, ++m_slot);
                    bool first = m_slot > m_results.Count;
                    if (first)
                    {
                        m_results.Add(result);
                    }
                    var select = Statement(tokens).Trim();
                    // Inside a WHILE, every pass adds its rows to one table. The client gets one
                    // result set holding all passes' rows, where SQL Server sends one result set
                    // per pass.
                    if (loop)
                    {
                        body.Append("IF to_regclass('pg_temp.").Append(result).Append("') IS NULL THEN CREATE TEMP TABLE ").Append(result).Append(" AS ").Append(select)
                            .Append("; ELSE INSERT INTO ").Append(result).Append(' ').Append(select).Append("; END IF;\n");
                    }
                    else
                    {
                        // CREATE TABLE AS refuses a SELECT whose columns share a name, which also
                        // happens with two unnamed expressions, both called ?column?. SQL Server
                        // sends such result sets. Also, the final SELECT * from the table promises
                        // no order, so an ORDER BY of the batch's SELECT need not hold in what the
                        // client reads.
                        body.Append("CREATE TEMP TABLE ").Append(result).Append(" AS ").Append(select).Append(";\n");
                    }
                    // If a branch is not taken, or a loop runs zero times, the client still gets
                    // this result set, just empty. SQL Server sends no result set at all for
                    // statements that did not run, so the count of result sets can differ.
                    if (first && branch)
                    {
                        // a result set of a branch not taken: none of its rows
                        m_after.Append("IF to_regclass('pg_temp.").Append(result).Append("') IS NULL THEN CREATE TEMP TABLE ").Append(result).Append(" AS ").Append(select).Append(" WITH NO DATA; END IF;\n");
                    }
                    return;
                }
                var statement = Statement(tokens).Trim();
                if (statement.Length > 0)
                {
                    body.Append(statement).Append(";\n");
                    if (node.Word == "INSERT" || node.Word == "UPDATE" || node.Word == "DELETE" || node.Word == "SELECT")
                    {
                        RowCount(body);
                    }
                }
            }

            private void RowCount(StringBuilder body)
            {
                // Only statements that reach this method update @@ROWCOUNT. After a SELECT that
                // becomes a result set, after a SET, or after an IF, it keeps its earlier value,
                // while SQL Server resets it after nearly every statement (SET @v = 1 makes it 1).
                body.Append("GET DIAGNOSTICS \"@@rowcount\" = ROW_COUNT;\n");
                m_rowCount = true;
            }

            /// <summary>DECLARE @v type [= value], …; DECLARE @t TABLE (…); DECLARE c CURSOR … FOR select.</summary>
            private void Declare(List<Token> tokens, StringBuilder body)
            {
                int at = Nth(tokens, 1);
                if (at < 0)
                {
                    return;
                }
                var name = tokens[at];
                var afterName = Index(tokens, at + 1);
                if (name.Kind == Kind.Word && afterName >= 0 && tokens[afterName].IsWord("CURSOR"))
                {
                    int forAt = tokens.FindIndex(afterName, t => t.IsWord("FOR"));
                    // Cursor options between CURSOR and FOR (LOCAL, STATIC, SCROLL, FAST_FORWARD
                    // …) are dropped. The cursor is a bound cursor of this DO block only.
                    m_declarations.Append(name.Text.ToLowerInvariant()).Append(" CURSOR FOR ").Append(Statement(tokens.GetRange(forAt + 1, tokens.Count - forAt - 1)).Trim()).Append(";\n");
                    return;
                }
                if (name.Kind == Kind.Variable && afterName >= 0 && tokens[afterName].IsWord("TABLE"))
                {
                    // a table variable: a temporary table of that name, which its statements name as "@t"
                    var table = "\"" + name.Text.ToLowerInvariant() + "\"";
                    m_variables[name.Text] = false;
                    // The table variable is a temporary table that stays until the next batch that
                    // declares it, or until the session ends. SQL Server's table variable ends
                    // with the batch.
                    m_tables.Append("DROP TABLE IF EXISTS pg_temp.").Append(table).Append(";\n");
                    m_tables.Append("CREATE TEMP ").Append(Statement(tokens.GetRange(afterName, tokens.Count - afterName), true).Trim().Substring(5).Insert(0, "TABLE " + table)).Append(";\n");
                    return;
                }
                foreach (var part in Arguments(tokens, at - 1))
                {
                    int v = Index(part, 0);
                    if (v < 0 || part[v].Kind != Kind.Variable)
                    {
                        continue;
                    }
                    int equals = part.FindIndex(v, t => t.IsSymbol("="));
                    var typeTokens = part.GetRange(v + 1, (equals < 0 ? part.Count : equals) - v - 1);
                    int t0 = Index(typeTokens, 0);
                    if (t0 >= 0 && typeTokens[t0].IsWord("AS"))
                    {
                        typeTokens = typeTokens.GetRange(t0 + 1, typeTokens.Count - t0 - 1);
                    }
                    bool isText;
                    var type = Type(typeTokens, out isText);
                    var variable = "\"" + part[v].Text.ToLowerInvariant() + "\"";
                    m_variables[part[v].Text] = isText;
                    // PL/pgSQL raises an error when a value too long for a varchar(n) or char(n)
                    // variable is assigned to it. SQL Server silently cuts the value to n
                    // characters.
                    m_declarations.Append(variable).Append(' ').Append(type).Append(";\n");
                    if (equals >= 0)
                    {
                        body.Append(variable).Append(" := ").Append(Statement(part.GetRange(equals + 1, part.Count - equals - 1)).Trim()).Append(";\n");
                    }
                }
            }

            /// <summary>SET @v = value (or +=, -= …).</summary>
            private void Assign(List<Token> tokens, StringBuilder body)
            {
                int v = Nth(tokens, 1);
                int op = Index(tokens, v + 1);
                var variable = "\"" + tokens[v].Text.ToLowerInvariant() + "\"";
                var literal = Significant(tokens, op + 1, true);
                // the batch that EXEC ( @v ) runs, set as a literal: PostgreSQL's text for it (REPLACE over it then works on that)
                var value = m_executed.Contains(tokens[v].Text) && literal?.Kind == Kind.String && Index(tokens, tokens.IndexOf(literal) + 1) < 0
                    ? "'" + new Batch(m_catalog, m_level + 1).Rewrite(Lex(literal.Value)).Replace("'", "''") + "'"
                    : Statement(tokens.GetRange(op + 1, tokens.Count - op - 1)).Trim();
                var symbol = tokens[op].Text;
                if (symbol.Length == 2)
                {
                    bool isText;
                    m_variables.TryGetValue(tokens[v].Text, out isText);
                    value = variable + (isText && symbol == "+=" ? " || " : " " + symbol.Substring(0, 1) + " ") + value;
                }
                body.Append(variable).Append(" := ").Append(value).Append(";\n");
            }

            /// <summary>SELECT @a = x, @b = y FROM … as SELECT x, y INTO "@a", "@b" FROM …; null when it assigns nothing.</summary>
            private string Assignments(List<Token> tokens)
            {
                int first = Nth(tokens, 1);
                if (first < 0 || tokens[first].Kind != Kind.Variable || Significant(tokens, 2) == null || !Significant(tokens, 2).IsSymbol("="))
                {
                    return null;
                }
                var variables = new List<string>();
                var rest = tokens.GetRange(0, first);
                // SQL Server assigns left to right: a variable assigned before in the list stands for its expression
                var expressions = new Dictionary<string, List<Token>>(StringComparer.OrdinalIgnoreCase);
                int depth = 0;
                int from = tokens.Count;
                int start = rest.Count;
                for (int i = first; i < tokens.Count; i++)
                {
                    var token = tokens[i];
                    depth += token.IsSymbol("(") ? 1 : token.IsSymbol(")") ? -1 : 0;
                    if (depth == 0 && (token.IsWord("FROM") || token.IsWord("WHERE") || token.IsWord("ORDER") || token.IsWord("GROUP")))
                    {
                        from = i;
                        break;
                    }
                    if (depth == 0 && token.Kind == Kind.Variable && (i == first || Significant(tokens.GetRange(0, i), -1)?.IsSymbol(",") == true))
                    {
                        int equals = Index(tokens, i + 1);
                        if (equals >= 0 && tokens[equals].IsSymbol("="))
                        {
                            if (variables.Count > 0)
                            {
                                expressions[variables[variables.Count - 1]] = rest.GetRange(start, rest.FindLastIndex(t => t.IsSymbol(",")) - start);
                            }
                            variables.Add("\"" + token.Text.ToLowerInvariant() + "\"");
                            i = Index(tokens, equals + 1) - 1;
                            start = rest.Count;
                            continue;
                        }
                    }
                    List<Token> expression;
                    if (token.Kind == Kind.Variable && expressions.TryGetValue("\"" + token.Text.ToLowerInvariant() + "\"", out expression))
                    {
                        rest.Add(new Token(Kind.Symbol, "("));
                        rest.AddRange(expression.ConvertAll(t => new Token(t.Kind, t.Text, t.Value) { IsText = t.IsText }));
                        rest.Add(new Token(Kind.Symbol, ")"));
                        continue;
                    }
                    rest.Add(token);
                }
                // one statement, so that the list's names are those of its FROM's tables
                while (rest.Count > 0 && rest[rest.Count - 1].Kind == Kind.Space)
                {
                    rest.RemoveAt(rest.Count - 1);
                }
                // PL/pgSQL's SELECT … INTO takes the first row and sets the variables to NULL when
                // there is none. SQL Server assigns from every row, so the last one stands, and
                // with no rows it leaves the variables as they were.
                rest.Add(new Token(Kind.Raw, " INTO " + string.Join(", ", variables) + (from < tokens.Count ? " " : string.Empty)));
                rest.AddRange(tokens.GetRange(from, tokens.Count - from));
                return Statement(rest).Trim();
            }

            #endregion

            /// <summary>EXEC('…' [+ '…']) as the rewritten batch it holds; EXEC procedure args as a CALL.</summary>
            private string Execute(List<Token> tokens, bool inBlock)
            {
                int open = Nth(tokens, 1);
                if (open >= 0 && tokens[open].IsSymbol("("))
                {
                    var inner = new StringBuilder();
                    bool literal = true;
                    int close = Closing(tokens, open);
                    for (int i = open + 1; i < close; i++)
                    {
                        var token = tokens[i];
                        if (token.Kind == Kind.String)
                        {
                            inner.Append(token.Value);
                        }
                        else if (!(token.Kind == Kind.Space || token.Kind == Kind.Comment || token.IsSymbol("+")))
                        {
                            literal = false;
                        }
                    }
                    if (literal)
                    {
                        var text = new Batch(m_catalog, inBlock ? m_level + 1 : m_level).Rewrite(Lex(inner.ToString()));
                        return inBlock ? "EXECUTE '" + text.Replace("'", "''") + "'" : text;
                    }
                    // a statement the batch builds at run time: as mssql.statement gives it (a batch set as a literal is PostgreSQL's already)
                    return "EXECUTE mssql.statement" + Statement(tokens.GetRange(open, close - open + 1)).Trim();
                }
                // EXEC [@r =] procedure args
                int name = open;
                var chain = Chain(tokens, name);
                var parts = chain.Parts;
                var routine = m_catalog.Function(null, parts[parts.Count - 1].Value);
                var arguments = new List<string>();
                if (chain.End < tokens.Count)
                {
                    foreach (var argument in Arguments(tokens, chain.End - 1))
                    {
                        // @v OUTPUT: the variable, which PL/pgSQL's CALL assigns from the procedure's OUT parameter
                        argument.RemoveAll(t => t.IsWord("OUTPUT") || t.IsWord("OUT"));
                        int at = Index(argument, 0);
                        int eq = at >= 0 && argument[at].Kind == Kind.Variable && Significant(argument, 1)?.IsSymbol("=") == true ? argument.FindIndex(at, t => t.IsSymbol("=")) : -1;
                        var text = Statement(argument.GetRange(eq + 1, argument.Count - eq - 1)).Trim();
                        if (eq >= 0)
                        {
                            text = "\"" + argument[at].Text.Substring(1) + "\" => " + text;
                        }
                        if (text.Length > 0)
                        {
                            arguments.Add(text);
                        }
                    }
                }
                var called = routine != null ? Qualified(routine.Schema, routine.Name) : "\"" + parts[parts.Count - 1].Value + "\"";
                if (routine != null && !routine.IsProcedure)
                {
                    return (inBlock ? "PERFORM " : "SELECT * FROM ") + called + "(" + string.Join(", ", arguments) + ")";
                }
                // PostgreSQL's CALL returns no result sets, so a procedure's SELECTs never reach
                // the client as they would from SQL Server's EXEC.
                return "CALL " + called + "(" + string.Join(", ", arguments) + ")";
            }

            #region Statement

            /// <summary>One statement's (or expression's) tokens as PostgreSQL text.</summary>
            private string Statement(List<Token> input, bool definitions = false)
            {
                var tokens = new List<Token>(input);
                int first = Index(tokens, 0);
                if (first >= 0 && (tokens[first].IsWord("EXEC") || tokens[first].IsWord("EXECUTE")))
                {
                    return Execute(tokens, false);
                }
                if (first >= 0 && tokens[first].IsWord("SET") && Significant(tokens, 1)?.Kind == Kind.Word && !m_variables.ContainsKey(Significant(tokens, 1).Text))
                {
                    // Session options such as SET ANSI_NULLS OFF or SET DATEFORMAT dmy have no
                    // effect here. In SQL Server they change how later statements compare with
                    // NULL or read dates.
                    return string.Empty;
                }
                Variables(tokens);
                Types(tokens, definitions);
                Ddl(tokens);
                Top(tokens);
                Hints(tokens);
                SelectInto(tokens);
                Identity(tokens);
                SetTargets(tokens);
                Names(tokens);
                Functions(tokens);
                Concatenation(tokens, 0, tokens.Count);
                var text = new StringBuilder();
                foreach (var token in tokens)
                {
                    text.Append(token.Text);
                }
                return text.ToString();
            }

            /// <summary>A DO block's variables (@v, @@ROWCOUNT, @@FETCH_STATUS) as its PL/pgSQL variables "@v" (T-SQL's names ignore case).</summary>
            private void Variables(List<Token> tokens)
            {
                foreach (var token in tokens)
                {
                    if (token.Kind != Kind.Variable)
                    {
                        continue;
                    }
                    bool isText;
                    if (m_variables.TryGetValue(token.Text, out isText))
                    {
                        token.IsText = isText;
                    }
                    else if (token.Text.Equals("@@ROWCOUNT", StringComparison.OrdinalIgnoreCase))
                    {
                        m_rowCount = true;
                    }
                    else if (token.Text.Equals("@@FETCH_STATUS", StringComparison.OrdinalIgnoreCase))
                    {
                        m_fetchStatus = true;
                    }
                    else if (token.Text.Equals("@@IDENTITY", StringComparison.OrdinalIgnoreCase))
                    {
                        // the key the session's last insert took (its sequence's, see Identity)
                        token.Text = "lastval()";
                        continue;
                    }
                    else
                    {
                        continue;
                    }
                    token.Text = Quote(token.Text.ToLowerInvariant());
                }
            }

            /// <summary>
            /// SQL Server's type names where a type stands: CAST(x AS t), CONVERT(t, x[, style]), column definitions;
            /// DATEADD/DATEDIFF/DATEPART's date part as text.
            /// </summary>
            private void Types(List<Token> tokens, bool definitions)
            {
                for (int i = 0; i < tokens.Count; i++)
                {
                    var token = tokens[i];
                    if ((token.IsWord("DATEADD") || token.IsWord("DATEDIFF") || token.IsWord("DATEPART") || token.IsWord("DATENAME")) && Significant(tokens, i + 1, true)?.IsSymbol("(") == true)
                    {
                        // the date part (day, mm …) as text, before names are looked for
                        int part = Index(tokens, Index(tokens, i + 1) + 1);
                        if (part >= 0 && tokens[part].Kind == Kind.Word)
                        {
                            tokens[part] = new Token(Kind.String, "'" + tokens[part].Text.ToLowerInvariant() + "'") { IsText = true };
                        }
                    }
                    else if (token.IsWord("CAST") && Significant(tokens, i + 1, true)?.IsSymbol("(") == true)
                    {
                        int open = Index(tokens, i + 1);
                        int close = Closing(tokens, open);
                        int depth = 0;
                        for (int j = open + 1; j < close; j++)
                        {
                            depth += tokens[j].IsSymbol("(") ? 1 : tokens[j].IsSymbol(")") ? -1 : 0;
                            if (depth == 0 && tokens[j].IsWord("AS"))
                            {
                                bool isText;
                                var type = Type(tokens.GetRange(j + 1, close - j - 1), out isText);
                                tokens.RemoveRange(j + 1, close - j - 1);
                                tokens.Insert(j + 1, new Token(Kind.Raw, " " + type));
                                token.IsText = isText;
                                break;
                            }
                        }
                    }
                    else if (token.IsWord("CONVERT") && Significant(tokens, i + 1, true)?.IsSymbol("(") == true)
                    {
                        int open = Index(tokens, i + 1);
                        var arguments = Arguments(tokens, open);
                        int close = Closing(tokens, open);
                        bool isText;
                        var type = Type(arguments[0], out isText);
                        var replacement = new List<Token>();
                        string style = arguments.Count > 2 ? Statement(arguments[2]).Trim() : null;
                        // The style counts only when the target is text. CONVERT(datetime,
                        // '31/12/2020', 103) becomes a plain CAST that reads the date by
                        // PostgreSQL's DateStyle, not as day/month/year as SQL Server would.
                        string format = style != null && isText ? DateFormat(style) : null;
                        if (format != null)
                        {
                            replacement.Add(new Token(Kind.Raw, "to_char("));
                            replacement.AddRange(arguments[1]);
                            replacement.Add(new Token(Kind.Raw, ", '" + format + "')"));
                        }
                        else if (style == "2" && isText)
                        {
                            replacement.Add(new Token(Kind.Raw, "upper(encode("));
                            replacement.AddRange(arguments[1]);
                            replacement.Add(new Token(Kind.Raw, ", 'hex'))"));
                        }
                        else
                        {
                            // A style not listed in DateFormat (102, 110, 111 …) is dropped here
                            // as well, so the value takes PostgreSQL's own text form, not the form
                            // SQL Server's style gives.
                            replacement.Add(new Token(Kind.Word, "CAST"));
                            replacement.Add(new Token(Kind.Symbol, "("));
                            replacement.AddRange(arguments[1]);
                            replacement.Add(new Token(Kind.Raw, " AS " + type));
                            replacement.Add(new Token(Kind.Symbol, ")"));
                        }
                        replacement[0].IsText = isText;
                        tokens.RemoveRange(i, close - i + 1);
                        tokens.InsertRange(i, replacement);
                    }
                    else if (token.IsWord("TABLE") && (definitions || IsCreateOrAlter(tokens, i)))
                    {
                        // CREATE TABLE name ( column type …, … )
                        int open = tokens.FindIndex(i, t => t.IsSymbol("("));
                        if (open < 0 || !IsCreate(tokens) && !definitions)
                        {
                            continue;
                        }
                        foreach (var element in Arguments(tokens, open))
                        {
                            int name = Index(element, 0);
                            if (name < 0 || element[name].Kind == Kind.Word && (element[name].IsWord("CONSTRAINT") || element[name].IsWord("PRIMARY") || element[name].IsWord("UNIQUE") || element[name].IsWord("FOREIGN") || element[name].IsWord("CHECK") || element[name].IsWord("INDEX")))
                            {
                                continue;
                            }
                            Define(element[name]);
                            ColumnType(tokens, tokens.IndexOf(element[name]) + 1);
                        }
                    }
                    else if ((token.IsWord("ADD") || token.IsWord("COLUMN")) && IsAlterTable(tokens))
                    {
                        // ALTER TABLE t ADD a type, b type … / ALTER COLUMN c type
                        int depth = 0;
                        for (int j = i; j < tokens.Count; j++)
                        {
                            depth += tokens[j].IsSymbol("(") ? 1 : tokens[j].IsSymbol(")") ? -1 : 0;
                            if (j > i && !(depth == 0 && tokens[j].IsSymbol(",") && token.IsWord("ADD")))
                            {
                                continue;
                            }
                            int name = Index(tokens, j + 1);
                            if (name < 0 || tokens[name].Kind == Kind.Word && s_keywords.Contains(tokens[name].Text))
                            {
                                continue;
                            }
                            Define(tokens[name]);
                            ColumnType(tokens, name + 1);
                        }
                        break;
                    }
                }
            }

            /// <summary>The type that starts at a column's definition (after its name) as PostgreSQL's.</summary>
            private void ColumnType(List<Token> tokens, int from)
            {
                int start = Index(tokens, from);
                if (start < 0)
                {
                    return;
                }
                if (start == from)
                {
                    tokens.Insert(start++, new Token(Kind.Space, " "));
                }
                int end = start + 1;
                int next = Index(tokens, end);
                if (next >= 0 && tokens[next].IsSymbol("("))
                {
                    end = Closing(tokens, next) + 1;
                }
                bool isText;
                var type = Type(tokens.GetRange(start, end - start), out isText);
                var name = tokens[start].Value.ToLowerInvariant();
                if (name == "varchar" || name == "char" || name == "text")
                {
                    // SQL Server's non-national text: its columns keep the collation that the catalogue reads as such
                    type += " COLLATE mssql.\"varchar\"";
                }
                tokens.RemoveRange(start, end - start);
                tokens.Insert(start, new Token(Kind.Raw, type));
            }

            private static bool IsCreate(List<Token> tokens)
            {
                var first = Significant(tokens, 0);
                return first != null && (first.IsWord("CREATE") || first.IsWord("DECLARE"));
            }

            private static bool IsCreateOrAlter(List<Token> tokens, int at)
            {
                var previous = Significant(tokens.GetRange(0, at), -1);
                return previous != null && (previous.IsWord("CREATE") || previous.IsWord("TEMP"));
            }

            private static bool IsAlterTable(List<Token> tokens)
            {
                return Significant(tokens, 0)?.IsWord("ALTER") == true && Significant(tokens, 1)?.IsWord("TABLE") == true;
            }

            /// <summary>A T-SQL type (its tokens) as PostgreSQL's.</summary>
            private string Type(List<Token> tokens, out bool isText)
            {
                int at = Index(tokens, 0);
                isText = false;
                if (at < 0)
                {
                    return string.Empty;
                }
                var name = tokens[at].Value.ToLowerInvariant();
                string size = null;
                int open = Index(tokens, at + 1);
                if (open >= 0 && tokens[open].IsSymbol("("))
                {
                    var inside = new StringBuilder();
                    for (int i = open + 1; i < Closing(tokens, open); i++)
                    {
                        inside.Append(tokens[i].Text);
                    }
                    size = inside.ToString().Replace(" ", string.Empty);
                }
                bool max = string.Equals(size, "max", StringComparison.OrdinalIgnoreCase);
                switch (name)
                {
                    case "nvarchar":
                    case "varchar":
                    case "sysname":
                        isText = true;
                        // Without a size, SQL Server's varchar is varchar(1) in a declaration and
                        // varchar(30) in CAST or CONVERT. Here it is an unbounded varchar, so
                        // nothing is cut.
                        return max ? "text" : name == "sysname" ? "varchar(128)" : size == null ? "varchar" : "varchar(" + size + ")";
                    case "nchar":
                    case "char":
                        isText = true;
                        // Without a size, PostgreSQL reads char as char(1), so CAST(x AS char)
                        // keeps one character. SQL Server's CAST keeps up to thirty.
                        return size == null ? "char" : "char(" + size + ")";
                    case "ntext":
                    case "text":
                    case "xml":
                        isText = true;
                        // xml becomes plain text here, so SQL Server's check that a value is
                        // well-formed XML is not made, and XML methods are not available.
                        return "text";
                    case "int":
                    case "integer":
                        return "integer";
                    case "tinyint":
                    case "bit":
                        // SQL Server's bit turns any nonzero value into 1, and tinyint refuses
                        // anything outside 0–255. smallint keeps any value from -32768 to 32767 as
                        // given.
                        return "smallint";
                    case "money":
                        return "numeric(19,4)";
                    case "smallmoney":
                        return "numeric(10,4)";
                    case "float":
                        // A size is ignored here. SQL Server's float(1) to float(24) is a 4-byte
                        // real, but here it is always double precision.
                        return "double precision";
                    case "datetime":
                    case "datetime2":
                    case "smalldatetime":
                        // SQL Server's datetime rounds to 1/300 of a second and smalldatetime to
                        // the minute. timestamp keeps microseconds, so a stored value can differ
                        // from what SQL Server would keep.
                        return "timestamp";
                    case "datetimeoffset":
                        return "timestamptz";
                    case "varbinary":
                    case "binary":
                    case "image":
                        return "bytea";
                    case "uniqueidentifier":
                        return "uuid";
                    case "decimal":
                    case "numeric":
                    case "time":
                        // Without a size, SQL Server's decimal is decimal(18,0), so DECLARE @d
                        // decimal = 1.5 gives 2. PostgreSQL's bare numeric has no fixed scale and
                        // keeps 1.5.
                        return name + (size == null ? string.Empty : "(" + size + ")");
                    default:
                        return name + (size == null ? string.Empty : "(" + size + ")");
                }
            }

            /// <summary>CONVERT's date styles as to_char's formats.</summary>
            private static string DateFormat(string style)
            {
                switch (style)
                {
                    case "101": return "MM/DD/YYYY";
                    case "103": return "DD/MM/YYYY";
                    case "104": return "DD.MM.YYYY";
                    case "105": return "DD-MM-YYYY";
                    case "108": return "HH24:MI:SS";
                    case "112": return "YYYYMMDD";
                    case "23": return "YYYY-MM-DD";
                    case "120": return "YYYY-MM-DD HH24:MI:SS";
                    case "121": return "YYYY-MM-DD HH24:MI:SS.MS";
                    case "126": return "YYYY-MM-DD\"T\"HH24:MI:SS.MS";
                    default: return null;
                }
            }

            /// <summary>
            /// CREATE TABLE's and ALTER TABLE's SQL Server parts: a temporary table (#t), IDENTITY(s, i),
            /// [NON]CLUSTERED, ASC/DESC in a key, ON [PRIMARY], TEXTIMAGE_ON, an index's WITH (…), COLLATE;
            /// ALTER TABLE t ADD a …, b … and ALTER COLUMN c type [NOT] NULL.
            /// </summary>
            private void Ddl(List<Token> tokens)
            {
                var first = Significant(tokens, 0);
                if (first == null || !(first.IsWord("CREATE") || first.IsWord("ALTER") || first.IsWord("DECLARE")))
                {
                    return;
                }
                for (int i = 0; i < tokens.Count; i++)
                {
                    var token = tokens[i];
                    if (token.IsWord("TABLE") && first.IsWord("CREATE") && Significant(tokens, i + 1, true)?.Kind == Kind.Temp && Significant(tokens.GetRange(0, i), -1).IsWord("CREATE"))
                    {
                        // A PostgreSQL temporary table lasts until the session ends. SQL Server
                        // drops a #t that a procedure created when that procedure ends.
                        tokens.Insert(i, new Token(Kind.Raw, "TEMP "));
                        i++;
                    }
                    else if (token.IsWord("IDENTITY"))
                    {
                        int open = Index(tokens, i + 1);
                        int end = open >= 0 && tokens[open].IsSymbol("(") ? Closing(tokens, open) : i;
                        tokens.RemoveRange(i, end - i + 1);
                        // A seed and increment are dropped, so the column starts at 1 and steps by
                        // 1, where IDENTITY(100, 5) would start at 100. BY DEFAULT also takes
                        // explicit values in inserts, which SQL Server refuses unless
                        // IDENTITY_INSERT is ON.
                        tokens.Insert(i, new Token(Kind.Raw, "GENERATED BY DEFAULT AS IDENTITY"));
                    }
                    else if (token.IsWord("CLUSTERED") || token.IsWord("NONCLUSTERED"))
                    {
                        Remove(tokens, i, i);
                        i--;
                    }
                    else if ((token.IsWord("PRIMARY") || token.IsWord("UNIQUE")) && tokens.FindIndex(i, t => t.IsSymbol("(")) > 0)
                    {
                        int open = tokens.FindIndex(i, t => t.IsSymbol("("));
                        int close = Closing(tokens, open);
                        for (int j = close - 1; j > open; j--)
                        {
                            if (tokens[j].IsWord("ASC") || tokens[j].IsWord("DESC"))
                            {
                                Remove(tokens, j, j);
                            }
                        }
                    }
                    else if (token.IsWord("ON") && Significant(tokens, i + 1, true)?.Value.Equals("PRIMARY", StringComparison.OrdinalIgnoreCase) == true || token.IsWord("TEXTIMAGE_ON"))
                    {
                        int end = Index(tokens, i + 1);
                        Remove(tokens, i, end);
                        i--;
                    }
                    else if (token.IsWord("WITH") && Significant(tokens, i + 1, true)?.IsSymbol("(") == true
                             && Significant(tokens, Index(tokens, Index(tokens, Index(tokens, i + 1) + 1) + 1), true)?.IsSymbol("=") == true)
                    {
                        // an index's options (PAD_INDEX = OFF …)
                        Remove(tokens, i, Closing(tokens, Index(tokens, i + 1)));
                        i--;
                    }
                    else if (token.IsWord("COLLATE"))
                    {
                        // A column's own collation is dropped here, so its comparisons and sorting
                        // do not follow the case or accent rules that the named SQL Server
                        // collation sets.
                        Remove(tokens, i, Index(tokens, i + 1));
                        i--;
                    }
                }
                if (!IsAlterTable(tokens))
                {
                    return;
                }
                // ALTER TABLE t ADD a type, b type: each column its own ADD
                int add = tokens.FindIndex(t => t.IsWord("ADD"));
                if (add >= 0 && Significant(tokens, add + 1, true)?.IsWord("CONSTRAINT") == false)
                {
                    int depth = 0;
                    for (int i = add + 1; i < tokens.Count; i++)
                    {
                        depth += tokens[i].IsSymbol("(") ? 1 : tokens[i].IsSymbol(")") ? -1 : 0;
                        if (depth == 0 && tokens[i].IsSymbol(",") && Significant(tokens, i + 1, true)?.IsWord("ADD") == false)
                        {
                            tokens.Insert(i + 1, new Token(Kind.Raw, " ADD"));
                        }
                    }
                }
                // ADD CONSTRAINT name DEFAULT value FOR c: the column's default (PostgreSQL names none)
                int defaultAt = add >= 0 && Significant(tokens, add + 1, true)?.IsWord("CONSTRAINT") == true ? tokens.FindIndex(add, t => t.IsWord("DEFAULT")) : -1;
                int forAt = defaultAt >= 0 ? tokens.FindLastIndex(t => t.IsWord("FOR")) : -1;
                if (forAt > defaultAt)
                {
                    var value = tokens.GetRange(defaultAt + 1, forAt - defaultAt - 1);
                    var target = tokens[Index(tokens, forAt + 1)];
                    tokens.RemoveRange(add, tokens.Count - add);
                    tokens.Add(new Token(Kind.Raw, "ALTER COLUMN "));
                    tokens.Add(target);
                    tokens.Add(new Token(Kind.Raw, " SET DEFAULT"));
                    tokens.AddRange(value);
                }
                // ALTER COLUMN c type [NOT] NULL: its type, then whether it takes NULL
                int alter = tokens.FindIndex(2, t => t.IsWord("ALTER"));
                if (alter >= 0 && Significant(tokens, alter + 1, true)?.IsWord("COLUMN") == true)
                {
                    int column = Index(tokens, Index(tokens, alter + 1) + 1);
                    int type = Index(tokens, column + 1);
                    int notNull = tokens.FindIndex(type, t => t.IsWord("NULL"));
                    // PostgreSQL refuses to retype a column a view reads, also to the type it has: with its type as it is, only whether it takes NULL
                    var name = Chain(tokens, Nth(tokens, 2)).Parts;
                    var table = m_catalog.Table(null, name[name.Count - 1].Value);
                    List<MsSqlCatalog.Column> columns;
                    if (notNull >= 0 && table != null && table.Columns.TryGetValue(tokens[column].Value, out columns)
                        && Canonical(MsSqlCatalog.Pick(columns, c => c.Name, tokens[column].Value).Type) == Canonical(tokens[type].Text))
                    {
                        int not = tokens.FindLastIndex(notNull - 1, t => t.Kind != Kind.Space);
                        int end = not > type && tokens[not].IsWord("NOT") ? not : notNull;
                        tokens.RemoveRange(type, end - type);
                        tokens.Insert(type, new Token(Kind.Raw, end == notNull ? "DROP NOT " : "SET "));
                        return;
                    }
                    // SQL Server's ALTER COLUMN without NULL or NOT NULL makes the column nullable
                    // under its default ANSI settings. PostgreSQL's ALTER COLUMN … TYPE leaves a
                    // NOT NULL in place.
                    tokens.Insert(type, new Token(Kind.Raw, "TYPE "));
                    notNull = tokens.FindIndex(type, t => t.IsWord("NULL"));
                    if (notNull >= 0)
                    {
                        int not = tokens.FindLastIndex(notNull - 1, t => t.Kind != Kind.Space);
                        bool isNot = not > type && tokens[not].IsWord("NOT");
                        int from = Remove(tokens, isNot ? not : notNull, notNull);
                        tokens.InsertRange(from, new[] { new Token(Kind.Raw, ", ALTER COLUMN "), tokens[column], new Token(Kind.Raw, isNot ? " SET NOT NULL" : " DROP NOT NULL") });
                    }
                }
            }

            /// <summary>A PostgreSQL type as format_type writes it or as the rules do (varchar(n), char(n), timestamp), in one form.</summary>
            private static string Canonical(string type)
            {
                return type.ToLowerInvariant().Replace("character varying", "varchar").Replace("character", "char")
                    .Replace("timestamp without time zone", "timestamp").Replace("timestamp with time zone", "timestamptz").Replace(" ", string.Empty);
            }

            /// <summary>SELECT [DISTINCT] TOP n | TOP (n) [PERCENT] … as … LIMIT n at the end of that SELECT's level.</summary>
            private static void Top(List<Token> tokens)
            {
                for (int i = tokens.Count - 1; i >= 0; i--)
                {
                    if (!tokens[i].IsWord("TOP"))
                    {
                        continue;
                    }
                    int count = Index(tokens, i + 1);
                    int last = count;
                    string limit;
                    if (tokens[count].IsSymbol("("))
                    {
                        last = Closing(tokens, count);
                        var inside = new StringBuilder();
                        for (int j = count + 1; j < last; j++)
                        {
                            inside.Append(tokens[j].Text);
                        }
                        limit = inside.ToString().Trim();
                    }
                    else
                    {
                        limit = tokens[count].Text;
                    }
                    int percent = Index(tokens, last + 1);
                    bool isPercent = percent >= 0 && tokens[percent].IsWord("PERCENT");
                    Remove(tokens, i, isPercent ? percent : last);
                    // With PERCENT, TOP is removed and no LIMIT takes its place, so every row is
                    // returned where SQL Server returns that share of them.
                    if (isPercent)
                    {
                        continue;
                    }
                    int depth = 0;
                    int end = tokens.Count;
                    for (int j = i; j < tokens.Count; j++)
                    {
                        depth += tokens[j].IsSymbol("(") ? 1 : tokens[j].IsSymbol(")") ? -1 : 0;
                        if (depth < 0 || depth == 0 && tokens[j].IsSymbol(";"))
                        {
                            end = j;
                            break;
                        }
                    }
                    while (end > i && (tokens[end - 1].Kind == Kind.Space))
                    {
                        end--;
                    }
                    tokens.Insert(end, new Token(Kind.Raw, " LIMIT " + limit));
                }
            }

            /// <summary>Table hints (WITH (NOLOCK, …), (NOLOCK)) and OPTION (…) are left out.</summary>
            private static void Hints(List<Token> tokens)
            {
                for (int i = 0; i < tokens.Count; i++)
                {
                    int open = -1;
                    if (tokens[i].IsWord("WITH") || tokens[i].IsWord("OPTION"))
                    {
                        open = Index(tokens, i + 1);
                    }
                    else if (tokens[i].IsSymbol("(") && Significant(tokens, i + 1, true)?.Kind == Kind.Word && s_hints.Contains(Significant(tokens, i + 1, true).Text))
                    {
                        open = i;
                    }
                    if (open < 0 || !tokens[open].IsSymbol("("))
                    {
                        continue;
                    }
                    var word = Significant(tokens, open + 1, true);
                    if (word != null && (tokens[i].IsWord("OPTION") || s_hints.Contains(word.Text) || word.IsWord("INDEX")))
                    {
                        int from = i;
                        while (from > 0 && tokens[from - 1].Kind == Kind.Space)
                        {
                            from--;
                        }
                        tokens.RemoveRange(from, Closing(tokens, open) - from + 1);
                        i = from - 1;
                    }
                }
            }

            /// <summary>SELECT … INTO #t FROM … as CREATE TEMP TABLE "#t" AS SELECT … FROM ….</summary>
            private static void SelectInto(List<Token> tokens)
            {
                var first = Significant(tokens, 0);
                if (first == null || !first.IsWord("SELECT"))
                {
                    return;
                }
                int depth = 0;
                for (int i = 0; i < tokens.Count; i++)
                {
                    depth += tokens[i].IsSymbol("(") ? 1 : tokens[i].IsSymbol(")") ? -1 : 0;
                    if (depth == 0 && tokens[i].IsWord("INTO") && Significant(tokens, i + 1, true)?.Kind == Kind.Temp)
                    {
                        int name = Index(tokens, i + 1);
                        var table = tokens[name];
                        Remove(tokens, i, name);
                        tokens.Insert(tokens.IndexOf(first), new Token(Kind.Raw, "CREATE TEMP TABLE "));
                        tokens.Insert(tokens.IndexOf(first), table);
                        tokens.Insert(tokens.IndexOf(first), new Token(Kind.Raw, " AS "));
                        return;
                    }
                }
            }

            #endregion

            #region Names

            /// <summary>A name of one or more parts (a.b.c, a..c) starting at a token.</summary>
            private sealed class NameChain
            {
                internal readonly List<Token> Parts = new List<Token>();
                internal readonly List<int> Indexes = new List<int>();
                internal int End;
            }

            /// <summary>
            /// INSERT INTO t (…) VALUES (…) without t's key InternalKey, where the company keeps the key's sequence t_S:
            /// a product table the update tool made as HANA's, whose inserts name the sequence, and whose key SQL
            /// Server's IDENTITY gives; the key takes the sequence's next value (which @@IDENTITY then reads).
            /// </summary>
            private void Identity(List<Token> tokens)
            {
                int at = Index(tokens, 0);
                if (at < 0 || !tokens[at].IsWord("INSERT"))
                {
                    return;
                }
                at = Index(tokens, at + 1);
                if (at >= 0 && tokens[at].IsWord("INTO"))
                {
                    at = Index(tokens, at + 1);
                }
                if (at < 0 || !tokens[at].IsName)
                {
                    return;
                }
                var chain = Chain(tokens, at);
                var table = m_catalog.Table(null, chain.Parts[chain.Parts.Count - 1].Value);
                var sequence = table == null ? null : m_catalog.Table(null, table.Name + "_S");
                int open = Index(tokens, chain.End);
                if (sequence == null || !table.Columns.ContainsKey("InternalKey") || open < 0 || !tokens[open].IsSymbol("("))
                {
                    return;
                }
                int close = Closing(tokens, open);
                int values = Index(tokens, close + 1);
                int row = values < 0 ? -1 : Index(tokens, values + 1);
                if (tokens.GetRange(open, close - open).Exists(t => t.IsName && string.Equals(t.Value, "InternalKey", StringComparison.OrdinalIgnoreCase))
                    || values < 0 || !tokens[values].IsWord("VALUES") || row < 0 || !tokens[row].IsSymbol("("))
                {
                    return;
                }
                tokens.Insert(row + 1, new Token(Kind.Raw, "nextval('" + Quote(sequence.Name).Replace("'", "''") + "'), "));
                tokens.Insert(open + 1, new Token(Kind.Raw, Quote("InternalKey") + ", "));
            }

            private static NameChain Chain(List<Token> tokens, int at)
            {
                var chain = new NameChain();
                int i = at;
                while (true)
                {
                    if (i < tokens.Count && tokens[i].IsName)
                    {
                        chain.Parts.Add(tokens[i]);
                        chain.Indexes.Add(i);
                        i++;
                    }
                    else if (chain.Parts.Count > 0 && i > at && tokens[i - 1].IsSymbol("."))
                    {
                        // a..b: the default schema between the dots
                        chain.Parts.Add(new Token(Kind.Word, string.Empty));
                        chain.Indexes.Add(-1);
                    }
                    if (i < tokens.Count && tokens[i].IsSymbol("."))
                    {
                        i++;
                        continue;
                    }
                    break;
                }
                chain.End = i;
                return chain;
            }

            /// <summary>A name as PostgreSQL is to read it: quoted in the case given.</summary>
            private static string Quote(string name)
            {
                return "\"" + name.Replace("\"", "\"\"") + "\"";
            }

            private static string Qualified(string schema, string name)
            {
                // schema mssql's names are all in lower case and written unquoted
                return schema == "mssql" ? "mssql." + name : (schema == null ? string.Empty : Quote(schema) + ".") + Quote(name);
            }

            private void Define(Token name)
            {
                if (name.Kind == Kind.Quoted || name.Kind == Kind.Word && !s_keywords.Contains(name.Text))
                {
                    if (!m_defined.ContainsKey(name.Value))
                    {
                        m_defined[name.Value] = name.Value;
                    }
                }
            }

            /// <summary>
            /// Names of tables, views, columns and aliases in their real case: first the statement's tables (and their
            /// aliases), then every other name against their columns, the names the batch defines, else as written.
            /// </summary>
            private void Names(List<Token> tokens)
            {
                m_columnAliases.Clear();
                // the parenthesis each token stands in (-1: none), so that a column is looked for in its own query first
                var enclosing = new int[tokens.Count];
                var stack = new Stack<int>();
                for (int i = 0; i < tokens.Count; i++)
                {
                    if (tokens[i].IsSymbol(")") && stack.Count > 0)
                    {
                        stack.Pop();
                    }
                    enclosing[i] = stack.Count > 0 ? stack.Peek() : -1;
                    if (tokens[i].IsSymbol("("))
                    {
                        stack.Push(i);
                    }
                }
                var scopes = new List<KeyValuePair<int, MsSqlCatalog.Relation>>();
                Func<int, List<MsSqlCatalog.Relation>> inScope = at =>
                {
                    var found = new List<MsSqlCatalog.Relation>();
                    for (int level = enclosing[at]; ; level = enclosing[level])
                    {
                        foreach (var scope in scopes)
                        {
                            if (scope.Key == level)
                            {
                                found.Add(scope.Value);
                            }
                        }
                        if (level < 0)
                        {
                            return found;
                        }
                    }
                };
                var relations = new List<MsSqlCatalog.Relation>();
                var aliases = new Dictionary<string, MsSqlCatalog.Relation>(StringComparer.OrdinalIgnoreCase);
                var done = new HashSet<int>();
                // table positions
                for (int i = 0; i < tokens.Count; i++)
                {
                    var token = tokens[i];
                    if (!(token.IsWord("FROM") || token.IsWord("JOIN") || token.IsWord("INTO") || token.IsWord("UPDATE") || token.IsWord("TABLE")
                          || token.IsWord("REFERENCES") || token.IsWord("EXISTS") && false || token.IsSymbol(",") && InFrom(tokens, i)
                          || token.IsWord("DELETE") || token.IsWord("INSERT") || token.IsWord("VIEW") || token.IsWord("TRUNCATE") || token.IsWord("PROCEDURE")))
                    {
                        continue;
                    }
                    int at = Index(tokens, i + 1);
                    if (at < 0 || !tokens[at].IsName || tokens[at].Kind == Kind.Word && s_keywords.Contains(tokens[at].Text))
                    {
                        continue;
                    }
                    var chain = Chain(tokens, at);
                    if (chain.End < tokens.Count && Significant(tokens, chain.End, true)?.IsSymbol("(") == true && !(token.IsWord("INTO") || token.IsWord("TABLE") || token.IsWord("REFERENCES") || token.IsWord("INSERT")))
                    {
                        continue;
                    }
                    var relation = Relation(chain, tokens, true);
                    foreach (var index in chain.Indexes)
                    {
                        done.Add(index);
                    }
                    if (relation != null)
                    {
                        relations.Add(relation);
                        scopes.Add(new KeyValuePair<int, MsSqlCatalog.Relation>(enclosing[at], relation));
                        aliases[relation.Name] = relation;
                    }
                    // alias: [AS] name
                    int next = Index(tokens, chain.End);
                    if (next >= 0 && tokens[next].IsWord("AS"))
                    {
                        next = Index(tokens, next + 1);
                    }
                    if (next >= 0 && tokens[next].IsName && !(tokens[next].Kind == Kind.Word && s_keywords.Contains(tokens[next].Text)) && !(Significant(tokens, next + 1, true)?.IsSymbol(".") == true))
                    {
                        if (relation != null)
                        {
                            aliases[tokens[next].Value] = relation;
                        }
                        Unknown(tokens[next]);
                        done.Add(next);
                    }
                }
                // other names
                for (int i = 0; i < tokens.Count; i++)
                {
                    var token = tokens[i];
                    if (token.Kind == Kind.String && i > 0 && Significant(tokens.GetRange(0, i), -1)?.IsWord("AS") == true)
                    {
                        // a column alias written as a literal (AS 'name')
                        token.Text = Quote(token.Value);
                        m_columnAliases[token.Value] = token.Text;
                        continue;
                    }
                    if (done.Contains(i) || !token.IsName || token.Kind == Kind.Word && s_keywords.Contains(token.Text))
                    {
                        continue;
                    }
                    if (i > 0 && Significant(tokens.GetRange(0, i), -1)?.IsSymbol(".") == true)
                    {
                        continue;
                    }
                    var chain = Chain(tokens, i);
                    var after = Significant(tokens, chain.End, true);
                    if (after != null && after.IsSymbol("("))
                    {
                        continue;
                    }
                    // a column alias: AS name
                    var before = Significant(tokens.GetRange(0, i), -1);
                    if (before != null && before.IsWord("AS") && chain.Parts.Count == 1)
                    {
                        // a column's alias keeps its case (the result's column name), as does the name it sorts by
                        string defined;
                        token.Text = Quote(m_defined.TryGetValue(token.Value, out defined) ? defined : token.Value);
                        m_columnAliases[token.Value] = token.Text;
                        continue;
                    }
                    if (token.Kind == Kind.Temp)
                    {
                        token.Text = Quote(token.Text.ToLowerInvariant());
                        continue;
                    }
                    if (chain.Parts.Count >= 2)
                    {
                        // qualifier.column, or schema.table
                        var qualifier = chain.Parts[chain.Parts.Count - 2];
                        MsSqlCatalog.Relation relation;
                        if (chain.Parts.Count == 2 && aliases.TryGetValue(qualifier.Value, out relation))
                        {
                            if (string.Equals(qualifier.Value, relation.Name, StringComparison.OrdinalIgnoreCase))
                            {
                                qualifier.Text = Qualified(relation.Schema, relation.Name);
                            }
                            else
                            {
                                Unknown(qualifier);
                            }
                            Column(chain.Parts[1], new List<MsSqlCatalog.Relation> { relation }, relations);
                        }
                        else if ((relation = Relation(chain, tokens, false)) != null)
                        {
                            // schema.table outside FROM (a qualifier of a column is taken above)
                        }
                        else
                        {
                            // the alias of a derived table or a table the database lacks: its columns as written
                            Unknown(qualifier);
                            Unknown(chain.Parts[chain.Parts.Count - 1]);
                        }
                        i = chain.End - 1;
                        continue;
                    }
                    Column(token, inScope(i), relations);
                }
            }

            /// <summary>UPDATE t SET t.c = … becomes UPDATE t SET c = …: PostgreSQL takes no table name on a SET target.</summary>
            private static void SetTargets(List<Token> tokens)
            {
                int update = Index(tokens, 0);
                int target = update < 0 || !tokens[update].IsWord("UPDATE") ? -1 : Index(tokens, update + 1);
                if (target < 0 || !tokens[target].IsName)
                {
                    return;
                }
                int depth = 0;
                bool set = false;
                for (int i = target + 1; i < tokens.Count && !(depth == 0 && (tokens[i].IsWord("FROM") || tokens[i].IsWord("WHERE"))); i++)
                {
                    depth += tokens[i].IsSymbol("(") ? 1 : tokens[i].IsSymbol(")") ? -1 : 0;
                    if (depth != 0 || !(tokens[i].IsWord("SET") || set && tokens[i].IsSymbol(",")))
                    {
                        continue;
                    }
                    set = true;
                    int name = Index(tokens, i + 1);
                    int dot = name < 0 ? -1 : Index(tokens, name + 1);
                    if (dot >= 0 && tokens[dot].IsSymbol(".") && tokens[name].IsName && string.Equals(tokens[name].Value, tokens[target].Value, StringComparison.OrdinalIgnoreCase))
                    {
                        tokens.RemoveRange(name, dot - name + 1);
                    }
                }
            }

            /// <summary>True when a comma separates tables of a FROM clause.</summary>
            private static bool InFrom(List<Token> tokens, int at)
            {
                int depth = 0;
                for (int i = at - 1; i >= 0; i--)
                {
                    var token = tokens[i];
                    depth += token.IsSymbol(")") ? 1 : token.IsSymbol("(") ? -1 : 0;
                    if (depth < 0)
                    {
                        return false;
                    }
                    if (depth > 0 || token.Kind != Kind.Word)
                    {
                        continue;
                    }
                    if (token.IsWord("FROM"))
                    {
                        return true;
                    }
                    if (token.IsWord("SELECT") || token.IsWord("WHERE") || token.IsWord("ON") || token.IsWord("SET") || token.IsWord("BY") || token.IsWord("VALUES") || token.IsWord("HAVING"))
                    {
                        return false;
                    }
                }
                return false;
            }

            /// <summary>A name the database does not have (an alias …): as written, an unquoted one quoted as the batch quotes it.</summary>
            private void Unknown(Token name)
            {
                string defined;
                if (name.Kind == Kind.Quoted)
                {
                    name.Text = Quote(name.Value);
                }
                else if (name.Kind == Kind.Word && m_defined.TryGetValue(name.Value, out defined))
                {
                    name.Text = Quote(defined);
                }
            }

            /// <summary>
            /// The table or view a name names, its text set: dbo and this database as qualifiers left out, sys.x and
            /// the old catalogue views (sysobjects …) as mssql.x, INFORMATION_SCHEMA.X as "INFORMATION_SCHEMA"."X";
            /// a name the database lacks is written as given (quoted), the batch's temporary tables (#t) and table
            /// variables (@t) in lower case.
            /// </summary>
            private MsSqlCatalog.Relation Relation(NameChain chain, List<Token> tokens, bool tablePosition)
            {
                var parts = chain.Parts;
                var last = parts[parts.Count - 1];
                string schema = parts.Count >= 2 ? parts[parts.Count - 2].Value : null;
                string database = parts.Count >= 3 ? parts[parts.Count - 3].Value : null;
                if (database != null && !string.Equals(database, m_catalog.Database, StringComparison.OrdinalIgnoreCase) && database != "master")
                {
                    return null;
                }
                MsSqlCatalog.Relation relation = null;
                string text = null;
                if (last.Kind == Kind.Temp || last.Kind == Kind.Variable)
                {
                    text = Quote(last.Text.ToLowerInvariant());
                }
                else if (schema == null || schema.Length == 0 || string.Equals(schema, "dbo", StringComparison.OrdinalIgnoreCase))
                {
                    relation = m_catalog.Table(null, last.Value);
                    if (relation == null && last.Value.StartsWith("sys", StringComparison.OrdinalIgnoreCase))
                    {
                        relation = m_catalog.Table("mssql", last.Value);
                    }
                    if (relation == null && !tablePosition)
                    {
                        return null;
                    }
                }
                else if (string.Equals(schema, "sys", StringComparison.OrdinalIgnoreCase))
                {
                    relation = m_catalog.Table("mssql", last.Value);
                    text = relation == null ? "mssql." + Quote(last.Value.ToLowerInvariant()) : null;
                }
                else if (string.Equals(schema, "INFORMATION_SCHEMA", StringComparison.OrdinalIgnoreCase))
                {
                    relation = m_catalog.Table("INFORMATION_SCHEMA", last.Value);
                    text = relation == null ? "\"INFORMATION_SCHEMA\"." + Quote(last.Value.ToUpperInvariant()) : null;
                }
                else if (!tablePosition)
                {
                    return null;
                }
                if (relation != null)
                {
                    text = Qualified(relation.Schema, relation.Name);
                }
                else if (text == null)
                {
                    string defined;
                    text = Quote(m_defined.TryGetValue(last.Value, out defined) ? defined : last.Value);
                    Define(last);
                }
                // the whole chain becomes one token's text
                int first = chain.Indexes[0] >= 0 ? chain.Indexes[0] : -1;
                for (int i = 0; i < parts.Count; i++)
                {
                    parts[i].Text = string.Empty;
                }
                int lastIndex = chain.Indexes[chain.Indexes.Count - 1];
                for (int i = first + 1; i < lastIndex; i++)
                {
                    if (tokens[i].IsSymbol("."))
                    {
                        tokens[i].Text = string.Empty;
                    }
                }
                last.Text = text;
                return relation;
            }

            /// <summary>A column name in its real case: of the given tables first, then of the statement's, then as the batch defined it.</summary>
            private void Column(Token name, List<MsSqlCatalog.Relation> relations, List<MsSqlCatalog.Relation> statement)
            {
                if (name.Kind == Kind.Variable || name.Kind == Kind.Temp)
                {
                    return;
                }
                foreach (var list in new[] { relations, statement })
                {
                    foreach (var relation in list)
                    {
                        List<MsSqlCatalog.Column> columns;
                        if (relation.Columns.TryGetValue(name.Value, out columns))
                        {
                            var column = MsSqlCatalog.Pick(columns, c => c.Name, name.Value);
                            name.Text = Quote(column.Name);
                            name.IsText = column.IsText;
                            return;
                        }
                    }
                }
                string alias;
                if (m_columnAliases.TryGetValue(name.Value, out alias))
                {
                    name.Text = alias;
                    return;
                }
                Unknown(name);
            }

            #endregion

            #region Functions and operators

            /// <summary>
            /// Functions: ISNULL as COALESCE; SQL Server's functions
            /// that schema mssql holds (OBJECT_ID, LEN, GETDATE …) and the database's own ones by their real names.
            /// </summary>
            private void Functions(List<Token> tokens)
            {
                for (int i = 0; i < tokens.Count; i++)
                {
                    var token = tokens[i];
                    if (!token.IsName || token.Kind == Kind.Temp)
                    {
                        continue;
                    }
                    var chain = Chain(tokens, i);
                    var open = Significant(tokens, chain.End, true);
                    if (open == null || !open.IsSymbol("(") || token.Kind == Kind.Word && s_keywords.Contains(token.Text) && chain.Parts.Count == 1)
                    {
                        i = chain.End - 1;
                        continue;
                    }
                    var name = chain.Parts[chain.Parts.Count - 1];
                    string schema = chain.Parts.Count >= 2 ? chain.Parts[chain.Parts.Count - 2].Value : null;
                    if (schema != null && !string.Equals(schema, "dbo", StringComparison.OrdinalIgnoreCase) && schema.Length > 0)
                    {
                        i = chain.End - 1;
                        continue;
                    }
                    var upper = name.Value.ToUpperInvariant();
                    if (upper == "ISNULL" && chain.Parts.Count == 1)
                    {
                        // SQL Server's ISNULL takes the type of its first argument and cuts the
                        // replacement to it; ISNULL(@c, 'abcdef') with @c char(2) gives 'ab'.
                        // COALESCE takes a type common to all arguments and keeps 'abcdef'.
                        name.Text = "COALESCE";
                        int openAt = Index(tokens, chain.End);
                        var arguments = Arguments(tokens, openAt);
                        name.IsText = arguments.Count > 0 && IsText(arguments[0]);
                        continue;
                    }
                    var routine = m_catalog.Function("mssql", name.Value);
                    if (routine == null || schema != null)
                    {
                        routine = m_catalog.Function(null, name.Value) ?? (schema != null ? null : routine);
                    }
                    if (routine != null)
                    {
                        foreach (var part in chain.Parts)
                        {
                            part.Text = string.Empty;
                        }
                        for (int j = chain.Indexes[0] + 1; j < chain.End; j++)
                        {
                            if (tokens[j].IsSymbol("."))
                            {
                                tokens[j].Text = string.Empty;
                            }
                        }
                        name.Text = Qualified(routine.Schema, routine.Name);
                        name.IsText = routine.ReturnsText;
                    }
                    else
                    {
                        name.IsText = s_textFunctions.Contains(name.Value);
                    }
                    i = chain.End - 1;
                }
            }

            /// <summary>True when an expression gives text: a literal, a text column or variable, a function or cast that gives text.</summary>
            private bool IsText(List<Token> expression)
            {
                int at = Index(expression, 0);
                if (at < 0)
                {
                    return false;
                }
                var token = expression[at];
                if (token.IsSymbol("("))
                {
                    int close = Closing(expression, at);
                    return IsText(expression.GetRange(at + 1, close - at - 1)) || expression.GetRange(at, close - at).Exists(t => t.IsSymbol("||"));
                }
                if (token.IsWord("CASE"))
                {
                    int then = expression.FindIndex(at, t => t.IsWord("THEN"));
                    return then >= 0 && Significant(expression, then + 1, true)?.IsText == true;
                }
                if (token.Kind == Kind.Variable)
                {
                    bool isText;
                    return m_variables.TryGetValue(token.Text, out isText) && isText;
                }
                // the last part of a qualified name
                int i = at;
                while (i + 2 < expression.Count && expression[i + 1].IsSymbol(".") && expression[i + 2].IsName)
                {
                    i += 2;
                }
                return expression[i].IsText;
            }

            /// <summary>+ between operands of which one is text: PostgreSQL's ||.</summary>
            private void Concatenation(List<Token> tokens, int from, int to)
            {
                var operands = new List<List<Token>>();
                var plus = new List<Token>();
                var current = new List<Token>();
                for (int i = from; i <= to; i++)
                {
                    var token = i < to ? tokens[i] : null;
                    if (token != null && token.IsSymbol("("))
                    {
                        int close = Closing(tokens, i);
                        Concatenation(tokens, i + 1, close);
                        current.AddRange(tokens.GetRange(i, close - i + 1));
                        i = close;
                        continue;
                    }
                    if (token != null && token.IsSymbol("+"))
                    {
                        operands.Add(current);
                        plus.Add(token);
                        current = new List<Token>();
                        continue;
                    }
                    if (token == null || token.Kind == Kind.Symbol && !(token.IsSymbol(".") || token.IsSymbol("*") || token.IsSymbol("/") || token.IsSymbol("%") || token.IsSymbol("-") || token.IsSymbol("||"))
                        || token.Kind == Kind.Word && s_keywords.Contains(token.Text) && !token.IsWord("CASE") && !token.IsWord("END") && !token.IsWord("WHEN") && !token.IsWord("THEN") && !token.IsWord("ELSE") && !token.IsWord("NULL")
                        || token.IsWord("WHEN") || token.IsWord("THEN") || token.IsWord("ELSE") || token.IsWord("END") && !current.Exists(t => t.IsWord("CASE")))
                    {
                        operands.Add(current);
                        if (plus.Count > 0 && operands.Exists(IsText))
                        {
                            foreach (var symbol in plus)
                            {
                                symbol.Text = "||";
                            }
                        }
                        operands.Clear();
                        plus.Clear();
                        current = new List<Token>();
                        if (token != null && token.IsWord("CASE"))
                        {
                            current.Add(token);
                        }
                        continue;
                    }
                    current.Add(token);
                    if (token.IsWord("CASE"))
                    {
                        // a CASE is one operand: up to its END
                        int depth = 1;
                        for (i++; i < to && depth > 0; i++)
                        {
                            depth += tokens[i].IsWord("CASE") ? 1 : tokens[i].IsWord("END") ? -1 : 0;
                            current.Add(tokens[i]);
                        }
                        Concatenation(tokens, tokens.IndexOf(token) + 1, i - 1);
                        i--;
                    }
                }
            }

            #endregion
        }

        #endregion

        #region Token helpers

        /// <summary>The index of the next significant token at or after from, or -1.</summary>
        private static int Index(List<Token> tokens, int from)
        {
            for (int i = Math.Max(from, 0); i < tokens.Count; i++)
            {
                if (tokens[i].Kind != Kind.Space && tokens[i].Kind != Kind.Comment && tokens[i].Text.Length > 0)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>The index of the n-th significant token, or -1.</summary>
        private static int Nth(List<Token> tokens, int n)
        {
            for (int i = 0; i < tokens.Count; i++)
            {
                if (tokens[i].Kind != Kind.Space && tokens[i].Kind != Kind.Comment && tokens[i].Text.Length > 0 && n-- == 0)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>The n-th significant token (n = -1: the last), or, with fromIndex, the next one at or after index n.</summary>
        private static Token Significant(List<Token> tokens, int n, bool fromIndex = false)
        {
            if (fromIndex)
            {
                int at = Index(tokens, n);
                return at < 0 ? null : tokens[at];
            }
            if (n < 0)
            {
                for (int i = tokens.Count - 1; i >= 0; i--)
                {
                    if (tokens[i].Kind != Kind.Space && tokens[i].Kind != Kind.Comment && tokens[i].Text.Length > 0)
                    {
                        return tokens[i];
                    }
                }
                return null;
            }
            foreach (var token in tokens)
            {
                if (token.Kind != Kind.Space && token.Kind != Kind.Comment && token.Text.Length > 0 && n-- == 0)
                {
                    return token;
                }
            }
            return null;
        }

        /// <summary>The closing parenthesis of the one at open (or the last token).</summary>
        private static int Closing(List<Token> tokens, int open)
        {
            int depth = 0;
            for (int i = open; i < tokens.Count; i++)
            {
                depth += tokens[i].IsSymbol("(") ? 1 : tokens[i].IsSymbol(")") ? -1 : 0;
                if (depth == 0)
                {
                    return i;
                }
            }
            return tokens.Count - 1;
        }

        /// <summary>The comma-separated parts inside the parentheses opening at open (or, when open is no '(', after it to the end).</summary>
        private static List<List<Token>> Arguments(List<Token> tokens, int open)
        {
            var parts = new List<List<Token>>();
            bool parenthesized = open >= 0 && open < tokens.Count && tokens[open].IsSymbol("(");
            int end = parenthesized ? Closing(tokens, open) : tokens.Count;
            var current = new List<Token>();
            int depth = 0;
            for (int i = open + 1; i < end; i++)
            {
                var token = tokens[i];
                depth += token.IsSymbol("(") ? 1 : token.IsSymbol(")") ? -1 : 0;
                if (depth == 0 && token.IsSymbol(","))
                {
                    parts.Add(current);
                    current = new List<Token>();
                    continue;
                }
                current.Add(token);
            }
            parts.Add(current);
            return parts;
        }

        /// <summary>Removes the tokens from one index to another (both included) with the spaces before them; gives where they stood.</summary>
        private static int Remove(List<Token> tokens, int from, int to)
        {
            while (from > 0 && tokens[from - 1].Kind == Kind.Space)
            {
                from--;
            }
            tokens.RemoveRange(from, to - from + 1);
            return from;
        }

        #endregion
    }
}
