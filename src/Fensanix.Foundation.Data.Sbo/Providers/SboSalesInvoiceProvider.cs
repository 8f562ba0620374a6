using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.ViewObjects;

namespace Fensanix.Foundation.Data.Sbo.Providers
{
    /// <summary>
    /// Provider class for the CRUD operations of the SboSalesInvoice business object.
    /// </summary>
    public class SboSalesInvoiceProvider : Generics.SboSalesInvoiceProvider<SboSalesInvoice, SboSalesInvoiceLine>
    {
        #region Constructors

        /// <summary>
        /// Create a new instance of a SboSalesInvoiceProvider.
        /// </summary>
        public SboSalesInvoiceProvider()
        {
        }

        /// <summary>
        /// Create a new instance of a SboSalesInvoiceProvider.
        /// </summary>
        public SboSalesInvoiceProvider(SboConnection conn)
        {
            Connection = conn;
        }

        #endregion Constructors

        /// <summary>
        /// Get unique ship to addresses
        /// </summary>
        /// <param name="customer">Customer Code</param>
        /// <returns>View containing all ship to addresses for the given customer</returns>
        public SboGetDistinctShipToAddressesForCustomerView GetDistinctShipToAddressesForCustomer(string customer)
        {
            // The customer code is checked before any query is built, so a null or empty code
            // never reaches the database.
            Fensanix.Foundation.Validate.IsNotNullOrEmpty(customer, "Customer");

            var cmdProvider = new TordeniaCommandProviderInternal(this.Connection);
            // The query text is formatted with the connection's database culture, so values
            // embedded in it follow the database's conventions rather than the thread's.
            var queryString = SboCommands.GetQueryGetDistinctShipToAddressesForCustomer(customer, this.Connection.DbCultureInfo );
            return cmdProvider.RunQuery<SboGetDistinctShipToAddressesForCustomerView>(queryString);
        }

    }
}
