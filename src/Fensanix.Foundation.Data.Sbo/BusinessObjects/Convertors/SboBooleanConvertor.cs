/*
 * Translates between the "Y"/"N" text kept in Sbo columns and bool business-object properties, and
 * adds a static helper for loosely typed values that may be DBNull.
 */
using System;
using Fensanix.Foundation.Data.Sbo.Attributes;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors
{
    [SboColumnValueAttribute("Y", "True", 1)]
    [SboColumnValueAttribute("N", "False", 2)]
    public class SboBooleanConvertor : ISboBOPropertyColumnConvertor
    {
        public bool ConvertColumnToBooleanBOProperty(object columnValue)
        {
            return (bool)ConvertColumnToBOProperty(columnValue);
        }

        public object ConvertColumnToBOProperty(object columnValue)
        {
            // A missing column reads as false rather than null, so the cast in
            // ConvertColumnToBooleanBOProperty always has a bool to unbox.
            if (columnValue == null)
            {
                return false;
            }

            Validate.IsOfType(columnValue.GetType(), "columnValue", typeof(string));
            
            string value = columnValue as string;
            // The match is exact and case-sensitive: only "Y" gives true, while "N", "y" or "" all
            // give false.
            return ("Y".Equals(value)) ? true : false;
        }

        public object ConvertBOPropertyToColumn(object propertyValue)
        {
            // Convert.ToString turns null into an empty string, so a null property writes a null
            // column; a bool prints as "True" or "False" and passes this check.
            if (String.IsNullOrEmpty(Convert.ToString(propertyValue)))
            {
                return null;
            }

            Validate.IsOfType(propertyValue.GetType(), "propertyValue", typeof(bool));

            return (bool)propertyValue ? "Y" : "N";
        }

        public static bool? ObjectToBooleanOrNull(object o)
        {
            if (o != null && o != DBNull.Value)
            {
                if (o is bool)
                {
                    return (bool)o;
                }
                else
                {
                    return ("Y".Equals(o.ToString())) ? true : false;
                }
            }

            return null;
        }
    }
}
