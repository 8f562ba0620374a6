/*
 * Table name, log table name, description and the Code and Name column names of the GS1 measure
 * type user table, kept as compile-time constants.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
	[SboCertificationDocGenColumnDescr(typeof(SboUserTableMasterDataColumns))]
	public static class GS1MeasureTypeTable
	{
		public const string NAME = "@TORDENIA_GSMT";
		public const string DESCR = "GS1 Measure types.";

		public const string LOG_TABLE_NAME = "@APMX_GSMT";

		public static class Columns
		{
			public static class Code
			{
				public const string NAME = "Code";
				public const string DESCR = "GS1 Measure type code";
			}
			public static class Name
			{
				public const string NAME = "Name";
				public const string DESCR = "GS1 Measure type name";
			}
		}
	}
}
