using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
	/// <summary>
	/// User table that stores the TORDENIA_SQOP master table.
	/// </summary>
    [SboCertificationDocGenColumnDescrAttribute(typeof(SboUserTableMasterDataColumns))]
	public static class TordeniaShippingQualityOptionTable
	{
        /// <summary>
        /// The actual name of the User Table
        /// </summary>
        public const string NAME = "@TORDENIA_SQOP";

        /// <summary>
        /// The description of the table
        /// </summary>
        public const string DESCR = "Shipping quality option.";

        /// <summary>
        /// The log table name of the table
        /// </summary>
        public const string LOG_TABLE_NAME = "@APMX_SQOP";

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
				public const string NAME = "Code";
				public const string DESCR = "Code";
				public const SboFieldType TYPE = SboFieldType.Alpha;
				/// <summary>
				/// Code is the key of the row, so this 50 character limit bounds every option code
				/// that other rows can refer to.
				/// </summary>
				public const int SIZE = 50;
			}

			/// <summary>
			/// Name column of master data tables.
			/// </summary>
			public static class Name
			{
				public const string NAME = "Name";
				public const string DESCR = "Description";
				public const SboFieldType TYPE = SboFieldType.Alpha;
				/// <summary>
				/// Name is the text users see and choose from, and it is held to 100 characters.
				/// </summary>
				public const int SIZE = 100;
			}
		}
	}
}
