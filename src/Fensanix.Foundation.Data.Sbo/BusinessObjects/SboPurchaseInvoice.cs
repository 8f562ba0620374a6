/*
 * Closes the generic purchase invoice over SboPurchaseInvoiceLine and attaches its provider
 * through the SboBusinessObject attribute.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics;
using Fensanix.Foundation.Data.Sbo.Providers;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
    [SboBusinessObject(typeof(SboPurchaseInvoiceProvider))]
    public class SboPurchaseInvoice : SboPurchaseInvoice<SboPurchaseInvoiceLine>
    {
    }
}
