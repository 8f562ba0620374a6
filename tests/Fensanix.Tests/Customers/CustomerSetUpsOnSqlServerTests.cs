/*
 * Runs customer set-up and data programs against the test company through the SQL Server endpoint
 * of the class fixture, then checks what they wrote. ConnectionStringOf reads a program's own
 * private connection string by reflection and rewrites its server, company and sign-in keys so
 * that the program reaches the fixture's port. Run passes that string to
 * CustomerProgramsTests.RunProgram. Data is laid and read through the HANA-mode connection from
 * IxneTorTests.OpenCompany. Some tests instead call a program's private steps on a
 * TordeniaDbConnectionSql inside a TransactionScope that is never completed, so those writes are
 * rolled back when the scope is disposed.
 */
using System;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Transactions;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Tests.SqlServer;
using Fensanix.Tests.ToolsJobs;
using Xunit;

namespace Fensanix.Tests.Customers
{
    /// <summary>
    /// Customer set-up and data programs written for SQL Server (group A) on the test company served
    /// as SQL Server: each program's connection string names the company with a SQL Server type (the DI API stand-in's
    /// SQL Server mode) and the SQL Server endpoint this class starts on a port of its own (its direct connection).
    /// Data is laid and read through the company's HANA-mode connection, on the same database.
    /// </summary>
    public class CustomerSetUpsOnSqlServerTests : IClassFixture<SqlServerEndpointTests.Endpoint>
    {
        /// <summary>
        /// Random base for the DocEntry values and warehouse codes that these tests insert by hand.
        /// It is drawn once per process and shared by every test in the class. Keeping it below
        /// int.MaxValue / 2 means that small offsets such as 2 or 10 stay within int.
        /// </summary>
        static readonly int s_key = new Random().Next(1000000, int.MaxValue / 2);
        /// <summary>
        /// Port of the fixture's endpoint, set once in the constructor. ConnectionStringOf writes
        /// it into the Server key of every program string.
        /// </summary>
        readonly int m_port;

        public CustomerSetUpsOnSqlServerTests(SqlServerEndpointTests.Endpoint endpoint)
        {
            m_port = endpoint.Port;
        }

