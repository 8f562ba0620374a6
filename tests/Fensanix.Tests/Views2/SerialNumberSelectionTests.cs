// Held out of the build (.txt) until the sales order lines (RDR1) carry the product's fields U_TORDENIA_BATC,
// U_TORDENIA_BAT2, U_TORDENIA_BBDT and U_TORDENIA_QUAN, which the form's line query reads before the serial
// numbers: on an up-to-date company it stops there ("column RDR1.U_TORDENIA_BATC does not exist"). With them
// added to RDR1 the test passes; then rename it to .cs.
using System;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.AddOn.Definitions;
using Fensanix.Sbo.Logex.AddOn.Forms;
using Fensanix.Tests.ToolsJobs;
using SAPbouiCOM.Driver;
using Xunit;

namespace Fensanix.Tests.Views2
{
    /// <summary>
    /// The serial number selection of a sales order line (the sales order form's serial number button: the form
    /// TordeniaSerialNumberLinkToDocumentForm for the line, behind the licence refusal), opened on the UI API
    /// stand-in's client with the up-to-date test company (FENSANIX_COMPANY_DB), as the add-on's form tests do.
    /// Its available serial numbers come from the view TORDENIA_AVAILABLE_SERIAL_NUMBERS_FOR_SALES.
    /// </summary>
    [Collection("SboGui")]
    public class SerialNumberSelectionTests : IDisposable
    {
        private readonly User m_user = Fensanix.Tests.SboGui.TestAddOn.StartClient();
        private readonly SboAddOn m_addOn;

        private sealed class SerialAddOn : SboAddOn
        {
            public SerialAddOn(SAPbouiCOM.Application application) : base("SerialNumberSelection", true, "", application, null) { }
        }

        public SerialNumberSelectionTests()
        {
            ConfigMgr.GI.DontCheckSAPUIConnection = true;
            m_addOn = new SerialAddOn(m_user.Application);
            System.Threading.SynchronizationContext.SetSynchronizationContext(null);
            TordeniaDbConnectionMgr.GI.SetConnectionSource(ToolJob.ConnectionStringOf(Environment.GetEnvironmentVariable("FENSANIX_COMPANY_DB") ?? "SBOTEST"));
        }

        public void Dispose()
        {
            m_addOn.Dispose();
        }

        [Fact]
        public void SalesOrderLineOffersTheFreeSerialNumbersInStock()
        {
            string code = "SNS" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpperInvariant();
            int order;
            using (SboConnection connection = ToolJob.OpenCompany(Environment.GetEnvironmentVariable("FENSANIX_COMPANY_DB") ?? "SBOTEST"))
            {
                var item = (SAPbobsCOM.Items)connection.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oItems);
                item.ItemCode = code;
                item.ItemName = "Serial item";
                Assert.Equal(0, item.Add());
                ToolJob.Run(connection, "UPDATE \"OITM\" SET \"CodeBars\" = @1 WHERE \"ItemCode\" = @2", code + "BC", code);
                var partner = (SAPbobsCOM.BusinessPartners)connection.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oBusinessPartners);
                partner.CardCode = code;
                partner.CardName = "Serial customer";
                Assert.Equal(0, partner.Add());
                order = AddOrder(connection, code);
                int other = AddOrder(connection, code);
                // In stock and free: listed; out of stock, reserved, or linked to the other order's open line: not.
                AddSerial(connection, code, "S1", "Y", "F");
                AddSerial(connection, code, "S2", "N", "F");
                AddSerial(connection, code, "S3", "Y", "R");
                AddSerial(connection, code, "S4", "Y", "F");
                ToolJob.Run(connection, "INSERT INTO \"TORDENIA_SELD\" (\"InternalKey\", \"Canceled\", \"CreateDateTime\", \"Version\", \"SerialKey\", \"BaseType\", \"BaseEntry\", \"BaseLine\", \"LinkStatus\") " +
                    "SELECT \"TORDENIA_SELD_S\".NEXTVAL, 'N', CURRENT_TIMESTAMP, 1, \"InternalKey\", '17', @1, 0, 'N' FROM \"TORDENIA_SENU\" " +
                    "WHERE \"ItemCode\" = @2 AND \"SerialNumber\" = 'S4'", other, code);
            }

            var form = new TordeniaSerialNumberLinkToDocumentForm(m_addOn, Fensanix.Foundation.SboGui.Utilities.SboApplicationHelper.GetUniqueID(), null);
            form.DocEntry = order;
            form.LineNum = 0;
            form.ItemCode = code;
            form.SboWhsCode = "01";
            form.BaseType = TordeniaSerialNumberFormBaseTypes.SalesOrder;
            form.AllowChanges = false;
            m_addOn.AddUserForm(form);

            var serials = m_user.Application.Forms.Item(form.UniqueID).DataSources.DataTables.Item("TORDENIA_DT_01");
            Assert.Equal(1, serials.Rows.Count);
            Assert.Equal("S1", Convert.ToString(serials.GetValue("SerialNumber", 0)));
            Assert.Equal("Serial item", Convert.ToString(serials.GetValue("ItemName", 0)));
            Assert.Equal(code + "BC", Convert.ToString(serials.GetValue("CodeBars", 0)));
        }

        private static int AddOrder(SboConnection connection, string code)
        {
            var order = (SAPbobsCOM.Documents)connection.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oOrders);
            order.CardCode = code;
            order.DocDueDate = DateTime.Today;
            order.Lines.ItemCode = code;
            order.Lines.Quantity = 1;
            order.Lines.Price = 2;
            order.Lines.WarehouseCode = "01";
            Assert.Equal(0, order.Add());
            return int.Parse(connection.Company.GetNewObjectKey());
        }

        private static void AddSerial(SboConnection connection, string code, string serial, string inStock, string status)
        {
            ToolJob.Run(connection, "INSERT INTO \"TORDENIA_SENU\" (\"InternalKey\", \"Canceled\", \"CreateDateTime\", \"Version\", \"SerialNumber\", \"InStock\", \"ItemCode\", \"Status\") " +
                "SELECT \"TORDENIA_SENU_S\".NEXTVAL, 'N', CURRENT_TIMESTAMP, 1, @1, @2, @3, @4 FROM DUMMY", serial, inStock, code, status);
        }
    }
}
