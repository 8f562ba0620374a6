/*
 * Integration tests that open a DI API Company on the company database and drive it through
 * SboConnection, the document providers and the metadata providers. Helpers build a Company from
 * environment settings, open a connection, make unique codes, run scalar SQL, and create an item
 * with stock through an item plus a goods receipt. The tests cover connecting and parameterized
 * queries, and pooled sessions that survive a collected connection or replace a lost one. They
 * also cover refused log-ons, and sales orders and deliveries added under TransactionScope with
 * their effect on stock. Further tests cover the rollback of an uncompleted scope, creating user
 * tables and fields, and a direct connection that reads the same rows.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Transactions;
using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.Providers;
using SAPbobsCOM;
using Xunit;

namespace Fensanix.Tests.DiApi
{
    /// <summary>
    /// The DI API stand-in on the company database that stubs/db/setup.sh makes (PostgreSQL on this
    /// machine), through the project's data layer. Settings: FENSANIX_COMPANY_SERVER, FENSANIX_COMPANY_DB,
    /// FENSANIX_DB_PASSWORD, FENSANIX_SBO_USER, FENSANIX_SBO_PASSWORD. Without the database these fail.
    /// </summary>
    public class CompanyDatabaseTests
    {
        /// <summary>
        /// Treats an unset and an empty variable alike, so the fallback applies to both;
        /// FENSANIX_COMPANY_DB set to "" still gives SBOTEST.
        /// </summary>
        private static string Setting(string name, string fallback)
        {
            var value = Environment.GetEnvironmentVariable(name);
            return string.IsNullOrEmpty(value) ? fallback : value;
        }

        /// <summary>
        /// Builds an unconnected Company; the database user name is the company database name
        /// itself, and a given password replaces only the sign-in password, never DbPassword.
        /// </summary>
        private static SAPbobsCOM.Company NewCompany(string password = null)
        {
            var companyDb = Setting("FENSANIX_COMPANY_DB", "SBOTEST");
            return new SAPbobsCOM.Company
            {
                Server = Setting("FENSANIX_COMPANY_SERVER", "127.0.0.1:5432"),
                CompanyDB = companyDb,
                DbUserName = companyDb,
                DbPassword = Setting("FENSANIX_DB_PASSWORD", "fensanix"),
                UserName = Setting("FENSANIX_SBO_USER", "manager"),
                Password = password ?? Setting("FENSANIX_SBO_PASSWORD", "manager"),
                DbServerType = SAPbobsCOM.BoDataServerTypes.dst_HANADB,
            };
        }

        /// <summary>
        /// Wraps a fresh Company in an SboConnection and opens it; the caller owns and disposes the
        /// returned connection.
        /// </summary>
        private static SboConnection Open()
        {
            var connection = new SboConnection(NewCompany());
            connection.Open();
            return connection;
        }

        /// <summary>
        /// Prefix plus the first ten hex digits of a new GUID, uppercased: NewCode("IT") gives 12
        /// characters, so each run adds new codes rather than meeting rows from earlier runs.
        /// </summary>
        private static string NewCode(string prefix)
        {
            return prefix + Guid.NewGuid().ToString("N").Substring(0, 10).ToUpperInvariant();
        }

        /// <summary>
        /// Runs one statement on any DbConnection and returns the first column of the first row;
        /// used on SboConnection and on the direct HANA connection alike.
        /// </summary>
        private static object Scalar(DbConnection connection, string sql)
        {
            using (var command = connection.CreateCommand())
            {
                command.CommandText = sql;
                return command.ExecuteScalar();
            }
        }

        /// <summary>An inventory item with stock in warehouse 01, added through the DI API as the host's users do.</summary>
        private static string ItemWithStock(SboConnection connection, double quantity)
        {
            var code = NewCode("IT");
            var item = (IItems)connection.Company.GetBusinessObject(BoObjectTypes.oItems);
            item.ItemCode = code;
            item.ItemName = "Test item " + code;
            // In the DI API Add returns 0 on success, so a refusal stops the test here instead of
            // surfacing later as a missing item.
            Assert.Equal(0, item.Add());
            // A goods receipt puts the quantity on hand in warehouse 01; it needs the item added
            // above, since its line refers to that item code.
            var receipt = (IDocuments)connection.Company.GetBusinessObject(BoObjectTypes.oInventoryGenEntry);
            receipt.Lines.ItemCode = code;
            receipt.Lines.Quantity = quantity;
            receipt.Lines.WarehouseCode = "01";
            Assert.Equal(0, receipt.Add());
            return code;
        }

        [Fact]
        public void CompanyConnectsAndAQueryReturnsRows()
        {
            using (var connection = Open())
            {
                Assert.Equal(ConnectionState.Open, connection.State);
                Assert.Equal(Setting("FENSANIX_COMPANY_DB", "SBOTEST"), connection.SboCompanyName);
                var user = Setting("FENSANIX_SBO_USER", "manager");
                using (var command = connection.CreateCommand())
                {
                    // HANA's TOP and IFNULL, handed to PostgreSQL by the stand-in and the company database.
                    command.CommandText = "SELECT TOP 1 \"USER_CODE\", IFNULL(\"SUPERUSER\", 'N') AS \"SUPERUSER\" FROM \"OUSR\" WHERE \"USER_CODE\" = @user";
                    var parameter = command.CreateParameter();
                    parameter.ParameterName = "@user";
                    parameter.Value = user;
                    command.Parameters.Add(parameter);
                    using (var reader = command.ExecuteReader())
                    {
                        // Exactly one row is expected for the signed-in user.
                        Assert.True(reader.Read());
                        Assert.Equal(user, reader["USER_CODE"]);
                        Assert.False(reader.Read());
                    }
                }
                // The test expects Open to have filled in the signed-in user's internal key with a
                // positive value.
                Assert.True(connection.InternalKeySboUser > 0);
            }
        }

        [Fact]
        public void QueryWithAnAtSignInAStringLiteralTakesItsParameter()
        {
            using (var connection = Open())
            {
                var user = Setting("FENSANIX_SBO_USER", "manager");
                using (var command = connection.CreateCommand())
                {
                    // the users with the address they write to; the '@' of the address is text, not a parameter
                    command.CommandText = "SELECT \"USER_CODE\", 'help@example.com' AS \"Mail\" FROM \"OUSR\" WHERE \"USER_CODE\" = @user";
                    var parameter = command.CreateParameter();
                    parameter.ParameterName = "@user";
                    parameter.Value = user;
                    command.Parameters.Add(parameter);
                    using (var reader = command.ExecuteReader())
                    {
                        Assert.True(reader.Read());
                        Assert.Equal(user, reader["USER_CODE"]);
                        // The row must be found through @user while the literal keeps its '@'
                        // unchanged.
                        Assert.Equal("help@example.com", reader["Mail"]);
                    }
                }
            }
        }

        /// <summary>
        /// Opens the company through the pool in a transaction, on a thread of its own, and leaves the connection
        /// unclosed; the transaction's end gives its session back to the pool. Returns that session's company.
        /// </summary>
        private static SAPbobsCOM.Company OpenPooledInATransactionAndLeave(string connectionString)
        {
            // Written on the worker thread and read after Join, which makes the write visible to
            // the test thread.
            SAPbobsCOM.Company session = null;
            // On a thread of its own, the scope's ambient transaction and the unclosed
            // SboConnection are gone from the test thread once the thread ends; only the Company
            // is returned.
            var thread = new System.Threading.Thread(() =>
            {
                using (var scope = new TransactionScope())
                {
                    var connection = new SboConnection(connectionString);
                    connection.Open();
                    session = connection.Company;
                    // The connection is neither closed nor disposed; only the scope's disposal
                    // ends the transaction.
                    scope.Complete();
                }
            });
            thread.Start();
            thread.Join();
            return session;
        }

        [Fact]
        public void PooledSessionStaysConnectedWhenAnUnclosedConnectionIsCollected()
        {
            // Both opens use this string, so the second open can be served by the session that the
            // first left in the pool.
            string connectionString = Fensanix.Tests.ToolsJobs.ToolJob.ConnectionString;
            var user = Setting("FENSANIX_SBO_USER", "manager");
            SAPbobsCOM.Company session = OpenPooledInATransactionAndLeave(connectionString);
            // The collection and the finalizers run before the check, so any finalizer of the
            // abandoned SboConnection has had its chance to disconnect the session.
            GC.Collect();
            GC.WaitForPendingFinalizers();

            // the pool's session serves the next connection
            Assert.True(session.Connected);
            using (var connection = new SboConnection(connectionString))
            {
                connection.Open();
                Assert.Equal(user, Scalar(connection, "SELECT \"USER_CODE\" FROM \"OUSR\" WHERE \"USER_CODE\" = '" + user + "'"));
            }
        }

        [Fact]
        public void PooledSessionThatLostItsConnectionIsReplacedInATransaction()
        {
            // a pool of its own: one session, given back to the pool at the close
            string connectionString = Fensanix.Tests.ToolsJobs.ToolJob.ConnectionString + ";AddonIdentifier=" + NewCode("T");
            var user = Setting("FENSANIX_SBO_USER", "manager");
            SAPbobsCOM.Company session;
            using (var connection = new SboConnection(connectionString))
            {
                connection.Open();
                // The Company is kept past the dispose to reach the pooled session from outside.
                session = connection.Company;
            }

            // the session loses its connection while it waits in the pool
            session.Disconnect();
            // Inside a transaction the pool must hand out a connected session in place of the
            // dropped one, or the query below fails.
            using (var scope = new TransactionScope())
            {
                using (var connection = new SboConnection(connectionString))
                {
                    connection.Open();
                    Assert.Equal(user, Scalar(connection, "SELECT \"USER_CODE\" FROM \"OUSR\" WHERE \"USER_CODE\" = '" + user + "'"));
                }
                scope.Complete();
            }
        }

        [Fact]
        public void WrongPasswordOrMissingDatabaseIsRefused()
        {
            var company = NewCompany("not the password");
            // -107 is the code this test expects for a refused sign-in, and Connected stays false.
            Assert.Equal(-107, company.Connect());
            Assert.False(company.Connected);
            var connection = new SboConnection(NewCompany("not the password"));
            // The same refusal through SboConnection surfaces as a FensanixException rather than a
            // return code.
            Assert.Throws<FensanixException>(() => connection.Open());

            var missing = NewCompany();
            missing.CompanyDB = "NO_SUCH_COMPANY";
            // A missing database only has to fail with some non-zero code, but the message from
            // GetLastError must name the database.
            Assert.NotEqual(0, missing.Connect());
            int code;
            string message;
            missing.GetLastError(out code, out message);
            Assert.Contains("NO_SUCH_COMPANY", message);
        }

        [Fact]
        public void OrderIsAddedAndReadBackWithNumberAndDeliveryTakesStock()
        {
            using (var connection = Open())
            {
                // 10 units in stock; the order below commits 3 + 4 = 7 of them.
                var item = ItemWithStock(connection, 10);
                var orders = new SboSalesOrderProvider(connection);
                int orderKey;
                using (var scope = new TransactionScope())
                {
                    // The connection was opened before the scope existed, so it is enlisted in the
                    // ambient transaction explicitly.
                    connection.EnlistTransaction(Transaction.Current);
                    var order = orders.GetNewBO();
                    order.CardCode = "C0001";
                    order.DocDate = DateTime.Today;
                    // Two lines: i = 0 gives quantity 3 and i = 1 gives 4.
                    for (int i = 0; i < 2; i++)
                    {
                        var line = orders.GetNewAddedDocumentLine(order);
                        line.ItemCode = item;
                        line.Quantity = 3 + i;
                        line.WarehouseCode = "01";
                    }
                    // AddBO returns the new key as a string; the read-back below shows it is the
                    // DocEntry.
                    orderKey = int.Parse(orders.AddBO(order));
                    scope.Complete();
                }

                var stored = orders.GetBO(orderKey);
                Assert.Equal(orderKey, stored.DocEntry);
                // DocNumber is checked separately from DocEntry; only its being positive is
                // asserted.
                Assert.True(stored.DocNumber > 0);
                Assert.Equal(2, stored.Lines.Count);
                // The committed quantity in warehouse 01 equals the order's 3 + 4 = 7.
                Assert.Equal(7d, Convert.ToDouble(Scalar(connection, "SELECT \"IsCommited\" FROM \"OITW\" WHERE \"ItemCode\" = '" + item + "' AND \"WhsCode\" = '01'")));

                var deliveries = new SboSalesDeliveryNoteProvider(connection);
                using (var scope = new TransactionScope())
                {
                    connection.EnlistTransaction(Transaction.Current);
                    var delivery = deliveries.GetNewBO();
                    delivery.CardCode = "C0001";
                    var line = deliveries.GetNewAddedDocumentLine(delivery);
                    line.ItemCode = item;
                    line.Quantity = 3;
                    line.WarehouseCode = "01";
                    line.BaseType = SboLinkDocumentType.SalesOrder;
                    line.BaseEntry = orderKey;
                    line.BaseLine = 0;
                    deliveries.AddBO(delivery);
                    scope.Complete();
                }

                // OnHand drops from 10 to 7 by the delivered 3, and the committed quantity falls
                // from 7 to 4, the order line still open.
                Assert.Equal(7d, Convert.ToDouble(Scalar(connection, "SELECT \"OnHand\" FROM \"OITM\" WHERE \"ItemCode\" = '" + item + "'")));
                Assert.Equal(4d, Convert.ToDouble(Scalar(connection, "SELECT \"IsCommited\" FROM \"OITW\" WHERE \"ItemCode\" = '" + item + "' AND \"WhsCode\" = '01'")));
                Assert.Equal("C", Scalar(connection, "SELECT \"LineStatus\" FROM \"RDR1\" WHERE \"DocEntry\" = " + orderKey + " AND \"LineNum\" = 0"));
                Assert.Equal("O", Scalar(connection, "SELECT \"DocStatus\" FROM \"ORDR\" WHERE \"DocEntry\" = " + orderKey));
            }
        }

        [Fact]
        public void DocumentOfAnAbortedTransactionLeavesNoTrace()
        {
            using (var connection = Open())
            {
                var item = ItemWithStock(connection, 5);
                var deliveries = new SboSalesDeliveryNoteProvider(connection);
                // The scope is disposed without Complete, so the transaction rolls the delivery
                // back.
                using (new TransactionScope())
                {
                    connection.EnlistTransaction(Transaction.Current);
                    var delivery = deliveries.GetNewBO();
                    delivery.CardCode = "C0001";
                    var line = deliveries.GetNewAddedDocumentLine(delivery);
                    line.ItemCode = item;
                    line.Quantity = 2;
                    line.WarehouseCode = "01";
                    deliveries.AddBO(delivery);
                }

                // Warehouse stock stays at the received 5, and no delivery line for the item
                // remains.
                Assert.Equal(5d, Convert.ToDouble(Scalar(connection, "SELECT \"OnHand\" FROM \"OITW\" WHERE \"ItemCode\" = '" + item + "' AND \"WhsCode\" = '01'")));
                Assert.Equal(0L, Convert.ToInt64(Scalar(connection, "SELECT COUNT(*) FROM \"DLN1\" WHERE \"ItemCode\" = '" + item + "'")));
            }
        }

        [Fact]
        public void DeliveryOfAnUnknownItemIsRefusedWithTheHostsError()
        {
            using (var connection = Open())
            {
                var deliveries = new SboSalesDeliveryNoteProvider(connection);
                // This scope is never completed either, so nothing of the failed add stays.
                using (new TransactionScope())
                {
                    connection.EnlistTransaction(Transaction.Current);
                    var delivery = deliveries.GetNewBO();
                    delivery.CardCode = "C0001";
                    var line = deliveries.GetNewAddedDocumentLine(delivery);
                    line.ItemCode = NewCode("NONE");
                    line.Quantity = 1;
                    line.WarehouseCode = "01";
                    // The host's text may be on the exception or on its inner one, so both are
                    // searched; a missing inner exception adds nothing.
                    var error = Assert.Throws<FensanixException>(() => deliveries.AddBO(delivery));
                    Assert.Contains("does not exist", error.Message + error.InnerException?.Message);
                }
            }
        }

        [Fact]
        public void UserTableAndFieldAreCreatedThroughTheMetadataProviders()
        {
            using (var connection = Open())
            {
                var name = NewCode("TST");
                var tables = new SboUserTableMDProvider(connection);
                var table = tables.GetNewBO();
                table.TableName = name;
                table.TableDescription = "Test table";
                table.TableType = SboUserTableType.NoObject;
                tables.AddBO(table);

                var fields = new SboUserFieldMDProvider(connection);
                var field = fields.GetNewBO();
                // Once created, the user table is addressed with a leading '@' in the field
                // metadata and in SQL, while the table metadata takes the bare name.
                field.TableName = "@" + name;
                field.Name = "Weight";
                field.Description = "Weight";
                field.Type = SboFieldType.Float;
                fields.AddBO(field);

                // The field named Weight is read back as the column U_Weight in the SQL below.
                Assert.NotNull(tables.GetBO(name));
                var stored = fields.GetBO("@" + name, "Weight");
                Assert.Equal(SboFieldType.Float, stored.Type);
                // COUNT of the column on the new, empty table is 0; the query only runs if the
                // column exists.
                Assert.Equal(0L, Convert.ToInt64(Scalar(connection, "SELECT COUNT(\"U_Weight\") FROM \"@" + name + "\"")));
            }
        }

        [Fact]
        public void DirectHanaConnectionReadsTheSameRowsOverOdbc()
        {
            using (var connection = Open())
            {
                var item = ItemWithStock(connection, 4);
                // A second connection built from the same parsed connection string goes straight
                // to the database; both must report the same OnHand, 4.
                using (var direct = new TordeniaDbConnectionHana(connection.ConnectionStringObject))
                {
                    direct.Open();
                    Assert.Equal(Convert.ToDouble(Scalar(connection, "SELECT \"OnHand\" FROM \"OITM\" WHERE \"ItemCode\" = '" + item + "'")),
                        Convert.ToDouble(Scalar(direct, "SELECT \"OnHand\" FROM \"OITM\" WHERE \"ItemCode\" = '" + item + "'")));
                }
            }
        }
    }
}
