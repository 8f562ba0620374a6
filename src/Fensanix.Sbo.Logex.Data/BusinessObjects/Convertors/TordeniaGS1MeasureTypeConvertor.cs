/*
 * Maps the two-digit GS1 code in an SBO column to TordeniaItemGS1MeasureType and back. "31" and
 * "32" select kilo and pound net weight. Every other code, and a null column, reads as Count, and
 * any value other than the two weights is written as "37".
 */
using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo;
using Validate = Fensanix.Foundation.Data.Sbo.Validate;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.GS1;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors
{
    [SboColumnValue("37", "Count")]
    [SboColumnValue("31", "Net weight kilo")]
    [SboColumnValue("32", "Net weight pound")]
    public class TordeniaGS1MeasureTypeConvertor : ISboBOPropertyColumnConvertor
    {
        public object ConvertColumnToBOProperty(object columnValue)
        {
            // Null returns Count before GetType is called, so a null column never reaches the type
            // check.
            if (columnValue == null)
            {
                return TordeniaItemGS1MeasureType.Count;
            }
            Validate.IsOfType(columnValue.GetType(), nameof(columnValue), typeof(string));

            switch (columnValue as string)
            {
                case "31":
                    return TordeniaItemGS1MeasureType.KiloNetWeight;
                case "32":
                    return TordeniaItemGS1MeasureType.PoundNetWeight;
                // Count has no case of its own, so "37" and unrecognized codes both land here. For
                // example, "99" reads as Count and is saved back as "37".
                default:
                    return TordeniaItemGS1MeasureType.Count;
            }
        }

        public object ConvertBOPropertyToColumn(object propertyValue)
        {
            Validate.IsNotNull(propertyValue, nameof(propertyValue));
            Validate.IsOfType(propertyValue.GetType(), nameof(propertyValue), typeof(TordeniaItemGS1MeasureType));

            switch ((TordeniaItemGS1MeasureType)propertyValue)
            {
                case TordeniaItemGS1MeasureType.KiloNetWeight:
                    return "31";
                case TordeniaItemGS1MeasureType.PoundNetWeight:
                    return "32";
                default:
                    return "37";
            }
        }
    }
}
