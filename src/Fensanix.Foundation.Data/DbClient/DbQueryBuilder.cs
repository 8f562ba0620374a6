using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Text;
using Fensanix.Foundation.Data.SqlClient;



namespace Fensanix.Foundation.Data.DbClient
{
    /// <summary>
    /// Database, schema and table description
    /// </summary>
    public struct DatabaseSchema
    {
        /// <summary>
        /// The chained this() call zero-initialises the auto-property backing fields, which the
        /// struct constructor must do before assigning them.
        /// </summary>
        public DatabaseSchema(Identifier databaseName, Identifier schemaName)
            : this()
        {
            DatabaseName = databaseName;
            SchemaName   = schemaName  ;
        }

        public Identifier DatabaseName
        {
            get; set;
        }

        public Identifier SchemaName
        {
            get; set;
        }
    }
    //----------------------------------------------------------------------------

    /// <summary>
    /// A SQL query builder to help building query texts
    /// </summary>
    public abstract class DbQueryBuilder
    {
        /// <summary>
        /// True if current date time values are inserted into the database with milliseconds
        /// </summary>
        protected bool m_useDateTimeMilliSec;

        [AttributeUsage(AttributeTargets.Enum)]
        public class EnumTypeAttribute : Attribute
        {
            public EnumTypeAttribute(Type type)
            {
                Type = type;
            }

            public Type Type
            {
                get; private set;
            }
        }
        //----------------------------------------------------------------------------

        #region Member variables
        /// <summary>
        /// The query being built by this builder DbQueryBuilder
        /// </summary>
        protected readonly System.Text.StringBuilder Query;
        //----------------------------------------------------------------------------

        /// <summary>
        /// Currently active translation (and other) flags
        /// </summary>
        protected QBF ActiveFlags;
        //----------------------------------------------------------------------------

        /// <summary>
        /// Internal stack of previous flags to preserve
        /// </summary>
        private readonly Stack<QBF> m_flagsStack = new Stack<QBF>();
        //----------------------------------------------------------------------------

        /// <summary>
        /// Internal stack of conditional expressions
        /// </summary>
        private readonly List<bool> m_conditions = new List<bool>();
        //----------------------------------------------------------------------------
        #endregion

        /// <summary>
        /// List of parameter values for prepared statements
        /// </summary>
        public List<KeyValuePair<string, object>> ParameterValues { get; } = new List<KeyValuePair<string, object>>();

        /// <summary>
        /// Generic query builder constructor
        /// </summary>
        /// <param name="tool">Database connection tool</param>
        protected DbQueryBuilder(DbTool tool)
        {
            Tool  = tool;
            Query = new System.Text.StringBuilder();
        }
        //----------------------------------------------------------------------------

        #region Public properties

        /// <summary>
        /// Database connection tool for this builder
        /// </summary>
        public DbTool Tool { get; set; }

        /// <summary>
        /// The maximum number of tables to join in a single query.
        /// Defines the number of tables to join in a sharded query.
        /// </summary>
        public virtual int MAX_NUMBER_OF_TABLES => int.MaxValue;

        /// <summary>
        /// Database connection tool for this builder
        /// </summary>
        public DbTool DbTool { get => Tool; }

        /// <summary>
        /// Translates to " SELECT "
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public DbQueryBuilder Select
        {
            get { return Append(" SELECT "); }
        }

        /// <summary>
        /// Translates to " COUNT (*) "
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public DbQueryBuilder Count
        {
            get { return Append(" COUNT (*) "); }
        }

        /// <summary>
        /// Translates to " SELECT TOP 1 "
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public DbQueryBuilder SelectTop1
        {
            // SelectTop goes through AppendFormat, so under TranslateDbSpecific the TOP clause is
            // translated into the current dialect.
            get { return SelectTop(1); }
        }

        /// <summary>
        /// Translates to " FROM "
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public DbQueryBuilder From
        {
            get { return Append(" FROM "); }
        }

        /// <summary>
        /// Translates to " WHERE "
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public DbQueryBuilder Where
        {
            get { return Append(" WHERE "); }
        }

        /// <summary>
        /// Translates to " WITH (NOLOCK)" in SQL Server
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public DbQueryBuilder WithNoLock
        {
            get { return Append(WITH_NOLOCK); }
        }

        /// <summary>
        /// Translates to table level pessimistic update locking hint (the current session can read the data)
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public DbQueryBuilder WithUpdateLock
        {
            get { return Append(TableUpdateLock); }
        }

        /// <summary>
        /// Translates to " ISNULL " in SQL Server
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public DbQueryBuilder If_Null
        {
            get { return Append(IFNULL); }
        }

        /// <summary>
        /// Translates to " LEN " in SQL Server
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public DbQueryBuilder Len_
        {
            get { return Append(LEN); }
        }

        /// <summary>
        /// Translates to " AND "
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public DbQueryBuilder And
        {
            get { return Append(" AND "); }
        }

        /// <summary>
        /// Translates to " OR "
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public DbQueryBuilder Or
        {
            get { return Append(" OR "); }
        }

        /// <summary>
        /// Translates to CRLF string
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public DbQueryBuilder CRLF
        {
            get { return Append("\r\n"); }
        }

