/*
 * Maps the pallet packing code in an SBO column ("P", "MP", "PMC" or "ASK") to
 * TordeniaPalletPackingTypes and back. Each of the four handled values has its own code in both
 * directions, so they round-trip unchanged. Pallet is the fallback both for unknown column strings
 * and for unlisted enum values.
 */
using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo;
using Validate = Fensanix.Foundation.Data.Sbo.Validate;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors
{
    [SboColumnValue("P", "Pallet")]
    [SboColumnValue("MP", "Multiple Pallet")]
    [SboColumnValue("PMC", "Pallet - Multiple Carton")]
    [SboColumnValue("ASK", "Ask user")]
    public class TordeniaPalletPackingTypeConvertor : ISboBOPropertyColumnConvertor
    {
        public object ConvertColumnToBOProperty(object columnValue)
        {
            Validate.IsNotNull(columnValue, nameof(columnValue));
            Validate.IsOfType(columnValue.GetType(), nameof(columnValue), typeof(string));

            // Matching is exact and case-sensitive on the whole string. So "mp", or "MP" with a
            // trailing space, falls through to Pallet rather than MultiplePallet.
            switch (columnValue as string)
            {
                case "P":
                    return TordeniaPalletPackingTypes.Pallet;
                case "MP":
                    return TordeniaPalletPackingTypes.MultiplePallet;
                case "PMC":
                    return TordeniaPalletPackingTypes.PalletMultipleCarton;
                case "ASK":
                    return TordeniaPalletPackingTypes.AskUser;
                default:
                    return TordeniaPalletPackingTypes.Pallet;
            }
        }

        public object ConvertBOPropertyToColumn(object propertyValue)
        {
            Validate.IsNotNull(propertyValue, nameof(propertyValue));
            Validate.IsOfType(propertyValue.GetType(), nameof(propertyValue), typeof(TordeniaPalletPackingTypes));

            switch ((TordeniaPalletPackingTypes)propertyValue)
            {
                case TordeniaPalletPackingTypes.Pallet:
                    return "P";
                case TordeniaPalletPackingTypes.MultiplePallet:
                    return "MP";
                case TordeniaPalletPackingTypes.PalletMultipleCarton:
                    return "PMC";
                case TordeniaPalletPackingTypes.AskUser:
                    return "ASK";
                // Any enum value not listed above, such as an undefined number cast to
                // TordeniaPalletPackingTypes, is stored as "P". On the next read it comes back as
                // Pallet.
                default:
                    return "P";
            }
        }
    }
}
