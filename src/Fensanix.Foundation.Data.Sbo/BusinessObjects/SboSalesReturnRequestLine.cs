/*
 * Document line type mapped to table RRR1, adding nothing to SboDocumentLine.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
	[SboTableDefinition("RRR1")]
    public class SboSalesReturnRequestLine : SboDocumentLine
    {
    }
}
