/*
 * Holds one replenishment row for an item and storage location: its limits, current and ordered
 * quantities, and replenishment and pick list amounts. All of these amounts are read as doubles
 * through GetTypedValue. Nothing is computed here, so any relation between QtyToReplenish,
 * ReplenishQty and the other figures comes from the row's data.
 */
using System;
using System.Globalization;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;

namespace Fensanix.Sbo.Logex.Data.ViewObjects
{
    public class TordeniaLocationsToReplenishView : SboRecordsetWrapper
    {
        public string ItemCode
        {
            // ItemCode and StorLocCode use Convert.ToString, so a null column gives an empty
            // string.
            get { return Convert.ToString(this["ItemCode"], CultureInfo.InvariantCulture); }
        }

        public string StorLocCode
        {
            get { return Convert.ToString(this["StorLocCode"], CultureInfo.InvariantCulture); }
        }

        public double MaxNumberOfItems
        {
            get { return GetTypedValue<double>("MaxNumberOfItems"); }
        }

        public double MinNumberOfItems
        {
            get { return GetTypedValue<double>("MinNumberOfItems"); }
        }

        public double QtyOnRepOrder
        {
            get { return GetTypedValue<double>("QtyOnRepOrder"); }
        }

        public double QtyOnStorLoc
        {
            get { return GetTypedValue<double>("QtyOnStorLoc"); }
        }

        public double QtyToReplenish
        {
            get { return GetTypedValue<double>("QtyToReplenish"); }
        }

        public double ReplenishQty
        {
            get { return GetTypedValue<double>("ReplenishQty"); }
        }

        public double QtyToReplenishPickList
        {
            get { return GetTypedValue<double>("QtyToReplenishPickList"); }
        }

        public double PickListQuantity
        {
            get { return GetTypedValue<double>("PickListQuantity"); }
        }
    }
}
