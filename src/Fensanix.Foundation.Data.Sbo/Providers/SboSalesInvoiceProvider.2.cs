/*
 * Closes the generic sales invoice provider over SboSalesInvoice and its line type, and adds one
 * lookup: a customer's distinct ship-to addresses. SboCommands builds that query with the
 * connection's culture, and a command provider on the same connection runs it and returns the view
 * object.
 */
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.ViewObjects;
using Fensanix.Foundation.Diagnostics;

namespace Fensanix.Foundation.Data.Sbo.Providers
{
    public class SboSalesInvoiceProvider : SboSalesInvoiceProvider<SboSalesInvoice, SboSalesInvoiceLine>
    {
        public SboSalesInvoiceProvider()
            : base()
        {
        }

        public SboSalesInvoiceProvider(SboConnection conn)
            : base()
        {
            Connection = conn;
        }

        /// <summary>
        /// Gets the distinct ship to addresses.
        /// </summary>
        /// <param name="customer">Customer code.</param>
        /// <returns>View object with result.</returns>
        public SboGetDistinctShipToAddressesForCustomerView GetDistinctShipToAddressesForCustomer(string customer)
        {
            // A null or empty customer code is rejected before any query is built.
            Validate.IsNotNullOrEmpty(customer, "Customer");

            // Connection must already be set, because both this command provider and the
            // DbCultureInfo in the next step are taken from it.
            TordeniaCommandProviderInternal testProvider = new TordeniaCommandProviderInternal(Connection);

            string query = SboCommands.GetQueryGetDistinctShipToAddressesForCustomer(customer, Connection.DbCultureInfo);

            return testProvider.RunQuery<SboGetDistinctShipToAddressesForCustomerView>(query);
        }
    }
}
