/*
 * Carries one move-order line in memory: an item code, a quantity and a source location, each a
 * plain auto-property.
 */
namespace Fensanix.Sbo.Logex.CalvaRex.DataObjects {
    class PLMoveOrderLine {
        public PLMoveOrderLine(){ }

        public string ItemCode {
            get;
            set;
        }
        public double Quantity {
            get;
            set;
        }

        public string SourceLocation {
            get;
            set;
        }
    }
}
