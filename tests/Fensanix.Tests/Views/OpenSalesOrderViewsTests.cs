using System;
using System.Collections.Generic;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Generators.OpenSalesOrderController;
using Fensanix.Tests.ToolsJobs;
using Xunit;

namespace Fensanix.Tests.Views
{
    /// <summary>
    /// The open sales orders screen's queries as its controllers build them (the one the property OSOCTRL names), on
    /// the up-to-date company of the tools' tests (ToolJob.UpToDateCompany): TORDENIA_OPEN_SALES_ORDERS_WITH_STOCK_NOT_DELIVERED.
    /// </summary>
    [Collection("UpToDateCompanyInterfaces")]
    public class OpenSalesOrderViewsTests
    {
        [Fact]
        public void WithStockController_ListsTheOrdersTheFreeStockCovers()
        {
            // 5 pieces in stock: an order of 3 is listed, one of 8 is not.
            string code = "OSW" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpperInvariant();
            using (SboConnection connection = ToolJob.OpenCompany(ToolJob.UpToDateCompany))
            {
                int[] orders = AddOrders(connection, code, 5, 3, 8);

                var controller = new OpenSalesOrderWithStockController { Connection = connection };
                var rs = ToolJob.Query(connection, controller.GetOpenSalesOrderQuery(new TordeniaDictionary<string, TordeniaParameterValue>(), code));

                Assert.Equal(1, rs.RecordCount);
                Assert.Equal(orders[0], Convert.ToInt32(rs.Fields.Item("DocEntry").Value));
                Assert.Equal(code, Convert.ToString(rs.Fields.Item("CardCode").Value));
            }
        }

        /// <summary>A customer and an item (code), a product warehouse (code) with stock of the item, and an order of each quantity.</summary>
        private static int[] AddOrders(SboConnection connection, string code, double stock, params double[] quantities)
        {
            var partner = (SAPbobsCOM.BusinessPartners)connection.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oBusinessPartners);
            partner.CardCode = code;
            partner.CardName = "Ordering customer";
            Assert.Equal(0, partner.Add());
            string erp = RobotTasksJobTests.AddWarehouse(connection, code, code + "L");
            var item = (SAPbobsCOM.Items)connection.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oItems);
            item.ItemCode = code;
            item.ItemName = "Ordered item";
            Assert.Equal(0, item.Add());
            ToolJob.Run(connection, "INSERT INTO \"TORDENIA_INVT\" (\"InternalKey\", \"ItemCode\", \"StorLocCode\", \"Quantity\", \"QualityStatusCode\", \"Uom\") " +
                "SELECT \"TORDENIA_INVT_S\".NEXTVAL, @1, @2, @3, 'RELEASED', '' FROM DUMMY", code, code + "L", stock);
            var entries = new List<int>();
            foreach (double quantity in quantities)
            {
                var order = (SAPbobsCOM.Documents)connection.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oOrders);
                order.CardCode = code;
                order.DocDueDate = DateTime.Today;
                order.Lines.ItemCode = code;
                order.Lines.Quantity = quantity;
                order.Lines.Price = 2;
                order.Lines.WarehouseCode = erp;
                Assert.Equal(0, order.Add());
                entries.Add(int.Parse(connection.Company.GetNewObjectKey()));
            }
            return entries.ToArray();
        }
    }
}
