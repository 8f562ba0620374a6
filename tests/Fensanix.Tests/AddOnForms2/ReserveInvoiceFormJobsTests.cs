using System;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.AddOn;
using Fensanix.Sbo.Logex.Data.Generators.PickListGenerators;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Tests.Notification;
using Fensanix.Tests.ToolsJobs;
using SAPbouiCOM.Driver;
using Xunit;
using TestAddOn = Fensanix.Tests.SboGui.TestAddOn;

namespace Fensanix.Tests.AddOnForms2
{
    /// <summary>
    /// Reserve invoices from pick lists, behind the licence refusal, opened through the add-on's form factory
    /// on the test company (FENSANIX_COMPANY_DB): a customer's sales order of stock on a bin, its proposal
    /// (made by the notification service's action in a process of its own) and the pick list made of it; the
    /// pick-list controller copies the orders' non-inventory lines to the reserve invoice (PC-CNIRI).
    /// </summary>
    [Collection("SboGui")]
    public class ReserveInvoiceFormJobsTests : IDisposable
    {
        private static readonly string s_company = Environment.GetEnvironmentVariable("FENSANIX_COMPANY_DB") ?? "SBOTEST";
        private readonly User m_user = TestAddOn.StartClient();
        private readonly SboAddOn m_addOn;
        private readonly NotificationPickingTests m_stock = new NotificationPickingTests();

