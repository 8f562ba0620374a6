/*
 * Converts the proof-of-delivery status between its one-character SBO column code and
 * TordeniaPODStatus. Only 'F' is treated specially in each direction; everything else becomes
 * Delivered or "D".
 */
using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo;
using Validate = Fensanix.Foundation.Data.Sbo.Validate;
using Fensanix.Foundation.Data.Sbo.Attributes;
using System;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors
{
    [SboColumnValue('D', "Delivered")]
    [SboColumnValue('F', "Failed")]
    public class TordeniaPODStatusConvertor : ISboBOPropertyColumnConvertor
    {
        public object ConvertColumnToBOProperty(object columnValue)
        {
            Validate.IsNotNull(columnValue, nameof(columnValue));
            Validate.IsOfType(columnValue.GetType(), nameof(columnValue), typeof(string));

            // Convert.ToChar requires a one-character string and throws FormatException otherwise,
            // so "FX" fails instead of reading as Delivered. 'D' and any other single letter read
            // as Delivered.
            if (Convert.ToChar(columnValue) == 'F')
            {
                return TordeniaPODStatus.Failed;
            }
            return TordeniaPODStatus.Delivered;
        }

        public object ConvertBOPropertyToColumn(object propertyValue)
        {
            Validate.IsNotNull(propertyValue, nameof(propertyValue));
            Validate.IsOfType(propertyValue.GetType(), nameof(propertyValue), typeof(TordeniaPODStatus));

            if ((TordeniaPODStatus)propertyValue == TordeniaPODStatus.Failed)
            {
                return 'F'.ToString();
            }
            return 'D'.ToString();
        }
    }
}
