// Stand-in for the ERP host's DI API: the company database behind Company. The company runs in HANA
// mode, or in SQL Server mode when its server type is one of SQL Server's; Connect opens one PostgreSQL
// connection (Npgsql) to the server and database its settings name and signs the user in against the
// company's user table; queries go to that connection after the small rewrite below (SQL Server's forms:
// MsSql.cs; the rest of HANA's forms are functions and views of the company database, see
// stubs/db/schema.sql). Without a connection the company keeps its objects in memory.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using Npgsql;

namespace SAPbobsCOM
{
    public partial class Company
    {
        /// <summary>The DI API's error code of a statement the database refused.</summary>
        internal const int SqlErrorCode = -2147217900;

        /// <summary>The date the DI API gives for an empty date.</summary>
        internal static readonly DateTime EmptyDate = new DateTime(1899, 12, 30);

        private NpgsqlConnection m_db;
        /// <summary>
        /// One call at a time on the company's connection, as the host's DI API serves a company object's
        /// calls from several threads one after another.
        /// </summary>
        private readonly object m_dbLock = new object();
        private NpgsqlTransaction m_dbTransaction;
        private int m_savepoint;
        private bool m_sqlServer;

        /// <summary>True while the company is connected to its database.</summary>
        internal bool HasDatabase => m_db != null;

        /// <summary>
        /// Takes the server, company, server type, user and database login of a login context the UI API
        /// handed over ("Cookie=…;Server=…;Database=…;DbServerType=…;UserName=…;CompanyName=…[;DbUserName=…;DbPassword=…]")
        /// for a context made from this company's cookie; the company's name comes from its database.
        /// </summary>
        private bool ApplyLoginContext()
        {
            if (string.IsNullOrEmpty(LoginContext))
            {
                return false;
            }
            var values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (var part in LoginContext.Split(';'))
            {
                var index = part.IndexOf('=');
                if (index > 0)
                {
                    values[part.Substring(0, index).Trim()] = part.Substring(index + 1).Trim();
                }
            }
            string value;
            if (!values.TryGetValue("Cookie", out value) || value != m_contextCookie)
            {
                return false;
            }
            if (values.TryGetValue("Server", out value) && value.Length > 0)
            {
                Server = value;
            }
            if (values.TryGetValue("Database", out value) && value.Length > 0)
            {
                CompanyDB = value;
            }
            if (values.TryGetValue("UserName", out value) && value.Length > 0)
            {
                UserName = value;
            }
            if (values.TryGetValue("DbUserName", out value) && value.Length > 0)
            {
                DbUserName = value;
                DbPassword = values.TryGetValue("DbPassword", out value) ? value : string.Empty;
            }
            int serverType;
            if (values.TryGetValue("DbServerType", out value) && int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out serverType))
            {
                DbServerType = (BoDataServerTypes)serverType;
            }
            return true;
        }

        /// <summary>The connection string of the company database: Server is "host", "host:port" or "tenant@host:port".</summary>
        private string DatabaseConnectionString(string server, string companyDb, string dbUser, string dbPassword)
        {
            server = server ?? string.Empty;
            var at = server.IndexOf('@');
            if (at >= 0)
            {
                server = server.Substring(at + 1);
            }
            var builder = new NpgsqlConnectionStringBuilder();
            var colon = server.LastIndexOf(':');
            if (colon > 0)
            {
                builder.Host = server.Substring(0, colon);
                builder.Port = int.Parse(server.Substring(colon + 1), CultureInfo.InvariantCulture);
            }
            else
            {
                builder.Host = server;
            }
            builder.Database = companyDb;
            builder.Username = dbUser;
            builder.Password = dbPassword;
            builder.Enlist = false;
            builder.Pooling = false;
            return builder.ConnectionString;
        }

        /// <summary>
        /// Points a server name that FENSANIX_DI_REDIRECT lists (comma-separated host names, port ignored, or
        /// "*" for any) at this machine's company: FENSANIX_COMPANY_SERVER (default 127.0.0.1:5432) and
        /// FENSANIX_COMPANY_DB (default SBOTEST), with the company's database role and FENSANIX_DB_PASSWORD
        /// (default fensanix) and the user FENSANIX_SBO_USER / FENSANIX_SBO_PASSWORD (default manager /
        /// manager), as stubs/db/setup.sh made them. The server, company and logins the program set stay as
        /// it set them, but UserName, which names the user signed in once connected, as on the host; the
        /// server type becomes HANA's, that company's type, unless the program's is SQL Server's, which it
        /// keeps (the company is then served as SQL Server). A SQL Server's name may carry its instance and
        /// port (host\instance,port).
        /// </summary>
        private bool Redirect(out string server, out string companyDb, out string dbUser, out string dbPassword, out string user, out string password)
        {
            server = Server; companyDb = CompanyDB; dbUser = DbUserName; dbPassword = DbPassword; user = UserName; password = Password;
            var names = Environment.GetEnvironmentVariable("FENSANIX_DI_REDIRECT");
            var host = (Server ?? string.Empty).Substring((Server ?? string.Empty).IndexOf('@') + 1).Split(':', ',', '\\')[0].Trim();
            if (string.IsNullOrEmpty(names) || Array.FindIndex(names.Split(','), n => n.Trim() == "*" || string.Equals(n.Trim(), host, StringComparison.OrdinalIgnoreCase)) < 0)
            {
                return false;
            }
            server = Environment.GetEnvironmentVariable("FENSANIX_COMPANY_SERVER") ?? "127.0.0.1:5432";
            companyDb = dbUser = Environment.GetEnvironmentVariable("FENSANIX_COMPANY_DB") ?? "SBOTEST";
            dbPassword = Environment.GetEnvironmentVariable("FENSANIX_DB_PASSWORD") ?? "fensanix";
            user = Environment.GetEnvironmentVariable("FENSANIX_SBO_USER") ?? "manager";
            password = Environment.GetEnvironmentVariable("FENSANIX_SBO_PASSWORD") ?? "manager";
            return true;
        }

