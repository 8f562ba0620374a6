/*
 * Closes the generic sales order provider over SboSalesOrder and SboSalesOrderLine, and adds a
 * lookup of the distinct ship-to addresses of one customer.
 */
using Fensanix.Foundation.Common.Settings;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;

using Fensanix.Foundation.Data.Sbo.ViewObjects;

using Fensanix.Foundation.Diagnostics;

using SAPbobsCOM;

using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Utilities;
using Fensanix.Foundation.Utilities.Messages;
using Fensanix.Foundation.Common;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Data.Common.ViewObjects;

namespace Fensanix.Foundation.Data.Sbo.Providers
{
    public class SboSalesOrderProvider :
        SboSalesOrderProvider<SboSalesOrder, SboSalesOrderLine>
    {
        public SboSalesOrderProvider()
            : base()
        { }

        public SboSalesOrderProvider(TordeniaDbConnection conn)
        {
            Connection = conn;
        }

        /// <summary>
        /// Rejects a null or empty customer before any query is built. The query text is generated
        /// with the connection's culture info, and TordeniaCommandProviderInternal maps its rows
        /// into the view on the same connection.
        /// </summary>
        public SboGetDistinctShipToAddressesForCustomerView GetDistinctShipToAddressesForCustomer(string customer)
        {
            Validate.IsNotNullOrEmpty(customer, "Customer");
            var provider = new TordeniaCommandProviderInternal(Connection);
            string query = SboCommands.GetQueryGetDistinctShipToAddressesForCustomer(customer, Connection.DbCultureInfo);

            return provider.RunQuery<SboGetDistinctShipToAddressesForCustomerView>(query);
        }
    }
}
