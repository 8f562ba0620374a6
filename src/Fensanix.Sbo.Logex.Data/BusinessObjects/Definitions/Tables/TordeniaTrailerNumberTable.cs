using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
	/// <summary>
	/// This class is used to store the table definitions (TORDENIA_TRNR).
	/// </summary>
    [SboCertificationDocGenColumnDescrAttribute(typeof(SboUserTableMasterDataColumns))]
	public static class TordeniaTrailerNumberTable
	{
        /// <summary>
        /// The actual name of the User Table
        /// </summary>
        public const string NAME = "@TORDENIA_TRNR";

        /// <summary>
        /// The description of the table
        /// </summary>
        public const string DESCR = "List of selectable trailer numbers.";

		/// <summary>
		/// Table User Columns.
		/// </summary>
		public static class Columns
		{
			/// <summary>
			/// The 'Canceled' column of the user table
			/// </summary>
			public static class Canceled
			{
				/// <summary>
				/// Valid values are N and Y, as the description states; canceled trailer numbers
				/// are kept as rows rather than deleted.
				/// </summary>
				public const string NAME = "Canceled";
				public const string DESCR = "Is the record canceled? N - Not canceled, Y - Canceled";
				public const SboFieldType TYPE = SboFieldType.Alpha;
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
            /// The 'Name' column of the user table
            /// </summary>
            public static class Name
            {
                /// <summary>
                /// The trailer number itself is kept in Name, while Code only serves as the row
                /// key.
                /// </summary>
                public const string NAME = "Name";
                public const string DESCR = "The trailer number";
                public const SboFieldType TYPE = SboFieldType.Alpha;
            }
		}
	}
}
