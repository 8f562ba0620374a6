/*
 * Checks the where clause for production order locks of one stock row: base type 202, the
 * location, the quality status and the transactional info key are matched as literals, and the
 * logistic unit key is tested with IS NULL.
 */
using System.Globalization;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Xunit;

namespace Fensanix.Tests.LogexGui
{
    public class ProductionClientTests
    {
        [Fact]
        public void ProductionOrderLocksOfTheStopMatchTheFullStockDetailOfOrderLocks()
        {
            // The multi-line stop reads the production order locks of one stock row at this level.
            string where = SboCommands.GetWhereClauseGetInventoryLockingByProductAndBase("ITEM1", 5, null, "OK", "LOC1",
                TordeniaInventoryLockingLevel.ProdOrder, "202", null, null, null, CultureInfo.InvariantCulture);

            Assert.Contains("\"BaseType\"=N'202'", where);
            Assert.Contains("\"StorLocCode\"=N'LOC1'", where);
            Assert.Contains("\"LogUnitIdentKey\" IS NULL", where);
            Assert.Contains("\"ItemTransactionalInfoKey\"=5", where);
            Assert.Contains("\"QualityStatusCode\"=N'OK'", where);
            // BaseEntry must not appear at all, unlike the logistic unit key, which is still
            // tested for null.
            Assert.DoesNotContain("BaseEntry", where);
        }
    }
}
