using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics;

namespace Fensanix.Foundation.Data.Sbo.Providers.Generics
{
    /// <summary>
    /// Base provider for SBO document.
    /// </summary>
    /// <typeparam name="T">A type that is derived from <see cref="SboDocument{S}"/>.</typeparam>
    /// <typeparam name="S">A type that is derived from <see cref="SboPurchaseInvoiceLine"/>.</typeparam>
    public abstract class SboPurchaseInvoiceProvider<T, S> : SboDocumentProvider<T, S>
        where T : SboPurchaseInvoice<S>, new()
        where S : SboPurchaseInvoiceLine, new()
    {

    }
}
