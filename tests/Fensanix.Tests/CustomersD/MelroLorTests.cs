using System;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Generators.PickListRobot;
using Xunit;

namespace Fensanix.Tests.CustomersD
{
    /// <summary>
    /// MelroLor's pick list robot on the company database that stubs/db/setup.sh makes. Its steps read their work
    /// from views named in the extension's parameters; the customer's views are not in the tree, so the test
    /// configures its own: picking requirements (a table) whose status the status-change view sets, and an
    /// empty wave-grouping view. Proposals and pick lists are switched off (they need the add-on's tables).
    /// </summary>
    public class MelroLorTests
    {
        static string Status(SboConnection connection, string code)
        {
            var rs = Customers.IxneTorTests.RunQuery(connection, "SELECT \"Status\" FROM \"MLR_REQ_TEST\" WHERE \"Code\" = '" + code + "'");
            return Convert.ToString(rs.Fields.Item(0).Value);
        }

        static TordeniaDictionary<string, TordeniaParameterValue> Parameters(bool createWaves)
        {
            var parameters = new TordeniaDictionary<string, TordeniaParameterValue>();
            foreach (var p in new[] { Tuple.Create("PLR-CP", (object)false), Tuple.Create("PLR-CPL", (object)false), Tuple.Create("PLR-CW", (object)createWaves),
                Tuple.Create("PLR-GIWV", (object)(createWaves ? "mlr_giwv_test" : "mlr_no_such_view")), Tuple.Create("PLR_PRSC", (object)"mlr_prsc_test") })
            {
                parameters.Add("WHD_PLRB." + p.Item1, new TordeniaParameterValue("WHD_PLRB." + p.Item1, p.Item1, p.Item2));
            }
            return parameters;
        }

        static string NewRequirement(SboConnection connection)
        {
            Customers.IxneTorTests.RunQuery(connection, "CREATE TABLE IF NOT EXISTS \"MLR_REQ_TEST\" (\"Code\" VARCHAR(50) PRIMARY KEY, \"Status\" VARCHAR(20))");
            Customers.IxneTorTests.RunQuery(connection, "CREATE OR REPLACE VIEW mlr_giwv_test AS SELECT CAST('' AS VARCHAR(50)) AS \"Grouping\", 0 AS \"DocEntry\", 0 AS \"WaveKey\", CAST('N' AS VARCHAR(1)) AS \"PickListStatus\" WHERE 1 = 0");
            // a row naming a column the table lacks comes first: its update fails and the next row still runs
            Customers.IxneTorTests.RunQuery(connection, "CREATE OR REPLACE VIEW mlr_prsc_test AS SELECT \"Code\", CAST('NoSuchColumn' AS VARCHAR(50)) AS \"Column\", CAST('x' AS VARCHAR(50)) AS \"Value\", CAST('MLR_REQ_TEST' AS VARCHAR(50)) AS \"Table\", 1 AS \"Sort\" FROM \"MLR_REQ_TEST\" WHERE \"Status\" = 'N'"
                + " UNION ALL SELECT \"Code\", 'Status', 'Pick''able', 'MLR_REQ_TEST', 2 FROM \"MLR_REQ_TEST\" WHERE \"Status\" = 'N' ORDER BY 5");
            string code = "R" + Guid.NewGuid().ToString("N").Substring(0, 12);
            Customers.IxneTorTests.RunQuery(connection, "INSERT INTO \"MLR_REQ_TEST\" (\"Code\", \"Status\") VALUES ('" + code + "', 'N')");
            return code;
        }

        static void RunRobot(SboConnection connection, bool createWaves)
        {
            // joined as the pick list provider joins the extension: created by type, then given its connection
            var robot = (IPickListRobot)Activator.CreateInstance(typeof(Fensanix.Sbo.Logex.MelroLor.Generators.PickListRobot.PickListRobot));
            robot.Connection = connection;
            robot.PerformPickListRobot(null, null, Parameters(createWaves));
        }

        [Fact]
        public void Robot_SetsTheStatusEachStatusChangeRowNamesAndSkipsARowThatFails()
        {
            using (var connection = Customers.IxneTorTests.OpenCompany())
            {
                string code = NewRequirement(connection);
                RunRobot(connection, true);
                Assert.Equal("Pick'able", Status(connection, code));
            }
        }

        [Fact]
        public void Robot_WithWavesSwitchedOffGroupsNothing()
        {
            // the wave step would read the grouping view named in PLR-GIWV (here one the company lacks)
            using (var connection = Customers.IxneTorTests.OpenCompany())
            {
                string code = NewRequirement(connection);
                RunRobot(connection, false);
                Assert.Equal("Pick'able", Status(connection, code));
            }
        }
    }
}
