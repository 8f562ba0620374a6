/*
 * Kinds of special document line: free text or subtotal.
 */
namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
	public enum SboDocumentSpecialLineType
	{
		Text,
		Subtotal
	}
}
