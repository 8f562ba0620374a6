/*
 * Tests the customer's replenishment generator against the views its set-up embeds, with stock,
 * location limits and move orders written straight into the tables. Each test makes the five
 * views, a random warehouse and its locations, and an item of its own, so rows from other runs
 * don't match its queries. The generator is created through its interface, given the connection
 * and one parameter naming the main warehouse, and run. Results are read back over a second
 * connection, opened after the first is disposed, so the values shared between the two blocks are
 * declared before the first.
 */
using System;
using System.Collections.Generic;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Sbo.Logex.CalvaRex.Generators.ReplenishmentGenerator;
using Fensanix.Sbo.Logex.Data.Generators.ReplenishmentGenerators;
using Xunit;
using RunQuery = Fensanix.Tests.Customers.IxneTorTests;

namespace Fensanix.Tests.CustomerJobs
{
    /// <summary>
    /// CalvaRex's replenishment generator through the views its set-up embeds, on the test company: the rack pick
    /// location below its minimum is listed for a refill from rack bulk, and the replenishment move order to one that
    /// holds its minimum again is closed, and the refill makes its move order from rack bulk (its free stock's
    /// missing logistic unit and batch key stay null, which the line's foreign keys take).
    /// </summary>
    public class CalvaRexReplenishmentTests
    {
        [Fact]
        public void ReplenishmentGenerator_ListsTheLocationBelowItsMinimumClosesTheMoveOrderNoLongerNeededAndRefillsIt()
        {
            // Declared outside the first using block because the read-back block after it needs
            // them.
            string item, pick;
            int key;
            using (var connection = RunQuery.OpenCompany())
            {
                // All five views are made before any data is written, in the order listed.
                CustomerScriptsTests.CreateViews(connection, typeof(ReplenishmentGeneratorPL).Assembly, "Fensanix.Sbo.Logex.CalvaRex.Scripts.Views.",
                    "TORDENIA_PL_REPLENISHMENT_CLOSE_MOVE_ORDERS", "TORDENIA_PL_RACK_BULK_TO_RACK_PICK", "TORDENIA_PL_RACK_PICK_TO_DYNAMIC_PICK",
                    "TORDENIA_PL_RACK_PICK_TO_PRODUCTION", "TORDENIA_PL_CONSIGNMENT_STOCK");
                // Location codes are the warehouse code plus a letter: B for rack bulk, P for the
                // rack pick to refill, F for the rack pick that is already full enough.
                item = Views.ViewsCompany.AddItem(connection, "PL");
                string whs = "W" + new Random().Next(1000000, 9999999);
                pick = whs + "P";
                string bulk = whs + "B", full = whs + "F";
                Views.ViewsCompany.AddLocations(connection, whs, bulk, pick, full);
                // on a warehouse of its own: an order line of another test on 01 then finds one product warehouse
                Views.ViewsCompany.Exec(connection, "INSERT INTO \"OWHS\" (\"WhsCode\", \"WhsName\") VALUES ('" + whs + "', '" + whs + "')",
                    "UPDATE \"TORDENIA_OSWH\" SET \"SboWhsCode\" = '" + whs + "' WHERE \"Code\" = '" + whs + "'");
                // Rows below use key, key + 1 and key + 2; with an exclusive upper bound of
                // int.MaxValue - 1, key + 2 is at most int.MaxValue.
                key = new Random().Next(1000000, int.MaxValue - 1);
                // Worked set-up: F has minimum 5, holds 6 and has an open replenishment move order
                // (type 'R') of 4 from B; P has minimum 5, holds 3 and no move order; B holds 50.
                // So P (3 below 5) needs a refill of 4, and F (6, not below 5) no longer needs its
                // move order.
                Views.ViewsCompany.Exec(connection,
                    "UPDATE \"TORDENIA_OSSL\" SET \"LocationType\" = 'RACK_BULK' WHERE \"Code\" = '" + bulk + "'",
                    "UPDATE \"TORDENIA_OSSL\" SET \"LocationType\" = 'RACK_PICK' WHERE \"Code\" IN ('" + pick + "', '" + full + "')",
                    "INSERT INTO \"TORDENIA_SLIT\" (\"InternalKey\", \"ParentCode\", \"ItemCode\", \"MinNumberOfItems\", \"MaxNumberOfItems\", \"NumberOfItemsToReplenish\") VALUES (" + (key + 1) + ", '" + full + "', '" + item + "', 5, 20, 4)",
                    "INSERT INTO \"TORDENIA_INVT\" (\"InternalKey\", \"ItemCode\", \"StorLocCode\", \"Quantity\", \"QualityStatusCode\", \"Uom\") VALUES (" + (key + 2) + ", '" + item + "', '" + full + "', 6, 'RELEASED', 'pc')",
                    "INSERT INTO \"TORDENIA_MOHE\" (\"DocEntry\", \"Version\", \"MoveOrderType\", \"FromTordeniaWhsCode\", \"ToTordeniaWhsCode\") VALUES (" + key + ", 1, 'R', '" + whs + "', '" + whs + "')",
                    "INSERT INTO \"TORDENIA_MOLI\" (\"InternalKey\", \"DocEntry\", \"LineNum\", \"Version\", \"ItemCode\", \"Quantity\", \"OpenQty\", \"Uom\", \"QuantityPerUom\", \"SrcStorLocCode\", \"DestStorLocCode\") VALUES (" + key + ", " + key + ", 0, 1, '" + item + "', 4, 4, 'pc', 1, '" + bulk + "', '" + full + "')",
                    "INSERT INTO \"TORDENIA_SLIT\" (\"InternalKey\", \"ParentCode\", \"ItemCode\", \"MinNumberOfItems\", \"MaxNumberOfItems\", \"NumberOfItemsToReplenish\") VALUES (" + key + ", '" + pick + "', '" + item + "', 5, 20, 4)",
                    "INSERT INTO \"TORDENIA_INVT\" (\"InternalKey\", \"ItemCode\", \"StorLocCode\", \"Quantity\", \"QualityStatusCode\", \"Uom\") VALUES (" + key + ", '" + item + "', '" + pick + "', 3, 'RELEASED', 'pc')",
                    "INSERT INTO \"TORDENIA_INVT\" (\"InternalKey\", \"ItemCode\", \"StorLocCode\", \"Quantity\", \"QualityStatusCode\", \"Uom\") VALUES (" + (key + 1) + ", '" + item + "', '" + bulk + "', 50, 'RELEASED', 'pc')");

                // The rack-bulk-to-rack-pick view should list this item once, for P, with 3 on the
                // location and 4 to replenish; F does not appear.
                var rs = RunQuery.RunQuery(connection, "SELECT \"StorLocCode\", \"QtyOnStorLoc\", \"ReplenishQty\" FROM \"TORDENIA_PL_RACK_BULK_TO_RACK_PICK\" WHERE \"ItemCode\" = '" + item + "'");
                Assert.Equal(pick, Convert.ToString(rs.Fields.Item(0).Value));
                Assert.Equal(3.0, Convert.ToDouble(rs.Fields.Item(1).Value));
                Assert.Equal(4.0, Convert.ToDouble(rs.Fields.Item(2).Value));
                // Stepping past the first row and finding EoF proves the view returned no second
                // row.
                rs.MoveNext();
                Assert.True(rs.EoF);

                // joined as the replenishment tool joins the generator its extension names, on the warehouse its parameter names
                var parameters = new TordeniaDictionary<string, TordeniaParameterValue>();
                // The only parameter is keyed by ReplenishmentGeneratorPL.IDs.ExtMainTordeniaWhs,
                // with id "PL_MPWHS" and this run's warehouse code as its value.
                parameters.Add(ReplenishmentGeneratorPL.IDs.ExtMainTordeniaWhs, new TordeniaParameterValue(ReplenishmentGeneratorPL.IDs.ExtMainTordeniaWhs, "PL_MPWHS", whs));
                var generator = (IReplenishmentGenerator)Activator.CreateInstance(typeof(ReplenishmentGeneratorPL));
                generator.Connection = connection;
                // Record.Exception returns null when the call throws nothing, so a failing run
                // shows the exception itself; an empty list is passed as the second argument.
                Assert.Null(Record.Exception(() => generator.CreateReplenishOrders(parameters, new List<string>())));
            }
            // read back over a new connection, as the replenishment tool leaves its own
            using (var connection = RunQuery.OpenCompany())
            {
                // The move order to F, whose DocEntry is key, must now be closed.
                Assert.Equal("C", Convert.ToString(RunQuery.RunQuery(connection, "SELECT \"DocStatus\" FROM \"TORDENIA_MOHE\" WHERE \"DocEntry\" = " + key).Fields.Item(0).Value));
                // The new move order line to P is found by item and destination; its logistic unit
                // key is selected but not checked.
                var line = RunQuery.RunQuery(connection, "SELECT \"SrcStorLocCode\", \"Quantity\", \"SrcLogUnitIdentKey\" FROM \"TORDENIA_MOLI\" WHERE \"ItemCode\" = '" + item + "' AND \"DestStorLocCode\" = '" + pick + "'");
                Assert.False(line.EoF);
                // The refill moves the location's replenish step of 4, and its source is P's code
                // with the last letter replaced by B, e.g. W1234567P becomes W1234567B, the bulk
                // location.
                Assert.Equal(4.0, Convert.ToDouble(line.Fields.Item(1).Value));
                Assert.Equal(pick.Substring(0, pick.Length - 1) + "B", Convert.ToString(line.Fields.Item(0).Value));
            }
        }

