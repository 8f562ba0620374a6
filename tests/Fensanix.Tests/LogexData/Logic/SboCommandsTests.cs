/*
 * Checks SQL and errors that SboCommands and the data layer's error class produce. The SQL covers
 * the barcode column chosen per packaging unit, move-order header filters, and the lookups for
 * locked logistic units and for a unit's open move order. Queries are built with a HANA tool given
 * invariant culture and checked as text. The error checks fix the numbers and argument text that
 * the error factories produce.
 */
using System;
using System.Globalization;
using System.Reflection;
using Fensanix.Foundation.Data.DbClient;
using Fensanix.Foundation.Data.HanaClient;
using Fensanix.Foundation.Data.SqlClient;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Sbo.Logex.Data;
using Fensanix.Sbo.Logex.Data.BusinessObjects;
using Xunit;

namespace Fensanix.Tests.LogexData.Logic
{
    public class SboCommandsTests
    {
        private static DbTool Hana() => new HanaTool(null, CultureInfo.InvariantCulture);

        private static string Internal(string name, params object[] args)
        {
            MethodInfo method = typeof(SboCommands).GetMethod(name, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
            return (string)method.Invoke(null, args);
        }

        [Fact]
        public void BarcodeColumnFollowsThePackagingUnit()
        {
            // For sales units the barcode is a CASE: the item barcode when one sales unit holds
            // exactly one inventory unit, otherwise the sales barcode field.
            var sales = Hana().GetQueryBuilder();
            SboCommands.AddBarcodeUsingPackagingUnit(sales, PackagingUnit.Sales, "GTIN");
            string salesText = sales.ToString();
            Assert.Contains("\"TORDENIA_OITM_MANAGED_BY_TORDENIA\".\"NumInSale\"=1 THEN \"TORDENIA_OITM_MANAGED_BY_TORDENIA\".\"CodeBars\"", salesText);
            Assert.Contains("ELSE \"TORDENIA_OITM_MANAGED_BY_TORDENIA\".\"U_TORDENIA_SBCO\" END AS GTIN", salesText);

            var purchasing = Hana().GetQueryBuilder();
            // Purchasing uses the same CASE on NumInBuy, with the purchase barcode field.
            SboCommands.AddBarcodeUsingPackagingUnit(purchasing, PackagingUnit.Purchasing, "GTIN");
            Assert.Contains("\"NumInBuy\"=1", purchasing.ToString());
            Assert.Contains("\"U_TORDENIA_PBCO\"", purchasing.ToString());

            // The inventory unit has no packaging barcode of its own: the item barcode is taken.
            var inventory = Hana().GetQueryBuilder();
            SboCommands.AddBarcodeUsingPackagingUnit(inventory, PackagingUnit.Inventory, "GTIN");
            // Here the alias is quoted, while the CASE form above writes it bare.
            Assert.Equal("\"TORDENIA_OITM_MANAGED_BY_TORDENIA\".\"CodeBars\" AS \"GTIN\"", inventory.ToString().Trim());

            var groupBy = Hana().GetQueryBuilder();
            // The group-by form gives the same column without an alias.
            SboCommands.AddBarcodeUsingPackagingUnitToGroupBy(groupBy, PackagingUnit.Inventory);
            Assert.Equal("\"TORDENIA_OITM_MANAGED_BY_TORDENIA\".\"CodeBars\"", groupBy.ToString().Trim());
        }

        [Fact]
        public void MoveOrderHeadersAreFilteredOnlyOnTheGivenValues()
        {
            // WHERE 1 = 1 lets each optional filter be appended with AND; with no filters given,
            // no AND appears.
            string all = SboCommands.GetMoveOrderHeaders(Hana()).ToString();
            Assert.Contains("WHERE 1 = 1 ORDER BY", all);
            Assert.DoesNotContain(" AND ", all);

            // Both enum values are written as 'P' here. The DocEntry filter stays out because no
            // entry was given.
            string filtered = SboCommands.GetMoveOrderHeaders(Hana(), moveOrderStatus: TordeniaMoveOrderStatus.PartiallyMoved,
                moveOrderType: TordeniaMoveOrderType.PutAwayProduction).ToString();
            Assert.Contains("\"TORDENIA_MOHE\".\"MoveOrderStatus\" = N'P'", filtered);
            Assert.Contains("\"TORDENIA_MOHE\".\"MoveOrderType\" = N'P'", filtered);
            Assert.DoesNotContain("\"TORDENIA_MOHE\".\"DocEntry\" =", filtered);
        }

        [Fact]
        public void LockedLogisticUnitsAreListedOnceAndOnlyWhenSet()
        {
            // DISTINCT lists each locked logistic unit key once, and null keys are skipped.
            string query = Internal("GetQueryGetAllLockedLUID");
            Assert.StartsWith("SELECT DISTINCT", query);
            Assert.Contains("FROM \"TORDENIA_INLD\"", query);
            Assert.EndsWith("\"TORDENIA_INLD\".\"LogUnitIdentKey\" IS NOT NULL", query);
        }

        [Fact]
        public void OpenMoveOrderOfALogisticUnitIsLookedUpByTypeAndStatus()
        {
            // PutAway is written as 'A' and NothingMoved as 'N'; the unit key 42 goes in as a
            // plain number.
            string query = Internal("GetMoveOrderDocEntryForLUID", 42, TordeniaMoveOrderType.PutAway, TordeniaMoveOrderStatus.NothingMoved, CultureInfo.InvariantCulture);
            Assert.Contains("\"TORDENIA_MOLI\".\"SrcLogUnitIdentKey\" = 42", query);
            Assert.Contains("\"TORDENIA_MOHE\".\"MoveOrderType\" = N'A'", query);
            // Y and N go out as plain literals, every other text as a unicode literal.
            Assert.Contains("\"TORDENIA_MOHE\".\"MoveOrderStatus\" = 'N'", query);
            Assert.Contains("\"TORDENIA_MOHE\".\"DocStatus\" = N'O'", query);
            // The caller takes the first row, so the oldest order must come first.
            Assert.EndsWith("ORDER BY \"TORDENIA_MOHE\".\"DocEntry\"", query);
        }

        [Fact]
        public void DataLayerErrorsCarryTheirNumberAndArguments()
        {
            // Each factory returns an error with a fixed number and puts its argument in the
            // error's text; the test pins both.
            ILog log = LogProvider.GetLogger(typeof(SboCommandsTests));
            var notFound = Fensanix.Sbo.Logex.Data.FensanixErrors.OseNotFoundWithCode(log, "WH-01");
            Assert.Equal(3000001, notFound.ErrorCode);
            Assert.Contains("WH-01", notFound.ToString());

            // The type argument appears in the text by its full name.
            var typeNotFound = Fensanix.Sbo.Logex.Data.FensanixErrors.OseTypeCodeNotFound(log, typeof(SboCommandsTests));
            Assert.Equal(3000003, typeNotFound.ErrorCode);
            Assert.Contains(typeof(SboCommandsTests).FullName, typeNotFound.ToString());
        }
    }
}
