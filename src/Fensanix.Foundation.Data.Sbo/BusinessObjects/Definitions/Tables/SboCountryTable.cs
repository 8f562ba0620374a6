/*
 * Names the country table and three of its columns. Code is the only one with a LENGTH, which is
 * 3.
 */
namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
    public class SboCountryTable
	{
		public const string NAME = "OCRY";

		public class Columns
		{
			public static class AddrFormat
			{
				public const string NAME = "AddrFormat";
			}

			public static class Code
			{
				public const string NAME = "Code";
				public const int LENGTH = 3;
			}

			public static class Name
			{
				public const string NAME = "Name";
			}
		}
	}
}
