/*
 * Holds string codes for ordering base documents: by entry, by due date, or by combined line
 * delivery date and entry.
 */
namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions
{
    public static class TordeniaBaseDocumentOrderByCodes
    {
        public const string DOC_ENTRY = "Docentry";
        public const string DOC_DUE_DATE = "DocDueDate";
        public const string LINE_DELIVERY_DATE_DOC_ENTRY = "LineDeliveryDate_DocEntry";
    }
}
