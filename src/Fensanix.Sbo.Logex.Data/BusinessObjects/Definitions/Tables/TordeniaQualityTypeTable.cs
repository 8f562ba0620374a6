using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    /// <summary>
    /// Data class for the table which contains the Fensanix quality types
    /// </summary>
    [SboCertificationDocGenColumnDescr(typeof(SboUserTableMasterDataColumns))]
    public class TordeniaQualityTypeTable
    {
        #region TableDef

        /// <summary>
        /// The variable GTIN configuration declares no LOG_TABLE_NAME here, so changes to this
        /// table are not tied to a log table by this class.
        /// </summary>
        public const string NAME = "@TORDENIA_QUTY";

        public const string DESCR = "Fensanix quality types.";

        #endregion

        #region columns

        public class Columns
        {
            /// <summary>
            /// Its 8 characters match ValueConvertor in TORDENIA_QUVA, which copies this value per
            /// captured quality value.
            /// </summary>
            public class Convertor
            {
                public const string NAME = "U_Convertor";

                public const string DESCR = "Convertor";

                public const SboFieldType TYPE = SboFieldType.Alpha;

                public const int SIZE = 8;

                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }

            /// <summary>
            /// Orders the quality types. It is a NUMBER of SIZE 11, so it holds whole values only.
            /// </summary>
            public class Sequence
            {
                public const string NAME = "U_Sequence";

                public const string DESCR = "Sequence";

                public const SboFieldType TYPE = SboFieldType.Numeric;

                public const int SIZE = 11;

                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }

            /// <summary>
            /// Defaults to "START". The copy of this field in TORDENIA_QUVA defaults to "N" instead, so
            /// a missing value reads differently in the two tables.
            /// </summary>
            public class MomentOfCapture
            {
                public const string NAME = "U_MomentOfCapture";

                public const string DESCR = "Moment of capture";

                public const SboFieldType TYPE = SboFieldType.Alpha;

                /// <summary>
                /// Eight characters is exactly the length of the default "START" plus three more.
                /// Longer moment codes would be cut off, both here and in TORDENIA_QUVA.MomentOfCapture.
                /// </summary>
                public const int SIZE = 8;

                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;

                public const string DEFAULT_VALUE = "START";
            }

            public class DocType
            {
                public const string NAME = "U_DocType";

                public const string DESCR = "Document type";

                public const SboFieldType TYPE = SboFieldType.Alpha;

                public const int SIZE = 20;

                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }

			/// <summary>
			/// At 254 characters, this uses the widest alphanumeric size found in these tables.
			/// </summary>
			public class Comments
			{
				public const string NAME = "U_Comments";

				public const string DESCR = "Remarks";

				public const SboFieldType TYPE = SboFieldType.Alpha;

				public const int SIZE = 254;

				public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
			}

            /// <summary>
            /// Holds a lookup key of up to 100 characters, not display text.
            /// </summary>
            public class TranslationKey
            {
                public const string NAME = "U_TranslationKey";

                public const string DESCR = "The key for translation";

                public const SboFieldType TYPE = SboFieldType.Alpha;

                public const int SIZE = 100;

                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }

            /// <summary>
            /// Holds "N" or "Y" as its DESCR says, but no SIZE or default is declared here.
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
                public const string DESCR = "Is the record canceled? N - Not canceled, Y - Canceled";

                /// <summary>
                /// Gets the type of the object data.
                /// </summary>
                public const SboFieldType TYPE = SboFieldType.Alpha;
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
