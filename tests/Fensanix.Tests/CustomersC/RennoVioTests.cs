using System.Data;
using Fensanix.Sbo.Logex.RennoVio.Providers;
using Xunit;

namespace Fensanix.Tests.CustomersC
{
    /// <summary>
    /// RennoVio's delivery notes for locked sales order lines. A note with lines reads the item data of the
    /// product's database update (view TORDENIA_OITM_MANAGED_BY_TORDENIA, which the update cannot make on the
    /// stand-in company), so only the branch without locked lines runs here.
    /// </summary>
    public class RennoVioTests
    {
        [Fact]
        public void DeliveryNotes_NoneWithoutLockedLines()
        {
            using (var connection = Customers.IxneTorTests.OpenCompany())
            {
                var provider = new KFSalesDeliveryNoteProvider(connection);
                var empty = new DataSet();
                empty.Tables.Add(new DataTable());

                Assert.Null(provider.AddSalesNoteDeliveryForSalesOrderLines(null));
                Assert.Null(provider.AddSalesNoteDeliveryForSalesOrderLines(empty));
            }
        }
    }
}
