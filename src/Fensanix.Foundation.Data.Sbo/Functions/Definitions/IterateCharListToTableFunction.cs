/*
 * Groups string constants for calling a database function: its schema, its name, the default
 * delimiter and the names of its result columns.
 */
namespace Fensanix.Foundation.Data.Sbo.Functions.Definitions
{
	public static class IterateCharListToTableFunction
	{
		public const string SCHEMA = "dbo";
		public const string NAME = "TORDENIA_FN_IterateCharListToTable";
		public static class Parameters
		{
			public static class Delimiter
			{
				public const string DEFAULT = "|";
			}
		}

		public static class Resultset
		{
			/// <summary>
			/// Each item's text comes back twice, as Unicode (nstr) and ANSI (str).
			/// </summary>
			public static class Columns
			{
				public static class ListPos
				{
					public const string NAME = "listpos";
				}

				public static class StringUnicode
				{
					public const string NAME = "nstr";
				}

				public static class StringANSI
				{
					public const string NAME = "str";
				}
			}
		}
	}
}
