/*
 * Checks the stock views through the product's own commands and providers. Each test writes its
 * own rows with keys in the 9100–9300 range into a company from the shared "Views" fixture. It
 * then reads one view and compares the rows, or a few columns, with figures worked out from those
 * rows. Internal reaches SboCommands methods that are not public by reflection, so their SQL can
 * be run directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.Data.Generators.PickListController;
using Fensanix.Sbo.Logex.Data.Generators.StockAllocationScreenController;
using Fensanix.Sbo.Logex.Data.Providers;
using Fensanix.Sbo.Logex.Data.SearchParams;
using Fensanix.Sbo.Logex.Data.ViewObjects;
using SAPbobsCOM;
using Xunit;

namespace Fensanix.Tests.Views
{
    /// <summary>
    /// The stock views the updater makes (Scripts.Views), read through the product's commands and providers
    /// on rows of the test: the item master, the locations closed for picking, the free stock and the
    /// locations to replenish, and the stock allocation screen.
    /// </summary>
    [Collection("Views")]
    public class StockViewsTests
    {
        private readonly ViewsCompany m_company;

        public StockViewsTests(ViewsCompany company)
        {
            m_company = company;
            // Each test fails at construction unless the shared company reports RunsEnded.
            Assert.True(company.RunsEnded);
        }

        private static string Internal(string name, params object[] args)
        {
            // GetMethod finds a static method by name, public or not, and the result is cast to
            // string. A wrong name makes GetMethod return null, so Invoke throws
            // NullReferenceException; two overloads of one name throw AmbiguousMatchException.
            return (string)typeof(SboCommands).GetMethod(name, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).Invoke(null, args);
        }

        [Fact]
        public void AQualityStatusSetOnAManagedItemOnlyCannotBeDeleted()
        {
            using (var connection = m_company.Open())
            {
                string managed = ViewsCompany.AddItem(connection, "VWM"), other = ViewsCompany.AddItem(connection, "VWO");
                // VWQ1 goes on the first item and VWQ2 on the second item, which also gets flag
                // U_TORDENIA_IMBP set to 'N'.
                ViewsCompany.Exec(connection,
                    "INSERT INTO \"TORDENIA_QYST\" (\"Code\", \"Name\", \"UserSign\", \"CreateDate\", \"CreateTime\", \"Version\") VALUES ('VWQ1', 'Q1', 1, CURRENT_DATE, 0, 1)",
                    "INSERT INTO \"TORDENIA_QYST\" (\"Code\", \"Name\", \"UserSign\", \"CreateDate\", \"CreateTime\", \"Version\") VALUES ('VWQ2', 'Q2', 1, CURRENT_DATE, 0, 1)",
                    "UPDATE \"OITM\" SET \"U_TORDENIA_QSCR\" = 'VWQ1' WHERE \"ItemCode\" = '" + managed + "'",
                    "UPDATE \"OITM\" SET \"U_TORDENIA_QSCR\" = 'VWQ2', \"U_TORDENIA_IMBP\" = 'N' WHERE \"ItemCode\" = '" + other + "'");
                var provider = new TordeniaQualityStatusProvider(connection);
                using (var used = provider.GetBO("VWQ1"))
                using (var unused = provider.GetBO("VWQ2"))
                {
                    // IsDeleteBOValid returns the reasons against deletion. There is at least one
                    // for VWQ1, which is set on an item with the flag left as is. There are none
                    // for VWQ2, which is set only on the item with the flag 'N'.
                    Assert.NotEmpty(provider.IsDeleteBOValid(used));
                    Assert.Empty(provider.IsDeleteBOValid(unused));
                }
            }
        }

        [Fact]
        public void MoveLocationsAreClosedForPickingOnceTheStartUpHasCachedThem()
        {
            using (var connection = m_company.Open())
            {
                // The warehouse VWW1 with the locations VW-MOVE and VW-PICK.
                ViewsCompany.AddLocations(connection, "VWW1", "VW-MOVE", "VW-PICK");
                // the first a movable location (the update tool's element type of them)
                ViewsCompany.Exec(connection, "UPDATE \"TORDENIA_OSEL\" SET \"TypeCode\" = '" +
                    new TordeniaOseTypeProvider(connection).GetCodeForBOType(typeof(Fensanix.Sbo.Logex.Data.BusinessObjects.TordeniaOseMovableLocation)).Code + "' WHERE \"Code\" = 'VW-MOVE'");
                // The start-up must fill the cache first; GetDisallowedLocations reads the cached
                // set, so a location changed after this call would not show.
                new TordeniaStartUpProviderBase(connection).CacheDisallowedLocationsForPicking();
                var closed = PickListController.GetDisallowedLocations(connection);
                Assert.Contains("VW-MOVE", closed);
                Assert.DoesNotContain("VW-PICK", closed);
            }
        }

        [Fact]
        public void FreeStockIsTheStockLessWhatIsLockedAtEachLevel()
        {
            using (var connection = m_company.Open())
            {
                string item = ViewsCompany.AddItem(connection, "VWF");
                ViewsCompany.AddLocations(connection, "VWW2", "VW-F1", "VW-F2");
                // 15 in stock: 10 on VW-F1 and 5 on VW-F2.
                ViewsCompany.Exec(connection,
                    "INSERT INTO \"TORDENIA_INVT\" (\"InternalKey\", \"ItemCode\", \"StorLocCode\", \"Quantity\", \"QualityStatusCode\", \"Uom\") VALUES (9101, '" + item + "', 'VW-F1', 10, 'RELEASED', 'pc')",
                    "INSERT INTO \"TORDENIA_INVT\" (\"InternalKey\", \"ItemCode\", \"StorLocCode\", \"Quantity\", \"QualityStatusCode\", \"Uom\") VALUES (9102, '" + item + "', 'VW-F2', 5, 'RELEASED', 'pc')",
                    // 3 locked on the first location's row, 4 on the item in status RELEASED.
                    "INSERT INTO \"TORDENIA_INLD\" (\"InternalKey\", \"CreateDate\", \"CreateTime\", \"Version\", \"ItemCode\", \"Quantity\", \"TordeniaWhsCode\", \"StorLocCode\", \"QualityStatusCode\", \"InvLockLevel\") VALUES (9201, CURRENT_DATE, 0, 1, '" + item + "', 3, 'VWW2', 'VW-F1', 'RELEASED', 'D')",
                    "INSERT INTO \"TORDENIA_INLD\" (\"InternalKey\", \"CreateDate\", \"CreateTime\", \"Version\", \"ItemCode\", \"Quantity\", \"TordeniaWhsCode\", \"QualityStatusCode\", \"InvLockLevel\") VALUES (9202, CURRENT_DATE, 0, 1, '" + item + "', 4, 'VWW2', 'RELEASED', 'Q')");

                // Free stock of the item in VWW2 for VW-F1 in status RELEASED, with the two middle
                // filters null.
                string query = SboCommands.GetFreeStockFromViewForMove(item, "VWW2", "VW-F1", null, null, "RELEASED", connection.DbTool);
                using (var rs = SboRecordsetHelper.RunQuery(ViewsCompany.Log, query, connection))
                {
                    Assert.False(rs.EoF);
                    // The 'D' lock counts only at the detail level: 10 on VW-F1 less 3 gives 7.
                    Assert.Equal(7.0, rs.GetTypedValue<double>("FreeQuantityDetail"));
                    // No lock sits at the logistic unit level, so the 10 on VW-F1 stays whole.
                    Assert.Equal(10.0, rs.GetTypedValue<double>("FreeQuantityLUID"));
                    // The 'Q' lock counts at the item level: 10 + 5 less 4 gives 11, and the 3
                    // locked at detail level is not taken off again.
                    Assert.Equal(11.0, rs.GetTypedValue<double>("FreeQuantityItem"));
                }
            }
        }

        [Fact]
        public void ALocationBelowItsMinimumIsReplenishedUpToItsMaximumAndTheReportShowsTheStockOfEach()
        {
            using (var connection = m_company.Open())
            {
                string item = ViewsCompany.AddItem(connection, "VWR");
                ViewsCompany.AddLocations(connection, "VWW3", "VW-R1", "VW-R2");
                // Both locations have a minimum of 5, a maximum of 20 and a replenish quantity of
                // 4; VW-R1 holds 3, below its minimum, and VW-R2 holds 8.
                ViewsCompany.Exec(connection,
                    "INSERT INTO \"TORDENIA_SLIT\" (\"InternalKey\", \"ParentCode\", \"ItemCode\", \"MinNumberOfItems\", \"MaxNumberOfItems\", \"NumberOfItemsToReplenish\") VALUES (9301, 'VW-R1', '" + item + "', 5, 20, 4)",
                    "INSERT INTO \"TORDENIA_SLIT\" (\"InternalKey\", \"ParentCode\", \"ItemCode\", \"MinNumberOfItems\", \"MaxNumberOfItems\", \"NumberOfItemsToReplenish\") VALUES (9302, 'VW-R2', '" + item + "', 5, 20, 4)",
                    "INSERT INTO \"TORDENIA_INVT\" (\"InternalKey\", \"ItemCode\", \"StorLocCode\", \"Quantity\", \"QualityStatusCode\") VALUES (9301, '" + item + "', 'VW-R1', 3, 'RELEASED')",
                    "INSERT INTO \"TORDENIA_INVT\" (\"InternalKey\", \"ItemCode\", \"StorLocCode\", \"Quantity\", \"QualityStatusCode\") VALUES (9302, '" + item + "', 'VW-R2', 8, 'RELEASED')");

                // Locations to replenish in VWW3, with an empty list as the first argument.
                string sql = Internal("GetQueryGetLocationsToReplenish", new List<string>(), connection.DbTool, "VWW3");
                var rows = new List<string>();
                using (var view = SboRecordsetHelper.RunQuery<TordeniaLocationsToReplenishView>(ViewsCompany.Log, sql, connection))
                {
                    while (!view.EoF)
                    {
                        rows.Add(view.StorLocCode + " " + view.QtyOnStorLoc + " " + view.QtyToReplenish + " " + view.ReplenishQty);
                        view.MoveNext();
                    }
                }
                // Only VW-R1 is below its minimum; it needs 20 − 3 = 17 to reach its maximum, and
                // its replenish quantity 4 is passed through. VW-R2, at 8, is not listed.
                Assert.Equal(new[] { "VW-R1 3 17 4" }, rows);

                // The item-based generator's items: the item over both pick locations of its warehouse.
                using (var rs = SboRecordsetHelper.RunQuery(ViewsCompany.Log, Internal("GetQueryGetItemsToReplenish"), connection))
                {
                    var items = new List<string>();
                    for (; !rs.EoF; rs.MoveNext())
                    {
                        // The query takes no filter and returns every item, so only this item's
                        // rows are kept.
                        if (rs.GetTypedValue<string>("ItemCode") == item)
                        {
                            items.Add(rs.GetTypedValue<string>("TordeniaWhsCode") + " " + rs.GetTypedValue<double>("MaximumQuantityOnPickLocations") + " " +
                                rs.GetTypedValue<double>("QuantityOnPickLocation") + " " + rs.GetTypedValue<double>("EstimatedSalesQuantityByMonth"));
                        }
                    }
                    // The maximum is the sum over both pick locations (20 + 20 = 40), the stock on
                    // them is 3 + 8 = 11, and the estimated monthly sales are 0 for an item with
                    // no sales.
                    Assert.Equal(new[] { "VWW3 40 11 0" }, items);
                }

                // The inventory report's detail rows, from its view: the item's stock per location in ERP warehouse 01.
                var search = new InventoryReportParams { GroupBy = InventoryReportGroupByParameter.Detail, UseViewForDetailQuery = true, IncludePurchaseDeliveryData = false, ItemCodeFrom = item, SboWarehouses = new List<string> { "01" } };
                var report = new List<string>();
                using (var view = new TordeniaInventoryProvider(connection).GetInventoryReport(search))
                {
                    while (!view.EoF)
                    {
                        report.Add(view.StorLocCode + " " + view.Warehouse + " " + view.Quantity + " " + view.QualityStatusCode);
                        view.MoveNext();
                    }
                }
                // Sorted so the comparison does not depend on the order in which the view returns
                // the rows.
                report.Sort();
                // One detail row per location, each with its own stock and status.
                Assert.Equal(new[] { "VW-R1 01 3 RELEASED", "VW-R2 01 8 RELEASED" }, report);

                // Locations by item for the two locations named, with no warehouse argument.
                sql = Internal("GetQueryGetLocationsByItemToReplenish", new List<string> { "VW-R1", "VW-R2" }, connection.DbTool);
                using (var rs = SboRecordsetHelper.RunQuery(ViewsCompany.Log, sql, connection))
                {
                    Assert.Equal(2, rs.RecordCount);
                    // Both locations are returned, and only the first row is checked: it is VW-R1.
                    Assert.Equal("VW-R1", rs.GetTypedValue<string>("StorLocCode"));
                }
            }
        }

        [Fact]
        public void TheStockAllocationScreenShowsPerOrderLineAndPerCustomerWhatIsAllocatedAndWhatIsFree()
        {
            using (var connection = m_company.Open())
            {
                string item = ViewsCompany.AddItem(connection, "VWA");
                var partner = (IBusinessPartners)connection.Company.GetBusinessObject(BoObjectTypes.oBusinessPartners);
                partner.CardCode = "C" + item;
                partner.CardName = "Customer";
                partner.CardType = BoCardTypes.cCustomer;
                Assert.Equal(0, partner.Add());
                var orders = new List<int>();
                // Two orders for the same customer and item, one line each, of 5 and 6, keeping
                // each order's key.
                foreach (int quantity in new[] { 5, 6 })
                {
                    var order = (IDocuments)connection.Company.GetBusinessObject(BoObjectTypes.oOrders);
                    order.CardCode = partner.CardCode;
                    order.DocDueDate = DateTime.Today;
                    order.Lines.ItemCode = item;
                    order.Lines.Quantity = quantity;
                    order.Lines.WarehouseCode = "01";
                    Assert.Equal(0, order.Add());
                    orders.Add(int.Parse(connection.Company.GetNewObjectKey()));
                }
                ViewsCompany.AddLocations(connection, "VWW7", "VW-A1");
                // 10 in stock on VW-A1 of warehouse VWW7.
                ViewsCompany.Exec(connection,
                    "INSERT INTO \"TORDENIA_INVT\" (\"InternalKey\", \"ItemCode\", \"StorLocCode\", \"Quantity\", \"QualityStatusCode\", \"Uom\") VALUES (9131, '" + item + "', 'VW-A1', 10, 'RELEASED', 'pc')",
                    // 4 allocated to the second order's line, 1 locked for no order.
                    "INSERT INTO \"TORDENIA_INLD\" (\"InternalKey\", \"CreateDate\", \"CreateTime\", \"Version\", \"ItemCode\", \"Quantity\", \"TordeniaWhsCode\", \"QualityStatusCode\", \"InvLockLevel\", \"BaseType\", \"BaseEntry\", \"BaseLine\", \"CardCode\") VALUES (9132, CURRENT_DATE, 0, 1, '" + item + "', 4, 'VWW7', 'RELEASED', 'Q', '17', " + orders[1] + ", 0, '" + partner.CardCode + "')",
                    "INSERT INTO \"TORDENIA_INLD\" (\"InternalKey\", \"CreateDate\", \"CreateTime\", \"Version\", \"ItemCode\", \"Quantity\", \"TordeniaWhsCode\", \"QualityStatusCode\", \"InvLockLevel\") VALUES (9133, CURRENT_DATE, 0, 1, '" + item + "', 1, 'VWW7', 'RELEASED', 'Q')");

                // The allocation screen's query comes from the locking detail provider; the rows
                // helper formats each row as "DocEntry CardCode open allocated notAllocated free".
                var locks = new TordeniaInventoryLockingDetailProvider(connection);
                Func<StockAllocationScreenGroupingOptions, List<string>> rows = grouping =>
                {
                    var found = new List<string>();
                    // The item in ERP warehouse 01, with the other three filters null.
                    using (var rs = SboRecordsetHelper.RunQuery(ViewsCompany.Log, locks.GetStockAllocationScreenQuery(grouping, item, "01", null, null, null), connection))
                    {
                        for (; !rs.EoF; rs.MoveNext())
                        {
                            found.Add(rs.GetTypedValue<int>("DocEntry") + " " + rs.GetTypedValue<string>("CardCode") + " " + rs.GetTypedValue<double>("OpenQuantity") + " " +
                                rs.GetTypedValue<double>("AllocatedQuantity") + " " + rs.GetTypedValue<double>("OpenQtyNotAllocated") + " " + rs.GetTypedValue<double>("FreeQuantity"));
                        }
                    }
                    return found;
                };
                // Per order: the first has 5 open, nothing allocated, so 5 not allocated. The
                // second has 6 open and 4 allocated, so 2 not allocated. Free is the same on both,
                // 10 − 4 allocated − 1 locked for no order = 5.
                Assert.Equal(new[] { orders[0] + " " + partner.CardCode + " 5 0 5 5", orders[1] + " " + partner.CardCode + " 6 4 2 5" }, rows(StockAllocationScreenGroupingOptions.SalesOrder));
                // Per customer the two lines add up: 5 + 6 = 11 open, 4 allocated, 1 + ... rather
                // 5 + 2 = 7 not allocated, free still 5. DocEntry reads 0 because the rows are
                // grouped by customer, not by order.
                Assert.Equal(new[] { "0 " + partner.CardCode + " 11 4 7 5" }, rows(StockAllocationScreenGroupingOptions.Customer));
            }
        }
    }
}
