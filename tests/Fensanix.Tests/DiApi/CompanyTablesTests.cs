/*
 * Checks that objects written through the DI API on one connection are found from a fresh
 * connection. The objects are a product tree with two component lines, and a user query that is
 * found by name and then updated in place. Each step opens its own SboConnection, and the writes
 * are committed through a TransactionScope before the next step reads them.
 */
using System;
using System.Transactions;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Sbo.Logex.Data.Providers;
using SAPbobsCOM;
using Xunit;

namespace Fensanix.Tests.DiApi
{
    /// <summary>
    /// Objects the DI API keeps in the company database, so that another connection finds them: the
    /// notification service reads the BOM of a new production order through a connection of its own,
    /// and the database version updater finds its user queries by name with SQL.
    /// </summary>
    public class CompanyTablesTests
    {
        private static SboConnection Open()
        {
            // Uses ??, so only an unset variable takes the default; an empty value is passed
            // through as empty.
            var companyDb = Environment.GetEnvironmentVariable("FENSANIX_COMPANY_DB") ?? "SBOTEST";
            var connection = new SboConnection(new SAPbobsCOM.Company
            {
                Server = Environment.GetEnvironmentVariable("FENSANIX_COMPANY_SERVER") ?? "127.0.0.1:5432",
                CompanyDB = companyDb,
                DbUserName = companyDb,
                DbPassword = Environment.GetEnvironmentVariable("FENSANIX_DB_PASSWORD") ?? "fensanix",
                UserName = Environment.GetEnvironmentVariable("FENSANIX_SBO_USER") ?? "manager",
                Password = Environment.GetEnvironmentVariable("FENSANIX_SBO_PASSWORD") ?? "manager",
                DbServerType = SAPbobsCOM.BoDataServerTypes.dst_HANADB,
            });
            connection.Open();
            return connection;
        }

        private static string NewItem(SboConnection connection)
        {
            // The items are added without stock; the product tree only needs their codes to exist.
            var item = (IItems)connection.Company.GetBusinessObject(BoObjectTypes.oItems);
            item.ItemCode = "BT" + Guid.NewGuid().ToString("N").Substring(0, 10).ToUpperInvariant();
            item.ItemName = "BOM test item";
            Assert.Equal(0, item.Add());
            return item.ItemCode;
        }

        [Fact]
        public void BomAddedOnOneConnectionIsReadWithItsComponentsOnAnother()
        {
            string father;
            string[] components;
            using (var connection = Open())
            {
                father = NewItem(connection);
                components = new[] { NewItem(connection), NewItem(connection) };
                var provider = new TordeniaProductTreeProvider(connection);
                using (var scope = new TransactionScope())
                using (var bom = provider.GetNewBO())
                {
                    // Enlisting ties AddBO's DI calls to the scope, so Complete commits them when
                    // the scope is disposed after the tree object.
                    connection.EnlistTransaction(Transaction.Current);
                    bom.TreeCode = father;
                    // Father quantity 2; each component gets quantity 3 in warehouse 01.
                    bom.Quantity = 2;
                    foreach (var component in components)
                    {
                        var line = provider.GetNewAddedProductTreeLine(bom);
                        line.ItemCode = component;
                        line.Quantity = 3;
                        line.Warehouse = "01";
                    }
                    provider.AddBO(bom);
                    scope.Complete();
                }
            }

            // A new connection shows the tree was committed to the database, not just held by the
            // first session.
            using (var connection = Open())
            using (var bom = new TordeniaProductTreeProvider(connection).GetBO(father))
            {
                Assert.NotNull(bom);
                Assert.Equal(2d, bom.Quantity);
                Assert.Equal(2, bom.Items.Count);
                // Lines come back in the order they were added, so index 1 is the second
                // component.
                Assert.Equal(components[1], bom.Items[1].ItemCode);
                Assert.Equal(3d, bom.Items[1].Quantity);
            }
        }

        [Fact]
        public void UserQueryIsFoundByNameAndUpdatedUnderItsKey()
        {
            var name = "Test query " + Guid.NewGuid().ToString("N").Substring(0, 10);
            int key;
            using (var connection = Open())
            using (var scope = new TransactionScope())
            {
                connection.EnlistTransaction(Transaction.Current);
                key = new TordeniaDbVersionUpdaterProvider(connection).AddUpdateUserQuery(name, -1, "SELECT 1 FROM DUMMY");
                scope.Complete();
            }

            using (var connection = Open())
            using (var scope = new TransactionScope())
            {
                connection.EnlistTransaction(Transaction.Current);
                var updater = new TordeniaDbVersionUpdaterProvider(connection);
                // On a fresh connection the key is found again through the query's name alone.
                Assert.Equal(key, updater.GetUserQuery(name));
                // Passed -1 again; the call must return the same key, so the query is matched by
                // name and not added a second time.
                Assert.Equal(key, updater.AddUpdateUserQuery(name, -1, "SELECT 2 FROM DUMMY"));
                scope.Complete();
            }

            using (var connection = Open())
            using (var query = new SboUserQueryProvider(connection).GetUserQueryByName(name))
            {
                // The read-back through another provider shows the second SQL text replaced the
                // first.
                Assert.Equal("SELECT 2 FROM DUMMY", query.Query);
            }
        }
    }
}
