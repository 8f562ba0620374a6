/*
 * Checks the SQL text that SboCommands builds for inventory locks and for picking locations to
 * cycle count, in the HANA dialect and without any database. Each test compares fragments of the
 * returned string, so changes in quoting or clause order break these tests even when the SQL means
 * the same.
 */
using System.Globalization;
using System.Reflection;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.HanaClient;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Xunit;

namespace Fensanix.Tests.LogexData.Cyc
{
    // Needs src/Fensanix.Sbo.Logex.Data/SboCommands.CycleCountAndStorageItems.cs (with
    // src/Fensanix.Sbo.Logex.Data/SboCommands.DisallowedLocationsAndCycleCountInfo.cs and src/Fensanix.Sbo.Logex.Data/DataObjects/CycleCountSelectLocationInfo.cs).
    public class CycleCountAndLockingQueriesTests
    {
        /// <summary>
        /// No connection is passed because the tests only read the generated SQL text, and the
        /// invariant culture keeps number formatting fixed.
        /// </summary>
        private static DbTool Hana() => new HanaTool(null, CultureInfo.InvariantCulture);

        [Fact]
        public void LocksOfACustomerOrDocumentTakeTheDocumentBranchOnlyWithAnEntry()
        {
            string withLine = SboCommands.GetWhereClauseGetInventoryLockingByCustomerOrOrderOrBase("C1", "I1", "17", 5, 2, null, Hana());
            Assert.Contains("\"TORDENIA_INLD\".\"ItemTransactionalInfoKey\" IS NULL", withLine);
            Assert.EndsWith("( \"TORDENIA_INLD\".\"CardCode\" = N'C1' OR ( \"TORDENIA_INLD\".\"BaseType\" = N'17' AND \"TORDENIA_INLD\".\"BaseEntry\" = 5 AND \"TORDENIA_INLD\".\"BaseLine\" = 2 ) )", withLine);

            // With a null entry and item key 7, the clause matches that key and has no document
            // branch at all.
            string customerOnly = SboCommands.GetWhereClauseGetInventoryLockingByCustomerOrOrder("C1", "I1", "17", null, 7, Hana());
            Assert.Contains("\"TORDENIA_INLD\".\"ItemTransactionalInfoKey\" = 7", customerOnly);
            Assert.DoesNotContain("BaseType", customerOnly);
        }

        [Fact]
        public void LocationsToCountReadTheLastCountOfEachLocationAndKeepToTheChosenKind()
        {
            var info = new CycleCountSelectLocationInfo { PickLocations = true, TordeniaWarehouse = "W1" };
            // The flags cover both public and non-public statics, so the lookup still finds the
            // method whatever its visibility.
            MethodInfo method = typeof(SboCommands).GetMethod("GetQuerySelectLocationsToCount", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
            string query = (string)method.Invoke(null, new object[] { info, Hana() });

            // Counts marked as skipped are left out when the last count of each location is read.
            Assert.Contains("WHERE \"TORDENIA_CYCO\".\"StorLocCode\" = \"TORDENIA_OSSL\".\"Code\" AND \"TORDENIA_CYCO\".\"SkippedCount\" = 'N'", query);
            Assert.Contains("AND \"TORDENIA_OSSL\".\"IsPickLoc\" = 'Y'", query);
            Assert.Contains("AND ( \"TORDENIA_OSBI\".\"Code\" IS NOT NULL )", query);
            // Only pick locations are chosen here, so the TORDENIA_OSDO table does not appear in
            // the query.
            Assert.DoesNotContain("TORDENIA_OSDO", query);
        }
    }
}
