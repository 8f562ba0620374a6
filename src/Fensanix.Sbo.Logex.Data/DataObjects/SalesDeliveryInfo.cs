/*
 * Transport details for a sales delivery: an optional tracking number, license plate, driver name
 * and trailer number.
 */
namespace Fensanix.Sbo.Logex.Data.DataObjects
{
    public class SalesDeliveryInfo
    {
        public int? TrackingNumber { get; set; }

        public string LicensePlate { get; set; }

        public string DriverName { get; set; }

        public string TrailerNumber { get; set; }
    }   
}