        /// <summary>The program's own connection string (its SQL Server type kept) pointed at the endpoint and the test company, signed in as the company's role and user.</summary>
        string ConnectionStringOf(string assemblyName, string typeName)
        {
            // The program must declare a private static field named CONNECTION_STRING. GetType
            // with true throws if the type is missing, and GetValue(null) reads the static value.
            var own = (string)Assembly.Load(assemblyName).GetType(typeName, true).GetField("CONNECTION_STRING", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            foreach (var setting in new[] { Tuple.Create("Server", "127.0.0.1," + m_port), Tuple.Create("CompanyDB", SqlServer.SqlServerCompany.Company),
                Tuple.Create("DbUserName", SqlServer.SqlServerCompany.Company), Tuple.Create("DbPassword", "FIXED_" + SqlServer.SqlServerCompany.Setting("FENSANIX_DB_PASSWORD", "fensanix")), Tuple.Create("UserName", SqlServer.SqlServerCompany.Setting("FENSANIX_SBO_USER", "manager")),
                Tuple.Create("Password", "FIXED_" + SqlServer.SqlServerCompany.Setting("FENSANIX_SBO_PASSWORD", "manager")) })
                own = Regex.Replace(own, "(^|;)" + setting.Item1 + "=[^;]*", "$1" + setting.Item1 + "=" + setting.Item2);
            return own;
        }

        /// <summary>
        /// Runs the program with its own connection string redirected to the endpoint, so each
        /// program keeps its SQL Server type.
        /// </summary>
        void Run(string assemblyName, string typeName)
        {
            CustomerProgramsTests.RunProgram(assemblyName, typeName, ConnectionStringOf(assemblyName, typeName));
        }

        /// <summary>
        /// Runs a set-up program twice to show that a second run restores a renamed extension. It
        /// then makes two sales orders with stock, has the pick-list robot make proposals, closes
        /// one order, and checks that a data program closes only that order's pick list.
        /// </summary>
        [Fact]
        public void GaldebexSetUpAndPart047_RegisterTheRobotAndMakeTheViewsThenCloseThePickListOfAClosedSalesOrder()
        {
            using (var connection = IxneTorTests.OpenCompany())
            {
                Run("AddUpdateScript.Galdebex", "AddUpdateScript.Program");
                // run again, it updates its extension (the version's digest compared)
                IxneTorTests.RunQuery(connection, "UPDATE \"TORDENIA_EXTE\" SET \"Name\" = 'renamed' WHERE \"Code\" = 'PAR_PLRB'");
                Run("AddUpdateScript.Galdebex", "AddUpdateScript.Program");
                // The Name was set to 'renamed' before the second run, so reading the program's
                // own text back shows that the second run wrote it again.
                Assert.Equal("Galdebex Pick List robot", CustomerProgramsTests.Value(connection, "SELECT \"Name\" FROM \"TORDENIA_EXTE\" WHERE \"Code\" = 'PAR_PLRB'"));
                Assert.Equal("PAR_PRML", CustomerProgramsTests.Value(connection, "SELECT \"GeneralParameterCode\" FROM \"TORDENIA_EXPA\" WHERE \"Code\" = 'PAR_PLRB.PAR_PRML'"));

                // The request is s_key + 2, and whs takes its last seven digits behind P. For
                // example, s_key 12345678 gives request 12345680 and warehouse P2345680.
                int request = s_key + 2;
                string whs = "P" + request % 10000000;
                // two orders of an item with stock, made into pick lists by the product's robot, then one closed through the DI API
                string code = "GDX" + Guid.NewGuid().ToString("N").Substring(0, 5).ToUpperInvariant();
                // DocEntry of each order, in creation order; orders[0] is the one closed later.
                var orders = new int[2];
                var partner = (SAPbobsCOM.BusinessPartners)connection.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oBusinessPartners);
                partner.CardCode = code;
                partner.CardName = "Picking customer";
                // The DI API's Add returns 0 on success, so any error code fails the test here.
                Assert.Equal(0, partner.Add());
                // Makes the warehouse named by code. The stock row below sits on storage location
                // code + "B".
                InterfacingStockImportsTests.AddStructureWarehouse(connection, code, true);
                string item = Views.ViewsCompany.AddItem(connection, "P8");
                // Ten released units, keyed by the next value of the sequence. That is enough for
                // both orders, whose quantities are 2 and 3.
                ToolJob.Run(connection, "INSERT INTO \"TORDENIA_INVT\" (\"InternalKey\", \"ItemCode\", \"StorLocCode\", \"Quantity\", \"QualityStatusCode\", \"Uom\") " +
                    "SELECT \"TORDENIA_INVT_S\".NEXTVAL, @1, @2, 10, 'RELEASED', '' FROM DUMMY", item, code + "B");
                for (int i = 0; i < orders.Length; i++)
                {
                    var order = (SAPbobsCOM.Documents)connection.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oOrders);
                    order.CardCode = code;
                    order.DocDueDate = DateTime.Today;
                    order.Lines.ItemCode = item;
                    order.Lines.Quantity = 2 + i;
                    order.Lines.WarehouseCode = code;
                    Assert.Equal(0, order.Add());
                    // GetNewObjectKey gives the key of the document just added, as text.
                    orders[i] = int.Parse(connection.Company.GetNewObjectKey());
                }
                // The robot is switched on only around the job and switched off in finally, so a
                // failing job still leaves it off.
                RobotTasksJobTests.SwitchOn(connection, true);
                try
                {
                    using (var job = new ToolJob())
                        Assert.Contains("Generated 2 proposals", job.Run(typeof(Fensanix.Sbo.Logex.Tools.Robot.RobotToolCommandLineSettings).Assembly, SqlServer.SqlServerCompany.Company, null, "-t:picklist", "-a1:" + code));
                }
                finally
                {
                    RobotTasksJobTests.SwitchOn(connection, false);
                }
                // Closes the first order after its pick list was made. The final check expects
                // that order's pick list to be closed only once the data program has run.
                var closing = (SAPbobsCOM.Documents)connection.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oOrders);
                Assert.True(closing.GetByKey(orders[0]));
                Assert.Equal(0, closing.Close());
                // an open transfer request line from warehouse 01 to a product warehouse: the robot's view lists it
                CustomerProgramsTests.Exec(connection,
                    "INSERT INTO \"OWTQ\" (\"DocEntry\", \"DocNum\", \"ObjType\", \"DocStatus\", \"CardCode\") VALUES (" + request + ", " + request + ", '1250000001', 'O', 'C20000')",
                    "INSERT INTO \"WTQ1\" (\"DocEntry\", \"LineNum\", \"ItemCode\", \"Quantity\", \"OpenQty\", \"LineStatus\", \"FromWhsCod\", \"WhsCode\") VALUES (" + request + ", 0, '" + item + "', 1, 1, 'O', '" + whs + "', '01')",
                    "INSERT INTO \"TORDENIA_OSET\" (\"Code\", \"Name\", \"UserSign\", \"CreateDate\", \"CreateTime\", \"Version\", \"BusinessObjectType\") SELECT 'WHS', 'Warehouse', 1, CURRENT_DATE, 0, 1, 'TORDENIA_OSWH' FROM DUMMY WHERE NOT EXISTS (SELECT 1 FROM \"TORDENIA_OSET\" WHERE \"Code\" = 'WHS')",
                    "INSERT INTO \"TORDENIA_OSEL\" (\"Code\", \"Name\", \"UserSign\", \"CreateDate\", \"CreateTime\", \"Version\", \"TypeCode\", \"IsWarehouse\") VALUES ('" + whs + "', '" + whs + "', 1, CURRENT_DATE, 0, 1, 'WHS', 'Y')",
                    "INSERT INTO \"TORDENIA_OSWH\" (\"Code\", \"Name\", \"UserSign\", \"CreateDate\", \"CreateTime\", \"Version\", \"SboWhsCode\") VALUES ('" + whs + "', '" + whs + "', 1, CURRENT_DATE, 0, 1, '" + whs + "')");
                // Checks that the robot's open-transfer view lists the request line, with 01 as
                // its SAP destination warehouse.
                Assert.Equal("01", CustomerProgramsTests.Value(connection, "SELECT \"ToWhsSAP\" FROM \"TORDENIA_PAR_OPEN_WHS_TRANSFER_LINES\" WHERE \"DocEntry\" = " + request));

