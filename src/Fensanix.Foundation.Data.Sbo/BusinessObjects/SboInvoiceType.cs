/*
 * Invoice kind codes, with -1 used for all transactions.
 */
namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
	public enum SboInvoiceType
	{
		Invoice = 13,
		AllTransactions = -1,
		APCorrectionInvoice = 163
	}
}
