/*
 * Three entry options for a value: Hidden, Optional and Required. Each is a nested class whose
 * VALUE is the word in upper case and whose DESCR is the same word in title case.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
	public static class TordeniaValueEntryOptionColumnValues
    {
		public static class Hidden
		{
			public const string VALUE = "HIDDEN";
			public const string DESCR = "Hidden";
		}

		public static class Optional
		{
			public const string VALUE = "OPTIONAL";
			public const string DESCR = "Optional";
		}

		public static class Required
		{
			public const string VALUE = "REQUIRED";
			public const string DESCR = "Required";
		}
	}
}
