using System;
using System.Linq;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Utilities;
using Fensanix.Sbo.Logex.AddOn;
using Fensanix.Sbo.Logex.AddOn.Forms;
using Fensanix.Sbo.Logex.Data.Generators.OpenDocumentsScreenController;
using Fensanix.Tests.Notification;
using Fensanix.Tests.ToolsJobs;
using SAPbouiCOM.Driver;
using Xunit;
using TestAddOn = Fensanix.Tests.SboGui.TestAddOn;

namespace Fensanix.Tests.AddOnForms2
{
    /// <summary>
    /// The add-on's extensions of the ERP sales and purchase documents, behind the licence refusal: the
    /// client opens its document form from its XML, and the extension is attached to it as the add-on attaches
    /// a registered form at the form's load (its licence check passed over). Test company: FENSANIX_COMPANY_DB.
    /// </summary>
    [Collection("SboGui")]
    public class SalesDocumentFormJobsTests : IDisposable
    {
        private static readonly string s_company = Environment.GetEnvironmentVariable("FENSANIX_COMPANY_DB") ?? "SBOTEST";
        private readonly User m_user = TestAddOn.StartClient();
        private readonly SboAddOn m_addOn;

        public SalesDocumentFormJobsTests()
        {
            m_addOn = Fensanix.Tests.AddOnForms.AddOnFormJobsTests.StartAddOn(m_user);
        }

        public void Dispose()
        {
            m_addOn.Dispose();
        }

        /// <summary>
        /// An ERP document form as the client shows it: header (business partner 4, reference 14, currency
        /// 70, copy from/to, the correction documents' second lines matrix 130000331), lines 38 (item 1, quantity 11, warehouse 24,
        /// open quantity 32, row status 40, the product's user fields free stock and sales quality status)
        /// and its tables.
        /// </summary>
        internal static string DocumentXml(string formType, string table) =>
            "<Application><forms><action type=\"add\"><form FormType=\"" + formType + "\">" +
            "<datasources><dbdatasources><action type=\"add\"><datasource tablename=\"O" + table + "\"/><datasource tablename=\"" + table + "1\"/></action></dbdatasources></datasources>" +
            "<items><action type=\"add\"><item uid=\"1\" type=\"4\"/><item uid=\"2\" type=\"4\"/><item uid=\"4\" type=\"16\"/><item uid=\"14\" type=\"16\"/>" +
            "<item uid=\"70\" type=\"113\"/><item uid=\"10000330\" type=\"113\"/><item uid=\"10000329\" type=\"113\"/><item uid=\"130000331\" type=\"127\"><specific><columns><action type=\"add\"><column uid=\"0\"/><column uid=\"1\"/><column uid=\"11\"/><column uid=\"14\"/></action></columns></specific></item>" +
            "<item uid=\"38\" type=\"127\" left=\"5\" top=\"100\" width=\"600\" height=\"150\"><specific><columns><action type=\"add\">" +
            "<column uid=\"0\"/><column uid=\"1\"/><column uid=\"11\"/><column uid=\"24\"/><column uid=\"32\"/><column uid=\"40\"/><column uid=\"U_TORDENIA_FREE\"/>" +
            "<column uid=\"U_TORDENIA_SQOP\" type=\"113\"><ValidValues><action type=\"add\"><ValidValue value=\"RELEASED\" description=\"Released\"/></action></ValidValues></column>" +
            "</action></columns></specific></item></action></items></form></action></forms></Application>";

        /// <summary>The client's document form with the add-on's extension attached as at its load.</summary>
        internal static SAPbouiCOM.Form OpenDocument(User user, SboAddOn addOn, Type extension, string table)
        {
            string formType = SboAttributeHelper.GetFormType(extension);
            user.Application.SystemFormXml[formType] = DocumentXml(formType, table);
            var client = user.Application.OpenSystemForm(formType);
            addOn.AddSboForm((SboForm)Activator.CreateInstance(extension, addOn, client.UniqueID, null), false);
            client.Mode = SAPbouiCOM.BoFormMode.fm_ADD_MODE;
            return client;
        }

