using System;
using System.Linq;
using System.Windows.Forms;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Sbo.Logex.AddOn;
using Fensanix.Sbo.Logex.Data.SearchParams;
using Fensanix.Tests.AddOnForms;
using Fensanix.Tests.Stock;
using Fensanix.Tests.ToolsJobs;
using SAPbouiCOM.Driver;
using Xunit;
using TestAddOn = Fensanix.Tests.SboGui.TestAddOn;

namespace Fensanix.Tests.AddOnForms6
{
    /// <summary>
    /// The add-on's .NET forms that open on threads of their own (a dialog on an STA thread when the company
    /// does not embed .NET forms), opened through the add-on's form factory behind the licence refusal, on
    /// stock received on a warehouse's bins (StockTests.Stocked) of the up-to-date test company
    /// (FENSANIX_COMPANY_DB). Each test ends its form so that its thread ends.
    /// </summary>
    [Collection("SboGui")]
    public class ThreadFormJobsTests : IDisposable
    {
        private readonly User m_user = TestAddOn.StartClient();
        private readonly AddOnFormJobsTests.LocalizedAddOn m_addOn;
        private readonly StockTests m_stock = new StockTests();
        private readonly string m_item;

        public ThreadFormJobsTests()
        {
            using (SboConnection connection = ToolJob.OpenCompany(ToolJob.Company))
            {
                m_stock.Stocked(connection, out m_item);
            }
            m_addOn = AddOnFormJobsTests.StartAddOn(m_user);
        }

        public void Dispose()
        {
            AddOnFormJobsTests.StopAddOn(m_addOn);
        }

        private object Scalar(string sql)
        {
            var rs = (SAPbobsCOM.Recordset)m_user.Application.Company.DataCompany.GetBusinessObject(SAPbobsCOM.BoObjectTypes.BoRecordset);
            rs.DoQuery(sql);
            return rs.RecordCount > 0 ? rs.Fields.Item(0).Value : null;
        }

        private string Status => string.Join(" / ", m_user.Application.StatusBar.Texts) + " " + m_user.Application.StatusBar.LastMessageBoxText;

        /// <summary>Adds through the product's providers as its jobs do: in a transaction the connection takes part in.</summary>
        private static void InTransaction(Action<SboConnection> add)
        {
            using (SboConnection connection = ToolJob.OpenCompany(ToolJob.Company))
            using (var scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                connection.EnlistTransaction(System.Transactions.Transaction.Current);
                add(connection);
                scope.Complete();
            }
        }

        /// <summary>Batch B1 of the item, 3 received on the second bin.</summary>
        private void ReceiveBatch()
        {
            InTransaction(connection =>
            {
                var info = new Fensanix.Sbo.Logex.Data.DataObjects.DocumentInfo { CardCode = "S" + m_stock.LocationA.Substring(2) };
                info.DocumentLines.Add(new Fensanix.Sbo.Logex.Data.DataObjects.DocumentLineInfo { ItemCode = m_item, Quantity = 3, QuantityPerUom = 1, WarehouseCode = m_stock.Warehouse,
                    StorageLocationCode = m_stock.LocationB, QualityStatusCode = "RELEASED", BatchNumber1 = "B1", BestBeforeDate = new DateTime(2027, 3, 31) });
                new Fensanix.Sbo.Logex.Data.Providers.TordeniaPurchaseDeliveryNoteProvider(connection).AddBO(info);
            });
        }

        /// <summary>The inventory report of the item's details, the row of its batch B1 selected.</summary>
        private string ReportWithBatchSelected()
        {
            var parameters = new InventoryReportParams { ItemCodeFrom = m_item, ItemCodeTo = m_item, GroupBy = InventoryReportGroupByParameter.Detail };
            string report = TordeniaFormFactory.Me.CreateTordeniaInventoryReportForm(null, parameters).UniqueID;
            var rows = m_user.Application.Forms.Item(report).DataSources.DataTables.Item("TORDENIA_0003");
            ((SAPbouiCOM.Grid)m_user.Application.Forms.Item(report).Items.Item("TORDENIA_0002").Specific).Rows.SelectedRows.Add(
                Enumerable.Range(0, rows.Rows.Count).Single(i => (rows.GetValue(3, i) as string) == "B1"));
            return report;
        }

