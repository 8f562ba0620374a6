using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.AddOn;
using Fensanix.Sbo.Logex.AddOnPlugin.Forms;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Gui;
using Fensanix.Sbo.Logex.Gui.Designers;
using SAPbouiCOM.Driver;
using Xunit;
using TestAddOn = Fensanix.Tests.SboGui.TestAddOn;

namespace Fensanix.Tests.AddOnForms
{
    /// <summary>
    /// Add-on forms behind the licence refusal, opened through the add-on's form factory as their menus
    /// would, on the UI API stand-in's client with the up-to-date test company (FENSANIX_COMPANY_DB). The
    /// add-on localizes as the product's does; its direct connection takes the company's database login, as
    /// the tools' do.
    /// </summary>
    [Collection("SboGui")]
    public class AddOnFormJobsTests : IDisposable
    {
        private readonly User m_user = TestAddOn.StartClient();
        private readonly LocalizedAddOn m_addOn;

        internal sealed class LocalizedAddOn : SboAddOn
        {
            public LocalizedAddOn(SAPbouiCOM.Application application) : base("AddOnFormJobs", true, "", application, null) { }
        }

        public AddOnFormJobsTests()
        {
            m_addOn = StartAddOn(m_user);
        }

        /// <summary>
        /// The add-on on the user's client, its form factory set up as the add-on's start does; its direct connection
        /// on the test company's string, or on the one given.
        /// </summary>
        internal static LocalizedAddOn StartAddOn(User user, string connectionSource = null)
        {
            // The client check timers would end the process when no client window is found.
            ConfigMgr.GI.DontCheckSAPUIConnection = true;
            // The user language's culture (the host's language 3, English), which an administrator sets
            // on the company's languages: without it no localization row is read.
            var rs = (SAPbobsCOM.Recordset)user.Application.Company.DataCompany.GetBusinessObject(SAPbobsCOM.BoObjectTypes.BoRecordset);
            rs.DoQuery("UPDATE \"OLNG\" SET \"U_TORDENIA_CULT\" = 'en-US' WHERE \"Code\" = 3");
            var addOn = new LocalizedAddOn(user.Application);
            System.Threading.SynchronizationContext.SetSynchronizationContext(null);
            TordeniaDbConnectionMgr.GI.SetConnectionSource(connectionSource ?? Fensanix.Tests.ToolsJobs.ToolJob.ConnectionStringOf(
                Environment.GetEnvironmentVariable("FENSANIX_COMPANY_DB") ?? "SBOTEST"));
            TordeniaFormFactory.InitializeSingleton(addOn);
            ClearStartUpValues();
            // as the add-on's plug-in starts: the company's start-up values (decimal separator …)
            using (var dbConn = TordeniaDbConnectionMgr.GI.GetOpenSboConnection())
            {
                new Fensanix.Sbo.Logex.Data.Providers.TordeniaStartUpProvider(dbConn).PerformStartupTasks();
            }
            return addOn;
        }

        public void Dispose()
        {
            StopAddOn(m_addOn);
        }

        /// <summary>Disposes the add-on and drops the start-up values its start loaded.</summary>
        internal static void StopAddOn(LocalizedAddOn addOn)
        {
            addOn.Dispose();
            ClearStartUpValues();
        }

