/*
 * Binds the generic document provider to purchase orders and their lines; all behaviour is
 * inherited from SboDocumentProvider.
 */
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics;

namespace Fensanix.Foundation.Data.Sbo.Providers.Generics
{
    public abstract class SboPurchaseOrderProvider<T, S> : SboDocumentProvider<T, S>
        where T : SboPurchaseOrder<S>, new()
        where S : SboPurchaseOrderLine, new() 
    {
        protected SboPurchaseOrderProvider()
        {
        }
    }
}
