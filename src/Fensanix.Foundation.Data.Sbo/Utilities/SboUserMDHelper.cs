/*
 * Strips the prefixes from user metadata names: a leading U_ from a field name, matched without
 * regard to case, and a leading @ from a table name, each removed only once.
 */
using System.Globalization;

namespace Fensanix.Foundation.Data.Sbo.Utilities
{
    public static class SboUserMDHelper
    {
        #region Public Methods

        public static string GetUserFieldNameWithoutU(string userFieldName)
        {
            Validate.IsNotNullOrEmpty(userFieldName, "UserFieldName");
            // Names of two characters or fewer come back unchanged, so "U_" itself stays "U_";
            // "u_Color" gives "Color".
            if (userFieldName.Length <= 2)
            {
                return userFieldName;
            }

            if (string.Compare(Definitions.U_, userFieldName.Substring(0, 2), true, CultureInfo.InvariantCulture) == 0)
            {
                return userFieldName.Substring(2);
            }

            return userFieldName;
        }

        public static string GetUserTableNameWithoutAt(string userTableName)
        {
            Validate.IsNotNullOrEmpty(userTableName, "UserTableName");

            // Only one @ is removed: "@@X" gives "@X".
            if (string.Compare(Definitions.AT, userTableName.Substring(0, 1), true, CultureInfo.InvariantCulture) == 0)
            {
                return userTableName.Substring(1);
            }

            return userTableName;
        }

        #endregion

        #region Private Definitions

        private static class Definitions
        {
            public const string AT = "@";
            public const string U_ = "U_";
        }

        #endregion
    }
}
