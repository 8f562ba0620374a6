/*
 * Declares an abstract provider for purchase credit notes. It only narrows SboDocumentProvider to
 * purchase credit note headers and lines, so all of its behaviour comes from the base class.
 */
using Fensanix.Foundation;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics;

namespace Fensanix.Foundation.Data.Sbo.Providers.Generics
{
	public abstract class SboPurchaseCreditNoteProvider<T,S> : SboDocumentProvider<T,S>
        where T: SboPurchaseCreditNote<S>, new()
        where S: SboPurchaseCreditNoteLine, new()
	{
        #region "Functions"

        protected SboPurchaseCreditNoteProvider() : base() { }

        #endregion
    }
}
