/*
 * Converts a serial number's status between the one-letter column codes U, F and R and the Used,
 * Free and Reserved enum values. Both directions require a non-null input of the expected type.
 * Free is the fallback on either side.
 */
using System;
using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo;
using Validate = Fensanix.Foundation.Data.Sbo.Validate;
using Fensanix.Foundation.Data.Sbo.Attributes;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors
{
    public class TordeniaSerialNumberStatusConvertor : ISboBOPropertyColumnConvertor
    {
        /// <summary>
        /// Public list of the three column codes with their descriptions. It matches exactly the
        /// letters the two conversion methods handle.
        /// </summary>
        public static readonly SboValidValue[] SboValidValues = new SboValidValue[] {
            new SboValidValue("U","Used")
            ,new SboValidValue("F","Free")
            ,new SboValidValue("R","Reserved")
        };

        #region ISboBOPropertyColumnConvertor Members

        public object ConvertColumnToBOProperty(object columnValue)
        {
            Validate.IsNotNull(columnValue, "columnValue");
            Validate.IsOfType(columnValue.GetType(), "columnValue", typeof(string));

            string value = Convert.ToString(columnValue);
            switch (value)
            {
                case "U":
                    return TordeniaSerialNumberStatus.Used;
                case "R":
                    return TordeniaSerialNumberStatus.Reserved;
                case "F":
                    return TordeniaSerialNumberStatus.Free;
            }

            // An unknown code such as "X" or lower-case "u" reads as Free and is written back as
            // "F".
            return TordeniaSerialNumberStatus.Free;
        }

        public object ConvertBOPropertyToColumn(object propertyValue)
        {
            Validate.IsNotNull(propertyValue, "propertyValue");
            Validate.IsOfType(propertyValue.GetType(), "propertyValue", typeof(TordeniaSerialNumberStatus));

            switch ((TordeniaSerialNumberStatus) propertyValue)
            {
                case TordeniaSerialNumberStatus.Free:
                    return "F";
                case TordeniaSerialNumberStatus.Reserved:
                    return "R";
                case TordeniaSerialNumberStatus.Used:
                    return "U";
            }

            // Undefined enum values are written as "F", the same fallback as on read.
            return "F";
        }

        #endregion
    }
}