                Run("AddUpdateData.Part047", "AddUpdateData.Program");

                // the pick list of the closed order closed, that of the open one left open
                foreach (var order in new[] { Tuple.Create(orders[0], "C"), Tuple.Create(orders[1], "O") })
                    Assert.Equal(order.Item2, CustomerProgramsTests.Value(connection, "SELECT H.\"DocStatus\" FROM \"TORDENIA_PLHE\" H INNER JOIN \"TORDENIA_PLPL\" P " +
                        "ON P.\"DocEntry\" = H.\"PickListProposalEntry\" WHERE P.\"BaseEntry\" = " + order.Item1));
            }
        }

        /// <summary>
        /// Changes or removes what earlier runs left, runs five set-up programs in order, and
        /// checks that each wrote its field, extensions, user table, object and views again.
        /// </summary>
        [Fact]
        public void SetUpsThatRunToTheirEnd_AddTheirFieldsExtensionsUserTableAndView()
        {
            using (var connection = IxneTorTests.OpenCompany())
            {
                // what an earlier run left, changed, so that each run is seen to write it
                IxneTorTests.RunQuery(connection, "DELETE FROM \"TORDENIA_EXTE\" WHERE \"Code\" IN ('CFL_PLRB', 'TEOXBCC', 'SV_WAC')");
                IxneTorTests.RunQuery(connection, "DELETE FROM \"TORDENIA_EXPA\" WHERE \"Code\" = 'TEOBBDGR.BBDR-CU'");
                // IF EXISTS lets this cleanup pass on a database where no earlier run made the
                // view.
                IxneTorTests.RunQuery(connection, "DROP VIEW IF EXISTS \"SVE_TORDENIA_PICKLIST_EXPORT\"");
                IxneTorTests.RunQuery(connection, "UPDATE \"CUFD\" SET \"Descr\" = 'renamed' WHERE \"TableID\" = 'OCTG' AND \"AliasID\" = 'TORDENIA_LL_COD'");
                IxneTorTests.RunQuery(connection, "UPDATE \"OUTB\" SET \"Descr\" = 'renamed' WHERE \"TableName\" = 'TORDENIA_EVBERA_PLLC'");

                Run("AddUFDs.Part042", "AddUFDs.Program");
                Run("AddUpdateScript.EvbeTec", "AddUpdateScript.Program");
                Run("AddUpdateScript.IxneTor", "AddUpdateScript.Program");
                // Dralefen and SV hand on the user they signed in with, which their direct connection's adds look up
                CustomerProgramsTests.AsNewProcess(() => Run("AddUpdateScript.Dralefen", "AddUpdateScript.Program"));
                CustomerProgramsTests.AsNewProcess(() => Run("AddUpdateData.SV", "AddUpdateData.Program"));

                // The description reads back as the program's text instead of 'renamed', so the
                // field program rewrote an existing field rather than skipping it.
                Assert.Equal("Rembours (COD)", CustomerProgramsTests.Value(connection, "SELECT \"Descr\" FROM \"CUFD\" WHERE \"TableID\" = 'OCTG' AND \"AliasID\" = 'TORDENIA_LL_COD'"));
                Assert.Equal("N", CustomerProgramsTests.Value(connection, "SELECT \"Dflt\" FROM \"CUFD\" WHERE \"TableID\" = 'OCTG' AND \"AliasID\" = 'TORDENIA_LL_COD'"));
                Assert.Equal("PLRBT", CustomerProgramsTests.Value(connection, "SELECT \"ExtensionTypeCode\" FROM \"TORDENIA_EXTE\" WHERE \"Code\" = 'CFL_PLRB'"));
                Assert.Equal("Link picklist line heatcode", CustomerProgramsTests.Value(connection, "SELECT \"Descr\" FROM \"OUTB\" WHERE \"TableName\" = 'TORDENIA_EVBERA_PLLC'"));
                Assert.Equal("TORDENIA_EVBERA_PLLC", CustomerProgramsTests.Value(connection, "SELECT \"TableName\" FROM \"OUDO\" WHERE \"Code\" = 'TORDENIA_EVBERA_PLLC'"));
                // Dralefen: its barcode controller and best before date generators, the reception generator's parameter
                Assert.Equal("IBC", CustomerProgramsTests.Value(connection, "SELECT \"ExtensionTypeCode\" FROM \"TORDENIA_EXTE\" WHERE \"Code\" = 'TEOXBCC'"));
                Assert.Equal("True", CustomerProgramsTests.Value(connection, "SELECT \"DefaultValue\" FROM \"TORDENIA_EXPA\" WHERE \"Code\" = 'TEOBBDGR.BBDR-CU' AND \"ExtensionCode\" = 'TEOBBDGR'"));
                // SV: its warehouse automation controller and the pick-list export view
                Assert.Equal("WACONTR", CustomerProgramsTests.Value(connection, "SELECT \"ExtensionTypeCode\" FROM \"TORDENIA_EXTE\" WHERE \"Code\" = 'SV_WAC'"));
                // Counting over DocEntry -1 only shows that the view exists and can be queried; no
                // rows are checked.
                Assert.Equal("0", CustomerProgramsTests.Value(connection, "SELECT COUNT(*) FROM \"SVE_TORDENIA_PICKLIST_EXPORT\" WHERE \"DocEntry\" = -1"));
            }
        }

        /// <summary>
        /// Calls the workflow program's private AddUpdateWorkflowScript with a temporary script
        /// file, on a direct connection, and checks for a workflow row of the given type that has
        /// compiled code stored.
        /// </summary>
        [Fact]
        public void AddWorkflowsStep_AddsAndCompilesTheWorkflowScriptOfTheFileAnInstallationSupplies()
        {
            // its connection string is a constant (localhost: the SQL Server on 1433, README), so its step is joined here as
            // its Main joins it, in a scope that is not completed
            string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "WorkflowScript_" + Guid.NewGuid().ToString("N") + ".cs");
            // The script text comes from FatClient.DeviceFlowTests.FlowSource. The file is deleted
            // in finally whether or not the step fails.
            System.IO.File.WriteAllText(file, FatClient.DeviceFlowTests.FlowSource());
            try
            {
                CustomerProgramsTests.AsNewProcess(() =>
                {
                    // Disposing the scope without calling Complete rolls back everything the step
                    // wrote on the connection opened inside it.
                    using (new TransactionScope())
                    using (var direct = new TordeniaDbConnectionSql(ConnectionStringOf("AddWorkflows.Part042", "AddWorkflows.Program")))
                    {
                        direct.Open();
                        // SboHelper.SboUsername is set to the UserName of the redirected
                        // connection string before the step is invoked.
                        Fensanix.Foundation.Data.Sbo.Utilities.SboHelper.SboUsername = direct.ConnectionStringObject.UserName;
                        Assembly.Load("AddWorkflows.Part042").GetType("AddWorkflows.Program", true).GetMethod("AddUpdateWorkflowScript", BindingFlags.Static | BindingFlags.NonPublic)
                            .Invoke(null, new object[] { "SUB_FLOW", "ReceptionScriptMiviRex", file, direct });

                        var command = direct.CreateCommand();
                        // The inner join on InternalKey with BinaryCode IS NOT NULL means a row
                        // matches only if the script was compiled and stored. Its Type must be the
                        // SUB_FLOW passed to the step.
                        command.CommandText = "SELECT W.Type FROM TORDENIA_WOFL W INNER JOIN TORDENIA_WFSC S ON S.InternalKey = W.InternalKey WHERE W.Name = 'ReceptionScriptMiviRex' AND S.BinaryCode IS NOT NULL";
                        Assert.Equal("SUB_FLOW", command.ExecuteScalar());
                    }
                });
            }
            finally
            {
                System.IO.File.Delete(file);
            }
        }

        /// <summary>
        /// Runs the set-up program in a new process with console output captured and checks that it
        /// printed "Done ...". It then reads, over SQL Server, a column default the program made
        /// and calls its transaction notification procedure.
        /// </summary>
        [Fact]
        public void CalvaRexSetUp_RunsToItsEndWithItsPickListFieldsAndItsTransactionNotification()
        {
            var output = new System.IO.StringWriter();
            // The real console writer is kept so that finally can restore it even if the run
            // throws.
            var console = Console.Out;
            Console.SetOut(output);
            try
            {
                CustomerProgramsTests.AsNewProcess(() => Run("AddUpdateScript.CalvaRex", "AddUpdateScript.Program"));
            }
            finally
            {
                Console.SetOut(console);
            }
            // its second stage's direct connection takes the user its first stage signed in with: the generators' extensions
            // and parameters, the fields of the product's pick list tables (the SQL Server table tool's column check of each
            // of their columns, run again on every run) and its transaction notification, which answers the host's call
            Assert.Contains("Done ...", output.ToString());
            using (var direct = new TordeniaDbConnectionSql(ConnectionStringOf("AddUpdateScript.CalvaRex", "AddUpdateScript.Program")))
            {
                direct.Open();
                var command = direct.CreateCommand();
                command.CommandText = "SELECT definition FROM sys.default_constraints WHERE name = N'DF_TORDENIA_PLHE:U_PL_BigBoxes'";
                // SQL Server stores a default definition wrapped in parentheses, so a default of 0
                // reads back as ((0)).
                Assert.Equal("((0))", command.ExecuteScalar());
                // Calls the procedure with object type 17, transaction A and one key column named
                // DocEntry with value 1, then selects its error message output. The expected
                // answer is "Ok".
                command.CommandText = "DECLARE @error int, @error_message nvarchar(200) EXEC TORDENIA_SP_CalvaRex_TransactionNotification N'17', N'A', 1, N'DocEntry', N'1', @error OUTPUT, @error_message OUTPUT SELECT @error_message";
                Assert.Equal("Ok", command.ExecuteScalar());
            }
        }

        /// <summary>
        /// Lays an item, a product warehouse and an open sales order by hand. It then calls the
        /// private CreateUpdateViews of two programs on one direct connection and queries the
        /// resulting views before the scope rolls them back.
        /// </summary>
        [Fact]
        public void CalvaRexAndSvViewSteps_MakeTheirViewsOverTheDirectConnection()
        {
            using (var connection = IxneTorTests.OpenCompany())
            {
                // The order is s_key + 10, and whs is C plus its last seven digits. For example,
                // s_key 12345678 gives DocEntry 12345688 and warehouse C2345688.
                int order = s_key + 10;
                string item = Views.ViewsCompany.AddItem(connection, "CR");
                string whs = "C" + order % 10000000;
                // The OSET insert adds the WHS type only when it is missing, so it can run in
                // every test. The OSEL and OSWH rows make whs a product warehouse mapped to the
                // SAP warehouse of the same code.
                CustomerProgramsTests.Exec(connection,
                    "UPDATE \"OITM\" SET \"U_TORDENIA_IMBP\" = 'Y' WHERE \"ItemCode\" = '" + item + "'",
                    "INSERT INTO \"TORDENIA_OSET\" (\"Code\", \"Name\", \"UserSign\", \"CreateDate\", \"CreateTime\", \"Version\", \"BusinessObjectType\") SELECT 'WHS', 'Warehouse', 1, CURRENT_DATE, 0, 1, 'TORDENIA_OSWH' FROM DUMMY WHERE NOT EXISTS (SELECT 1 FROM \"TORDENIA_OSET\" WHERE \"Code\" = 'WHS')",
                    "INSERT INTO \"TORDENIA_OSEL\" (\"Code\", \"Name\", \"UserSign\", \"CreateDate\", \"CreateTime\", \"Version\", \"TypeCode\", \"IsWarehouse\") VALUES ('" + whs + "', '" + whs + "', 1, CURRENT_DATE, 0, 1, 'WHS', 'Y')",
                    "INSERT INTO \"TORDENIA_OSWH\" (\"Code\", \"Name\", \"UserSign\", \"CreateDate\", \"CreateTime\", \"Version\", \"SboWhsCode\") VALUES ('" + whs + "', '" + whs + "', 1, CURRENT_DATE, 0, 1, '" + whs + "')",
                    "INSERT INTO \"ORDR\" (\"DocEntry\", \"DocNum\", \"ObjType\", \"DocStatus\", \"CardCode\", \"ShipToCode\") VALUES (" + order + ", " + order + ", '17', 'O', 'C20000', 'DEPOT')",
                    "INSERT INTO \"RDR1\" (\"DocEntry\", \"LineNum\", \"ObjType\", \"ItemCode\", \"Quantity\", \"OpenQty\", \"WhsCode\", \"LineStatus\") VALUES (" + order + ", 0, '17', '" + item + "', 2, 2, '" + whs + "', 'O')");
                // the steps in a transaction of their own, rolled back: the views stay as the other tests made them
                using (new TransactionScope())
                using (var direct = new TordeniaDbConnectionSql(ConnectionStringOf("AddUpdateScript.CalvaRex", "AddUpdateScript.Program")))
                {
                    direct.Open();
                    Assembly.Load("AddUpdateScript.CalvaRex").GetType("AddUpdateScript.Program", true)
                        .GetMethod("CreateUpdateViews", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { direct });
                    Assembly.Load("AddUpdateData.SV").GetType("AddUpdateData.Program", true)
                        .GetMethod("CreateUpdateViews", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { direct });

                    var command = direct.CreateCommand();
                    command.CommandText = "SELECT Grouping FROM TORDENIA_PICK_LIST_ROBOT_SALES_ORDER_LINES_PL WHERE DocEntry = " + order;
                    // Grouping joins warehouse, customer and ship-to code with "|". For the order
                    // laid above, that gives C2345688|C20000|DEPOT when s_key is 12345678.
                    Assert.Equal(whs + "|C20000|DEPOT", command.ExecuteScalar());
                    // A count over InternalKey -1 only shows that the view exists and can be
                    // queried.
                    command.CommandText = "SELECT COUNT(*) FROM TORDENIA_PICKING_SELECT_WAVE_PL WHERE InternalKey = -1";
                    Assert.Equal(0, Convert.ToInt32(command.ExecuteScalar()));
                    command.CommandText = "SELECT COUNT(*) FROM SVE_TORDENIA_PICKLIST_EXPORT WHERE DocEntry = -1";
                    Assert.Equal(0, Convert.ToInt32(command.ExecuteScalar()));
                }
            }
        }
    }
}
