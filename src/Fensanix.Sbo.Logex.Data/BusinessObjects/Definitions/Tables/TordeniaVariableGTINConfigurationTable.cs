using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    /// <summary>
    /// Data class for the table which contains the Fensanix variable GTIN configuration
    /// </summary>
    [SboCertificationDocGenColumnDescr(typeof(SboUserTableMasterDataColumns))]
    public class TordeniaVariableGTINConfigurationTable
    {
        #region TableDef

        /// <summary>
        /// The leading "@" marks a user table. Changes to it are logged in LOG_TABLE_NAME, and the
        /// two names differ only by the extra "A".
        /// </summary>
        public const string NAME = "@TORDENIA_VGTC";

        public const string DESCR = "Fensanix variable GTIN configuration";

        public const string LOG_TABLE_NAME = "@APMX_VGTC";

        #endregion

        #region columns

        /// <summary>
        /// The sizes below must match the columns as created in the database. Shrinking one after
        /// data exists can truncate stored values or make the field update fail.
        /// </summary>
        public class Columns
        {
            /// <summary>
            /// Holds up to 14 alphanumeric characters that a scanned code is matched against.
            /// </summary>
            public class Prefix
            {
                public const string NAME = "U_Prefix";

                public const string DESCR = "Prefix";

                public const SboFieldType TYPE = SboFieldType.Alpha;

                public const int SIZE = 14;

                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }

            /// <summary>
            /// Start index and length together mark the variable part of the code. For example, a
            /// start of 8 and a length of 6 cover six characters from position 8.
            /// </summary>
            public class StartIndexVariablePart
            {
                public const string NAME = "U_StartIndex";

                public const string DESCR = "Start Index Variable Part";

                public const SboFieldType TYPE = SboFieldType.Numeric;

                public const int SIZE = 11;

                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }

            public class LengthVariablePart
            {
                public const string NAME = "U_Length";

                public const string DESCR = "Length Variable Part";

                public const SboFieldType TYPE = SboFieldType.Numeric;

                public const int SIZE = 11;

                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }

            /// <summary>
            /// Gives how many of the variable digits fall after an implied decimal point. For
            /// example, with 2 decimals, the digits "001250" read as 12.50.
            /// </summary>
            public class NumberOfDecimals
            {
                public const string NAME = "U_Decimals";

                public const string DESCR = "# Decimals";

                public const SboFieldType TYPE = SboFieldType.Numeric;

                public const int SIZE = 11;

                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }

            /// <summary>
            /// Holds a Code from the application identifier table, so its 50-character SIZE has to
            /// stay at least as large as that table's Code SIZE.
            /// </summary>
            public class ValuePurpose
            {
                public const string NAME = "U_ValuePurpose";

                public const string DESCR = "Value purpose (AI)";

                public const SboFieldType TYPE = SboFieldType.Alpha;

                public const int SIZE = 50;

                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;

                public const string LINKED_TABLE = TordeniaApplicationIdentifierTable.NAME;
            }

			/// <summary>
			/// Single-character flag, the same width as the Y/N Canceled flag in the quality type
			/// table.
			/// </summary>
			public static class Canceled
			{
				/// <summary>
				/// The name of the object.
				/// </summary>
				public const string NAME = "Canceled";

				/// <summary>
				/// Gets the description of the object.
				/// </summary>
				public const string DESCR = "Canceled";

				/// <summary>
				/// Gets the type of the object data.
				/// </summary>
				public const SboFieldType TYPE = SboFieldType.Alpha;

				/// <summary>
				/// Gets the the object size.
				/// </summary>
				public const int SIZE = 1;
			}

            public static class Code
            {
                /// <summary>
                /// Gets the name of the object.
                /// </summary>
                public const string NAME = "Code";

                /// <summary>
                /// Gets the description of the object.
                /// </summary>
                public const string DESCR = "Code";

                /// <summary>
                /// Gets the type of the object data.
                /// </summary>
                public const SboFieldType TYPE = SboFieldType.Alpha;

                /// <summary>
                /// Gets the size of the object.
                /// </summary>
                public const int SIZE = 50;
            }

            /// <summary>
            /// Name declares no SIZE, unlike Code, so any width it gets is not set here.
            /// </summary>
            public static class Name
            {
                /// <summary>
                /// Gets the name of the object.
                /// </summary>
                public const string NAME = "Name";

                /// <summary>
                /// Gets the description of the object.
                /// </summary>
                public const string DESCR = "Name";

                /// <summary>
                /// Gets the type of the object data.
                /// </summary>
                public const SboFieldType TYPE = SboFieldType.Alpha;
            }
        }        

        #endregion
    }
}
