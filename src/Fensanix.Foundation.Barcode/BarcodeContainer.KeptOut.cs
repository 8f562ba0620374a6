/*
 * Holds the data taken from one scanned barcode in two forms: a GS1Data object for GS1 barcodes,
 * and plain strings (FreeBarcode, ItemBarcode, ItemCode, SupplierCode, serial number) for
 * everything else. BarcodeHelper fills it and branches on whether GS1DataObject is null.
 * SerialNumber links the two forms: its setter always creates GS1Data and copies a valid serial
 * into it. GetBarcodeValues turns every property marked with CustomizationAttribute, on this
 * object and on its GS1Data, into a flat dictionary of invariant-culture strings.
 */
using System;
using System.Reflection;
using Fensanix.Foundation.GS1;
using Fensanix.Foundation.Attributes;
using Fensanix.Foundation.Diagnostics;
using System.Globalization;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.GS1.Barcodes;

namespace Fensanix.Foundation.Barcode
{
    /// <summary>
    /// Container for barcode data. Has a GS1Data object (if the barcode is a GS-1 barcode), extracted form the barcode
    /// and objects extracted from the barcode for FreeBarcode and ItemBarcode
    /// </summary>
    [Serializable]
    public class BarcodeContainer
    {
        /// <summary>
        /// Initialized static logger
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #region Constructors
        /// <summary>
        /// One static slot shared by every caller in the process; nothing in this class reads or
        /// writes it.
        /// </summary>
        public static BarcodeContainer LastBarcodeContainer;

        #endregion

        #region Properties

        /// <summary>
        /// Null means the barcode is not GS1: BarcodeHelper then builds strings and product IDs
        /// from FreeBarcode and ItemBarcode.
        /// </summary>
        private GS1Data m_gs1Data = null;

        /// <summary>
        /// Gets & sets GS1Data object. GS1Data object simplifies the work with GS1-128 barcodes.
        /// </summary>
        public GS1Data GS1DataObject
        {
            get { return m_gs1Data; }
            set { m_gs1Data = value; }
        }

        #region FreeBarcode
        private string m_freeBarcode = null;
        /// <summary>
        /// Gets & Sets the barcode value. FreeBarcode is used when the barcode is not a GS-1 barcode
        /// </summary>
        [CustomizationAttribute("FreeBarcode")]
        public string FreeBarcode
        {
            get { return m_freeBarcode; }
            set { m_freeBarcode = value;}
        }
        #endregion

        #region ItemBarcode
        private string m_itemBarcode = null;
        [CustomizationAttribute("ItemBarcode")]
        public string ItemBarcode
        {
            get { return m_itemBarcode; }
            set { m_itemBarcode = value; }
        }
        #endregion


        /// <summary>
        /// Backs SerialNumber: a serial set directly is kept here even when GS1 validation rejects
        /// it.
        /// </summary>
        private string m_freeSerialNumber = null;
        [CustomizationAttribute("SerialNumber")]
        public string SerialNumber
        {
            // A non-empty serial set directly wins; otherwise the GS1 serial is used, and the
            // result is null when there is no GS1Data.
            get { 
                if(!String.IsNullOrEmpty(m_freeSerialNumber))
                {
                    return m_freeSerialNumber;
                }else{
                    return GS1DataObject?.SerialNumber;
                }
            }
            // Setting any value, even null, creates GS1DataObject, so the container takes the GS1
            // branches in BarcodeHelper afterwards.
            set 
            {
                // add GS1DataObject if there is no such;
                if (GS1DataObject == null)
                    GS1DataObject = new GS1Data();

                m_freeSerialNumber = value;

                // don't overwrite free serial number by invalid serial number 
                // - free serial number will be used if there is no such existing in GS1DataObject.
                if (GS1DataElementValidator.CheckSerialNumber(value) == null)
                {
                    // Copied only when CheckSerialNumber returns null; a rejected value stays only
                    // in m_freeSerialNumber, which the getter still returns first.
                    GS1DataObject.SerialNumber = value;  
                }
            }
        }

        [CustomizationAttribute("ItemCode")]
        public string ItemCode
        {
            get;
            set;
        }

        [CustomizationAttribute("SupplierCode")]
        public string SupplierCode
        {
            get;
            set;
        }
        #endregion

