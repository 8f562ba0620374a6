using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Text;
using System.Transactions;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.HanaClient;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.SboNotification;
using Fensanix.Foundation.SboNotification.Messages;
using Xunit;

namespace Fensanix.Tests.HanaOdbc
{
    /// <summary>
    /// The product's direct connection (TordeniaDbConnectionHana over ODBC) on the HANA ODBC driver stand-in
    /// that stubs/db/setup.sh builds and registers, signed in as the database login FENSANIX_DB_ADMIN
    /// (default SYSTEM), not as the company's own role. Each job runs in a transaction that is rolled back,
    /// so the company keeps none of what it made. Settings: FENSANIX_COMPANY_SERVER, FENSANIX_COMPANY_DB,
    /// FENSANIX_DB_ADMIN, FENSANIX_DB_PASSWORD.
    /// </summary>
    public class HanaOdbcTests
    {
        private const string Driver = "/usr/local/lib/fensanix/libodbcHDB.so";

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate IntPtr RewriteFunction(byte[] statement);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate void FreeFunction(IntPtr sql);

        [DllImport("libdl.so.2")]
        private static extern IntPtr dlopen(string file, int mode);

        [DllImport("libdl.so.2")]
        private static extern IntPtr dlsym(IntPtr handle, string name);

        private static string Setting(string name, string fallback)
        {
            var value = Environment.GetEnvironmentVariable(name);
            return string.IsNullOrEmpty(value) ? fallback : value;
        }

        /// <summary>The connection string of the company with the administrator's database login.</summary>
        private static SboConnectionString Company()
        {
            return new SboConnectionString
            {
                ServerType = SboServerType.HANA,
                Server = Setting("FENSANIX_COMPANY_SERVER", "127.0.0.1:5432"),
                CompanyDB = Setting("FENSANIX_COMPANY_DB", "SBOTEST"),
                DbUserName = Setting("FENSANIX_DB_ADMIN", "SYSTEM"),
                DbPassword = Setting("FENSANIX_DB_PASSWORD", "fensanix"),
                UserName = Setting("FENSANIX_SBO_USER", "manager"),
                Password = Setting("FENSANIX_SBO_PASSWORD", "manager"),
            };
        }

        /// <summary>
        /// The driver's own rewrite. The driver is loaded with its names kept to itself (RTLD_LOCAL), as a
        /// driver manager loads it: in the global scope its ODBC names would stand before the driver
        /// manager's own for the connections the other tests open.
        /// </summary>
        private static string DriverRewrite(string sql)
        {
            var driver = dlopen(Driver, 2);
            Assert.NotEqual(IntPtr.Zero, driver);
            var rewrite = (RewriteFunction)System.Runtime.InteropServices.Marshal.GetDelegateForFunctionPointer(dlsym(driver, "fensanix_hana_rewrite"), typeof(RewriteFunction));
            var free = (FreeFunction)System.Runtime.InteropServices.Marshal.GetDelegateForFunctionPointer(dlsym(driver, "fensanix_hana_free"), typeof(FreeFunction));
            var pointer = rewrite(Encoding.UTF8.GetBytes(sql + "\0"));
            var bytes = new List<byte>();
            for (int i = 0; System.Runtime.InteropServices.Marshal.ReadByte(pointer, i) != 0; i++)
            {
                bytes.Add(System.Runtime.InteropServices.Marshal.ReadByte(pointer, i));
            }
            free(pointer);
            return Encoding.UTF8.GetString(bytes.ToArray());
        }

        private static string DiApiRewrite(string sql)
        {
            var hanaSql = typeof(SAPbobsCOM.Company).Assembly.GetType("SAPbobsCOM.HanaSql");
            return (string)hanaSql.GetMethod("Rewrite", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { sql });
        }

        private static string Normalized(string sql)
        {
            return sql.Replace("\r\n", "\n").Trim();
        }

        /// <summary>The statement pairs of hana-sql-pairs.txt beside this file.</summary>
        private static List<KeyValuePair<string, string>> Pairs([CallerFilePath] string here = null)
        {
            var pairs = new List<KeyValuePair<string, string>>();
            var hana = new StringBuilder();
            var postgres = new StringBuilder();
            StringBuilder current = hana;
            foreach (var line in File.ReadAllLines(Path.Combine(Path.GetDirectoryName(here), "hana-sql-pairs.txt")))
            {
                if (line.StartsWith("#", StringComparison.Ordinal) && current == hana && hana.ToString().Trim().Length == 0)
                {
                    continue;
                }
                if (line == "=>")
                {
                    current = postgres;
                }
                else if (line == "----")
                {
                    pairs.Add(new KeyValuePair<string, string>(Normalized(hana.ToString()), Normalized(postgres.ToString())));
                    hana.Clear();
                    postgres.Clear();
                    current = hana;
                }
                else
                {
                    current.Append(line).Append('\n');
                }
            }
            return pairs;
        }

