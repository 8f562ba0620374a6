/*
 * Exposes one inventory row as typed properties, each converting its column again on every read
 * rather than caching it. Text columns go through Convert.ToString with the invariant culture, so
 * they come back as an empty string, never null, for a null or DBNull value. The best-before date
 * and the second-unit quantity go through Convertor's nullable conversions. The three integer keys
 * go through NullableInt32, which checks a companion null-flag column before trusting the value.
 */
using System;
using System.Globalization;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.Utilities;

namespace Fensanix.Sbo.Logex.Data.ViewObjects
{
    /// <summary>
    /// Inventory rows per location, logistic unit and batch.
    /// </summary>
    public class TordeniaInventoryView : SboRecordsetWrapper
    {
        public TordeniaInventoryView() : base()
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

        public int? ItemTransactionalKey
        {
            get { return NullableInt32("ItemTransactionalKey"); }
        }

        public string BatchNumber
        {
            // Reads the column BatchNumber1, not BatchNumber, so the property and the column must
            // be renamed separately.
            get { return Convert.ToString(this["BatchNumber1"], CultureInfo.InvariantCulture); }
        }

        public string BatchNumber2
        {
            get { return Convert.ToString(this["BatchNumber2"], CultureInfo.InvariantCulture); }
        }

        public DateTime? BestBeforeDate
        {
            get { return Convertor.ConvertToDateTimeNullable(this["BestBeforeDate"]); }
        }

        public string QualityStatusCode
        {
            // The column is named QualityStatus; only the property carries the Code suffix.
            get { return Convert.ToString(this["QualityStatus"], CultureInfo.InvariantCulture); }
        }

        public string StorLocCode
        {
            get { return Convert.ToString(this["StorLocCode"], CultureInfo.InvariantCulture); }
        }

        public int? LUID
        {
            // Goes through the null-flag check like ItemTransactionalKey and MasterLUID, so an
            // empty value reads as null rather than 0 when the query supplies the flag column.
            get { return NullableInt32("LUID"); }
        }

        public int? MasterLUID
        {
            get { return NullableInt32("MasterLUID"); }
        }

        public string SSCC
        {
            get { return Convert.ToString(this["SSCC"], CultureInfo.InvariantCulture); }
        }

        public string LogisticCarrierCode
        {
            get { return Convert.ToString(this["LogisticCarrierCode"], CultureInfo.InvariantCulture); }
        }

        /// <summary>
        /// "Y" for a full pallet.
        /// </summary>
        public string IsFullPallet
        {
            get { return Convert.ToString(this["IsFullPallet"], CultureInfo.InvariantCulture); }
        }

        /// <summary>
        /// "Y" when the unit is ready for shipping.
        /// </summary>
        public string IsReadyForShipping
        {
            get { return Convert.ToString(this["IsReadyForShipping"], CultureInfo.InvariantCulture); }
        }

        public double Quantity
        {
            get { return Convert.ToDouble(this["Quantity"], CultureInfo.InvariantCulture); }
        }

        public double? QuantityUom2
        {
            get { return Convertor.ConvertToDoubleNullable(this["QuantityUom2"]); }
        }

        public string Uom
        {
            get { return Convert.ToString(this["Uom"], CultureInfo.InvariantCulture); }
        }

        public string Uom2
        {
            get { return Convert.ToString(this["Uom2"], CultureInfo.InvariantCulture); }
        }

        /// <summary>
        /// An integer column, null where the query's "_IsNull" flag of it says so: the DI API reads an
        /// empty integer as 0.
        /// </summary>
        private int? NullableInt32(string column)
        {
            // The flag column's name is derived from the value column's name, so each integer
            // column needs its own flag in the query.
            string nullFlagColumn = SboRecordsetHelper.GetSpecialColumnNameForNullCheck(column);
            // Scans every field name because the query may leave the flag column out; when it is
            // absent, nothing matches and the raw value is converted as is.
            for (int i = 0; i < FieldCount; i++)
            {
                // Only a flag equal to 1 nulls the value: with flag 0 a LUID of 0 comes back as 0,
                // and with flag 1 it comes back as null whatever the LUID column holds.
                if (GetFieldName(i) == nullFlagColumn && Convert.ToInt32(this[nullFlagColumn], CultureInfo.InvariantCulture) == 1)
                {
                    return null;
                }
            }
            return Convertor.ConvertToInt32Nullable(this[column]);
        }
    }
}
