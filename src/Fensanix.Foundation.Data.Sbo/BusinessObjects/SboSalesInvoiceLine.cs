/*
 * Document line type with no members of its own, mapped to table INV1.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
    [SboTableDefinition("INV1")]
    public class SboSalesInvoiceLine : SboDocumentLine
    {
    }
}
