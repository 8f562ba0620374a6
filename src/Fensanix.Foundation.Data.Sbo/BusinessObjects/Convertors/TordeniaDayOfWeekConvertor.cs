using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Utilities;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors
{
    /// <summary>
    /// Convertor used for handling translations from the SBO day of week values to ISO week days.
    /// It maps Monday - 1, Tuesday - 2 ... Sunday - 7 
    /// </summary>
    public class TordeniaDayOfWeekConvertor : ISboBOPropertyColumnConvertor
    {
        /// <summary>
        /// The valid options which can be set on SBO UserDefinedField, therfore can be visible in SBO UI.
        /// </summary>
        public static readonly SboValidValue[] SboValidValues =
        {
            new SboValidValue("1", "Monday"),
            new SboValidValue("2", "Tuesday"),
            new SboValidValue("3", "Wednesday"),
            new SboValidValue("4", "Thursday"),
            new SboValidValue("5", "Friday"),
            new SboValidValue("6", "Saturday"),
            new SboValidValue("7", "Sunday")
        };

        /// <summary>
        /// Converts an SBO column value to an ISO week day.
        /// Converts "1" to Monday, "2" to Tuesday, ... "7" to Sunday; any other value gives <c>null</c>.
        /// </summary>
        /// <param name="columnValue">The column value.</param>
        /// <returns></returns>
        public object ConvertColumnToBOProperty(object columnValue)
        {
            // There is no null check first, so a null column value throws a NullReferenceException
            // from GetType rather than a validation exception.
            Validate.IsOfType(columnValue.GetType(), "columnValue", typeof(string));
            // Matching is exact text: " 1", "01" or "0" are not recognised and give null instead
            // of throwing.
            switch (((string) columnValue))
            {
                case "1":
                    return ISOWeekDay.Monday;
                case "2":
                    return ISOWeekDay.Tuesday;
                case "3":
                    return ISOWeekDay.Wednesday;
                case "4":
                    return ISOWeekDay.Thursday;
                case "5":
                    return ISOWeekDay.Friday;
                case "6":
                    return ISOWeekDay.Saturday;
                case "7":
                    return ISOWeekDay.Sunday;
                default:
                    // The null result is passed on to the caller unchanged; a missing or unknown
                    // day gives no default weekday.
                    return null;
            }
        }

        /// <summary>
        /// Converts an ISO week day to the SBO column value.
        /// Converts Monday to "1", Tuesday to "2", ... Sunday to "7"; any other value gives <c>null</c>.
        ///  </summary>
        /// <param name="propertyValue">The property value.</param>
        /// <returns></returns>
        public object ConvertBOPropertyToColumn(object propertyValue)
        {
            // As with reading, a null property value throws a NullReferenceException from GetType.
            Validate.IsOfType(propertyValue.GetType(), "propertyValue", typeof(ISOWeekDay));
            // The codes match ISO numbering, for example Wednesday is "3" and Sunday is "7".
            switch ((ISOWeekDay) propertyValue)
            {
                case ISOWeekDay.Monday:
                    return "1";
                case ISOWeekDay.Tuesday:
                    return "2";
                case ISOWeekDay.Wednesday:
                    return "3";
                case ISOWeekDay.Thursday:
                    return "4";
                case ISOWeekDay.Friday:
                    return "5";
                case ISOWeekDay.Saturday:
                    return "6";
                case ISOWeekDay.Sunday:
                    return "7";
                default:
                    // An undefined ISOWeekDay value cast from an int gives null, so no column
                    // value is written for it.
                    return null;
            }
        }

    }
}
