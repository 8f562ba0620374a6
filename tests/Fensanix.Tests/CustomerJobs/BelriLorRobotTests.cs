/*
 * Sets up the customer's pick list robot on the test company, runs it over two sales orders
 * written straight into the tables, and checks which order it closes and what it lists. User
 * tables and the two order fields go in through the DI API, while the stored procedures are made
 * and the table procedure called over a direct HANA connection, and the views are made through
 * CustomerScriptsTests.CreateViews. A fresh warehouse and item keep each run's rows apart from
 * earlier runs. The robot runs with the connection manager singleton's company cleared by
 * reflection, and all three of its private fields are put back in a finally block.
 */
using System;
using System.Reflection;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Resources;
using Fensanix.Sbo.Logex.BelriLor.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using Xunit;
using RunQuery = Fensanix.Tests.Customers.IxneTorTests;

namespace Fensanix.Tests.CustomerJobs
{
    /// <summary>
    /// BelriLor's pick list robot on the test company, set up as its data program does: its pick list type and
    /// priority fields, the order's automatic-pick-list field, and its stored procedures (SQLScript, over the direct
    /// connection). The order's back-order field U_MRELIQUAT is the customer's own, made here as a user field.
    /// </summary>
    public class BelriLorRobotTests
    {
        /// <summary>
        /// Returns the first field of the query's current row as text; the assertions below use it
        /// for single-value SELECTs.
        /// </summary>
        static string Value(SboConnection connection, string sql)
        {
            return Convert.ToString(RunQuery.RunQuery(connection, sql).Fields.Item(0).Value);
        }