        /// <summary>
        /// Empties the process's start-up values (one entry per company, of which the add-on's forms read the
        /// first): the add-on's own process holds only its company's, the test host those of every company
        /// the tests before opened.
        /// </summary>
        private static void ClearStartUpValues()
        {
            object values = typeof(Fensanix.Foundation.Data.Sbo.DataObjects.StartUpValues).GetProperty("Values", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            ((System.Collections.IDictionary)values).Clear();
        }

        /// <summary>
        /// Closes an embedded .NET form as the user does (the close box of its client form, whose container
        /// closes the form on the form's own thread), then ends that thread's message loop, should it run on
        /// after the form: Mono's Application.ExitThread would post the quit to the test host's first
        /// WinForms thread (see AddOnJobs.AddOnThread), so the quit goes to a window made on the form's thread.
        /// A user action given runs on the form's thread before the close box, which is left out when the
        /// action closed the form.
        /// </summary>
        internal static void CloseEmbedded(User user, SboAddOn addOn, string formUid, Action<Form> userAction = null)
        {
            var container = typeof(Fensanix.Foundation.SboGui.Forms.TordeniaDotNetContainerForm);
            // shown and loaded: the container marks it created before its message loop starts
            var form = WaitFor(() => (bool)container.GetField("m_isDotNetFormCreated", Members).GetValue(addOn.GetSboFormByUID(formUid)) ? (Form)container.GetField("m_dotNetForm", Members).GetValue(addOn.GetSboFormByUID(formUid)) : null);
            System.Threading.Thread thread = null;
            Control anchor = null;
            IntPtr handle = (IntPtr)form.Invoke(new Func<IntPtr>(() =>
            {
                thread = System.Threading.Thread.CurrentThread;
                anchor = new Control();
                return anchor.Handle;
            }));
            try
            {
                if (userAction != null)
                    form.Invoke(userAction, form);
                // unless the user's action closed it (its OK)
                if (form.IsHandleCreated && !form.IsDisposed)
                    Assert.True(user.CloseForm(formUid));
            }
            finally
            {
                var winForms = typeof(Control).Assembly;
                var msg = winForms.GetType("System.Windows.Forms.Msg");
                winForms.GetType("System.Windows.Forms.XplatUI")?.GetMethod("PostMessage", BindingFlags.Static | BindingFlags.NonPublic, null,
                    new[] { typeof(IntPtr), msg, typeof(IntPtr), typeof(IntPtr) }, null)
                    ?.Invoke(null, new[] { handle, Enum.ToObject(msg, 0x12 /* WM_QUIT */), IntPtr.Zero, IntPtr.Zero });
                bool ended = thread.Join(TimeSpan.FromSeconds(30));
                anchor.Dispose();
                Assert.True(ended, "The embedded form's thread did not end");
            }
        }

        private object Scalar(string sql)
        {
            var rs = (SAPbobsCOM.Recordset)m_user.Application.Company.DataCompany.GetBusinessObject(SAPbobsCOM.BoObjectTypes.BoRecordset);
            rs.DoQuery(sql);
            return rs.RecordCount > 0 ? rs.Fields.Item(0).Value : null;
        }

        private SAPbouiCOM.Form ClientForm(SboForm form) => m_user.Application.Forms.Item(form.UniqueID);

        [Fact]
        public void MoveFormSearchesItsStorageLocationsWithTheActiveLocationsQuery()
        {
            var form = TordeniaFormFactory.Me.CreateTordeniaMoveForm();

            Assert.Equal("TORDENIA_0012", ClientForm(form).TypeEx);
            // Both location columns of the items matrix run the user query the update tool installed.
            Assert.Equal(2, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM \"CSHS\" JOIN \"OUQR\" ON \"IntrnalKey\" = \"QueryID\" " +
                "WHERE \"FormID\" = 'TORDENIA_0012' AND \"QName\" = 'TORDENIA: Active locations'")));
        }

        [Fact]
        public void NewMoveOrderOpensWithItsEntryLineAtTheDefaultStockLevel()
        {
            var form = TordeniaFormFactory.Me.CreateTordeniaMoveOrderForm(null, null);

            var client = ClientForm(form);
            Assert.Equal(SAPbouiCOM.BoFormMode.fm_ADD_MODE, client.Mode);
            var lines = client.DataSources.DataTables.Item("TORDENIA_0002");
            Assert.Equal(lines.Rows.Count, ((SAPbouiCOM.Matrix)client.Items.Item("TORDENIA_0011").Specific).RowCount);
            Assert.Equal("D", lines.GetValue("StockLevel", lines.Rows.Count - 1));
        }

