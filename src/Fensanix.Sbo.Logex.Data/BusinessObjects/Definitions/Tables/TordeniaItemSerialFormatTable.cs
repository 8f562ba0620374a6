using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    /// <summary>
    /// For internal use only
    /// </summary>
    /// <remarks>
    /// Item serialnumber formats.
    /// </remarks>
    [SboCertificationDocGenColumnDescr(typeof(SboUserTableMasterDataColumns))]
    public class TordeniaItemSerialFormatTable
    {
        /// <summary>
        /// Each row pairs a code with a serial number format pattern.
        /// </summary>
        public const string NAME = "@TORDENIA_ISFT";
        public const string DESCR = "Fensanix Item Serialnumber Format.";
        public const string LOG_TABLE_NAME = "@APMX_ISFT";

        /// <summary>
        /// For internal use only.
        /// </summary>
        /// <remarks>
        /// Table columns.
        /// </remarks>
        public class Columns
        {
            /// <summary>
            /// For internal use only.
            /// </summary>
            public static class Code
            {
                public const string NAME = "Code";
                public const string DESCR = "Code";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 50;
            }

            /// <summary>
            /// For internal use only.
            /// </summary>
            public static class Name
            {
                /// <summary>
                /// "Name" is the built-in description column of the user table, so it has no "U_"
                /// prefix.
                /// </summary>
                public const string NAME = "Name";
                public const string DESCR = "Name";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 100;
            }

            /// <summary>
            /// For internal use only.
            /// </summary>
            public static class SerialFormat
            {
                /// <summary>
                /// This uses the "U_TORDENIA_" prefix rather than a plain "U_" name, as the
                /// document fields do.
                /// </summary>
                public const string NAME = "U_TORDENIA_SNFO";
                public const string DESCR = "Serial Format";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                /// <summary>
                /// 254 characters, so the whole pattern must fit within that limit.
                /// </summary>
                public const int SIZE = 254;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }
        }
    }
}
