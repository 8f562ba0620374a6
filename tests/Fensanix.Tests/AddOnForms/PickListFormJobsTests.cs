/*
 * Runs the add-on's pick-list forms through a test client against the company database and checks
 * what they did with direct queries. Each test instance starts a client user, wraps its
 * Application in an add-on, points the Tordenia connection manager at the same company and
 * initializes the form factory with that add-on. The notification picking tests then make stock
 * and a customer's order, and their code keys every query here. Tests that need a proposal run the
 * notification action; tests that need a pick list convert that proposal in a committed
 * transaction scope. Assertions carry the status bar text, so a failure shows what the add-on
 * reported.
 */
using System;
using System.Linq;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.Utilities;
using Fensanix.Foundation.SboGui.Utilities;
using Fensanix.Sbo.Logex.AddOn;
using Fensanix.Sbo.Logex.AddOn.Forms;
using Fensanix.Sbo.Logex.AddOnPlugin.Forms;
using Fensanix.Sbo.Logex.Data.Generators.PickListGenerators;
using Fensanix.Sbo.Logex.Data.Generators.PicklistProposalManagerController;
using Fensanix.Sbo.Logex.Data.SearchParams;
using Fensanix.Tests.Notification;
using Fensanix.Tests.ToolsJobs;
using SAPbouiCOM.Driver;
using Xunit;
using TestAddOn = Fensanix.Tests.SboGui.TestAddOn;

namespace Fensanix.Tests.AddOnForms
{
    /// <summary>
    /// The pick-list forms behind the licence refusal, opened through the add-on's form factory or, for a
    /// menu's form, as the add-on opens a registered form, on the test company (FENSANIX_COMPANY_DB): a
    /// warehouse with a bin and a loading dock, stock on the bin and a customer's sales order, made as the
    /// notification tests make them.
    /// </summary>
    [Collection("SboGui")]
    public class PickListFormJobsTests : IDisposable
    {
        /// <summary>
        /// Falls back to SBOTEST when the variable is unset; the connection source, every company
        /// opened and every query use this one name.
        /// </summary>
        private static readonly string s_company = Environment.GetEnvironmentVariable("FENSANIX_COMPANY_DB") ?? "SBOTEST";
        /// <summary>
        /// Field initializers run before the constructor, so the client is up before the add-on
        /// below takes its Application.
        /// </summary>
        private readonly User m_user = TestAddOn.StartClient();
        private readonly SboAddOn m_addOn;
        /// <summary>
        /// Its one code serves as customer, item and warehouse code here: the tests query CardCode
        /// and ItemCode with it and use it as an order line's WarehouseCode.
        /// </summary>
        private readonly NotificationPickingTests m_stock = new NotificationPickingTests();

        /// <summary>
        /// A concrete SboAddOn bound to the test client's Application, with these fixed base
        /// arguments.
        /// </summary>
        private sealed class LocalizedAddOn : SboAddOn
        {
            public LocalizedAddOn(SAPbouiCOM.Application application) : base("PickListFormJobs", true, "", application, null) { }
        }

        public PickListFormJobsTests()
        {
            // Set before the add-on is constructed, so the add-on's constructor already sees the
            // setting.
            ConfigMgr.GI.DontCheckSAPUIConnection = true;
            m_addOn = new LocalizedAddOn(m_user.Application);
            System.Threading.SynchronizationContext.SetSynchronizationContext(null);
            // Must name the company the client and the SDK use, because data written through the
            // Tordenia connections (pick lists, parameters) is read back through the client's
            // company in Scalar.
            TordeniaDbConnectionMgr.GI.SetConnectionSource(ToolJob.ConnectionStringOf(s_company));
            // Every TordeniaFormFactory.Me call in the tests depends on this initialization with
            // the same add-on.
            TordeniaFormFactory.InitializeSingleton(m_addOn);
            // The choose-from-list steps below match rows by CardCode, the column of the business
            // partner table mapped here.
            m_user.ObjectTables["2"] = "OCRD";
            using (SboConnection connection = ToolJob.OpenCompany(s_company))
            {
                // Setup comes before Order, since the order needs the warehouse, bin and stock
                // that Setup makes.
                m_stock.Setup(connection);
                m_stock.Order(connection);
            }
        }

        public void Dispose()
        {
            m_addOn.Dispose();
        }

        private string Code => m_stock.m_code;

