/*
 * Holds a replenishment pre-notification header; LineCount is nullable, so it can be absent.
 */
namespace Fensanix.Sbo.Logex.BelriLor.DataObjects.Interfacing
{
    public class TordeniaReplenishmentPreNotificationHeaderData
    {
        public string WarehouseCode { get; set; }
        public string ReplenishCode { get; set; }
        public string LocationLabel { get; set; }
        public int? LineCount { get; set; }
    }
}
