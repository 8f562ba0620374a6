/*
 * Codes for how pick lists are grouped for packing, stored as upper-case strings.
 */
namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions
{
    public static class TordeniaPackingPickListGroupingCodes
    {
        public const string CARD_SHIPTOCODE_ADDRESS = "CARD_SHIPTOCODE_ADDRESS";
        public const string CARD_ADDRESS = "CARD_ADDRESS";
    }
}
