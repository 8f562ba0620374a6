/*
 * Generic base for purchase credit note providers; it adds nothing to SboDocumentProvider beyond
 * tying the document type T and line type S to the purchase credit note types.
 */
using SAPbobsCOM;


using Fensanix.Foundation;
using Fensanix.Foundation.Diagnostics;

using Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Utilities;

namespace Fensanix.Foundation.Data.Sbo.Providers.Generics
{
    public abstract class SboPurchaseCreditNoteProvider<T, S> : SboDocumentProvider<T, S>
        where T : SboPurchaseCreditNote<S>, new()
        where S : SboPurchaseCreditNoteLine, new()
    {
        #region CTOR

        protected SboPurchaseCreditNoteProvider() { }

        #endregion
    }

}
