/*
 * Wraps a free stock recordset row per item and quality status, with typed getters for codes,
 * quantities, locked quantities and unit of measure. Quantity and QuantityUom2 also have setters
 * that write through the indexer into the current row, so a caller can adjust a row's values in
 * place. The other views of free stock derive from this one and add their own columns.
 */
using System;
using System.Globalization;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;

namespace Fensanix.Sbo.Logex.Data.ViewObjects
{
    /// <summary>
    /// Free stock per item and quality status. Quantity and QuantityUom2 can be set, which writes the value into the current row.
    /// </summary>
    public class TordeniaGetFreeStockItemQualityStatusView : SboRecordsetWrapper
    {
        public TordeniaGetFreeStockItemQualityStatusView() : base()
        {
        }

        public string ItemCode
        {
            get { return Convert.ToString(this["ItemCode"], CultureInfo.InvariantCulture); }
        }

        public string ItemName
        {
            get { return Convert.ToString(this["ItemName"], CultureInfo.InvariantCulture); }
        }

        public string QualityStatusCode
        {
            get { return Convert.ToString(this["QualityStatusCode"], CultureInfo.InvariantCulture); }
        }

        public double Quantity
        {
            get { return Convert.ToDouble(this["Quantity"], CultureInfo.InvariantCulture); }
            // The setter writes the double into the current row's Quantity column through the
            // indexer, and the getter reads it back with invariant culture.
            set { this["Quantity"] = value; }
        }

        public double? QuantityUom2
        {
            get { return Convertor.ConvertToDoubleNullable(this["QuantityUom2"]); }
            // Null can be assigned and is written into the column as it is; the getter reads
            // through ConvertToDoubleNullable.
            set { this["QuantityUom2"] = value; }
        }

        public double LockedQuantity
        {
            get { return Convert.ToDouble(this["LockedQuantity"], CultureInfo.InvariantCulture); }
        }

        public double LockedQuantityUom2
        {
            get { return Convert.ToDouble(this["LockedQuantityUom2"], CultureInfo.InvariantCulture); }
        }

        public string Uom
        {
            get { return Convert.ToString(this["Uom"], CultureInfo.InvariantCulture); }
        }
    }
}