        /// <summary>
        /// Translates to " NULL "
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public DbQueryBuilder NULL
        {
            get { return Append(" NULL "); }
        }

        /// <summary>
        /// Translates to " JOIN "
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public DbQueryBuilder Join
        {
            get { return Append(" JOIN "); }
        }

        /// <summary>
        /// Translates to " LEFT JOIN "
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public DbQueryBuilder LeftJoin
        {
            get { return Append(" LEFT JOIN "); }
        }

        /// <summary>
        /// Translates to " RIGHT JOIN "
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public DbQueryBuilder RightJoin
        {
            get { return Append(" RIGHT JOIN "); }
        }

        /// <summary>
        /// Translates to " INNER JOIN "
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public DbQueryBuilder InnerJoin
        {
            get { return Append(" INNER JOIN "); }
        }

        /// <summary>
        /// Translates to " ON "
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public DbQueryBuilder On
        {
            get { return Append(" ON "); }
        }

        /// <summary>
        /// Translates to " ORDER BY "
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public DbQueryBuilder OrderBy
        {
            get { return Append(" ORDER BY "); }
        }

        /// <summary>
        /// Translates to " GROUP BY "
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public DbQueryBuilder GroupBy
        {
            get { return Append(" GROUP BY "); }
        }

        /// <summary>
        /// Translates to " UNION "
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public DbQueryBuilder Union
        {
            get { return Append(" UNION "); }
        }

        /// <summary>
        /// Translates to " ALL "
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public DbQueryBuilder All
        {
            get { return Append(" ALL "); }
        }

        /// <summary>
        /// Translates to ", "
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public DbQueryBuilder Comma
        {
            get { return Append(", "); }
        }

        /// <summary>
        /// Translates to "."
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public DbQueryBuilder Period
        {
            get { return Append("."); }
        }

        /// <summary>
        /// Translates to " = "
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public DbQueryBuilder Eq
        {
            get { return Append(" = "); }
        }

        /// <summary>
        /// Translates to " != "
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public DbQueryBuilder NotEq
        {
            get { return Append(" != "); }
        }

        /// <summary>
        /// Translates to " > "
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public DbQueryBuilder Gt
        {
            get { return Append(" > "); }
        }

        /// <summary>
        /// Translates to " &lt; "
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public DbQueryBuilder Lt
        {
            get { return Append(" < "); }
        }

        /// <summary>
        /// Translates to " >= "
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public DbQueryBuilder GtEq
        {
            get { return Append(" >= "); }
        }

        /// <summary>
        /// Translates to " &lt;= "
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public DbQueryBuilder LtEq
        {
            get { return Append(" <= "); }
        }

        /// <summary>
        /// Translates to " INSERT INTO "
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public DbQueryBuilder InsertInto
        {
            get { return Append(" INSERT INTO "); }
        }

        /// <summary>
        /// Translates to " DELETE FROM "
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public DbQueryBuilder DeleteFrom
        {
            get { return Append(" DELETE FROM "); }
        }

        /// <summary>
        /// Translates to " UPDATE "
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public DbQueryBuilder Update
        {
            get { return Append(" UPDATE "); }
        }

        /// <summary>
        /// Translates to " SET "
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public DbQueryBuilder Set
        {
            get { return Append(" SET "); }
        }

        /// <summary>
        /// Translates to " CASE "
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public DbQueryBuilder Case
        {
            get { return Append(" CASE "); }
        }

        /// <summary>
        /// Translates to " WHEN "
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public DbQueryBuilder When
        {
            get { return Append(" WHEN "); }
        }

        /// <summary>
        /// Translates to " THEN "
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public DbQueryBuilder Then
        {
            get { return Append(" THEN "); }
        }

        /// <summary>
        /// Translates to " ELSE "
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public DbQueryBuilder Else
        {
            get { return Append(" ELSE "); }
        }

        /// <summary>
        /// Translates to " END "
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public DbQueryBuilder End
        {
            get { return Append(" END "); }
        }

        /// <summary>
        /// Translates to " VALUES "
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public DbQueryBuilder Values
        {
            get { return Append(" VALUES "); }
        }

        /// <summary>
        /// Translates to " IN "
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public DbQueryBuilder In
        {
            get { return Append(" IN "); }
        }

        /// <summary>
        /// Translates to " NOT "
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public DbQueryBuilder Not
        {
            get { return Append(" NOT "); }
        }

        /// <summary>
        /// Translates to " DISTINCT "
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public DbQueryBuilder Distinct
        {
            get { return Append(" DISTINCT "); }
        }

        /// <summary>
        /// Translates to " AS "
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public DbQueryBuilder As
        {
            get { return Append(" AS "); }
        }

        /// <summary>
        /// Translates to " MAX "
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public DbQueryBuilder Max
        {
            get { return Append(" MAX "); }
        }

        /// <summary>
        /// Translates to " MIN "
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public DbQueryBuilder Min
        {
            get { return Append(" MIN "); }
        }

        /// <summary>
        /// Translates to " IS NULL "
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public DbQueryBuilder IsNull
        {
            get { return Append(" IS NULL "); }
        }

