using System;
using System.Reflection;
using System.Text;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Resources;
using Fensanix.Tests.CustomerJobs;
using Fensanix.Tests.ToolsJobs;
using Xunit;

namespace Fensanix.Tests.Customers
{
    /// <summary>
    /// Customer jobs that read the scripts their set-up embeds, on the test company: the scripts are put in place
    /// as the set-up does; the programs whose given connection string names a SQL Server run with that string
    /// pointed at the test company, as the product's updater runs a script program (its CONNECTION_STRING set).
    /// </summary>
    public class CustomerProgramsTests
    {
        static readonly int s_key = new Random().Next(1000000, int.MaxValue / 2);

        internal static void Exec(SboConnection connection, params string[] statements)
        {
            foreach (string statement in statements)
                IxneTorTests.RunQuery(connection, statement);
        }

        internal static string Value(SboConnection connection, string sql)
        {
            return Convert.ToString(IxneTorTests.RunQuery(connection, sql).Fields.Item(0).Value);
        }

        internal static void RunProgram(string assemblyName, string typeName, string connectionString = null)
        {
            Type program = Assembly.Load(assemblyName).GetType(typeName, true);
            FieldInfo field = program.GetField("CONNECTION_STRING", BindingFlags.Static | BindingFlags.NonPublic);
            object own = field.GetValue(null);
            field.SetValue(null, connectionString ?? ToolJob.ConnectionString);
            // a program that fails waits for Enter on its console: here the answer is there at once
            Console.SetIn(new System.IO.StringReader(Environment.NewLine));
            try
            {
                program.GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { new string[0] });
            }
            finally
            {
                // its own string again, which the next test's run reads (its server type, its users)
                field.SetValue(null, own);
            }
        }

        /// <summary>
        /// Runs a program as in a process of its own: no user signed in (the user names another test's sign-in left in
        /// SboHelper) and no user key kept by the SQL Server direct connection, so that the program is seen to hand its
        /// own user on. The user names are put back after.
        /// </summary>
        internal static void AsNewProcess(Action run)
        {
            var withoutSingleSignOn = typeof(SboHelper).GetField("m_sboUsernameWithoutSingleSignOn", BindingFlags.Static | BindingFlags.NonPublic);
            string user = SboHelper.SboUsername;
            object userWithoutSingleSignOn = withoutSingleSignOn.GetValue(null);
            SboHelper.SboUsername = null;
            withoutSingleSignOn.SetValue(null, null);
            ((System.Collections.IDictionary)typeof(TordeniaDbConnectionSql).GetField("s_listOfUsers", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null)).Clear();
            try
            {
                run();
            }
            finally
            {
                SboHelper.SboUsername = user;
                withoutSingleSignOn.SetValue(null, userWithoutSingleSignOn);
            }
        }

