/*
 * Closes the generic sales order provider over the concrete SboSalesOrder header and line types.
 * It adds one query that lists the distinct ship-to addresses of a customer. That query is built
 * as text and run through the command provider, not through the DI API objects.
 */
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;
using Fensanix.Foundation.Data.Sbo.ViewObjects;

namespace Fensanix.Foundation.Data.Sbo.Providers
{
    public class SboSalesOrderProvider : SboSalesOrderProvider<SboSalesOrder, SboSalesOrderLine>
    {
        // ----------------------------------------------------------------------------

        #region Constructors
        /// <summary> 
        /// Public constructor.
        /// </summary> 
        public SboSalesOrderProvider() { }

        public SboSalesOrderProvider(TordeniaDbConnection conn)
        {
            Connection = conn;
        }
        #endregion

        // ----------------------------------------------------------------------------

        #region public Methods

        // ----------------------------------------------------------------------------

        public SboGetDistinctShipToAddressesForCustomerView GetDistinctShipToAddressesForCustomer(string customer)
        {
            // An empty or null customer code is rejected before any query text is built.
            Validate.IsNotNullOrEmpty(customer, "Customer");
            TordeniaCommandProviderInternal tordenia = new TordeniaCommandProviderInternal(this.Connection);
            // The connection's DbCultureInfo is passed so the builder can format the customer
            // value in the database's culture.
            string query = SboCommands.GetQueryGetDistinctShipToAddressesForCustomer(customer,Connection.DbCultureInfo);
            // The command provider maps the result rows into the view type, so the view's shape
            // must match the columns the query returns.
            return tordenia.RunQuery<SboGetDistinctShipToAddressesForCustomerView>(query);
        }

        #endregion

        // ----------------------------------------------------------------------------

    }
 }
