/*
 * Maps the one-letter data source codes listed in the attributes to SboDataSource values and back,
 * with one case for each letter. Both directions first reject null and wrong types through
 * Validate. Unlike the lenient convertors in this folder, both directions throw a
 * FensanixException when a value has no mapping, and the shared class logger is passed along when
 * that exception is built.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Diagnostics;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors
{
    [SboColumnValue("A", "Auto summary")]
    [SboColumnValue("P", "By implementation DLL")]
    [SboColumnValue("O", "By Observer")]
    [SboColumnValue("D", "Data document")]
    [SboColumnValue("M", "Import")]
    [SboColumnValue("I", "Through UI")]
    [SboColumnValue("N", "Unknown")]
    [SboColumnValue("U", "Upgrade")]
    public class SboDataSourceConvertor : ISboBOPropertyColumnConvertor
    {
        /// <summary>
        /// There is one logger per class, taken from the declaring type. It is handed to the error
        /// factory so that unmapped values can be logged when the exception is created.
        /// </summary>
        private static readonly ILog s_log = LogProviderCommon.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public object ConvertColumnToBOProperty(object columnValue)
        {
            Validate.IsNotNull(columnValue, "columnValue");
            Validate.IsOfType(columnValue.GetType(), "columnValue", typeof(string));

            var str = columnValue as string;
            // Matching is exact and case-sensitive: "A" gives AutoSummary, but "a", "" or "AA"
            // fall to the default and throw.
            switch (str)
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
                case "N":
                    return SboDataSource.Unknown;
                case "U":
                    return SboDataSource.Upgrade;
                default:
                    throw new FensanixException(FensanixErrors.UnknownSboDataSourceValue(s_log, str));
            }
        }

        public object ConvertBOPropertyToColumn(object propertyValue)
        {
            Validate.IsNotNull(propertyValue, "propertyValue");
            Validate.IsOfType(propertyValue.GetType(), "propertyValue", typeof(SboDataSource));

            var source = (SboDataSource)propertyValue;
            // Each case writes back the letter that the reading switch accepts, so reading a code
            // and writing it again gives the same code. The default is reached by any value none
            // of these cases name, such as an integer cast to the enum.
            switch (source)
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
                default:
                    throw new FensanixException(FensanixErrors.UnknownSboDataSourceValue(s_log, source.ToString()));
            }
        }
    }
}
