/*
 * Declares the document line type mapped to table RPC1, and the purchase credit note that closes
 * the generic base over that line type and attaches its provider.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics;
using Fensanix.Foundation.Data.Sbo.Providers;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
    [SboTableDefinition("RPC1")]
    public class SboPurchaseCreditNoteLine : SboDocumentLine
    {
    }

    [SboBusinessObject(typeof(SboPurchaseCreditNoteProvider))]
    public class SboPurchaseCreditNote : SboPurchaseCreditNote<SboPurchaseCreditNoteLine>
    {
    }
}