        private int ConnectDatabase()
        {
            var singleSignOn = ApplyLoginContext();
            string server, companyDb, dbUser, dbPassword, user, password;
            var redirected = Redirect(out server, out companyDb, out dbUser, out dbPassword, out user, out password);
            m_sqlServer = IsSqlServer(DbServerType);
            if (DbServerType == 0 || redirected && !m_sqlServer)
            {
                DbServerType = BoDataServerTypes.dst_HANADB;
            }
            if (DbServerType != BoDataServerTypes.dst_HANADB && !m_sqlServer)
            {
                return SetError(-119, "The company database is a HANA or SQL Server database: set DbServerType to dst_HANADB or one of dst_MSSQL….");
            }
            if (m_sqlServer && !redirected)
            {
                // Server names the SQL Server (host[\instance][,port]); its databases are this machine's
                // PostgreSQL company databases, its admin login sa is their admin role.
                server = Environment.GetEnvironmentVariable("FENSANIX_COMPANY_SERVER") ?? "127.0.0.1:5432";
                if (string.Equals(dbUser, "sa", StringComparison.OrdinalIgnoreCase))
                {
                    dbUser = Environment.GetEnvironmentVariable("FENSANIX_DB_ADMIN") ?? "SYSTEM";
                }
            }
            var connection = new NpgsqlConnection();
            try
            {
                connection.ConnectionString = DatabaseConnectionString(server, companyDb, dbUser, dbPassword);
                connection.Open();
            }
            catch (Exception ex) when (ex is NpgsqlException || ex is ArgumentException || ex is FormatException || ex is System.Net.Sockets.SocketException)
            {
                connection.Dispose();
                return SetError(-119, "Connection to the company database '" + CompanyDB + "' on '" + Server + "' failed: " + ex.Message);
            }
            try
            {
                using (var command = new NpgsqlCommand(
                    "SELECT \"INTERNAL_K\" FROM \"OUSR\" WHERE \"USER_CODE\" = @user" + (singleSignOn ? string.Empty : " AND \"PASSWORD\" = md5(@password)"),
                    connection))
                {
                    command.Parameters.AddWithValue("user", user ?? string.Empty);
                    command.Parameters.AddWithValue("password", password ?? string.Empty);
                    var key = command.ExecuteScalar();
                    if (key == null)
                    {
                        connection.Dispose();
                        return SetError(-107, "Invalid user name or password for the company '" + CompanyDB + "'.");
                    }
                    UserSignature = Convert.ToInt32(key, CultureInfo.InvariantCulture);
                    UserName = user;
                }
                using (var command = new NpgsqlCommand("SELECT \"CompnyName\", \"Version\" FROM \"OADM\"", connection))
                using (var reader = command.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        CompanyName = reader.IsDBNull(0) ? string.Empty : reader.GetString(0);
                        Version = reader.IsDBNull(1) ? 0 : reader.GetInt32(1);
                    }
                }
            }
            catch (NpgsqlException ex)
            {
                connection.Dispose();
                return SetError(-119, "The database '" + CompanyDB + "' is no company database: " + ex.Message);
            }
            m_db = connection;
            m_columns.Clear();
            return 0;
        }

        private void DisconnectDatabase()
        {
            if (m_db == null)
            {
                return;
            }
            if (m_dbTransaction != null)
            {
                m_dbTransaction.Rollback();
                m_dbTransaction = null;
            }
            m_db.Dispose();
            m_db = null;
        }

        /// <summary>
        /// Runs work on the company's connection: inside the company's transaction under a savepoint (so
        /// that a failing statement leaves the transaction usable, as on the host), else in a transaction
        /// of its own when several statements must stand or fall together, else as it comes.
        /// </summary>
        internal T InDatabase<T>(Func<NpgsqlConnection, T> work, bool atomic)
        {
            lock (m_dbLock)
            {
                return InDatabaseLocked(work, atomic);
            }
        }

        private T InDatabaseLocked<T>(Func<NpgsqlConnection, T> work, bool atomic)
        {
            if (m_db == null)
            {
                throw new InvalidOperationException("The company is not connected.");
            }
            if (m_dbTransaction != null)
            {
                var savepoint = "di" + (++m_savepoint).ToString(CultureInfo.InvariantCulture);
                m_dbTransaction.Save(savepoint);
                try
                {
                    var result = work(m_db);
                    m_dbTransaction.Release(savepoint);
                    return result;
                }
                catch
                {
                    m_dbTransaction.Rollback(savepoint);
                    throw;
                }
            }
            if (!atomic)
            {
                return work(m_db);
            }
            using (var transaction = m_db.BeginTransaction())
            {
                var result = work(m_db);
                transaction.Commit();
                return result;
            }
        }

        /// <summary>Runs a statement with parameters (@p0, @p1…) on the company's connection.</summary>
        internal NpgsqlCommand Command(NpgsqlConnection connection, string sql, params object[] parameters)
        {
            var command = new NpgsqlCommand(sql, connection);
            for (int i = 0; i < parameters.Length; i++)
            {
                command.Parameters.AddWithValue("p" + i.ToString(CultureInfo.InvariantCulture), parameters[i] ?? DBNull.Value);
            }
            return command;
        }

        /// <summary>True for SQL Server's server types (dst_MSSQL … dst_MSSQL2022).</summary>
        internal static bool IsSqlServer(BoDataServerTypes type)
        {
            return type.ToString().StartsWith("dst_MSSQL", StringComparison.Ordinal);
        }

        /// <summary>Runs a statement of the code (HANA's or SQL Server's form) for a recordset and loads what it returns.</summary>
        private void RunDatabaseQuery(string statement, RecordsetObject recordset)
        {
            try
            {
                InDatabase(connection =>
                {
                    var sql = m_sqlServer ? MsSql.Rewrite(statement, null, MsSqlCatalog.Of(connection)) : HanaSql.Rewrite(statement);
                    using (var command = new NpgsqlCommand(sql, connection))
                    {
                        try
                        {
                            using (var reader = command.ExecuteReader())
                            {
                                LoadResult(reader, recordset);
                            }
                        }
                        catch (OverflowException)
                        {
                            // A number with more decimals than a System.Decimal holds (PostgreSQL keeps every
                            // decimal of a product, where the host gives a double): its columns are read as text.
                            using (var reader = command.ExecuteReader(System.Data.CommandBehavior.SchemaOnly))
                            {
                                var numeric = new bool[reader.FieldCount];
                                for (int i = 0; i < numeric.Length; i++)
                                {
                                    numeric[i] = reader.GetDataTypeName(i) == "numeric";
                                }
                                command.UnknownResultTypeList = numeric;
                            }
                            using (var reader = command.ExecuteReader())
                            {
                                LoadResult(reader, recordset);
                            }
                        }
                    }
                    return 0;
                }, false);
                SetError(0, string.Empty);
            }
            catch (PostgresException ex)
            {
                SetError(SqlErrorCode, ex.Message);
                throw new COMException(ex.Message + " [" + statement + "]", SqlErrorCode);
            }
        }

        /// <summary>
        /// The bridge's questions on the company database: an item's price in the business partner's
        /// price list (ITM1 by OCRD.ListNum; 0 and no currency when there is none), a currency's rate on
        /// a day (1 for the local currency, else ORTT), a user's permission (1 full, 2 read-only, 6 none:
        /// superusers have all, others what USR3 gives them).
        /// </summary>
        private void AnswerFromDatabase(string question, object[] arguments, RecordsetObject result)
        {
            InDatabase(connection =>
            {
                string sql;
                switch (question)
                {
                    case "GetItemPrice":
                        sql = "SELECT COALESCE(MAX(p.\"Price\"), 0) AS \"Price\", COALESCE(MAX(p.\"Currency\"), '') AS \"Currency\" FROM \"ITM1\" p " +
                            "JOIN \"OCRD\" c ON c.\"ListNum\" = p.\"PriceList\" WHERE c.\"CardCode\" = @p0 AND p.\"ItemCode\" = @p1";
                        arguments = new[] { arguments[0], arguments[1] };
                        break;
                    case "GetCurrencyRate":
                        sql = "SELECT CASE WHEN @p0 = (SELECT \"MainCurncy\" FROM \"OADM\" LIMIT 1) THEN 1.0 ELSE " +
                            "(SELECT \"Rate\" FROM \"ORTT\" WHERE \"Currency\" = @p0 AND \"RateDate\" = CAST(@p1 AS DATE)) END AS \"Rate\"";
                        break;
                    default:
                        sql = "SELECT CASE WHEN u.\"SUPERUSER\" = 'Y' THEN 1 ELSE COALESCE((SELECT CASE r.\"Permission\" WHEN 'F' THEN 1 WHEN 'R' THEN 2 ELSE 6 END " +
                            "FROM \"USR3\" r WHERE r.\"UserLink\" = u.\"INTERNAL_K\" AND r.\"PermId\" = @p1), 6) END AS \"Permission\" FROM \"OUSR\" u WHERE u.\"USER_CODE\" = @p0";
                        break;
                }
                using (var command = Command(connection, sql, arguments))
                using (var reader = command.ExecuteReader())
                {
                    LoadResult(reader, result);
                }
                return 0;
            }, false);
            if (question == "GetCurrencyRate" && (result.EoF || result.ValueAt(0) is double && (double)result.ValueAt(0) == 0))
            {
                throw new COMException("Update the exchange rate for currency '" + arguments[0] + "'.", -10);
            }
        }

        /// <summary>Loads the last result of a reader with the DI API's field types and empty values for NULL.</summary>
        internal static void LoadResult(NpgsqlDataReader reader, RecordsetObject recordset)
        {
            var names = new List<string>();
            var types = new List<BoFieldTypes>();
            var sizes = new List<int>();
            var rows = new List<object[]>();
            do
            {
                if (reader.FieldCount == 0)
                {
                    continue;
                }
                names.Clear();
                types.Clear();
                sizes.Clear();
                rows.Clear();
                var schema = reader.GetColumnSchema();
                for (int i = 0; i < reader.FieldCount; i++)
                {
                    names.Add(reader.GetName(i));
                    types.Add(reader.GetDataTypeName(i) == "numeric" ? BoFieldTypes.db_Float : FieldTypeOf(reader.GetFieldType(i)));
                    // A text column without a declared length (VARCHAR, TEXT) holds any length: -1.
                    sizes.Add(types[i] == BoFieldTypes.db_Alpha ? schema[i].ColumnSize ?? -1 : 0);
                }
                while (reader.Read())
                {
                    var row = new object[reader.FieldCount];
                    for (int i = 0; i < row.Length; i++)
                    {
                        row[i] = DiValue(reader.GetValue(i), types[i]);
                    }
                    rows.Add(row);
                }
            }
            while (reader.NextResult());
            recordset.Load(names, types, rows, sizes);
        }

        private static BoFieldTypes FieldTypeOf(Type type)
        {
            if (type == typeof(short) || type == typeof(int) || type == typeof(long) || type == typeof(bool) || type == typeof(byte))
            {
                return BoFieldTypes.db_Numeric;
            }
            if (type == typeof(decimal) || type == typeof(double) || type == typeof(float))
            {
                return BoFieldTypes.db_Float;
            }
            if (type == typeof(DateTime))
            {
                return BoFieldTypes.db_Date;
            }
            return BoFieldTypes.db_Alpha;
        }

        /// <summary>A database value as the DI API gives it: int, double, DateTime, string or bytes; NULL as empty.</summary>
        internal static object DiValue(object value, BoFieldTypes type)
        {
            switch (type)
            {
                case BoFieldTypes.db_Numeric:
                    if (value == null || value is DBNull)
                    {
                        return 0;
                    }
                    if (value is bool)
                    {
                        return (bool)value ? 1 : 0;
                    }
                    var number = Convert.ToInt64(value, CultureInfo.InvariantCulture);
                    return number >= int.MinValue && number <= int.MaxValue ? (object)(int)number : number;
                case BoFieldTypes.db_Float:
                    return value == null || value is DBNull ? 0d : Convert.ToDouble(value, CultureInfo.InvariantCulture);
                case BoFieldTypes.db_Date:
                    return value == null || value is DBNull ? EmptyDate : (DateTime)value;
                default:
                    if (value == null || value is DBNull)
                    {
                        return string.Empty;
                    }
                    // a binary column comes back as its bytes, as from the host
                    return value is byte[] ? value : Convert.ToString(value, CultureInfo.InvariantCulture);
            }
        }
    }

    /// <summary>
    /// The HANA forms PostgreSQL has no function or view for: SELECT TOP n, sequence.NEXTVAL/CURRVAL,
    /// ALTER TABLE … ADD (…)/DROP (…)/ALTER (…), a table's ROW/COLUMN store and ALTER PROCEDURE … RECOMPILE,
    /// N'…' literals, COLUMN TABLE and HANA's type names in definitions, CURRENT_UTCTIMESTAMP/CURRENT_UTCDATE,
    /// a sequence's RESET BY, a table name on UPDATE's SET targets, a table named unquoted in upper case,
    /// WITH HINT (…), RENAME INDEX,
    /// CREATE TYPE … AS TABLE, DO BEGIN … END blocks, a CALL's number arguments, a quoted qualifier naming an unquoted alias, ALTER TABLE … DROP PRIMARY KEY
    /// and HH (the hour of the day) in a format. Other text in literals, quoted names and comments stays as it is. The HANA ODBC driver stand-in does
    /// the same in C (stubs/HDBODBC/hanasql.c); tests/Fensanix.Tests/HanaOdbc/hana-sql-pairs.txt checks both.
    /// </summary>
    internal static class HanaSql
    {
        private static readonly Regex s_storeOrRecompile = new Regex(@"^\s*ALTER\s+(?:TABLE\s+(""(?:[^""]|"""")+""|\S+)\s+(?:ROW|COLUMN)|PROCEDURE\s+(""(?:[^""]|"""")+""|\S+)\s+RECOMPILE)\b[^;]*;?\s*$", RegexOptions.IgnoreCase);
        private static readonly Regex s_tableName = new Regex(@"(?<![A-Za-z0-9_$])(?i:FROM|JOIN|UPDATE|INSERT\s+INTO)\s+(?!CURRENT_)([A-Z][A-Z0-9_$]*)(?![A-Za-z0-9_$.(""])");
        private static readonly Regex s_quotedQualifier = new Regex(@"""([A-Z][A-Z0-9_]*)""(?=\.)");
        private static readonly Regex s_dropPrimaryKey = new Regex(@"^\s*ALTER\s+TABLE\s+(""(?:[^""]|"""")+""|\S+)\s+DROP\s+PRIMARY\s+KEY\s*;?\s*$", RegexOptions.IgnoreCase);
        private static readonly Regex s_top = new Regex(@"\bSELECT(\s+DISTINCT)?\s+TOP\s*(?:\(\s*(\d+)\s*\)|(\d+)\b)", RegexOptions.IgnoreCase);
        private static readonly Regex s_sequence = new Regex(@"(""(?:[^""]|"""")+""|\b[A-Za-z_][A-Za-z0-9_$]*)\s*\.\s*(NEXTVAL|CURRVAL)\b", RegexOptions.IgnoreCase);
        private static readonly Regex s_alterTable = new Regex(@"^\s*ALTER\s+(?:/\*.*?\*/\s*)?TABLE\s+(""(?:[^""]|"""")+""|\S+)\s+(ADD|DROP|ALTER)\s*\(", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        private static readonly Regex s_alterColumn = new Regex(@"^(""(?:[^""]|"""")+""|\S+)\s+(.*?)(?:\s+(NOT\s+NULL|NULL))?(?:\s+DEFAULT\s+(.*))?$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        private static readonly Regex s_resetBy = new Regex(@"\s+(RESET)\s+BY\b.*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        private static readonly Regex s_alterSequenceOnly = new Regex(@"^\s*ALTER\s+SEQUENCE\s+(""(?:[^""]|"""")+""|\S+)\s*;?\s*$", RegexOptions.IgnoreCase);
        private static readonly Regex s_updateTable = new Regex(@"^(?:\s*--[^\n]*\n)*\s*UPDATE\s+(""(?:[^""]|"""")+""|[A-Za-z_][A-Za-z0-9_$]*)\s+SET\s", RegexOptions.IgnoreCase);
        private static readonly Regex s_forUpdateOf = new Regex(@"(\s*)\b(FOR)\s+UPDATE\s+OF\s+(?:""(?:[^""]|"""")+""(?:\.""(?:[^""]|"""")+"")?\s*,\s*)*""(?:[^""]|"""")+""(?:\.""(?:[^""]|"""")+"")?", RegexOptions.IgnoreCase);
        private static readonly Regex s_qualifiedColumn = new Regex(@"(""(?:[^""]|"""")+"")\.""(?:[^""]|"""")+""");
        private static readonly Regex s_quotedName = new Regex(@"""(?:[^""]|"""")+""");
        private static readonly Regex s_outerJoin = new Regex(@"\b(?:LEFT|RIGHT|FULL)\s+(?:OUTER\s+)?JOIN\s+(""(?:[^""]|"""")+"")", RegexOptions.IgnoreCase);
        private static readonly Regex s_hint = new Regex(@"\s*\b(WITH)\s+HINT\s*\(", RegexOptions.IgnoreCase);
        private static readonly Regex s_tableType = new Regex(@"^(\s*CREATE\s+TYPE\s+(?:""(?:[^""]|"""")+""|\S+)\s+AS\s+)TABLE\s*(?=\()", RegexOptions.IgnoreCase);
        private static readonly Regex s_renameIndex = new Regex(@"^\s*RENAME\s+INDEX\s+(""(?:[^""]|"""")+""|\S+)(?=\s+TO\b)", RegexOptions.IgnoreCase);
        private static readonly Regex s_doBlock = new Regex(@"^\s*DO\s+BEGIN\b", RegexOptions.IgnoreCase);
        private static readonly Regex s_variable = new Regex(@"(?<!:):(?=[A-Za-z_])");
        private static readonly Regex s_into = new Regex(@"\bINTO\b", RegexOptions.IgnoreCase);
        private static readonly Regex s_loopWords = new Regex(@"\bEND\s+WHILE\b|\bWHILE\b|\bDO\b", RegexOptions.IgnoreCase);
        private static readonly Regex s_globalTemporary = new Regex(@"^((?:\s*--[^\n]*\n)*\s*CREATE\s+)GLOBAL\s+TEMPORARY\s+(?:(?:COLUMN|ROW)\s+)?(TABLE\b.*?)(?:\s+ON\s+COMMIT\s+PRESERVE\s+ROWS)?(\s*;?\s*)$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        private static readonly Regex s_formatFunction = new Regex(@"\bTO_(?:DATE|TIME|SECONDDATE|TIMESTAMP|N?VARCHAR)\s*\(", RegexOptions.IgnoreCase);
        private static readonly Regex s_formatHour = new Regex(@"HH(?!12|24)", RegexOptions.IgnoreCase);
        private static readonly Regex s_callNumber = new Regex(@"(?<=\bCALL\s+(?:""(?:[^""]|"""")+""|[A-Za-z_][A-Za-z0-9_$.]*)\s*\((?:[^;]*?[(,])?\s*)(-?\d+(?:\.\d+)?)(?=\s*[,)])", RegexOptions.IgnoreCase);

        // A table's definition, whose non-national VARCHAR and CHAR columns keep the collation mssql."varchar" (stubs/db/mssql.sql):
        // it sorts as the database's own, and by it SQL Server's catalogue tells them from NVARCHAR and NCHAR, which PostgreSQL
        // keeps as the same types
        private static readonly Regex s_tableDefinition = new Regex(@"^\s*(?:CREATE\s+(?:/\*.*?\*/\s*)?(?:(?:COLUMN|ROW)\s+)?|ALTER\s+(?:/\*.*?\*/\s*)?)TABLE\b", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        private static readonly Regex s_charColumn = new Regex(@"((?<![A-Za-z0-9_$])(?:VAR)?CHAR(?:\s*\(\s*\d+\s*\))?)(?![A-Za-z0-9_$(])", RegexOptions.IgnoreCase);

        // HANA's CHAR(n) function (the character of code n) where an expression stands, not the CHAR(n) type
        private static readonly Regex s_charFunction = new Regex(@"(?<=[(,=+|]\s*)N?CHAR\s*\(\s*(\d+)\s*\)", RegexOptions.IgnoreCase);
        // A string NULL, which HANA converts to the type of a UNION's other branches (a date); PostgreSQL converts only an untyped NULL
        private static readonly Regex s_stringNull = new Regex(@"\bCAST\s*\(\s*NULL\s+AS\s+N?VARCHAR\s*(?:\(\s*\d+\s*\))?\s*\)", RegexOptions.IgnoreCase);
        private static readonly KeyValuePair<Regex, string>[] s_words =
        {
            Word(@"\bCOLUMN\s+TABLE\b", "TABLE"),
            Word(@"\bROW\s+TABLE\b", "TABLE"),
            Word(@"\bNVARCHAR\b", "VARCHAR"),
            Word(@"\bNCHAR\b", "CHAR"),
            Word(@"\bN?CLOB\b", "TEXT"),
            Word(@"\bTINYINT\b", "SMALLINT"),
            Word(@"\bSECONDDATE\b", "TIMESTAMP"),
            Word(@"\bBLOB\b", "BYTEA"),
            Word(@"\bDOUBLE\b(?!\s+PRECISION)", "DOUBLE PRECISION"),
            Word(@"\bCS_[A-Z_]+\b", string.Empty),
            Word(@"\bCURRENT_UTCTIMESTAMP\b", "(CURRENT_TIMESTAMP AT TIME ZONE 'UTC')"),
            Word(@"\b(N)'", "'"),
            Word(@"\bCURRENT_UTCDATE\b", "CAST(CURRENT_TIMESTAMP AT TIME ZONE 'UTC' AS DATE)"),
        };

        /// <summary>
        /// HANA's ALTER TABLE t ROW / COLUMN (the table's store) and ALTER PROCEDURE p RECOMPILE change
        /// nothing PostgreSQL keeps: each only checks, as the host does, that the table or procedure exists.
        /// </summary>
        private static string RewriteStoreOrRecompile(string sql)
        {
            var match = s_storeOrRecompile.Match(sql);
            if (!match.Success)
            {
                return sql;
            }
            bool table = match.Groups[1].Success;
            var name = (table ? match.Groups[1] : match.Groups[2]).Value.Replace("'", "''");
            return "SELECT CAST(CAST('" + name + "' AS " + (table ? "regclass" : "regproc") + ") AS VARCHAR)";
        }

        /// <summary>
        /// RENAME INDEX a TO b as ALTER INDEX a RENAME TO b; nothing when b, cut to PostgreSQL's 63 characters
        /// of a name, is a already (HANA keeps names of up to 127 characters).
        /// </summary>
        private static string RewriteRenameIndex(string sql)
        {
            var match = s_renameIndex.Match(sql);
            if (!match.Success)
            {
                return sql;
            }
            Func<string, string> name = n => n.Trim().Trim('"');
            var rest = sql.Substring(match.Length).TrimStart();
            var into = rest.Substring(2).Trim().TrimEnd(';', ' ');
            return name(into).Substring(0, Math.Min(name(into).Length, 63)) == name(match.Groups[1].Value).Substring(0, Math.Min(name(match.Groups[1].Value).Length, 63))
                ? "SELECT 1 WHERE FALSE"
                : "ALTER INDEX " + match.Groups[1].Value + " RENAME " + rest;
        }

        private static KeyValuePair<Regex, string> Word(string pattern, string replacement)
        {
            return new KeyValuePair<Regex, string>(new Regex(pattern, RegexOptions.IgnoreCase), replacement);
        }

        internal static string Rewrite(string sql)
        {
            if (string.IsNullOrEmpty(sql))
            {
                return sql;
            }
            sql = RewriteStoreOrRecompile(sql);
            sql = RewriteRenameIndex(sql);
            sql = s_globalTemporary.Replace(sql, "$1UNLOGGED $2$3");
            if (s_tableDefinition.IsMatch(sql))
            {
                sql = Replace(sql, s_charColumn, m => m.Value + " COLLATE mssql.\"varchar\"");
            }
            sql = Replace(sql, s_sequence, m => (m.Groups[2].Value.ToUpperInvariant() == "NEXTVAL" ? "nextval('" : "currval('") + m.Groups[1].Value.Replace("'", "''") + "')");
            sql = Replace(sql, s_charFunction, m => "CHR(" + m.Groups[1].Value + ")");
            sql = Replace(sql, s_stringNull, m => "NULL");
            foreach (var word in s_words)
            {
                sql = Replace(sql, word.Key, m => word.Value);
            }
            sql = RewriteHints(sql);
            sql = RewriteForUpdateOf(sql);
            sql = RewriteTop(sql);
            sql = RewriteSequenceResetBy(sql);
            sql = RewriteUpdateSetTargets(sql);
            sql = RewriteUpdateFromTarget(sql);
            sql = Replace(sql, s_tableName, m => m.Groups[1].Value.Contains("_") ? m.Value.Substring(0, m.Groups[1].Index - m.Index) + "\"" + m.Groups[1].Value + "\"" : m.Value);
            sql = RewriteQuotedAliases(sql);
            sql = RewriteAlterTable(sql);
            // HANA converts a procedure's arguments to its parameters' types (15 to NVARCHAR); PostgreSQL
            // picks a procedure by the arguments' types, so a CALL's number arguments go as untyped literals
            sql = Replace(sql, s_callNumber, m => "'" + m.Groups[1].Value + "'");
            sql = RewriteFormatHours(sql);
            return RewriteDropPrimaryKey(RewriteDoBlock(RewriteWhile(s_tableType.Replace(sql, "$1"))));
        }

        /// <summary>
        /// HANA reads HH in a format (the second argument of TO_TIMESTAMP, TO_DATE, TO_VARCHAR …) as the hour
        /// of the day, PostgreSQL as the 12-hour clock's: it becomes HH24 (HH12 and HH24 stay).
        /// </summary>
        private static string RewriteFormatHours(string sql)
        {
            var mask = CodeMask(sql);
            var hours = new List<int>();
            foreach (Match match in s_formatFunction.Matches(sql))
            {
                if (!mask[match.Index])
                {
                    continue;
                }
                // the end of the first argument, then the literal after its comma
                int i = match.Index + match.Length, depth = 0, end;
                for (; i < sql.Length && !(mask[i] && depth == 0 && (sql[i] == ',' || sql[i] == ')')); i++)
                {
                    depth += !mask[i] ? 0 : sql[i] == '(' ? 1 : sql[i] == ')' ? -1 : 0;
                }
                int start = i + 1;
                while (start < sql.Length && char.IsWhiteSpace(sql[start]))
                {
                    start++;
                }
                if (i >= sql.Length || sql[i] != ',' || start >= sql.Length || sql[start] != '\'')
                {
                    continue;
                }
                for (end = start + 1; end < sql.Length && !mask[end]; end++)
                {
                }
                foreach (Match hour in s_formatHour.Matches(sql.Substring(start, end - start)))
                {
                    hours.Add(start + hour.Index + hour.Length);
                }
            }
            hours.Sort();
            for (int h = hours.Count - 1; h >= 0; h--)
            {
                sql = sql.Insert(hours[h], "24");
            }
            return sql;
        }

        /// <summary>
        /// HANA folds an unquoted alias to upper case, so "C"."X" names the alias written c: a quoted upper-case
        /// qualifier whose name stands in lower case, unquoted, in the statement's code is written as that word.
        /// </summary>
        private static string RewriteQuotedAliases(string sql)
        {
            var mask = CodeMask(sql);
            return s_quotedQualifier.Replace(sql, m =>
            {
                if (m.Index > 0 && !mask[m.Index - 1])
                {
                    return m.Value;
                }
                string alias = m.Groups[1].Value.ToLowerInvariant();
                foreach (Match word in new Regex(@"(?<![A-Za-z0-9_$""])" + Regex.Escape(alias) + @"(?![A-Za-z0-9_$""])").Matches(sql))
                {
                    if (mask[word.Index])
                    {
                        return alias;
                    }
                }
                return m.Value;
            });
        }

        /// <summary>
        /// HANA's ALTER TABLE t DROP PRIMARY KEY: PostgreSQL drops a key by its constraint's name, which a DO block
        /// looks up (an unquoted table name in upper case, as HANA folds it).
        /// </summary>
        private static string RewriteDropPrimaryKey(string sql)
        {
            var match = s_dropPrimaryKey.Match(sql);
            if (!match.Success)
            {
                return sql;
            }
            string table = match.Groups[1].Value.StartsWith("\"") ? match.Groups[1].Value : "\"" + match.Groups[1].Value.ToUpperInvariant() + "\"";
            return "DO $fensanix_pk$ BEGIN EXECUTE (SELECT format('ALTER TABLE %s DROP CONSTRAINT %I', CAST(c.conrelid AS regclass), c.conname) " +
                "FROM pg_constraint c WHERE c.contype = 'p' AND c.conrelid = CAST('" + table.Replace("'", "''") + "' AS regclass)); END $fensanix_pk$";
        }

        /// <summary>
        /// HANA's FOR UPDATE OF names columns ("T"."C", …), PostgreSQL's tables: the columns are left out. HANA
        /// also locks the matched rows of an outer join's nullable side, which PostgreSQL refuses: those tables
        /// are left out of the list, and the clause when none is left.
        /// </summary>
        private static string RewriteForUpdateOf(string sql)
        {
            var mask = CodeMask(sql);
            var outer = new HashSet<string>();
            foreach (Match join in s_outerJoin.Matches(sql))
            {
                if (mask[join.Index])
                {
                    outer.Add(join.Groups[1].Value);
                }
            }
            return Replace(sql, s_forUpdateOf, m =>
            {
                var kept = new List<string>();
                foreach (Match name in s_quotedName.Matches(s_qualifiedColumn.Replace(m.Value, "$1")))
                {
                    if (!outer.Contains(name.Value))
                    {
                        kept.Add(name.Value);
                    }
                }
                return kept.Count == 0 ? string.Empty : m.Groups[1].Value + "FOR UPDATE OF " + string.Join(", ", kept);
            });
        }

        /// <summary>SQLScript's WHILE c DO … END WHILE as PL/pgSQL's WHILE c LOOP … END LOOP.</summary>
        private static string RewriteWhile(string sql)
        {
            var mask = CodeMask(sql);
            var text = new StringBuilder();
            int copied = 0;
            bool inWhile = false;
            foreach (Match match in s_loopWords.Matches(sql))
            {
                var word = match.Value.ToUpperInvariant();
                if (!mask[match.Index] || (word == "DO" && !inWhile))
                {
                    continue;
                }
                inWhile = word == "WHILE";
                if (!inWhile)
                {
                    text.Append(sql, copied, match.Index - copied).Append(word == "DO" ? "LOOP" : "END LOOP");
                    copied = match.Index + match.Length;
                }
            }
            return text.Append(sql.Substring(copied)).ToString();
        }

        /// <summary>WITH HINT (…) is left out: PostgreSQL plans without hints.</summary>
        private static string RewriteHints(string sql)
        {
            while (true)
            {
                var mask = CodeMask(sql);
                int close = -1;
                Match hint = null;
                foreach (Match match in s_hint.Matches(sql))
                {
                    if (mask[match.Groups[1].Index] && (close = Closing(sql, mask, match.Index + match.Length)) >= 0)
                    {
                        hint = match;
                        break;
                    }
                }
                if (hint == null)
                {
                    return sql;
                }
                sql = sql.Substring(0, hint.Index) + sql.Substring(close + 1);
            }
        }

        /// <summary>True when the regex matches in SQL code (not in a literal, quoted name or comment).</summary>
        private static bool InCode(string sql, Regex regex)
        {
            var mask = CodeMask(sql);
            foreach (Match match in regex.Matches(sql))
            {
                if (mask[match.Index])
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>The closing parenthesis (code) of the one opened just before start, or -1.</summary>
        private static int Closing(string sql, bool[] mask, int start)
        {
            int depth = 0;
            for (int i = start; i < sql.Length; i++)
            {
                if (mask[i] && sql[i] == '(')
                {
                    depth++;
                }
                else if (mask[i] && sql[i] == ')' && depth-- == 0)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// DO BEGIN … END as a PostgreSQL DO block: its DECLAREs go to the block's declarations, each
        /// SELECT that returns rows opens a cursor of the block, and FETCH ALL after the block returns them.
        /// </summary>
        private static string RewriteDoBlock(string sql)
        {
            var start = s_doBlock.Match(sql);
            if (!start.Success)
            {
                return sql;
            }
            var mask = CodeMask(sql);
            int end = sql.Length;
            while (end > 0 && (char.IsWhiteSpace(sql[end - 1]) || sql[end - 1] == ';'))
            {
                end--;
            }
            if (end < start.Length + 3 || !mask[end - 3] || !Regex.IsMatch(sql.Substring(0, end), @"\bEND$", RegexOptions.IgnoreCase))
            {
                return sql;
            }
            var declarations = new StringBuilder();
            var open = new StringBuilder();
            var body = new StringBuilder();
            var fetch = new StringBuilder();
            int from = start.Length;
            int cursors = 0;
            for (int i = from; i <= end - 3; i++)
            {
                if (i < end - 3 && (!mask[i] || sql[i] != ';'))
                {
                    continue;
                }
                var whole = sql.Substring(from, i - from).Trim();
                from = i + 1;
                var wholeMask = CodeMask(whole);
                int lead = 0;
                while (lead < whole.Length && (!wholeMask[lead] || char.IsWhiteSpace(whole[lead])))
                {
                    lead++;
                }
                var statement = Replace(whole.Substring(lead), s_variable, m => string.Empty);
                if (statement.Length == 0)
                {
                    continue;
                }
                var declare = Regex.Match(statement, @"^DECLARE\b", RegexOptions.IgnoreCase);
                if (declare.Success)
                {
                    declarations.Append(statement.Substring(declare.Length).TrimStart()).Append(";\n");
                }
                else if (Regex.IsMatch(statement, @"^SELECT\b", RegexOptions.IgnoreCase) && !InCode(statement, s_into))
                {
                    var cursor = "fensanix_do_" + (++cursors).ToString(CultureInfo.InvariantCulture);
                    declarations.Append(cursor).Append(" refcursor := '").Append(cursor).Append("';\n");
                    open.Append("IF EXISTS (SELECT 1 FROM pg_cursors WHERE name = '").Append(cursor).Append("') THEN CLOSE ").Append(cursor).Append("; END IF;\n");
                    body.Append("OPEN ").Append(cursor).Append(" FOR ").Append(statement).Append(";\n");
                    fetch.Append(";\nFETCH ALL FROM ").Append(cursor);
                }
                else
                {
                    body.Append(statement).Append(";\n");
                }
            }
            return "DO $fensanix_do$\nDECLARE\n" + declarations + "BEGIN\n" + open + body + "END\n$fensanix_do$" + fetch;
        }

        /// <summary>
        /// A sequence's RESET BY (the value HANA restarts it with after a database restart) has no
        /// PostgreSQL form and no effect on a running database: the clause is left out, and an ALTER
        /// SEQUENCE that held only it does nothing.
        /// </summary>
        private static string RewriteSequenceResetBy(string sql)
        {
            if (!Regex.IsMatch(sql, @"^\s*(CREATE|ALTER)\s+SEQUENCE\b", RegexOptions.IgnoreCase))
            {
                return sql;
            }
            sql = Replace(sql, s_resetBy, m => string.Empty);
            return s_alterSequenceOnly.IsMatch(sql) ? "SELECT 1 WHERE FALSE" : sql;
        }

        /// <summary>UPDATE t SET t.c = … becomes UPDATE t SET c = …: PostgreSQL takes no table name on a SET target.</summary>
        private static string RewriteUpdateSetTargets(string sql)
        {
            var update = s_updateTable.Match(sql);
            if (!update.Success)
            {
                return sql;
            }
            var target = new Regex(@"(\bSET\s+|,\s*)" + Regex.Escape(update.Groups[1].Value) + @"\s*\.\s*(?=(?:""(?:[^""]|"""")+""|[A-Za-z_][A-Za-z0-9_$]*)\s*=(?!=))", RegexOptions.IgnoreCase);
            var mask = CodeMask(sql);
            return target.Replace(sql, m => mask[m.Index] ? m.Groups[1].Value : m.Value);
        }

        /// <summary>
        /// UPDATE t SET … FROM t [JOIN …] [WHERE w]: PostgreSQL takes no target table in FROM, so the target gets
        /// an alias and is matched to the FROM's t by its ctid, which lets SET read the joined tables too:
        /// UPDATE t AS "_target" SET … FROM t … WHERE "_target".ctid = t.ctid [AND (w)].
        /// </summary>
        private static string RewriteUpdateFromTarget(string sql)
        {
            var update = s_updateTable.Match(sql);
            if (!update.Success)
            {
                return sql;
            }
            var target = update.Groups[1].Value;
            var mask = CodeMask(sql);
            int depth = 0;
            for (int i = update.Index + update.Length; i < sql.Length; i++)
            {
                if (!mask[i])
                {
                    continue;
                }
                depth += sql[i] == '(' ? 1 : sql[i] == ')' ? -1 : 0;
                var from = depth == 0 ? Regex.Match(sql.Substring(i), @"^FROM\s+" + Regex.Escape(target) + @"(?![A-Za-z0-9_$""])", RegexOptions.IgnoreCase) : Match.Empty;
                if (from.Success && (i == 0 || !char.IsLetterOrDigit(sql[i - 1])))
                {
                    int end = sql.Length;
                    while (end > i && (char.IsWhiteSpace(sql[end - 1]) || sql[end - 1] == ';'))
                    {
                        end--;
                    }
                    string match = "\"_target\".ctid = " + target + ".ctid";
                    string body = sql.Substring(i, end - i);
                    int where = TopLevelWhere(body);
                    body = where < 0 ? body + " WHERE " + match : body.Substring(0, where) + "WHERE " + match + " AND (" + body.Substring(where + 5).Trim() + ")";
                    int afterTarget = update.Groups[1].Index + update.Groups[1].Length;
                    return sql.Substring(0, afterTarget) + " AS \"_target\"" + sql.Substring(afterTarget, i - afterTarget) + body + sql.Substring(end);
                }
            }
            return sql;
        }

        /// <summary>Where the statement's own WHERE (not one inside parentheses, a literal or a name) starts, else -1.</summary>
        private static int TopLevelWhere(string sql)
        {
            var mask = CodeMask(sql);
            int depth = 0;
            for (int i = 0; i < sql.Length; i++)
            {
                if (!mask[i])
                {
                    continue;
                }
                depth += sql[i] == '(' ? 1 : sql[i] == ')' ? -1 : 0;
                if (depth == 0 && (i == 0 || !(char.IsLetterOrDigit(sql[i - 1]) || sql[i - 1] == '_' || sql[i - 1] == '"'))
                    && Regex.IsMatch(sql.Substring(i), @"^WHERE(?![A-Za-z0-9_$""])", RegexOptions.IgnoreCase))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>True for each character that is SQL code (not in a literal, quoted name or comment).</summary>
        private static bool[] CodeMask(string sql)
        {
            var mask = new bool[sql.Length];
            for (int i = 0; i < sql.Length;)
            {
                char c = sql[i];
                int end;
                if (c == '\'' || c == '"')
                {
                    end = i + 1;
                    while (end < sql.Length)
                    {
                        if (sql[end] == c)
                        {
                            if (end + 1 < sql.Length && sql[end + 1] == c)
                            {
                                end += 2;
                                continue;
                            }
                            end++;
                            break;
                        }
                        end++;
                    }
                }
                else if (c == '-' && i + 1 < sql.Length && sql[i + 1] == '-')
                {
                    end = sql.IndexOf('\n', i);
                    end = end < 0 ? sql.Length : end;
                }
                else if (c == '/' && i + 1 < sql.Length && sql[i + 1] == '*')
                {
                    end = sql.IndexOf("*/", i + 2, StringComparison.Ordinal);
                    end = end < 0 ? sql.Length : end + 2;
                }
                else
                {
                    mask[i++] = true;
                    continue;
                }
                i = end;
            }
            return mask;
        }

        /// <summary>Replaces the matches whose last group (the keyword) is SQL code.</summary>
        private static string Replace(string sql, Regex regex, Func<Match, string> replacement)
        {
            var mask = CodeMask(sql);
            return regex.Replace(sql, m => mask[m.Groups[m.Groups.Count - 1].Index] ? replacement(m) : m.Value);
        }

        /// <summary>SELECT TOP n (or TOP (n)) … becomes SELECT … LIMIT n, at the end of the SELECT's own level of parentheses.</summary>
        private static string RewriteTop(string sql)
        {
            while (true)
            {
                var mask = CodeMask(sql);
                Match last = null;
                foreach (Match match in s_top.Matches(sql))
                {
                    if (mask[match.Index])
                    {
                        last = match;
                    }
                }
                if (last == null)
                {
                    return sql;
                }
                int depth = 0;
                int end = sql.Length;
                for (int i = last.Index + last.Length; i < sql.Length; i++)
                {
                    if (!mask[i])
                    {
                        continue;
                    }
                    if (sql[i] == '(')
                    {
                        depth++;
                    }
                    else if (sql[i] == ')' && depth-- == 0)
                    {
                        end = i;
                        break;
                    }
                    else if (sql[i] == ';' && depth == 0)
                    {
                        end = i;
                        break;
                    }
                }
                var limit = " LIMIT " + (last.Groups[2].Success ? last.Groups[2].Value : last.Groups[3].Value) + " ";
                sql = sql.Substring(0, end).TrimEnd() + limit + sql.Substring(end);
                sql = sql.Substring(0, last.Index) + "SELECT" + last.Groups[1].Value + sql.Substring(last.Index + last.Length);
            }
        }

        /// <summary>HANA's "c type [NOT] NULL [DEFAULT x]" of ALTER (…) as PostgreSQL's TYPE, SET/DROP NOT NULL and SET DEFAULT of column c.</summary>
        private static string AlterColumn(string definition)
        {
            var column = s_alterColumn.Match(definition);
            var name = column.Groups[1].Value;
            var text = new StringBuilder(name).Append(" TYPE ").Append(column.Groups[2].Value.Trim());
            if (column.Groups[3].Success)
            {
                text.Append(", ALTER COLUMN ").Append(name).Append(column.Groups[3].Value.StartsWith("NOT", StringComparison.OrdinalIgnoreCase) ? " SET NOT NULL" : " DROP NOT NULL");
            }
            if (column.Groups[4].Success)
            {
                text.Append(", ALTER COLUMN ").Append(name).Append(" SET DEFAULT ").Append(column.Groups[4].Value.Trim());
            }
            return text.ToString();
        }

        /// <summary>ALTER TABLE t ADD (a …, b …) becomes ALTER TABLE t ADD COLUMN a …, ADD COLUMN b …; DROP and ALTER likewise.</summary>
        private static string RewriteAlterTable(string sql)
        {
            var match = s_alterTable.Match(sql);
            if (!match.Success)
            {
                return sql;
            }
            var mask = CodeMask(sql);
            var parts = new List<string>();
            int depth = 0;
            int start = match.Index + match.Length;
            int close = -1;
            for (int i = start; i < sql.Length && close < 0; i++)
            {
                if (!mask[i])
                {
                    continue;
                }
                switch (sql[i])
                {
                    case '(':
                        depth++;
                        break;
                    case ')':
                        if (depth-- == 0)
                        {
                            parts.Add(sql.Substring(start, i - start).Trim());
                            close = i;
                        }
                        break;
                    case ',':
                        if (depth == 0)
                        {
                            parts.Add(sql.Substring(start, i - start).Trim());
                            start = i + 1;
                        }
                        break;
                }
            }
            if (close < 0)
            {
                return sql;
            }
            var action = match.Groups[2].Value.ToUpperInvariant() + " COLUMN ";
            var text = new StringBuilder("ALTER TABLE ").Append(match.Groups[1].Value).Append(' ');
            for (int i = 0; i < parts.Count; i++)
            {
                text.Append(i > 0 ? ", " : string.Empty).Append(action).Append(action == "ALTER COLUMN " ? AlterColumn(parts[i]) : parts[i]);
            }
            return text.Append(sql.Substring(close + 1)).ToString();
        }
    }
}
