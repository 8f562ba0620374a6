/*
 * Provides sales delivery notes with typed lines, taking every document operation from
 * SboDocumentProvider.
 */
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.ViewObjects;
using Fensanix.Foundation.Data.Sbo.Utilities;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics;

namespace Fensanix.Foundation.Data.Sbo.Providers.Generics {
    /// <summary>
    /// T is the delivery note over lines S; both need public parameterless constructors.
    /// </summary>
    public abstract class SboSalesDeliveryNoteProvider<T, S> : SboDocumentProvider<T, S>
        where T : SboSalesDeliveryNote<S>, new()
        where S : SboSalesDeliveryNoteLine, new()
    {
        protected SboSalesDeliveryNoteProvider() {
        }
    }
}
