/*
 * Closes the generic sales invoice over SboSalesInvoiceLine and attaches its provider through the
 * SboBusinessObject attribute.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics;
using Fensanix.Foundation.Data.Sbo.Providers;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
    [SboBusinessObject(typeof(SboSalesInvoiceProvider))]
    public class SboSalesInvoice : SboSalesInvoice<SboSalesInvoiceLine>
    {
    }
}
