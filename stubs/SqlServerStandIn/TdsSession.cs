// Stand-in for the ERP host's SQL Server (see Program.cs): one client connection, from its pre-login to its
// end, on one PostgreSQL connection as the client's login.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using IsolationLevel = System.Data.IsolationLevel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using Npgsql;
using NpgsqlTypes;
using SAPbobsCOM;

namespace SqlServerStandIn
{
    internal sealed class TdsSession
    {
        public static readonly string PostgresServer = Environment.GetEnvironmentVariable("FENSANIX_COMPANY_SERVER") ?? "127.0.0.1:5432";
        static readonly string s_admin = Environment.GetEnvironmentVariable("FENSANIX_DB_ADMIN") ?? "SYSTEM";
        static readonly string s_redirect = Environment.GetEnvironmentVariable("FENSANIX_MSSQL_REDIRECT");
        static readonly string s_company = Environment.GetEnvironmentVariable("FENSANIX_COMPANY_DB") ?? "SBOTEST";
        static readonly string s_companyPassword = Environment.GetEnvironmentVariable("FENSANIX_DB_PASSWORD") ?? "fensanix";
        // The statement of the command that the reader's current result set comes from (not public in Npgsql 4.1).
        static readonly PropertyInfo s_statementIndex = typeof(NpgsqlDataReader).GetProperty("StatementIndex", BindingFlags.Instance | BindingFlags.NonPublic);
        static readonly Regex s_use = new Regex(@"^\s*USE\s+(?:\[([^\]]+)\]|""([^""]+)""|([\w$#@]+))\s*;?", RegexOptions.IgnoreCase);
        const byte SqlBatch = 0x01, Rpc = 0x03, Attention = 0x06, Login7 = 0x10, TransactionManager = 0x0E, PreLogin = 0x12;
        const string BatchSavepoint = "tds_batch";

        sealed class Message
        {
            public byte Type, Status;
            public byte[] Data;
        }

        /// <summary>
        /// An RPC parameter: its value for the rules and PostgreSQL, and its type and value as sent; an output parameter's
        /// value and type after the call.
        /// </summary>
        sealed class Parameter
        {
            public string Name;
            public bool Output;
            public object Value;
            public NpgsqlDbType Type;
            public byte[] Sent;
            public Col Column;
            public object Returned;
        }

        readonly TcpClient m_client;
        readonly NetworkStream m_stream;
        readonly int m_id;
        readonly BlockingCollection<Message> m_inbox = new BlockingCollection<Message>();
        int m_packetSize = 4096;
        string m_role, m_password, m_app, m_loginDatabase, m_database;
        NpgsqlConnection m_connection;
        NpgsqlTransaction m_transaction;
        long m_transactionId;
        // The command running for the client, which an attention cancels (the attention may come before it runs).
        readonly object m_cancelLock = new object();
        NpgsqlCommand m_running;
        volatile bool m_attention;

        public TdsSession(TcpClient client, int id)
        {
            m_client = client;
            m_stream = client.GetStream();
            m_id = id;
        }

        public void Run()
        {
            try
            {
                new System.Threading.Thread(Receive) { IsBackground = true }.Start();
                foreach (Message m in m_inbox.GetConsumingEnumerable())
                {
                    // Only the two reset flags of the request header are read. A reset that keeps
                    // the transaction (0x10) does nothing here while a transaction is open. SQL
                    // Server's sp_reset_connection still clears the session's state and keeps only
                    // the transaction.
                    if ((m.Status & 0x18) != 0 && m_connection != null)
                    {
                        Reset((m.Status & 0x08) != 0);
                    }
                    switch (m.Type)
                    {
                        case PreLogin: AnswerPreLogin(); break;
                        case Login7: if (!Login(m.Data)) return; break;
                        case SqlBatch: RunBatch(m.Data); break;
                        case Rpc: RunRpc(m.Data); break;
                        case TransactionManager: RunTransactionRequest(m.Data); break;
                        case Attention:
                            m_attention = false;
                            var reply = Reply();
                            reply.DoneToken(TdsOut.Done, TdsOut.Attention, 0, 0);
                            reply.End();
                            break;
                        // Any other message type, such as a bulk load, ends the connection here,
                        // whereas SQL Server serves it.
                        default:
                            Log("message type 0x{0:X2} is not served; connection closed", m.Type);
                            return;
                    }
                }
            }
            catch (Exception e) when (e is IOException || e is SocketException || e is ObjectDisposedException)
            {
            }
            catch (Exception e)
            {
                Log("connection closed on a request not served: {0}", e.Message);
            }
            finally
            {
                m_transaction?.Dispose();
                m_connection?.Dispose();
                m_client.Close();
            }
        }

