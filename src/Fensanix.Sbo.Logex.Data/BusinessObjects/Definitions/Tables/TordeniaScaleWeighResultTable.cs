using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
	/// <summary>
	/// This class is used to store the table definitions (TORDENIA_SCWR).
	/// </summary>
    [SboCertificationDocGenColumnDescrAttribute(typeof(SboUserTableMasterDataColumns))]
	public static class TordeniaScaleWeighResultTable
	{
        /// <summary>
        /// The actual name of the User Table
        /// </summary>
        public const string NAME = "@TORDENIA_SCWR";

        /// <summary>
        /// The description of the table
        /// </summary>
        public const string DESCR = "Scale weigh result";

		/// <summary>
		/// Table User Columns.
		/// </summary>
		public static class Columns
		{
			/// <summary>
			/// Code column of master data tables
			/// </summary>
			public static class Code
			{
				/// <summary>
				/// The class is named TordeniaScaleWeighResultTable even though the file is named
				/// TordeniaWeighTable.
				/// </summary>
				public const string NAME = "Code";
				public const string DESCR = "Code";
				public const SboFieldType TYPE = SboFieldType.Alpha;
			}

			/// <summary>
			/// Name column of master data tables.
			/// </summary>
			public static class Name
			{
				public const string NAME = "Name";
				public const string DESCR = "The name of the row";
				public const SboFieldType TYPE = SboFieldType.Alpha;
			}

			/// <summary>
			/// The UOM scale result column.
			/// </summary>
			public static class Uom
			{
				/// <summary>
				/// Unit of the weighed value, held to 10 characters.
				/// </summary>
				public const string NAME = "U_TORDENIA_WUOM";
				public const string DESCR = "Uom";
				public const SboFieldType TYPE = SboFieldType.Alpha;
				public const int SIZE = 10;
				public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
			}

			/// <summary>
			/// THE weigh scale result column.
			/// </summary>
			public static class Weigh
			{
				/// <summary>
				/// This float column has quantity subtype, uses size 0 rather than a fixed size,
				/// and defaults to 0 when no weight is given.
				/// </summary>
				public const string NAME = "U_TORDENIA_WEIGH";
				public const string DESCR = "Weigh";
				public const SboFieldType TYPE = SboFieldType.Float;
				public const int SIZE = 0;
				public const SboFieldSubType SUB_TYPE = SboFieldSubType.Quantity;
				public const string DEFAULT_VALUE = "0";
			}
		}
	}
}