        /// <summary>Hands a message to a control's window through its thread's queue, as the window system hands it the user's input.</summary>
        internal static void Post(Control control, int message, int wParam, int lParam)
        {
            var winForms = typeof(Control).Assembly;
            var msg = winForms.GetType("System.Windows.Forms.Msg");
            winForms.GetType("System.Windows.Forms.XplatUI").GetMethod("PostMessage", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic, null,
                new[] { typeof(IntPtr), msg, typeof(IntPtr), typeof(IntPtr) }, null).Invoke(null, new object[] { control.Handle, Enum.ToObject(msg, message), (IntPtr)wParam, (IntPtr)lParam });
            Application.DoEvents();
        }

        /// <summary>The user clicks the middle of a control: the window shown there takes the left button's down and up.</summary>
        internal static void Click(Form form, Control control)
        {
            var screen = control.PointToScreen(new System.Drawing.Point(control.Width / 2, control.Height / 2));
            Control target = form;
            for (Control child; (child = target.GetChildAtPoint(target.PointToClient(screen))) != null; target = child) { }
            var point = target.PointToClient(screen);
            Post(target, 0x201 /* WM_LBUTTONDOWN */, 1, point.X | (point.Y << 16));
            Post(target, 0x202 /* WM_LBUTTONUP */, 0, point.X | (point.Y << 16));
        }

        /// <summary>The control that has the focus, which the user's keys reach.</summary>
        internal static Control Focused(Control root) => root.Focused ? root : root.Controls.Cast<Control>().Select(Focused).FirstOrDefault(c => c != null);

        [Fact]
        public void TheInventoryReportsBatchAttributesChangeTheAttributesOfABatchOfAnItemWithAttributes()
        {
            ReceiveBatch();
            // An item without batch attributes: the report names it and opens nothing.
            Assert.True(m_user.SelectValue(ReportWithBatchSelected(), "TORDENIA_0020", "4"), Status);
            Assert.Contains("NoBatchAttributesFoundForItem", Status);

            // The item's attributes (required) of the types the update tool adds, a text and a date, as the import tool adds them.
            InTransaction(connection =>
            {
                var provider = new Fensanix.Sbo.Logex.Data.Providers.TordeniaItemBatchAttributeProvider(connection);
                foreach (string code in new[] { "COUNTRY_OF_ORIGIN", "MANUFACTURING_DATE" })
                {
                    var attribute = (Fensanix.Sbo.Logex.Data.BusinessObjects.TordeniaItemBatchAttribute)provider.GetNewBO();
                    attribute.ItemCode = m_item;
                    attribute.BatchAttributeCode = code;
                    provider.AddBO(attribute);
                }
            });

            // Change, Batch attributes: the batch's attributes in a .NET form inside a client form, on a thread of its own.
            // The user clicks the text's box and types, clicks the date's picker and steps its date on, and clicks OK.
            m_addOn.SetShouldEmbedDotNetFormsDelegate(() => true);
            Assert.True(m_user.SelectValue(ReportWithBatchSelected(), "TORDENIA_0020", "4"), Status);
            Assert.Equal("TORDENIA_DNC1", m_user.Application.Forms.ActiveForm.TypeEx);
            string[] attributes = null;
            DateTime picked = DateTime.MinValue;
            AddOnFormJobsTests.CloseEmbedded(m_user, m_addOn, m_user.Application.Forms.ActiveForm.UniqueID, form =>
            {
                var grid = (DataGridView)form.Controls.Find("m_dgBatchAttributes", true).Single();
                attributes = grid.Rows.Cast<DataGridViewRow>().Select(r => Convert.ToString(r.Cells["m_colBatchAttribute"].Value)).ToArray();
                // each value's own box over its cell
                Click(form, (Control)grid.Rows[0].Cells["m_colBatchAttributeValueFrom"].Tag);
                foreach (char character in "NL")
                {
                    Post(Focused(form), 0x102 /* WM_CHAR */, character, 0);
                }
                var date = (DateTimePicker)grid.Rows[1].Cells["m_colBatchAttributeValueFrom"].Tag;
                Click(form, date);
                Post(Focused(form), 0x100 /* WM_KEYDOWN */, (int)Keys.Up, 0);
                Post(Focused(form), 0x101 /* WM_KEYUP */, (int)Keys.Up, 0);
                picked = date.Value.Date;
                Click(form, form.Controls.Find("m_btnOk", true).Single());
            });
            Assert.Equal(new[] { "COUNTRY_OF_ORIGIN", "MANUFACTURING_DATE" }, attributes);
            Func<string, object> value = code => Scalar("SELECT \"AttributeValue\" FROM \"TORDENIA_ITBA\" JOIN \"TORDENIA_ITRI\" ON \"TORDENIA_ITRI\".\"InternalKey\" = \"ItriKey\" " +
                "WHERE \"BatchAttributeCode\" = '" + code + "' AND \"ItemCode\" = '" + m_item + "' AND \"BatchNumber\" = 'B1'");
            // the picker took the user's step, and the date picked is saved; so is the text typed
            Assert.NotEqual(DateTime.Today, picked);
            Assert.Equal(new Fensanix.Foundation.Data.Sbo.Providers.TordeniaConvertorProvider().GetConvertor("CONVDTTM").ConvertObjectToString(picked), value("MANUFACTURING_DATE"));
            Assert.Equal("NL", value("COUNTRY_OF_ORIGIN"));
        }

