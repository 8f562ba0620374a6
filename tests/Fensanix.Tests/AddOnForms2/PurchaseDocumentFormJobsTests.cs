using System;
using System.Linq;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.SboGui;
using Fensanix.Sbo.Logex.AddOn;
using Fensanix.Sbo.Logex.AddOn.Forms;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Tests.Notification;
using Fensanix.Tests.ToolsJobs;
using SAPbouiCOM.Driver;
using Xunit;
using TestAddOn = Fensanix.Tests.SboGui.TestAddOn;

namespace Fensanix.Tests.AddOnForms2
{
    /// <summary>
    /// The add-on's extensions of the ERP purchase documents and its open ASN lines, behind the licence
    /// refusal, on the test company (FENSANIX_COMPANY_DB); the extensions attached as in
    /// <see cref="SalesDocumentFormJobsTests"/>.
    /// </summary>
    [Collection("SboGui")]
    public class PurchaseDocumentFormJobsTests : IDisposable
    {
        private static readonly string s_company = Environment.GetEnvironmentVariable("FENSANIX_COMPANY_DB") ?? "SBOTEST";
        private readonly User m_user = TestAddOn.StartClient();
        private readonly SboAddOn m_addOn;

        public PurchaseDocumentFormJobsTests()
        {
            m_addOn = Fensanix.Tests.AddOnForms.AddOnFormJobsTests.StartAddOn(m_user);
        }

        public void Dispose()
        {
            m_addOn.Dispose();
        }

        [Fact]
        public void PurchaseDocumentsOpenAnOrderOverItsMaximumAsksItsSsccPrintNeedsALayoutAndItsNotifiedLineIsReceived()
        {
            // the company's structure (a warehouse with a bin and stock of an item, which the new order takes) and
            // the item's storage environment, which allows 12
            var stock = new NotificationPickingTests();
            using (SboConnection connection = ToolJob.OpenCompany(s_company))
            {
                stock.Setup(connection);
                ToolJob.Run(connection, "INSERT INTO \"@TORDENIA_SEVE\" (\"Code\", \"Name\", \"U_TORDENIA_MQTY\") VALUES (@1, @1, 12)", stock.m_code);
                ToolJob.Run(connection, "UPDATE \"OITM\" SET \"U_TORDENIA_SEVE\" = @1 WHERE \"ItemCode\" = @1", stock.m_code);
            }

            // delivery, return, correction invoice and its reversal
            foreach (var (extension, table) in new[] { (typeof(TordeniaPurchaseDeliveryForm), "PDN"), (typeof(TordeniaPurchaseReturnForm), "RPD"),
                (typeof(TordeniaPurchaseCorrectionInvoiceForm), "CPI"), (typeof(TordeniaPurchaseCorrectionInvoiceReversalForm), "CPV") })
            {
                Assert.Same(SalesDocumentFormJobsTests.OpenDocument(m_user, m_addOn, extension, table), m_user.Application.Forms.ActiveForm);
            }

            // the supplier's open order of 5 pieces of the item into the warehouse
            var company = m_user.Application.Company.DataCompany;
            var order = (SAPbobsCOM.Documents)company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oPurchaseOrders);
            order.CardCode = "S" + stock.m_code;
            order.DocDueDate = DateTime.Today;
            order.Lines.ItemCode = stock.m_code;
            order.Lines.Quantity = 5;
            order.Lines.WarehouseCode = stock.m_code;
            Assert.Equal(0, order.Add());
            int docEntry = int.Parse(company.GetNewObjectKey());

            // the client shows the order: its record loaded, the data load event before and after
            var form = SalesDocumentFormJobsTests.OpenDocument(m_user, m_addOn, typeof(TordeniaPurchaseOrderForm), "POR");
            Assert.False(form.Items.Item("TORDENIA_B_001").Enabled);
            var conditions = new SAPbouiCOM.Conditions();
            var condition = conditions.Add();
            condition.Alias = "DocEntry";
            condition.Operation = SAPbouiCOM.BoConditionOperation.co_EQUAL;
            condition.CondVal = docEntry.ToString();
            form.DataSources.DBDataSources.Item("OPOR").Query(conditions);
            form.Mode = SAPbouiCOM.BoFormMode.fm_OK_MODE;
            foreach (bool before in new[] { true, false })
                m_user.Application.RaiseFormDataEvent(new SAPbouiCOM.BusinessObjectInfo
                {
                    FormUID = form.UniqueID, FormTypeEx = form.TypeEx, EventType = SAPbouiCOM.BoEventTypes.et_FORM_DATA_LOAD,
                    BeforeAction = before, ActionSuccess = !before, Type = "22"
                });

            Assert.True(m_user.PressButton(form.UniqueID, "TORDENIA_B_001"), string.Join("\n", m_user.Application.StatusBar.Texts));

            var print = m_user.Application.Forms.ActiveForm;
            Assert.NotEqual(form.UniqueID, print.UniqueID);
            Assert.Equal(docEntry.ToString(), ((SAPbouiCOM.EditText)print.Items.Item("TORDENIA_E_001").Specific).Value);