        /// <summary>Reads the client's messages into the inbox; an attention cancels the running command at once.</summary>
        void Receive()
        {
            try
            {
                for (Message m; (m = Read()) != null;)
                {
                    if (m.Type == Attention)
                    {
                        lock (m_cancelLock)
                        {
                            m_attention = true;
                            m_running?.Cancel();
                        }
                    }
                    m_inbox.Add(m);
                }
            }
            catch (Exception e) when (e is IOException || e is SocketException || e is ObjectDisposedException)
            {
            }
            finally
            {
                m_inbox.CompleteAdding();
            }
        }

        /// <summary>One message: its packets' data up to the one marked last; null at the end of the stream.</summary>
        Message Read()
        {
            var data = new MemoryStream();
            Message m = null;
            for (bool last = false; !last;)
            {
                byte[] header = ReadExactly(8);
                if (header == null)
                {
                    return null;
                }
                if (m == null)
                {
                    m = new Message { Type = header[0], Status = header[1] };
                }
                last = (header[1] & 0x01) != 0;
                byte[] body = ReadExactly(((header[2] << 8) | header[3]) - 8);
                if (body == null)
                {
                    return null;
                }
                data.Write(body, 0, body.Length);
            }
            m.Data = data.ToArray();
            return m;
        }

        byte[] ReadExactly(int count)
        {
            var buffer = new byte[count];
            for (int read = 0, n; read < count; read += n)
            {
                if ((n = m_stream.Read(buffer, read, count - read)) == 0)
                {
                    return null;
                }
            }
            return buffer;
        }

        TdsOut Reply()
        {
            return new TdsOut(m_stream, m_packetSize, m_id);
        }

        void Log(string format, params object[] args)
        {
            Console.WriteLine("#" + m_id + " " + string.Format(CultureInfo.InvariantCulture, format, args));
        }

        /// <summary>Version 11.0.7001, no encryption, no instance, no MARS.</summary>
        void AnswerPreLogin()
        {
            var reply = Reply();
            byte[][] options = { new byte[] { 11, 0, 0x1B, 0x59, 0, 0 }, new byte[] { 2 }, new byte[] { 0 }, new byte[0], new byte[] { 0 } };
            int offset = options.Length * 5 + 1;
            for (int i = 0; i < options.Length; i++)
            {
                reply.Byte(i);
                reply.Byte(offset >> 8);
                reply.Byte(offset);
                reply.Byte(0);
                reply.Byte(options[i].Length);
                offset += options[i].Length;
            }
            reply.Byte(0xFF);
            foreach (byte[] option in options)
            {
                reply.Bytes(option);
            }
            reply.End();
        }

        bool Login(byte[] d)
        {
            Func<int, string> field = at => Encoding.Unicode.GetString(d, UShort(d, at), 2 * UShort(d, at + 2));
            string user = field(40), database = field(68);
            byte[] password = new byte[2 * UShort(d, 46)];
            for (int i = 0; i < password.Length; i++)
            {
                int b = d[UShort(d, 44) + i] ^ 0xA5;
                password[i] = (byte)((b << 4) | (b >> 4));
            }
            // The sa login is not a login of its own here. It signs in as the FENSANIX_DB_ADMIN
            // role (default SYSTEM) with the password given, and every other user name is taken as
            // a PostgreSQL role of that name.
            m_role = string.Equals(user, "sa", StringComparison.OrdinalIgnoreCase) ? s_admin : user;
            m_password = Encoding.Unicode.GetString(password);
            m_app = field(48);
            m_loginDatabase = database.Length == 0 ? "master" : database;
            var reply = Reply();
            try
            {
                // Windows integrated security is refused with a login error here, where SQL Server
                // would accept it.
                if ((d[25] & 0x80) != 0)
                {
                    throw new PostgresException("Integrated security is not served: give a login and password.", "FATAL", "FATAL", "28000");
                }
                // A login to a database this server lacks does not always fail here. Open may
                // redirect it to the company database (FENSANIX_MSSQL_REDIRECT), or serve master
                // from PostgreSQL's own postgres database, where SQL Server answers error 4060.
                m_connection = Open(m_loginDatabase);
            }
            catch (Exception e) when (e is NpgsqlException || e is TimeoutException)
            {
                string state = (e as PostgresException)?.SqlState;
                if (state == "3D000")
                {
                    reply.Message(4060, 1, 11, "Cannot open database \"" + m_loginDatabase + "\" requested by the login. The login failed.");
                }
                // an empty password is refused by Npgsql itself where the server asks for one (no SqlState, no inner exception)
                if (state == "3D000" || state == "28P01" || state == "28000" || (m_password.Length == 0 && e.GetType() == typeof(NpgsqlException) && e.InnerException == null))
                {
                    reply.Message(18456, 1, 14, "Login failed for user '" + user + "'.");
                }
                else
                {
                    reply.Message(50000, 1, 16, e.Message);
                }
                reply.DoneToken(TdsOut.Done, TdsOut.Error, 0, 0);
                reply.End();
                Log("login {0} to {1} from {2} failed: {3}", user, m_loginDatabase, m_app, e.Message);
                return false;
            }
            m_database = m_loginDatabase;
            reply.EnvChange(1, m_database, "master");
            reply.Message(5701, 2, 0, "Changed database context to '" + m_database + "'.");
            // The language is always us_english, whatever the login record asks for, where SQL
            // Server uses the requested or the login's default language.
            reply.EnvChange(2, "us_english", "");
            reply.Message(5703, 1, 0, "Changed language setting to us_english.");
            reply.EnvChange(7, TdsOut.Collation, new byte[0]);
            const string program = "SqlServerStandIn";
            reply.Byte(0xAD);
            reply.UShort(1 + 4 + 1 + 2 * program.Length + 4);
            reply.Byte(1);
            reply.Bytes(new byte[] { 0x74, 0x00, 0x00, 0x04 });
            reply.BVarChar(program);
            reply.Bytes(new byte[] { 11, 0, 0x1B, 0x59 });
            int packetSize = BitConverter.ToInt32(d, 8);
            if (packetSize >= 512 && packetSize <= 32767)
            {
                reply.EnvChange(4, packetSize.ToString(CultureInfo.InvariantCulture), m_packetSize.ToString(CultureInfo.InvariantCulture));
            }
            reply.DoneToken(TdsOut.Done, 0, 0, 0);
            reply.End();
            if (packetSize >= 512 && packetSize <= 32767)
            {
                m_packetSize = packetSize;
            }
            Log("login {0} to {1} from {2}", user, m_database, m_app);
            return true;
        }

