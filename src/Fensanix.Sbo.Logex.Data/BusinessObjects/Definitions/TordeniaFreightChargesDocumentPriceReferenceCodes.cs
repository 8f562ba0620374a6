/*
 * Names the two document amounts a freight charge price can refer to, as plain strings.
 */
namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions
{
    public static class TordeniaFreightChargesDocumentPriceReferenceCodes
    {
        public const string DOCUMENT_TOTAL = "DocumentTotal";
        public const string DOCUMENT_TOTAL_BEFORE_DISCOUNT = "DocumentTotalBeforeDiscount";
    }
}
