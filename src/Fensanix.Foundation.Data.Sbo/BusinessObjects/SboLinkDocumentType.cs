/*
 * Linkable document types with fixed, non-contiguous numeric values, so a stored number maps to a
 * member only when it equals one exactly.
 */
namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
    public enum SboLinkDocumentType
    {
        SalesCreditNote = 14,
        SalesDeliveryNote = 15,
        SalesInvoice = 13,
        SalesOrder = 17,
        SalesQuotation = 23,
        SalesReturn = 16,
        PurchaseCreditNote = 19,
        PurchaseDeliveryNote = 20,
        PurchaseInvoice = 18,
        PurchaseOrder = 22,
        PurchaseReturn = 21,

        ProductionOrder = 202,

        ProductionReceipt = 59,
        StockTransferRequest = 1250000001,
        StockTransfer = 67,
        /// <summary>
        /// NoLink uses -1, below every other value here.
        /// </summary>
        NoLink = -1,
        SalesReturnRequest = 234000031 
    }
}