        [Fact]
        public void PickListRobot_ClosesTheOrderThatKeepsNoBackOrderAndListsTheOtherWithItsStockStatus()
        {
            // The company connection comes from IxneTorTests.OpenCompany, used here under the
            // alias RunQuery, and is disposed when the test ends.
            using (var connection = RunQuery.OpenCompany())
            {
                var updater = new TordeniaDbVersionUpdaterProvider(connection);
                // Both user tables are registered through the updater provider, as the customer's
                // data program registers them.
                updater.AddUpdateUserDefinedTable(typeof(TordeniaPickListTypeSOLMEREX));
                updater.AddUpdateUserDefinedTable(typeof(TordeniaPrioritySOLMEREX));
                // The order inserts below write U_TORDENIA_SOLMEREX_APLC and U_MRELIQUAT, so both
                // fields must exist on ORDR before those inserts run.
                foreach (var name in new[] { "TORDENIA_SOLMEREX_APLC", "MRELIQUAT" })
                {
                    var field = (SAPbobsCOM.UserFieldsMD)connection.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oUserFields);
                    field.TableName = "ORDR";
                    field.Name = name;
                    field.Description = name;
                    field.Type = SAPbobsCOM.BoFieldTypes.db_Alpha;
                    field.EditSize = 10;
                    field.Add();   // a second run finds it there
                }
                Assembly belriLor = typeof(TordeniaPickListTypeSOLMEREX).Assembly;
                var log = Fensanix.Foundation.Diagnostics.LogProvider.GetLogger(typeof(BelriLorRobotTests));
                // The direct connection is built from the company connection's string object and
                // must be opened before any statement is sent.
                using (var direct = new TordeniaDbConnectionHana(connection.ConnectionStringObject))
                {
                    direct.Open();
                    // Each procedure's SQL is the embedded resource named by the scripts
                    // namespace, the procedure name and ".sql".
                    foreach (var procedure in new[] { "TORDENIA_SP_BelriLorCreateTables", "TORDENIA_SP_GetOpenSalesOrdersWithStockStatus_SOLMEREXRobot" })
                        direct.DbTool.CreateUpdateStoredProc(procedure, ResourceHelper.ReadResourceContentAsString(belriLor, "Fensanix.Sbo.Logex.BelriLor.Scripts.StoredProcedures." + procedure + ".sql"), false);
                    // The table procedure is called once both procedures exist and before the
                    // robot runs.
                    direct.CreateCommand("CALL \"TORDENIA_SP_BelriLorCreateTables\"()").ExecuteNonQuery();
                }
                CustomerScriptsTests.CreateViews(connection, belriLor, "Fensanix.Sbo.Logex.BelriLor.Scripts.Views.", "TORDENIA_OPEN_PICKLISTS_TO_GROUP_SOLMEREX", "TORDENIA_OPEN_PRODUCTION_ORDERS_SOLMEREX");

                // A random code from W1000000 to W9999999 gives a warehouse of this run's own;
                // AddLocations makes the product warehouse and one location, and the two
                // statements map it to a host warehouse of the same code.
                string whs = "W" + new Random().Next(1000000, 9999999);
                Views.ViewsCompany.AddLocations(connection, whs, whs + "L");
                RunQuery.RunQuery(connection, "UPDATE \"TORDENIA_OSWH\" SET \"SboWhsCode\" = '" + whs + "' WHERE \"Code\" = '" + whs + "'");
                RunQuery.RunQuery(connection, "INSERT INTO \"OWHS\" (\"WhsCode\", \"WhsName\") VALUES ('" + whs + "', '" + whs + "')");
                string item = Views.ViewsCompany.AddItem(connection, "BL");
                // Random.Next excludes its upper bound, so noBackOrder is at most int.MaxValue - 2
                // and open = noBackOrder + 1 cannot overflow.
                int noBackOrder = new Random().Next(1000000, int.MaxValue - 1), open = noBackOrder + 1;
                // Each tuple is DocEntry, back-order value and open quantity: the first order
                // keeps no back order ("Non") with 1 of 3 open, the second keeps it ("Oui") with
                // all 3 open; both are flagged 'Y' for the automatic pick list.
                foreach (var order in new[] { Tuple.Create(noBackOrder, "Non", 1), Tuple.Create(open, "Oui", 3) })
                {
                    RunQuery.RunQuery(connection, "INSERT INTO \"ORDR\" (\"DocEntry\", \"DocNum\", \"ObjType\", \"DocStatus\", \"CardCode\", \"DocDueDate\", \"U_MRELIQUAT\", \"U_TORDENIA_SOLMEREX_APLC\") VALUES (" +
                        order.Item1 + ", " + order.Item1 + ", '17', 'O', 'C20000', CURRENT_DATE, '" + order.Item2 + "', 'Y')");
                    RunQuery.RunQuery(connection, "INSERT INTO \"RDR1\" (\"DocEntry\", \"LineNum\", \"ObjType\", \"ItemCode\", \"Quantity\", \"OpenQty\", \"WhsCode\", \"LineStatus\") VALUES (" +
                        order.Item1 + ", 0, '17', '" + item + "', 3, " + order.Item3 + ", '" + whs + "', 'O')");
                }

                // joined as the robot tool joins the robot its extension names
                var robot = (Fensanix.Sbo.Logex.Data.Generators.PickListRobot.IPickListRobot)Activator.CreateInstance(typeof(Fensanix.Sbo.Logex.BelriLor.Generators.PickListRobot.PickListRobot));
                // The connection has to be set before PerformPickListRobot is called.
                robot.Connection = connection;
                // its views as the data program names them in the robot's parameters
                var parameters = new Fensanix.Foundation.Collections.TordeniaDictionary<string, Fensanix.Foundation.Data.Sbo.BusinessObjects.TordeniaParameterValue>();
                // Each key is "SOLMEREX_PLRB." plus the id, e.g. "SOLMEREX_PLRB.SOLMEREX_OPPO",
                // and its value names one of the views made above.
                foreach (var p in new[] { Tuple.Create("SOLMEREX_OPPO", "TORDENIA_OPEN_PRODUCTION_ORDERS_SOLMEREX"), Tuple.Create("SOLMEREX_OPTG", "TORDENIA_OPEN_PICKLISTS_TO_GROUP_SOLMEREX") })
                    parameters.Add("SOLMEREX_PLRB." + p.Item1, new Fensanix.Foundation.Data.Sbo.BusinessObjects.TordeniaParameterValue("SOLMEREX_PLRB." + p.Item1, p.Item1, p.Item2));
                // as in the robot tool's process, the connection manager holds no add-on's company: another test's
                // add-on may leave its own there, open and in a transaction, in which the robot's closing would be lost;
                // the robot points the manager at its connection's string: later tests get theirs back
                var managerFields = new[] { "m_sboConnection", "m_sboConnectionString", "m_sboConnectionStringForDirectConnection" };
                // All three fields are saved, but only the first is set to null before the run;
                // the finally block restores every one of them.
                var saved = new object[managerFields.Length];
                for (int i = 0; i < managerFields.Length; i++)
                    saved[i] = typeof(TordeniaDbConnectionMgr).GetField(managerFields[i], BindingFlags.Instance | BindingFlags.NonPublic).GetValue(TordeniaDbConnectionMgr.GI);
                typeof(TordeniaDbConnectionMgr).GetField(managerFields[0], BindingFlags.Instance | BindingFlags.NonPublic).SetValue(TordeniaDbConnectionMgr.GI, null);
                try
                {
                    // Both the first and the second argument are passed as null.
                    robot.PerformPickListRobot(null, null, parameters);
                }
                finally
                {
                    for (int i = 0; i < managerFields.Length; i++)
                        typeof(TordeniaDbConnectionMgr).GetField(managerFields[i], BindingFlags.Instance | BindingFlags.NonPublic).SetValue(TordeniaDbConnectionMgr.GI, saved[i]);
                }

                // Expected: the order without back order is closed ("C"), the other stays open
                // ("O") and has a row in TORDENIA_SOLMEREX_OPEN_SO_TMP with StockStatus "N" and
                // this run's warehouse.
                Assert.Equal("C", Value(connection, "SELECT \"DocStatus\" FROM \"ORDR\" WHERE \"DocEntry\" = " + noBackOrder));
                Assert.Equal("O", Value(connection, "SELECT \"DocStatus\" FROM \"ORDR\" WHERE \"DocEntry\" = " + open));
                Assert.Equal("N", Value(connection, "SELECT \"StockStatus\" FROM \"TORDENIA_SOLMEREX_OPEN_SO_TMP\" WHERE \"DocEntry\" = " + open));
                Assert.Equal(whs, Value(connection, "SELECT \"TordeniaWhsCode\" FROM \"TORDENIA_SOLMEREX_OPEN_SO_TMP\" WHERE \"DocEntry\" = " + open));
            }
        }
    }
}