        /// <summary>
        /// FENSANIX_MSSQL_REDIRECT (database names, comma-separated, or * for any database this server lacks) serves a
        /// database the customer programs name as this machine's company (FENSANIX_COMPANY_DB, default SBOTEST) as its
        /// role with FENSANIX_DB_PASSWORD (default fensanix), as FENSANIX_DI_REDIRECT does for the DI API.
        /// </summary>
        static bool Redirects(string database)
        {
            if (string.IsNullOrEmpty(s_redirect) || string.Equals(database, "master", StringComparison.OrdinalIgnoreCase) || string.Equals(database, s_company, StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }
            string[] names = Array.ConvertAll(s_redirect.Split(','), n => n.Trim());
            if (Array.Exists(names, n => string.Equals(n, database, StringComparison.OrdinalIgnoreCase)))
            {
                return true;
            }
            if (Array.IndexOf(names, "*") < 0)
            {
                return false;
            }
            using (var connection = Connect(s_company, s_company, s_companyPassword, "SqlServerStandIn"))
            using (var command = new NpgsqlCommand("SELECT 1 FROM pg_database WHERE datname = @name", connection))
            {
                command.Parameters.AddWithValue("name", database);
                return command.ExecuteScalar() == null;
            }
        }

        NpgsqlConnection Open(string database)
        {
            if (Redirects(database))
            {
                return Connect(s_company, s_company, s_companyPassword, m_app);
            }
            try
            {
                return Connect(database, m_role, m_password, m_app);
            }
            catch (PostgresException e) when (e.SqlState == "3D000" && string.Equals(database, "master", StringComparison.OrdinalIgnoreCase))
            {
                // no master database (the SQL Server catalogue's) on this server yet: PostgreSQL's own
                return Connect("postgres", m_role, m_password, m_app);
            }
        }

        static NpgsqlConnection Connect(string database, string role, string password, string app)
        {
            string[] server = PostgresServer.Split(':');
            var builder = new NpgsqlConnectionStringBuilder
            {
                Host = server[0],
                Port = server.Length > 1 ? int.Parse(server[1], CultureInfo.InvariantCulture) : 5432,
                Username = role,
                Password = password,
                Database = database,
                ApplicationName = app,
                Enlist = false,
            };
            var connection = new NpgsqlConnection(builder.ConnectionString);
            try
            {
                connection.Open();
            }
            catch
            {
                connection.Dispose();
                throw;
            }
            return connection;
        }

        /// <summary>A pooled connection handed on (sp_reset_connection): its transaction ends unless kept, its session is new, on the login's database.</summary>
        void Reset(bool endTransaction)
        {
            if (endTransaction && m_transaction != null)
            {
                m_transaction.Dispose();
                m_transaction = null;
            }
            if (m_transaction == null)
            {
                if (m_database != m_loginDatabase)
                {
                    Use(null, m_loginDatabase);
                }
                new NpgsqlCommand("DISCARD ALL", m_connection).ExecuteNonQuery();
            }
        }

        void RunBatch(byte[] d)
        {
            int headers = BitConverter.ToInt32(d, 0);
            string text = Encoding.Unicode.GetString(d, headers, d.Length - headers);
            var reply = Reply();
            bool ok = Execute(reply, text, new List<Parameter>(), TdsOut.Done);
            reply.DoneToken(TdsOut.Done, ok ? (ushort)0 : TdsOut.Error, 0, 0);
            reply.End();
        }

        /// <summary>
        /// One or more calls: sp_executesql (statement, parameter definitions, parameters) and named procedures,
        /// each ended by its return status, output parameters and DONEPROC.
        /// </summary>
        void RunRpc(byte[] d)
        {
            int pos = BitConverter.ToInt32(d, 0);
            var reply = Reply();
            while (pos < d.Length)
            {
                int nameLength = UShort(d, pos), procedureId = 0;
                string name = null;
                pos += 2;
                if (nameLength == 0xFFFF)
                {
                    procedureId = UShort(d, pos);
                    pos += 2;
                }
                else
                {
                    name = Encoding.Unicode.GetString(d, pos, 2 * nameLength);
                    pos += 2 * nameLength;
                }
                pos += 2;
                var parameters = new List<Parameter>();
                while (pos < d.Length && d[pos] != 0x80 && d[pos] != 0xFF && d[pos] != 0xFE)
                {
                    parameters.Add(ReadParameter(d, ref pos));
                }
                bool more = pos < d.Length;
                pos++;
                bool ok;
                if (procedureId == 10 || string.Equals(name, "sp_executesql", StringComparison.OrdinalIgnoreCase))
                {
                    ok = Execute(reply, parameters[0].Value as string ?? "", parameters.Skip(2).ToList(), TdsOut.DoneInProc);
                }
                else if (name != null)
                {
                    string call = "EXEC " + name + " " + string.Join(", ", parameters.Select(p => p.Name + " = " + p.Name + (p.Output ? " OUTPUT" : "")));
                    ok = Execute(reply, call, parameters, TdsOut.DoneInProc);
                }
                else
                {
                    // Any procedure id other than sp_executesql's (10), such as those of
                    // sp_prepare, sp_execute or the cursor procedures, is answered with error
                    // 2812, where SQL Server runs it.
                    ok = false;
                    Error(reply, 2812, "Remote procedure " + procedureId + " is not served.");
                }
                // On success the return status is always 0, whatever the procedure itself returns,
                // unlike SQL Server, which sends the procedure's RETURN value.
                reply.ReturnStatus(ok ? 0 : -6);
                for (int i = 0; i < parameters.Count; i++)
                {
                    if (parameters[i].Output && parameters[i].Column != null)
                    {
                        reply.ReturnValue(i, parameters[i].Name, parameters[i].Column, parameters[i].Returned);
                    }
                    else if (parameters[i].Output)
                    {
                        reply.ReturnValue(i, parameters[i].Name, parameters[i].Sent);
                    }
                }
                reply.DoneToken(TdsOut.DoneProc, (ushort)((more ? TdsOut.More : 0) | (ok ? 0 : TdsOut.Error)), 0, 0);
            }
            reply.End();
        }

        /// <summary>Begin, commit, rollback (of all, or to a save point) and save point of the client's transaction.</summary>
        void RunTransactionRequest(byte[] d)
        {
            int pos = BitConverter.ToInt32(d, 0);
            int request = UShort(d, pos);
            pos += 2;
            var reply = Reply();
            bool ok = true;
            try
            {
                byte isolation = request == 5 ? d[pos++] : (byte)0;
                string name = BVarChar(d, ref pos);
                bool beginAgain = (request == 7 || request == 8) && (d[pos++] & 0x01) != 0;
                if (request == 8 && name.Length > 0 && m_transaction != null)
                {
                    m_transaction.Rollback(name);
                }
                else if (request == 9 && m_transaction != null)
                {
                    m_transaction.Save(name);
                }
                else if ((request == 7 || request == 8 || request == 9) && m_transaction == null)
                {
                    ok = false;
                    Error(reply, request == 7 ? 3902 : request == 8 ? 3903 : 628, "The request has no corresponding BEGIN TRANSACTION.");
                }
                else if (request == 7 || request == 8)
                {
                    if (request == 7)
                    {
                        m_transaction.Commit();
                    }
                    else
                    {
                        m_transaction.Rollback();
                    }
                    m_transaction.Dispose();
                    m_transaction = null;
                    reply.EnvChange(request == 7 ? 9 : 10, new byte[0], BitConverter.GetBytes(m_transactionId));
                    if (beginAgain)
                    {
                        isolation = d[pos++];
                        BVarChar(d, ref pos);
                        request = 5;
                    }
                }
                else if (request != 5)
                {
                    ok = false;
                    Error(reply, 50000, "Transaction manager request " + request + " is not served.");
                }
                if (request == 5)
                {
                    // A begin that asks for no change of level (0) starts a read-committed
                    // transaction here, whatever level the session had, as SQL Server would keep
                    // it. Snapshot (5) runs as PostgreSQL's repeatable read, and read uncommitted
                    // behaves as read committed, as PostgreSQL treats it.
                    IsolationLevel[] levels = { IsolationLevel.ReadCommitted, IsolationLevel.ReadUncommitted, IsolationLevel.ReadCommitted, IsolationLevel.RepeatableRead, IsolationLevel.Serializable, IsolationLevel.RepeatableRead };
                    m_transaction = m_connection.BeginTransaction(levels[isolation < levels.Length ? isolation : 0]);
                    reply.EnvChange(8, BitConverter.GetBytes(++m_transactionId), new byte[0]);
                }
            }
            catch (Exception e) when (e is NpgsqlException || e is InvalidOperationException)
            {
                ok = false;
                Error(reply, e);
            }
            reply.DoneToken(TdsOut.Done, ok ? (ushort)0 : TdsOut.Error, 0, 0);
            reply.End();
        }

        /// <summary>
        /// Runs one batch as one PostgreSQL command: its result sets and each statement's DONE (doneToken, with
        /// more to come) go to the reply; false after an error, which the reply then holds.
        /// </summary>
        bool Execute(TdsOut reply, string text, List<Parameter> parameters, byte doneToken)
        {
            bool savepoint = false;
            try
            {
                // USE is recognised only at the very start of a batch, where SQL Server takes it
                // anywhere in one.
                Match use = s_use.Match(text);
                if (use.Success)
                {
                    Use(reply, use.Groups[1].Value + use.Groups[2].Value + use.Groups[3].Value);
                    text = text.Substring(use.Length);
                    if (text.Trim().Length == 0)
                    {
                        return true;
                    }
                }
                var values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                foreach (Parameter p in parameters)
                {
                    values[p.Name] = p.Value;
                }
                // the output parameters as the batch's variables of their type (text as varchar, the type of the procedures'
                // parameters, which PL/pgSQL's CALL assigns only to a variable of their own type); their values at its end
                // come as its last result set
                var outputs = parameters.Where(p => p.Output).ToDictionary(p => p.Name,
                    p => p.Type == NpgsqlDbType.Double ? "float" : p.Type == NpgsqlDbType.Text ? "nvarchar" : p.Type.ToString().ToLowerInvariant(), StringComparer.OrdinalIgnoreCase);
                string sql = MsSql.Rewrite(text, values, MsSqlCatalog.Of(m_connection), outputs);
                // A failing batch is rolled back to this savepoint as a whole, which undoes its
                // earlier statements too. Outside a transaction, PostgreSQL runs the command's
                // statements in one implicit transaction, so they likewise stand or fall together.
                // SQL Server by default undoes only the failing statement.
                if (m_transaction != null)
                {
                    m_transaction.Save(BatchSavepoint);
                    savepoint = true;
                }
                using (var command = new NpgsqlCommand(sql, m_connection, m_transaction) { CommandTimeout = 0 })
                {
                    foreach (Parameter p in parameters.Where(p => p.Name.Length > 1))
                    {
                        command.Parameters.Add(p.Value is DBNull ? new NpgsqlParameter(p.Name, p.Type) { Value = DBNull.Value } : new NpgsqlParameter(p.Name, p.Value));
                    }
                    lock (m_cancelLock)
                    {
                        if (m_attention)
                        {
                            return true;
                        }
                        m_running = command;
                    }
                    using (NpgsqlDataReader reader = command.ExecuteReader())
                    {
                        int done = 0;
                        for (bool more = reader.FieldCount > 0; more && !m_attention; more = reader.NextResult())
                        {
                            int statement = (int)s_statementIndex.GetValue(reader);
                            for (; done < statement; done++)
                            {
                                StatementDone(reply, doneToken, reader.Statements[done]);
                            }
                            // Each result set's rows are held in full before any is sent, where
                            // SQL Server streams them. An attention stops the reading, and the
                            // rows read so far are still sent.
                            var rows = new List<object[]>();
                            while (!m_attention && reader.Read())
                            {
                                var row = new object[reader.FieldCount];
                                for (int i = 0; i < row.Length; i++)
                                {
                                    row[i] = reader.IsDBNull(i) ? null : reader.GetValue(i);
                                }
                                rows.Add(row);
                            }
                            if (outputs.Count > 0 && statement == reader.Statements.Count - 1)
                            {
                                int column = 0;
                                foreach (string name in outputs.Keys)
                                {
                                    Parameter output = parameters.First(p => p.Output && string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase));
                                    output.Column = Describe(reader, column, rows);
                                    output.Returned = rows.Count > 0 ? rows[0][column] : null;
                                    column++;
                                }
                                done = statement + 1;
                                continue;
                            }
                            Col[] cols = Enumerable.Range(0, reader.FieldCount).Select(i => Describe(reader, i, rows)).ToArray();
                            reply.ColMetadata(cols);
                            foreach (object[] row in rows)
                            {
                                reply.Row(cols, row);
                                reply.Spill();
                            }
                            reply.DoneToken(doneToken, TdsOut.More | TdsOut.Count, TdsOut.SelectCommand, rows.Count);
                            done = statement + 1;
                        }
                        while (reader.NextResult())
                        {
                        }
                        for (; done < reader.Statements.Count; done++)
                        {
                            StatementDone(reply, doneToken, reader.Statements[done]);
                        }
                    }
                }
                if (savepoint)
                {
                    m_transaction.Release(BatchSavepoint);
                }
                return true;
            }
            catch (Exception e) when (!(e is IOException || e is SocketException || e is ObjectDisposedException))
            {
                if (savepoint)
                {
                    try
                    {
                        m_transaction.Rollback(BatchSavepoint);
                    }
                    catch (NpgsqlException)
                    {
                    }
                }
                Error(reply, e);
                return false;
            }
            finally
            {
                lock (m_cancelLock)
                {
                    m_running = null;
                }
            }
        }