        /// <summary>
        /// Translates to " IS NOT NULL "
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public DbQueryBuilder IsNotNull
        {
            get { return Append(" IS NOT NULL "); }
        }

        /// <summary>
        /// Translates to " ASC "
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public DbQueryBuilder Asc
        {
            get { return Append(" ASC "); }
        }

        /// <summary>
        /// Translates to " DESC "
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public DbQueryBuilder Desc
        {
            get { return Append(" DESC "); }
        }

        /// <summary>
        /// Translates to " LIKE "
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public DbQueryBuilder Like
        {
            get { return Append(" LIKE "); }
        }

        /// <summary>
        /// Translates to " EXISTS "
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public DbQueryBuilder Exists
        {
            get { return Append(" EXISTS "); }
        }

        /// <summary>
        /// Translates to " NOT EXISTS "
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public DbQueryBuilder NotExists
        {
            get { return Append(" NOT EXISTS "); }
        }
        
        /// <summary>
        /// SQL text equivalent to "the date and time at the server"
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public DbQueryBuilder CurrentDateTime
        {
            get { return Append(" CURRENT_TIMESTAMP "); }
        }
        #endregion

        /// <summary>
        /// Implicit conversion to string returns the StringBuilder text of the DbQueryBuilder object
        /// </summary>
        public static implicit operator string(DbQueryBuilder o)
        {
            // A null builder throws NullReferenceException here, because the conversion calls
            // ToString directly.
            return o.ToString();
        }
        /// <summary>
        /// Appends strings or Flags objects to current string
        /// </summary>
        public virtual DbQueryBuilder Append(params object[] parts)
        {
            Append(Query, parts);
            return this;
        }
        /// <summary>
        /// Resets query to an empty string
        /// </summary>
        public virtual void Clear()
        {
            // Only the text is reset. Parameter values, flags, the flag stack and open conditions
            // are kept, so a reused builder still carries them.
            Query.Length = 0;
        }
        public DbQueryBuilder AppendFormat(string format, params object[] values)
        {
            if ((ActiveFlags & QBF.Translate) != 0)
            {
                // The format is translated before values are substituted, and translation is
                // switched off for the append so the values are not translated a second time. The
                // final QBF part turns it back on afterwards.
                return Append(QBF.TranslateOff, string.Format(Translate(format), values), QBF.Translate);
            }
            else
            {
                return Append(string.Format(format, values));
            }
        }
        public DbQueryBuilder SelectTop(int top)
        {
            return AppendFormat(" SELECT TOP {0} ", top);
        }
        public DbQueryBuilder AppendFormatted(string format, params object[] values)
        {
            // Each value is converted with AsOwnType before formatting, so strings arrive quoted
            // and escaped, and null becomes NULL. For example, the format "x = {0}" with the value
            // O'Neil yields x = N'O''Neil'.
            string[] outValues = new string[values.Length];
            for (int i = 0; i < values.Length; i++)
                outValues[i] = AsOwnType(values[i]);
            return AppendFormat(format, outValues);
        }
        #region Quoting

        /// <summary>
        /// Returns a string quoted with double quotes
        /// </summary>
        public virtual string AsIdentifier(string ident)
        {
            return AsIdentifierS(ident);
        }
        public static string AsIdentifierS(string ident)
        {
            // Embedded double quotes are doubled so the name cannot end the quoted identifier
            // early. For example, a"b becomes "a""b".
            return '"' + ident.Replace("\"", "\"\"") + '"';
        }

        /// <summary>
        /// Returns a string quoted with double quotes
        /// </summary>
        public virtual string AsIdentifier(string ident1, string ident2)
        {
            // Each part is quoted on its own, so a period inside a name stays part of that name
            // and is not read as a separator.
            return AsIdentifier(ident1) + '.' + AsIdentifier(ident2);
        }
        public static string AsIdentifierS(string ident1, string ident2)
        {
            return AsIdentifierS(ident1) + '.' + AsIdentifierS(ident2);
        }

        /// <summary>
        /// Returns a string quoted with double quotes
        /// </summary>
        public virtual string AsIdentifierWithAlias(string ident, string alias)
        {
            return AsIdentifier(ident) + " AS " + AsIdentifier(alias);
        }
        public static string AsIdentifierWithAliasS(string ident, string alias)
        {
            return AsIdentifierS(ident) + " AS " + AsIdentifierS(alias);
        }

        /// <summary>
        /// Returns a string quoted with double quotes
        /// </summary>
        public virtual string AsIdentifierWithAlias(string ident1, string ident2, string alias)
        {
            return AsIdentifier(ident1, ident2) + " AS " + AsIdentifier(alias);
        }
        public static string AsIdentifierWithAliasS(string ident1, string ident2, string alias)
        {
            return AsIdentifierS(ident1, ident2) + " AS " + AsIdentifierS(alias);
        }
        #endregion