        [Fact]
        public void CalvaRexPickListRobot_HandsAnOpenSalesOrderLineToTheProposalGenerator()
        {
            using (var connection = ToolJob.OpenCompany())
            {
                string[] views = { "TORDENIA_PICK_LIST_ROBOT_SALES_ORDER_LINES_PL", "TORDENIA_PICK_LIST_ROBOT_VOLUMETRIC_ANALYSIS_PL", "TORDENIA_PICK_LIST_ROBOT_PROPOSAL_SPLIT_UP_PL",
                    "TORDENIA_PICK_LIST_ROBOT_PROPOSALS_TO_PICKLIST_PL", "TORDENIA_PICK_LIST_ROBOT_EXPORT_KARDEX_PL", "TORDENIA_PL_RACK_PICK_TO_PRODUCTION", "TORDENIA_PL_CONSIGNMENT_STOCK" };
                CustomerScriptsTests.CreateViews(connection, typeof(Fensanix.Sbo.Logex.CalvaRex.SboCommands).Assembly, "Fensanix.Sbo.Logex.CalvaRex.Scripts.Views.", views);
                // the user fields the set-up adds (its other steps are written for SQL Server)
                Assembly.Load("AddUpdateScript.CalvaRex").GetType("AddUpdateScript.Program", true)
                    .GetMethod("CreatingUDFs", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { connection });
                int order = s_key + 30;
                string item = Views.ViewsCompany.AddItem(connection, "PLR");
                string whs = "R" + order % 10000000;
                // a product warehouse of the organisation structure on an ERP warehouse of its own
                if (Value(connection, "SELECT COUNT(*) FROM \"TORDENIA_OSET\" WHERE \"Code\" = 'WHS'") == "0")
                    Exec(connection, "INSERT INTO \"TORDENIA_OSET\" (\"Code\", \"Name\", \"UserSign\", \"CreateDate\", \"CreateTime\", \"Version\", \"BusinessObjectType\") VALUES ('WHS', 'Warehouse', 1, CURRENT_DATE, 0, 1, 'TORDENIA_OSWH')");
                Exec(connection,
                    "INSERT INTO \"OWHS\" (\"WhsCode\", \"WhsName\") VALUES ('" + whs + "', '" + whs + "')",
                    "INSERT INTO \"TORDENIA_OSEL\" (\"Code\", \"Name\", \"UserSign\", \"CreateDate\", \"CreateTime\", \"Version\", \"TypeCode\", \"IsWarehouse\") VALUES ('" + whs + "', '" + whs + "', 1, CURRENT_DATE, 0, 1, 'WHS', 'Y')",
                    "INSERT INTO \"TORDENIA_OSWH\" (\"Code\", \"Name\", \"UserSign\", \"CreateDate\", \"CreateTime\", \"Version\", \"SboWhsCode\") VALUES ('" + whs + "', '" + whs + "', 1, CURRENT_DATE, 0, 1, '" + whs + "')",
                    "UPDATE \"TORDENIA_OSEL\" SET \"TordeniaWhsCode\" = '" + whs + "' WHERE \"Code\" = '" + whs + "'",
                    // its loading dock, the pick lists' destination
                    "INSERT INTO \"TORDENIA_OSET\" (\"Code\", \"Name\", \"UserSign\", \"CreateDate\", \"CreateTime\", \"Version\", \"BusinessObjectType\") SELECT 'DOCK', 'Dock', 1, CURRENT_DATE, 0, 1, 'TORDENIA_OSDO' FROM DUMMY WHERE NOT EXISTS (SELECT 1 FROM \"TORDENIA_OSET\" WHERE \"Code\" = 'DOCK')",
                    "INSERT INTO \"TORDENIA_OSEL\" (\"Code\", \"Name\", \"UserSign\", \"CreateDate\", \"CreateTime\", \"Version\", \"TypeCode\", \"ParentCode\", \"TordeniaWhsCode\", \"IsStorageLocation\", \"IsDestinationForPicking\") VALUES ('" + whs + "D', 'Dock', 1, CURRENT_DATE, 0, 1, 'DOCK', '" + whs + "', '" + whs + "', 'Y', 'Y')",
                    "INSERT INTO \"TORDENIA_OSSL\" (\"Code\", \"Name\", \"UserSign\", \"CreateDate\", \"CreateTime\", \"Version\", \"Sequence\") VALUES ('" + whs + "D', 'Dock', 1, CURRENT_DATE, 0, 1, 0)",
                    "INSERT INTO \"TORDENIA_OSDO\" (\"Code\", \"Name\", \"UserSign\", \"CreateDate\", \"CreateTime\", \"Version\", \"Canceled\", \"IsLoadingDock\") VALUES ('" + whs + "D', 'Dock', 1, CURRENT_DATE, 0, 1, 'N', 'Y')",
                    "INSERT INTO \"OCRD\" (\"CardCode\", \"CardName\", \"CardType\") VALUES ('" + whs + "', 'Robot customer', 'C')",
                    "INSERT INTO \"ORDR\" (\"DocEntry\", \"DocNum\", \"ObjType\", \"DocStatus\", \"CardCode\", \"CardName\", \"DocDueDate\") VALUES (" + order + ", " + order + ", '17', 'O', '" + whs + "', 'Robot customer', '2001-03-06')",
                    "INSERT INTO \"RDR1\" (\"DocEntry\", \"LineNum\", \"ObjType\", \"ItemCode\", \"Dscription\", \"Quantity\", \"OpenQty\", \"Price\", \"WhsCode\", \"LineStatus\", \"NumPerMsr\", \"ShipDate\") VALUES (" + order + ", 0, '17', '" + item + "', 'Robot item', 4, 4, 2, '" + whs + "', 'O', 1, '2001-03-06')");
                Assert.Equal("1", Value(connection, "SELECT COUNT(*) FROM \"TORDENIA_PICK_LIST_ROBOT_SALES_ORDER_LINES_PL\" WHERE \"DocEntry\" = " + order));

                // joined as the robot tool joins the robot its extension names, with the views its set-up names
                var parameters = new Fensanix.Foundation.Collections.TordeniaDictionary<string, Fensanix.Foundation.Data.Sbo.BusinessObjects.TordeniaParameterValue>();
                foreach (var p in new[] { Tuple.Create("PL_VWSOL", views[0]), Tuple.Create("PL_VWSOB", "ShipDate"), Tuple.Create("PL_VWVAN", views[1]), Tuple.Create("PL_CPSU", views[2]), Tuple.Create("PL_VWPLP", views[3]), Tuple.Create("PL_VWEXK", views[4]) })
                    parameters.Add("PL_PLRB." + p.Item1, new Fensanix.Foundation.Data.Sbo.BusinessObjects.TordeniaParameterValue("PL_PLRB." + p.Item1, p.Item1, p.Item2));
                var robot = (Fensanix.Sbo.Logex.Data.Generators.PickListRobot.IPickListRobot)Activator.CreateInstance(typeof(Fensanix.Sbo.Logex.CalvaRex.Generators.PickListRobot.PickListRobotPL));
                robot.Connection = connection;
                var log = new log4net.Appender.MemoryAppender();
                log4net.Config.BasicConfigurator.Configure(log);
                robot.PerformPickListRobot(null, null, parameters);

                // the order's line is grouped on its own and handed to the proposal generator (whose robot ordering reads
                // the entry assembly, which the test host has not: Robot.exe is tried in the README)
                Assert.Contains(log.GetEvents(), e => e.RenderedMessage == "Create proposals for SOs: " + order);
                Assert.DoesNotContain(log.GetEvents(), e => e.RenderedMessage.StartsWith("Stop creating proposals with error", StringComparison.Ordinal));
                foreach (string view in views)
                    IxneTorTests.RunQuery(connection, "SELECT COUNT(*) FROM \"" + view + "\"");
            }
        }
    }
}