        static void StatementDone(TdsOut reply, byte doneToken, NpgsqlStatement statement)
        {
            switch (statement.StatementType)
            {
                case StatementType.Insert:
                case StatementType.CreateTableAs:
                    reply.DoneToken(doneToken, TdsOut.More | TdsOut.Count, TdsOut.InsertCommand, statement.Rows);
                    break;
                case StatementType.Update:
                    reply.DoneToken(doneToken, TdsOut.More | TdsOut.Count, TdsOut.UpdateCommand, statement.Rows);
                    break;
                case StatementType.Delete:
                    reply.DoneToken(doneToken, TdsOut.More | TdsOut.Count, TdsOut.DeleteCommand, statement.Rows);
                    break;
                default:
                    reply.DoneToken(doneToken, TdsOut.More, 0, 0);
                    break;
            }
        }

        /// <summary>USE: the session goes on in another database (reply null: on reset, nothing is said).</summary>
        void Use(TdsOut reply, string database)
        {
            NpgsqlConnection next = Open(database);
            m_transaction?.Dispose();
            m_transaction = null;
            m_connection.Dispose();
            m_connection = next;
            if (reply != null)
            {
                reply.EnvChange(1, database, m_database);
                reply.Message(5701, 1, 0, "Changed database context to '" + database + "'.");
            }
            m_database = database;
        }

