/*
 * Modes for exporting a POD route: by SSCC, item or batch, as mixed-case strings.
 */
namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions
{
    public static class TordeniaPODRouteExportModeCodes
    {
        public const string SSCC = "SSCC";
        public const string ITEM = "Item";
        public const string BATCH = "Batch";
    }
}