        #region Query building
        /// <summary>
        /// Encodes a value as a string that can be added a query string
        /// </summary>
        public virtual string AsOwnType(object val)
        {
            // Both null and DBNull become the literal NULL, because a DBNull value would otherwise
            // fall through to the type switch and throw.
            if (val == null || val == DBNull.Value)
                return "NULL"; //takes care about the dbNull/null 2 in 1 bug

            Type t = val.GetType();
            switch (Type.GetTypeCode(t))
            {
                case TypeCode.Int16:
                case TypeCode.Int32:
                case TypeCode.Int64:
                    // Enum values report their underlying integral TypeCode, so they are checked
                    // here before being written as plain numbers.
                    if (val is Enum)
                    {
                        object[] attrs = t.GetCustomAttributes(typeof(EnumTypeAttribute), false);
                        if (attrs.Length >= 1)
                        {
                            // An EnumTypeAttribute of char writes the enum's numeric value as the
                            // matching character in a quoted literal. For example, an enum member
                            // with the value 65 is written as the quoted character A.
                            if (typeof(char) == ((EnumTypeAttribute)attrs[0]).Type)
                                return AsString(char.ConvertFromUtf32((int)val));
                            else if (typeof(string) == ((EnumTypeAttribute)attrs[0]).Type)
                                return AsString(val.ToString());
                        }
                        // The cast to int unboxes and therefore succeeds only for enums whose
                        // underlying type is int. Any other underlying type throws
                        // InvalidCastException here.
                        return ((int)val).ToString();
                    }
                    else
                    {
                        return val.ToString();
                    }

                case TypeCode.Single:
                    // Fractional numbers are written in invariant culture, so the decimal separator
                    // is always '.', which the database accepts in a numeric literal.
                    return ((Single)val).ToString(CultureInfo.InvariantCulture);

                case TypeCode.Double:
                    return ((Double)val).ToString(CultureInfo.InvariantCulture);

                case TypeCode.Decimal:
                    return ((Decimal)val).ToString(CultureInfo.InvariantCulture);

                case TypeCode.DateTime:
                    return SqlCommandHelper.FormatDateTimeColumnValue((DateTime)val, Tool.CultureInfo, m_useDateTimeMilliSec);

                case TypeCode.Char:
                    return AsString(((Char)val).ToString());

                case TypeCode.String:
                    return AsString((String)val);

                // This branch is checked in order: Identifier, SqlCodeString, then any
                // IEnumerable, then builders and StringBuilder. A type matching none of these
                // falls to the break and throws the ArgumentException below.
                case TypeCode.Object:
                    if (typeof(Identifier) == t)
                    {
                        return AsIdentifier(val.ToString());
                    }
                    else if (typeof(SqlCodeString) == t)
                    {
                        // SqlCodeString text is inserted raw, with no quoting or escaping.
                        return (String)(SqlCodeString)val;
                    }
                    else if (val is System.Collections.IEnumerable)
                    {
                        var sb = new StringBuilder();
                        bool first = true;
                        foreach (object o in (IEnumerable)val)
                        {
                            if (first)
                            {
                                first = false;
                            }
                            else
                            {
                                sb.Append(", ");
                            }
                            sb.Append(AsOwnType(o));
                        }
                        return sb.ToString();
                    }
                    else if (val is DbQueryBuilder)
                    {
                        return ((DbQueryBuilder)val).ToString();
                    }
                    else if (val is StringBuilder)
                    {
                        return val.ToString();
                    }
                    break;
                case TypeCode.Boolean:
                    // Booleans are stored as the single characters Y and N. AsStringS keeps these
                    // without the N prefix.
                    return AsString((bool)val ? 'Y' : 'N');
            }

            throw new ArgumentException("Formatting as own type " + t + " not implemented", nameof(val));
        }
        public virtual string AsString(string str)
        {
            return AsStringS(str);
        }
        public static string AsStringS(string str)
        {
            // Exactly "Y" and "N" are written as non-Unicode literals, and every other string gets
            // the N prefix for Unicode. For example, Y becomes 'Y' and ab becomes N'ab'. A null
            // str throws NullReferenceException.
            if ((string.Equals(str, "Y", StringComparison.Ordinal)) || (string.Equals(str, "N", StringComparison.Ordinal)))
            {
                return $"'{str.Replace("'", "''")}'"; // Y/N
            }
            else
            {
                return $"N'{str.Replace("'", "''")}'";
            }
        }
        /// <summary>
        /// Appends string to the current builder query text
        /// </summary>
        public virtual DbQueryBuilder String_(string str)
        {
            return Append(AsString(str));
        }

