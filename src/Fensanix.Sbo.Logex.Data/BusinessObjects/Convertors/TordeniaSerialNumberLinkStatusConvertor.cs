/*
 * Translates the one-character status of a serial number link between its SBO column and
 * TordeniaSerialNumberLinkStatus. Four letters have explicit cases, and NotProcessed is reached
 * only through the default branch. So 'N' and any other single letter read as NotProcessed, and
 * NotProcessed or any unlisted value is written as 'N'.
 */
using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo;
using Validate = Fensanix.Foundation.Data.Sbo.Validate;
using Fensanix.Foundation.Data.Sbo.Attributes;
using System;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors
{
    [SboColumnValue('S', "System")]
    [SboColumnValue('N', "Not processed")]
    [SboColumnValue('P', "Picked")]
    [SboColumnValue('K', "Packed")]
    [SboColumnValue('C', "Closed")]
    public class TordeniaSerialNumberLinkStatusConvertor : ISboBOPropertyColumnConvertor
    {
        public object ConvertColumnToBOProperty(object columnValue)
        {
            Validate.IsNotNull(columnValue, nameof(columnValue));
            Validate.IsOfType(columnValue.GetType(), nameof(columnValue), typeof(string));

            // Convert.ToChar needs a string of exactly one character. A value such as "SK" throws
            // FormatException instead of falling to NotProcessed.
            switch (Convert.ToChar(columnValue))
            {
                case 'S':
                    return TordeniaSerialNumberLinkStatus.System;
                case 'P':
                    return TordeniaSerialNumberLinkStatus.Picked;
                case 'K':
                    return TordeniaSerialNumberLinkStatus.Packed;
                case 'C':
                    return TordeniaSerialNumberLinkStatus.Closed;
                default:
                    return TordeniaSerialNumberLinkStatus.NotProcessed;
            }
        }

        public object ConvertBOPropertyToColumn(object propertyValue)
        {
            Validate.IsNotNull(propertyValue, nameof(propertyValue));
            Validate.IsOfType(propertyValue.GetType(), nameof(propertyValue), typeof(TordeniaSerialNumberLinkStatus));

            switch ((TordeniaSerialNumberLinkStatus)propertyValue)
            {
                case TordeniaSerialNumberLinkStatus.System:
                    return 'S'.ToString();
                case TordeniaSerialNumberLinkStatus.Picked:
                    return 'P'.ToString();
                case TordeniaSerialNumberLinkStatus.Packed:
                    // Packed uses 'K' since 'P' already means Picked. The read switch maps 'K'
                    // back to Packed, so both statuses round-trip.
                    return 'K'.ToString();
                case TordeniaSerialNumberLinkStatus.Closed:
                    return 'C'.ToString();
                default:
                    return 'N'.ToString();
            }
        }
    }
}
