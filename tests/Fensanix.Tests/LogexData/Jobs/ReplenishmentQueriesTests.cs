/*
 * Pins the SQL text that SboCommands builds for replenishment: the locations to replenish, open
 * pick-list demand per item, and replenish move orders not yet picked. Each builder is called
 * directly or through reflection with a HANA tool given invariant culture. The tests match
 * fragments of the returned text, so spacing and quoting inside those fragments are part of what
 * they check.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.HanaClient;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Sbo.Logex.Data;
using Xunit;

namespace Fensanix.Tests.LogexData.Jobs
{
    // The SQL the replenishment generators (DefaultReplenishmentGenerator, ItemBasedReplenishmentGenerator) run.
    public class ReplenishmentQueriesTests
    {
        /// <summary>
        /// Invariant culture makes number and date formatting independent of the culture of the
        /// machine running the tests.
        /// </summary>
        private static DbTool Hana() => new HanaTool(null, CultureInfo.InvariantCulture);

        /// <summary>
        /// Looks methods up whatever their visibility, so a test keeps working if its method is
        /// made public; an unknown name gives a NullReferenceException.
        /// </summary>
        private static string Internal(string name, params object[] args)
        {
            MethodInfo method = typeof(SboCommands).GetMethod(name, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
            return (string)method.Invoke(null, args);
        }

        [Fact]
        public void LocationsToReplenishAreReadPerWarehouseAndNarrowedOnlyByTheGivenLocations()
        {
            // B'02 checks escaping: the quote is doubled inside an N'...' literal. The warehouse
            // condition is closed by a parenthesis, while the location list ends the whole query.
            string some = Internal("GetQueryGetLocationsToReplenish", new List<string> { "A-01", "B'02" }, Hana(), "W1");
            Assert.Contains("\"TORDENIA_OSEL\".\"TordeniaWhsCode\" = N'W1' )", some);
            Assert.EndsWith("WHERE \"TORDENIA_LOCATIONS_TO_REPLENISH\".\"StorLocCode\" IN ( N'A-01', N'B''02' ) ", some);

            // No location list (or an empty one): every location of the warehouse.
            Assert.DoesNotContain("WHERE", Internal("GetQueryGetLocationsToReplenish", new List<string>(), Hana(), "W1"));

            // The item-based generator walks the locations of one item in pick order, after the location filter.
            string byItem = Internal("GetQueryGetLocationsByItemToReplenish", new List<string> { "A-01" }, Hana());
            // The double space between the IN list and ORDER BY is part of the expected text.
            Assert.Contains("\"StorLocCode\" IN ( N'A-01' )  ORDER BY", byItem);
            Assert.EndsWith("\"TORDENIA_REPLENISH_ITEMS_BY_LOCATION\".\"ItemCode\", \"TORDENIA_REPLENISH_ITEMS_BY_LOCATION\".\"PickSequence\"", byItem);
        }

        [Fact]
        public void PickListDemandCountsOpenLinesDueWithinTheRangeInBaseUnitsOnBothServers()
        {
            // 3 is the day range: open lines due up to three days ahead are counted, and their
            // quantity is multiplied by NumInSale to reach base units.
            string hana = SboCommands.GetAllPickListQuantitiesByItemNoLocation(3, CultureInfo.InvariantCulture, Hana(), "W1");
            Assert.Contains("SUM(\"TORDENIA_PLLI\".\"Quantity\"  * \"TORDENIA_OITM_MANAGED_BY_TORDENIA\".\"NumInSale\")", hana);
            Assert.Contains("\"TORDENIA_PLHE\".\"DueDate\" <= ADD_DAYS(", hana);
            Assert.Contains("\"TORDENIA_OSEL\".\"TordeniaWhsCode\" = N'W1'", hana);
            Assert.Contains("\"TORDENIA_PLLI\".\"PickListLineStatus\" = 'N'", hana);
            Assert.EndsWith("GROUP BY \"TORDENIA_PLLI\".\"ItemCode\"", hana);

            string msSql = SboCommands.GetAllPickListQuantitiesByItemNoLocation(3, CultureInfo.InvariantCulture, new SqlTool(null, CultureInfo.InvariantCulture), "W1");
            // SQL Server has no ADD_DAYS, so the range is added as + 3 instead.
            Assert.DoesNotContain("ADD_DAYS", msSql);
            Assert.Contains(" + 3)", msSql);
        }

        [Fact]
        public void NotPickedReplenishOrdersAreFilteredOnItemAndDestinationOnlyWhenGiven()
        {
            // The type 'R' and OpenQty > 0 conditions always apply; the item and destination
            // filters follow only when a value is given.
            string one = Internal("GetQueryGetNotPickedReplenishOrders", "I1", "A-01", CultureInfo.InvariantCulture);
            Assert.Contains("\"TORDENIA_MOHE\".\"MoveOrderType\" = 'R'", one);
            Assert.Contains("\"OpenQty\" > 0", one);
            Assert.Contains("\"TORDENIA_MOLI\".\"ItemCode\" = N'I1'", one);
            Assert.EndsWith("\"TORDENIA_MOLI\".\"DestStorLocCode\" = N'A-01'", one);

            // A null item and an empty destination each drop their own filter.
            string all = Internal("GetQueryGetNotPickedReplenishOrders", null, "", CultureInfo.InvariantCulture);
            Assert.DoesNotContain("ItemCode\" =", all);
            Assert.DoesNotContain("DestStorLocCode", all);
        }
    }
}
