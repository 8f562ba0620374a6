/*
 * Exposes one open sales document line as 43 typed properties, each converting its column again on
 * every read. Strings come from Convert.ToString and are never null, except BatchNumber, which
 * uses GetTypedValue. Five flags compare the column text with "Y" and return bool. Integers,
 * doubles and DocDueDate go through Convert and so cannot express a missing value; only
 * ShelfLifeOverride is nullable.
 */
using System;
using System.Globalization;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;

namespace Fensanix.Sbo.Logex.Data.ViewObjects
{
    /// <summary>
    /// Open sales document lines with the quantity not yet locked for picking.
    /// </summary>
    public class TordeniaSalesOrderLinesWithNotLockedQuantityView : SboRecordsetWrapper
    {
        public TordeniaSalesOrderLinesWithNotLockedQuantityView() : base()
        {
        }

        public int DocEntry
        {
            // Integer columns use Convert.ToInt32: a null value reads as 0, DBNull throws
            // InvalidCastException, and text with decimals throws FormatException.
            get { return Convert.ToInt32(this["DocEntry"], CultureInfo.InvariantCulture); }
        }

        public string ObjectType
        {
            // Reads the column ObjType, whose name differs from the property's.
            get { return Convert.ToString(this["ObjType"], CultureInfo.InvariantCulture); }
        }

        public string CardCode
        {
            get { return Convert.ToString(this["CardCode"], CultureInfo.InvariantCulture); }
        }

        public string CardName
        {
            get { return Convert.ToString(this["CardName"], CultureInfo.InvariantCulture); }
        }

        public int DocNum
        {
            get { return Convert.ToInt32(this["DocNum"], CultureInfo.InvariantCulture); }
        }

        public int LineNum
        {
            get { return Convert.ToInt32(this["LineNum"], CultureInfo.InvariantCulture); }
        }

        public string TreeType
        {
            get { return Convert.ToString(this["TreeType"], CultureInfo.InvariantCulture); }
        }

        public int TreeRootLineNum
        {
            get { return Convert.ToInt32(this["TreeRootLineNum"], CultureInfo.InvariantCulture); }
        }

        public double TreeItemQuantity
        {
            get { return Convert.ToDouble(this["TreeItemQuantity"], CultureInfo.InvariantCulture); }
        }

        public string ItemCode
        {
            get { return Convert.ToString(this["ItemCode"], CultureInfo.InvariantCulture); }
        }

        public string Description
        {
            // Reads the column spelled Dscription, so a search for the column name Description
            // will not find it.
            get { return Convert.ToString(this["Dscription"], CultureInfo.InvariantCulture); }
        }

        public string Uom
        {
            get { return Convert.ToString(this["Uom"], CultureInfo.InvariantCulture); }
        }

        public bool PartialSupplyOnHeader
        {
            // Only the exact text Y yields true: N, lowercase y, an empty string and a null column
            // all give false.
            get { return Convert.ToString(this["PartSupplyOnHeader"], CultureInfo.InvariantCulture) == "Y"; }
        }

        public bool PartialSupplyOnLine
        {
            // Header and line partial-supply flags are separate columns, and this class returns
            // both without combining them.
            get { return Convert.ToString(this["PartSupplyOnLine"], CultureInfo.InvariantCulture) == "Y"; }
        }

        public string IsCustomerCollect
        {
            // Returned as text rather than turned into bool like the five Y comparisons, so
            // callers do their own check.
            get { return Convert.ToString(this["IsCustomerCollect"], CultureInfo.InvariantCulture); }
        }

        public string PickListType
        {
            get { return Convert.ToString(this["PickListType"], CultureInfo.InvariantCulture); }
        }

        public string PickListTypeOnBusinessPartner
        {
            get { return Convert.ToString(this["PickListTypeOnBusinessPartner"], CultureInfo.InvariantCulture); }
        }

        public double NotLockedQuantity
        {
            get { return Convert.ToDouble(this["NotLockedQty"], CultureInfo.InvariantCulture); }
        }

        public DateTime DocDueDate
        {
            // Convert.ToDateTime gives DateTime.MinValue for a null value and throws on DBNull, so
            // a line without a due date either fails here or yields the minimum date.
            get { return Convert.ToDateTime(this["DocDueDate"], CultureInfo.InvariantCulture); }
        }

