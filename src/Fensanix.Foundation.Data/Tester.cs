/*
 * Tests whether a value counts as missing, treating null and DBNull.Value alike; the second check
 * also counts any value whose Convert.ToString result is empty.
 */
using System;

namespace Fensanix.Foundation.Data
{
    public class Tester
    {
        public static bool IsNull(object value)
        {
            if (value == null || value == System.DBNull.Value)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public static bool IsNullOrEmpty(object value)
        {
            // Convert.ToString runs only after both null checks fail, so an empty string also
            // returns true.
            if (value == null || value == System.DBNull.Value || String.IsNullOrEmpty(Convert.ToString(value)))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
