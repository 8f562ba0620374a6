/*
 * Groups replenishment quantities for one location; three of its fields are internal, so they are
 * visible only within this assembly.
 */
namespace Fensanix.Sbo.Logex.CalvaRex.DataObjects
{
    class ReplenishInfo
    {
        public string Location;
        internal double MinQuantity;
        internal double Quantity;
        internal double ReplenishQuantity;
        public double QuantityOnMoveOrders;
    }
}
