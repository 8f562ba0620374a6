/*
 * Translates the one-letter price calculation code in an SBO column into a
 * TordeniaCatchWeightPriceCalculation value and back, so a business object property and its column
 * stay in step. Reading is lenient: a null column or any code other than "W" yields PriceByPiece,
 * so a read does not fail on a missing or unknown code.
 */
using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo;
using Validate = Fensanix.Foundation.Data.Sbo.Validate;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors
{
    [SboColumnValue("P", "Price by pieces")]
    [SboColumnValue("W", "Price by weight")]
    public class TordeniaCatchWeightPriceCalculationConvertor : ISboBOPropertyColumnConvertor
    {
        public object ConvertColumnToBOProperty(object columnValue)
        {
            // The null check has to come before columnValue.GetType(), which would throw on null.
            // Here a null column becomes the piece default instead of being passed to validation.
            if (columnValue == null)
            {
                return TordeniaCatchWeightPriceCalculation.PriceByPiece;
            }
            Validate.IsOfType(columnValue.GetType(), nameof(columnValue), typeof(string));

            switch (columnValue as string)
            {
                case "P":
                    return TordeniaCatchWeightPriceCalculation.PriceByPiece;
                case "W":
                    return TordeniaCatchWeightPriceCalculation.PriceByWeight;
                default:
                    return TordeniaCatchWeightPriceCalculation.PriceByPiece;
            }
        }

        public object ConvertBOPropertyToColumn(object propertyValue)
        {
            Validate.IsNotNull(propertyValue, nameof(propertyValue));
            Validate.IsOfType(propertyValue.GetType(), nameof(propertyValue), typeof(TordeniaCatchWeightPriceCalculation));

            switch ((TordeniaCatchWeightPriceCalculation)propertyValue)
            {
                case TordeniaCatchWeightPriceCalculation.PriceByPiece:
                    return "P";
                case TordeniaCatchWeightPriceCalculation.PriceByWeight:
                    return "W";
                // Any value other than the two listed is stored as "P". Combined with the read
                // fallback, a column holding "X" reads as PriceByPiece and is saved back as "P".
                default:
                    return "P";
            }
        }
    }
}
