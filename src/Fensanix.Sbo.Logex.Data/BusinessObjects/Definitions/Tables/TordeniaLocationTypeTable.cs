/*
 * Declares constants for the location type user table: the standard Code and Name columns plus two
 * user fields that hold 3PL settings for each type. Only the two U_ prefixed classes carry SIZE
 * and SUB_TYPE, so field sizes are given only for those columns.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    /// <summary>
    /// Location type user table with optional 3PL settings per type.
    /// </summary>
    [SboCertificationDocGenColumnDescrAttribute(typeof(SboUserTableMasterDataColumns))]
    public static class TordeniaLocationTypeTable
    {
        public const string NAME = "@TORDENIA_LOTY";
        public const string DESCR = "Fensanix location types.";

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
                public const string DESCR = "The name of the row";
                public const SboFieldType TYPE = SboFieldType.Alpha;
            }

            /// <summary>
            /// One-character flag, so only a single letter such as "Y" or "N" fits.
            /// </summary>
            public static class ThreePLIsActive
            {
                /// <summary>
                /// The field name is the U_ prefix plus a short code, unlike the plain Code and
                /// Name columns. Code that reads or writes the row uses this exact string, so it
                /// must match the stored field.
                /// </summary>
                public const string NAME = "U_TORDENIA_3PAC";
                public const string DESCR = "3PL active?";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }

            /// <summary>
            /// Item code used for 3PL, up to fifty characters.
            /// </summary>
            public static class ThreePLItemCode
            {
                /// <summary>
                /// Nothing here ties this field to ThreePLIsActive, so a type may hold an item code
                /// whether or not 3PL is flagged active.
                /// </summary>
                public const string NAME = "U_TORDENIA_3PIT";
                public const string DESCR = "3PL item code";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 50;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }
        }
    }
}
