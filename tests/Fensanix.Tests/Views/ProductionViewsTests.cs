/*
 * Adds a released production order for one product with a manually issued component (6 planned, 1
 * issued) and a backflushed component. It then reads the proposal manager's production grid
 * filtered on each component in turn. The manual component must give one row, for the product,
 * holding what is left to issue; the backflushed one must give none.
 */
using System;
using System.Collections.Generic;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Sbo.Logex.Data.Generators.PicklistProposalManagerController;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Data.SearchParams;
using SAPbobsCOM;
using Xunit;

namespace Fensanix.Tests.Views
{
    /// <summary>
    /// The pick-list proposal manager's production grid, read through the proposal provider's query on a
    /// released production order added through the DI API.
    /// </summary>
    [Collection("Views")]
    public class ProductionViewsTests
    {
        private readonly ViewsCompany m_company;

        public ProductionViewsTests(ViewsCompany company)
        {
            m_company = company;
            // Each test fails at construction unless the shared company reports RunsEnded.
            Assert.True(company.RunsEnded);
        }

        [Fact]
        public void TheProductionGridListsTheManuallyIssuedComponentsOfReleasedOrdersLeftToPropose()
        {
            using (var connection = m_company.Open())
            {
                string product = ViewsCompany.AddItem(connection, "VWX"), manual = ViewsCompany.AddItem(connection, "VWC"), backflush = ViewsCompany.AddItem(connection, "VWB");
                var order = (IProductionOrders)connection.Company.GetBusinessObject(BoObjectTypes.oProductionOrders);
                order.ItemNo = product;
                order.DueDate = DateTime.Today;
                // The order is added already released, the status the grid's rows come from.
                order.ProductionOrderStatus = BoProductionOrderStatusEnum.boposReleased;
                order.Lines.ItemNo = manual;
                order.Lines.PlannedQuantity = 6;
                // 6 planned less 1 already issued leaves the 5 the grid must show.
                order.Lines.IssuedQuantity = 1;
                order.Lines.Warehouse = "01";
                order.Lines.ProductionOrderIssueType = BoIssueMethod.im_Manual;
                order.Lines.Add();
                order.Lines.ItemNo = backflush;
                order.Lines.PlannedQuantity = 4;
                order.Lines.Warehouse = "01";
                // The backflushed component, which the grid must leave out even with 4 planned and
                // nothing issued.
                order.Lines.ProductionOrderIssueType = BoIssueMethod.im_Backflush;
                Assert.Equal(0, order.Add());

                var provider = new TordeniaPickListProposalProviderBase(connection);
                // Reads the grid with ItemCodeFrom set to one component's code and turns each row
                // into "ObjType ProductCode quantity", in query order.
                Func<string, List<string>> rows = item =>
                {
                    var found = new List<string>();
                    var search = new PicklistProposalManagerParams { DocumentType = PicklistProposalManagerOptions.Production, ItemCodeFrom = item };
                    using (var rs = SboRecordsetHelper.RunQuery(ViewsCompany.Log, provider.GetPicklistProposalManagerQuery(search, PicklistProposalManagerOptions.Production), connection))
                    {
                        for (; !rs.EoF; rs.MoveNext())
                        {
                            // ProductCode is the order's product, not the component searched on.
                            found.Add(rs.GetTypedValue<string>("ObjType") + " " + rs.GetTypedValue<string>("ProductCode") + " " + rs.GetTypedValue<double>("QuantityToPropose"));
                        }
                    }
                    return found;
                };
                // One row carrying the product's code and 6 − 1 = 5.
                Assert.Equal(new[] { "202 " + product + " 5" }, rows(manual));
                Assert.Empty(rows(backflush));
            }
        }
    }
}
