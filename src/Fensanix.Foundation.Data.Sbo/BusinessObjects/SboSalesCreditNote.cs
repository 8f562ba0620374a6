/*
 * Closes the generic sales credit note over SboSalesCreditNoteLine and attaches its provider
 * through the SboBusinessObject attribute.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Generics;
using Fensanix.Foundation.Data.Sbo.Providers;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
    [SboBusinessObject(typeof(SboSalesCreditNoteProvider))]
    public class SboSalesCreditNote : SboSalesCreditNote<SboSalesCreditNoteLine>
    {
    }
}
