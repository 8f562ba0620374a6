/*
 * Builds the sales line query for one sales order (type 17, entry 5) with door-date ordering and
 * checks its last ORDER BY. The customer code must appear within its first 40 characters, a
 * descending key must appear somewhere in it, and the line number must come last.
 */
using System.Collections.ObjectModel;
using System.Globalization;
using Fensanix.Foundation.Data.HanaClient;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Sbo.Logex.Data.SearchParams;
using Xunit;

namespace Fensanix.Tests.Customers
{
    /// <summary>
    /// The order in which Minera's proposal generator reads the lines of its sales orders.
    /// </summary>
    public class MineraTests
    {
        [Fact]
        public void DoorDateOrderSortsByCustomerFirstAndLineLast()
        {
            var orders = new Collection<DocumentRef> { new DocumentRef("17", 5) };

            string sql = Fensanix.Sbo.Logex.Minera.SboCommands.GetQueryGetAllSalesDocLinesForSalesDocEntriesMINERA(orders, BaseDocumentOrderBy.BusinessPartnerCustomerDoorDate, "01", false, new HanaTool(null, CultureInfo.InvariantCulture));
            // LastIndexOf picks the outermost final ORDER BY, so any earlier one inside a subquery
            // is skipped.
            string orderBy = sql.Substring(sql.LastIndexOf("ORDER BY"));

            Assert.Contains("CardCode", orderBy.Substring(0, 40));
            Assert.EndsWith("\"LineNum\"", orderBy.TrimEnd());
            Assert.Contains("DESC", orderBy);
        }
    }
}
