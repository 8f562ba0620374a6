/*
 * Third-party logistics item type codes for inbound and outbound document, line and quantity
 * counts; the outbound line code is OU-LIN, not OU-LINE.
 */
namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions
{
    public static class TordeniaThreePLItemTypeCodes
    {
        public const string INBOUND_DOC_COUNT = "IN-DOC";
        public const string INBOUND_LINE_COUNT = "IN-LINE";
        public const string INBOUND_ITEM_QUANTITY = "IN-QTY";
        public const string OUTBOUND_DOC_COUNT = "OU-DOC";
        public const string OUTBOUND_LINE_COUNT = "OU-LIN";
        public const string OUTBOUND_ITEM_QUANTITY = "OU-QTY";
    }
}
