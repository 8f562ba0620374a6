/*
 * Maps the serial number management method between the column codes "N" and "P" and the None and
 * Pool enum values. Reading and writing both require a non-null input of the expected type, and
 * both default to None or "N". The static SboValidValues array exposes the same two codes with
 * their descriptions.
 */
using System;
using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo;
using Validate = Fensanix.Foundation.Data.Sbo.Validate;
using Fensanix.Foundation.Data.Sbo.Attributes;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors
{
    public class TordeniaSerialNumberManagementMethodConvertor : ISboBOPropertyColumnConvertor
    {
        /// <summary>
        /// Lists the two accepted column codes with their descriptions. These are the codes
        /// ConvertColumnToBOProperty recognises and ConvertBOPropertyToColumn writes.
        /// </summary>
        public static readonly SboValidValue[] SboValidValues = new SboValidValue[] {
              new SboValidValue("N", "None")
            , new SboValidValue("P", "Pool")
        };

        #region ISboBOPropertyColumnConvertor Members

        public object ConvertColumnToBOProperty(object columnValue)
        {
            Validate.IsNotNull(columnValue, "columnValue");
            Validate.IsOfType(columnValue.GetType(), "columnValue", typeof(string));

            string value = Convert.ToString(columnValue);
            switch (value)
            {
                case "P":
                    return TordeniaSerialNumberManagementMethod.Pool;
                case "N":
                    return TordeniaSerialNumberManagementMethod.None;
            }

            // Any other code, such as "p" or "", reads as None.
            return TordeniaSerialNumberManagementMethod.None;
        }

        public object ConvertBOPropertyToColumn(object propertyValue)
        {
            Validate.IsNotNull(propertyValue, "propertyValue");
            Validate.IsOfType(propertyValue.GetType(), "propertyValue", typeof(TordeniaSerialNumberManagementMethod));

            TordeniaSerialNumberManagementMethod propValue = (TordeniaSerialNumberManagementMethod)propertyValue;
            switch (propValue)
            {
                case TordeniaSerialNumberManagementMethod.Pool:
                    return "P";
                case TordeniaSerialNumberManagementMethod.None:
                    return "N";
            }

            // Undefined enum values are stored as "N".
            return "N";
        }

        #endregion
    }
}
