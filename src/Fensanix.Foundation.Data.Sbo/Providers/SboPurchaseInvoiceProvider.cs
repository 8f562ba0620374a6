/*
 * Binds the generic purchase invoice provider to the concrete invoice and invoice line business
 * object types.
 */
using Fensanix.Foundation.Data.Sbo.BusinessObjects;

namespace Fensanix.Foundation.Data.Sbo.Providers
{
    public class SboPurchaseInvoiceProvider : Generics.SboPurchaseInvoiceProvider<SboPurchaseInvoice, SboPurchaseInvoiceLine>
	{
		public SboPurchaseInvoiceProvider()
		{
		}

        /// <summary>
        /// Accepts only an SboConnection, not any TordeniaDbConnection.
        /// </summary>
        public SboPurchaseInvoiceProvider(SboConnection conn)
		{
			Connection = conn;
		}
	}
}
