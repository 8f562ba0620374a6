/*
 * Declares the SBO user table @TORDENIA_PADI for package dimensions, with user fields for height,
 * length and width. Columns extends SboUserTableMasterDataColumns, so these three fields come in
 * addition to the base master data columns. LOG_TABLE_NAME holds the name of the associated log
 * table.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
	/// <summary>
	/// Package Dimensions
	/// </summary>
	[SboCertificationDocGenColumnDescr(typeof(SboUserTableMasterDataColumns))]
	public class TordeniaPackageDimensionsTable
	{
		public const string NAME = "@TORDENIA_PADI";
		public const string DESCR = "Package Dimensions";
		public const string LOG_TABLE_NAME = "@APMX_PADI";
		public class Columns : SboUserTableMasterDataColumns
		{
			public static class Height
			{
				/// <summary>
				/// All three dimensions are Float fields with the Quantity sub-type and size 11,
				/// and no unit field is stored alongside them.
				/// </summary>
				public const string NAME = "U_Height";
				public const string DESCR = "Height";
				public const SboFieldType TYPE = SboFieldType.Float;
				public const int SIZE = 11;
				public const SboFieldSubType SUB_TYPE = SboFieldSubType.Quantity;
			}

			public static class Length
			{
				public const string NAME = "U_Length";
				public const string DESCR = "Length";
				public const SboFieldType TYPE = SboFieldType.Float;
				public const int SIZE = 11;
				public const SboFieldSubType SUB_TYPE = SboFieldSubType.Quantity;
			}

			public static class Width
			{
				public const string NAME = "U_Width";
				public const string DESCR = "Width";
				public const SboFieldType TYPE = SboFieldType.Float;
				public const int SIZE = 11;
				public const SboFieldSubType SUB_TYPE = SboFieldSubType.Quantity;
			}
		}
	}
}