        /// <summary>
        /// Clears the product information related values
        /// </summary>
        public void ClearProductInfo()
        {
            // Clears only the product fields; SupplierCode, serial number and GS1 fields other
            // than GTIN and GTINLU (such as VariableGTIN) are kept.
            m_freeBarcode = null;
            ItemCode = null;
            m_itemBarcode = null;
            if (m_gs1Data != null)
            {
                m_gs1Data.GTIN = null;
                m_gs1Data.GTINLU = null;
            }
        }

        /// <summary>
        /// Gets dictionary, which keys are attribute names and values are values of the attributes.
        /// </summary>
        ///
        public TordeniaDictionary<String, String> GetBarcodeValues()
        {
            TordeniaDictionary<String, String> result = new TordeniaDictionary<String, String>();
            // Uses the static type, so only BarcodeContainer's public properties are scanned, not
            // those of a derived class.
            PropertyInfo[] barcodeProperties = typeof(BarcodeContainer).GetProperties();
            ExtractBarcodeProperties(result, this, barcodeProperties, "Barcode." );

            // With no GS1Data a fresh instance is read, so the "Barcode.GS1." keys are present
            // whether or not the barcode was GS1.
            GS1Data gs1Data = GS1DataObject ?? new GS1Data();

            PropertyInfo[] gs1properties = gs1Data.GetType().GetProperties();
            ExtractBarcodeProperties(result, gs1Data, gs1properties, "Barcode.GS1.");

            return result;
        }

        private void ExtractBarcodeProperties(TordeniaDictionary<String, String> result, Object parent, PropertyInfo[] dataProperties, String keyPrefix)
        {
            foreach (var barcodeProperty in dataProperties)
            {
                if (Attribute.IsDefined(barcodeProperty, typeof(CustomizationAttribute)))
                {
                    // The attribute's Name, not the property name, forms the key: SerialNumber is
                    // published as "Barcode.SerialNumber" and ItemCode as "Barcode.ItemCode".
                    CustomizationAttribute customattribute = (CustomizationAttribute) barcodeProperty.GetCustomAttribute(typeof(CustomizationAttribute));
                    String barcodeKey = customattribute.Name;
                    object barcodeValue = barcodeProperty.GetValue(parent);
                    result.Add(keyPrefix + barcodeKey, ToCultureInvariantString(barcodeValue));
                }
            }
        }

        /// <summary>
        /// Formats values without the current culture, so decimal separators and date order do not
        /// depend on the machine's locale.
        /// </summary>
        private string ToCultureInvariantString(object value)
        {
            if (value == null)
            {
                return null;
            }
            else if (value.GetType() == typeof(Decimal))
            {
                return ((Decimal)value).ToString(CultureInfo.InvariantCulture);
            }
            else if (value.GetType() == typeof(Decimal?))
            {
                Decimal? decimalValue = ((Decimal?)value);

                if (decimalValue == null)
                {
                    return null;
                }
                else
                {
                    return decimalValue.Value.ToString(CultureInfo.InvariantCulture);
                }
            }
            else if (value.GetType() == typeof(Double))
            {
                // Doubles go through decimal, which keeps at most 15 significant digits: 0.1
                // becomes "0.1", not a longer binary expansion. NaN, infinity or values beyond
                // decimal's range throw OverflowException here.
                Decimal decimalValue = (Decimal) ((Double)value);
                return decimalValue.ToString(CultureInfo.InvariantCulture);
            }
            else if (value.GetType() == typeof(Double?))
            {
                Double? doubleValue = ((Double?)value);
                Decimal? decimalValue = doubleValue != null ? (decimal)doubleValue.GetValueOrDefault() : (Decimal?)null;

                if (decimalValue == null)
                {
                    return null;
                }
                else
                {
                    return decimalValue.Value.ToString(CultureInfo.InvariantCulture);
                }
            }
            else if (value.GetType() == typeof(DateTime))
            {
                // The invariant culture gives month/day/year with a 24-hour time.
                return ((DateTime)value).ToString(CultureInfo.InvariantCulture);
            }
            else if (value.GetType() == typeof(DateTime?))
            {
                DateTime? dateTimeValue = ((DateTime?)value);

                if (dateTimeValue == null)
                {
                    return null;
                }
                else
                {
                    return dateTimeValue.GetValueOrDefault().ToString(CultureInfo.InvariantCulture);
                }
            }
            else
            {
                // Strings and every other type use their own ToString.
                String stringValue = value.ToString();
                return stringValue;
            }
        }
    }
}