        /// <summary>
        /// Makes a string out of character
        /// </summary>
        public virtual string AsString(char chr)
        {
            return AsString(chr.ToString());
        }
        /// <summary>
        /// Makes a string out of character
        /// </summary>
        public static string AsStringS(char chr)
        {
            return AsStringS(chr.ToString());
        }
        /// <summary>
        /// Appends character to the current builder query text
        /// </summary>
        public virtual DbQueryBuilder String_(char chr)
        {
            return Append(AsString(chr));
        }
        /// <summary>
        /// Starts a conditional expression
        /// </summary>
        /// <param name="condition"></param>
        /// <returns></returns>
        public DbQueryBuilder If_(bool condition)
        {
            // Nested conditions inherit falseness, so Append only needs to inspect the innermost
            // entry. Else_ relies on this to know whether the outer branch is live.
            if ((m_conditions.Count > 0) && !m_conditions[m_conditions.Count - 1])
            {// if enclosed in a condition which is already false, then any nested conditions will be false as well
                condition = false;
            }
            m_conditions.Add(condition);
            return this;
        }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public DbQueryBuilder Else_
        {
            get
            {
                // Else_ turns the innermost branch on only when it was off and its enclosing
                // condition is on. For example, with the stack [true, false], Else_ makes the top
                // true. With [false, false], it stays false because the outer branch is off.
                // Calling it with no open If_ throws ArgumentOutOfRangeException.
                m_conditions[m_conditions.Count - 1] = !m_conditions[m_conditions.Count - 1] && ((m_conditions.Count <= 1) || m_conditions[m_conditions.Count - 2]);
                return this;
            }
        }
        /// <summary>
        /// Ends a conditional expression
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public DbQueryBuilder EndIf_
        {
            get
            {
                // Each If_ needs exactly one EndIf_. An extra EndIf_ on an empty list throws
                // ArgumentOutOfRangeException, and a missing one leaves later Appends governed by
                // a stale condition.
                m_conditions.RemoveAt(m_conditions.Count - 1);
                return this;
            }
        }

        /// <summary>
        /// Generic (default) SQL type formatting function.
        /// </summary>
        public virtual string AsType(object val, DbType dbType)
        {
            // This mirrors AsOwnType, but the DbType chooses the conversion instead of the runtime
            // type, so for example a string value "12" with DbType.Int32 is written as 12.
            if (val == null || val == DBNull.Value)
                return "NULL"; //takes care about the dbNull/null 2 in 1 bug

            switch (dbType)
            {
                case DbType.Int16:    return Convert.ToInt16(val).ToString(Tool.CultureInfo);
                case DbType.Int32:    return Convert.ToInt32(val).ToString(Tool.CultureInfo);
                case DbType.Single:   return Convert.ToSingle(val).ToString(CultureInfo.InvariantCulture);
                case DbType.Double:   return Convert.ToDouble(val).ToString(CultureInfo.InvariantCulture);
                case DbType.Decimal:  return Convert.ToDecimal(val).ToString(CultureInfo.InvariantCulture);
                // Unlike AsOwnType, this path always omits milliseconds and ignores
                // m_useDateTimeMilliSec.
                case DbType.DateTime: return SqlCommandHelper.FormatDateTimeColumnValue(Convert.ToDateTime(val), Tool.CultureInfo, false);
                case DbType.AnsiString: 
                case DbType.String:
                case DbType.AnsiStringFixedLength:
                case DbType.StringFixedLength: return AsString(Convert.ToString(val, Tool.CultureInfo));
                // These listed types are rejected, and so is every DbType not handled above.
                case DbType.Object:
                case DbType.Guid:
                case DbType.Int64:
                case DbType.SByte:
                default: throw new ArgumentException("Formatting as dbType " + dbType + " not implemented", nameof(dbType));
            }
        }
        #endregion

        #region Functions

        /// <summary>
        /// MD5 hash on the column and alias is set
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="columnName"></param>
        /// <param name="aliasName"></param>
        /// <returns></returns>
        public DbQueryBuilder HashMD5(string tableName, string columnName, string aliasName)
        {
             return MD5_hash(EscapeTableColumnName(tableName, columnName)).As.Append(EscapeAlias(aliasName));
        }
        /// <summary>
        /// MD5 hash on the column and alias is set
        /// </summary>
        /// <param name="columnName"></param>
        /// <param name="aliasName"></param>
        /// <returns></returns>
        public DbQueryBuilder HashMD5(string columnName, string aliasName)
        {
            return MD5_hash(EscapeColumnName(columnName)).As.Append(EscapeAlias(aliasName));
        }
        /// <summary>
        /// MD5 hash on the column without alias.
        /// </summary>
        /// <param name="columnName"></param>
        /// <returns></returns>
        public DbQueryBuilder HashMD5(string columnName)
        {
            return MD5_hash(EscapeColumnName(columnName));
        }

        /// <summary>
        /// Text equivalent value to <code>CURRENT_TIMESTAMP</code>
        /// </summary>
        public virtual string DateTimeCurrent()
        {
            return "CURRENT_TIMESTAMP";
        }
        /// <summary>
        /// Escapes single quotes in a string by doubling them, without quoting the outside.
        /// </summary>
        public static string EscapeString(string str)
        {
            return str.Replace("'", "''");// for simplicity
        }
        /// <summary>
        /// Escapes and appends a string literal to the query. Single quotes are doubled.
        /// </summary>
        public virtual DbQueryBuilder EscString(string str)
        {
            return Append(EscapeString(str));
        }
        #endregion