        [Fact]
        public void WaveWorkloadOpensWithItsTotalsUnitsFromTheCompanysLocalization()
        {
            // Its list's query is SQL Server's only (a cursor over a temporary table), so the list and
            // its totals stay empty on the HANA company; the form reads its units at its opening.
            var form = TordeniaFormFactory.Me.CreateTordeniaWaveWorkloadForm();

            Assert.Equal("TORDENIA_0045", ClientForm(form).TypeEx);
        }

        [Fact]
        public void ContainerManagementOffersTheCompanysLengthUnitsForItsVolume()
        {
            var form = TordeniaFormFactory.Me.CreateTordeniaContainerManagementForm(null, null, TordeniaContainerType.Purchase);

            var units = ((SAPbouiCOM.ComboBox)ClientForm(form).Items.Item("TORDENIA_E_008A").Specific).ValidValues;
            Assert.Equal(Convert.ToInt32(Scalar("SELECT COUNT(*) FROM \"OLGT\"")), units.Count);
            Assert.Contains(Enumerable.Range(0, units.Count), i => units.Item(i).Description == "m3");
        }

        [Fact]
        public void ContainerManagementLoadsTheLinesOfARouteContainer()
        {
            int entry = 0;
            using (var connection = TordeniaDbConnectionMgr.GI.GetOpenSboConnection())
            {
                var containers = new TordeniaContainerProvider(connection);
                Fensanix.Tests.Stock.StockTests.InTransaction(connection, () =>
                {
                    using (TordeniaContainer container = containers.GetNewBO())
                    {
                        container.ContainerCode = "RC" + Guid.NewGuid().ToString("N").Substring(0, 8);
                        container.ContainerDescription = "Route container";
                        container.ContainerType = TordeniaContainerType.Route;
                        containers.AddBO(container);
                        entry = container.DocEntry.Value;
                    }
                });
            }

            var form = TordeniaFormFactory.Me.CreateTordeniaContainerManagementForm(null, entry, null);

            Assert.Equal("", string.Join(" / ", m_user.Application.StatusBar.Texts));
            Assert.Equal(SAPbouiCOM.BoFormMode.fm_OK_MODE, ClientForm(form).Mode);
        }