        private object Scalar(string sql)
        {
            var rs = (SAPbobsCOM.Recordset)m_user.Application.Company.DataCompany.GetBusinessObject(SAPbobsCOM.BoObjectTypes.BoRecordset);
            rs.DoQuery(sql.Replace("@code", "'" + Code + "'"));
            return rs.RecordCount > 0 ? rs.Fields.Item(0).Value : null;
        }

        /// <summary>A form of a menu, made as the add-on makes a registered form.</summary>
        private T OpenMenuForm<T>() where T : SboForm
        {
            // T needs a public constructor taking (add-on, unique id, null), or CreateInstance
            // throws; AddUserForm then registers the form with the add-on so it appears on the
            // client.
            var form = (T)Activator.CreateInstance(typeof(T), m_addOn, SboApplicationHelper.GetUniqueID(), null);
            m_addOn.AddUserForm(form);
            return form;
        }

        /// <summary>
        /// Looks up the client-side form by the add-on form's UniqueID.
        /// </summary>
        private SAPbouiCOM.Form ClientForm(SboForm form) => m_user.Application.Forms.Item(form.UniqueID);

        /// <summary>
        /// Used as the failure message of assertions, so the add-on's own messages show when a
        /// check does not hold.
        /// </summary>
        private string StatusBar => string.Join("\n", m_user.Application.StatusBar.Texts);

        /// <summary>The order's proposal, made by the notification action in a process of its own (the proposal generator asks for the process's entry assembly, which the test runner's has not).</summary>
        private int Proposal()
        {
            // The query returns the first open proposal of the customer. With none, Scalar gives
            // null and Convert.ToInt32(null) gives 0, so later steps get entry 0 rather than an
            // exception.
            m_stock.Listen("NewSalesCreatePickListProposal", company: s_company);
            return Convert.ToInt32(Scalar("SELECT \"DocEntry\" FROM \"TORDENIA_PLPH\" WHERE \"CardCode\" = @code AND \"DocStatus\" = 'O'"));
        }

        /// <summary>A pick list of the order's proposal, made as the generated proposals list makes it.</summary>
        private int PickList()
        {
            int proposal = Proposal();
            // The proposal is made before the scope opens, so only the generation runs in this
            // transaction.
            using (var scope = TordeniaDbConnection.GetNewTransactionScope())
            using (var connection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct))
            {
                int pickList = new PickListProposalToPickListGenerator(connection).GeneratePickList(proposal).Value;
                // Completing commits the pick list before the method returns; without it,
                // disposing the scope rolls the pick list back and the returned entry points at
                // nothing.
                scope.Complete();
                return pickList;
            }
        }

        [Fact]
        public void ProposalSelectionCriteriaAskForTheCustomerFirst()
        {
            var form = OpenMenuForm<TordeniaPickListProposalSelectionCriteriaForm>();

            // Pressing "1" with no customer chosen must be refused.
            m_user.PressButton(form.UniqueID, "1");

            Assert.Equal("Set input parameters first", m_user.Application.StatusBar.LastText);
            // Null means no row at all, so no proposal of any status exists for the customer.
            Assert.Null(Scalar("SELECT 1 FROM \"TORDENIA_PLPH\" WHERE \"CardCode\" = @code"));
        }

        [Fact]
        public void ProposalFormListsTheProposalsLines()
        {
            int proposal = Proposal();

            var form = TordeniaFormFactory.Me.CreateTordeniaPickListProposalForm(null, null, proposal);

            var lines = ClientForm(form).DataSources.DataTables.Item("DT_LINES");
            // One row, for the order's single line.
            Assert.True(lines.Rows.Count == 1, StatusBar);
            Assert.Equal(Code, lines.GetValue("ItemCode", 0));
        }

        [Fact]
        public void ProposalFormListsTheLinesOfAProposalWithAZeroQuantityPerUom()
        {
            int proposal = Proposal();
            using (SboConnection connection = ToolJob.OpenCompany(s_company))
            {
                // Zeroes the quantity per unit of measure on every line of the proposal; the form
                // must still list its one line.
                ToolJob.Run(connection, "UPDATE \"TORDENIA_PLPL\" SET \"QuantityPerUom\" = 0 WHERE \"DocEntry\" = @1", proposal);
            }

            var form = TordeniaFormFactory.Me.CreateTordeniaPickListProposalForm(null, null, proposal);

            var lines = ClientForm(form).DataSources.DataTables.Item("DT_LINES");
            Assert.True(lines.Rows.Count == 1, StatusBar);
        }

