/*
 * Converts the item price setting between its enum and the short strings stored in the user field:
 * Stuk maps to "Stuk" and every other value maps to "1000".
 */
using System;
using Fensanix.Foundation.Data.Sbo.Attributes;

namespace Fensanix.Sbo.Logex.SELNERIO.BusinessObjects.Convertors
{
    [SboColumnValue("Stuk", @"Prijs/Stuk")]
    [SboColumnValue("1000", @"Prijs/1000 Stuks")]
    public class TordeniaPriceSettingConvertorSELNERIO : Foundation.Data.Sbo.ISboBOPropertyColumnConvertor
    {
        public object ConvertColumnToBOProperty(object columnValue)
        {
            // A null or non-string column value fails validation before any conversion takes
            // place.
            Foundation.Validate.IsNotNull(columnValue, "columnValue");
            Foundation.Validate.IsOfType(columnValue.GetType(), "columnValue", typeof(String));
            string convertedValue = Convert.ToString(columnValue);
            // Any stored value other than exactly "Stuk" reads as Thousand, including an empty
            // string or a different case.
            return "Stuk".Equals(convertedValue) ? TordeniaPriceSettingSELNERIO.Stuk : TordeniaPriceSettingSELNERIO.Thousand;
        }


        public object ConvertBOPropertyToColumn(object propertyValue)
        {
            Foundation.Validate.IsNotNull(propertyValue, "propertyValue");
            Foundation.Validate.IsOfType(propertyValue.GetType(), "propertyValue", typeof(TordeniaPriceSettingSELNERIO));
            TordeniaPriceSettingSELNERIO propValue = (TordeniaPriceSettingSELNERIO)propertyValue;

            if (propValue == TordeniaPriceSettingSELNERIO.Stuk)
            {
                return "Stuk";
            }
            // Any setting other than Stuk is written as "1000", which ConvertColumnToBOProperty
            // reads back as Thousand, so both Stuk and Thousand survive a round trip.
            return "1000";
        }
    }
}
