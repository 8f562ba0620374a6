/*
 * Ways to compute the storage price: from daily final stock or from daily used locations.
 */
namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions
{
    public static class TordeniaThreePLStoragePriceCalculationTypeCodes
    {
        public const string DAILY_FINAL_STOCK = "DailyFinalStock";
        public const string DAILY_USED_LOCATION = "DailyUsedLocations";
    }
}
