/*
 * Maps the value converter keyword in an SBO column to TordeniaValueConvertor and back, choosing
 * between string, int, double, date and valid-value-list conversion. Each of the five handled
 * values has its own keyword in both directions and round-trips unchanged. String is the fallback
 * both ways, so an unknown keyword is read as String and saved back as "CONVSTR".
 */
using Fensanix.Foundation;
using Fensanix.Foundation.Data.Sbo;
using Validate = Fensanix.Foundation.Data.Sbo.Validate;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors
{
    [SboColumnValue("CONVSTR", "String")]
    [SboColumnValue("CONVINT", "Int")]
    [SboColumnValue("CONVDBL", "Double")]
    [SboColumnValue("CONVDTTM", "Date")]
    [SboColumnValue("CONVVL", "List")]
    public class TordeniaValueConvertorConvertor : ISboBOPropertyColumnConvertor
    {
        public object ConvertColumnToBOProperty(object columnValue)
        {
            Validate.IsNotNull(columnValue, nameof(columnValue));
            Validate.IsOfType(columnValue.GetType(), nameof(columnValue), typeof(string));

            // The cases are exact, case-sensitive string matches, so "CONVDATE" or "convint" would
            // not match and would read as String.
            switch (columnValue as string)
            {
                case "CONVDTTM":
                    return TordeniaValueConvertor.Date;
                case "CONVDBL":
                    return TordeniaValueConvertor.Double;
                case "CONVINT":
                    return TordeniaValueConvertor.Int;
                case "CONVSTR":
                    return TordeniaValueConvertor.String;
                case "CONVVL":
                    return TordeniaValueConvertor.ValidValueList;
                default:
                    return TordeniaValueConvertor.String;
            }
        }

        public object ConvertBOPropertyToColumn(object propertyValue)
        {
            Validate.IsNotNull(propertyValue, nameof(propertyValue));
            Validate.IsOfType(propertyValue.GetType(), nameof(propertyValue), typeof(TordeniaValueConvertor));

            switch ((TordeniaValueConvertor)propertyValue)
            {
                case TordeniaValueConvertor.String:
                    return "CONVSTR";
                case TordeniaValueConvertor.Int:
                    return "CONVINT";
                case TordeniaValueConvertor.Double:
                    return "CONVDBL";
                case TordeniaValueConvertor.Date:
                    return "CONVDTTM";
                case TordeniaValueConvertor.ValidValueList:
                    return "CONVVL";
                // Any TordeniaValueConvertor value not listed above, such as a number cast to the
                // enum, is written as "CONVSTR". This is the same fallback as on read.
                default:
                    return "CONVSTR";
            }
        }
    }
}
