/*
 * Reads a date-time column that may arrive as a DateTime, as delimited text or as null, and writes
 * the property value back unchanged. Null and empty text both read as null.
 */
using System;
using Fensanix.Foundation.Diagnostics;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors
{
    public class SboDateTimeConvertor :ISboBOPropertyColumnConvertor
    {
        public object ConvertColumnToBOProperty(object columnValue)
        {
            if (columnValue == null)
            {
                return null;
            }
            if(columnValue is DateTime)
            {
                return columnValue;
            }

            Validate.IsOfType(columnValue, "columnValue", typeof(string));
            if (string.IsNullOrEmpty((string)columnValue))
            {
                return null;
            }
            
            // Splitting on dash, T, space, colon and dot turns text like yyyy-MM-ddTHH:mm:ss into
            // six numeric parts. Text like yyyy-MM-dd HH:mm:ss.fff gives seven parts, and the
            // seventh is passed as milliseconds. Any other part count throws, and so does a part
            // that is not a whole number or is out of range for DateTime.
            var parts = ((string)columnValue).Split(new[] { '-', 'T', ' ', ':', '.' } );
            switch (parts.Length)
            {
                case 6:
                    return new DateTime(Convert.ToInt32(parts[0]), Convert.ToInt32(parts[1]), Convert.ToInt32(parts[2]), Convert.ToInt32(parts[3]), Convert.ToInt32(parts[4]), Convert.ToInt32(parts[5]));
                case 7:
                    return new DateTime(Convert.ToInt32(parts[0]), Convert.ToInt32(parts[1]), Convert.ToInt32(parts[2]), Convert.ToInt32(parts[3]), Convert.ToInt32(parts[4]), Convert.ToInt32(parts[5]), Convert.ToInt32(parts[6]));
                default:
                    throw new FensanixException(Fensanix.Foundation.FensanixErrors.ObjectHasUnexpectedValue((ILog)null, "columnValue"));
            }
        }

        public object ConvertBOPropertyToColumn(object propertyValue)
        {
            return propertyValue;
        }
    }
}
