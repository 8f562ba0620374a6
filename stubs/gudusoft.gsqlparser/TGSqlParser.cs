// Stand-in for the SQL parser library gudusoft.gsqlparser, of which the support tool uses only the
// token list: TGSqlParser splits the SQL text into statements (at ';') and each statement into
// source tokens (white space, line breaks, comments, quoted strings, numbers, keywords,
// identifiers, symbols). parse() reports an unterminated string, quoted name or comment and
// unbalanced parentheses; there is no grammar check beyond that. Each identifier gets the kind of
// object it names from its place: a variable (@name), a table after FROM, JOIN, UPDATE or INTO
// (and after a comma of a FROM list) as dotConstraint, a qualifier before a dot as table, a name
// after a dot as column, any other name as table; aliases and schema names get notAnObject.
using System;
using System.Collections.Generic;
using System.Text;

namespace gudusoft.gsqlparser
{
    public enum EDbVendor { dbvmssql, dbvoracle, dbvmysql, dbvhana }

    public enum ETokenType
    {
        ttwhitespace, ttreturn, ttsimplecomment, ttbracketedcomment, ttsemicolon, ttidentifier, ttidentifierchain,
        ttdoublequotedstring, ttsinglequotedstring, ttkeyword, ttnumber, ttsymbol
    }

    public enum EDbObjectType { notAnObject, table, column, variable, dotConstraint }

    public class TSourceToken
    {
        internal TSourceTokenList List;
        internal int Index;

        public TSourceToken(string text, ETokenType type)
        {
            this.astext = text;
            this.tokentype = type;
            this.DbObjType = EDbObjectType.notAnObject;
        }

        public string astext { get; }

        public ETokenType tokentype { get; }

        public EDbObjectType DbObjType { get; internal set; }

        /// <summary>
        /// The text without its quotes: "Name", [Name] and 'text' give Name and text.
        /// </summary>
        public string toUnQuotedString()
        {
            string s = this.astext;
            if (s.Length >= 2 && ((s[0] == '"' && s[s.Length - 1] == '"') || (s[0] == '[' && s[s.Length - 1] == ']')))
                return s.Substring(1, s.Length - 2).Replace("\"\"", "\"").Replace("]]", "]");
            if (s.Length >= 2 && s[0] == '\'' && s[s.Length - 1] == '\'')
                return s.Substring(1, s.Length - 2).Replace("''", "'");
            return s;
        }

        /// <summary>
        /// The next token of the statement that is no white space, line break or comment; null at
        /// its end.
        /// </summary>
        public TSourceToken nextSolidToken()
        {
            for (int i = this.Index + 1; i < this.List.Count; i++)
            {
                if (this.List[i].IsSolid)
                    return this.List[i];
            }
            return null;
        }

        internal bool IsSolid
        {
            get
            {
                return this.tokentype != ETokenType.ttwhitespace && this.tokentype != ETokenType.ttreturn &&
                       this.tokentype != ETokenType.ttsimplecomment && this.tokentype != ETokenType.ttbracketedcomment;
            }
        }

        internal bool IsName
        {
            get
            {
                return this.tokentype == ETokenType.ttidentifier || this.tokentype == ETokenType.ttdoublequotedstring;
            }
        }

        public override string ToString()
        {
            return this.astext;
        }
    }

    public class TSourceTokenList
    {
        private readonly List<TSourceToken> m_tokens = new List<TSourceToken>();

        public int Count
        {
            get { return m_tokens.Count; }
        }

        public TSourceToken this[int index]
        {
            get { return m_tokens[index]; }
        }

        internal void Add(TSourceToken token)
        {
            token.List = this;
            token.Index = m_tokens.Count;
            m_tokens.Add(token);
        }
    }

    public class TCustomSqlStatement
    {
        public TCustomSqlStatement()
        {
            this.sourcetokenlist = new TSourceTokenList();
        }

        public TSourceTokenList sourcetokenlist { get; }
    }

    public class TStatementList
    {
        private readonly List<TCustomSqlStatement> m_statements = new List<TCustomSqlStatement>();

        public int Count
        {
            get { return m_statements.Count; }
        }

        public TCustomSqlStatement this[int index]
        {
            get { return m_statements[index]; }
        }

        internal void Add(TCustomSqlStatement statement)
        {
            m_statements.Add(statement);
        }
    }

