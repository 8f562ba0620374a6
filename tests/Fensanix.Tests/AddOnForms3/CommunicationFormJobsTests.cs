using System;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.SboGui;
using Fensanix.Foundation.SboGui.Utilities;
using Fensanix.Sbo.Logex.AddOn.Forms;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Tests.AddOnForms;
using Fensanix.Tests.Stock;
using Fensanix.Tests.ToolsJobs;
using SAPbouiCOM.Driver;
using Xunit;
using TestAddOn = Fensanix.Tests.SboGui.TestAddOn;

namespace Fensanix.Tests.AddOnForms3
{
    /// <summary>
    /// The communication form, through which another add-on asks for a pick-list proposal of a production
    /// order: opened as the add-on opens its registered menu's form, its parameters written into its user
    /// data source and its button pressed as that add-on does, on the up-to-date test company
    /// (FENSANIX_COMPANY_DB).
    /// </summary>
    [Collection("SboGui")]
    public class CommunicationFormJobsTests : IDisposable
    {
        private readonly User m_user = TestAddOn.StartClient();
        private readonly AddOnFormJobsTests.LocalizedAddOn m_addOn;

        public CommunicationFormJobsTests()
        {
            m_addOn = AddOnFormJobsTests.StartAddOn(m_user);
        }

        public void Dispose()
        {
            AddOnFormJobsTests.StopAddOn(m_addOn);
        }

        private string Status => string.Join(" / ", m_user.Application.StatusBar.Texts) + " " + m_user.Application.StatusBar.LastMessageBoxText;

        private object Scalar(string sql)
        {
            var rs = (SAPbobsCOM.Recordset)m_user.Application.Company.DataCompany.GetBusinessObject(SAPbobsCOM.BoObjectTypes.BoRecordset);
            rs.DoQuery(sql);
            return rs.RecordCount > 0 ? rs.Fields.Item(0).Value : null;
        }

        /// <summary>The form of menu TORDENIA_0067 as the add-on makes it; the other add-on writes "entry=||=warehouse=||=line" into UDS_PAR and presses BTN_PLPB.</summary>
        private void Communicate(string parameters)
        {
            var form = (SboForm)Activator.CreateInstance(typeof(TordeniaCommunicationForm), m_addOn, SboApplicationHelper.GetUniqueID(), null);
            m_addOn.AddUserForm(form);
            m_user.Application.Forms.Item(form.UniqueID).DataSources.UserDataSources.Item("UDS_PAR").ValueEx = parameters;
            m_user.PressButton(form.UniqueID, "BTN_PLPB");
        }

        [Fact]
        public void AProductionOrdersComponentOnAnotherWarehouseIsAskedForByATransferRequest()
        {
            // StockTests.Stocked: the item on the warehouse's bins; a line of the warehouse picking to its second bin.
            var stock = new StockTests();
            string item, line;
            using (SboConnection connection = ToolJob.OpenCompany(ToolJob.Company))
            using (var scope = TordeniaDbConnection.GetNewTransactionScope())
            {
                stock.Stocked(connection, out item);
                connection.EnlistTransaction(System.Transactions.Transaction.Current);
                var lines = new TordeniaOseProductionLineProvider(connection);
                using (var element = lines.GetNewBO())
                {
                    element.Code = line = "PL" + stock.Warehouse.Substring(2);
                    element.Name = line;
                    element.ParentCode = stock.Warehouse;
                    element.IsActive = true;
                    element.InputLocationCode = element.OutputLocationCode = stock.LocationB;
                    lines.AddBO(element);
                }
                scope.Complete();
            }
            // A released order of the warehouse whose component is issued from another ERP warehouse.
            var company = m_user.Application.Company.DataCompany;
            var other = (SAPbobsCOM.Warehouses)company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oWarehouses);
            other.WarehouseCode = "SX" + stock.Warehouse.Substring(2);
            other.WarehouseName = other.WarehouseCode;
            Assert.Equal(0, other.Add());
            var product = (SAPbobsCOM.Items)company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oItems);
            product.ItemCode = "F" + item;
            product.ItemName = "Made of " + item;
            Assert.Equal(0, product.Add());
            var order = (SAPbobsCOM.ProductionOrders)company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oProductionOrders);
            order.ItemNo = product.ItemCode;
            order.DueDate = DateTime.Today;
            order.ProductionOrderStatus = SAPbobsCOM.BoProductionOrderStatusEnum.boposReleased;
            order.Lines.ItemNo = item;
            order.Lines.PlannedQuantity = 4;
            order.Lines.Warehouse = other.WarehouseCode;
            Assert.Equal(0, order.Add());
            string entry = company.GetNewObjectKey();
            Scalar("UPDATE \"OWOR\" SET \"Warehouse\" = '" + stock.Warehouse + "' WHERE \"DocEntry\" = " + entry);

            Communicate(entry + "=||=" + stock.Warehouse + "=||=" + line);

            // (The proposals that follow need the process's entry assembly, which the test runner lacks.)
            Assert.True(4.0 == Convert.ToDouble(Scalar("SELECT SUM(\"Quantity\") FROM \"WTQ1\" WHERE \"U_TORDENIA_PRDE\" = " + entry +
                " AND \"ItemCode\" = '" + item + "' AND \"FromWhsCod\" = '" + other.WarehouseCode + "' AND \"WhsCode\" = '" + stock.Warehouse + "'") ?? 0d), Status);
        }

        [Fact]
        public void AnEmptyWarehouseOrProductionLineIsRefused()
        {
            Communicate("1=||==||=L1");
            Assert.Contains("3000356", Status);

            Communicate("1=||=01=||=");
            Assert.Contains("3000357", Status);
        }
    }
}
