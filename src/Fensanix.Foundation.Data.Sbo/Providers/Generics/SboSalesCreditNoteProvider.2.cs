/*
 * Declares an abstract provider for sales credit notes. It adds nothing to SboDocumentProvider
 * except that it restricts the header and line types to sales credit notes.
 */
using Fensanix.Foundation;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics;

namespace Fensanix.Foundation.Data.Sbo.Providers.Generics
{
	public abstract class SboSalesCreditNoteProvider<T,S> : SboDocumentProvider<T,S>
        where T: SboSalesCreditNote<S>, new()
        where S : SboSalesCreditNoteLine, new()
	{
		#region "Functions"

		protected SboSalesCreditNoteProvider(): base() { }

		#endregion
	}
}