        public ReserveInvoiceFormJobsTests()
        {
            m_addOn = Fensanix.Tests.AddOnForms.AddOnFormJobsTests.StartAddOn(m_user);
            using (SboConnection connection = ToolJob.OpenCompany(s_company))
            {
                m_stock.Setup(connection);
                m_stock.Order(connection);
                // the pick-list controller's setting that copies the orders' non-inventory lines to the reserve invoice (off by default)
                var values = new Fensanix.Foundation.Data.Sbo.Providers.TordeniaParameterValueProvider(connection);
                using (var scope = TordeniaDbConnection.GetNewTransactionScope())
                {
                    connection.EnlistTransaction(System.Transactions.Transaction.Current);
                    if (values.GetParameterValueByFilteringOnCodes("DPLCONTR.PC-CNIRI") == null)
                    {
                        values.AddBO(new Fensanix.Foundation.Data.Sbo.BusinessObjects.TordeniaParameterValue("DPLCONTR.PC-CNIRI", "PC-CNIRI", true, "DEFAULT") { PropertyCode = "PLCONTR" });
                    }
                    scope.Complete();
                }
                Fensanix.Foundation.Data.Sbo.Providers.TordeniaParameterValueProvider.ClearPropertyParameterValuesByParameterCodeCache();
                // the invoice provider reads the setting once a process: a test run before may have read it unset on another company
                typeof(TordeniaSalesInvoiceProvider).GetField("s_copyNonInventoryItemsToReserveInvoice", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
            }
        }

        public void Dispose()
        {
            m_addOn.Dispose();
        }

        private object Scalar(string sql)
        {
            var rs = (SAPbobsCOM.Recordset)m_user.Application.Company.DataCompany.GetBusinessObject(SAPbobsCOM.BoObjectTypes.BoRecordset);
            rs.DoQuery(sql.Replace("@code", "'" + m_stock.m_code + "'"));
            return rs.RecordCount > 0 ? rs.Fields.Item(0).Value : null;
        }

        /// <summary>
        /// The order's proposal, made by the notification service's action for the order's message in a process
        /// of its own (through the robot's csscript task), as the service runs it: the proposal generator asks for
        /// the process's entry assembly, which the test runner's process has not. Only this order's message is
        /// handed to the action, not the company's whole queue.
        /// </summary>
        private static void Propose(int order)
        {
            using (var job = new ToolJob())
            {
                System.IO.Directory.CreateDirectory(job.Folder);
                string script = System.IO.Path.Combine(job.Folder, "propose.cs");
                System.IO.File.WriteAllText(script, ProposalScript);
                string output = job.Run(typeof(Fensanix.Sbo.Logex.Tools.Robot.RobotToolCommandLineSettings).Assembly, s_company, null,
                    "-t:csscript", "-a1:" + script, "-a2:" + order);
                Assert.True(output.Contains("PROPOSED"), output);
            }
        }

        private const string ProposalScript =
            "using Fensanix.Foundation.SboNotification.Config;\n" +
            "using Fensanix.Foundation.SboNotification.Messages;\n" +
            "class Program\n{\n    static string CONNECTION_STRING;\n\n" +
            "    static void Main(string[] args)\n    {\n" +
            "        var message = new QueueMessage { SenderType = \"*\", ObjectType = \"17\", TransactionType = \"A\", KeyColumns = new[] { new QueueMessageKey(\"DocEntry\", args[0]) } };\n" +
            "        var action = new NotificationAction { SenderType = \"*\", ObjectType = \"17\", TransactionType = \"A\" };\n" +
            "        new Fensanix.Sbo.Logex.SboNotification.Actions.NewSalesCreatePickListProposal().Execute(action, message, CONNECTION_STRING);\n" +
            "        System.Console.WriteLine(\"PROPOSED\");\n" +
            "    }\n}\n";

        /// <summary>The proposals of the orders given (a list) by the product's generator that groups them by customer and ship-to address.</summary>
        private const string OrdersProposalScript =
            "using System.Linq;\n" +
            "using Fensanix.Foundation.Data.Sbo;\n" +
            "using Fensanix.Foundation.Data.Sbo.DataObjects;\n" +
            "using Fensanix.Foundation.Data.Sbo.BusinessObjects;\n" +
            "class Program\n{\n    static string CONNECTION_STRING;\n\n" +
            "    static void Main(string[] args)\n    {\n" +
            "        string[] a = args[0].Split(';');\n" +
            "        TordeniaDbConnectionMgr.GI.SetConnectionSource(CONNECTION_STRING);\n" +
            "        using (var scope = TordeniaDbConnection.GetNewTransactionScope())\n" +
            "        using (var connection = TordeniaDbConnectionMgr.GI.GetOpenDirectConnection())\n        {\n" +
            "            System.Collections.ObjectModel.Collection<DocumentRef> failed;\n" +
            "            var proposals = new Fensanix.Sbo.Logex.Data.Generators.PickListProposalGenerators.CustomerShipToAddressPickListProposalGenerator(connection).GeneratePickListProposalsForSalesDocs(\n" +
            "                new Fensanix.Foundation.Collections.TordeniaDictionary<string, TordeniaParameterValue>(), new System.Collections.ObjectModel.Collection<DocumentRef>(a.Skip(1).Select(e => new DocumentRef(\"17\", int.Parse(e))).ToList()), null, a[0], null, out failed);\n" +
            "            scope.Complete();\n" +
            "            System.Console.WriteLine(\"PROPOSED \" + proposals.Count);\n" +
            "        }\n    }\n}\n";

        /// <summary>The company's SSCC range, which an administrator sets up, for new units' numbers (where it has none).</summary>
        internal static void SsccRange(SAPbobsCOM.Company company)
        {
            ((SAPbobsCOM.Recordset)company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.BoRecordset)).DoQuery(
                "INSERT INTO \"TORDENIA_SSCC\" (\"InternalKey\", \"CreateDate\", \"CreateTime\", \"Version\", \"StartRange\", \"EndRange\", \"CurrentSSCC\") " +
                "SELECT \"TORDENIA_SSCC_S\".NEXTVAL, CURRENT_DATE, 0, 1, '35400000000000000', '35400000009999999', '35400000000000000' FROM DUMMY WHERE NOT EXISTS (SELECT 1 FROM \"TORDENIA_SSCC\")");
        }

        /// <summary>The row of the pick list in the form's list, -1 if not listed.</summary>
        private static int Row(SAPbouiCOM.Form client, int pickList)
        {
            var rows = client.DataSources.DataTables.Item("DT_PL");
            for (int i = 0; i < rows.Rows.Count; i++)
            {
                if (Convert.ToInt32(rows.GetValue("DocEntry", i)) == pickList)
                    return i;
            }
            return -1;
        }

