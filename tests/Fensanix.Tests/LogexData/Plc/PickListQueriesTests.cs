/*
 * Checks the SQL that SboCommands builds for pick-list locks and logistic carriers, reaching its
 * static methods through reflection whatever their visibility. Each test renders a query in the
 * HANA dialect and asserts on fragments of the text and on the order of the bound parameter
 * values, so no database is opened.
 */
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.HanaClient;
using Fensanix.Sbo.Logex.Data;
using Xunit;

namespace Fensanix.Tests.LogexData.Plc
{
    // Needs src/Fensanix.Sbo.Logex.Data/SboCommands.PickListLocks.cs.
    public class PickListQueriesTests
    {
        /// <summary>
        /// A HanaTool made without a connection is enough here, because the tests only render query
        /// text and read parameter lists from it.
        /// </summary>
        private static DbTool Hana() => new HanaTool(null, CultureInfo.InvariantCulture);

        private static object Invoke(string name, params object[] args)
        {
            // The lookup is by name alone, so it finds the method whether it is public or not, but
            // the name must not be overloaded or GetMethod throws an ambiguous-match error.
            MethodInfo method = typeof(SboCommands).GetMethod(name, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
            return method.Invoke(null, args);
        }

        [Fact]
        public void WaveLockOfOneItemMatchesUnsetValuesOnlyWhenForced()
        {
            // With the forcing flag set, each unset argument becomes an IS NULL condition (Itri,
            // QualityStatusCode), while the null user still adds no UserSign filter at all.
            string forced = (string)Invoke("GetWhereClauseGetWaveLockByUser", 7, null, "I1", null, 12, "L1", null, true, CultureInfo.InvariantCulture);
            Assert.Contains("\"LUID\"=12", forced);
            Assert.Contains("\"Itri\" IS NULL", forced);
            Assert.Contains("\"QualityStatusCode\" IS NULL", forced);
            Assert.DoesNotContain("\"UserSign\"", forced);

            // Without forcing, an unset value (the whole wave) adds no filter.
            string all = (string)Invoke("GetWhereClauseGetWaveLockByUser", 7, 3, null, null, null, null, null, false, CultureInfo.InvariantCulture);
            Assert.Contains("\"UserSign\"=3", all);
            Assert.DoesNotContain("IS NULL", all);
            Assert.DoesNotContain("\"ItemCode\"", all);
        }

        [Fact]
        public void CarrierLineIsLookedUpOnTheGivenPickListsAndNoneWhenNoneGiven()
        {
            // The carrier code is bound first and the pick-list entries follow in collection
            // order, so 4 and 9 come after "PALLET".
            var query = (DbQueryBuilder)Invoke("GetQueryGetPickListLineNumForLogisticCarrier", new Collection<int> { 4, 9 }, "PALLET", Hana());
            Assert.Equal(new object[] { "PALLET", 4, 9 }, query.ParameterValues.Select(p => p.Value).ToArray());
            Assert.Contains("ORDER BY", query.ToString());

            // An empty list renders as IN (NULL), which matches no row, so the query stays valid
            // SQL and returns nothing.
            var none = (DbQueryBuilder)Invoke("GetQueryGetPickListLineNumForLogisticCarrier", new Collection<int>(), "PALLET", Hana());
            Assert.Contains("IN (NULL)", none.ToString());
        }
    }
}
