using System;

using Fensanix.Foundation;

namespace Fensanix.Foundation.Data
{
    /// <summary>
    /// Contains methods for converting values into a specific type. 
    /// Mostly used with database values.
    /// </summary>
    public static class Convertor
    {

        /// <summary>
        /// Converts a given value to a C# nullable DateTime.
        /// </summary>
        /// <remarks>
        /// If <c>value == System.DBNull.Value</c> or <c>value == null</c> we return <c>null</c>,
        /// otherwise we will return the c# DateTime
        /// </remarks>
        /// <param name="value">Value to convert</param>
        /// <returns>DateTime or null</returns>
        public static DateTime? ConvertToDateTimeNullable(object value)
        {
            
            // Both the database null marker and a C# null map to null, so an absent date never
            // throws.
            if (value == null || value == System.DBNull.Value)
            {
                return null;
            }

            // Accepts DateTime values and strings the current culture can parse; other values
            // throw.
            return Convert.ToDateTime(value);
        }

        
        /// <summary>
        /// Converts a given value to a C# Double
        /// </summary>
        /// <remarks>
        /// If <c>value == System.DBNull.Value</c> or <c>value == null</c> we return return 0,
        /// otherwise we will return the C# Double.
        /// </remarks>
        /// <param name="value">Value to convert</param>
        /// <returns>double</returns>
        public static double ConvertToDouble(object value)
        {
            // Null and DBNull give 0, so a missing value cannot be told apart from a stored zero.
            double voReturn = 0;

            if (value != System.DBNull.Value && value != null)
            {
                // Strings are parsed with the current culture, and an empty string throws here
                // because it is not filtered out.
                voReturn = Convert.ToDouble(value);
            }

            return voReturn;
        }

        /// <summary>
        /// Converts a given value to a C# Double
        /// </summary>
        /// <remarks>
        /// If <c>value == System.DBNull.Value</c> or <c>value == null</c> we return 0, 
        /// otherwise we will return the C# Double.
        /// </remarks>
        /// <param name="value">Value to convert</param>
        /// <param name="formatProvider">Format provider</param>
        /// <returns>double</returns>
        public static double ConvertToDouble(object value, IFormatProvider formatProvider)
        {
            double voReturn = 0;

            if (value != System.DBNull.Value && value != null)
            {
                // The provider controls how strings parse, for example whether "1,5" is read as
                // 1.5.
                voReturn = Convert.ToDouble(value, formatProvider);
            }

            return voReturn;
        }

        /// <summary>
        /// Converts a given value to a C# Int32
        /// </summary>
        /// <remarks>
        /// If <c>value == System.DBNull.Value</c> or <c>value == null</c> we return 0.
        /// otherwise we will return the C# Int32.
        /// </remarks>
        /// <param name="value">Value to convert</param>
        /// <returns>Int32</returns>
        public static Int32 ConvertToInt32(this object value)
        {
            Int32 voReturn = 0;

            if (value != System.DBNull.Value && value != null)
            {
                // Doubles are rounded to the nearest integer, with ties to even, so 2.5 gives 2;
                // values outside the Int32 range throw.
                voReturn = Convert.ToInt32(value);
            }

            return voReturn;
        }

        /// <summary>
        /// Converts a given value to a C# Int32
        /// </summary>
        /// <remarks>
        /// If <c>value == System.DBNull.Value</c> or <c>value == null</c> we return 0, 
        /// otherwise we will return the C# Int32.
        /// </remarks>
        /// <param name="value">Value to convert</param>
        /// <param name="formatProvider">Format provider</param>
        /// <returns>Int32</returns>
        public static Int32 ConvertToInt32(object value, IFormatProvider formatProvider)
        {
            Int32 voReturn = 0;

            if (value != System.DBNull.Value && value != null)
            {
                voReturn = Convert.ToInt32(value, formatProvider);
            }

            return voReturn;
        }
        
        /// <summary>
        /// Converts a given value to a C# Int32?
        /// </summary>
        /// <remarks>
        /// If <c>value == System.DBNull.Value</c> or <c>value == null</c> we return null, 
        /// otherwise we will return the C# Int32.
        /// </remarks>
        /// <param name="value">Value to convert</param>
        /// <returns>Int32</returns>
        public static Int32? ConvertToInt32Nullable(object value)
        {
            Int32? vnInt32;
            vnInt32 = null;

            // Unlike ConvertToInt32, a value whose string form is empty, such as "", also yields
            // null instead of throwing.
            if (value != System.DBNull.Value && value != null && !String.IsNullOrEmpty(Convert.ToString(value)))
            {
                vnInt32 = Convert.ToInt32(value);
            }

            return vnInt32;
        }

        /// <summary>
        /// Converts a given value to a C# Int32?
        /// </summary>
        /// <remarks>
        /// If <c>value == System.DBNull.Value</c> or <c>value == null</c> we return null,
        /// otherwise we will return the C# Int32.
        /// </remarks>
        /// <param name="value">Value to convert</param>
        /// <param name="formatProvider">Format provider</param>
        /// <returns>Int32</returns>
        public static Int32? ConvertToInt32Nullable(object value, IFormatProvider formatProvider)
        {
            Int32? vnInt32;
            vnInt32 = null;

            // The emptiness test converts to string without the provider; only the parse itself
            // uses it.
            if (value != System.DBNull.Value && value != null && !String.IsNullOrEmpty(Convert.ToString(value)))
            {
                vnInt32 = Convert.ToInt32(value, formatProvider);
            }

            return vnInt32;
        }




        /// <summary>
        /// Converts a given value to a C# Double?
        /// </summary>
        /// <remarks>
        /// If <c>value == System.DBNull.Value</c> or <c>value == null</c> we return null, 
        /// otherwise we will return the C# double value.
        /// </remarks>
        /// <param name="value">Value to convert</param>
        /// <returns>double</returns>
        public static double? ConvertToDoubleNullable(this object value)
        {
            double? vnDouble;
            vnDouble = null;

            if (value != System.DBNull.Value && value != null && !String.IsNullOrEmpty(Convert.ToString(value)))
            {
                vnDouble = Convert.ToDouble(value);
            }

            return vnDouble;
        }

        /// <summary>
        /// Converts a given value to a C# Double?
        /// </summary>
        /// <remarks>
        /// If <c>value == System.DBNull.Value</c> or <c>value == null</c> we return null, 
        /// otherwise we will return the C# Double.
        /// </remarks>
        /// <param name="value">Value to convert</param>
        /// <param name="formatProvider">Format provider</param>
        /// <returns>double</returns>
        public static double? ConvertToDoubleNullable(this object value, IFormatProvider formatProvider)
        {
            double? vnDouble;
            vnDouble = null;

            if (value != System.DBNull.Value && value != null && !String.IsNullOrEmpty(Convert.ToString(value)))
            {
                vnDouble = Convert.ToDouble(value, formatProvider);
            }

            return vnDouble;
        }

        /// <summary>
        /// Converts the specified value to a string, or returns <c>null</c> if the value is null or DBNull
        /// </summary>
        /// <param name="value">Value to convert to a string.</param>
        /// <returns>String representation of a value or <c>null</c> if the value is null or DBNull</returns>
        public static string ConvertToStringOrNull(this object value)
        {
            // Only null and DBNull give null; an empty string stays an empty string.
            if (value == System.DBNull.Value || value == null)
            {
                return null;
            } else
            {
                return (System.Convert.ToString(value));
            }
        }
        
    }
}