        [Fact]
        public void TheDriverAndTheDiApiStandInTakeTheHostsStatementsAsThePairsSay()
        {
            var wrong = new List<string>();
            foreach (var pair in Pairs())
            {
                // The product sends its statements with \r\n line ends.
                var statement = pair.Key.Replace("\n", "\r\n");
                foreach (var rewrite in new Func<string, string>[] { DriverRewrite, DiApiRewrite })
                {
                    var result = Normalized(rewrite(statement));
                    if (result != pair.Value)
                    {
                        wrong.Add(rewrite.Method.Name + ": " + pair.Key + "\n gives " + result + "\n not " + pair.Value);
                    }
                }
            }
            Assert.Empty(wrong);
            Assert.True(Pairs().Count >= 10);
        }

        [Fact]
        public void TheNotificationServiceTakesTheMessageTheInsertHelperQueuedOverTheDirectConnection()
        {
            TordeniaDbConnectionMgr.GI.SetConnectionSource(Company());
            using (new TransactionScope())
            using (var connection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct))
            {
                Assert.IsType<TordeniaDbConnectionHana>(connection);
                var hana = (HanaTool)connection.DbTool;
                // The updater's table and sequence (CREATE COLUMN TABLE, CREATE/ALTER SEQUENCE … RESET BY).
                hana.CreateUpdateTableNotInTransaction(typeof(TordeniaNotificationQueueTable));
                var resetBy = "SELECT IFNULL( MAX( \"InternalKey\" ) + 1, 1 ) FROM \"TORDENIA_NOTQ\"";
                hana.AddUpdateSequence("TORDENIA_NOTQ_S", resetBy, 1);
                Assert.Equal(DbTool.Result.ExistsAndUpdated, hana.AddUpdateSequence("TORDENIA_NOTQ_S", resetBy, 1));
                connection.CreateCommand("DELETE FROM \"TORDENIA_NOTQ\"").ExecuteNonQuery();

                // The generic insert helper takes the key from the table's sequence (NEXTVAL, then CURRVAL).
                var message = new TordeniaNotificationQueue
                {
                    Action = TordeniaNotificationQueueAction.Update, ObjectType = "17", Key = "5", Column = "DocEntry",
                    SenderType = "SboToTordenia", Source = TordeniaNotificationQueueSource.BusinessObjectProvider, BlockEffects = "",
                };
                var key = TordeniaInternalBusinessObjectHelper.InsertBOUsingRecordset(null, message, connection);
                Assert.NotNull(key);

                // The listener's poll (SELECT TOP 1 …) takes it and removes it from the queue.
                var listener = (QueueListener)FormatterServices.GetUninitializedObject(typeof(QueueListener));
                var retrieve = typeof(QueueListener).GetMethod("RetrieveMessage", BindingFlags.NonPublic | BindingFlags.Instance);
                var arguments = new object[] { null };
                Assert.True((bool)retrieve.Invoke(listener, arguments));
                var taken = (QueueMessage)arguments[0];
                Assert.Equal(key.Value, taken.InternalKey);
                Assert.Equal("U", taken.TransactionType);
                Assert.Equal("DocEntry", taken.KeyColumns[0].KeyName);
                Assert.Equal("5", taken.KeyColumns[0].KeyValue);
                Assert.False((bool)retrieve.Invoke(listener, arguments));
            }
        }

        public class KeyedTable
        {
            public const string TableDefXml = "<TableDefXml name=\"TEST_KEYED\"><columnDef name=\"Id\" type=\"INTEGER\" primaryKey=\"true\" identity=\"true\" /><columnDef name=\"Code\" type=\"NVARCHAR\" length=\"10\" nullable=\"true\" /></TableDefXml>";
        }

        public class ReferringTable
        {
            public const string TableDefXml = "<TableDefXml name=\"TEST_REFERRING\"><columnDef name=\"Id\" type=\"INTEGER\" primaryKey=\"true\" /><columnDef name=\"KeyId\" type=\"INTEGER\" nullable=\"true\" /><foreignKey referencedTable=\"TEST_KEYED\" flags=\"Default\"><column from=\"KeyId\" to=\"Id\" /></foreignKey></TableDefXml>";
        }

