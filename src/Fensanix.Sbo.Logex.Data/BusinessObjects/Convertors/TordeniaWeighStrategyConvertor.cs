/*
 * Converts the weigh strategy between its SBO column code and TordeniaWeighStrategy. Both methods
 * validate null and then type first, since each calls GetType on its argument. Writing maps ByItem
 * to "I" and everything else to "O".
 */
using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo;
using Validate = Fensanix.Foundation.Data.Sbo.Validate;
using Fensanix.Foundation.Data.Sbo.Attributes;
using System;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors
{
    /// <summary>
    /// Maps the one-letter weigh strategy code to TordeniaWeighStrategy and back; any code other
    /// than "I" reads as ByOrder.
    /// </summary>
    [SboColumnValue("O", "ByOrder")]
    [SboColumnValue("I", "ByItem")]
    public class TordeniaWeighStrategyConvertor : ISboBOPropertyColumnConvertor
    {
        public object ConvertColumnToBOProperty(object columnValue)
        {
            Validate.IsNotNull(columnValue, nameof(columnValue));
            Validate.IsOfType(columnValue.GetType(), nameof(columnValue), typeof(string));

            // For a string argument, Convert.ToString returns the same string. The match is
            // case-sensitive, so lower-case "i" still reads as ByOrder.
            switch (Convert.ToString(columnValue))
            {
                case "I":
                    return TordeniaWeighStrategy.ByItem;
                case "O":
                    return TordeniaWeighStrategy.ByOrder;
                default:
                    return TordeniaWeighStrategy.ByOrder;
            }
        }

        public object ConvertBOPropertyToColumn(object propertyValue)
        {
            Validate.IsNotNull(propertyValue, nameof(propertyValue));
            Validate.IsOfType(propertyValue.GetType(), nameof(propertyValue), typeof(TordeniaWeighStrategy));

            switch ((TordeniaWeighStrategy)propertyValue)
            {
                case TordeniaWeighStrategy.ByOrder:
                    return "O".ToString();
                case TordeniaWeighStrategy.ByItem:
                    return "I".ToString();
                // Together with the read fallback, an unknown column code "X" reads as ByOrder and
                // is saved back as "O".
                default:
                    return "O".ToString();
            }
        }
    }
}
