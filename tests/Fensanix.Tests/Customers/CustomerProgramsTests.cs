using System;
using System.Reflection;
using System.Text;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Resources;
using Fensanix.Tests.CustomerJobs;
using Fensanix.Tests.ToolsJobs;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Providers;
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
            using (var job = new ToolJob())
            {
                string[] views = { "TORDENIA_PICK_LIST_ROBOT_SALES_ORDER_LINES_PL", "TORDENIA_PICK_LIST_ROBOT_VOLUMETRIC_ANALYSIS_PL", "TORDENIA_PICK_LIST_ROBOT_PROPOSAL_SPLIT_UP_PL",
                    "TORDENIA_PICK_LIST_ROBOT_PROPOSALS_TO_PICKLIST_PL", "TORDENIA_PICK_LIST_ROBOT_EXPORT_KARDEX_PL", "TORDENIA_PL_RACK_PICK_TO_PRODUCTION", "TORDENIA_PL_CONSIGNMENT_STOCK" };
                CustomerScriptsTests.CreateViews(connection, typeof(Fensanix.Sbo.Logex.CalvaRex.SboCommands).Assembly, "Fensanix.Sbo.Logex.CalvaRex.Scripts.Views.", views);
                // the set-up's user fields, then its robot and proposal generator with their parameters over its SQL Server connection
                Type setUp = Assembly.Load("AddUpdateScript.CalvaRex").GetType("AddUpdateScript.Program", true);
                setUp.GetMethod("CreatingUDFs", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { connection });
                SboHelper.SboUsername = connection.SboUserName;
                using (var scope = TordeniaDbConnection.GetNewTransactionScope())
                using (var direct = new TordeniaDbConnectionSql(SqlServer.SqlServerCompany.ConnectionString(ToolJob.Company)))
                {
                    direct.Open();
                    foreach (string step in new[] { "CreateUpdateExtensionsForPickListRobot", "AddPickListProposalGenerator" })
                        setUp.GetMethod(step, BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { direct });
                    scope.Complete();
                }
                // a product warehouse with a pick bin (B) and a loading dock (D), two items received onto the bin
                string code = "R" + (s_key + 30) % 10000000;
                InterfacingStockImportsTests.AddStructureWarehouse(connection, code, true);
                foreach (var partner in new[] { Tuple.Create(code, SAPbobsCOM.BoCardTypes.cCustomer), Tuple.Create(code + "S", SAPbobsCOM.BoCardTypes.cSupplier) })
                {
                    var master = (SAPbobsCOM.BusinessPartners)connection.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oBusinessPartners);
                    master.CardCode = partner.Item1;
                    master.CardType = partner.Item2;
                    Assert.Equal(0, master.Add());
                }
                var receipt = new DocumentInfo { CardCode = code + "S" };
                foreach (string item in new[] { code + "1", code + "2" })
                {
                    var master = (SAPbobsCOM.Items)connection.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oItems);
                    master.ItemCode = item;
                    Assert.Equal(0, master.Add());
                    receipt.DocumentLines.Add(new DocumentLineInfo { ItemCode = item, Quantity = 20, QuantityPerUom = 1, WarehouseCode = code, StorageLocationCode = code + "B", QualityStatusCode = "RELEASED" });
                }
                Stock.StockTests.InTransaction(connection, () => new TordeniaPurchaseDeliveryNoteProvider(connection).AddBO(receipt));
                // orders due first (the robot takes the warehouse of the view's first line), each line of item 1, 2, …
                var orders = new System.Collections.Generic.List<int>();
                void Order(SAPbobsCOM.BoYesNoEnum partly, params double[] quantities)
                {
                    var document = (SAPbobsCOM.Documents)connection.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oOrders);
                    document.CardCode = code;
                    document.DocDueDate = new DateTime(2001, 3, 6);
                    document.PartialSupply = partly;
                    for (int i = 0; i < quantities.Length; i++)
                    {
                        if (i > 0)
                            document.Lines.Add();
                        document.Lines.ItemCode = code + (i + 1);
                        document.Lines.Quantity = quantities[i];
                        document.Lines.WarehouseCode = code;
                    }
                    Assert.Equal(0, document.Add());
                    orders.Add(int.Parse(connection.Company.GetNewObjectKey()));
                }
                Order(SAPbobsCOM.BoYesNoEnum.tYES, 4, 3);
                Order(SAPbobsCOM.BoYesNoEnum.tYES, 2);
                // one that can't be delivered partially, 3 of whose second line are on an open proposal: the view leaves that line out
                Order(SAPbobsCOM.BoYesNoEnum.tNO, 1, 5);
                var proposals = new TordeniaPickListProposalProvider(connection);
                string partial = null;
                using (TordeniaPickListProposal proposal = proposals.GetNewBO())
                {
                    proposal.CardCode = code;
                    proposal.DestinationStorageLocation = code + "D";
                    proposal.PickListType = "S";
                    var line = proposals.GetNewAddedLine(proposal);
                    line.BaseType = "17";
                    line.BaseEntry = orders[2];
                    line.BaseLine = 1;
                    line.ItemCode = code + "2";
                    line.Quantity = 3;
                    line.QuantityPerUom = 1;
                    line.InventoryLockingLevel = TordeniaInventoryLockingLevel.ItemNoLocking;
                    Stock.StockTests.InTransaction(connection, () => partial = proposals.AddBO(proposal));
                }
                Assert.Equal("4", Value(connection, "SELECT COUNT(*) FROM \"TORDENIA_PICK_LIST_ROBOT_SALES_ORDER_LINES_PL\" WHERE \"DocEntry\" IN (" + string.Join(", ", orders) + ")"));

                // the robot as its README starts it (PLRBT on PL_PLRB): with the product's proposal generator, then, for a fourth
                // order, with CalvaRex's own (PLPGEN on PLPGE_PL, with a stock order that needs no location: README)
                string Robot(string generator)
                {
                    try
                    {
                        ToolJob.Run(connection, "UPDATE \"TORDENIA_PROP\" SET \"ExtensionCode\" = @1 WHERE \"Code\" = @2", "PL_PLRB", "PLRBT");
                        ToolJob.Run(connection, "UPDATE \"TORDENIA_PROP\" SET \"ExtensionCode\" = @1 WHERE \"Code\" = @2", generator, "PLPGEN");
                        return job.Run(typeof(Fensanix.Sbo.Logex.Tools.Robot.RobotToolCommandLineSettings).Assembly, null, "-t:picklist");
                    }
                    finally
                    {
                        ToolJob.Run(connection, "UPDATE \"TORDENIA_PROP\" SET \"ExtensionCode\" = @1 WHERE \"Code\" = @2", "PLRBTCTR", "PLRBT");
                        ToolJob.Run(connection, "UPDATE \"TORDENIA_PROP\" SET \"ExtensionCode\" = @1 WHERE \"Code\" = @2", "DEPLPGEN", "PLPGEN");
                    }
                }
                // the open proposals' lines of the orders (but the one made above), each with its item and quantity
                string Proposed()
                {
                    var rs = ToolJob.Query(connection, "SELECT L.\"BaseEntry\", L.\"BaseLine\", L.\"ItemCode\", L.\"Quantity\" FROM \"TORDENIA_PLPL\" L INNER JOIN \"TORDENIA_PLPH\" H " +
                        "ON H.\"DocEntry\" = L.\"DocEntry\" WHERE H.\"DocStatus\" = 'O' AND H.\"DocEntry\" <> " + partial + " AND L.\"BaseEntry\" IN (" + string.Join(", ", orders) + ") ORDER BY 1, 2");
                    var made = new StringBuilder();
                    for (; !rs.EoF; rs.MoveNext())
                        made.Append(rs.Fields.Item(0).Value).Append('/').Append(rs.Fields.Item(1).Value).Append(' ').Append(rs.Fields.Item(2).Value).Append(' ').Append(Convert.ToDouble(rs.Fields.Item(3).Value)).Append("; ");
                    return made.ToString();
                }
                Robot("DEPLPGEN");
                // the first two orders' lines on proposals of the product's generator, none of the third order's lines
                string proposed = orders[0] + "/0 " + code + "1 4; " + orders[0] + "/1 " + code + "2 3; " + orders[1] + "/0 " + code + "1 2; ";
                Assert.Equal(proposed, Proposed());
                // the third order's line stays out of the next run
                var third = (SAPbobsCOM.Documents)connection.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oOrders);
                Assert.True(third.GetByKey(orders[2]));
                Assert.Equal(0, third.Close());
                Order(SAPbobsCOM.BoYesNoEnum.tYES, 6);
                ToolJob.Run(connection, "DELETE FROM \"TORDENIA_PAVA\" WHERE \"ParameterCode\" = 'PLPGE_PL.PST-ORDB'");
                ToolJob.Run(connection, "INSERT INTO \"TORDENIA_PAVA\" (\"InternalKey\", \"CreateDateTime\", \"Version\", \"ParameterCode\", \"PropertyCode\", \"ParameterValue\", \"GeneralParameterCode\", \"ParameterSet\", \"UserSign\") " +
                    "SELECT \"TORDENIA_PAVA_S\".NEXTVAL, CURRENT_TIMESTAMP, 1, 'PLPGE_PL.PST-ORDB', 'PLPGEN', 'FEFO_ITRI_PickLocation', 'PST-ORDB', 'DEFAULT', 1 FROM DUMMY");
                Assert.Contains("Created proposals: ", Robot("PLPGE_PL"));
                Assert.Equal(proposed + orders[3] + "/0 " + code + "1 6; ", Proposed());
                foreach (string view in views)
                    IxneTorTests.RunQuery(connection, "SELECT COUNT(*) FROM \"" + view + "\"");
            }
        }
    }
}
