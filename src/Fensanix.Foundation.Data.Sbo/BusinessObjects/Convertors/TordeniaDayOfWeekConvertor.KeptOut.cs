/*
 * Converts a day-of-week column holding the digits "1" to "7" to ISOWeekDay and back, with Monday
 * as "1" and Sunday as "7". The codes and their labels are published through the static
 * SboValidValues array rather than through attributes on the class. Unlike most convertors here,
 * unknown values give null instead of throwing or falling back to a default.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Utilities;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors
{
    public class TordeniaDayOfWeekConvertor : ISboBOPropertyColumnConvertor
    {
        /// <summary>
        /// Each entry pairs a stored digit with its label. This list and the two switches below
        /// must be kept in step whenever a code changes.
        /// </summary>
        public static readonly SboValidValue[] SboValidValues =
        {
            new SboValidValue("1", "Monday"), 
            new SboValidValue("2", "Tuesday"), 
            new SboValidValue("3", "Wednesday"),
            new SboValidValue("4", "Thursday"),
            new SboValidValue("5", "Friday"),
            new SboValidValue("6", "Saturday"),
            new SboValidValue("7", "Sunday"),
        };

        public object ConvertColumnToBOProperty(object columnValue)
        {
            // Callers must pass a non-null value, because GetType is called on it before any other
            // check; the same holds for writing.
            Validate.IsOfType(columnValue.GetType(), "columnValue", typeof(string));
            switch (((string)columnValue))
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
                // Codes outside 1 to 7, such as "0", "8" or " 1", give null instead of an
                // exception.
                default:
                    return null;
            }
        }

        public object ConvertBOPropertyToColumn(object propertyValue)
        {
            Validate.IsOfType(propertyValue.GetType(), "propertyValue", typeof(ISOWeekDay));
            switch (((ISOWeekDay)propertyValue))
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
                    // An enum value without a named day is written as null, the same result an
                    // unknown code gives when read.
                    return null;
            }
        }
    }
}
