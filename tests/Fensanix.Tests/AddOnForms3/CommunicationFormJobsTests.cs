/*
 * Drives the communication form against the live company through the client driver. The first two
 * tests build their data with ProductionOrder: a freshly stocked item, a production line on its
 * warehouse and a released production order whose one component line draws from the warehouse
 * given. The transfer test then hands that order to the form through Communicate and sums the
 * transfer request lines. The proposal test runs the pick-list proposal in a robot process and
 * reads the proposal tables. The constructor starts the add-on for each test and Dispose stops it,
 * while Scalar and Status let the assertions read the database and the client's messages.
 */
using System;
using System.IO;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Utilities;
using Fensanix.Sbo.Logex.AddOn.Forms;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Tests.AddOnForms;
using Fensanix.Tests.Stock;
using Fensanix.Tests.ToolsJobs;
using SAPbouiCOM.Driver;
using Xunit;
using TestAddOn = Fensanix.Tests.SboGui.TestAddOn;

namespace Fensanix.Tests.AddOnForms3
{
    /// <summary>
    /// The communication form, through which another add-on asks for a pick-list proposal of a production
    /// order: opened as the add-on opens its registered menu's form, its parameters written into its user
    /// data source and its button pressed as that add-on does, on the up-to-date test company
    /// (FENSANIX_COMPANY_DB).
    /// </summary>
    [Collection("SboGui")]
    public class CommunicationFormJobsTests : IDisposable
    {
        /// <summary>
        /// The client is started in a field initializer, so it already exists when the constructor
        /// body starts the add-on against it.
        /// </summary>
        private readonly User m_user = TestAddOn.StartClient();
        private readonly AddOnFormJobsTests.LocalizedAddOn m_addOn;

        /// <summary>
        /// The add-on is started per test instance, since xUnit builds a new instance of the class
        /// for every test, and it is stopped again in Dispose.
        /// </summary>
        public CommunicationFormJobsTests()
        {
            m_addOn = AddOnFormJobsTests.StartAddOn(m_user);
        }

        /// <summary>
        /// Uses StopAddOn rather than disposing the add-on directly, so that shutting it down stays
        /// the helper's concern.
        /// </summary>
        public void Dispose()
        {
            AddOnFormJobsTests.StopAddOn(m_addOn);
        }

        /// <summary>
        /// Gives the failure message of most assertions: every status bar text joined with " / ",
        /// followed by the last message box text, so a refused action shows what the client
        /// reported.
        /// </summary>
        private string Status => string.Join(" / ", m_user.Application.StatusBar.Texts) + " " + m_user.Application.StatusBar.LastMessageBoxText;

        /// <summary>
        /// Runs SQL through the client company's DI API recordset and returns the first column of
        /// the first row, or null when there is no row. UPDATE statements are also sent through it,
        /// and their result is ignored.
        /// </summary>
        private object Scalar(string sql)
        {
            var rs = (SAPbobsCOM.Recordset)m_user.Application.Company.DataCompany.GetBusinessObject(SAPbobsCOM.BoObjectTypes.BoRecordset);
            rs.DoQuery(sql);
            return rs.RecordCount > 0 ? rs.Fields.Item(0).Value : null;
        }

        /// <summary>The form of menu TORDENIA_0067 as the add-on makes it; the other add-on writes "entry=||=warehouse=||=line" into UDS_PAR and presses BTN_PLPB.</summary>
        private void Communicate(string parameters)
        {
            // The form's constructor is reached by reflection with the add-on, a fresh unique ID
            // and null. Each call therefore makes a new form, which lets one test call Communicate
            // twice.
            var form = (SboForm)Activator.CreateInstance(typeof(TordeniaCommunicationForm), m_addOn, SboApplicationHelper.GetUniqueID(), null);
            // The form must be added to the client before its user data source can be looked up by
            // UniqueID on the next line.
            m_addOn.AddUserForm(form);
            // The parameters are written straight into the data source's ValueEx, not typed into
            // an item, as the calling add-on does.
            m_user.Application.Forms.Item(form.UniqueID).DataSources.UserDataSources.Item("UDS_PAR").ValueEx = parameters;
            // The press result is not checked here; callers judge the outcome by Status or by
            // querying the rows the form writes.
            m_user.PressButton(form.UniqueID, "BTN_PLPB");
        }

