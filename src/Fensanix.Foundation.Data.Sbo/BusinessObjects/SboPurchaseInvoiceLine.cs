/*
 * Document line type with no members of its own, mapped to table PCH1.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
    [SboTableDefinition("PCH1")]
    public class SboPurchaseInvoiceLine : SboDocumentLine
    {
    }
}
