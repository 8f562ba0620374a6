/*
 * Converts the ASRS bin direction between the column text "INPUT" or "OUTPUT" and the enum member
 * of the same name. Each direction requires a non-null value of the expected type. Both fall back
 * to INPUT for anything unknown.
 */
using System;
using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo;
using Validate = Fensanix.Foundation.Data.Sbo.Validate;
using Fensanix.Foundation.Data.Sbo.Attributes;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors
{
    [SboColumnValue("INPUT", "INPUT")]
    [SboColumnValue("OUTPUT", "OUTPUT")]
    public class TordeniaOseASRSBinDirectionTypeConvertor : ISboBOPropertyColumnConvertor
    {
        #region ISboBOPropertyColumnConvertor Members

        public object ConvertColumnToBOProperty(object columnValue)
        {
            Validate.IsNotNull(columnValue, "columnValue");
            Validate.IsOfType(columnValue.GetType(), "columnValue", typeof(string));

            // The value is already known to be a string, so Convert.ToString returns it unchanged.
            string value = Convert.ToString(columnValue);
            switch (value)
            {
                case "INPUT":
                    return TordeniaOseASRSBinDirectionType.INPUT;
                case "OUTPUT":
                    return TordeniaOseASRSBinDirectionType.OUTPUT;
            }

            // Lower-case "input", "OUTPUT " with a trailing space, and an empty string all end
            // here as INPUT.
            return TordeniaOseASRSBinDirectionType.INPUT;
        }

        public object ConvertBOPropertyToColumn(object propertyValue)
        {
            Validate.IsNotNull(propertyValue, "propertyValue");
            Validate.IsOfType(propertyValue.GetType(), "propertyValue", typeof(TordeniaOseASRSBinDirectionType));

            switch ((TordeniaOseASRSBinDirectionType) propertyValue)
            {
                case TordeniaOseASRSBinDirectionType.INPUT:
                    return "INPUT";
                case TordeniaOseASRSBinDirectionType.OUTPUT:
                    return "OUTPUT";
            }

            // Undefined enum values are saved as "INPUT".
            return "INPUT";
        }

        #endregion
    }
}
