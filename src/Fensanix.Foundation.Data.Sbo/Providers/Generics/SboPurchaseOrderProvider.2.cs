using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Data.Sbo.Utilities;

namespace Fensanix.Foundation.Data.Sbo.Providers.Generics
{
    /// <inheritdoc cref="SboBOProviderBase{SboPurchaseOrder}" />
    public abstract class SboPurchaseOrderProvider<T, S> : SboDocumentProvider<T, S>
        where T : SboPurchaseOrder<S>, new()
        where S : SboPurchaseOrderLine, new()
    {
        ///<summary>Constructors the provider protected.</summary>
        protected SboPurchaseOrderProvider() { }
    }
}
