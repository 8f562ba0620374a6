/*
 * Holds one calculation's current and maximum quantity, unit, a percentage and a System.Drawing
 * Color; Percentage is not derived here.
 */
using System;
using System.Drawing;

namespace Fensanix.Sbo.Logex.Data.DataObjects
{
    public class ContainerCalculationInfo
    {
        public Color Color { get; set; }
        public double Percentage { get; set; }
        public String Uom { get; set; }
        public Double CurrentQuantity { get; set; }
        public Double MaxQuantity { get; set; }
    }
}
