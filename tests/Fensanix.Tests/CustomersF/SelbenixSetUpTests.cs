/*
 * Checks a set-up program end to end. The test first makes the carrier table and the user fields
 * the view reads, then clears what an earlier run left behind. It runs the program's assembly in a
 * ToolJob, with FENSANIX_DI_REDIRECT set for that run only. Finally it checks the output text,
 * that the view answers a query, and that the delivery controller and its view parameter are
 * registered in the extension tables.
 */
using System;
using System.Reflection;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Tests.CustomerJobs;
using Fensanix.Tests.ToolsJobs;
using Xunit;
using RunQuery = Fensanix.Tests.Customers.IxneTorTests;

namespace Fensanix.Tests.CustomersF
{
    /// <summary>
    /// Selbenix's set-up program run as its README row starts it (mono AddUpdateScript.Selbenix.exe), its given
    /// placeholder server pointed at the test company by FENSANIX_DI_REDIRECT; the carrier's table "@EVBERA_SHIPPING",
    /// which the open-shipping view reads, made first as the carrier's own set-up makes it.
    /// </summary>
    public class SelbenixSetUpTests
    {
        /// <summary>
        /// Returns the first column of the first row as text, or null when the query yields no row,
        /// so a missing registration fails the Equal checks with null rather than throwing here.
        /// </summary>
        static string Value(SboConnection connection, string sql)
        {
            var rs = RunQuery.RunQuery(connection, sql);
            return rs.EoF ? null : Convert.ToString(rs.Fields.Item(0).Value);
        }

        [Fact]
        public void SetUp_CreatesTheOpenShippingViewAndRegistersTheDeliveryControllerWithItsViewParameter()
        {
            using (var connection = RunQuery.OpenCompany())
            {
                var table = (SAPbobsCOM.UserTablesMD)connection.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oUserTables);
                table.TableName = "EVBERA_SHIPPING";
                table.TableDescription = "Carrier shipping";
                table.TableType = SAPbobsCOM.BoUTBTableType.bott_NoObject;
                table.Add();   // a second run finds it there
                var alpha = SAPbobsCOM.BoFieldTypes.db_Alpha;
                var amount = SAPbobsCOM.BoFieldTypes.db_Float;
                SelbenixDeliveryTests.AddUserFields(connection, "@EVBERA_SHIPPING", Tuple.Create("EVBERA_SSCC", alpha, 20), Tuple.Create("EVBERA_TRACK", alpha, 50),
                    Tuple.Create("EVBERA_CARRIER", alpha, 50), Tuple.Create("EVBERA_CLASS", alpha, 50), Tuple.Create("EVBERA_FREIGHT", amount, 0), Tuple.Create("EVBERA_WEIGHT", amount, 0),
                    Tuple.Create("EVBERA_DIM", alpha, 50), Tuple.Create("EVBERA_SHIPACCT", alpha, 50), Tuple.Create("EVBERA_PROCESS", alpha, 1));
                // what an earlier run left is taken away: the program must make it again
                RunQuery.RunQuery(connection, "DROP VIEW IF EXISTS \"TORDENIA_G_OPEN_TORDENIA_SALES_SHIPPING\"");
                // The type and the default value are blanked rather than deleted, so only the
                // program's own run can put back the values the asserts below expect.
                RunQuery.RunQuery(connection, "UPDATE \"TORDENIA_EXTE\" SET \"Type\" = '' WHERE \"Code\" = 'G-CDCTRL'");
                RunQuery.RunQuery(connection, "UPDATE \"TORDENIA_EXPA\" SET \"DefaultValue\" = '' WHERE \"Code\" = 'G-CDCTRL.CD-PSDLV'");

                string output;
                // The earlier value is kept so the finally block can put it back even when the run
                // throws; putting back null removes the variable again.
                string redirect = Environment.GetEnvironmentVariable("FENSANIX_DI_REDIRECT");
                Environment.SetEnvironmentVariable("FENSANIX_DI_REDIRECT", "dbhost.example");
                try
                {
                    using (var job = new ToolJob())
                        output = job.Run(Assembly.Load("AddUpdateScript.Selbenix"), null);
                }
                finally
                {
                    Environment.SetEnvironmentVariable("FENSANIX_DI_REDIRECT", redirect);
                }

                Assert.Contains("Done ...", output);
                // No row has DocEntry -1, so the count is 0 whenever the view exists; the query
                // can only give that 0 once the program has made the view.
                Assert.Equal("0", Value(connection, "SELECT COUNT(*) FROM \"TORDENIA_G_OPEN_TORDENIA_SALES_SHIPPING\" WHERE \"DocEntry\" = -1"));
                // The registered type is the type's full name, a comma and the assembly name,
                // which is the string built here.
                Assert.Equal(typeof(Fensanix.Sbo.Logex.Selbenix.Generators.CreateSAPDeliveryFromTORDENIADeliveryController.SelbenixCreateSAPDeliveryFromTORDENIADeliveryController).FullName + ", Fensanix.Sbo.Logex.Selbenix",
                    Value(connection, "SELECT \"Type\" FROM \"TORDENIA_EXTE\" WHERE \"Code\" = 'G-CDCTRL' AND \"ExtensionTypeCode\" = 'ICDCTRL'"));
                Assert.Equal("TORDENIA_G_OPEN_TORDENIA_SALES_SHIPPING",
                    Value(connection, "SELECT \"DefaultValue\" FROM \"TORDENIA_EXPA\" WHERE \"Code\" = 'G-CDCTRL.CD-PSDLV' AND \"ExtensionCode\" = 'G-CDCTRL'"));
            }
        }
    }
}
