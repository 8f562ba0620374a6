/*
 * Serializable invoice line holding an item code, quantity and unit price, each defaulting to null
 * or 0.
 */
using System;

namespace Fensanix.Sbo.Logex.Data.DataObjects
{
    [Serializable]
    public class ThreePLInvoiceLine
    {
        public string ItemCode { get; set; }
        public double Quantity { get; set; }
        public double UnitPrice { get; set; }

    }
}
