/*
 * Holds the table name OVTG and the names and maximum lengths of its Code and Name columns: 20 and
 * 100 characters.
 */
namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
	public class SboVatGroupTable
	{
		public const string NAME = "OVTG";


		public class Columns
		{
			public static class Code
			{
				public const string NAME = "Code";

				public const int LENGTH = 20;
			}

			public static class Name
			{
				public const string NAME = "Name";

				public const int LENGTH = 100;
			}
		}
	}
}
