/*
 * Holds the six extension parameter codes as string constants. Each is GARRITIX- followed by four
 * capital letters, so only those last four letters tell the codes apart.
 */
namespace Fensanix.Sbo.Logex.Garritix.Data.BusinessObjects.Definitions
{
    public static class TordeniaGarritixExtensionParameterCodes
    {
        public const string UPDATE_INVENTORY_TRANSFER_REQUESTS_FOR_FULL_PALLET_REFILL = "GARRITIX-UITR";
        public const string CONTAINER_RECEPTION_SPLIT_MIXED_PALLETS = "GARRITIX-CNSP";
        public const string RECOMMEND_PALLET_TO_FILL_IN_PUT_AWAY = "GARRITIX-RPPA";
        public const string CAPTURE_PRODUCTION_TIME = "GARRITIX-CPRT";
        public const string CREATE_PUTAWAY_ORDERS_FOR_CONTAINER_RECEPTION = "GARRITIX-PACR";
        public const string CAPTURE_PRODUCTION_OPERATOR = "GARRITIX-CPRO";
    }
}
