using System.Globalization;
using System.Linq;
using System.Reflection;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.HanaClient;
using Fensanix.Sbo.Logex.Data;
using Xunit;

namespace Fensanix.Tests.LogexData.Plp
{
    // Needs 021 src/SboCommands.Plp.cs (with src/SearchParams/SearchParams.cs and
    // src/BusinessObjects/Convertors/TordeniaFreeStockOrderByConvertor.cs).
    public class PickListProposalQueriesTests
    {
        private static DbTool Hana() => new HanaTool(null, CultureInfo.InvariantCulture);

        private static DbQueryBuilder Internal(string name, params object[] args)
        {
            MethodInfo method = typeof(SboCommands).GetMethod(name, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
            return (DbQueryBuilder)method.Invoke(null, args);
        }

        [Fact]
        public void LockedStockTakesTheLineLocksFirstAndCustomerReservationsOnlyForACustomer()
        {
            DbQueryBuilder fifo = Internal("GetQueryGetLockedStockForOrderCustomer", "I1", "C1", "W1", "17", 5, 2, false, "FIFO", Hana());
            string text = fifo.ToString();
            Assert.Contains("\"TORDENIA_INLD\".\"BaseEntry\" IS NULL  )", text);
            Assert.Equal(new object[] { "I1", "W1", "17", 5, 2, "C1" }, fifo.ParameterValues.Select(p => p.Value).ToArray());
            // The line's own locks first, then the oldest lock: FIFO leaves the best-before date out.
            Assert.EndsWith("ORDER BY  CASE  WHEN \"TORDENIA_INLD\".\"BaseEntry\" IS NULL  THEN 1 ELSE 0 END , \"TORDENIA_INLD\".\"InternalKey\"", text);

            DbQueryBuilder fefo = Internal("GetQueryGetLockedStockForOrderCustomer", "I1", null, "W1", "17", 5, 2, false, "FEFO_PickLocation", Hana());
            Assert.DoesNotContain("\"CardCode\"", fefo.ToString());
            Assert.Contains("\"TORDENIA_ITRI\".\"BestBeforeDate\", \"TORDENIA_INLD\".\"InternalKey\"", fefo.ToString());
        }

        [Fact]
        public void BatchOfADocumentLineLeavesOutBatchesNoLongerAllocated()
        {
            DbQueryBuilder query = Internal("GetQueryGetBatchnumberForPicklistProposalNoMultipleBatchNumbers", "17", 5, 2, Hana());
            Assert.Contains("HAVING SUM( \"ITL1\".\"AllocQty\" ) > 0", query.ToString());
            Assert.Equal(new object[] { "17", 5, 2 }, query.ParameterValues.Select(p => p.Value).ToArray());
        }
    }
}
