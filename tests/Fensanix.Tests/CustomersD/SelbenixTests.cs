/*
 * Checks the Selbenix shipping provider and delivery controller against the shared test company.
 * NewShipping makes sure the "@EVBERA_SHIPPING" user table and its four fields exist, then inserts
 * one open row under a fresh code, and Shipping reads a single column of that row back. The
 * success test adds a bare ODLN row whose DocNum differs from its DocEntry and calls
 * SetShippingResult. The failure test gets the provider's private update query by reflection and
 * runs that SQL itself. The controller test only asks that both entry points return without
 * throwing.
 */
using System;
using System.Reflection;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Sbo.Logex.Data.Generators.CreateSAPDeliveryFromTORDENIADeliveryController;
using Fensanix.Sbo.Logex.Selbenix.Generators.CreateSAPDeliveryFromTORDENIADeliveryController;
using Fensanix.Sbo.Logex.Selbenix.Providers;
using Xunit;

namespace Fensanix.Tests.CustomersD
{
    /// <summary>
    /// Selbenix's carrier shipping results on the company database that stubs/db/setup.sh makes. The carrier's
    /// table "@EVBERA_SHIPPING" is made here as the carrier's own set-up makes it (a user table and fields).
    /// </summary>
    public class SelbenixTests
    {
        /// <summary>
        /// The results of both Add calls go unchecked, so a rerun reaches the insert with the table
        /// and fields an earlier run left behind.
        /// </summary>
        static string NewShipping(SboConnection connection)
        {
            SAPbobsCOM.Company company = connection.Company;
            var table = (SAPbobsCOM.UserTablesMD)company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oUserTables);
            table.TableName = "EVBERA_SHIPPING";
            table.TableDescription = "Carrier shipping";
            table.TableType = SAPbobsCOM.BoUTBTableType.bott_NoObject;
            table.Add();   // -2035 on a second run: the company keeps its tables
            foreach (var f in new[] { Tuple.Create("EVBERA_PROCESS", SAPbobsCOM.BoFieldTypes.db_Alpha, 1), Tuple.Create("EVBERA_DN", SAPbobsCOM.BoFieldTypes.db_Numeric, 11),
                Tuple.Create("EVBERA_PROCESSATTEMPT", SAPbobsCOM.BoFieldTypes.db_Numeric, 11), Tuple.Create("EVBERA_DNFAILURE", SAPbobsCOM.BoFieldTypes.db_Alpha, 254) })
            {
                var field = (SAPbobsCOM.UserFieldsMD)company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oUserFields);
                // The field is tied to the table by its "@" name, the same name the insert and
                // selects below query.
                field.TableName = "@EVBERA_SHIPPING";
                field.Name = f.Item1;
                field.Description = f.Item1;
                field.Type = f.Item2;
                field.EditSize = f.Item3;
                field.Add();
            }
            // "S" plus 12 hex digits of a new GUID gives a 13-character code, so each run gets its
            // own row in the shared table.
            string code = "S" + Guid.NewGuid().ToString("N").Substring(0, 12);
            // The attempt count starts at 2 so each test can tell whether the provider kept it or
            // replaced it.
            Customers.IxneTorTests.RunQuery(connection, "INSERT INTO \"@EVBERA_SHIPPING\" (\"Code\", \"Name\", \"U_EVBERA_PROCESS\", \"U_EVBERA_DN\", \"U_EVBERA_PROCESSATTEMPT\") VALUES ('" + code + "', '" + code + "', 'N', 0, 2)");
            return code;
        }

        static object Shipping(SboConnection connection, string code, string column)
        {
            // Takes the first field of the first row; the column name is quoted as given, so
            // callers pass the "U_" column names.
            return Customers.IxneTorTests.RunQuery(connection, "SELECT \"" + column + "\" FROM \"@EVBERA_SHIPPING\" WHERE \"Code\" = '" + code + "'").Fields.Item(0).Value;
        }

        [Fact]
        public void ShippingResult_MarksTheShippingDoneWithTheDeliveryDocNum()
        {
            using (var connection = Customers.IxneTorTests.OpenCompany())
            {
                string code = NewShipping(connection);
                // COALESCE makes the next entry 1 on an empty ODLN; with a highest entry of 41 it
                // is 42, and the DocNum inserted below is then 900042.
                int docEntry = Convert.ToInt32(Customers.IxneTorTests.RunQuery(connection, "SELECT COALESCE(MAX(\"DocEntry\"), 0) + 1 FROM \"ODLN\"").Fields.Item(0).Value);
                Customers.IxneTorTests.RunQuery(connection, "INSERT INTO \"ODLN\" (\"DocEntry\", \"DocNum\", \"ObjType\") VALUES (" + docEntry + ", " + (docEntry + 900000) + ", '15')");

                // The asserts that follow show the row marked 'Y', its DN set to the delivery's
                // DocNum rather than its DocEntry, and the attempt count left at 2.
                new TordeniaSelbenixV33ShippingProvider(connection).SetShippingResult(code, docEntry);

                Assert.Equal("Y", Convert.ToString(Shipping(connection, code, "U_EVBERA_PROCESS")));
                Assert.Equal(docEntry + 900000, Convert.ToInt32(Shipping(connection, code, "U_EVBERA_DN")));
                Assert.Equal(2, Convert.ToInt32(Shipping(connection, code, "U_EVBERA_PROCESSATTEMPT")));
            }
        }

        [Fact]
        public void ShippingFailure_StoresAttemptAndMessageAndKeepsTheDeliveryNote()
        {
            using (var connection = Customers.IxneTorTests.OpenCompany())
            {
                string code = NewShipping(connection);
                // the update the failure path of SetShippingResultOnError runs for each open shipping record
                string sql = (string)typeof(TordeniaSelbenixV33ShippingProvider).GetMethod("GetQuery_UpdateShippingResult", BindingFlags.NonPublic | BindingFlags.Static)
                    .Invoke(null, new object[] { code, "F", null, 6, "Item 'X' is not in stock", connection.DbTool });
                // Once the SQL runs, 'F', 6 and the message land in the process, attempt and
                // failure columns, while DN keeps the 0 that NewShipping wrote.
                Customers.IxneTorTests.RunQuery(connection, sql);

                Assert.Equal("F", Convert.ToString(Shipping(connection, code, "U_EVBERA_PROCESS")));
                Assert.Equal(6, Convert.ToInt32(Shipping(connection, code, "U_EVBERA_PROCESSATTEMPT")));
                Assert.Equal("Item 'X' is not in stock", Convert.ToString(Shipping(connection, code, "U_EVBERA_DNFAILURE")));
                Assert.Equal(0, Convert.ToInt32(Shipping(connection, code, "U_EVBERA_DN")));
            }
        }

        [Fact]
        public void DeliveryController_ReturnsZeroWithoutThrowingWhenTheShippingCannotBeConverted()
        {
            // joined as the delivery tool joins it (type from the extension, then its connection); the
            // test company holds neither the add-on's parameter tables nor the open-shipping view
            using (var connection = Customers.IxneTorTests.OpenCompany())
            {
                ICreateSAPDeliveryFromTORDENIADeliveryController controller = (ICreateSAPDeliveryFromTORDENIADeliveryController)Activator.CreateInstance(typeof(SelbenixCreateSAPDeliveryFromTORDENIADeliveryController));
                controller.Connection = connection;

                // The test passes if this call returns 0 and MakeSalesDelivery lets no exception
                // escape.
                Assert.Equal(0, controller.MakeSalesDeliveryForOneDocEntry(1));
                controller.MakeSalesDelivery();
            }
        }
    }
}
