/*
 * Sets up a supplier, an item, a warehouse and a two-line purchase order under one fresh code
 * through the DI API. It then drives the open purchase order lines form in the client: it filters
 * on that supplier, selects both rows, fills EDT_SL and EDT_QYS and presses OK. After the add-on
 * stops, it reads TORDENIA_ASND through a new connection and expects one notice per order line,
 * all in one GroupBy group. The order's key carries from the setup to that final query.
 */
using System;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.SboGui.Utilities;
using Fensanix.Sbo.Logex.AddOn.Forms;
using Fensanix.Tests.AddOnForms;
using Fensanix.Tests.ToolsJobs;
using SAPbouiCOM.Driver;
using Xunit;

namespace Fensanix.Tests.SqlServer
{
    /// <summary>
    /// Galdebex's open purchase order lines (PAR_OPOL, as its plug-in's menu opens it) on the up-to-date company served as
    /// SQL Server, as WaveWorkloadTests: OK makes the notices of the selected lines over the add-on's direct connection,
    /// each add through the transaction notification's output parameters.
    /// </summary>
    [Collection("SboGui")]
    public class OpenPurchaseOrderLinesTests
    {
        [Fact]
        public void Ok_AddsANoticeForEachSelectedLine()
        {
            string company = ToolJob.UpToDateCompany;
            // Six upper-case hex digits make each run's codes unique, so data left by earlier runs
            // on the shared company cannot match; for example, code P1A2B3C gives supplier
            // SP1A2B3C.
            string code = "P" + Guid.NewGuid().ToString("N").Substring(0, 6).ToUpperInvariant(), supplier = "S" + code;
            int order;
            using (SboConnection connection = ToolJob.OpenCompany(company))
            {
                // a warehouse with its storage location code + B, the supplier, the item and its order of two lines
                InterfacingStockImportsTests.AddStructureWarehouse(connection, code, false);
                CustomerJobs.CustomerScriptsTests.CreateViews(connection, typeof(Fensanix.Sbo.Logex.Galdebex.SboCommands).Assembly,
                    "Fensanix.Sbo.Logex.Galdebex.Scripts.Views.", "PAR_OPEN_PURCHASE_ORDER_LINES");
                var partner = (SAPbobsCOM.BusinessPartners)connection.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oBusinessPartners);
                partner.CardCode = supplier;
                partner.CardType = SAPbobsCOM.BoCardTypes.cSupplier;
                Assert.Equal(0, partner.Add());
                var item = (SAPbobsCOM.Items)connection.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oItems);
                item.ItemCode = code;
                Assert.Equal(0, item.Add());
                var purchase = (SAPbobsCOM.Documents)connection.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oPurchaseOrders);
                purchase.CardCode = supplier;
                purchase.DocDueDate = DateTime.Today;
                foreach (double quantity in new[] { 5.0, 3.0 })
                {
                    if (quantity != 5.0)
                        purchase.Lines.Add();
                    purchase.Lines.ItemCode = code;
                    purchase.Lines.Quantity = quantity;
                    purchase.Lines.WarehouseCode = code;
                }
                // Add returns 0 on success; GetNewObjectKey then gives the new order's key, which
                // the final query matches as BaseEntry.
                Assert.Equal(0, purchase.Add());
                order = int.Parse(connection.Company.GetNewObjectKey());
            }

            // The client and the add-on open the same company by its SQL Server connection
            // strings; StopAddOn sits in finally so that a failing step still stops the add-on.
            var user = User.StartClient(SqlServerCompany.UiConnectionString(company));
            var addOn = AddOnFormJobsTests.StartAddOn(user, SqlServerCompany.ConnectionString(company));
            try
            {
                var form = new ParOpenPurchaseOrderLinesForm(addOn, SboApplicationHelper.GetUniqueID(), null);
                addOn.AddUserForm(form);
                string uid = form.UniqueID;
                // Putting the one supplier in both EDT_SUPF and EDT_SUPT limits the filter to this
                // run's order, so matrix rows 1 and 2 are its two lines.
                Assert.True(user.TypeValue(uid, "EDT_SUPF", supplier));
                Assert.True(user.TypeValue(uid, "EDT_SUPT", supplier));
                Assert.True(user.PressButton(uid, "BTNFILTR"));
                var lines = (SAPbouiCOM.Matrix)user.Application.Forms.Item(uid).Items.Item("MTX_OPOL").Specific;
                // Matrix rows count from 1; the third argument true adds row 2 to the selection
                // instead of replacing row 1.
                lines.SelectRow(1, true, true);
                lines.SelectRow(2, true, true);
                Assert.True(user.TypeValue(uid, "EDT_SL", code + "B"));
                Assert.True(user.TypeValue(uid, "EDT_QYS", "RELEASED"));

                // If OK fails, the status bar texts, one per line, become the assertion message.
                Assert.True(user.PressButton(uid, "1"), string.Join("\n", user.Application.StatusBar.Texts));
            }
            finally
            {
                AddOnFormJobsTests.StopAddOn(addOn);
            }
            using (SboConnection connection = ToolJob.OpenCompany(company))
            {
                // Each notice becomes "BaseLine Quantity StorLocCode", joined in BaseLine order,
                // for example "0 5.000000 P1A2B3CB, 1 3.000000 P1A2B3CB"; the count of distinct
                // GroupBy values is 1 only when both notices share one group.
                var notices = ToolJob.Query(connection, "SELECT STRING_AGG(\"BaseLine\" || ' ' || \"Quantity\" || ' ' || \"StorLocCode\", ', ' ORDER BY \"BaseLine\"), COUNT(DISTINCT \"GroupBy\") " +
                    "FROM \"TORDENIA_ASND\" WHERE \"BaseType\" = '22' AND \"BaseEntry\" = " + order);
                Assert.Equal("0 5.000000 " + code + "B, 1 3.000000 " + code + "B", notices.Fields.Item(0).Value);
                Assert.Equal(1, Convert.ToInt32(notices.Fields.Item(1).Value));
            }
        }
    }
}
