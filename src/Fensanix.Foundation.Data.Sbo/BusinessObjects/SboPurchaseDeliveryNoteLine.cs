/*
 * Document line mapped to table PDN1, adding nothing beyond SboDocumentLine.
 */
namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
    using Fensanix.Foundation.Data.Sbo.Attributes;


	[SboTableDefinition("PDN1")]
	public class SboPurchaseDeliveryNoteLine : SboDocumentLine {
		
		public SboPurchaseDeliveryNoteLine() {}
	}
}
