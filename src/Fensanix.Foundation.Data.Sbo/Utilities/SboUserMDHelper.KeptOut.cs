/*
 * Strips the "U_" prefix from user field names and the "@" prefix from user table names, comparing
 * case-insensitively and returning names without the prefix unchanged.
 */
using System.Globalization;

namespace Fensanix.Foundation.Data.Sbo.Utilities
{
	public static class SboUserMDHelper
	{
		private static class Definitions
		{
			public const string AT = "@";

			public const string U_ = "U_";
		}

		public static string GetUserFieldNameWithoutU(string userFieldName)
		{
			Validate.IsNotNullOrEmpty(userFieldName, "UserFieldName");
			// "U_Price" and "u_Price" give "Price"; "Price", and "U_" itself at two characters
			// long, come back unchanged.
			if (userFieldName.Length <= 2 || string.Compare("U_", userFieldName.Substring(0, 2), ignoreCase: true, CultureInfo.InvariantCulture) != 0)
			{
				return userFieldName;
			}
			return userFieldName.Substring(2);
		}

		public static string GetUserTableNameWithoutAt(string userTableName)
		{
			Validate.IsNotNullOrEmpty(userTableName, "UserTableName");
			// "@MYTABLE" gives "MYTABLE", and "@" alone gives an empty string.
			if (string.Compare("@", userTableName.Substring(0, 1), ignoreCase: true, CultureInfo.InvariantCulture) != 0)
			{
				return userTableName;
			}
			return userTableName.Substring(1);
		}
	}
}