        /// <summary>
        /// Checks that one bulk row of 10 is shared between two empty rack pick locations and never
        /// overdrawn.
        /// </summary>
        [Fact]
        public void ReplenishmentGenerator_SpreadsOneRackBulkRowOverTwoRackPickLocationsWithoutMovingMoreThanItHolds()
        {
            string item;
            using (var connection = RunQuery.OpenCompany())
            {
                CustomerScriptsTests.CreateViews(connection, typeof(ReplenishmentGeneratorPL).Assembly, "Fensanix.Sbo.Logex.CalvaRex.Scripts.Views.",
                    "TORDENIA_PL_REPLENISHMENT_CLOSE_MOVE_ORDERS", "TORDENIA_PL_RACK_BULK_TO_RACK_PICK", "TORDENIA_PL_RACK_PICK_TO_DYNAMIC_PICK",
                    "TORDENIA_PL_RACK_PICK_TO_PRODUCTION", "TORDENIA_PL_CONSIGNMENT_STOCK");
                item = Views.ViewsCompany.AddItem(connection, "PL");
                // Q is the second rack pick location, next to B for bulk and P for the first pick.
                string whs = "W" + new Random().Next(1000000, 9999999), bulk = whs + "B", pick1 = whs + "P", pick2 = whs + "Q";
                Views.ViewsCompany.AddLocations(connection, whs, bulk, pick1, pick2);
                // Only key and key + 1 are used, so an exclusive upper bound of int.MaxValue - 3
                // leaves room with no overflow.
                int key = new Random().Next(1000000, int.MaxValue - 3);
                // both rack pick locations are empty, below their minimum of 5, and are refilled by 4s (8 each); rack bulk holds 10
                Views.ViewsCompany.Exec(connection,
                    "INSERT INTO \"OWHS\" (\"WhsCode\", \"WhsName\") VALUES ('" + whs + "', '" + whs + "')",
                    "UPDATE \"TORDENIA_OSWH\" SET \"SboWhsCode\" = '" + whs + "' WHERE \"Code\" = '" + whs + "'",
                    "UPDATE \"TORDENIA_OSSL\" SET \"LocationType\" = 'RACK_BULK' WHERE \"Code\" = '" + bulk + "'",
                    "UPDATE \"TORDENIA_OSSL\" SET \"LocationType\" = 'RACK_PICK' WHERE \"Code\" IN ('" + pick1 + "', '" + pick2 + "')",
                    "INSERT INTO \"TORDENIA_SLIT\" (\"InternalKey\", \"ParentCode\", \"ItemCode\", \"MinNumberOfItems\", \"MaxNumberOfItems\", \"NumberOfItemsToReplenish\") VALUES (" + key + ", '" + pick1 + "', '" + item + "', 5, 20, 4)",
                    "INSERT INTO \"TORDENIA_SLIT\" (\"InternalKey\", \"ParentCode\", \"ItemCode\", \"MinNumberOfItems\", \"MaxNumberOfItems\", \"NumberOfItemsToReplenish\") VALUES (" + (key + 1) + ", '" + pick2 + "', '" + item + "', 5, 20, 4)",
                    "INSERT INTO \"TORDENIA_INVT\" (\"InternalKey\", \"ItemCode\", \"StorLocCode\", \"Quantity\", \"QualityStatusCode\", \"Uom\") VALUES (" + key + ", '" + item + "', '" + bulk + "', 10, 'RELEASED', 'pc')");

                // Same single warehouse parameter and same creation as in the first test.
                var parameters = new TordeniaDictionary<string, TordeniaParameterValue>();
                parameters.Add(ReplenishmentGeneratorPL.IDs.ExtMainTordeniaWhs, new TordeniaParameterValue(ReplenishmentGeneratorPL.IDs.ExtMainTordeniaWhs, "PL_MPWHS", whs));
                var generator = (IReplenishmentGenerator)Activator.CreateInstance(typeof(ReplenishmentGeneratorPL));
                generator.Connection = connection;
                Assert.Null(Record.Exception(() => generator.CreateReplenishOrders(parameters, new List<string>())));
            }
            // Read back over a new connection after the generator's has been disposed.
            using (var connection = RunQuery.OpenCompany())
            {
                // the first location gets its 8 and the second the 2 that are left, not 8 again
                var moved = RunQuery.RunQuery(connection, "SELECT SUM(\"Quantity\"), COUNT(*) FROM \"TORDENIA_MOLI\" WHERE \"ItemCode\" = '" + item + "'");
                // Worked total: the first location takes 8 of the 10 and the second the remaining
                // 2, so the sum is 10 over exactly 2 move order lines; a sum of 16 would mean the
                // bulk row was drawn twice.
                Assert.Equal(10.0, Convert.ToDouble(moved.Fields.Item(0).Value));
                Assert.Equal(2, Convert.ToInt32(moved.Fields.Item(1).Value));
            }
        }
    }
}