        #region Flags
        /// <summary>
        /// Adds flags to current query builder
        /// </summary>
        /// <param name="flags"></param>
        public DbQueryBuilder Flags(QBF flags = QBF.CLEAR)
        {
            // A push runs before the pop check, so passing push and pop together saves the current
            // flags and then pops them back unchanged.
            if ((flags & QBF.Push) == QBF.Push)
            {   // push current flags and then set new flags
                m_flagsStack.Push(ActiveFlags);
            }
            // Pop replaces the active flags outright, and any set or clear bits passed with it are
            // ignored. A pop with nothing pushed throws InvalidOperationException from Stack.Pop,
            // so every pop needs a matching earlier push.
            if ((flags & QBF.Pop) == QBF.Pop)
            {   // just restore the flags and proceed
                ActiveFlags = m_flagsStack.Pop();
            }
            else
            {   // add new flags and clear the push/pop/substract flags
                // The bit arithmetic relies on each flag's clear bit sitting one position above
                // the flag it clears. Shifting the passed flags right by one turns every clear bit
                // into the bit it clears, and the complement then removes those bits. The mask
                // keeps the push, pop and clear bits out of ActiveFlags.
                ActiveFlags = (ActiveFlags | (flags & QBF.MaskSetFlags)) & (QBF)(~(((int)flags) >> 1));
            }
            return this;
        }
        #endregion

        #region Dynamic Values

        /// <summary>
        /// Appends Strings or objects conversable to string to the query text using the AsOwnType function. 
        /// This function also accepts eg. IEnumerables.
        /// </summary>
        public DbQueryBuilder AppendConstantValues(object values)
        {
            return Append(AsOwnType(values));
        }

        /// <summary>
        /// Appends the next parameter placeholder and stores the value for the prepared statement
        /// </summary>
        public DbQueryBuilder ParameterWithValue(object value)
        {
            // The placeholder must be read exactly once per parameter, because the property
            // supplies the next parameter number. The name stored in ParameterValues must match
            // the text appended to the query.
            string placeholder = ParameterPlaceholderCurrent;
            ParameterValues.Add(new KeyValuePair<string, object>(placeholder, value));
            return Append(placeholder);
        }

        /// <summary>
        /// Returns the query text built so far
        /// </summary>
        public override string ToString()
        {
            return Query.ToString();
        }

        /// <summary>
        /// Query text with the prepared statement parameters replaced by their values
        /// </summary>
        private string QueryString
        {
            // This gives readable query text with the parameter values inlined, built from the
            // same name and value pairs added by ParameterWithValue.
            get { return DbTool.ReplacePreparedStatementParametersToValues(Query.ToString(), ParameterValues); }
        }
        #endregion

        #region Default SQL specific translation
        /// <summary>
        /// Casts an expression to a specified dbType.
        /// Default SQL implementation returns <code>expr</code>
        /// </summary>
        public abstract string AsTypeDef(DbTypeDef typeDef);

        /// <summary>
        /// Datetime relative to current system time, in days
        /// </summary>
        public abstract string DateTimeAtOffset(double offsetInDays, params object[] expr);
        public abstract DbQueryBuilder Paging(int offset, int limit);
        /// <summary>
        /// Calculates the MD5 hash for a given string. Embedded version is <c>dbo.md5func()</c>
        /// </summary>
        protected abstract DbQueryBuilder MD5_hash(string fieldname);
        /// <summary>
        /// The column names are passed through to the engine-specific lock expression.
        /// </summary>
        public abstract string GlobalUpdateLock(params string[] columns);
        /// <summary>
        /// Creates a parameter placeholder for an SQL command based on the parameter name. Optimized for the database provider.
        /// </summary>
        public abstract string ParamToken(string paramName);

        /// <summary>
        /// Returns the SQL function which checks for null-ness.
        /// Use DbQueryCommando append if this function is applied upon two expressions,
        /// DbQueryOperable to join it with something else, eg appending it to Select clause
        /// or invoking method as prefix with opening bracket in the end.
        /// 
        /// </summary>
        public abstract string IFNULL { get; }

        public abstract int Length { get; }

        public abstract string WITH_NOLOCK { get; }

        /// <summary>
        /// Returns SQL table level pessimistic update locking hint.
        /// Update locking hint - a lock which prevents data updates as well (eg in SQL Server UPDLOCK)
        /// </summary>
        public abstract string TableUpdateLock { get; }

        /// <summary>
        /// Returns SQL function that computes the length of a string. Usually LEN or LENGTH.
        /// </summary>
        public abstract string LEN { get; }

        /// <summary>
        /// Returns the concatenation operator.            
        /// </summary>
        public abstract string CONCAT_OPERATOR { get; }

        /// <summary>
        /// Parameter placeholder for prepared statements using the current parameter token for the database and the next parameter number.
        /// </summary>
        protected abstract string ParameterPlaceholderCurrent { get; }

        /// <summary>
        /// Translate an SQL string to the dialect of the current database engine
        /// </summary>
        protected abstract string Translate(string sqlCode);
        #endregion

        #region Shadowing members

        public abstract DbQueryBuilder SelectDistinctTop(int topValue);

        protected virtual void Append(StringBuilder query, params object[] parts)
        {
            // Only the innermost condition is checked. This is enough because If_ forces nested
            // conditions false when their parent is false. Flags passed as parts inside a skipped
            // branch are not applied either.
            if ((m_conditions.Count > 0) && !m_conditions[m_conditions.Count - 1])
                return; // last condition is false, so the given parts are skipped

            foreach (object part in parts)
                if (part != null)
                {
                    // Part order matters. A QBF part changes ActiveFlags for the string parts that
                    // follow it in the same call, which AppendFormat uses to switch translation
                    // off around already translated text. Null parts are silently dropped.
                    if (part is QBF)
                        Flags((QBF)part);
                    else if (part is Identifier)
                        query.Append(AsIdentifier((string)(Identifier)part));
                    else if (part is object[])
                        Append(query, (object[])part);
                    else if (part is string)
                        if ((ActiveFlags & QBF.Translate) != 0)
                            query.Append(Translate((string)part));
                        else
                            query.Append(part);
                    else
                        query.Append(AsOwnType(part));
                }
        }
        #endregion