        /// <summary>
        /// StockTests.Stocked (the item on the warehouse's bins), a line of the warehouse picking to its second bin
        /// and a released order of the warehouse for 4 of the item, issued from the warehouse given; its entry.
        /// </summary>
        private string ProductionOrder(StockTests stock, string componentWarehouse, out string item, out string line)
        {
            // The stock and the production line are written through a connection of their own,
            // inside a transaction scope that commits only at scope.Complete. If anything throws
            // first, the scope is disposed uncommitted.
            using (SboConnection connection = ToolJob.OpenCompany(ToolJob.Company))
            using (var scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                // Stocked runs before the connection is enlisted, and it sets the item code that
                // the rest of the method uses.
                stock.Stocked(connection, out item);
                // Enlisting in the ambient transaction ties the provider's AddBO below to the
                // scope.
                connection.EnlistTransaction(System.Transactions.Transaction.Current);
                var lines = new TordeniaOseProductionLineProvider(connection);
                using (var element = lines.GetNewBO())
                {
                    // The line's code is the warehouse code with its first two characters replaced
                    // by "PL", for example "WH7" → "PL7". It is also returned through the out
                    // parameter.
                    element.Code = line = "PL" + stock.Warehouse.Substring(2);
                    element.Name = line;
                    element.ParentCode = stock.Warehouse;
                    element.IsActive = true;
                    // Input and output both use the second bin. The proposal test expects exactly
                    // that bin as the proposal's destination.
                    element.InputLocationCode = element.OutputLocationCode = stock.LocationB;
                    lines.AddBO(element);
                }
                scope.Complete();
            }
            var company = m_user.Application.Company.DataCompany;
            // A second warehouse is added only when the component comes from elsewhere. In the
            // transfer test it is "SX" plus the stock warehouse's suffix.
            if (componentWarehouse != stock.Warehouse)
            {
                var other = (SAPbobsCOM.Warehouses)company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oWarehouses);
                other.WarehouseCode = componentWarehouse;
                other.WarehouseName = componentWarehouse;
                // DI API Add returns 0 on success, so a non-zero code fails the test here.
                Assert.Equal(0, other.Add());
            }
            var product = (SAPbobsCOM.Items)company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oItems);
            product.ItemCode = "F" + item;
            product.ItemName = "Made of " + item;
            Assert.Equal(0, product.Add());
            var order = (SAPbobsCOM.ProductionOrders)company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oProductionOrders);
            order.ItemNo = product.ItemCode;
            order.DueDate = DateTime.Today;
            // The order is added already released, with one component line for 4 of the stocked
            // item.
            order.ProductionOrderStatus = SAPbobsCOM.BoProductionOrderStatusEnum.boposReleased;
            order.Lines.ItemNo = item;
            order.Lines.PlannedQuantity = 4;
            order.Lines.Warehouse = componentWarehouse;
            Assert.Equal(0, order.Add());
            // GetNewObjectKey returns the DocEntry of the last add on this company object, which
            // is the production order just added.
            string entry = company.GetNewObjectKey();
            // The header warehouse is overwritten in OWOR after the add. The order itself then
            // belongs to the stocked warehouse, while its component line keeps componentWarehouse.
            Scalar("UPDATE \"OWOR\" SET \"Warehouse\" = '" + stock.Warehouse + "' WHERE \"DocEntry\" = " + entry);
            return entry;
        }

        [Fact]
        public void AProductionOrdersComponentOnAnotherWarehouseIsAskedForByATransferRequest()
        {
            var stock = new StockTests();
            // The component warehouse differs from the stock warehouse, so ProductionOrder creates
            // it and the component has to be brought over.
            string item, line, other = "SX" + stock.Warehouse.Substring(2);
            string entry = ProductionOrder(stock, other, out item, out line);

            // The three fields are joined with "=||=": order entry, destination warehouse and
            // production line. The check that follows expects transfer request lines tagged with
            // this entry to total the planned 4, moving from the other warehouse to the stock
            // warehouse.
            Communicate(entry + "=||=" + stock.Warehouse + "=||=" + line);

            // (The proposals that follow need the process's entry assembly, which the test runner lacks.)
            Assert.True(4.0 == Convert.ToDouble(Scalar("SELECT SUM(\"Quantity\") FROM \"WTQ1\" WHERE \"U_TORDENIA_PRDE\" = " + entry +
                " AND \"ItemCode\" = '" + item + "' AND \"FromWhsCod\" = '" + other + "' AND \"WhsCode\" = '" + stock.Warehouse + "'") ?? 0d), Status);
        }

        /// <summary>
        /// The form's proposal call, in a process of its own (through the robot's csscript task): the proposal
        /// generator asks for the process's entry assembly, which the test runner's process has not.
        /// </summary>
        [Fact]
        public void TheFormsCallProposesTheComponentToTheLinesPickToBin()
        {
            var stock = new StockTests();
            string item, line, entry = ProductionOrder(stock, stock.Warehouse, out item, out line);
            // The job supplies the working folder. Disposing it ends the robot job once its output
            // has been read.
            using (var job = new ToolJob())
            {
                Directory.CreateDirectory(job.Folder);
                string script = Path.Combine(job.Folder, "propose.cs");
                // The script is written to the job folder and passed by path as -a1.
                File.WriteAllText(script, ProposeScript);
                // The robot tool runs the script as a csscript task. The -a2 value joins entry,
                // warehouse and line with "|", which the script splits into args[0] at a[0], a[1]
                // and a[2].
                string output = job.Run(typeof(Fensanix.Sbo.Logex.Tools.Robot.RobotToolCommandLineSettings).Assembly, ToolJob.Company, null,
                    "-t:csscript", "-a1:" + script, "-a2:" + entry + "|" + stock.Warehouse + "|" + line);
                // The script prints "PROPOSED " and the number of proposals returned, so this
                // expects one proposal, and the output is shown on failure.
                Assert.True(output.Contains("PROPOSED 1"), output);
            }

            // The destination bin and the integer sum of the proposal lines based on this order
            // (base type '202') are joined into one string. With the line picking to LocationB and
            // 4 planned, "LocationB 4" is expected.
            Assert.Equal(stock.LocationB + " 4", Scalar("SELECT MAX(H.\"DestStorLocCode\") || ' ' || TO_VARCHAR(CAST(SUM(L.\"Quantity\") AS INTEGER)) FROM \"TORDENIA_PLPH\" H " +
                "JOIN \"TORDENIA_PLPL\" L ON L.\"DocEntry\" = H.\"DocEntry\" WHERE L.\"BaseType\" = '202' AND L.\"BaseEntry\" = " + entry + " AND L.\"ItemCode\" = '" + item + "'"));
        }

        /// <summary>
        /// Source code for the robot's csscript task: it sets the connection source, asks for a
        /// proposal for one production order with the warehouse and line given, and prints the
        /// count.
        /// </summary>
        private const string ProposeScript =
            "using System.Collections.ObjectModel;\n" +
            "using Fensanix.Foundation.Data.Sbo;\n" +
            "using Fensanix.Foundation.Data.Sbo.DataObjects;\n" +
            "using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;\n" +
            "using Fensanix.Sbo.Logex.Data.Providers;\n" +
            "class Program\n{\n    static string CONNECTION_STRING;\n\n" +
            "    static void Main(string[] args)\n    {\n" +
            "        string[] a = args[0].Split('|');\n" +
            "        TordeniaDbConnectionMgr.GI.SetConnectionSource(CONNECTION_STRING);\n" +
            "        var proposals = TordeniaPickListProposalProvider.CreatPicklistProposalForProductionOrders(a[1], a[2],\n" +
            "            new Collection<DocumentRef> { new DocumentRef(SboObjectType.ProductionOrders, int.Parse(a[0])) });\n" +
            "        System.Console.WriteLine(\"PROPOSED \" + proposals.Count);\n" +
            "    }\n}\n";

        [Fact]
        public void AnEmptyWarehouseOrProductionLineIsRefused()
        {
            // The warehouse, the middle field, is empty here; the refusal is recognised by its
            // message number in Status.
            Communicate("1=||==||=L1");
            Assert.Contains("3000356", Status);

            // Here the production line, the last field, is empty. Each Communicate makes a new
            // form, so this refusal is checked on its own.
            Communicate("1=||=01=||=");
            Assert.Contains("3000357", Status);
        }
    }
}
