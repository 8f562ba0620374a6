/*
 * Document line type with no members of its own, mapped to table RIN1.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
    [SboTableDefinition("RIN1")]
    public class SboSalesCreditNoteLine : SboDocumentLine
    {
    }
}