        /// <summary>Each row of a grid of the traceability's documents: type, partner and quantity.</summary>
        private static string[] Rows(Form form, string grid) =>
            ((System.Data.DataTable)((DataGridView)form.Controls.Find(grid, true).Single()).DataSource).Rows.Cast<System.Data.DataRow>()
                .Select(r => r["TransType"] + " " + r["CardCode"] + " " + Convert.ToDouble(r["Quantity"])).ToArray();

        [Fact]
        public void TrackingAndTracingShowsTheReceiptAndDeliveryOfTheItemsBatch()
        {
            ReceiveBatch();
            // 2 of batch B1 delivered to a customer
            InTransaction(connection =>
            {
                var provider = new Fensanix.Sbo.Logex.Data.Providers.TordeniaSalesDeliveryNoteProvider(connection);
                var delivery = new Fensanix.Sbo.Logex.Data.DataObjects.DocumentInfo { CardCode = "C" + m_stock.LocationA.Substring(2) };
                delivery.DocumentLines.Add(new Fensanix.Sbo.Logex.Data.DataObjects.DocumentLineInfo { ItemCode = m_item, Quantity = 2, QuantityPerUom = 1, WarehouseCode = m_stock.Warehouse,
                    StorageLocationCode = m_stock.LocationB, QualityStatusCode = "RELEASED", BatchNumber1 = "B1", BestBeforeDate = new DateTime(2027, 3, 31) });
                using (var note = provider.GetNewBO())
                {
                    Fensanix.Sbo.Logex.Data.Utilities.DocumentInfoHelper.ConvertDocumentInfoToNewBO(delivery, note, provider);
                    provider.AddBO(note);
                }
            });

            // The search's OK: the traceability of the item's batch B1, forwards, in a .NET form inside a client form
            // (its thread of its own).
            m_addOn.SetShouldEmbedDotNetFormsDelegate(() => true);
            TordeniaFormFactory.Me.CreateTordeniaTraceabilityForm(new TraceabilityReportParams { ItemCode = m_item, BatchNumber = "B1", IsBackwards = false,
                ItemGroups = Fensanix.Sbo.Logex.Gui.LogexGuiData.GI.VisibleItemGroups.Keys, SboWarehouses = Fensanix.Sbo.Logex.Gui.LogexGuiData.GI.VisibleSboWarehouses.Keys });
            Assert.Equal("TORDENIA_0075", m_user.Application.Forms.ActiveForm.TypeEx);
            string[] batches = null;
            string[] purchase = null, sales = null;
            AddOnFormJobsTests.CloseEmbedded(m_user, m_addOn, m_user.Application.Forms.ActiveForm.UniqueID, form =>
            {
                // the tree's root: the item, with the batch found under it
                var tree = (TreeView)form.Controls.Find("m_treeView", true).Single();
                var item = tree.Nodes[0].Nodes.Cast<TreeNode>().Single();
                Assert.StartsWith(m_item + " - ", item.Text);
                batches = item.Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();
                // The user selects the batch: its documents of purchase and sales.
                tree.SelectedNode = item.Nodes[0];
                purchase = Rows(form, "m_dgvPurchase");
                sales = Rows(form, "m_dgvSales");
            });
            Assert.StartsWith("B1 (", Assert.Single(batches));
            // the goods receipt PO from the supplier (20) and the delivery to the customer (15)
            Assert.Equal("20 S" + m_stock.LocationA.Substring(2) + " 3", Assert.Single(purchase));
            Assert.Equal("15 C" + m_stock.LocationA.Substring(2) + " -2", Assert.Single(sales));
        }

