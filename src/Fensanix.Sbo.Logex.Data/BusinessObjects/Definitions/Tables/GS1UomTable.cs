/*
 * Table name, log table name and description of the GS1 unit of measurement user table, with a
 * name, description and field type for each of its three columns.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
	[SboCertificationDocGenColumnDescr(typeof(SboUserTableMasterDataColumns))]
	public static class GS1UomTable
	{
		public const string NAME = "@TORDENIA_GSUM";
		public const string DESCR = "GS1 units of measurement.";

		public const string LOG_TABLE_NAME = "@APMX_GSUM";

		public static class Columns
		{
			public static class Code
			{
				public const string NAME = "Code";
				public const string DESCR = "GS1 UOM code";
				public const SboFieldType TYPE = SboFieldType.Alpha;
			}
			public static class Name
			{
				public const string NAME = "Name";
				public const string DESCR = "GS1 UOM name";
				public const SboFieldType TYPE = SboFieldType.Alpha;
			}
			public static class FensanixUom
			{
				/// <summary>
				/// The U_ prefix marks a user-defined field, unlike the built-in Code and Name
				/// columns above.
				/// </summary>
				public const string NAME = "U_FensanixUom";
				public const string DESCR = "Corresponding Fensanix UOM. Reference to OUOM.UomCode";
				public const SboFieldType TYPE = SboFieldType.Alpha;
				/// <summary>
				/// SIZE 8 limits the stored UOM code to eight characters, and only this column
				/// gives a size and a subtype.
				/// </summary>
				public const int SIZE = 8;
				public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
			}
		}
	}
}