        [Fact]
        public void TheTableToolReportsWhatItDidToKeysAndIdentityTables()
        {
            using (new TransactionScope())
            using (var connection = new TordeniaDbConnectionHana(Company()))
            {
                connection.Open();
                var tool = connection.DbTool;

                // A new table with an identity column is created, its sequence with it.
                Assert.Equal(DbTool.Result.Created, tool.CreateUpdateTableNotInTransaction(typeof(KeyedTable)));
                tool.CreateUpdateTableNotInTransaction(typeof(ReferringTable));
                // The primary key is given its name once, then left as it is.
                tool.AddUpdateIndex("TEST_KEYED", IndexFlags.PrimaryKey, new[] { "Id" }, null);
                Assert.Equal(DbTool.Result.Exists, tool.AddUpdateIndex("TEST_KEYED", IndexFlags.PrimaryKey, new[] { "Id" }, null));
                // A delete request drops the foreign key.
                Assert.Equal(DbTool.Result.Deleted, tool.AddUpdateForeignKey(ForeignKeyFlags.DeleteKey, "TEST_REFERRING", new[] { "KeyId" }, "TEST_KEYED", new[] { "Id" }));
                Assert.Equal(0, Convert.ToInt32(connection.CreateCommand(
                    "SELECT COUNT(*) FROM REFERENTIAL_CONSTRAINTS WHERE SCHEMA_NAME = CURRENT_SCHEMA AND TABLE_NAME = 'TEST_REFERRING'").ExecuteScalar()));
            }
        }

        [Fact]
        public void TheUpdatersTypeColumnChangeAndTheTransactionNotificationRunOverTheDirectConnection()
        {
            using (new TransactionScope())
            using (var connection = new TordeniaDbConnectionHana(Company()))
            {
                connection.Open();
                var tool = connection.DbTool;

                // CREATE TYPE … AS TABLE; the second run finds the type in SYS.TABLES and makes it again.
                var definition = "TABLE ( \"idx\" INT, \"nstr\" NVARCHAR(4000) )";
                tool.CreateUpdateType("CharListTable", definition);
                Assert.Equal(DbTool.Result.ExistsAndUpdated, tool.CreateUpdateType("CharListTable", definition));

                // ALTER TABLE … ALTER (…) widens a column of the queue table.
                tool.CreateUpdateTableNotInTransaction(typeof(TordeniaNotificationQueueTable));
                Assert.Equal(DbTool.Result.ExistsAndUpdated,
                    tool.AddUpdateColumn("TORDENIA_NOTQ", "BlockEffects", new DbTypeDef(DbType.String, 500), ColumnFlags.Nullable, null));
                Assert.Equal(500, Convert.ToInt32(connection.CreateCommand(
                    "SELECT \"LENGTH\" FROM \"SYS\".\"TABLE_COLUMNS\" WHERE \"SCHEMA_NAME\" = CURRENT_SCHEMA AND \"TABLE_NAME\" = 'TORDENIA_NOTQ' AND \"COLUMN_NAME\" = 'BlockEffects'").ExecuteScalar()));

                // A transaction notification of the test's own in place of the company's (rolled back with the
                // rest), called with output parameters (CALL … ?, ?) and from a DO BEGIN … END block that
                // returns them as a result.
                connection.CreateCommand("DO $$ DECLARE p REGPROCEDURE; BEGIN FOR p IN SELECT oid FROM pg_proc WHERE proname = 'TORDENIA_SP_TransactionNotification' " +
                    "AND pronamespace = (SELECT oid FROM pg_namespace WHERE nspname = current_schema()) LOOP EXECUTE 'DROP ROUTINE ' || p; END LOOP; END $$").ExecuteNonQuery();
                connection.CreateCommand("CREATE PROCEDURE \"TORDENIA_SP_TransactionNotification\"(object_type VARCHAR, transaction_type VARCHAR, " +
                    "num_of_cols_in_key INTEGER, list_of_key_cols_tab_del VARCHAR, list_of_cols_val_tab_del VARCHAR, OUT error INTEGER, OUT error_message VARCHAR) " +
                    "LANGUAGE plpgsql AS $$ BEGIN error := num_of_cols_in_key * 7; error_message := object_type || transaction_type || list_of_cols_val_tab_del; END $$").ExecuteNonQuery();
                foreach (var prepared in new[] { true, false })
                {
                    var row = tool.ExecuteTordeniaSP(prepared, "17", "A", 1, "DocEntry", "5").Tables[0].Rows[0];
                    Assert.Equal(7, Convert.ToInt32(row[0]));
                    Assert.Equal("17A5", Convert.ToString(row[1]));
                }
            }
        }
    }
}
