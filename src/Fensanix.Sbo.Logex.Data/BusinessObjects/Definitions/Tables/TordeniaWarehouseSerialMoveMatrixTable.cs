using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
	/// <summary>
	/// This class is used to store the table definitions (TORDENIA_WSMM).
	/// </summary>
    [SboCertificationDocGenColumnDescrAttribute(typeof(SboUserTableMasterDataColumns))]
	public static class TordeniaWarehouseSerialMoveMatrixTable
	{
        /// <summary>
        /// The actual name of the User Table
        /// </summary>
        public const string NAME = "@TORDENIA_WSMM";

        /// <summary>
        /// The description of the table
        /// </summary>
        public const string DESCR = "List of warehouse to warehouse where serialnumbers need to be entered.";

		/// <summary>
		/// Table User Columns.
		/// </summary>
		public static class Columns
		{
            /// <summary>
            /// One character Y or N style flag, as the question form of the description suggests.
            /// </summary>
            public static class AskSerialNumber
            {
                public const string NAME = "U_TORDENIA_ASER";
                public const string DESCR = "Ask serial number?";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }

			/// <summary>
			/// The 'Code' column of the user table
			/// </summary>
			public static class Code
			{
				public const string NAME = "Code";
				public const string DESCR = "Code";
				public const SboFieldType TYPE = SboFieldType.Alpha;
			}

			/// <summary>
			/// Filter on all warehouse codes starting with this value. 
			/// </summary>
			public static class FromWarehouse
			{
				/// <summary>
				/// This column holds a warehouse code prefix rather than a full code, so one row
				/// can match several warehouses.
				/// </summary>
				public const string NAME = "U_TORDENIA_FWHS";
				public const string DESCR = "From warehouse (TORDENIA)";
				public const SboFieldType TYPE = SboFieldType.Alpha;
				public const int SIZE = 50;
				public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
			}

			/// <summary>
			/// The description of the row.
			/// </summary>
			public static class Name
			{
				public const string NAME = "Name";
				public const string DESCR = "The name of the row";
				public const SboFieldType TYPE = SboFieldType.Alpha;
			}

			/// <summary>
			/// Print documents?
			/// </summary>
			public static class PrintDocuments
			{
				/// <summary>
				/// One character flag that controls printing for the matching warehouse pair.
				/// </summary>
				public const string NAME = "U_TORDENIA_PRDO";
				public const string DESCR = "Print documents?";
				public const SboFieldType TYPE = SboFieldType.Alpha;
				public const int SIZE = 1;
				public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
			}

			/// <summary>
			/// Filter on all warehouse codes starting with this value. 
			/// </summary>
			public static class ToWarehouse
			{
				/// <summary>
				/// This is also a prefix filter, like FromWarehouse, and is held to 50 characters.
				/// </summary>
				public const string NAME = "U_TORDENIA_TWHS";
				public const string DESCR = "To warehouse (TORDENIA)";
				public const SboFieldType TYPE = SboFieldType.Alpha;
				public const int SIZE = 50;
				public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
			}
		}
	}
}