        [Fact]
        public void TheProductionOverviewListsTheStartedOrderOfAProductionLine()
        {
            // A production line in the warehouse (which the product manages) and a started production order of the item on it.
            string line = "PL" + m_stock.Warehouse.Substring(2);
            InTransaction(connection =>
            {
                var lines = new Fensanix.Sbo.Logex.Data.Providers.TordeniaOseProductionLineProvider(connection);
                using (var element = lines.GetNewBO())
                {
                    element.Code = line;
                    element.Name = "Line " + line;
                    element.ParentCode = m_stock.Warehouse;
                    element.IsActive = true;
                    element.InputLocationCode = m_stock.LocationA;
                    element.OutputLocationCode = m_stock.LocationB;
                    lines.AddBO(element);
                }
            });
            Scalar("UPDATE \"OWHS\" SET \"U_TORDENIA_IMBP\" = 'Y' WHERE \"WhsCode\" = '" + m_stock.Warehouse + "'");
            var company = m_user.Application.Company.DataCompany;
            var component = (SAPbobsCOM.Items)company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oItems);
            component.ItemCode = "P" + m_item;
            component.ItemName = "Part of " + m_item;
            Assert.Equal(0, component.Add());
            var order = (SAPbobsCOM.ProductionOrders)company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oProductionOrders);
            order.ItemNo = m_item;
            order.DueDate = DateTime.Today;
            order.ProductionOrderStatus = SAPbobsCOM.BoProductionOrderStatusEnum.boposReleased;
            order.UserFields.Fields.Item("U_TORDENIA_PLCD").Value = line;
            order.UserFields.Fields.Item("U_TORDENIA_PRST").Value = "S";
            order.Lines.ItemNo = component.ItemCode;
            order.Lines.PlannedQuantity = 4;
            order.Lines.Warehouse = m_stock.Warehouse;
            Assert.Equal(0, order.Add());

            // Its menu: the overview in a .NET form inside a client form, on a thread of its own.
            m_addOn.SetShouldEmbedDotNetFormsDelegate(() => true);
            TordeniaFormFactory.Me.CreateTordeniaProductionOverviewForm();
            string[] shown = null;
            AddOnFormJobsTests.CloseEmbedded(m_user, m_addOn, m_user.Application.Forms.ActiveForm.UniqueID, form =>
            {
                // the line's row as the grid shows it (its cells, which Detail reads too)
                var grid = (DataGridView)form.Controls.Find("m_grdProdLineOverview", true).Single();
                shown = grid.Rows.Cast<DataGridViewRow>().Select(r => new[] { "ProdLineCode", "ItemCode", "ProdOrderDocEntry" }.Select(c => Convert.ToString(r.Cells["m_grdProdLineOverview_" + c].Value)).ToArray())
                    .Single(cells => cells[0] == line);
            });
            Assert.Equal(new[] { line, m_item, company.GetNewObjectKey() }, shown);
        }
    }
}
