/*
 * Tests the open order queries of the open sales order controllers and of the add-on's commands on
 * the up-to-date company shared with the tools' tests. Each test makes a fresh code from a GUID
 * and uses it as customer, item and product warehouse code, which keeps its rows apart from those
 * of other tests. AddOrders creates the partner, warehouse, item, a stock row and any single-line
 * sales orders. AddOrder adds multi-line orders of either type, Pack records container lines
 * against order lines, and direct SQL adds lock rows. The SQL comes from the controllers or,
 * through reflection, from the add-on's commands, and ToolJob.Query runs it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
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
    /// the up-to-date company of the tools' tests (ToolJob.UpToDateCompany): TORDENIA_OPEN_SALES_ORDERS_WITH_STOCK_NOT_DELIVERED
    /// and TORDENIA_OITM_MEASUREMENTS; and the add-on's commands listing open orders and their open, packed and locked quantities.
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
                // Stock 5 and one order for each quantity, 3 and 8; orders[0] is the order of 3.
                int[] orders = AddOrders(connection, code, 5, 3, 8);

                var controller = new OpenSalesOrderWithStockController { Connection = connection };
                // The code narrows the result to this code's orders, which the CardCode check
                // confirms.
                var rs = ToolJob.Query(connection, controller.GetOpenSalesOrderQuery(new TordeniaDictionary<string, TordeniaParameterValue>(), code));

                Assert.Equal(1, rs.RecordCount);
                Assert.Equal(orders[0], Convert.ToInt32(rs.Fields.Item("DocEntry").Value));
                Assert.Equal(code, Convert.ToString(rs.Fields.Item("CardCode").Value));
            }
        }

        [Fact]
        public void OpenSalesOrderController_GivesEachOrdersOpenVolumeAndWeight()
        {
            // The item's sales volume 2 cm³ and weight 500 g: an order of 4 has 8E-06 m³ and 2 kg open.
            string code = "OSM" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpperInvariant();
            using (SboConnection connection = ToolJob.OpenCompany(ToolJob.UpToDateCompany))
            {
                // No stock and one order of 4.
                int[] orders = AddOrders(connection, code, 0, 4);
                // Worked: 4 × 2 cm³ = 8 cm³ = 8E-06 m³, and 4 × 500 g = 2000 g = 2 kg, the values
                // checked below.
                ToolJob.Run(connection, "UPDATE \"OITM\" SET \"SVolume\" = 2, \"SVolUnit\" = 2, \"SWeight1\" = 500, \"SWght1Unit\" = 2 WHERE \"ItemCode\" = @1", code);

                var controller = new OpenSalesOrderController { Connection = connection };
                // Without a code the query covers all open orders of the company, so the loop
                // searches for this order's row.
                var rs = ToolJob.Query(connection, controller.GetOpenSalesOrderQuery(new TordeniaDictionary<string, TordeniaParameterValue>(), null));

                bool found = false;
                for (; !rs.EoF; rs.MoveNext())
                {
                    // The row must match this order's DocEntry and ObjType 17. If no such row is
                    // returned, found stays false and the test fails.
                    if (Convert.ToInt32(rs.Fields.Item("DocEntry").Value) != orders[0] || Convert.ToString(rs.Fields.Item("ObjType").Value) != "17")
                        continue;
                    found = true;
                    // Compared to 12 and 6 decimal places respectively.
                    Assert.Equal(8E-06, Convert.ToDouble(rs.Fields.Item("OpenVolume").Value), 12);
                    Assert.Equal(2.0, Convert.ToDouble(rs.Fields.Item("OpenWeight").Value), 6);
                }
                Assert.True(found);
            }
        }

        [Fact]
        public void ContainerScreensOpenOrders_LeaveOutAnOrderWhoseTwoLinesOfOneItemAndQuantityArePacked()
        {
            // Two lines of 4 of one item: packed 4 and 4 the order is left out, packed 4 and nothing it is listed.
            string code = "OSC" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpperInvariant();
            using (SboConnection connection = ToolJob.OpenCompany(ToolJob.UpToDateCompany))
            {
                // Only the partner, warehouse, item and a zero stock row; the orders come from
                // AddOrder below.
                AddOrders(connection, code, 0);
                // One container header whose code, description and type are all the test's code.
                // Pack attaches its lines to the latest header by DocEntry.
                ToolJob.Run(connection, "INSERT INTO \"TORDENIA_COHE\" (\"DocEntry\", \"CreateDateTime\", \"Version\", \"ContainerCode\", \"ContainerDescription\", \"ContainerType\", \"UnitCode\", \"WeightUnitCode\") " +
                    "SELECT \"TORDENIA_COHE_S\".NEXTVAL, CURRENT_TIMESTAMP, 1, @1, @1, @1, 1, 1 FROM DUMMY", code);
                foreach (var type in new[] { SAPbobsCOM.BoObjectTypes.oOrders, SAPbobsCOM.BoObjectTypes.oPurchaseOrders })
                {
                    // Each of the two orders has two lines of 4.
                    int packed = AddOrder(connection, type, code, 4, 4), open = AddOrder(connection, type, code, 4, 4);
                    // 17 for sales orders and 22 for purchase orders, as the container lines
                    // record their base type.
                    string baseType = type == SAPbobsCOM.BoObjectTypes.oOrders ? "17" : "22";
                    Pack(connection, baseType, packed, 0, 4);
                    Pack(connection, baseType, packed, 1, 4);
                    Pack(connection, baseType, open, 0, 4);

                    // Purchase orders are checked through both overloads of GetOpenPurchaseOrders,
                    // which differ in argument count; the second gets true as its second argument.
                    var queries = type == SAPbobsCOM.BoObjectTypes.oOrders ? new[] { Command("GetOpenSalesOrders", null, code, connection.DbTool) }
                        : new[] { Command("GetOpenPurchaseOrders", null, code, connection.DbTool), Command("GetOpenPurchaseOrders", null, true, code, connection.DbTool) };
                    foreach (string query in queries)
                    {
                        // Each query must keep the partly packed order and leave out the fully
                        // packed one.
                        List<int> entries = Entries(connection, query);
                        Assert.Contains(open, entries);
                        Assert.DoesNotContain(packed, entries);
                    }
                    // The container lines name no document type in the queries: those of one type must not reach the other's.
                    ToolJob.Run(connection, "DELETE FROM \"TORDENIA_COLI\" WHERE \"BaseType\" = @1 AND \"BaseEntry\" IN (@2, @3)", baseType, packed, open);
                }
            }
        }

        [Fact]
        public void PartiallyProposedOrderLines_SumTheLocksOfALine()
        {
            // Lines of 5: locked 3 and 2 the first is fully proposed, locked 3 the second is partly.
            string code = "OSP" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpperInvariant();
            using (SboConnection connection = ToolJob.OpenCompany(ToolJob.UpToDateCompany))
            {
                // Setup only; the order with two lines of 5 is added next.
                AddOrders(connection, code, 0);
                int order = AddOrder(connection, SAPbobsCOM.BoObjectTypes.oOrders, code, 5, 5);
                foreach (var lockRow in new[] { new[] { 0, 3 }, new[] { 0, 2 }, new[] { 1, 3 } })
                    ToolJob.Run(connection, "INSERT INTO \"TORDENIA_DOLL\" (\"InternalKey\", \"CreateDate\", \"CreateTime\", \"Version\", \"ObjType\", \"DocEntry\", \"LineNum\", \"LockedQuantity\") " +
                        "SELECT \"TORDENIA_DOLL_S\".NEXTVAL, CURRENT_DATE, 0, 1, '17', @1, @2, @3 FROM DUMMY", order, lockRow[0], lockRow[1]);

                // The order is passed as a document reference of type 17, the same ObjType the
                // lock rows carry.
                string query = Fensanix.Sbo.Logex.AddOn.SboCommands.GetAllSalesDocumentsPartiallyProposalsMade(
                    new System.Collections.ObjectModel.Collection<Fensanix.Foundation.Data.Sbo.DataObjects.DocumentRef> { new Fensanix.Foundation.Data.Sbo.DataObjects.DocumentRef("17", order) },
                    connection.DbCultureInfo, connection.DbTool);
                var lines = new List<int>();
                for (var rs = ToolJob.Query(connection, query); !rs.EoF; rs.MoveNext())
                    lines.Add(Convert.ToInt32(rs.Fields.Item("LineNum").Value));
                Assert.Equal(new[] { 1 }, lines);
            }
        }

        [Fact]
        public void OpenQuantityForAnItem_TakesOffTheLocksOfTheProductWarehouseOnTheGivenErpWarehouse()
        {
            // An order of 4, locked 4 in the product warehouse on the ERP warehouse asked for: no quantity is left.
            string code = "OSL" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpperInvariant();
            using (SboConnection connection = ToolJob.OpenCompany(ToolJob.UpToDateCompany))
            {
                // One order of 4 and no stock.
                AddOrders(connection, code, 0, 4);
                // A lock of 4 for the item, with the code as both product warehouse and customer,
                // equal to the order's quantity.
                ToolJob.Run(connection, "INSERT INTO \"TORDENIA_INLD\" (\"InternalKey\", \"CreateDate\", \"CreateTime\", \"Version\", \"ItemCode\", \"Quantity\", \"TordeniaWhsCode\", \"CardCode\") " +
                    "SELECT \"TORDENIA_INLD_S\".NEXTVAL, CURRENT_DATE, 0, 1, @1, 4, @1, @1 FROM DUMMY", code);

                // The ERP warehouse asked for is the code's last eight characters. With the lock
                // taking all 4 of the order's 4, no row is returned.
                string query = Command("GetOpenSalesDocumentQuantityForItem", code, new List<string> { code.Substring(code.Length - 8) }, connection.DbCultureInfo, connection.DbTool);
                Assert.Equal(0, ToolJob.Query(connection, query).RecordCount);
            }
        }

        /// <summary>The add-on's command (internal) of that name, as text.</summary>
        private static string Command(string name, params object[] arguments)
        {
            // Searches both public and non-public static methods of SboCommands for the one whose
            // name and parameter count match. Single throws if none matches or if two overloads
            // share a count.
            var command = typeof(Fensanix.Sbo.Logex.AddOn.SboCommands).GetMethods(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public)
                .Single(m => m.Name == name && m.GetParameters().Length == arguments.Length);
            // Arguments are passed as given, so their types must fit the chosen method's
            // parameters; the result comes back through ToString.
            return command.Invoke(null, arguments).ToString();
        }

        private static List<int> Entries(SboConnection connection, string query)
        {
            var entries = new List<int>();
            // Reads DocEntry from every row until EoF.
            for (var rs = ToolJob.Query(connection, query); !rs.EoF; rs.MoveNext())
                entries.Add(Convert.ToInt32(rs.Fields.Item("DocEntry").Value));
            return entries;
        }

        /// <summary>An order of the type for the customer and item (code), one line of each quantity on the product warehouse's ERP warehouse.</summary>
        private static int AddOrder(SboConnection connection, SAPbobsCOM.BoObjectTypes type, string code, params double[] quantities)
        {
            var order = (SAPbobsCOM.Documents)connection.Company.GetBusinessObject(type);
            order.CardCode = code;
            order.DocDueDate = DateTime.Today;
            for (int i = 0; i < quantities.Length; i++)
            {
                if (i > 0)
                    order.Lines.Add();
                order.Lines.ItemCode = code;
                order.Lines.Quantity = quantities[i];
                order.Lines.Price = 2;
                // Each line's warehouse is the code's last eight characters.
                order.Lines.WarehouseCode = code.Substring(code.Length - 8);
            }
            // Add returns 0 on success; GetNewObjectKey then gives the new order's DocEntry as
            // text.
            Assert.Equal(0, order.Add());
            return int.Parse(connection.Company.GetNewObjectKey());
        }

        /// <summary>A container line of the last container packing the quantity of the order's line.</summary>
        private static void Pack(SboConnection connection, string baseType, int order, int line, double quantity)
        {
            ToolJob.Run(connection, "INSERT INTO \"TORDENIA_COLI\" (\"InternalKey\", \"DocEntry\", \"LineNum\", \"Version\", \"BaseType\", \"BaseEntry\", \"BaseLine\", \"OpenQuantity\") " +
                "SELECT \"TORDENIA_COLI_S\".NEXTVAL, (SELECT MAX(\"DocEntry\") FROM \"TORDENIA_COHE\"), @5, 1, @1, @2, @3, @4 FROM DUMMY", baseType, order, line, quantity, order * 10 + line);
        }

        /// <summary>A customer and an item (code), a product warehouse (code) with stock of the item, and an order of each quantity.</summary>
        private static int[] AddOrders(SboConnection connection, string code, double stock, params double[] quantities)
        {
            // Partner, item and warehouse all use the same code.
            var partner = (SAPbobsCOM.BusinessPartners)connection.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oBusinessPartners);
            partner.CardCode = code;
            partner.CardName = "Ordering customer";
            Assert.Equal(0, partner.Add());
            // Made by the robot tasks tests' helper from the code and the location code + "L"; its
            // return value is the warehouse written on the order lines below.
            string erp = RobotTasksJobTests.AddWarehouse(connection, code, code + "L");
            var item = (SAPbobsCOM.Items)connection.Company.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oItems);
            item.ItemCode = code;
            item.ItemName = "Ordered item";
            Assert.Equal(0, item.Add());
            // The stock row sits on location code + "L" with quality status RELEASED and an empty
            // unit; stock 0 still adds a row.
            ToolJob.Run(connection, "INSERT INTO \"TORDENIA_INVT\" (\"InternalKey\", \"ItemCode\", \"StorLocCode\", \"Quantity\", \"QualityStatusCode\", \"Uom\") " +
                "SELECT \"TORDENIA_INVT_S\".NEXTVAL, @1, @2, @3, 'RELEASED', '' FROM DUMMY", code, code + "L", stock);
            var entries = new List<int>();
            // One single-line order per quantity, with entries returned in the order of the
            // quantities; with no quantities the array is empty.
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
