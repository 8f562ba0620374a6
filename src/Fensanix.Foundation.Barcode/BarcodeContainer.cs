/*
 * Holds an item's barcode fields next to a GS1Data object and flattens both into a string
 * dictionary. GetBarcodeValues reflects over the Customization-tagged properties of this class and
 * of GS1Data. ExtractBarcodeProperties keys each one by a prefix plus the attribute name and
 * formats its value through ToCultureInvariantString. The serial number is stored twice: as free
 * text here and, when it passes a check, inside the GS1 data.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Fensanix.Foundation.Attributes;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.GS1;

namespace Fensanix.Foundation.Barcode;

[Serializable]
public class BarcodeContainer
{
    private static readonly ILog s_log = LogProviderCommon.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    private GS1Data m_gs1Data;

    public static BarcodeContainer LastBarcodeContainer;

    private string m_freeBarcode;

    private string m_itemBarcode;

    private string m_freeSerialNumber;

    public GS1Data GS1DataObject
    {
        get
        {
            return m_gs1Data;
        }
        set
        {
            m_gs1Data = value;
        }
    }

    [Customization("FreeBarcode")]
    public string FreeBarcode
    {
        get
        {
            return m_freeBarcode;
        }
        set
        {
            m_freeBarcode = value;
        }
    }

    [Customization("ItemBarcode")]
    public string ItemBarcode
    {
        get
        {
            return m_itemBarcode;
        }
        set
        {
            m_itemBarcode = value;
        }
    }

    [Customization("SerialNumber")]
    public string SerialNumber
    {
        // A non-empty free serial wins; an empty or null one falls through to the GS1 serial, or
        // to null when there is no GS1 data.
        get
        {
            if (!string.IsNullOrEmpty(m_freeSerialNumber))
            {
                return m_freeSerialNumber;
            }
            return GS1DataObject?.SerialNumber;
        }
        set
        {
            // The GS1 data is created on demand, so it exists after any serial assignment.
            if (GS1DataObject == null)
            {
                GS1DataObject = new GS1Data();
            }
            m_freeSerialNumber = value;
            // The GS1 copy changes only when CheckSerialNumber returns null; otherwise it keeps
            // its old value while the getter already returns the new free value.
            if (GS1DataElementValidator.CheckSerialNumber(value) == null)
            {
                GS1DataObject.SerialNumber = value;
            }
        }
    }

    [Customization("ItemCode")]
    public string ItemCode { get; set; }

    [Customization("SupplierCode")]
    public string SupplierCode { get; set; }

    /// <summary>
    /// Resets the product identity: free barcode, item code, item barcode and the GS1 GTIN and
    /// GTINLU. The serial number, supplier code and other GS1 fields are kept.
    /// </summary>
    public void ClearProductInfo()
    {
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
    /// For example, FreeBarcode becomes key "Barcode.FreeBarcode" and GS1 properties get
    /// "Barcode.GS1." plus their attribute name; GS1DataObject has no attribute and is not listed.
    /// </summary>
    public TordeniaDictionary<string, string> GetBarcodeValues()
    {
        TordeniaDictionary<string, string> barcodeValues = new TordeniaDictionary<string, string>();
        PropertyInfo[] properties = typeof(BarcodeContainer).GetProperties();
        ExtractBarcodeProperties(barcodeValues, this, properties, "Barcode.");
        // With no GS1 data a new GS1Data is read instead, so the GS1 keys appear either way,
        // carrying that object's values.
        GS1Data gs1Data = GS1DataObject ?? new GS1Data();
        PropertyInfo[] gs1Properties = gs1Data.GetType().GetProperties();
        ExtractBarcodeProperties(barcodeValues, gs1Data, gs1Properties, "Barcode.GS1.");
        return barcodeValues;
    }

    private void ExtractBarcodeProperties(TordeniaDictionary<string, string> result, object parent, PropertyInfo[] dataProperties, string keyPrefix)
    {
        foreach (PropertyInfo propertyInfo in dataProperties)
        {
            // Untagged properties are skipped; the attribute's Name, not the property name, forms
            // the key.
            if (Attribute.IsDefined(propertyInfo, typeof(CustomizationAttribute)))
            {
                string name = ((CustomizationAttribute)Attribute.GetCustomAttribute(propertyInfo, typeof(CustomizationAttribute))).Name;
                object value = propertyInfo.GetValue(parent);
                result.Add(keyPrefix + name, ToCultureInvariantString(value));
            }
        }
    }

    /// <summary>
    /// Gives culture-independent text for decimal, double and DateTime, for example 12.50m becomes
    /// "12.50". Null stays null, and other types use their parameterless ToString.
    /// </summary>
    private string ToCultureInvariantString(object value)
    {
        if (value == null)
        {
            return null;
        }
        if (value.GetType() == typeof(decimal))
        {
            decimal num = (decimal)value;
            return num.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
        decimal? nullableDecimal = (decimal?)((value is decimal?) ? value : null);
        if (nullableDecimal != null)
        {
            if (!nullableDecimal.HasValue)
            {
                return null;
            }
            decimal decimalValue = nullableDecimal.GetValueOrDefault();
            return decimalValue.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
        if (value.GetType() == typeof(double))
        {
            // A double is formatted through decimal, for example 1.5 gives "1.5". NaN, infinities
            // and values beyond the decimal range make this cast throw OverflowException.
            decimal num = (decimal)((double)value);
            return num.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
        double? nullableDouble = (double?)((value is double?) ? value : null);
        if (nullableDouble != null)
        {
            if (!nullableDouble.HasValue)
            {
                nullableDecimal = null;
            }
            else
            {
                double doubleValue = nullableDouble.GetValueOrDefault();
                nullableDecimal = (decimal)doubleValue;
            }
            if (!nullableDecimal.HasValue)
            {
                return null;
            }
            decimal decimalValue = nullableDecimal.GetValueOrDefault();
            return decimalValue.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
        if (value.GetType() == typeof(DateTime))
        {
            // Invariant DateTime text puts month before day and uses a 24-hour time.
            return ((DateTime)value).ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
        DateTime? dateTime = (DateTime?)((value is DateTime?) ? value : null);
        if (dateTime != null)
        {
            if (!dateTime.HasValue)
            {
                return null;
            }
            DateTime dateTimeValue = dateTime.GetValueOrDefault();
            return dateTimeValue.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
        return value.ToString();
    }
}
