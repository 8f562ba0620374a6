/*
 * Names for the down time types user table: the "@TORDENIA_DTTY" table name plus its Code and Name
 * columns, both typed Alpha.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    [SboCertificationDocGenColumnDescrAttribute(typeof(SboUserTableMasterDataColumns))]
    public static class TordeniaDownTimeTypeTable
    {
        public const string NAME = "@TORDENIA_DTTY";
        public const string DESCR = "Down time types";

        /// <summary>
        /// Code and Name carry no "U_TORDENIA_" prefix, unlike the added fields in the other tables
        /// here, and neither column declares a SIZE.
        /// </summary>
        public static class Columns
        {
            public static class Code
            {
                public const string NAME = "Code";
                public const string DESCR = "Code";
                public const SboFieldType TYPE = SboFieldType.Alpha;
            }
            public static class Name
            {
                public const string NAME = "Name";
                public const string DESCR = "The name";
                public const SboFieldType TYPE = SboFieldType.Alpha;
            }
        }
    }
}