        /// <summary>The SQL Server type of a PostgreSQL result column (its values at hand for a numeric's scale).</summary>
        static Col Describe(NpgsqlDataReader reader, int i, List<object[]> rows)
        {
            string name = reader.GetName(i), type = reader.GetDataTypeName(i);
            Match facets = Regex.Match(type, @"\((\d+)(?:,\s*(\d+))?\)");
            int size = facets.Success ? int.Parse(facets.Groups[1].Value, CultureInfo.InvariantCulture) : -1;
            var col = new Col { Name = name == "?column?" ? "" : name, Type = Col.NVarChar, Size = size > 0 && size <= 4000 ? 2 * size : Col.Max };
            switch (type.EndsWith("[]", StringComparison.Ordinal) ? "" : Regex.Replace(type, @"\(\d+(,\s*\d+)?\)", ""))
            {
                case "smallint": col.Type = Col.IntN; col.Size = 2; break;
                case "integer": col.Type = Col.IntN; col.Size = 4; break;
                case "bigint":
                case "oid": col.Type = Col.IntN; col.Size = 8; break;
                case "boolean": col.Type = Col.BitN; col.Size = 1; break;
                case "real": col.Type = Col.FltN; col.Size = 4; break;
                case "double precision": col.Type = Col.FltN; col.Size = 8; break;
                case "timestamp":
                case "timestamp with time zone":
                case "date": col.Type = Col.DateTimeN; col.Size = 8; break;
                case "uuid": col.Type = Col.Guid; col.Size = 16; break;
                case "bytea": col.Type = Col.VarBinary; col.Size = Col.Max; break;
                case "numeric":
                    int scale = facets.Groups[2].Success ? int.Parse(facets.Groups[2].Value, CultureInfo.InvariantCulture)
                        : size > 0 ? 0 : rows.Select(r => r[i] is decimal ? (decimal.GetBits((decimal)r[i])[3] >> 16) & 0xFF : 0).DefaultIfEmpty(0).Max();
                    col.Type = Col.DecimalN;
                    col.Precision = (byte)(size > 0 && size < 38 ? size : 38);
                    col.Scale = (byte)Math.Min(scale, col.Precision);
                    col.Size = col.Precision <= 9 ? 5 : col.Precision <= 19 ? 9 : col.Precision <= 28 ? 13 : 17;
                    break;
            }
            return col;
        }