    public class TGSqlParser
    {
        /// <summary>
        /// Only these words become ttkeyword; any other reserved word, such as TRUNCATE or MERGE,
        /// comes out as ttidentifier and then gets an object type, where the real library knows
        /// these as keywords.
        /// </summary>
        private static readonly HashSet<string> s_keywords = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "ADD", "ALL", "ALTER", "AND", "ANY", "AS", "ASC", "BEGIN", "BETWEEN", "BY", "CASE", "CAST", "CONVERT", "CREATE", "CROSS",
            "DECLARE", "DEFAULT", "DELETE", "DESC", "DISTINCT", "DROP", "ELSE", "END", "EXEC", "EXECUTE", "EXISTS", "FOR", "FROM",
            "FULL", "GROUP", "HAVING", "IF", "IN", "INNER", "INSERT", "INTO", "IS", "JOIN", "LEFT", "LIKE", "NOT", "NULL", "ON",
            "OR", "ORDER", "OUTER", "OVER", "PARTITION", "PERCENT", "RIGHT", "SELECT", "SET", "TABLE", "THEN", "TOP", "UNION",
            "UPDATE", "VALUES", "VIEW", "WHEN", "WHERE", "WITH"
        };

        /// <summary>
        /// Keywords after which a table name stands.
        /// </summary>
        private static readonly HashSet<string> s_tableStarters = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "FROM", "JOIN", "UPDATE", "INTO" };

        /// <summary>
        /// Keywords that end a FROM list.
        /// </summary>
        private static readonly HashSet<string> s_fromEnders = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "WHERE", "GROUP", "ORDER", "HAVING", "UNION", "SET", "SELECT", "VALUES"
        };

        public TGSqlParser(EDbVendor vendor)
        {
            // The vendor is stored but never read, so every vendor gets T-SQL style tokens
            // ([name], @variables), unlike the real library, which parses with the grammar of the
            // chosen vendor.
            this.DbVendor = vendor;
            this.sqlstatements = new TStatementList();
        }

        public EDbVendor DbVendor { get; }

        public string sqltext { get; set; }

        public TStatementList sqlstatements { get; private set; }

        public string Errormessage { get; private set; }

        /// <summary>
        /// 0 when the text could be split into tokens, else 1 with the reason in Errormessage.
        /// </summary>
        public int parse()
        {
            this.sqlstatements = new TStatementList();
            this.Errormessage = string.Empty;
            List<TSourceToken> tokens;
            try
            {
                tokens = Tokenize(this.sqltext ?? string.Empty);
            }
            catch (FormatException ex)
            {
                this.Errormessage = ex.Message;
                return 1;
            }

            int depth = 0;
            var statement = new TCustomSqlStatement();
            foreach (TSourceToken token in tokens)
            {
                if (token.astext == "(")
                    depth++;
                else if (token.astext == ")" && --depth < 0)
                {
                    this.Errormessage = "syntax error: ')' without '('";
                    return 1;
                }
                statement.sourcetokenlist.Add(token);
                // Statements end only at ';'. So "SELECT 1 SELECT 2" stays one statement, and a
                // ';' inside BEGIN ... END cuts the block apart, whereas the real library finds
                // statement boundaries from the grammar.
                if (token.tokentype == ETokenType.ttsemicolon)
                {
                    this.sqlstatements.Add(statement);
                    statement = new TCustomSqlStatement();
                }
            }
            if (depth > 0)
            {
                this.Errormessage = "syntax error: '(' without ')'";
                return 1;
            }
            if (statement.sourcetokenlist.Count > 0)
                this.sqlstatements.Add(statement);
            for (int i = 0; i < this.sqlstatements.Count; i++)
                SetObjectTypes(this.sqlstatements[i].sourcetokenlist);
            return 0;
        }

        private static List<TSourceToken> Tokenize(string sql)
        {
            var tokens = new List<TSourceToken>();
            int i = 0;
            while (i < sql.Length)
            {
                char c = sql[i];
                int start = i;
                ETokenType type;
                if (c == '\r' || c == '\n')
                {
                    i += c == '\r' && i + 1 < sql.Length && sql[i + 1] == '\n' ? 2 : 1;
                    type = ETokenType.ttreturn;
                }
                else if (char.IsWhiteSpace(c))
                {
                    while (i < sql.Length && char.IsWhiteSpace(sql[i]) && sql[i] != '\r' && sql[i] != '\n')
                        i++;
                    type = ETokenType.ttwhitespace;
                }
                else if (c == '-' && i + 1 < sql.Length && sql[i + 1] == '-')
                {
                    while (i < sql.Length && sql[i] != '\r' && sql[i] != '\n')
                        i++;
                    type = ETokenType.ttsimplecomment;
                }
                else if (c == '/' && i + 1 < sql.Length && sql[i + 1] == '*')
                {
                    int end = sql.IndexOf("*/", i + 2, StringComparison.Ordinal);
                    if (end < 0)
                        throw new FormatException("syntax error: comment not closed");
                    i = end + 2;
                    type = ETokenType.ttbracketedcomment;
                }
                else if (c == '\'' || c == '"' || c == '[')
                {
                    char close = c == '[' ? ']' : c;
                    i++;
                    while (true)
                    {
                        if (i >= sql.Length)
                            throw new FormatException("syntax error: " + (c == '\'' ? "string" : "quoted name") + " not closed");
                        if (sql[i] == close)
                        {
                            // A doubled closing character stands for itself.
                            if (i + 1 < sql.Length && sql[i + 1] == close)
                            {
                                i += 2;
                                continue;
                            }
                            i++;
                            break;
                        }
                        i++;
                    }
                    type = c == '\'' ? ETokenType.ttsinglequotedstring : ETokenType.ttdoublequotedstring;
                }
                else if (char.IsDigit(c))
                {
                    while (i < sql.Length && (char.IsDigit(sql[i]) || sql[i] == '.'))
                        i++;
                    type = ETokenType.ttnumber;
                }
                else if (char.IsLetter(c) || c == '_' || c == '@' || c == '#')
                {
                    while (i < sql.Length && (char.IsLetterOrDigit(sql[i]) || sql[i] == '_' || sql[i] == '@' || sql[i] == '#' || sql[i] == '$'))
                        i++;
                    type = s_keywords.Contains(sql.Substring(start, i - start)) ? ETokenType.ttkeyword : ETokenType.ttidentifier;
                }
                else if (c == ';')
                {
                    i++;
                    type = ETokenType.ttsemicolon;
                }
                else
                {
                    // Two-character operators stay together.
                    i += i + 1 < sql.Length && (sql.Substring(i, 2) == "<>" || sql.Substring(i, 2) == "<=" || sql.Substring(i, 2) == ">=" || sql.Substring(i, 2) == "!=") ? 2 : 1;
                    type = ETokenType.ttsymbol;
                }
                tokens.Add(new TSourceToken(sql.Substring(start, i - start), type));
            }
            return tokens;
        }

        private static void SetObjectTypes(TSourceTokenList list)
        {
            bool inFrom = false;
            int depth = 0;
            int fromDepth = 0;
            bool expectTable = false;
            bool expectAlias = false;
            TSourceToken previous = null;
            for (int i = 0; i < list.Count; i++)
            {
                TSourceToken token = list[i];
                if (!token.IsSolid)
                    continue;
                TSourceToken next = token.nextSolidToken();
                bool beforeDot = next != null && next.astext == ".";
                bool afterDot = previous != null && previous.astext == ".";

                if (token.tokentype == ETokenType.ttkeyword)
                {
                    string word = token.astext.ToUpperInvariant();
                    if (s_tableStarters.Contains(word))
                    {
                        expectTable = true;
                        if (word == "FROM")
                        {
                            inFrom = true;
                            fromDepth = depth;
                        }
                    }
                    else if (word == "ON")
                        expectTable = false;
                    else if (s_fromEnders.Contains(word))
                    {
                        inFrom = false;
                        expectTable = false;
                    }
                    // AS keeps a pending alias pending.
                    if (word != "AS")
                        expectAlias = false;
                }
                else if (token.IsName)
                {
                    if (token.astext.StartsWith("@"))
                        token.DbObjType = EDbObjectType.variable;
                    else if (expectTable)
                    {
                        // In dbo.OITM only the last part names the table.
                        if (beforeDot)
                            token.DbObjType = EDbObjectType.notAnObject;
                        else
                        {
                            token.DbObjType = EDbObjectType.dotConstraint;
                            expectTable = false;
                            expectAlias = true;
                        }
                    }
                    else if (expectAlias && !afterDot && !beforeDot)
                    {
                        token.DbObjType = EDbObjectType.notAnObject;
                        expectAlias = false;
                    }
                    else if (afterDot)
                        token.DbObjType = EDbObjectType.column;
                    else
                        token.DbObjType = EDbObjectType.table;
                }
                else if (token.astext == ",")
                {
                    expectAlias = false;
                    if (inFrom && depth == fromDepth)
                        expectTable = true;
                }
                else if (token.astext == ")")
                {
                    // The end of a sub-select also ends its FROM list.
                    if (--depth < fromDepth)
                        inFrom = false;
                    expectAlias = false;
                }
                else if (token.astext == "(")
                {
                    depth++;
                    // A sub-select or function call: no table name follows directly.
                    expectTable = false;
                    expectAlias = false;
                }
                else if (token.astext != ".")
                {
                    expectAlias = false;
                }
                previous = token;
            }
        }
    }
}
