using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
	/// <summary>
	/// This class is used to store the Seveso class related master data.
	/// </summary>
    [SboCertificationDocGenColumnDescrAttribute(typeof(SboUserTableMasterDataColumns))]
	public static class TordeniaSevesoClassTable
	{
        /// <summary>
        /// The actual name of the User Table
        /// </summary>
        public const string NAME = "@TORDENIA_SEVE";

        /// <summary>
        /// The description of the table
        /// </summary>
        public const string DESCR = "Seveso classes.";

        /// <summary>
        /// Log Table.
        /// </summary>
        public const string LOG_TABLE_NAME = "@APMX_SEVE";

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
				/// Code identifies the Seveso class, and the maximum quantity is kept per class.
				/// </summary>
				public const string NAME = "Code";
				public const string DESCR = "Seveso class code";
				public const SboFieldType TYPE = SboFieldType.Alpha;
			}

            public static class MaximumQuantity
            {
                /// <summary>
                /// This float column has quantity subtype and holds the maximum quantity allowed
                /// for the class.
                /// </summary>
                public const string NAME = "U_TORDENIA_MQTY";
                public const string DESCR = "Max. Quantity";
                public const SboFieldType TYPE = SboFieldType.Float;
                public const int SIZE = 11;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.Quantity;
            }

            /// <summary>
            /// Name column of master data tables.
            /// </summary>
            public static class Name
			{
				public const string NAME = "Name";
				public const string DESCR = "Seveso class name";
				public const SboFieldType TYPE = SboFieldType.Alpha;
			}
		}
	}
}