        [Fact]
        public void SalesDocumentsOpenTheOrdersFreeStockComesFromTheCompanyAndAShippingOpensFromTheOpenDocuments()
        {
            // quote, delivery, invoice, reserve invoice, return, correction invoice and its reversal
            foreach (var (extension, table) in new[] { (typeof(TordeniaSalesQuoteForm), "QUT"), (typeof(TordeniaSalesDeliveryForm), "DLN"),
                (typeof(TordeniaSalesInvoiceForm), "INV"), (typeof(TordeniaSalesReserveInvoiceForm), "INV"), (typeof(TordeniaSalesReturnForm), "RDN"),
                (typeof(TordeniaSalesCorrectionInvoiceForm), "CSI"), (typeof(TordeniaSalesCorrectionInvoiceReversalForm), "CSV") })
            {
                var document = OpenDocument(m_user, m_addOn, extension, table);
                Assert.Same(document, m_user.Application.Forms.ActiveForm);
            }

            // the order of 4 pieces of an item with 10 on stock in its warehouse
            var stock = new NotificationPickingTests();
            using (SboConnection connection = ToolJob.OpenCompany(s_company))
            {
                stock.Setup(connection);
            }
            var order = OpenDocument(m_user, m_addOn, typeof(TordeniaSalesOrderForm), "RDR");
            var lines = (SAPbouiCOM.Matrix)order.Items.Item("38").Specific;
            lines.AddRow();
            ((SAPbouiCOM.EditText)lines.GetCellSpecific("24", 1)).Value = stock.m_code;
            ((SAPbouiCOM.EditText)lines.GetCellSpecific("32", 1)).Value = "4";
            ((SAPbouiCOM.ComboBox)lines.GetCellSpecific("U_TORDENIA_SQOP", 1)).Select("RELEASED", SAPbouiCOM.BoSearchKey.psk_ByValue);
            Assert.True(m_user.TypeCell(order.UniqueID, "38", "1", 1, stock.m_code));
            // a second line of 2.5, its open quantity shown with the company's decimal comma
            lines.AddRow();
            ((SAPbouiCOM.EditText)lines.GetCellSpecific("24", 2)).Value = stock.m_code;
            ((SAPbouiCOM.EditText)lines.GetCellSpecific("32", 2)).Value = "2,5";
            ((SAPbouiCOM.ComboBox)lines.GetCellSpecific("U_TORDENIA_SQOP", 2)).Select("RELEASED", SAPbouiCOM.BoSearchKey.psk_ByValue);
            Assert.True(m_user.TypeCell(order.UniqueID, "38", "1", 2, stock.m_code));

            Assert.True(m_user.PressButton(order.UniqueID, "TORDENIA_B_06"), string.Join("\n", m_user.Application.StatusBar.Texts));

            Assert.Equal(10d, Convert.ToDouble(((SAPbouiCOM.EditText)lines.GetCellSpecific("U_TORDENIA_FREE", 1)).Value, System.Globalization.CultureInfo.InvariantCulture));
            Assert.Equal(10d, Convert.ToDouble(((SAPbouiCOM.EditText)lines.GetCellSpecific("U_TORDENIA_FREE", 2)).Value, System.Globalization.CultureInfo.InvariantCulture));

            // The shipping of 4 picked pieces of the customer's order on the loading dock, as closing its pick list
            // leaves it: the open documents report lists it, and its link opens the shipping with its line.
            int shipping;
            using (SboConnection connection = ToolJob.OpenCompany(s_company))
            {
                stock.Order(connection);
                int salesOrder = Convert.ToInt32(ToolJob.Query(connection, "SELECT MAX(\"DocEntry\") FROM \"ORDR\" WHERE \"CardCode\" = '" + stock.m_code + "'").Fields.Item(0).Value);
                shipping = Convert.ToInt32(ToolJob.Query(connection, "SELECT \"TORDENIA_SSHH_S\".NEXTVAL FROM DUMMY").Fields.Item(0).Value);
                ToolJob.Run(connection, "INSERT INTO \"TORDENIA_SSHH\" (\"DocEntry\", \"CreateDateTime\", \"Version\", \"CardCode\") VALUES (@1, CURRENT_TIMESTAMP, 1, @2)", shipping, stock.m_code);
                ToolJob.Run(connection, "INSERT INTO \"TORDENIA_SSHL\" (\"InternalKey\", \"DocEntry\", \"LineNum\", \"Version\", \"BaseType\", \"BaseEntry\", \"BaseLine\", \"ItemCode\", \"Dscription\", " +
                    "\"StorLocCode\", \"QualityStatusCode\", \"Quantity\", \"OpenQty\", \"Uom\", \"QuantityPerUom\", \"Price\") " +
                    "SELECT \"TORDENIA_SSHL_S\".NEXTVAL, @1, 0, 1, '17', @2, 0, @3, 'Shipped item', @4, 'RELEASED', 4, 4, 'pc', 1, 2.5 FROM DUMMY", shipping, salesOrder, stock.m_code, "D" + stock.m_code);
            }
            try
            {
                var report = TordeniaFormFactory.Me.CreateTordeniaOpenDocumentsReportForm();
                Assert.True(m_user.SelectValue(report.UniqueID, "TORDENIA_0004", ((int)OpenDocumentsScreenDocumentType.TordeniaSalesShipping).ToString()));
                var shippings = m_user.Application.Forms.Item(report.UniqueID).DataSources.DataTables.Item("TORDENIA_03_6");
                int listed = Enumerable.Range(0, shippings.Rows.Count).Where(r => Convert.ToInt32(shippings.GetValue("DocEntry", r)) == shipping).DefaultIfEmpty(-1).First();
                Assert.True(listed >= 0, string.Join("\n", m_user.Application.StatusBar.Texts));

                m_user.PressLink(report.UniqueID, "TORDENIA_02_6", "DocEntry", listed);

                var shown = m_user.Application.Forms.ActiveForm;
                Assert.Equal("TORDENIA_0024", shown.TypeEx);
                var shippedLines = shown.DataSources.DataTables.Item("TORDENIA_0001");
                Assert.Equal(1, shippedLines.Rows.Count);
                Assert.Equal(stock.m_code, shippedLines.GetValue("ItemCode", 0));
            }
            finally
            {
                // closed again: the sales-delivery tool delivers every open shipping
                using (SboConnection connection = ToolJob.OpenCompany(s_company))
                {
                    ToolJob.Run(connection, "UPDATE \"TORDENIA_SSHH\" SET \"DocStatus\" = 'C' WHERE \"DocEntry\" = @1", shipping);
                }
            }
        }
    }
}