        [Fact]
        public void OpenDocumentsReportListsTheOpenProposal()
        {
            int proposal = Proposal();
            string uid = TordeniaFormFactory.Me.CreateTordeniaOpenDocumentsReportForm().UniqueID;

            // Document type: proposals (its grouped info is called first on HANA).
            Assert.True(m_user.SelectValue(uid, "TORDENIA_0004", "2"), StatusBar);
            // Other open proposals in the company may be listed too, so the check scans every row
            // for this proposal's DocEntry instead of counting rows.
            var rows = m_user.Application.Forms.Item(uid).DataSources.DataTables.Item("TORDENIA_03_3");
            Assert.True(Enumerable.Range(0, rows.Rows.Count).Any(i => Convert.ToInt32(rows.GetValue("DocEntry", i)) == proposal), StatusBar);
        }

        [Fact]
        public void GeneratedProposalsMakeAPickListOfTheSelectedProposal()
        {
            int proposal = Proposal();
            // The list holds only the proposal under test.
            var form = TordeniaFormFactory.Me.CreateTordeniaGeneratedPickListProposalForm(null, false, null, new[] { proposal }.ToList());

            Assert.True(((SAPbouiCOM.Matrix)ClientForm(form).Items.Item("GRID_LINES").Specific).RowCount == 1, StatusBar);
            ((SAPbouiCOM.Matrix)ClientForm(form).Items.Item("GRID_LINES").Specific).SelectRow(1, true, false);
            // Matrix rows are 1-based; row 1, the proposal's only row, is selected before
            // generating.
            m_user.PressButton(form.UniqueID, "BTN_GEN_PL");

            // Sums the line quantities of every pick list made from the proposal; 4 is the
            // expected total.
            Assert.True(4d == Convert.ToDouble(Scalar("SELECT SUM(l.\"Quantity\") FROM \"TORDENIA_PLHE\" h JOIN \"TORDENIA_PLLI\" l ON l.\"DocEntry\" = h.\"DocEntry\" " +
                "WHERE h.\"PickListProposalEntry\" = " + proposal) ?? 0d), StatusBar);
        }