            // A new order of 5 pieces of the item, whose storage environment holds 10 already: the form asks whether to go over the maximum; No cancels the add, Yes lets it go on.
            var newOrder = SalesDocumentFormJobsTests.OpenDocument(m_user, m_addOn, typeof(TordeniaPurchaseOrderForm), "POR");
            // the client's lines source holds the typed line
            var orderLines = newOrder.DataSources.DBDataSources.Item("POR1");
            var none = new SAPbouiCOM.Conditions();
            var noLine = none.Add();
            noLine.Alias = "DocEntry";
            noLine.Operation = SAPbouiCOM.BoConditionOperation.co_EQUAL;
            noLine.CondVal = "-1";
            orderLines.Query(none);
            orderLines.InsertRecord(0);
            orderLines.SetValue("ItemCode", 0, stock.m_code);
            orderLines.SetValue("Quantity", 0, "5");
            int added = 0;
            SAPbouiCOM._IApplicationEvents_FormDataEventEventHandler count = (ref SAPbouiCOM.BusinessObjectInfo info, out bool bubble) =>
            {
                bubble = true;
                if (info.FormUID == newOrder.UniqueID && !info.BeforeAction)
                    added++;
            };
            m_user.Application.FormDataEvent += count;
            try
            {
                m_user.MessageBoxAnswers.Enqueue(2);
                m_user.PressButton(newOrder.UniqueID, "1");
                Assert.Contains("MaximumQuantityExceeded", m_user.Application.StatusBar.LastMessageBoxText);
                Assert.Equal(0, added);
                m_user.MessageBoxAnswers.Enqueue(1);
                m_user.PressButton(newOrder.UniqueID, "1");
                Assert.Equal(1, added);
            }
            finally
            {
                m_user.Application.FormDataEvent -= count;
            }

            // Print without a label layout or printer chosen (the company has no labels): the form's error box
            // (the tree ships no text for its key), and no unit is made.
            Assert.True(m_user.PressButton(print.UniqueID, "TORDENIA_B_01"));
            Assert.Contains("TordeniaPrintSSCCForm.Errors.MainMessage", m_user.Application.StatusBar.LastMessageBoxText);
            var rs = (SAPbobsCOM.Recordset)company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.BoRecordset);
            rs.DoQuery("SELECT COUNT(*) FROM \"TORDENIA_ASND\" WHERE \"BaseEntry\" = " + docEntry);
            Assert.Equal(0, Convert.ToInt32(rs.Fields.Item(0).Value));

            // The supplier's notice of the order line's 5 pieces for the bin in one group (lines without a group go to the
            // handheld's reception flow), stored as the print of SSCCs stores one: the open ASN lines list it, and Receive
            // goods (selected line) receives them on the bin.
            using (var scope = TordeniaDbConnection.GetNewTransactionScope())
            using (var connection = TordeniaDbConnectionMgr.GI.GetOpenDbConnection(TordeniaDbConnectionType.Direct))
            {
                var notices = new TordeniaAdvanceShippingNoticeProvider(connection);
                using (var notice = notices.GetNewBO())
                {
                    notice.BaseType = "22";
                    notice.BaseEntry = docEntry;
                    notice.BaseLine = 0;
                    notice.ItemCode = stock.m_code;
                    notice.InventoryQuantity = 5;
                    notice.QuantityPerUom = 1;
                    notice.Uom = "pc";
                    notice.CardCode = "S" + stock.m_code;
                    notice.StorLocCode = "B" + stock.m_code;
                    notice.GroupBy = docEntry;
                    notices.AddBO(notice);
                }
                scope.Complete();
            }
            ReserveInvoiceFormJobsTests.SsccRange(company);
            var asnLines = m_user.Application.Forms.Item(TordeniaFormFactory.Me.CreateTordeniaOpenASNLinesForm().UniqueID);
            var listed = (SAPbouiCOM.Matrix)asnLines.Items.Item("MTX_LINES").Specific;
            int asnRow = Enumerable.Range(1, listed.RowCount).FirstOrDefault(r => ((SAPbouiCOM.EditText)listed.GetCellSpecific("ItemCode", r)).Value == stock.m_code);
            Assert.True(asnRow > 0, string.Join("\n", m_user.Application.StatusBar.Texts));
            listed.SelectRow(asnRow, true, false);
            m_user.PressButton(asnLines.UniqueID, "BTN_RECGDS");
            // reception runs on a thread of its own: until its last message and events are on again
            var bar = m_user.Application.StatusBar;
            for (var watch = System.Diagnostics.Stopwatch.StartNew(); watch.Elapsed < TimeSpan.FromSeconds(60); System.Threading.Thread.Sleep(200))
            {
                if (bar.Texts.Contains("Receiving Goods started") && !bar.LastText.StartsWith("Receiving Goods ") && m_addOn.EnabledEvents || bar.LastText == "Receiving Goods finished" && m_addOn.EnabledEvents)
                    break;
            }
            rs.DoQuery("SELECT SUM(l.\"Quantity\") FROM \"PDN1\" l WHERE l.\"BaseEntry\" = " + docEntry + " AND l.\"BaseType\" = 22");
            object received = rs.Fields.Item(0).Value;
            Assert.True(5d == Convert.ToDouble(received ?? 0d), string.Join("\n", m_user.Application.StatusBar.Texts));
        }
    }
}
