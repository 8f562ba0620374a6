/*
 * Payment document targets with explicit numbers: customer 0, account 1, supplier 2.
 */
namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
	public enum SboPaymentDocType
	{
		Account = 1,
		Customer = 0,
		Supplier = 2
	}
}
