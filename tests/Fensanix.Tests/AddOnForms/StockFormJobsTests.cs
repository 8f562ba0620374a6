using System;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.AddOn;
using Fensanix.Tests.Stock;
using Fensanix.Tests.ToolsJobs;
using SAPbouiCOM.Driver;
using Xunit;
using TestAddOn = Fensanix.Tests.SboGui.TestAddOn;

namespace Fensanix.Tests.AddOnForms
{
    /// <summary>
    /// The add-on's stock forms behind the licence refusal, opened through the add-on's form factory as
    /// AddOnFormJobsTests opens them, each run to its main action on stock received on a warehouse's bins
    /// (StockTests.Stocked: 12 on the first bin, 5 on the second) of the test company (FENSANIX_COMPANY_DB).
    /// </summary>
    [Collection("SboGui")]
    public class StockFormJobsTests : IDisposable
    {
        private readonly User m_user = TestAddOn.StartClient();
        private readonly AddOnFormJobsTests.LocalizedAddOn m_addOn;
        private readonly StockTests m_stock = new StockTests();
        private readonly string m_item;

        public StockFormJobsTests()
        {
            using (SboConnection connection = ToolJob.OpenCompany(ToolJob.Company))
            {
                m_stock.Stocked(connection, out m_item);
            }
            m_addOn = AddOnFormJobsTests.StartAddOn(m_user);
            m_user.ObjectTables["4"] = "OITM";
        }

        public void Dispose()
        {
            m_addOn.Dispose();
        }

        private double Stock(string location)
        {
            using (SboConnection connection = ToolJob.OpenCompany(ToolJob.Company))
            {
                return StockTests.Stock(connection, m_item, location);
            }
        }

        [Fact]
        public void TheMoveFormMovesStockFromOneBinToAnother()
        {
            var form = TordeniaFormFactory.Me.CreateTordeniaMoveForm();
            string uid = form.UniqueID, matrix = "TORDENIA_0011";

            m_user.ActivateForm(uid);
            m_user.ClickMenu("1282");
            Assert.True(m_user.ChooseFromList(uid, matrix, row => (string)row["ItemCode"] == m_item, "TORDENIA_0013", 1));
            Assert.True(m_user.TypeCell(uid, matrix, "TORDENIA_0015", 1, "4"));
            Assert.True(m_user.TypeCell(uid, matrix, "TORDENIA_0019", 1, m_stock.LocationA));
            Assert.True(m_user.TypeCell(uid, matrix, "TORDENIA_0022", 1, m_stock.LocationB));
            Assert.True(m_user.PressButton(uid, "1"));

            Assert.Equal(8.0, Stock(m_stock.LocationA));
            Assert.Equal(9.0, Stock(m_stock.LocationB));
        }
    }
}
