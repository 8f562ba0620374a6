/*
 * Presents an inventory report row in which nearly every column is read through Convert.ToString,
 * so a null becomes an empty string. Quantity reads null as 0, QuantityUom2 goes through the
 * nullable convertor, and IsFullPallet is typed by GetTypedValue.
 */
using System;
using System.Globalization;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;

namespace Fensanix.Sbo.Logex.Data.ViewObjects
{
    public class TordeniaInventoryReportView : SboRecordsetWrapper
    {
        public TordeniaInventoryReportView() : base()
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

        public string ItemGroupCode
        {
            // This reads the column ItmsGrpCod.
            get { return Convert.ToString(this["ItmsGrpCod"], CultureInfo.InvariantCulture); }
        }

        public string BatchNumber1
        {
            get { return Convert.ToString(this["BatchNumber1"], CultureInfo.InvariantCulture); }
        }

        public string BatchNumber2
        {
            get { return Convert.ToString(this["BatchNumber2"], CultureInfo.InvariantCulture); }
        }

        public string BestBeforeDate
        {
            // The date is kept as text and not parsed. If the column holds a DateTime, it is
            // formatted with the invariant culture's date and time pattern, and a null column
            // gives an empty string.
            get { return Convert.ToString(this["BestBeforeDate"], CultureInfo.InvariantCulture); }
        }

        public string BarCode
        {
            get { return Convert.ToString(this["BarCode"], CultureInfo.InvariantCulture); }
        }

        public string SSCC
        {
            get { return Convert.ToString(this["SSCC"], CultureInfo.InvariantCulture); }
        }

        public string StorLocCode
        {
            get { return Convert.ToString(this["StorLocCode"], CultureInfo.InvariantCulture); }
        }

        public string Warehouse
        {
            get { return Convert.ToString(this["Warehouse"], CultureInfo.InvariantCulture); }
        }

        public string QualityStatusCode
        {
            // This reads the column QualityStatus, not QualityStatusCode.
            get { return Convert.ToString(this["QualityStatus"], CultureInfo.InvariantCulture); }
        }

        public double Quantity
        {
            get { return Convert.ToDouble(this["Quantity"], CultureInfo.InvariantCulture); }
        }

        public double? QuantityUom2
        {
            get { return Convertor.ConvertToDoubleNullable(this["QuantityUom2"]); }
        }

        public bool IsFullPallet
        {
            // Read as a boolean, unlike TordeniaGetFreeStockLUIDView, which compares the same column
            // name to "Y".
            get { return GetTypedValue<bool>("IsFullPallet"); }
        }
    }
}
