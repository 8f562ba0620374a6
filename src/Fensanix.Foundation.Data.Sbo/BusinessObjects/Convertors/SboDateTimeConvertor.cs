/*
 * Reads Sbo date-time columns that arrive either as DateTime or as text, and passes property
 * values back to the column unchanged.
 */
using System;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors
{
    public class SboDateTimeConvertor : ISboBOPropertyColumnConvertor
    {
        public object ConvertColumnToBOProperty(object columnValue)
        {
            // A missing column gives a null property; an empty string is treated the same way
            // further down.
            if (columnValue == null)
            {
                return null;
            }

            if (columnValue is DateTime)
            {
                return columnValue;
            }

            Validate.IsOfType(columnValue, "columnValue", typeof(string));
            if (string.IsNullOrEmpty(columnValue as string))
            {
                return null;
            }

            // The separators split "yyyy-MM-dd HH:mm:ss" into six parts and
            // "yyyy-MM-ddTHH:mm:ss.fff" into seven, so both a space and 'T' are accepted between
            // date and time.
            string[] dateTimeString = (columnValue as string).Split(new char[] { '-', 'T', ' ', ':', '.' }); // yyyy-mm-dd HH:mm:ss.fff
            switch (dateTimeString.Length)
            {
                case 6: // yyyy-MM-dd hh:mm:ss
                    return new DateTime(Convert.ToInt32(dateTimeString[0]), Convert.ToInt32(dateTimeString[1]), Convert.ToInt32(dateTimeString[2]),
                        Convert.ToInt32(dateTimeString[3]), Convert.ToInt32(dateTimeString[4]), Convert.ToInt32(dateTimeString[5]));
                case 7: // yyyy-MM-dd hh:mm:ss.ms
                    return new DateTime(Convert.ToInt32(dateTimeString[0]), Convert.ToInt32(dateTimeString[1]), Convert.ToInt32(dateTimeString[2]),
                        Convert.ToInt32(dateTimeString[3]), Convert.ToInt32(dateTimeString[4]), Convert.ToInt32(dateTimeString[5]), Convert.ToInt32(dateTimeString[6]));
                // Any other count, such as a date with no time part (three pieces), throws.
                default:
                    throw new FensanixException(Fensanix.Foundation.FensanixErrors.ObjectHasUnexpectedValue(null, "columnValue"));
            }
        }

        public object ConvertBOPropertyToColumn(object propertyValue)
        {
            // No formatting happens on write: whatever object the property holds is returned as
            // the column value.
            return propertyValue;
        }
    }
}
