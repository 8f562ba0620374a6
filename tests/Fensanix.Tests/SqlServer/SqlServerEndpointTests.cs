/*
 * Starts SqlServerStandIn.exe under mono on a loopback port, once for all of the class's tests,
 * and checks what SqlClient gets from it: a refused login, parameterised inserts, reads and
 * deletes on TORDENIA_FILES with their row counts and column types, a rolled-back transaction, and
 * the data layer's transaction notification call. Each test writes under its own AppVersion, so it
 * touches only its own rows and removes them. The Endpoint fixture waits for the process's first
 * output line before any test connects, and it clears the connection pools before it kills the
 * process.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Tests.LogexServices;
using Fensanix.Tests.Scale;
using Xunit;

namespace Fensanix.Tests.SqlServer
{
    /// <summary>
    /// The SQL Server stand-in (bin/SqlServerStandIn.exe, on a loopback port of its own) serving the test company
    /// (FENSANIX_COMPANY_DB, else SBOTEST, brought up to date by the update tool) to the framework's SqlClient, as
    /// the add-on loader downloads the add-on's files: its table TORDENIA_FILES, read with a parameter. The login
    /// is sa, the database administrator FENSANIX_DB_ADMIN, with FENSANIX_DB_PASSWORD (default fensanix).
    /// </summary>
    public sealed class SqlServerEndpointTests : IClassFixture<SqlServerEndpointTests.Endpoint>
    {
        /// <summary>
        /// xUnit shares one instance across the class's tests through IClassFixture, so a single
        /// process serves all of them and is disposed after the last one.
        /// </summary>
        public sealed class Endpoint : IDisposable
        {
            readonly Process m_process;

            public Endpoint()
            {
                Port = ScaleStandInProcess.FreeLoopbackPort();
                // The executable's path is quoted so that a folder with spaces stays one argument;
                // standard output is redirected so the constructor can wait on it.
                m_process = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(LogexAssemblies.BinFolder, "SqlServerStandIn.exe") + "\" --port " + Port)
                {
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                });
                // its first line says that it listens
                m_process.StandardOutput.ReadLine();
            }

            public int Port { get; }

            public void Dispose()
            {
                // Pooled SqlClient connections are cleared before the kill, so no pooled
                // connection is left pointing at the ended process.
                SqlConnection.ClearAllPools();
                // Kill throws InvalidOperationException when the process has already exited; that
                // case is ignored so that Dispose still frees the Process object.
                try { m_process.Kill(); } catch (InvalidOperationException) { }
                m_process.Dispose();
            }
        }

        /// <summary>
        /// This is a single-row insert; the parameterised test appends a second VALUES tuple to it
        /// to insert two rows at once.
        /// </summary>
        const string Insert = "INSERT INTO \"TORDENIA_FILES\" (\"AppId\", \"AppVersion\", \"FileName\", \"Data\") VALUES (@appId, @appVersion, @fileName, @data)";
        readonly Endpoint m_endpoint;
        /// <summary>
        /// xUnit builds a new class instance for each test, so each test gets its own tds- version,
        /// and CountFiles and the deletes match only that version.
        /// </summary>
        readonly string m_version = "tds-" + Guid.NewGuid().ToString("N").Substring(0, 12);

        public SqlServerEndpointTests(Endpoint endpoint)
        {
            m_endpoint = endpoint;
        }

        /// <summary>
        /// Connects to the fixture's port and the FENSANIX_COMPANY_DB database as sa; a null
        /// password takes the FENSANIX_DB_PASSWORD setting, and the wrong-password test passes its
        /// own.
        /// </summary>
        SqlConnection Open(string password = null)
        {
            var builder = new SqlConnectionStringBuilder
            {
                DataSource = "127.0.0.1," + m_endpoint.Port,
                InitialCatalog = SqlServerCompany.Setting("FENSANIX_COMPANY_DB", "SBOTEST"),
                UserID = "sa",
                Password = password ?? SqlServerCompany.Setting("FENSANIX_DB_PASSWORD", "fensanix"),
                ApplicationName = "Fensanix.Tests",
            };
            var connection = new SqlConnection(builder.ConnectionString);
            connection.Open();
            return connection;
        }

        /// <summary>
        /// namesAndValues must come in name, value pairs (index 0 a name, index 1 its value, and so
        /// on); AddWithValue infers each parameter's SQL type from the CLR type of its value.
        /// </summary>
        static SqlCommand Command(SqlConnection connection, string sql, params object[] namesAndValues)
        {
            SqlCommand command = connection.CreateCommand();
            command.CommandText = sql;
            for (int i = 0; i < namesAndValues.Length; i += 2)
            {
                command.Parameters.AddWithValue((string)namesAndValues[i], namesAndValues[i + 1]);
            }
            return command;
        }

        int CountFiles(SqlConnection connection)
        {
            return Convert.ToInt32(Command(connection, "SELECT COUNT(*) FROM \"TORDENIA_FILES\" WHERE \"AppVersion\" = @appVersion", "@appVersion", m_version).ExecuteScalar());
        }

        [Fact]
        public void Login_WithAWrongPassword_IsRefusedWith18456()
        {
            // Open runs inside the lambda, so the refused login surfaces as the SqlException that
            // Assert.Throws catches; Dispose runs only if the login succeeds.
            SqlException refused = Assert.Throws<SqlException>(() => Open("not-the-password").Dispose());

            // 18456 is the error number SQL Server gives for a failed login, and its message names
            // the sa login.
            Assert.Equal(18456, refused.Number);
            Assert.Contains("Login failed for user 'sa'.", refused.Message);
        }

        [Fact]
        public void ParameterisedCommands_WriteAndReadTheFilesTableWithRowCountsAndTypedColumns()
        {
            // There are 20000 bytes, each index cast to byte so the values wrap: 256 gives 0 and
            // 19999 gives 31.
            var data = Enumerable.Range(0, 20000).Select(i => (byte)i).ToArray();
            var uploaded = new DateTime(2024, 2, 29, 13, 14, 15, 500);
            using (SqlConnection connection = Open())
            {
                // Two rows go in one statement, Add-On.dll with the 20000 bytes and Add-On.pdb
                // with an empty array, so ExecuteNonQuery must report 2.
                SqlCommand insert = Command(connection, Insert + ", (@appId, @appVersion, @fileName2, @empty)",
                    "@appId", 2, "@appVersion", m_version, "@fileName", "Add-On.dll", "@data", data, "@fileName2", "Add-On.pdb", "@empty", new byte[0]);
                Assert.Equal(2, insert.ExecuteNonQuery());

                var rows = new List<object[]>();
                // @uploaded and @size come back as columns, which shows how DateTime and decimal
                // parameters pass through the endpoint; ORDER BY FileName puts the .dll row before
                // the .pdb row.
                using (SqlDataReader reader = Command(connection,
                    "SELECT \"AppId\", \"FileName\", \"Data\", @uploaded AS \"Uploaded\", @size AS \"Size\" FROM \"TORDENIA_FILES\" WHERE \"AppId\" = @appId AND \"AppVersion\" = @appVersion ORDER BY \"FileName\"",
                    "@uploaded", uploaded, "@size", 19.53125m, "@appId", 2, "@appVersion", m_version).ExecuteReader())
                {
                    // GetFieldType must give int, string, byte[], DateTime and decimal for the
                    // five columns, in that order.
                    Assert.Equal(new[] { typeof(int), typeof(string), typeof(byte[]), typeof(DateTime), typeof(decimal) },
                        Enumerable.Range(0, reader.FieldCount).Select(reader.GetFieldType));
                    while (reader.Read())
                    {
                        var row = new object[reader.FieldCount];
                        reader.GetValues(row);
                        rows.Add(row);
                    }
                }
                // rows[0] must return the whole byte array together with the exact milliseconds
                // and decimal; rows[1] must return an empty array, not null, as its Data.
                Assert.Equal(new object[] { 2, "Add-On.dll", data, uploaded, 19.53125m }, rows[0]);
                Assert.Equal(new object[] { 2, "Add-On.pdb", new byte[0], uploaded, 19.53125m }, rows[1]);

                // The delete must report both rows, and the count afterwards must be 0, so this
                // version leaves nothing in the table.
                Assert.Equal(2, Command(connection, "DELETE FROM \"TORDENIA_FILES\" WHERE \"AppVersion\" = @appVersion", "@appVersion", m_version).ExecuteNonQuery());
                Assert.Equal(0, CountFiles(connection));
            }
        }

        [Fact]
        public void TransactionNotification_OverTheDirectConnection_GivesTheProceduresOutputParameters()
        {
            // the data layer's call (EXEC … @error OUTPUT, @error_message OUTPUT) of the product's procedure, which refuses
            // its own test object and accepts a sales order (its queue row is rolled back with the scope)
            using (TordeniaDbConnection.GetNewTransactionScope())
            using (var connection = new TordeniaDbConnectionSql(SqlServerCompany.ConnectionString(SqlServerCompany.Company, m_endpoint.Port)))
            {
                connection.Open();
                // Each call's first result row holds the procedure's output parameters, read here
                // as columns 0 and 1.
                DataRow refused = connection.DbTool.ExecuteTordeniaSP(true, "TORDENIA_TEST", "T", 1, "InternalKey", "0").Tables[0].Rows[0];
                DataRow accepted = connection.DbTool.ExecuteTordeniaSP(true, "17", "A", 1, "DocEntry", "1").Tables[0].Rows[0];
                // Joining the two columns with a space lets one assertion check both the error
                // number and the message.
                Assert.Equal("666666 TORDENIA_SP_TransactionNotification is installed", refused[0] + " " + refused[1]);
                Assert.Equal("0 Ok", accepted[0] + " " + accepted[1]);
            }
        }

        [Fact]
        public void Transaction_RolledBack_LeavesNothing()
        {
            using (SqlConnection connection = Open())
            {
                // The count below runs inside this transaction, so it sees the uncommitted row.
                using (SqlTransaction transaction = connection.BeginTransaction())
                {
                    SqlCommand insert = Command(connection, Insert, "@appId", 2, "@appVersion", m_version, "@fileName", "Add-On.dll", "@data", new byte[] { 1, 2, 3 });
                    // SqlClient requires every command on a connection with a pending local
                    // transaction to carry that transaction; without this line, ExecuteNonQuery
                    // throws InvalidOperationException.
                    insert.Transaction = transaction;
                    Assert.Equal(1, insert.ExecuteNonQuery());
                    SqlCommand count = Command(connection, "SELECT COUNT(*) FROM \"TORDENIA_FILES\" WHERE \"AppVersion\" = @appVersion", "@appVersion", m_version);
                    count.Transaction = transaction;
                    Assert.Equal(1, Convert.ToInt32(count.ExecuteScalar()));

                    transaction.Rollback();
                }
                // After the rollback, the same connection must count no rows for this version.
                Assert.Equal(0, CountFiles(connection));
            }
            using (SqlConnection other = Open())
            {
                // A second connection must see no row either, so nothing was committed.
                Assert.Equal(0, CountFiles(other));
            }
        }
    }
}