        public string SupplierPalletNumber
        {
            get { return Convert.ToString(this["SupplierPalletNumber"], CultureInfo.InvariantCulture); }
        }

        public string BatchNumber
        {
            // This is the only read through GetTypedValue instead of Convert, so its null and
            // empty handling follows that method rather than Convert.ToString.
            get { return GetTypedValue<string>("BatchNumber"); }
        }

        public string BatchAttributeCode1
        {
            get { return Convert.ToString(this["BatchAttributeCode1"], CultureInfo.InvariantCulture); }
        }

        public string BatchAttributeValue1
        {
            get { return Convert.ToString(this["BatchAttributeValue1"], CultureInfo.InvariantCulture); }
        }

        public string BatchAttributeCode2
        {
            get { return Convert.ToString(this["BatchAttributeCode2"], CultureInfo.InvariantCulture); }
        }

        public string BatchAttributeValue2
        {
            get { return Convert.ToString(this["BatchAttributeValue2"], CultureInfo.InvariantCulture); }
        }

        public string BatchAttributeCode3
        {
            get { return Convert.ToString(this["BatchAttributeCode3"], CultureInfo.InvariantCulture); }
        }

        public string BatchAttributeValue3
        {
            get { return Convert.ToString(this["BatchAttributeValue3"], CultureInfo.InvariantCulture); }
        }

        public string ItemPickType
        {
            get { return Convert.ToString(this["ItemPickType"], CultureInfo.InvariantCulture); }
        }

        public string ItemPickType2
        {
            get { return Convert.ToString(this["ItemPickType2"], CultureInfo.InvariantCulture); }
        }

        public bool MinimumQuantityUom2Required
        {
            get { return Convert.ToString(this["MinimumQuantityUom2Required"], CultureInfo.InvariantCulture) == "Y"; }
        }

        public double QuantityPerUom
        {
            // Not nullable: a null value becomes 0 and DBNull throws, so a 0 here may mean an
            // empty column.
            get { return Convert.ToDouble(this["QuantityPerUom"], CultureInfo.InvariantCulture); }
        }

        public int? ShelfLifeOverride
        {
            // The only nullable property here; it goes through Convertor's nullable conversion
            // instead of Convert.ToInt32.
            get { return Convertor.ConvertToInt32Nullable(this["ShelfLifeOverride"]); }
        }

        public string ShippingQualityOption
        {
            get { return Convert.ToString(this["ShippingQualityOption"], CultureInfo.InvariantCulture); }
        }

        public string PackagingType
        {
            get { return Convert.ToString(this["PackagingType"], CultureInfo.InvariantCulture); }
        }

        public double PackagingTypeQuantity
        {
            // Uses the same double conversion as NotLockedQuantity, so the same comma rule
            // applies.
            get { return Convert.ToDouble(this["PackagingTypeQuantity"], CultureInfo.InvariantCulture); }
        }

        public string SboWhsCode
        {
            get { return Convert.ToString(this["SboWhsCode"], CultureInfo.InvariantCulture); }
        }

        public string PickPackRemarks
        {
            get { return Convert.ToString(this["PickPackRemarks"], CultureInfo.InvariantCulture); }
        }

        public bool IsSampleOrder
        {
            get { return Convert.ToString(this["IsSampleOrder"], CultureInfo.InvariantCulture) == "Y"; }
        }

        public string ShipToCode
        {
            get { return Convert.ToString(this["ShipToCode"], CultureInfo.InvariantCulture); }
        }

        public string ShipToAddress
        {
            get { return Convert.ToString(this["ShipToAddress"], CultureInfo.InvariantCulture); }
        }

        public string ShipToCountryCode
        {
            get { return Convert.ToString(this["ShipToCountryCode"], CultureInfo.InvariantCulture); }
        }

        public bool AllowMultipleBatches
        {
            // True only for the exact text Y, like the other four bool properties.
            get { return Convert.ToString(this["AllowMultipleBatches"], CultureInfo.InvariantCulture) == "Y"; }
        }

        public string AutomaticShipping
        {
            // Returned as raw text, not reduced to bool.
            get { return Convert.ToString(this["AutomaticShipping"], CultureInfo.InvariantCulture); }
        }
    }
}
