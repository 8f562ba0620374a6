/*
 * Splits stock for one unit of measure into available and unavailable quantity and weight, each
 * nullable.
 */
namespace Fensanix.Sbo.Logex.BelriLor.DataObjects.Interfacing
{
    public class TordeniaSTOLineData
    {
        public string UomCode { get; set; }
        public double? AvailableQuantity { get; set; }
        public double? AvailableWeight { get; set; }
        public double? UnavailableQuantity { get; set; }
        public double? UnavailableWeight { get; set; }
    }
}
