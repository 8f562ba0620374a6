/*
 * Closes the generic purchase invoice provider over SboPurchaseInvoice and its line type and adds
 * only constructors. The connection overload sets the inherited Connection after the base
 * constructor runs.
 */
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Providers.Generics;

namespace Fensanix.Foundation.Data.Sbo.Providers
{
    public class SboPurchaseInvoiceProvider : SboPurchaseInvoiceProvider<SboPurchaseInvoice, SboPurchaseInvoiceLine>
    {
        public SboPurchaseInvoiceProvider()
            : base()
        {
        }

        public SboPurchaseInvoiceProvider(SboConnection conn)
            : base()
        {
            Connection = conn;
        }
    }
}
