/*
 * Kinds of business partner: customer, supplier or lead.
 */
namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
	public enum SboCardType
	{
		Customer,
		Supplier,
		Lead
	}
}
