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
            if (GS1DataObject == null)
            {
                GS1DataObject = new GS1Data();
            }
            m_freeSerialNumber = value;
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

    public TordeniaDictionary<string, string> GetBarcodeValues()
    {
        TordeniaDictionary<string, string> tordeniaDictionary = new TordeniaDictionary<string, string>();
        PropertyInfo[] properties = typeof(BarcodeContainer).GetProperties();
        ExtractBarcodeProperties(tordeniaDictionary, this, properties, "Barcode.");
        GS1Data gS1Data = GS1DataObject ?? new GS1Data();
        PropertyInfo[] properties2 = gS1Data.GetType().GetProperties();
        ExtractBarcodeProperties(tordeniaDictionary, gS1Data, properties2, "Barcode.GS1.");
        return tordeniaDictionary;
    }

    private void ExtractBarcodeProperties(TordeniaDictionary<string, string> result, object parent, PropertyInfo[] dataProperties, string keyPrefix)
    {
        foreach (PropertyInfo propertyInfo in dataProperties)
        {
            if (Attribute.IsDefined(propertyInfo, typeof(CustomizationAttribute)))
            {
                string name = ((CustomizationAttribute)Attribute.GetCustomAttribute(propertyInfo, typeof(CustomizationAttribute))).Name;
                object value = propertyInfo.GetValue(parent);
                result.Add(keyPrefix + name, ToCultureInvariantString(value));
            }
        }
    }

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
        decimal? num2 = (decimal?)((value is decimal?) ? value : null);
        if (num2 != null)
        {
            if (!num2.HasValue)
            {
                return null;
            }
            decimal valueOrDefault = num2.GetValueOrDefault();
            return valueOrDefault.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
        if (value.GetType() == typeof(double))
        {
            decimal num = (decimal)((double)value);
            return num.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
        double? num3 = (double?)((value is double?) ? value : null);
        if (num3 != null)
        {
            if (!num3.HasValue)
            {
                num2 = null;
            }
            else
            {
                double valueOrDefault2 = num3.GetValueOrDefault();
                num2 = (decimal)valueOrDefault2;
            }
            if (!num2.HasValue)
            {
                return null;
            }
            decimal valueOrDefault = num2.GetValueOrDefault();
            return valueOrDefault.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
        if (value.GetType() == typeof(DateTime))
        {
            return ((DateTime)value).ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
        DateTime? dateTime = (DateTime?)((value is DateTime?) ? value : null);
        if (dateTime != null)
        {
            if (!dateTime.HasValue)
            {
                return null;
            }
            DateTime valueOrDefault3 = dateTime.GetValueOrDefault();
            return valueOrDefault3.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
        return value.ToString();
    }
}