        void Error(TdsOut reply, Exception e)
        {
            var postgres = e as PostgresException ?? e.InnerException as PostgresException;
            Error(reply, postgres == null ? 50000 : SqlStateNumber(postgres.SqlState), postgres?.MessageText ?? e.Message);
        }

        void Error(TdsOut reply, int number, string text)
        {
            // Every error goes out with state 1 and severity 16, where SQL Server's severity and
            // state vary with the error.
            reply.Message(number, 1, 16, text);
            Log("error {0}: {1}", number, text);
        }

        /// <summary>
        /// SQL Server's number for a PostgreSQL error, where the product checks numbers (a failed login, a
        /// deadlock or serialization failure to retry, a transaction that cannot commit) or reads them (duplicate
        /// key, invalid object or column, missing database); 50000 otherwise.
        /// </summary>
        static int SqlStateNumber(string sqlState)
        {
            switch (sqlState)
            {
                case "28P01": case "28000": return 18456;
                case "40P01": case "40001": return 1205;
                case "25P02": return 3930;
                case "23505": return 2627;
                case "42P01": return 208;
                case "42703": return 207;
                case "3D000": return 911;
                default: return 50000;
            }
        }

        static int UShort(byte[] d, int at)
        {
            return d[at] | (d[at + 1] << 8);
        }

