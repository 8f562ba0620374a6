/*
 * Converts the single-character SSCC type code of a logistic unit between its SBO column and
 * TordeniaLogisticUnitSsccType. Only 'N' reads as None; any other one-character code reads as
 * Sscc. Writing turns each enum value into a one-character string.
 */
using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo;
using Validate = Fensanix.Foundation.Data.Sbo.Validate;
using Fensanix.Foundation.Data.Sbo.Attributes;
using System;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors
{
    [SboColumnValue('N', "None")]
    [SboColumnValue('S', "SSCC")]
    public class TordeniaLogisticUnitSsccTypeConvertor : ISboBOPropertyColumnConvertor
    {
        public object ConvertColumnToBOProperty(object columnValue)
        {
            Validate.IsNotNull(columnValue, nameof(columnValue));
            Validate.IsOfType(columnValue.GetType(), nameof(columnValue), typeof(string));

            // Convert.ToChar on a string needs exactly one character, so a longer column value
            // such as "SN" throws FormatException instead of reaching the default branch.
            switch (Convert.ToChar(columnValue))
            {
                case 'N':
                    return TordeniaLogisticUnitSsccType.None;
                case 'S':
                    return TordeniaLogisticUnitSsccType.Sscc;
                default:
                    return TordeniaLogisticUnitSsccType.Sscc;
            }
        }

        public object ConvertBOPropertyToColumn(object propertyValue)
        {
            Validate.IsNotNull(propertyValue, nameof(propertyValue));
            Validate.IsOfType(propertyValue.GetType(), nameof(propertyValue), typeof(TordeniaLogisticUnitSsccType));

            switch ((TordeniaLogisticUnitSsccType)propertyValue)
            {
                case TordeniaLogisticUnitSsccType.None:
                    // Returning a string, rather than the char, keeps the written value the same
                    // type that the read side checks for.
                    return 'N'.ToString();
                case TordeniaLogisticUnitSsccType.Sscc:
                    return 'S'.ToString();
                default:
                    return 'S'.ToString();
            }
        }
    }
}
