/*
 * Maps the one-letter codes stored in an Sbo data-source column to SboDataSource values and back.
 * The class attributes list the same eight codes with display texts, so a new code has to be added
 * to both switches and to the attribute list.
 */
using System.Reflection;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Diagnostics;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors
{
    [SboColumnValueAttribute("A", "Auto summary")]
    [SboColumnValueAttribute("P", "By implementation DLL")]
    [SboColumnValueAttribute("O", "By Observer")]
    [SboColumnValueAttribute("D", "Data document")]
    [SboColumnValueAttribute("M", "Import")]
    [SboColumnValueAttribute("I", "Through UI")]
    [SboColumnValueAttribute("N", "Unknown")]
    [SboColumnValueAttribute("U", "Upgrade")]
    public class SboDataSourceConvertor : ISboBOPropertyColumnConvertor
    {
        /// <summary>
        /// Logger handed to FensanixErrors when an unknown code or value is reported.
        /// </summary>
        private static readonly ILog s_log = LogProvider.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public object ConvertColumnToBOProperty(object columnValue)
        {
            // Null and non-string input are rejected before the switch, so a missing column does
            // not map to Unknown.
            Validate.IsNotNull(columnValue, "columnValue");
            Validate.IsOfType(columnValue.GetType(), "columnValue", typeof(string));
            
            string value = columnValue as string;
            switch (value)
            {
                case "A":
                    return SboDataSource.AutoSummary;
                case "P":
                    return SboDataSource.ByImplementationDll;
                case "O":
                    return SboDataSource.ByObserver;
                case "D":
                    return SboDataSource.DataDocument;
                case "M":
                    return SboDataSource.Import;
                case "I":
                    return SboDataSource.ThroughUI;
                // "N" is a real stored code meaning Unknown; it differs from an unrecognised
                // letter such as "X", which reaches the default branch and throws.
                case "N":
                    return SboDataSource.Unknown;
                case "U":
                    return SboDataSource.Upgrade;
                default:
                    throw new FensanixException(FensanixErrors.UnknownSboDataSourceValue(s_log, value));
            }
        }

        public object ConvertBOPropertyToColumn(object propertyValue)
        {
            // Validation mirrors the read direction: null or a value that is not an SboDataSource
            // is refused.
            Validate.IsNotNull(propertyValue, "propertyValue");
            Validate.IsOfType(propertyValue.GetType(), "propertyValue", typeof(SboDataSource));

            SboDataSource value = (SboDataSource)propertyValue;
            switch (value)
            {
                case SboDataSource.ThroughUI:
                    return "I";
                case SboDataSource.ByObserver:
                    return "O";
                case SboDataSource.ByImplementationDll:
                    return "P";
                case SboDataSource.Upgrade:
                    return "U";
                case SboDataSource.Import:
                    return "M";
                case SboDataSource.AutoSummary:
                    return "A";
                case SboDataSource.DataDocument:
                    return "D";
                case SboDataSource.Unknown:
                    return "N";
                // Reached only by an enum value outside the eight named members, for example a
                // number cast to SboDataSource; ToString then gives that number for the message.
                default:
                    throw new FensanixException(FensanixErrors.UnknownSboDataSourceValue(s_log, value.ToString()));
            }
        }
    }
}