        /// <summary>The customer's open proposal (to the dock of the warehouse of the stock given, else the test's) made a pick list, made ready.</summary>
        private int ReadyPickList(NotificationPickingTests stock = null)
        {
            string code = (stock ?? m_stock).m_code;
            // The pick-list controller takes stock from pick locations only unless its parameters allow bulk
            // picking (PLC-CABQ and the like, all off by default): the bin is made a pick location.
            Scalar("UPDATE \"TORDENIA_OSSL\" SET \"IsPickLoc\" = 'Y' WHERE \"Code\" = 'B" + code + "'");
            int proposal = Convert.ToInt32(Scalar("SELECT \"DocEntry\" FROM \"TORDENIA_PLPH\" WHERE \"CardCode\" = @code AND \"DocStatus\" = 'O' AND \"DestStorLocCode\" = 'D" + code + "'"));
            using (var scope = TordeniaDbConnection.GetNewTransactionScope())
            using (var connection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct))
            {
                int pickList = new PickListProposalToPickListGenerator(connection).GeneratePickList(proposal).Value;
                Assert.True(new TordeniaPickListProvider(connection).MakePicklistReadyFromDocEntry(pickList));
                scope.Complete();
                return pickList;
            }
        }

        /// <summary>The ready lines' 4 pieces each picked from the bin (of the stock given, else the test's) onto a new cart, whose code is returned.</summary>
        private string PickReadyLines(int pickList, NotificationPickingTests stock = null)
        {
            string code = (stock ?? m_stock).m_code;
            string cart = "M" + code;
            var lines = (SAPbobsCOM.Recordset)m_user.Application.Company.DataCompany.GetBusinessObject(SAPbobsCOM.BoObjectTypes.BoRecordset);
            lines.DoQuery("SELECT \"LineNum\" FROM \"TORDENIA_PLLI\" WHERE \"DocEntry\" = " + pickList + " AND \"PickListLineStatus\" = 'R'");
            using (var scope = TordeniaDbConnection.GetNewTransactionScope())
            using (var connection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct))
            {
                var carts = new TordeniaOseMovableLocationProvider(connection);
                using (var element = carts.GetNewBO())
                {
                    element.Code = element.Name = cart;
                    element.ParentCode = code;
                    element.IsActive = true;
                    carts.AddBO(element);
                }
                for (; !lines.EoF; lines.MoveNext())
                {
                    var item = new Fensanix.Sbo.Logex.Data.DataObjects.PickingItemInfo
                    {
                        PickListDocEntry = pickList, PickListLineID = Convert.ToInt32(lines.Fields.Item(0).Value), ItemCode = code, Quantity = 4, QuantityPerUom = 1, Uom = "pc",
                        LocationCode = "B" + code, QualityStatusCode = "RELEASED"
                    };
                    new TordeniaPickListProvider(connection).PickItem(item, pickList, null, cart, null, false, false, null, false, null, false);
                }
                scope.Complete();
            }
            return cart;
        }

        [Fact]
        public void PickListOfStockOnAPickLocationIsMadeReadyPickedAndGetsItsReserveInvoice()
        {
            Propose(Convert.ToInt32(Scalar("SELECT \"DocEntry\" FROM \"ORDR\" WHERE \"CardCode\" = @code")));
            int pickList = ReadyPickList();
            var form = TordeniaFormFactory.Me.CreateTordeniaCreateReserveInvoicesFromPickListsForm();
            var client = m_user.Application.Forms.Item(form.UniqueID);
            int row = Row(client, pickList);
            Assert.True(row >= 0, string.Join("\n", m_user.Application.StatusBar.Texts));
            SsccRange(m_user.Application.Company.DataCompany);
            // the picker takes the ready line's 4 pieces from the bin onto a cart (a movable location of the
            // warehouse), on a new unit numbered from the range, as the handheld's picking does: picked, not packed
            string cart = PickReadyLines(pickList);
            Assert.Equal("P", Convert.ToString(Scalar("SELECT \"PickListStatus\" FROM \"TORDENIA_PLHE\" WHERE \"DocEntry\" = " + pickList)));
            Assert.NotNull(Scalar("SELECT 1 FROM \"TORDENIA_INVT\" i JOIN \"TORDENIA_LUID\" u ON u.\"InternalKey\" = i.\"LogUnitIdentKey\" WHERE i.\"ItemCode\" = @code AND i.\"StorLocCode\" = '" + cart + "' AND u.\"SSCC\" LIKE '354%'"));

            // the user refreshes the list, selects the picked pick list and presses OK: its reserve invoice
            m_user.ClickMenu("1304");
            row = Row(client, pickList);
            ((SAPbouiCOM.Matrix)client.Items.Item("TORDENIA_02").Specific).SelectRow(row + 1, true, false);
            m_user.PressButton(form.UniqueID, "1");

            Assert.True(4d == Convert.ToDouble(Scalar("SELECT SUM(l.\"Quantity\") FROM \"OINV\" h JOIN \"INV1\" l ON l.\"DocEntry\" = h.\"DocEntry\" " +
                "WHERE h.\"CardCode\" = @code AND h.\"isIns\" = 'Y' AND l.\"ItemCode\" = @code") ?? 0d), string.Join("\n", m_user.Application.StatusBar.Texts));
            // the generated reserve invoices list it
            var generated = m_user.Application.Forms.ActiveForm;
            Assert.Equal("TORDENIA_0031", generated.TypeEx);
            Assert.Equal(Convert.ToInt32(Scalar("SELECT MAX(\"DocEntry\") FROM \"OINV\" WHERE \"CardCode\" = @code")), Convert.ToInt32(generated.DataSources.DataTables.Item("DT_RES_INV").GetValue("DocEntry", 0)));
        }

        [Fact]
        public void NonInventoryLineOfTheOrderGoesOntoTheReserveInvoiceOfItsPickList()
        {
            // the order also bills a service item, which has no stock to pick
            var company = m_user.Application.Company.DataCompany;
            var service = (SAPbobsCOM.Items)company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oItems);
            service.ItemCode = "F" + m_stock.m_code;
            service.InventoryItem = SAPbobsCOM.BoYesNoEnum.tNO;
            Assert.Equal(0, service.Add());
            var order = (SAPbobsCOM.Documents)company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oOrders);
            Assert.True(order.GetByKey(Convert.ToInt32(Scalar("SELECT \"DocEntry\" FROM \"ORDR\" WHERE \"CardCode\" = @code"))));
            order.Lines.Add();
            order.Lines.ItemCode = service.ItemCode;
            order.Lines.Quantity = 1;
            order.Lines.Price = 7;
            order.Lines.WarehouseCode = m_stock.m_code;
            Assert.Equal(0, order.Update());

            PickListOfStockOnAPickLocationIsMadeReadyPickedAndGetsItsReserveInvoice();
            Assert.Equal(1d, Convert.ToDouble(Scalar("SELECT SUM(l.\"Quantity\") FROM \"OINV\" h JOIN \"INV1\" l ON l.\"DocEntry\" = h.\"DocEntry\" " +
                "WHERE h.\"CardCode\" = @code AND h.\"isIns\" = 'Y' AND l.\"ItemCode\" = 'F' || @code") ?? 0d));
        }

        [Fact]
        public void PickListOfTwoOrdersGetsAReserveInvoiceLineOnEachOrder()
        {
            using (SboConnection connection = ToolJob.OpenCompany(s_company))
            {
                m_stock.Order(connection);
            }
            using (var job = new ToolJob())
            {
                System.IO.Directory.CreateDirectory(job.Folder);
                string script = System.IO.Path.Combine(job.Folder, "propose.cs");
                System.IO.File.WriteAllText(script, OrdersProposalScript);
                string output = job.Run(typeof(Fensanix.Sbo.Logex.Tools.Robot.RobotToolCommandLineSettings).Assembly, s_company, null, "-t:csscript", "-a1:" + script,
                    "-a2:" + m_stock.m_code + ";" + Scalar("SELECT MIN(\"DocEntry\") FROM \"ORDR\" WHERE \"CardCode\" = @code") + ";" + Scalar("SELECT MAX(\"DocEntry\") FROM \"ORDR\" WHERE \"CardCode\" = @code"));
                Assert.True(output.Contains("PROPOSED 1"), output);
            }
            int pickList = ReadyPickList();
            SsccRange(m_user.Application.Company.DataCompany);
            PickReadyLines(pickList);

            // reserve invoices by pick list, as the form makes them with "group by sales order" unticked
            using (var scope = TordeniaDbConnection.GetNewTransactionScope())
            using (var connection = TordeniaDbConnectionMgr.GI.GetOpenSboConnection())
            {
                new TordeniaSalesInvoiceProvider(connection).GenerateReserveInvoices(new[] { pickList }, false);
                scope.Complete();
            }
            Assert.Equal(2, Convert.ToInt32(Scalar("SELECT COUNT(DISTINCT l.\"BaseEntry\") FROM \"OINV\" h JOIN \"INV1\" l ON l.\"DocEntry\" = h.\"DocEntry\" " +
                "WHERE h.\"CardCode\" = @code AND h.\"isIns\" = 'Y'")));
        }

        [Fact]
        public void SalesItemOnTwoPickListsGetsItsLineOnEachReserveInvoice()
        {
            // the order sells 2 of a sales item: its own line (TreeType S), then its components' lines (I), 8 of each
            // warehouse's item, so that its proposals and pick lists are two (4 of each picked), invoiced in one run
            var other = new NotificationPickingTests();
            using (SboConnection connection = ToolJob.OpenCompany(s_company))
            {
                other.Setup(connection);
            }
            var company = m_user.Application.Company.DataCompany;
            var item = (SAPbobsCOM.Items)company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oItems);
            item.ItemCode = "P" + m_stock.m_code;
            item.InventoryItem = SAPbobsCOM.BoYesNoEnum.tNO;
            Assert.Equal(0, item.Add());
            var order = (SAPbobsCOM.Documents)company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oOrders);
            order.CardCode = m_stock.m_code;
            order.DocDueDate = DateTime.Today;
            foreach (string code in new[] { item.ItemCode, m_stock.m_code, other.m_code })
            {
                if (code != item.ItemCode)
                    order.Lines.Add();
                order.Lines.ItemCode = code;
                order.Lines.TreeType = code == item.ItemCode ? SAPbobsCOM.BoItemTreeTypes.iSalesTree : SAPbobsCOM.BoItemTreeTypes.iIngredient;
                order.Lines.Quantity = code == item.ItemCode ? 2 : 8;
                order.Lines.Price = code == item.ItemCode ? 10 : 0;
                order.Lines.WarehouseCode = code == other.m_code ? code : m_stock.m_code;
            }
            Assert.Equal(0, order.Add());
            Propose(int.Parse(company.GetNewObjectKey()));
            int first = ReadyPickList(), second = ReadyPickList(other);
            SsccRange(company);
            PickReadyLines(first);
            PickReadyLines(second, other);

            using (var scope = TordeniaDbConnection.GetNewTransactionScope())
            using (var connection = TordeniaDbConnectionMgr.GI.GetOpenSboConnection())
            {
                new TordeniaSalesInvoiceProvider(connection).GenerateReserveInvoices(new[] { first, second }, false);
                scope.Complete();
            }
            Assert.Equal(2, Convert.ToInt32(Scalar("SELECT COUNT(DISTINCT h.\"DocEntry\") FROM \"OINV\" h JOIN \"INV1\" l ON l.\"DocEntry\" = h.\"DocEntry\" " +
                "WHERE h.\"CardCode\" = @code AND h.\"isIns\" = 'Y' AND l.\"ItemCode\" = 'P' || @code")));
        }
    }
}
