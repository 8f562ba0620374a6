namespace Fensanix.Foundation.Data.Sbo.Functions.Definitions
{
	/// <summary>
	/// Names for calling dbo.TORDENIA_FN_IterateCharListToTable and reading its listpos, str and
	/// nstr columns. They must match the database function.
	/// </summary>
	public static class IterateCharListToTableFunction
	{
		public static class Parameters
		{
			public static class Delimiter
			{
				public const string DEFAULT = "|";
			}
		}

		public static class Resultset
		{
			public static class Columns
			{
				public static class ListPos
				{
					public const string NAME = "listpos";
				}

				public static class StringANSI
				{
					public const string NAME = "str";
				}

				public static class StringUnicode
				{
					public const string NAME = "nstr";
				}
			}
		}

		public const string SCHEMA = "dbo";

		public const string NAME = "TORDENIA_FN_IterateCharListToTable";
	}
}
