using System;
using System.Linq;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Utilities;
using Fensanix.Sbo.Logex.AddOn;
using Fensanix.Tests.Notification;
using Fensanix.Tests.ToolsJobs;
using SAPbouiCOM.Driver;
using Xunit;
using TestAddOn = Fensanix.Tests.SboGui.TestAddOn;

namespace Fensanix.Tests.AddOnForms4
{
    /// <summary>
    /// The add-on's route forms behind the licence refusal, opened through the add-on's form factory (or as
    /// the add-on opens a form of its menu), on a warehouse with a loading dock and a customer with a ship-to
    /// address (NotificationPickingTests.Setup) of the test company (FENSANIX_COMPANY_DB).
    /// </summary>
    [Collection("SboGui")]
    public class RouteFormJobsTests : IDisposable
    {
        private static readonly string s_company = Environment.GetEnvironmentVariable("FENSANIX_COMPANY_DB") ?? "SBOTEST";
        private readonly User m_user = TestAddOn.StartClient();
        private readonly SboAddOn m_addOn;
        private readonly NotificationPickingTests m_stock = new NotificationPickingTests();

        public RouteFormJobsTests()
        {
            using (SboConnection connection = ToolJob.OpenCompany(s_company))
            {
                m_stock.Setup(connection);
            }
            m_addOn = Fensanix.Tests.AddOnForms.AddOnFormJobsTests.StartAddOn(m_user);
            // The user's warehouses as a new add-on session reads them (the GUI keeps them once read),
            // with the warehouse made above.
            typeof(Fensanix.Sbo.Logex.Gui.LogexGuiData).GetField("m_visibleSboWarehouses", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .SetValue(Fensanix.Sbo.Logex.Gui.LogexGuiData.GI, null);
            m_user.ObjectTables["2"] = "OCRD";
        }

        public void Dispose()
        {
            m_addOn.Dispose();
        }

        private object Scalar(string sql)
        {
            var rs = (SAPbobsCOM.Recordset)m_user.Application.Company.DataCompany.GetBusinessObject(SAPbobsCOM.BoObjectTypes.BoRecordset);
            rs.DoQuery(sql);
            return rs.RecordCount > 0 ? rs.Fields.Item(0).Value : null;
        }

        private string Status => string.Join(" / ", m_user.Application.StatusBar.Texts);

        [Fact]
        public void RoutePlanningPutsAWarehouseWithoutALoadingDockBackOnTheEmptyEntry()
        {
            string code = "RND" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpperInvariant();
            using (SboConnection connection = ToolJob.OpenCompany(s_company))
            {
                RobotTasksJobTests.AddWarehouse(connection, code, code + "L");
            }
            var criteria = new Fensanix.Sbo.Logex.AddOn.Forms.TordeniaRouteDetailSelectionCriteriaForm(m_addOn, SboApplicationHelper.GetUniqueID(), null);
            m_addOn.AddUserForm(criteria);

            Assert.True(m_user.SelectValue(criteria.UniqueID, "TORDENIA_0007", code), Status);

            Assert.Equal("", ((SAPbouiCOM.ComboBox)m_user.Application.Forms.Item(criteria.UniqueID).Items.Item("TORDENIA_0007").Specific).Value);
            Assert.Contains("No loading dock found.", Status);
        }

        [Fact]
        public void DeletingARouteTemplatesClientWithNoRowSelectedAsksForARow()
        {
            string uid = TordeniaFormFactory.Me.CreateTordeniaRouteTemplateForm(null).UniqueID;
            m_user.ActivateForm(uid);
            m_user.ClickMenu("1282");
            string code = "RTD" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpperInvariant();
            Assert.True(m_user.TypeKeys(uid, "TORDENIA_0004", code), Status);
            Assert.True(m_user.TypeKeys(uid, "TORDENIA_0006", "Route " + code), Status);

            Assert.True(m_user.PressButton(uid, "TORDENIA_0019"), Status);

            Assert.True(m_user.Application.StatusBar.LastMessageBoxText != null, Status);
        }

        [Fact]
        public void ARouteTemplateIsSavedAndTheRoutePlannedFromItTakesTheCustomersOrderToAPickList()
        {
            string code = m_stock.m_code;
            var template = TordeniaFormFactory.Me.CreateTordeniaRouteTemplateForm(null);
            string uid = template.UniqueID;
            m_user.ActivateForm(uid);
            m_user.ClickMenu("1282");
            Assert.True(m_user.TypeKeys(uid, "TORDENIA_0004", code), Status);
            Assert.True(m_user.TypeKeys(uid, "TORDENIA_0006", "Route " + code), Status);
            Assert.True(m_user.SelectValue(uid, "TORDENIA_0029", "D" + code), Status);
            Assert.True(m_user.PressButton(uid, "TORDENIA_0018"), Status);
            Assert.True(m_user.ClickCell(uid, "TORDENIA_0002", "TORDENIA_0009", 1), Status);
            Assert.True(m_user.ChooseFromList(uid, "TORDENIA_0002", row => (string)row["CardCode"] == code, "TORDENIA_0009", 1), Status);
            Assert.True(m_user.PressButton(uid, "1"), Status);
            Assert.Equal("SHIP", Scalar("SELECT l.\"ShipToCode\" FROM \"TORDENIA_RTTL\" l WHERE l.\"CardCode\" = '" + code + "'"));

            // Route planning's selection criteria, as its menu (TORDENIA_0020) opens them: without a
            // warehouse they ask for the input; with the template and warehouse they plan today's
            // route and open it in the route detail.
            var criteria = new Fensanix.Sbo.Logex.AddOn.Forms.TordeniaRouteDetailSelectionCriteriaForm(m_addOn, SboApplicationHelper.GetUniqueID(), null);
            m_addOn.AddUserForm(criteria);
            uid = criteria.UniqueID;
            Assert.True(m_user.TypeValue(uid, "TORDENIA_0003", DateTime.Today.ToString("yyyyMMdd")), Status);
            Assert.True(m_user.SelectValue(uid, "TORDENIA_0005", code), Status);
            Assert.False(m_user.PressButton(uid, "1"));
            Assert.Contains("Set input parameters first", Status);
            Assert.True(m_user.SelectValue(uid, "TORDENIA_0007", code), Status);
            Assert.True(m_user.PressButton(uid, "1"), Status);
            object route = Scalar("SELECT \"DocEntry\" FROM \"TORDENIA_RTHE\" WHERE \"TemplateCode\" = '" + code + "'");
            Assert.NotNull(route);
            var detail = m_user.Application.Forms.ActiveForm;
            Assert.Equal("TORDENIA_0004", detail.TypeEx);
            Assert.Equal(route.ToString(), ((SAPbouiCOM.EditText)detail.Items.Item("TORDENIA_0029").Specific).Value);
            Assert.Equal(code, ((SAPbouiCOM.EditText)detail.Items.Item("TORDENIA_0023").Specific).Value);

            // The route detail opens in view mode; choosing its loading dock makes it an update, which
            // keeps the description typed on it.
            Assert.True(m_user.TypeValue(detail.UniqueID, "TORDENIA_0032", "Morning tour"), Status);
            Assert.True(m_user.SelectValue(detail.UniqueID, "TORDENIA_0018", "D" + code), Status);
            Assert.True(m_user.PressButton(detail.UniqueID, "1"), Status);
            Assert.Equal("Morning tour", Scalar("SELECT \"Description\" FROM \"TORDENIA_RTHE\" WHERE \"DocEntry\" = " + route));

            // The customer's open order (4 pieces) added to the route by choosing the customer: its proposal
            // becomes the stop's; a double click on the stop shows its lines in the customer details.
            using (SboConnection connection = ToolJob.OpenCompany(s_company))
            {
                m_stock.Order(connection);
            }
            Assert.True(m_user.ChooseFromList(detail.UniqueID, "TORDENIA_0014", row => (string)row["CardCode"] == code), Status);
            Assert.Equal(4d, Convert.ToDouble(Scalar("SELECT SUM(l.\"Quantity\") FROM \"TORDENIA_PLPH\" h INNER JOIN \"TORDENIA_PLPL\" l ON l.\"DocEntry\" = h.\"DocEntry\" " +
                "WHERE h.\"RouteLineDocEntry\" = " + route)));
            Assert.True(m_user.ClickCell(detail.UniqueID, "TORDENIA_0006", "TORDENIA_0007", 1, doubleClick: true), Status);
            var details = m_user.Application.Forms.ActiveForm;
            Assert.Equal("TORDENIA_0005", details.TypeEx);
            var lines = (SAPbouiCOM.Matrix)details.Items.Item("TORDENIA_0013").Specific;
            Assert.Equal(1, lines.RowCount);
            Assert.Equal(code, ((SAPbouiCOM.EditText)lines.GetCellSpecific("TORDENIA_0015", 1)).Value);

            // Generate pick list makes the pick list of the route's proposal.
            Assert.True(m_user.PressButton(detail.UniqueID, "TORDENIA_0012"), Status);
            Assert.Equal(4d, Convert.ToDouble(Scalar("SELECT SUM(l.\"Quantity\") FROM \"TORDENIA_PLHE\" h INNER JOIN \"TORDENIA_PLLI\" l ON l.\"DocEntry\" = h.\"DocEntry\" " +
                "INNER JOIN \"TORDENIA_PLPH\" p ON p.\"DocEntry\" = h.\"PickListProposalEntry\" WHERE p.\"RouteLineDocEntry\" = " + route)));
        }
    }
}
