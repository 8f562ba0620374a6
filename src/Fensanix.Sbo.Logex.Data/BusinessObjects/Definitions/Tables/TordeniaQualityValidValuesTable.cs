using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    /// <summary>
    /// Data class for the table which contains the Fensanix quality valid values
    /// </summary>
    [SboCertificationDocGenColumnDescr(typeof(SboUserTableMasterDataColumns))]
    public class TordeniaQualityValidValuesTable
    {
        #region TableDef

        public const string NAME = "@TORDENIA_QUVV";

        public const string DESCR = "Fensanix quality valid values.";

        #endregion

        #region columns

        public class Columns
        {
            /// <summary>
            /// Links each valid value to a quality type through LINKED_TABLE. Its 50-character SIZE
            /// matches TordeniaQualityTypeTable.Code.
            /// </summary>
            public class QualityType
            {
                public const string NAME = "U_QualityType";

                public const string DESCR = "Quality type";

                public const SboFieldType TYPE = SboFieldType.Alpha;

                public const int SIZE = 50;

                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;

                public const string LINKED_TABLE = TordeniaQualityTypeTable.NAME;
            }

            /// <summary>
            /// Its 254 characters match QualityValue in TORDENIA_QUVA, so a chosen valid value always
            /// fits there.
            /// </summary>
            public class Value
            {
                public const string NAME = "U_Value";

                public const string DESCR = "Value";

                public const SboFieldType TYPE = SboFieldType.Alpha;

                public const int SIZE = 254;

                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }

            /// <summary>
            /// Orders the values within one quality type. Nothing here forces it to be unique.
            /// </summary>
            public class Sequence
            {
                public const string NAME = "U_Sequence";

                public const string DESCR = "Sequence";

                public const SboFieldType TYPE = SboFieldType.Numeric;

                public const int SIZE = 11;

                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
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