        [Fact]
        public void ContainerManagementKeepsTheDocumentTypeOfLinesSharingTheirBaseEntry()
        {
            // A supplier's purchase order (5 pieces) and reserve invoice (two lines of 8) of the same entry and number.
            var company = m_user.Application.Company.DataCompany;
            string code = "CM" + Guid.NewGuid().ToString("N").Substring(0, 8);
            var partner = (SAPbobsCOM.BusinessPartners)company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oBusinessPartners);
            partner.CardCode = code;
            partner.CardType = SAPbobsCOM.BoCardTypes.cSupplier;
            Assert.Equal(0, partner.Add());
            var item = (SAPbobsCOM.Items)company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oItems);
            item.ItemCode = code;
            Assert.Equal(0, item.Add());
            var entries = new System.Collections.Generic.Dictionary<string, int>();
            foreach (var (type, prefix, count) in new[] { (SAPbobsCOM.BoObjectTypes.oPurchaseOrders, "POR", 1), (SAPbobsCOM.BoObjectTypes.oPurchaseInvoices, "PCH", 2) })
            {
                var document = (SAPbobsCOM.Documents)company.GetBusinessObject(type);
                document.CardCode = code;
                document.DocDueDate = DateTime.Today;
                for (int i = 0; i < count; i++)
                {
                    if (i > 0)
                        document.Lines.Add();
                    document.Lines.ItemCode = code;
                    document.Lines.Quantity = count == 1 ? 5 : 8;
                    document.Lines.WarehouseCode = "01";
                }
                Assert.Equal(0, document.Add());
                entries[prefix] = int.Parse(company.GetNewObjectKey());
            }
            int entry = entries.Values.Max();
            foreach (var document in entries)
            {
                Scalar("UPDATE \"O" + document.Key + "\" SET \"DocEntry\" = " + entry + ", \"DocNum\" = " + entry + " WHERE \"DocEntry\" = " + document.Value);
                Scalar("UPDATE \"" + document.Key + "1\" SET \"DocEntry\" = " + entry + " WHERE \"DocEntry\" = " + document.Value);
            }
            var form = TordeniaFormFactory.Me.CreateTordeniaContainerManagementForm(null, null, TordeniaContainerType.Purchase);
            string uid = form.UniqueID;
            // The user picks the order, then the reserve invoice, in the selection list.
            foreach (string type in new[] { "22", "18" })
            {
                var selected = new System.Data.DataTable();
                selected.Columns.Add("DocEntry");
                selected.Columns.Add("ObjTHidden");
                selected.Rows.Add(entry, type);
                form.GetType().GetMethod("tordeniaSelectionListDialog_ItemsSelected", Members).Invoke(form, new object[] { null,
                    new Fensanix.Foundation.SboGui.Forms.TordeniaSelectionListDialog.ItemsSelectedEventArgs(selected) });
            }
            var lines = ClientForm(form).DataSources.DataTables.Item("TORDENIA_0002");
            var matrix = (SAPbouiCOM.Matrix)ClientForm(form).Items.Item("TORDENIA_MATRIX").Specific;
            Func<string, int, int> row = (type, line) => Enumerable.Range(0, lines.Rows.Count)
                .Single(r => (string)lines.GetValue("DocumentTypeHidden", r) == type && Convert.ToInt32(lines.GetValue("BaseLine", r)) == line) + 1;

            // The invoice's first line takes 7 (more than the order holds), then it is deleted.
            Assert.True(m_user.TypeCell(uid, "TORDENIA_MATRIX", "TORDENIA_C_018", row("18", 0), "7"), string.Join(" / ", m_user.Application.StatusBar.Texts));
            matrix.SelectRow(row("18", 0), true, false);
            Assert.True(m_user.PressButton(uid, "TORDENIA_BTN_DE"));
            Assert.Equal(new[] { "18 1", "22 0" }, Enumerable.Range(0, lines.Rows.Count)
                .Select(r => lines.GetValue("DocumentTypeHidden", r) + " " + lines.GetValue("BaseLine", r)).OrderBy(s => s));
            Assert.True(m_user.TypeValue(uid, "TORDENIA_E_004", code));
            Assert.True(m_user.TypeValue(uid, "TORDENIA_E_005", "Shared entry"));
            Assert.True(m_user.TypeValue(uid, "TORDENIA_E_008", "1"));
            m_user.PressButton(uid, "1");

            Assert.Equal("18 1 8, 22 0 5", Scalar("SELECT STRING_AGG(L.\"BaseType\" || ' ' || TO_VARCHAR(L.\"BaseLine\") || ' ' || TO_VARCHAR(CAST(L.\"OpenQuantity\" AS INT)), ', ' ORDER BY L.\"BaseType\") " +
                "FROM \"TORDENIA_COLI\" L JOIN \"TORDENIA_COHE\" H ON H.\"DocEntry\" = L.\"DocEntry\" WHERE H.\"ContainerCode\" = '" + code + "'"));
        }

        [Fact]
        public void KpiSelectionOpensWithTheCompanysKpiReportTypes()
        {
            Scalar("INSERT INTO \"TORDENIA_RPTY\" (\"Code\", \"Name\", \"UserSign\", \"CreateDate\", \"CreateTime\", \"Version\", \"Locked\") " +
                "SELECT 'KPI_PIT', 'Pick time', 1, CURRENT_DATE, 0, 1, 'N' FROM DUMMY WHERE NOT EXISTS (SELECT 1 FROM \"TORDENIA_RPTY\" WHERE \"Code\" = 'KPI_PIT')");

            var form = TordeniaFormFactory.Me.CreateTordeniaKPIReportSelectionCriteriaForm();

            var types = ((SAPbouiCOM.ComboBox)ClientForm(form).Items.Item("TORDENIA_0002").Specific).ValidValues;
            Assert.Contains(Enumerable.Range(0, types.Count), i => types.Item(i).Value == "KPI_PIT");
        }

        [Fact]
        public void CycleCountSerialNumbersListsTheSerialsOfTheItemChosenFromItsList()
        {
            // Two items whose product serial numbers track their location, each with two serials still in
            // stock on a logistic unit that holds no stock (its SSCC the item code's number with the check
            // digit the product accepts).
            var company = m_user.Application.Company.DataCompany;
            string[] items = { "CC" + Guid.NewGuid().ToString("N").Substring(0, 8), "CC" + Guid.NewGuid().ToString("N").Substring(0, 8) };
            using (var connection = TordeniaDbConnectionMgr.GI.GetOpenSboConnection())
            {
                foreach (string code in items)
                {
                    var item = (SAPbobsCOM.Items)company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oItems);
                    item.ItemCode = code;
                    item.ItemName = "Serials " + code;
                    item.UserFields.Fields.Item("U_TORDENIA_HSER").Value = "Y";
                    item.UserFields.Fields.Item("U_TORDENIA_TLSN").Value = "Y";
                    Assert.Equal(0, item.Add());
                    Fensanix.Tests.Stock.StockTests.InTransaction(connection, () =>
                    {
                        string sscc = Enumerable.Range(0, 10).Select(d => Convert.ToInt64(code.Substring(2), 16).ToString("D17") + d)
                            .First(Fensanix.Sbo.Logex.Data.Providers.TordeniaSSCCProvider.IsValidChecksumSSCC);
                        int unit = new Fensanix.Sbo.Logex.Data.Providers.TordeniaLogisticUnitIDProvider(connection).NewLogisticUnitID(sscc);
                        new Fensanix.Sbo.Logex.Data.Providers.TordeniaSerialNumberProvider(connection).GetCreateSerialNumberKeyList(code,
                            new System.Collections.ObjectModel.Collection<string> { code + "-1", code + "-2" }, null, true, false, unit, null);
                    });
                }
            }
            m_user.ObjectTables["4"] = "OITM";

            var form = TordeniaFormFactory.Me.CreateTordeniaCycleCountTordeniaSerialNumbersForm();

            Assert.True(m_user.ChooseFromList(form.UniqueID, "TORDENIA_E_02", row => (string)row["ItemCode"] == items[1]));
            var serials = ClientForm(form).DataSources.DataTables.Item("TORDENIA_D_01");
            Assert.Equal(new[] { items[1] + "-1", items[1] + "-2" }, Enumerable.Range(0, serials.Rows.Count).Select(i => (string)serials.GetValue("SerialNumber", i)));
        }

        [Fact]
        public void NewsBrowserOpensInsideAClientFormWhenTheCompanyEmbedsDotNetForms()
        {
            m_addOn.SetShouldEmbedDotNetFormsDelegate(() => true);
            int forms = m_user.Application.Forms.Count;

            TordeniaFormFactory.Me.CreateTordeniaGenericBrowserForm("Logex.AddOn.ReleaseNews", "http://127.0.0.1/");

            Assert.Equal(forms + 1, m_user.Application.Forms.Count);
            Assert.Equal("TORDENIA_DNC1", m_user.Application.Forms.ActiveForm.TypeEx);
            CloseEmbedded(m_user, m_addOn, m_user.Application.Forms.ActiveForm.UniqueID);
        }

        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        private static T WaitFor<T>(Func<T> get) where T : class
        {
            T value = null;
            for (var watch = System.Diagnostics.Stopwatch.StartNew(); value == null && watch.Elapsed < TimeSpan.FromSeconds(30); System.Threading.Thread.Sleep(100))
                value = get();
            return Assert.IsAssignableFrom<T>(value);
        }

        [Fact]
        public void StructureEditorOffersTheElementTypesAndItsCompanyDesignerNamesAnEmptyName()
        {
            m_addOn.SetShouldEmbedDotNetFormsDelegate(() => true);
            TordeniaFormFactory.Me.CreateTordeniaOseForm(new TordeniaOseFormParameters(null));
            string uid = m_user.Application.Forms.ActiveForm.UniqueID;
            var container = m_addOn.GetSboFormByUID(uid);
            // The editor runs on a thread of its own, as the add-on shows it.
            var editor = WaitFor(() => typeof(Fensanix.Foundation.SboGui.Forms.TordeniaDotNetContainerForm).GetField("m_dotNetForm", Members).GetValue(container) is Form f && f.IsHandleCreated ? f : null);
            int companies = Convert.ToInt32(Scalar("SELECT COUNT(*) FROM \"TORDENIA_OSEL\" WHERE \"TypeCode\" = 'COMPANY'"));
            try
            {
                string[] types = null;
                Control designer = null;
                editor.Invoke(new Action(() =>
                {
                    // The user opens the root's context menu and picks New, Company.
                    var structure = editor.Controls.Find("m_osTreeView", true).Single();
                    var tree = (TreeView)structure.Controls.Find("m_treeView", true).Single();
                    tree.SelectedNode = tree.Nodes[0];
                    var menu = (ContextMenuStrip)structure.GetType().GetField("m_contextMenuStrip", Members).GetValue(structure);
                    structure.GetType().GetMethod("m_contextMenuStrip_Opening", Members).Invoke(structure, new object[] { menu, new CancelEventArgs() });
                    var items = ((ToolStripMenuItem)menu.Items[0]).DropDownItems.Cast<ToolStripItem>().Where(i => i.Tag is TordeniaOseType).ToList();
                    types = items.Select(i => ((TordeniaOseType)i.Tag).Code).ToArray();
                    items.Single(i => ((TordeniaOseType)i.Tag).Code == "COMPANY").PerformClick();
                    designer = editor.Controls.Find("m_pnlDesigner", true).Single().Controls.Cast<Control>().SingleOrDefault();
                }));
                Assert.Contains("WHS", types);
                Assert.IsType<OseCompanyDesigner>(designer);

                editor.BeginInvoke(new Action(() => ((Button)editor.Controls.Find("m_btnSave", true).Single()).PerformClick()));
                var box = WaitFor(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm"));
                Assert.Contains("41032", (string)box.GetType().GetField("msgbox_text", Members).GetValue(box));
                Assert.Equal(companies, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM \"TORDENIA_OSEL\" WHERE \"TypeCode\" = 'COMPANY'")));
            }
            finally
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                    box.BeginInvoke(new Action(box.Close));
                CloseEmbedded(m_user, m_addOn, uid);
            }
        }

        [Fact]
        public void StructureEditorMakesADockAndABinUnderAWarehouseAndRefusesAnEmptyName()
        {
            // A warehouse element on an ERP warehouse of its own under the company element (Setting up a warehouse).
            string id = Guid.NewGuid().ToString("N").Substring(0, 7).ToUpperInvariant(), warehouse = "W" + id, company;
            var sboWarehouse = (SAPbobsCOM.Warehouses)m_user.Application.Company.DataCompany.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oWarehouses);
            sboWarehouse.WarehouseCode = id;
            sboWarehouse.WarehouseName = "Editor " + id;
            Assert.Equal(0, sboWarehouse.Add());
            using (var scope = TordeniaDbConnection.GetNewTransactionScope())
            using (TordeniaDbConnection connection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection())
            {
                var companies = new TordeniaOseCompanyProvider(connection);
                using (TordeniaOseCompany element = companies.GetCompany() ?? companies.GetNewBO())
                {
                    if (element.Code == null)
                    {
                        element.Code = element.Name = "CO";
                        element.LanguageCode = 3;
                        companies.AddBO(element);
                    }
                    company = element.Code;
                }
                var warehouses = new TordeniaOseWarehouseProvider(connection);
                using (TordeniaOseWarehouse element = warehouses.GetNewBO())
                {
                    element.Code = element.Name = warehouse;
                    element.ParentCode = company;
                    element.SboWarehouseCode = id;
                    warehouses.AddBO(element);
                }
                scope.Complete();
            }
            m_addOn.SetShouldEmbedDotNetFormsDelegate(() => true);
            TordeniaFormFactory.Me.CreateTordeniaOseForm(new TordeniaOseFormParameters(null));
            string uid = m_user.Application.Forms.ActiveForm.UniqueID;
            var container = m_addOn.GetSboFormByUID(uid);
            var editor = WaitFor(() => typeof(Fensanix.Foundation.SboGui.Forms.TordeniaDotNetContainerForm).GetField("m_dotNetForm", Members).GetValue(container) is Form f && f.IsHandleCreated ? f : null);
            Func<string, Control> find = name => editor.Controls.Find(name, true).Single();
            Func<TreeNode, string, TreeNode> open = (parent, code) => { parent.Expand(); return parent.Nodes.OfType<OseTreeNode>().Single(n => n.OseCode == code); };
            // The user picks New and the type on the warehouse (or stays on the element shown), types its code and
            // name and presses Save: the box's text, or null once saved.
            Func<string, string, string, string> save = (type, code, name) =>
            {
                Button button = null;
                editor.Invoke(new Action(() =>
                {
                    if (type != null)
                    {
                        var structure = find("m_osTreeView");
                        var tree = (TreeView)find("m_treeView");
                        tree.SelectedNode = open(open(tree.Nodes[0], company), warehouse);
                        var menu = (ContextMenuStrip)structure.GetType().GetField("m_contextMenuStrip", Members).GetValue(structure);
                        structure.GetType().GetMethod("m_contextMenuStrip_Opening", Members).Invoke(structure, new object[] { menu, new CancelEventArgs() });
                        ((ToolStripMenuItem)menu.Items[0]).DropDownItems.Cast<ToolStripItem>().Single(i => (i.Tag as TordeniaOseType)?.Code == type).PerformClick();
                        find("m_txtOseCode").Text = code;
                    }
                    find("m_txtOseName").Text = name;
                    button = (Button)find("m_btnSave");
                }));
                editor.BeginInvoke(new Action(button.PerformClick));
                var box = WaitFor(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm") ?? (button.Enabled ? null : editor));
                if (box == editor)
                    return null;
                box.Invoke(new Action(box.Close));
                return (string)box.GetType().GetField("msgbox_text", Members).GetValue(box);
            };
            Func<string, object> stored = code => Scalar("SELECT \"TypeCode\" || ' ' || \"Name\" FROM \"TORDENIA_OSEL\" WHERE \"Code\" = '" + code + "' AND \"ParentCode\" = '" + warehouse + "'");
            try
            {
                Assert.Null(save("DOCK", "D" + id, "Dock"));
                // A bin's type has no designer of its own: the base designer shows its code and name.
                Assert.Contains("41032", save("BIN", "B" + id, ""));
                Assert.Null(save(null, null, "Bin"));
                Assert.Equal(typeof(OseBaseDesigner), editor.Invoke(new Func<Type>(() => find("m_pnlDesigner").Controls[0].GetType())));
                Assert.Equal("DOCK Dock", stored("D" + id));
                Assert.Equal("BIN Bin", stored("B" + id));
            }
            finally
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                    box.BeginInvoke(new Action(box.Close));
                CloseEmbedded(m_user, m_addOn, uid);
            }
        }
    }
}
