/*
 * Pairs an item code and a location code with a replenish quantity, held here as decimal rather
 * than the double used in ReplenishInfo.
 */
namespace Fensanix.Sbo.Logex.CalvaRex.DataObjects
{
    public class StorageItem
    {
        public string ItemCode {
            get;
            set;
        }

        public string LocationCode {
            get;
            set;
        }

        public decimal ReplenishQuantity {
            get;
            set;
        }
    }
}
