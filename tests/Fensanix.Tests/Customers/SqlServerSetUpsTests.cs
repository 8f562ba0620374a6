using System;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Tests.SqlServer;
using Fensanix.Tests.ToolsJobs;
using Xunit;

namespace Fensanix.Tests.Customers
{
    /// <summary>
    /// The customer set-up and data programs written for SQL Server (group B) on the test
    /// company served as SQL Server: each runs as the product's updater runs a script program, its CONNECTION_STRING set to
    /// its own string with the server pointed at an endpoint of the SQL Server stand-in that this class starts and the
    /// company and logins at the test company (FENSANIX_COMPANY_DB): its DI API part runs through the DI stand-in's SQL
    /// Server mode, its direct connection through the endpoint (MelroLor's HANA connection through the HANA ODBC stand-in,
    /// on the same company).
    /// </summary>
    public class SqlServerSetUpsTests : IClassFixture<SqlServerEndpointTests.Endpoint>
    {
        static readonly int s_key = new Random().Next(1000000, int.MaxValue / 2);
        readonly SqlServerEndpointTests.Endpoint m_endpoint;

        public SqlServerSetUpsTests(SqlServerEndpointTests.Endpoint endpoint)
        {
            m_endpoint = endpoint;
        }

        /// <summary>The program's own connection string with its server, company and logins those of the test company served as SQL Server.</summary>
        internal static string ConnectionStringOf(string assemblyName, string typeName, int port)
        {
            var own = (string)Assembly.Load(assemblyName).GetType(typeName, true).GetField("CONNECTION_STRING", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            string company = SqlServer.SqlServerCompany.Company;
            foreach (var setting in new[] { Tuple.Create("Server", "127.0.0.1," + port), Tuple.Create("CompanyDB", company), Tuple.Create("DbUserName", company),
                Tuple.Create("DbPassword", "FIXED_" + SqlServer.SqlServerCompany.Setting("FENSANIX_DB_PASSWORD", "fensanix")), Tuple.Create("UserName", SqlServer.SqlServerCompany.Setting("FENSANIX_SBO_USER", "manager")),
                Tuple.Create("Password", "FIXED_" + SqlServer.SqlServerCompany.Setting("FENSANIX_SBO_PASSWORD", "manager")) })
                own = Regex.Replace(own, "(^|;)" + setting.Item1 + "=[^;]*", "$1" + setting.Item1 + "=" + setting.Item2);
            return own;
        }

        void Run(string assemblyName, string typeName = "AddUpdateScript.Program")
        {
            CustomerProgramsTests.RunProgram(assemblyName, typeName, ConnectionStringOf(assemblyName, typeName, m_endpoint.Port));
        }

        static string[] Column(SboConnection connection, string sql, string column)
        {
            var values = new System.Collections.Generic.List<string>();
            for (var rs = IxneTorTests.RunQuery(connection, sql); !rs.EoF; rs.MoveNext())
                values.Add(Convert.ToString(rs.Fields.Item(column).Value));
            return values.ToArray();
        }

        static string[] Fields(SboConnection connection, string table, params string[] aliases)
        {
            var rs = IxneTorTests.RunQuery(connection, "SELECT DISTINCT \"AliasID\" FROM \"CUFD\" WHERE \"TableID\" = '" + table + "' AND \"AliasID\" IN ('" + string.Join("', '", aliases) + "')");
            var found = new System.Collections.Generic.List<string>();
            for (; !rs.EoF; rs.MoveNext())
                found.Add(Convert.ToString(rs.Fields.Item(0).Value));
            return found.OrderBy(a => a, StringComparer.Ordinal).ToArray();
        }

        [Fact]
        public void TableTool_LeavesAnUnchangedMaxLengthOrNumericColumnAsItIs()
        {
            string connectionString = ConnectionStringOf("AddUpdateScript.Solmeto", "AddUpdateScript.Program", m_endpoint.Port);
            using (TordeniaDbConnection.GetNewTransactionScope())
            using (var connection = new TordeniaDbConnectionSql(connectionString))
            {
                connection.Open();
                var command = connection.CreateCommand();
                command.CommandText = "CREATE TABLE [dbo].[TEST_MAXCOL] ([Id] int NOT NULL, [Note] nvarchar(max) NULL)";
                command.ExecuteNonQuery();

                Assert.Equal(Fensanix.Foundation.Data.DbClient.DbTool.Result.Exists, connection.DbTool.AddUpdateColumn("TEST_MAXCOL", "Note",
                    new Fensanix.Foundation.Data.DbClient.DbTypeDef(System.Data.DbType.String, -1), Fensanix.Foundation.Data.DbClient.ColumnFlags.Nullable, null));
                // a numeric(19,6) column that the tool made: its precision and scale are those asked for
                var numeric = new Fensanix.Foundation.Data.DbClient.DbTypeDef(new Fensanix.Foundation.Data.DatabaseModeling.ColumnDefXml { Type = "NUMERIC" });
                foreach (var expected in new[] { Fensanix.Foundation.Data.DbClient.DbTool.Result.Created, Fensanix.Foundation.Data.DbClient.DbTool.Result.Exists })
                    Assert.Equal(expected, connection.DbTool.AddUpdateColumn("TEST_MAXCOL", "Qty", numeric, Fensanix.Foundation.Data.DbClient.ColumnFlags.Nullable, null));
            }
        }

        [Fact]
        public void DirectConnection_TakesPartInTheScopeItIsOpenedIn()
        {
            // the SQL Server connection the set-ups open in a transaction scope: completed, its work stays; not, it is undone
            string connectionString = ConnectionStringOf("AddUpdateScript.Solmeto", "AddUpdateScript.Program", m_endpoint.Port);
            foreach (bool complete in new[] { true, false })
            {
                using (var scope = TordeniaDbConnection.GetNewTransactionScope())
                using (var connection = new TordeniaDbConnectionSql(connectionString))
                {
                    connection.Open();
                    var command = connection.CreateCommand();
                    command.CommandText = "INSERT INTO [dbo].[OCRD] ([CardCode], [CardName], [CardType]) VALUES ('S" + s_key + (complete ? "K" : "U") + "', 'Scope', 'C')";
                    Assert.Equal(1, command.ExecuteNonQuery());
                    if (complete)
                        scope.Complete();
                }
            }
            using (var connection = IxneTorTests.OpenCompany())
            {
                Assert.Equal("1", CustomerProgramsTests.Value(connection, "SELECT COUNT(*) FROM \"OCRD\" WHERE \"CardCode\" = 'S" + s_key + "K'"));
                Assert.Equal("0", CustomerProgramsTests.Value(connection, "SELECT COUNT(*) FROM \"OCRD\" WHERE \"CardCode\" = 'S" + s_key + "U'"));
            }
        }

        [Fact]
        public void FieldTableAndObjectSetUps_AddTheirFieldsTablesObjectsAndExtensions()
        {
            Run("AddUpdateScript.QualaRex");
            // run again, the SQL Server table tool's column check of its table, which is there now, passes
            Assert.Equal(string.Empty, Stop("AddUpdateScript.QualaRex"));
            Run("AddUpdateScript.Part019");
            Run("AddUpdateScript.Syrivo");
            Run("AddUpdateScript.Solmeto");
            // Velsario's string is a constant: its placeholder server is pointed at the test company as a user does it
            string redirect = Environment.GetEnvironmentVariable("FENSANIX_DI_REDIRECT");
            Environment.SetEnvironmentVariable("FENSANIX_DI_REDIRECT", "localhost");
            try
            {
                Console.SetIn(new System.IO.StringReader(Environment.NewLine));
                Assembly.Load("Fensanix.Sbo.Logex.Velsario.Setup").GetType("Fensanix.Sbo.Logex.Velsario.Program", true)
                    .GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { new string[0] });
            }
            finally
            {
                Environment.SetEnvironmentVariable("FENSANIX_DI_REDIRECT", redirect);
            }

            using (var connection = IxneTorTests.OpenCompany())
            {
                // QualaRex: the item's field and the revision numbers table (over the direct connection)
                Assert.Equal(new[] { "TORDENIA_RS_ASK_DIVERSION" }, Fields(connection, "OITM", "TORDENIA_RS_ASK_DIVERSION"));
                Assert.Equal("0", CustomerProgramsTests.Value(connection, "SELECT COUNT(*) FROM \"TORDENIA_RENU_RS\" WHERE 1 = 0"));
                // Part019: partner and item fields
                Assert.Equal(new[] { "CustNum", "PrefCom" }, Fields(connection, "OCRD", "CustNum", "PrefCom"));
                Assert.Equal(new[] { "BLFact1", "OrgArtOk", "Prijs5" }, Fields(connection, "OITM", "BLFact1", "OrgArtOk", "Prijs5"));
                // Syrivo: the colli type table with its object, the delivery's fields
                Assert.Equal("1", CustomerProgramsTests.Value(connection, "SELECT COUNT(*) FROM \"OUDO\" WHERE \"TableName\" = '" + Fensanix.Sbo.Logex.Syrivo.BusinessObjects.Definitions.Tables.SyrivoColliTypeTable.NAME.TrimStart('@') + "'"));
                Assert.Equal(new[] { "TORDENIA_KOR_REP", "TORDENIA_K_SDDN" }, Fields(connection, "ODLN", "TORDENIA_KOR_REP", "TORDENIA_K_SDDN"));
                // Solmeto: the purchase order's label count
                Assert.Single(Fields(connection, "OPOR", Fensanix.Sbo.Logex.Solmeto.BusinessObjects.Definitions.Tables.SboPurchaseOrderSOLMETOTable.Columns.NumberOfEnteredLabels.NAME.Substring(2)));
                // Velsario: the order's field, the document series table with its object, its two extensions
                Assert.Equal(new[] { "TORDENIA_SF_APWA" }, Fields(connection, "ORDR", "TORDENIA_SF_APWA"));
                Assert.Equal("1", CustomerProgramsTests.Value(connection, "SELECT COUNT(*) FROM \"OUDO\" WHERE \"TableName\" = 'TORDENIA_SF_DOSE'"));
                Assert.Equal("2", CustomerProgramsTests.Value(connection, "SELECT COUNT(*) FROM \"TORDENIA_EXTE\" WHERE \"Code\" IN ('DSCTRLSF', 'PLRB_SF')"));
            }
        }