        [Fact]
        public void GeneratePickListOnTheOpenSalesOrdersListsTheOrdersThatGotNoProposal()
        {
            // two orders of an item without stock, shown on the open sales orders with "Show undeliverable orders" on
            string item = "X" + Code;
            // Holds the orders' DocEntry keys as strings from GetNewObjectKey, compared below with
            // each grid row's DocEntry converted to a string.
            var orders = new System.Collections.Generic.List<string>();
            using (SboConnection connection = ToolJob.OpenCompany(s_company))
            {
                // A new item with no stock, so neither order can be delivered; Add returns 0 on
                // success.
                var items = (SAPbobsCOM.Items)connection.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oItems);
                items.ItemCode = item;
                Assert.Equal(0, items.Add());
                // Two orders of 3 each on the test warehouse.
                for (int i = 0; i < 2; i++)
                {
                    var order = (SAPbobsCOM.Documents)connection.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oOrders);
                    order.CardCode = Code;
                    order.DocDueDate = DateTime.Today;
                    order.Lines.ItemCode = item;
                    order.Lines.Quantity = 3;
                    order.Lines.WarehouseCode = Code;
                    Assert.Equal(0, order.Add());
                    orders.Add(connection.Company.GetNewObjectKey());
                }
            }
            var showUndeliverable = new TordeniaParameterValue("OSORWSSC.OSO-SUDL", "OSO-SUDL", true, "DEFAULT") { PropertyCode = "OSOCTRL" };
            // Runs a change on the parameter provider in a committed scope, then clears the
            // provider's parameter cache so the form reads the new value; used to add the
            // parameter here and to delete it in finally, which restores the company even when an
            // assertion throws.
            Action<Action<TordeniaParameterValueProvider>> change = action =>
            {
                using (var scope = TordeniaDbConnection.GetNewTransactionScope())
                using (var connection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct))
                {
                    action(new TordeniaParameterValueProvider(connection));
                    scope.Complete();
                }
                TordeniaParameterValueProvider.ClearPropertyParameterValuesByParameterCodeCache();
            };
            change(provider => provider.AddBO(showUndeliverable));
            try
            {
                var form = OpenMenuForm<TordeniaOpenSalesOrderForm>();
                // Choosing the warehouse fills DT_OSO.
                Assert.True(m_user.SelectValue(form.UniqueID, "CMB_WH", Code), StatusBar);
                var list = ClientForm(form).DataSources.DataTables.Item("DT_OSO");
                // Data table rows and grid rows are both 0-based here, so the same index selects
                // the grid row of each matching order.
                for (int row = 0; row < list.Rows.Count; row++)
                    if (orders.Contains(Convert.ToString(list.GetValue("DocEntry", row))))
                        ((SAPbouiCOM.Grid)ClientForm(form).Items.Item("GRID_SO").Specific).Rows.SelectedRows.Add(row);

                m_user.PressButton(form.UniqueID, "BTN_GEN_PL");

                // The report opened by the button is the active form.
                var report = m_user.Application.Forms.ActiveForm;
                Assert.True(report.TypeEx == "TORDENIA_0047", StatusBar);
                var headers = (SAPbouiCOM.Matrix)report.Items.Item("TORDENIA_0002").Specific;
                // Both sides are sorted, so only the set of order keys matters; matrix rows run 1
                // to RowCount.
                Assert.Equal(orders.OrderBy(d => d), Enumerable.Range(1, headers.RowCount).Select(r => ((SAPbouiCOM.EditText)headers.GetCellSpecific("V_0", r)).Value).OrderBy(d => d));
                // the type as its BoObjectTypes name, which the type column describes and the link reads
                Assert.Equal("oOrders", ((SAPbouiCOM.ComboBox)headers.GetCellSpecific("V_2", 1)).Selected?.Value);
            }
            finally
            {
                change(provider => provider.DeleteBO(showUndeliverable));
            }
        }

        [Fact]
        public void PickListFormListsThePickListsLines()
        {
            var form = TordeniaFormFactory.Me.CreateTordeniaPickListForm(null, null, PickList());

            var lines = ClientForm(form).DataSources.DataTables.Item("DT_LINES");
            Assert.True(lines.Rows.Count == 1, StatusBar);
            Assert.Equal(Code, lines.GetValue("ItemCode", 0));
        }

        [Fact]
        public void ProposalManagerSelectionCriteriaOpenTheManagerWithTheCustomersOpenOrder()
        {
            var criteria = OpenMenuForm<TordeniaPicklistProposalManagerSelectionCriteriaForm>();
            // The combo takes the enum member's numeric value as a string.
            Assert.True(m_user.SelectValue(criteria.UniqueID, "TORDENIA_0025", ((int)PicklistProposalManagerOptions.Sales).ToString()));
            Assert.True(m_user.SelectValue(criteria.UniqueID, "TORDENIA_0013", Code));
            // Both choose-from-lists pick the row of the test customer.
            Assert.True(m_user.ChooseFromList(criteria.UniqueID, "TORDENIA_0003", row => (string)row["CardCode"] == Code));
            Assert.True(m_user.ChooseFromList(criteria.UniqueID, "TORDENIA_0007", row => (string)row["CardCode"] == Code));

            m_user.PressButton(criteria.UniqueID, "1");

            var manager = m_user.Application.Forms.ActiveForm;
            // A different active form shows that the manager opened and the criteria were not
            // kept.
            Assert.True(manager.UniqueID != criteria.UniqueID, StatusBar);
            // One row: the customer's open order.
            Assert.Equal(1, manager.DataSources.DataTables.Item("TORDENIA_DT1").Rows.Count);
        }

        [Fact]
        public void BulkChangeSetsTheChosenPriorityOnThePickLists()
        {
            int pickList = PickList();
            // The key collection is set before AddUserForm, so the form has its pick list when it
            // is shown.
            var form = new TordeniaBulkChangePicklistForm(m_addOn, null) { PicklistKeyCollection = new System.Collections.ObjectModel.Collection<int> { pickList } };
            m_addOn.AddUserForm(form);

            var priorities = ((SAPbouiCOM.ComboBox)ClientForm(form).Items.Item("TORDENIA_0002").Specific).ValidValues;
            // ValidValues is 0-based, so Count - 1 is the last priority offered.
            string priority = priorities.Item(priorities.Count - 1).Value;
            Assert.True(m_user.SelectValue(form.UniqueID, "TORDENIA_0002", priority));
            m_user.PressButton(form.UniqueID, "TORDENIA_0003");

            // The stored priority is compared as a string with the combo value chosen.
            Assert.True(priority == Convert.ToString(Scalar("SELECT \"Priority\" FROM \"TORDENIA_PLHE\" WHERE \"DocEntry\" = " + pickList)), StatusBar);
        }
    }
}