        #region Identifier protection

        /// <summary>
        /// These escape helpers are static and always use double quotes. They do not go through the
        /// virtual AsIdentifier that subclasses may override.
        /// </summary>
        private static string EscapeIdentifier(string identifier, string identifierName)
        {
            // Empty and null names are rejected before quoting. A quoted empty identifier would
            // otherwise produce the invalid SQL text "".
            Validate.IsNotNullOrEmpty(identifier, identifierName);
            return AsIdentifierS(identifier);
        }

        /// <summary>
        /// Escapes table name without alias
        /// </summary>
        public static string EscapeTableName(string tableName)
        {
            return EscapeIdentifier(tableName, nameof(tableName));
        }
        /// <summary>
        /// Escapes table name without alias
        /// </summary>
        public virtual DbQueryBuilder EscTableName(string tableName)
        {
            return Append(EscapeTableName(tableName));
        }

        /// <summary>
        /// Escapes table name and escapes with table name
        /// </summary>
        public static string EscapeTableColumnName(string tableName, string columnName)
        {
            return EscapeTableName(tableName) + '.' + EscapeColumnName(columnName);
        }
        /// <summary>
        /// Escapes table name and escapes with table name
        /// </summary>
        public virtual DbQueryBuilder EscTableColumnName(string tableName, string columnName)
        {
            return Append(EscapeTableColumnName(tableName, columnName));
        }

        /// <summary>
        /// Escapes table name and escapes with table name, column name is escaped as alias.column
        /// </summary>
        public static string EscapeTableColumnNameWithAlias(string tableName, string columnName, string alias)
        {
            return EscapeTableColumnName(tableName, columnName) + " AS " + EscapeAlias(alias);
        }

        /// <summary>
        /// Escapes table name and escapes with table name, column name is escaped as alias.column
        /// </summary>
        public virtual DbQueryBuilder EscTableColumnNameWithAlias(string tableName, string columnName, string alias)
        {
            return Append(EscapeTableColumnNameWithAlias(tableName, columnName, alias));
        }

        public virtual DbQueryBuilder EscTableColumnNameAndIsNullColumn(string tableName, string columnName, string alias = null)
        {
            if (string.IsNullOrEmpty(alias))
            {
                // Without an alias, the null-check column name is derived from the column name
                // itself, so the result set gains both the value column and its flag column.
                return EscTableColumnName(tableName, columnName).Comma.GetSelectPartIsNullColumn(tableName, columnName, columnName);
            }

            return EscTableColumnNameWithAlias(tableName, columnName, alias).Comma.GetSelectPartIsNullColumn(tableName, columnName, alias);
        }

        protected virtual DbQueryBuilder GetSelectPartIsNullColumn(string tableName, string columnName, string alias)
        {
            // This produces CASE WHEN table.column IS NULL THEN 1 ELSE 0 END AS the special
            // null-check name, so the flag is 1 exactly when the value is NULL.
            return this.Case.When.EscTableColumnName(tableName, columnName).IsNull.Then.Append(1).Else.Append(0).End
                .As.EscColumnName(SqlCommandHelper.GetSpecialColumnNameForNullCheck(alias));
        }

        private static string EscapeAlias(string alias)
        {
            return EscapeIdentifier(alias, nameof(alias));
        }

        /// <summary>
        /// Escapes a column name. Escaping is a function that surrounds a parameter in a query with 
        /// characters to indicate to the database, that the value is a table, column etc - not SQL code.
        /// </summary>
        public static string EscapeColumnName(string columnName)
        {
            return EscapeIdentifier(columnName, nameof(columnName));
        }
        /// <summary>
        /// Escapes a column name. Escaping is a function that surrounds a parameter in a query with 
        /// characters to indicate to the database, that the value is a table, column etc - not SQL code.
        /// </summary>
        public virtual DbQueryBuilder EscColumnName(string columnName)
        {
            return Append(EscapeColumnName(columnName));
        }
        /// <summary>
        /// Escapes table name and escapes with table name, column name is escaped as alias.column
        /// </summary>
        public static string EscapeTableNameWithAlias(string tableName, string alias)
        {
            return EscapeTableName(tableName) + " AS " + EscapeAlias(alias);
        }

        /// <summary>
        /// Escapes table name and escapes with table name, column name is escaped as alias.column
        /// </summary>
        public virtual DbQueryBuilder EscTableNameWithAlias(string tableName, string alias)
        {
            return Append(EscapeTableNameWithAlias(tableName, alias));
        }

        public DbQueryBuilder AddNullColumnWithNameAndIsColumnNull(string columnName)
        {
            return this.AddNullColumnWithNameAndIsColumnNull(columnName, null);
        }

