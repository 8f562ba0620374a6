using System;
using System.Linq;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.SboGui.Utilities;
using Fensanix.Sbo.Logex.AddOn.Forms;
using Fensanix.Tests.ToolsJobs;
using SAPbouiCOM.Driver;
using Xunit;
using TestAddOn = Fensanix.Tests.SboGui.TestAddOn;

namespace Fensanix.Tests.AddOnForms7
{
    /// <summary>
    /// Galdebex's open purchase order lines form (PAR_OPOL), opened as its plug-in's menu opens it, behind the licence
    /// refusal (the add-on started as the other add-on form tests start it), on the up-to-date test company
    /// (FENSANIX_COMPANY_DB) with Galdebex's view of open purchase order lines. OK, given both, looks for the lines'
    /// earlier notices with unquoted column names, which a HANA company refuses (SQL Server's form): not tried here.
    /// </summary>
    [Collection("SboGui")]
    public class OpenPurchaseOrderLinesFormJobTests : IDisposable
    {
        private static readonly string s_company = Environment.GetEnvironmentVariable("FENSANIX_COMPANY_DB") ?? "SBOTEST";
        private readonly User m_user = TestAddOn.StartClient();
        private readonly AddOnForms.AddOnFormJobsTests.LocalizedAddOn m_addOn;

        public OpenPurchaseOrderLinesFormJobTests()
        {
            m_addOn = AddOnForms.AddOnFormJobsTests.StartAddOn(m_user);
        }

        public void Dispose()
        {
            AddOnForms.AddOnFormJobsTests.StopAddOn(m_addOn);
        }

        [Fact]
        public void FilterListsTheSuppliersOpenLinesAndOkAsksForTheStorageLocationAndTheQualityStatus()
        {
            // a warehouse, the supplier and the item (no storage structure: the form checks only that a location is given);
            // the supplier's order of two lines into the warehouse
            string code = "G" + Guid.NewGuid().ToString("N").Substring(0, 6).ToUpperInvariant(), supplier = "S" + code;
            var company = m_user.Application.Company.DataCompany;
            var warehouse = (SAPbobsCOM.Warehouses)company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oWarehouses);
            warehouse.WarehouseCode = code;
            warehouse.WarehouseName = "Open lines " + code;
            Assert.Equal(0, warehouse.Add());
            var partner = (SAPbobsCOM.BusinessPartners)company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oBusinessPartners);
            partner.CardCode = supplier;
            partner.CardType = SAPbobsCOM.BoCardTypes.cSupplier;
            Assert.Equal(0, partner.Add());
            var item = (SAPbobsCOM.Items)company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oItems);
            item.ItemCode = code;
            Assert.Equal(0, item.Add());
            using (SboConnection connection = ToolJob.OpenCompany(s_company))
            {
                CustomerJobs.CustomerScriptsTests.CreateViews(connection, typeof(Fensanix.Sbo.Logex.Galdebex.SboCommands).Assembly,
                    "Fensanix.Sbo.Logex.Galdebex.Scripts.Views.", "PAR_OPEN_PURCHASE_ORDER_LINES");
            }
            var order = (SAPbobsCOM.Documents)company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oPurchaseOrders);
            order.CardCode = supplier;
            order.DocDueDate = DateTime.Today;
            foreach (double quantity in new[] { 5.0, 3.0 })
            {
                if (quantity != 5.0)
                    order.Lines.Add();
                order.Lines.ItemCode = code;
                order.Lines.Quantity = quantity;
                order.Lines.WarehouseCode = code;
            }
            Assert.Equal(0, order.Add());

            var form = new ParOpenPurchaseOrderLinesForm(m_addOn, SboApplicationHelper.GetUniqueID(), null);
            m_addOn.AddUserForm(form);
            string uid = form.UniqueID;
            Assert.True(m_user.TypeValue(uid, "EDT_SUPF", supplier));
            Assert.True(m_user.TypeValue(uid, "EDT_SUPT", supplier));
            Assert.True(m_user.PressButton(uid, "BTNFILTR"), string.Join("\n", m_user.Application.StatusBar.Texts));

            var client = m_user.Application.Forms.Item(uid);
            var lines = (SAPbouiCOM.Matrix)client.Items.Item("MTX_OPOL").Specific;
            Assert.Equal(new[] { "5", "3" }, Enumerable.Range(1, lines.RowCount).Select(r => ((SAPbouiCOM.EditText)lines.GetCellSpecific("OpenQty", r)).Value));
            // the lines' one warehouse comes into the header, whose storage location then stands for every line
            Assert.Equal(code, ((SAPbouiCOM.EditText)client.Items.Item("EDT_WH").Specific).Value);
            lines.SelectRow(1, true, true);
            lines.SelectRow(2, true, true);

            Assert.False(m_user.PressButton(uid, "1"));
            Assert.Equal("No Storage Location selected", m_user.Application.StatusBar.LastText);
            Assert.True(m_user.TypeValue(uid, "EDT_SL", "B" + code));
            Assert.False(m_user.PressButton(uid, "1"));
            Assert.Equal("No Quality Status selected", m_user.Application.StatusBar.LastText);
        }
    }
}