        static string BVarChar(byte[] d, ref int pos)
        {
            int length = 2 * d[pos++];
            pos += length;
            return Encoding.Unicode.GetString(d, pos - length, length);
        }

        static Parameter ReadParameter(byte[] d, ref int pos)
        {
            var p = new Parameter();
            p.Name = BVarChar(d, ref pos);
            p.Output = (d[pos++] & 0x01) != 0;
            int start = pos;
            p.Value = ReadValue(d, ref pos, out p.Type) ?? DBNull.Value;
            p.Sent = new byte[pos - start];
            Array.Copy(d, start, p.Sent, 0, p.Sent.Length);
            return p;
        }

        /// <summary>A parameter's TYPE_INFO and value: the value (null for NULL) and its PostgreSQL type.</summary>
        static object ReadValue(byte[] d, ref int pos, out NpgsqlDbType type)
        {
            byte t = d[pos++];
            int length;
            switch (t)
            {
                case 0x1F: type = NpgsqlDbType.Text; return null;
                case 0x30: case 0x32: length = 1; break;
                case 0x34: length = 2; break;
                case 0x38: case 0x3A: case 0x3B: case 0x7A: length = 4; break;
                case 0x3C: case 0x3D: case 0x3E: case 0x7F: length = 8; break;
                case 0x24: case 0x26: case 0x68: case 0x6D: case 0x6E: case 0x6F:
                    length = d[pos++];
                    if (t == 0x26) t = length == 8 ? (byte)0x7F : length == 4 ? (byte)0x38 : length == 2 ? (byte)0x34 : (byte)0x30;
                    if (t == 0x68) t = 0x32;
                    if (t == 0x6D) t = length == 8 ? (byte)0x3E : (byte)0x3B;
                    if (t == 0x6E) t = length == 8 ? (byte)0x3C : (byte)0x7A;
                    if (t == 0x6F) t = length == 8 ? (byte)0x3D : (byte)0x3A;
                    length = d[pos++];
                    break;
                case 0x37: case 0x3F: case 0x6A: case 0x6C:
                    type = NpgsqlDbType.Numeric;
                    pos += 2;
                    int scale = d[pos++];
                    length = d[pos++];
                    pos += length;
                    if (length == 0) return null;
                    var digits = new byte[17];
                    Array.Copy(d, pos - length + 1, digits, 0, length - 1);
                    return new decimal(BitConverter.ToInt32(digits, 0), BitConverter.ToInt32(digits, 4), BitConverter.ToInt32(digits, 8), d[pos - length] == 0, (byte)scale);
                case 0x28: case 0x29: case 0x2A: case 0x2B:
                    type = t == 0x28 ? NpgsqlDbType.Date : t == 0x29 ? NpgsqlDbType.Time : t == 0x2A ? NpgsqlDbType.Timestamp : NpgsqlDbType.TimestampTz;
                    int timeScale = t == 0x28 ? 0 : d[pos++];
                    length = d[pos++];
                    pos += length;
                    if (length == 0) return null;
                    int timeLength = t == 0x28 ? 0 : timeScale <= 2 ? 3 : timeScale <= 4 ? 4 : 5;
                    long ticks = 0;
                    for (int i = timeLength - 1; i >= 0; i--) ticks = (ticks << 8) | d[pos - length + i];
                    ticks *= (long)Math.Pow(10, 7 - timeScale);
                    if (t == 0x29) return new TimeSpan(ticks);
                    int at = pos - length + timeLength;
                    DateTime date = new DateTime(1, 1, 1).AddDays(d[at] | (d[at + 1] << 8) | (d[at + 2] << 16)).AddTicks(ticks);
                    if (t == 0x2B) return new DateTimeOffset(date, TimeSpan.Zero).ToOffset(TimeSpan.FromMinutes(BitConverter.ToInt16(d, at + 3)));
                    return date;
                case 0xA5: case 0xAD: case 0xA7: case 0xAF: case 0xE7: case 0xEF: case 0xF1:
                    int max = 0xFFFF;
                    if (t == 0xF1)
                    {
                        if (d[pos++] != 0) { BVarChar(d, ref pos); BVarChar(d, ref pos); pos += 2 + 2 * UShort(d, pos); }
                    }
                    else
                    {
                        max = UShort(d, pos);
                        pos += t == 0xA5 || t == 0xAD ? 2 : 7;
                    }
                    type = t == 0xA5 || t == 0xAD ? NpgsqlDbType.Bytea : NpgsqlDbType.Text;
                    byte[] data;
                    if (max == 0xFFFF)
                    {
                        long total = BitConverter.ToInt64(d, pos);
                        pos += 8;
                        if (total == -1) return null;
                        var chunks = new MemoryStream();
                        for (int chunk; (chunk = BitConverter.ToInt32(d, pos)) != 0; pos += 4 + chunk)
                        {
                            chunks.Write(d, pos + 4, chunk);
                        }
                        pos += 4;
                        data = chunks.ToArray();
                    }
                    else
                    {
                        length = UShort(d, pos);
                        pos += 2;
                        if (length == 0xFFFF) return null;
                        data = new byte[length];
                        Array.Copy(d, pos, data, 0, length);
                        pos += length;
                    }
                    return t == 0xA5 || t == 0xAD ? data : (t == 0xA7 || t == 0xAF ? Encoding.GetEncoding(1252) : Encoding.Unicode).GetString(data);
                case 0x22: case 0x23: case 0x63:
                    pos += t == 0x22 ? 4 : 9;
                    type = t == 0x22 ? NpgsqlDbType.Bytea : NpgsqlDbType.Text;
                    length = BitConverter.ToInt32(d, pos);
                    pos += 4;
                    if (length == -1) return null;
                    pos += length;
                    if (t == 0x22)
                    {
                        var image = new byte[length];
                        Array.Copy(d, pos - length, image, 0, length);
                        return image;
                    }
                    return (t == 0x23 ? Encoding.GetEncoding(1252) : Encoding.Unicode).GetString(d, pos - length, length);
                default:
                    throw new NotSupportedException("Parameters of TDS type 0x" + t.ToString("X2") + " are not served.");
            }
            // the fixed-size types, nullable or not (t is the fixed type now)
            switch (t)
            {
                case 0x30: case 0x34: type = NpgsqlDbType.Smallint; break;
                case 0x32: type = NpgsqlDbType.Boolean; break;
                case 0x38: type = NpgsqlDbType.Integer; break;
                case 0x7F: type = NpgsqlDbType.Bigint; break;
                case 0x3B: type = NpgsqlDbType.Real; break;
                case 0x3E: type = NpgsqlDbType.Double; break;
                case 0x3C: case 0x7A: type = NpgsqlDbType.Numeric; break;
                case 0x24: type = NpgsqlDbType.Uuid; break;
                default: type = NpgsqlDbType.Timestamp; break;
            }
            pos += length;
            if (length == 0) return null;
            int v = pos - length;
            switch (t)
            {
                case 0x30: return (short)d[v];
                case 0x32: return d[v] != 0;
                case 0x34: return BitConverter.ToInt16(d, v);
                case 0x38: return BitConverter.ToInt32(d, v);
                case 0x7F: return BitConverter.ToInt64(d, v);
                case 0x3B: return BitConverter.ToSingle(d, v);
                case 0x3E: return BitConverter.ToDouble(d, v);
                case 0x3C: return (((long)BitConverter.ToInt32(d, v) << 32) | BitConverter.ToUInt32(d, v + 4)) / 10000m;
                case 0x7A: return BitConverter.ToInt32(d, v) / 10000m;
                case 0x24: var guid = new byte[16]; Array.Copy(d, v, guid, 0, 16); return new Guid(guid);
                case 0x3D: return new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(d, v)).AddTicks((long)Math.Round(BitConverter.ToUInt32(d, v + 4) * 100000L / 3.0));
                default: return new DateTime(1900, 1, 1).AddDays(UShort(d, v)).AddMinutes(UShort(d, v + 2));
            }
        }
    }
}