        public DbQueryBuilder  AddNullColumnWithNameAndIsColumnNull(string columnName, Type columnDataType)
        {
            if (columnDataType != null)
            {
                // Only DateTime columns get a typed null through the cast helper. Every other
                // type, and a null type, gets an untyped NULL column.
                if (columnDataType.ToString() == "System.DateTime")
                {
                    SqlCommandHelper.AddNullColumnCastedWithName(this, columnName, "DateTime");
                }
                else
                {
                    SqlCommandHelper.AddNullColumnWithName(this, columnName);
                }
            }
            else
            {
                SqlCommandHelper.AddNullColumnWithName(this, columnName);
            }

            // The paired null-check column is always the constant 1, because the column added just
            // before is always NULL.
            return this.AppendFormat(", {0} AS {1}", 1, this.AsIdentifier(SqlCommandHelper.GetSpecialColumnNameForNullCheck(columnName)));
        }
        #endregion
    }

    /// <summary>
    /// The object used to create SQL queries (executed by 
    /// classes inheriting from DbQueryBuilder).
    /// </summary>
    public abstract class DbQueryFactory
    {
        /// <summary>
        /// Database engine embedding this query builder
        /// </summary>
        public DbTool Tool { get; private set; }
        //----------------------------------------------------------------------------

        /// <summary>
        /// Standard query bulder factory
        /// </summary>
        [DebuggerStepThrough]
        public DbQueryFactory(DbTool tool)
        {
            Tool = tool;
        }
        //----------------------------------------------------------------------------

        #region DB engine specific sql strings
        /// <summary>
        /// Adds a column into a table or creates it if it does not exist
        /// </summary>
        public DbQueryBuilder AddUpdateColumn(string tableName, string columnName, DbTypeDef typeDef, ColumnFlags flags, string defaultDef)
        {
            // Each wrapper takes a new builder from Tool with the argument false and hands it to
            // the abstract overload for the engine-specific SQL. The caller owns the returned
            // builder.
            DbQueryBuilder qb = Tool.GetQueryBuilder(false);
            AddUpdateColumn(qb, tableName, columnName, typeDef, flags, defaultDef);
            return qb;
        }
        public DbQueryBuilder AddUpdateDefault(string tableName, string columnName, string defaultDef)
        {
            DbQueryBuilder qb = Tool.GetQueryBuilder(false);
            AddUpdateDefault(qb, tableName, columnName, defaultDef);
            return qb;
        }
        /// <summary>
        /// Adds an index to a table or updates it if it already exists
        /// </summary>
        public DbQueryBuilder AddUpdateIndex(string tableName, IndexFlags flags, string[] keyColumns, string[] includeColumns)
        {
            DbQueryBuilder qb = Tool.GetQueryBuilder(false);
            AddUpdateIndex(qb, tableName, flags, keyColumns, includeColumns);
            return qb;
        }
        public DbQueryBuilder GetFunctionInfo(string functionName)
        {
            DbQueryBuilder qb = Tool.GetQueryBuilder(false);
            GetFunctionInfo(qb, functionName);
            return qb;
        }
        public DbQueryBuilder GetStoredProcInfo(string procedureName)
        {
            DbQueryBuilder qb = Tool.GetQueryBuilder(false);
            GetStoredProcInfo(qb, procedureName);
            return qb;
        }
        public DbQueryBuilder GetTableInfo(string tableName)
        {
            DbQueryBuilder qb = Tool.GetQueryBuilder(false);
            GetTableInfo(qb, tableName);
            return qb;
        }
        public DbQueryBuilder GetUserTypeInfo(string typeName)
        {
            DbQueryBuilder qb = Tool.GetQueryBuilder(false);
            GetUserTypeInfo(qb, typeName);
            return qb;
        }
        /// <summary>
        /// Gets information about a view
        /// </summary>
        public DbQueryBuilder GetViewInfo(string viewName)
        {
            DbQueryBuilder qb = Tool.GetQueryBuilder(false);
            GetViewInfo(qb, viewName);
            return qb;
        }
        /// <summary>
        /// Adds a column into a table or creates it if it does not exist
        /// </summary>
        public abstract void AddUpdateColumn(DbQueryBuilder qb, string tableName, string columnName, DbTypeDef typeDef, ColumnFlags flags, string defaultDef);
        public abstract void AddUpdateDefault(DbQueryBuilder qb, string tableName, string columnName, string defaultDef);
        /// <summary>
        /// Adds a key+cols column into a table or creates it if it does not exist
        /// </summary>
        public abstract void AddUpdateIndex(DbQueryBuilder qb, string tableName, IndexFlags flags, string[] keyColumns, string[] includeColumns);
        public abstract void GetFunctionInfo(DbQueryBuilder qb, string functionName);
        public abstract void GetStoredProcInfo(DbQueryBuilder qb, string procedureName);
        public abstract void GetTableInfo(DbQueryBuilder qb, string tableName);
        public abstract void GetUserTypeInfo(DbQueryBuilder qb, string typeName);
        /// <summary>
        /// Gets information view
        /// </summary>
        public abstract void GetViewInfo(DbQueryBuilder qb, string viewName);
        #endregion
    }
}
