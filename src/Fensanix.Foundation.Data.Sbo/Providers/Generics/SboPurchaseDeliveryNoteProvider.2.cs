using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Data.Sbo.Utilities;

namespace Fensanix.Foundation.Data.Sbo.Providers.Generics
{
    /// <inheritdoc cref="SboBOProviderBase{SboPurchaseOrder}" />
    public abstract class SboPurchaseDeliveryNoteProvider<T, S> : SboDocumentProvider<T, S>
        where T : SboPurchaseDeliveryNote<S>, new()
        where S : SboPurchaseDeliveryNoteLine, new()
    {
        ///<summary>Constructors the provider protected.</summary>
        protected SboPurchaseDeliveryNoteProvider() { }
    }
}