        /// <summary>
        /// Two orders of a customer with prices (the first of two items, the second of the second), the items in stock on the bin
        /// of a warehouse (code) with a loading dock (code D) and a cart (code M), made pick lists by the pick list robot named
        /// (PLRBT; its proposal and pick list steps switched on) and picked through the provider as the handheld picks: the first
        /// order's onto the dock (of its first line's 4 only firstPick), the second's onto the cart. Gives the orders and their pick lists.
        /// </summary>
        static Tuple<int[], int[]> PickedOrders(string code, string robot, double firstPick = 4.0)
        {
            string company = SqlServer.SqlServerCompany.Company;
            var orders = new int[2];
            var pickLists = new int[2];
            TordeniaDbConnectionMgr.GI.SetConnectionSource(ToolJob.ConnectionStringOf(company));
            using (SboConnection connection = ToolJob.OpenCompany(company))
            {
                var partner = (SAPbobsCOM.BusinessPartners)connection.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oBusinessPartners);
                partner.CardCode = code;
                partner.CardName = "Picked customer";
                Assert.Equal(0, partner.Add());
                InterfacingStockImportsTests.AddStructureWarehouse(connection, code, true);
                foreach (string item in new[] { code + "1", code + "2" })
                {
                    var master = (SAPbobsCOM.Items)connection.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oItems);
                    master.ItemCode = item;
                    master.ItemName = "Picked item";
                    Assert.Equal(0, master.Add());
                    ToolJob.Run(connection, "INSERT INTO \"TORDENIA_INVT\" (\"InternalKey\", \"ItemCode\", \"StorLocCode\", \"Quantity\", \"QualityStatusCode\", \"Uom\") " +
                        "SELECT \"TORDENIA_INVT_S\".NEXTVAL, @1, @2, 10, 'RELEASED', '' FROM DUMMY", item, code + "B");
                }
                foreach (var lines in new[] { new[] { Tuple.Create(code + "1", 4.0, 3.0), Tuple.Create(code + "2", 3.0, 5.0) }, new[] { Tuple.Create(code + "2", 2.0, 7.0) } })
                {
                    var document = (SAPbobsCOM.Documents)connection.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oOrders);
                    document.CardCode = code;
                    document.DocDueDate = DateTime.Today;
                    document.NumAtCard = "PO-" + code;
                    foreach (var line in lines)
                    {
                        if (line != lines[0])
                            document.Lines.Add();
                        document.Lines.ItemCode = line.Item1;
                        document.Lines.Quantity = line.Item2;
                        document.Lines.Price = line.Item3;
                        document.Lines.WarehouseCode = code;
                    }
                    Assert.Equal(0, document.Add());
                    orders[lines.Length == 2 ? 0 : 1] = int.Parse(connection.Company.GetNewObjectKey());
                }
                AddOnForms2.ReserveInvoiceFormJobsTests.SsccRange(connection.Company);
                ToolJob.Run(connection, "UPDATE \"TORDENIA_PROP\" SET \"ExtensionCode\" = @1 WHERE \"Code\" = 'PLRBT'", robot);
                ToolJob.Run(connection, "DELETE FROM \"TORDENIA_PAVA\" WHERE \"ParameterCode\" IN (@1, @2)", robot + ".PLR-CP", robot + ".PLR-CPL");
                foreach (string parameter in new[] { "PLR-CP", "PLR-CPL" })
                    ToolJob.Run(connection, "INSERT INTO \"TORDENIA_PAVA\" (\"InternalKey\", \"CreateDateTime\", \"Version\", \"ParameterCode\", \"PropertyCode\", \"ParameterValue\", \"GeneralParameterCode\", \"ParameterSet\", \"UserSign\") " +
                        "SELECT \"TORDENIA_PAVA_S\".NEXTVAL, CURRENT_TIMESTAMP, 1, @1, 'PLRBT', 'True', @2, 'DEFAULT', 1 FROM DUMMY", robot + "." + parameter, parameter);
            }
            using (var job = new ToolJob())
            {
                try
                {
                    Assert.Contains("Generated 2 proposals", job.Run(typeof(Fensanix.Sbo.Logex.Tools.Robot.RobotToolCommandLineSettings).Assembly, company, null, "-t:picklist", "-a1:" + code));
                }
                finally
                {
                    // the company's own robot again, nothing switched on
                    using (SboConnection connection = ToolJob.OpenCompany(company))
                    {
                        ToolJob.Run(connection, "DELETE FROM \"TORDENIA_PAVA\" WHERE \"ParameterCode\" IN (@1, @2)", robot + ".PLR-CP", robot + ".PLR-CPL");
                        ToolJob.Run(connection, "UPDATE \"TORDENIA_PROP\" SET \"ExtensionCode\" = 'PLRBTCTR' WHERE \"Code\" = 'PLRBT'");
                    }
                }
            }

            using (SboConnection connection = ToolJob.OpenCompany(company))
            {
                Fensanix.Foundation.Data.Sbo.Utilities.SboHelper.SboUsername = connection.SboUserName;
                for (int i = 0; i < orders.Length; i++)
                    pickLists[i] = Convert.ToInt32(CustomerProgramsTests.Value(connection, "SELECT DISTINCT L.\"DocEntry\" FROM \"TORDENIA_PLLI\" L INNER JOIN \"TORDENIA_PLPL\" Q " +
                        "ON Q.\"DocEntry\" = L.\"BaseEntry\" AND Q.\"LineNum\" = L.\"BaseLine\" WHERE L.\"BaseType\" = 'TORDENIA_PLPH' AND Q.\"BaseEntry\" = " + orders[i]));
                using (var scope = TordeniaDbConnection.GetNewTransactionScope())
                using (var direct = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct))
                {
                    AddCart(direct, code);
                    var provider = new Fensanix.Sbo.Logex.Data.Providers.TordeniaPickListProvider(direct);
                    foreach (var pick in new[] { Tuple.Create(0, 0, firstPick, "D"), Tuple.Create(0, 1, 3.0, "D"), Tuple.Create(1, 0, 2.0, "M") })
                    {
                        if (pick.Item2 == 0)
                            Assert.True(provider.MakePicklistReadyFromDocEntry(pickLists[pick.Item1]));
                        PickFromBin(provider, code, pickLists[pick.Item1], pick.Item2, code + (pick.Item1 + pick.Item2 + 1), pick.Item3, code + pick.Item4);
                    }
                    scope.Complete();
                }
                // packed (partly) on the dock, picked on the cart
                Assert.Equal(new[] { firstPick < 4 ? "T" : "K", "P" }, pickLists.Select(p => CustomerProgramsTests.Value(connection, "SELECT \"PickListStatus\" FROM \"TORDENIA_PLHE\" WHERE \"DocEntry\" = " + p)).ToArray());
            }
            return Tuple.Create(orders, pickLists);
        }

        [Fact]
        public void MelroLor_SetUpMakesItsViewsAndItsDeliveryProgramDeliversEachPickedOrderOnce()
        {
            Run("AddUpdateScript.MelroLor");
            using (var connection = IxneTorTests.OpenCompany())
            {
                // its robot extension with the views its parameters name, made by its set-up over its HANA connection
                Assert.Equal("TORDENIA_WHD_PICK_LIST_ROBOT_CREATE_PROPOSALS", CustomerProgramsTests.Value(connection, "SELECT \"DefaultValue\" FROM \"TORDENIA_EXPA\" WHERE \"Code\" = 'WHD_PLRB.PLR-CPVN'"));
                Assert.Equal("0", CustomerProgramsTests.Value(connection, "SELECT COUNT(*) FROM \"TORDENIA_WHD_PICKING_REQUIREMENTS_STATUS_CHANGE\""));
                Assert.Equal("0", CustomerProgramsTests.Value(connection, "SELECT COUNT(*) FROM \"TORDENIA_WHD_PICK_LIST_ROBOT_CREATE_PROPOSALS\" WHERE 1 = 0"));
            }
            // the pick lists of its own robot, of the first order's first line 1 of 4 picked
            string code = "WHD" + Guid.NewGuid().ToString("N").Substring(0, 5).ToUpperInvariant();
            var picked = PickedOrders(code, "WHD_PLRB", 1);

            Run("TordeniaCreatingSalesDeliveriesWHD.Part059", "TordeniaCreatingSalesDeliveriesWHD.Program");
            // the other 3 picked onto the cart: the provider split the line, its new line takes them
            using (SboConnection connection = ToolJob.OpenCompany(SqlServer.SqlServerCompany.Company))
            {
                int line = Convert.ToInt32(CustomerProgramsTests.Value(connection, "SELECT \"LineNum\" FROM \"TORDENIA_PLLI\" WHERE \"QtyPicked\" = 0 AND \"DocEntry\" = " + picked.Item2[0]));
                using (var scope = TordeniaDbConnection.GetNewTransactionScope())
                using (var direct = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct))
                {
                    PickFromBin(new Fensanix.Sbo.Logex.Data.Providers.TordeniaPickListProvider(direct), code, picked.Item2[0], line, code + "1", 3, code + "M");
                    scope.Complete();
                }
            }
            Run("TordeniaCreatingSalesDeliveriesWHD.Part059", "TordeniaCreatingSalesDeliveriesWHD.Program");
            // a third run finds every picked unit delivered
            Run("TordeniaCreatingSalesDeliveriesWHD.Part059", "TordeniaCreatingSalesDeliveriesWHD.Program");

            using (var connection = IxneTorTests.OpenCompany())
            {
                // one delivery per order and run, each line at its order line's price from the unit its pick list line was picked onto
                var rs = IxneTorTests.RunQuery(connection, "SELECT L.\"BaseEntry\", L.\"BaseLine\", L.\"ItemCode\", L.\"Quantity\", L.\"PriceBefDi\", H.\"NumAtCard\", L.\"U_TORDENIA_LOCO\", " +
                    "(SELECT COUNT(*) FROM \"TORDENIA_LPLM\" K INNER JOIN \"TORDENIA_MVLI\" M ON M.\"DocEntry\" = K.\"MoveDocEntry\" AND M.\"LineNum\" = K.\"MoveLineNum\" " +
                    "WHERE K.\"PickListDocEntry\" IN (" + string.Join(", ", picked.Item2) + ") AND M.\"ItemCode\" = L.\"ItemCode\" AND M.\"DestLogUnitIdentKey\" = CAST(L.\"U_TORDENIA_LUID\" AS INTEGER)) " +
                    "FROM \"ODLN\" H INNER JOIN \"DLN1\" L ON L.\"DocEntry\" = H.\"DocEntry\" WHERE H.\"CardCode\" = '" + code + "' ORDER BY L.\"BaseEntry\", L.\"BaseLine\", H.\"DocEntry\"");
                var delivered = new System.Collections.Generic.List<string>();
                for (; !rs.EoF; rs.MoveNext())
                    delivered.Add(string.Join(" ", Enumerable.Range(0, 8).Select(i => Convert.ToString(rs.Fields.Item(i).Value, System.Globalization.CultureInfo.InvariantCulture))));
                int[] orders = picked.Item1;
                // the first line's 1 from the dock, then its 3 from the cart in a delivery of their own
                Assert.Equal(new[] { orders[0] + " 0 " + code + "1 1 3 PO-" + code + " " + code + "D 1", orders[0] + " 0 " + code + "1 3 3 PO-" + code + " " + code + "M 1",
                    orders[0] + " 1 " + code + "2 3 5 PO-" + code + " " + code + "D 1", orders[1] + " 0 " + code + "2 2 7 PO-" + code + " " + code + "M 1" }, delivered);
                Assert.Equal("3", CustomerProgramsTests.Value(connection, "SELECT COUNT(*) FROM \"ODLN\" WHERE \"CardCode\" = '" + code + "'"));
                // the delivered stock taken off the dock and the cart
                Assert.Equal("0", CustomerProgramsTests.Value(connection, "SELECT COUNT(*) FROM \"TORDENIA_INVT\" WHERE \"StorLocCode\" IN ('" + code + "D', '" + code + "M')"));
            }
        }

        [Fact]
        public void TalvaDex_AddsItsInterfacesFieldsAndRoutePlanningViews()
        {
            Run("AddUpdateScript.TalvaDex");
            using (var connection = IxneTorTests.OpenCompany())
            {
                Assert.Equal("3", CustomerProgramsTests.Value(connection, "SELECT COUNT(*) FROM \"TORDENIA_EXTE\" WHERE \"Code\" IN ('VH_SOI', 'VH_SDI', 'VH_SII')"));
                Assert.Equal(new[] { "TORDENIA_VH_EDI" }, Fields(connection, "OCRD", "TORDENIA_VH_EDI"));
                Assert.Equal(new[] { "TORDENIA_VH_INIT" }, Fields(connection, "ORDR", "TORDENIA_VH_INIT"));
            }
            // a route made from a template of two customers' stops, its pick lists made from its proposals and picked, the
            // first's two lines onto units of their own, the second's one: each line with the pick list made from the
            // proposal that names the line, its customer, ship-to and units
            string code = "VHR" + Guid.NewGuid().ToString("N").Substring(0, 5).ToUpperInvariant();
            var routed = RoutedPickLists(code);
            using (var connection = IxneTorTests.OpenCompany())
            {
                foreach (string view in new[] { "TORDENIA_VH_ROUTE_PLANNING_DETAILS", "TORDENIA_ROUTE_PLANNING_DETAILS" })
                {
                    var rs = IxneTorTests.RunQuery(connection, "SELECT \"Sequence\", \"DocType\", \"DocEntry\", \"CardCode\", \"City\", \"NrOfLogUnits\" FROM \"" + view + "\" WHERE \"RouteDocEntry\" = " + routed.Item1 + " ORDER BY \"RouteLineNum\"");
                    var lines = new System.Collections.Generic.List<string>();
                    for (; !rs.EoF; rs.MoveNext())
                        lines.Add(string.Join(" ", Enumerable.Range(0, 6).Select(i => Convert.ToString(rs.Fields.Item(i).Value))));
                    Assert.Equal(new[] { "1 TORDENIA_PLHE " + routed.Item2[0] + " " + code + "A Gent 2", "2 TORDENIA_PLHE " + routed.Item2[1] + " " + code + "B Gent 1" }, lines);
                }
                // for route planning: none of the route's pick lists and proposals, until the route editor removes one
                string open = "SELECT \"DocType\" || ' ' || \"CardCode\" AS \"Doc\" FROM \"TORDENIA_VH_ROUTE_PLANNING_OPEN_PICK_LIST_PROPOSALS\" WHERE \"TordeniaWhsCode\" = '" + code + "' ORDER BY 1";
                Assert.Empty(Column(connection, open, "Doc"));
                using (var scope = TordeniaDbConnection.GetNewTransactionScope())
                using (var direct = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct))
                {
                    new Fensanix.Sbo.Logex.Data.Providers.TordeniaPickListProvider(direct).UpdateRouteLine(routed.Item2[1], null, null);
                    scope.Complete();
                }
                Assert.Equal(new[] { "TORDENIA_PLHE " + code + "B", "TORDENIA_PLPH " + code + "B" }, Column(connection, open, "Doc"));
            }
        }

        [Fact]
        public void PickListsOfARouteLine_AreThoseOfThatLineAlone()
        {
            // the route of two customers' stops, a pick list on each of its lines
            var routed = RoutedPickLists("PLR" + Guid.NewGuid().ToString("N").Substring(0, 5).ToUpperInvariant());
            using (var direct = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct))
            {
                int line;
                using (var route = new Fensanix.Sbo.Logex.Data.Providers.TordeniaRouteProvider(direct).GetBO(routed.Item1))
                    line = route.Lines.Max(l => l.LineNum.Value);
                var pickLists = new System.Collections.Generic.List<int>();
                using (var rs = new Fensanix.Sbo.Logex.Data.Providers.TordeniaPickListProvider(direct).GetPickListsOfRouteLine(routed.Item1, line))
                    for (; !rs.EoF; rs.MoveNext())
                        pickLists.Add(Convert.ToInt32(rs["DocEntry"]));
                Assert.Equal(new[] { routed.Item2[1] }, pickLists);
            }
        }

        /// <summary>
        /// Two customers (code A, B; ship-to Gent) with orders (A of two items, B of the second) on a warehouse (code) with a
        /// loading dock (D) and a cart (M), the items received on its bin; a route template with the customers' stops, today's
        /// route made from it by the route generator, its pick lists by the route's pick list generator, picked through the
        /// provider: A's onto the dock, B's onto the cart. Gives the route and its pick lists.
        /// </summary>
        static Tuple<int, int[]> RoutedPickLists(string code)
        {
            string company = SqlServer.SqlServerCompany.Company;
            TordeniaDbConnectionMgr.GI.SetConnectionSource(ToolJob.ConnectionStringOf(company));
            using (SboConnection connection = ToolJob.OpenCompany(company))
            {
                Fensanix.Foundation.Data.Sbo.Utilities.SboHelper.SboUsername = connection.SboUserName;
                foreach (string card in new[] { code + "A", code + "B", code + "S" })
                {
                    var partner = (SAPbobsCOM.BusinessPartners)connection.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oBusinessPartners);
                    partner.CardCode = card;
                    partner.CardType = card == code + "S" ? SAPbobsCOM.BoCardTypes.cSupplier : SAPbobsCOM.BoCardTypes.cCustomer;
                    partner.Addresses.AddressName = partner.ShipToDefault = "SHIP";
                    partner.Addresses.AddressType = SAPbobsCOM.BoAddressType.bo_ShipTo;
                    partner.Addresses.City = "Gent";
                    Assert.Equal(0, partner.Add());
                }
                InterfacingStockImportsTests.AddStructureWarehouse(connection, code, true);
                var receipt = new Fensanix.Sbo.Logex.Data.DataObjects.DocumentInfo { CardCode = code + "S" };
                foreach (string item in new[] { code + "1", code + "2" })
                {
                    var master = (SAPbobsCOM.Items)connection.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oItems);
                    master.ItemCode = item;
                    Assert.Equal(0, master.Add());
                    receipt.DocumentLines.Add(new Fensanix.Sbo.Logex.Data.DataObjects.DocumentLineInfo { ItemCode = item, Quantity = 10, QuantityPerUom = 1, WarehouseCode = code, StorageLocationCode = code + "B", QualityStatusCode = "RELEASED" });
                }
                foreach (var lines in new[] { new[] { Tuple.Create(code + "A", code + "1", 4.0), Tuple.Create(code + "A", code + "2", 3.0) }, new[] { Tuple.Create(code + "B", code + "2", 2.0) } })
                {
                    var order = (SAPbobsCOM.Documents)connection.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oOrders);
                    order.CardCode = lines[0].Item1;
                    order.DocDueDate = DateTime.Today;
                    foreach (var line in lines)
                    {
                        if (line != lines[0])
                            order.Lines.Add();
                        order.Lines.ItemCode = line.Item2;
                        order.Lines.Quantity = line.Item3;
                        order.Lines.WarehouseCode = code;
                    }
                    Assert.Equal(0, order.Add());
                }
                AddOnForms2.ReserveInvoiceFormJobsTests.SsccRange(connection.Company);
                using (var scope = TordeniaDbConnection.GetNewTransactionScope())
                {
                    connection.EnlistTransaction(System.Transactions.Transaction.Current);
                    new Fensanix.Sbo.Logex.Data.Providers.TordeniaPurchaseDeliveryNoteProvider(connection).AddBO(receipt);
                    AddCart(connection, code);
                    var templates = new Fensanix.Sbo.Logex.Data.Providers.TordeniaRouteTemplateProvider(connection);
                    var template = templates.GetNewBO();
                    template.Code = template.Name = code;
                    template.StandardLoadingDock = code + "D";
                    foreach (string card in new[] { code + "A", code + "B" })
                    {
                        var stop = templates.GetNewStop(template);
                        stop.CardCode = card;
                        stop.ShipToCode = "SHIP";
                        stop.Sequence = template.Stops.Count + 1;
                        template.Stops.Add(stop);
                    }
                    templates.AddBO(template);
                    scope.Complete();
                }
            }
            // the route in a process of its own (the robot's csscript task), as the route planning runs in the add-on's: the
            // proposal generator asks for the process's entry assembly, which the test runner's process has not
            int route;
            using (var job = new ToolJob())
            {
                System.IO.Directory.CreateDirectory(job.Folder);
                string script = System.IO.Path.Combine(job.Folder, "route.cs");
                System.IO.File.WriteAllText(script, RouteScript);
                string output = job.Run(typeof(Fensanix.Sbo.Logex.Tools.Robot.RobotToolCommandLineSettings).Assembly, company, null, "-t:csscript", "-a1:" + script, "-a2:" + code);
                Match made = Regex.Match(output, "ROUTE ([0-9]+)");
                Assert.True(made.Success, output);
                route = int.Parse(made.Groups[1].Value);
            }
            using (var scope = TordeniaDbConnection.GetNewTransactionScope())
            using (var direct = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct))
            {
                int[] pickLists = new Fensanix.Sbo.Logex.Data.Generators.PickListGenerators.RouteToPickListGenerator(direct).GeneratePickList(route).ToArray();
                var provider = new Fensanix.Sbo.Logex.Data.Providers.TordeniaPickListProvider(direct);
                foreach (int pickList in pickLists)
                {
                    Assert.True(provider.MakePicklistReadyFromDocEntry(pickList));
                    using (var header = provider.GetBO(pickList))
                        foreach (var line in header.Lines)
                            PickFromBin(provider, code, pickList, line.LineNum.Value, line.ItemCode, line.Quantity, code + (header.CardCode == code + "A" ? "D" : "M"));
                }
                scope.Complete();
                return Tuple.Create(route, pickLists);
            }
        }

        /// <summary>A cart (code M) of the warehouse (code), a movable location picking may put stock on.</summary>
        static void AddCart(TordeniaDbConnection connection, string code)
        {
            var carts = new Fensanix.Sbo.Logex.Data.Providers.TordeniaOseMovableLocationProvider(connection);
            using (var cart = carts.GetNewBO())
            {
                cart.Code = cart.Name = code + "M";
                cart.ParentCode = code;
                cart.IsActive = true;
                carts.AddBO(cart);
            }
        }

        /// <summary>Picks a pick list line's item from the warehouse's bin (code B) onto a destination, as the handheld picks.</summary>
        static void PickFromBin(Fensanix.Sbo.Logex.Data.Providers.TordeniaPickListProvider provider, string code, int pickList, int line, string item, double quantity, string destination)
        {
            provider.PickItem(new Fensanix.Sbo.Logex.Data.DataObjects.PickingItemInfo { PickListDocEntry = pickList, PickListLineID = line, ItemCode = item, Quantity = quantity,
                QuantityPerUom = 1, LocationCode = code + "B", QualityStatusCode = "RELEASED" }, pickList, null, destination, null, false, false, null, false, null, false);
        }

        /// <summary>Makes today's route of the template and warehouse named (args[0]) by the route generator and prints it.</summary>
        private const string RouteScript =
            "using System;\n" +
            "using Fensanix.Foundation.Data.Sbo;\n" +
            "class Program\n{\n    static string CONNECTION_STRING;\n\n" +
            "    static void Main(string[] args)\n    {\n" +
            "        TordeniaDbConnectionMgr.GI.SetConnectionSource(CONNECTION_STRING);\n" +
            "        using (var scope = TordeniaDbConnection.GetNewTransactionScope())\n" +
            "        using (var db = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct))\n        {\n" +
            "            int route = new Fensanix.Sbo.Logex.Data.Generators.RouteGenerators.DateTemplateRouteGenerator(db).MakeRouteForDateTemplateAndWarehouse(DateTime.Today, args[0], args[0]);\n" +
            "            scope.Complete();\n" +
            "            Console.WriteLine(\"ROUTE \" + route);\n        }\n    }\n}\n";

        [Fact]
        public void LanroNix_RegistersItsRobotAndInterfaceAndMakesItsViewsOfOrderLines()
        {
            using (var connection = IxneTorTests.OpenCompany())
            {
                // the partner and order fields its views read, which its own last step adds (without them it stops at its
                // views); a second run finds them there
                foreach (var added in new[] { Tuple.Create("OCRD", "EVBERA_ShipFrequency", 20), Tuple.Create("OCRD", "EVBERA_Complete", 3), Tuple.Create("OCRD", "EVBERA_AsPossible", 3),
                    Tuple.Create("OCRD", "EVBERA_NotReqd", 3), Tuple.Create("OCRD", "EVBERA_BO_Min", 5), Tuple.Create("ORDR", "completion", 30) })
                {
                    var field = (SAPbobsCOM.UserFieldsMD)connection.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oUserFields);
                    field.TableName = added.Item1;
                    field.Name = added.Item2;
                    field.Description = added.Item2;
                    field.Type = added.Item1 == "ORDR" ? SAPbobsCOM.BoFieldTypes.db_Alpha : SAPbobsCOM.BoFieldTypes.db_Numeric;
                    field.EditSize = added.Item3;
                    field.Add();
                }
                CustomerProgramsTests.Exec(connection, "DELETE FROM \"TORDENIA_EXPA\" WHERE \"ExtensionCode\" = 'TT_PLRB'", "DELETE FROM \"TORDENIA_EXTE\" WHERE \"Code\" IN ('TRTBCC', 'TT_PLRB', 'TT_ASN')", "DROP VIEW IF EXISTS \"TORDENIA_TT_CREATE_PICK_LISTS\"");
                // a partner whose backorders under 2 are not shipped, and its order's line of 5 of which 4 are delivered
                int order = s_key + 50;
                string partner = "L" + order % 10000000, item = Views.ViewsCompany.AddItem(connection, "TT");
                CustomerProgramsTests.Exec(connection, "UPDATE \"OITM\" SET \"U_TORDENIA_IMBP\" = 'Y' WHERE \"ItemCode\" = '" + item + "'",
                    "INSERT INTO \"OCRD\" (\"CardCode\", \"CardName\", \"CardType\", \"U_EVBERA_BO_Min\") VALUES ('" + partner + "', 'Backorder customer', 'C', 2)",
                    "INSERT INTO \"ORDR\" (\"DocEntry\", \"DocNum\", \"ObjType\", \"DocStatus\", \"CardCode\", \"CardName\") VALUES (" + order + ", " + order + ", '17', 'O', '" + partner + "', 'Backorder customer')",
                    "INSERT INTO \"RDR1\" (\"DocEntry\", \"LineNum\", \"ObjType\", \"ItemCode\", \"Quantity\", \"OpenQty\", \"WhsCode\", \"LineStatus\") VALUES (" + order + ", 0, '17', '" + item + "', 5, 1, '01', 'O')");

                CustomerProgramsTests.AsNewProcess(() => Run("AddUpdateScript.LanroNix"));

                Assert.Equal("3", CustomerProgramsTests.Value(connection, "SELECT COUNT(*) FROM \"TORDENIA_EXTE\" WHERE \"Code\" IN ('TRTBCC', 'TT_PLRB', 'TT_ASN')"));
                Assert.Equal("TORDENIA_TT_CREATE_PICK_LISTS", CustomerProgramsTests.Value(connection, "SELECT \"DefaultValue\" FROM \"TORDENIA_EXPA\" WHERE \"Code\" = 'PR-CPL' AND \"ExtensionCode\" = 'TT_PLRB'"));
                // the line's open quantity for a proposal, and the line among those to close
                Assert.Equal(1.0, Convert.ToDouble(IxneTorTests.RunQuery(connection, "SELECT \"OpenQuantity\" FROM \"TORDENIA_TT_OPEN_SALES_ORDER_LINES\" WHERE \"DocEntry\" = " + order).Fields.Item(0).Value));
                Assert.Equal("0", CustomerProgramsTests.Value(connection, "SELECT \"LineNum\" FROM \"TORDENIA_TT_SALES_ORDER_LINES_TO_CLOSE\" WHERE \"DocEntry\" = " + order));
                Assert.Equal("0", CustomerProgramsTests.Value(connection, "SELECT COUNT(*) FROM \"TORDENIA_TT_MOVE_PARTIAL_QUANTITY\" WHERE 1 = 0"));
                Assert.Equal("0", CustomerProgramsTests.Value(connection, "SELECT COUNT(*) FROM \"TORDENIA_TT_CREATE_PICK_LISTS\" WHERE \"DocEntry\" = -1"));
                // its last step: the fields as it defines them
                Assert.Equal("Shipping frequency", CustomerProgramsTests.Value(connection, "SELECT \"Descr\" FROM \"CUFD\" WHERE \"TableID\" = 'OCRD' AND \"AliasID\" = 'EVBERA_ShipFrequency'"));
            }
        }

        /// <summary>What a program that ends on an error of its own reports: its unhandled exception, else the errors it logged.</summary>
        string Stop(string assemblyName, string typeName = "AddUpdateScript.Program")
        {
            var log = new log4net.Appender.MemoryAppender();
            log4net.Config.BasicConfigurator.Configure(log);
            try
            {
                Run(assemblyName, typeName);
            }
            catch (TargetInvocationException e)
            {
                return e.InnerException.Message;
            }
            return string.Join("\n", log.GetEvents().Where(e => e.Level >= log4net.Core.Level.Error).Select(e => e.ExceptionObject?.Message ?? e.RenderedMessage));
        }

        [Fact]
        public void SetUpsStoppingOnTheirOwnDefinitions_StopThereAndAddNothingOfTheStep()
        {
            // SelvoRix's box type table name has 21 characters, the host's limit 20
            Assert.Contains("'TORDENIA_CYTATOR_BXTY'", Stop("AddUpdateScript.SelvoRix"));
            // Minera's extension codes have more than the product's 8 characters
            Assert.Contains("MINERA_OSO", Stop("AddUserFieldsAndUserQueries.Minera", "AddUserFieldsAndUserQueries.Program"));
            // RennoVio registers an object on its live loading table, which it defines as a table of no object
            Assert.Contains("wrong table type 'NoObject'", Stop("AddUpdateScript.RennoVio"));
            // Gardavia's delivery program reads a view that no program of the tree makes
            Assert.Contains("TORDENIA_PACKED_PICKLISTS_FOR_CREATING_SALES_DELIVERY_GARDAVIA", Stop("TordeniaCreatingSalesDeliveriesGardavia.Part042", "TordeniaCreatingSalesDeliveriesGardavia.Program"));
            // SYROTO and Garritix hand on the user they signed in with; their first extension's code has more than 8 characters
            // (Garritix run again stops there too: the SQL Server table tool's column check of its glossary tables, which are
            // there then, passes)
            string syroto = null, garritix = null;
            CustomerProgramsTests.AsNewProcess(() => syroto = Stop("AddUpdateScript.SYROTO"));
            CustomerProgramsTests.AsNewProcess(() => Stop("AddUpdateScript.Garritix"));
            CustomerProgramsTests.AsNewProcess(() => garritix = Stop("AddUpdateScript.Garritix"));
            Assert.Contains("'SYROTO_ASI'", syroto);
            Assert.Contains("'GARRITIX_BCC'", garritix);
            using (var connection = IxneTorTests.OpenCompany())
            {
                Assert.Equal("0", CustomerProgramsTests.Value(connection, "SELECT COUNT(*) FROM \"OUTB\" WHERE \"TableName\" IN ('TORDENIA_CYTATOR_BXT', 'TORDENIA_CYTATOR_BXTY', 'TORDENIA_KF_LLTY')"));
                Assert.Equal("0", CustomerProgramsTests.Value(connection, "SELECT COUNT(*) FROM \"TORDENIA_EXTE\" WHERE \"Code\" LIKE 'MINERA%' OR \"Code\" LIKE 'SYROTO%' OR \"Code\" LIKE 'GARRITIX%'"));
            }
        }

        [Fact]
        public void SelvoRixTnt_WritesTheFourCarrierFilesOfADelivery()
        {
            // its views as its set-up makes them (which stops before them, at its box type table)
            using (var connection = SqlServer.SqlServerCompany.Open(SqlServer.SqlServerCompany.Company))
            {
                CustomerJobs.CustomerScriptsTests.CreateViews(connection, typeof(Fensanix.Sbo.Logex.SelvoRix.BusinessObjects.PelsaliaBoxType).Assembly, "Fensanix.Sbo.Logex.SelvoRix.Scripts.Views.",
                    "TORDENIA_PELSALIA_TNT_ADDRESS", "TORDENIA_PELSALIA_TNT_ARTICLE", "TORDENIA_PELSALIA_TNT_CONS", "TORDENIA_PELSALIA_TNT_PACK");
                int docEntry = CustomerJobs.CustomerScriptsTests.AddDelivery(connection);
                var provider = new Fensanix.Sbo.Logex.SelvoRix.Providers.TordeniaGeneralProvider(connection);

                Func<Fensanix.Sbo.Logex.SelvoRix.Providers.TordeniaGeneralProvider.ExportType, string> export = type =>
                {
                    byte[] bytes;
                    string name;
                    Assert.True(provider.ExportFile(docEntry, type, out bytes, out name, connection));
                    Assert.Equal(provider.GetFileName(type), name);
                    return System.Text.Encoding.UTF8.GetString(bytes).TrimStart('\uFEFF');
                };

                string address = export(Fensanix.Sbo.Logex.SelvoRix.Providers.TordeniaGeneralProvider.ExportType.Address);
                Assert.StartsWith("C20000".PadRight(12) + docEntry.ToString().PadRight(24), address);
                Assert.Contains("Customer One", address);
                Assert.Contains("1 Main Street", address);
                string cons = export(Fensanix.Sbo.Logex.SelvoRix.Providers.TordeniaGeneralProvider.ExportType.Cons);
                Assert.StartsWith("C20000".PadRight(12) + docEntry.ToString().PadRight(24) + "20261215", cons);
                string pack = export(Fensanix.Sbo.Logex.SelvoRix.Providers.TordeniaGeneralProvider.ExportType.Pack);
                Assert.StartsWith("C20000".PadRight(12) + docEntry.ToString().PadRight(24), pack);
                string article = export(Fensanix.Sbo.Logex.SelvoRix.Providers.TordeniaGeneralProvider.ExportType.Article);
                Assert.Contains("Article one", article);
                Assert.Single(article.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries), l => l.Trim().Length > 0);
            }
        }

        [Fact]
        public void SyrotoPickListRobot_ReadsOpenSalesOrdersOnceWithTheirWarehouse()
        {
            using (var sqlServer = SqlServer.SqlServerCompany.Open(SqlServer.SqlServerCompany.Company))
            using (var connection = IxneTorTests.OpenCompany())
            {
                // its views as its set-up makes them (which stops before them)
                CustomerJobs.CustomerScriptsTests.CreateViews(sqlServer, typeof(Fensanix.Sbo.Logex.SYROTO.SboCommands).Assembly, "Fensanix.Sbo.Logex.SYROTO.Scripts.Views.",
                    "TORDENIA_SYROTO_OPEN_SALES_ORDERS_WITH_STOCK_STATUS", "TORDENIA_SYROTO_PROPOSALS_TO_PICK_LIST");
                // the order field SYROTO's set-up adds (a second run finds it there)
                var field = (SAPbobsCOM.UserFieldsMD)connection.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oUserFields);
                field.TableName = "ORDR";
                field.Name = "TORDENIA_SYROTO_BCPL";
                field.Description = "Backorder pick list";
                field.Type = SAPbobsCOM.BoFieldTypes.db_Alpha;
                field.EditSize = 1;
                field.Add();
                string whs = "W" + new Random().Next(1000000, 9999999);
                // a product warehouse of the organisation structure: element (type WHS), then warehouse
                if (Column(connection, "SELECT \"Code\" FROM \"TORDENIA_OSET\" WHERE \"Code\" = 'WHS'", "Code").Length == 0)
                    IxneTorTests.RunQuery(connection, "INSERT INTO \"TORDENIA_OSET\" (\"Code\", \"Name\", \"UserSign\", \"CreateDate\", \"CreateTime\", \"Version\", \"BusinessObjectType\") VALUES ('WHS', 'Warehouse', 1, CURRENT_DATE, 0, 1, 'TORDENIA_OSWH')");
                IxneTorTests.RunQuery(connection, "INSERT INTO \"TORDENIA_OSEL\" (\"Code\", \"Name\", \"UserSign\", \"CreateDate\", \"CreateTime\", \"Version\", \"TypeCode\", \"IsWarehouse\") VALUES ('" + whs + "', '" + whs + "', 1, CURRENT_DATE, 0, 1, 'WHS', 'Y')");
                IxneTorTests.RunQuery(connection, "INSERT INTO \"TORDENIA_OSWH\" (\"Code\", \"Name\", \"UserSign\", \"CreateDate\", \"CreateTime\", \"Version\", \"SboWhsCode\") VALUES ('" + whs + "', '" + whs + "', 1, CURRENT_DATE, 0, 1, '" + whs + "')");
                int docEntry = new Random().Next(1000000, int.MaxValue);
                IxneTorTests.RunQuery(connection, "INSERT INTO \"ORDR\" (\"DocEntry\", \"DocNum\", \"ObjType\", \"DocStatus\", \"CardCode\", \"DocDueDate\", \"U_TORDENIA_SYROTO_BCPL\") VALUES (" + docEntry + ", " + docEntry + ", '17', 'O', 'C20000', '2026-12-15', 'N')");
                foreach (int line in new[] { 0, 1 })
                    IxneTorTests.RunQuery(connection, "INSERT INTO \"RDR1\" (\"DocEntry\", \"LineNum\", \"ObjType\", \"ItemCode\", \"Quantity\", \"OpenQty\", \"WhsCode\", \"LineStatus\") VALUES (" + docEntry + ", " + line + ", '17', 'A00001', 2, 2, '" + whs + "', 'O')");

                var query = (string)typeof(Fensanix.Sbo.Logex.SYROTO.SboCommands).GetMethod("GetOpenSalesOrderWithStockStatus", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { sqlServer.DbTool });
                string[] entries = Column(sqlServer, query, "DocEntry");
                Assert.Single(entries, docEntry.ToString());
                Assert.Equal(new[] { whs }, Column(connection, "SELECT \"TordeniaWhsCode\" FROM \"TORDENIA_SYROTO_OPEN_SALES_ORDERS_WITH_STOCK_STATUS\" WHERE \"DocEntry\" = " + docEntry, "TordeniaWhsCode"));
                Assert.Equal(new[] { "N" }, Column(connection, "SELECT \"StockStatus\" FROM \"TORDENIA_SYROTO_OPEN_SALES_ORDERS_WITH_STOCK_STATUS\" WHERE \"DocEntry\" = " + docEntry, "StockStatus"));
            }
        }
    }
}
