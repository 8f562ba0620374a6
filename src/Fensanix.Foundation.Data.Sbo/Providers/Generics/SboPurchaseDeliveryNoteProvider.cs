/*
 * Binds the generic document provider to purchase delivery notes and their lines. All behaviour is
 * inherited, and derived classes fix T and S.
 */
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics;

namespace Fensanix.Foundation.Data.Sbo.Providers.Generics
{
    public abstract class SboPurchaseDeliveryNoteProvider<T, S> : SboDocumentProvider<T, S>
        where T : SboPurchaseDeliveryNote<S>, new()
        where S : SboPurchaseDeliveryNoteLine, new()
    {
        protected SboPurchaseDeliveryNoteProvider()
        {
        }
    }
}
