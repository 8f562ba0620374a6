/*
 * Adds three user fields to the user table "OUSR" on top of the columns inherited from
 * SboUserTable.Columns: a user group, a PIN and a language key.
 */
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    public static class TordeniaUserTable
    {
        public const string NAME = "OUSR";

        public class Columns : SboUserTable.Columns
        {
            public Columns() { }

            public static class TordeniaUserGroup
            {
                public const string NAME = "U_TORDENIA_USGR";
                public const string DESCR = "Tordenia User group";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 50;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }

            /// <summary>
            /// Numeric with SIZE 4, but defines no SUB_TYPE, so code that reads SUB_TYPE on every
            /// field definition will not find it here.
            /// </summary>
            public static class TordeniaUserPin
            {
                public const string NAME = "U_TORDENIA_USPN";
                public const string DESCR = "User PIN";
                public const SboFieldType TYPE = SboFieldType.Numeric;
                public const int SIZE = 4;
            }

            /// <summary>
            /// Sets neither SIZE nor SUB_TYPE, unlike the other two fields in this class.
            /// </summary>
            public static class UserLanguageKey
            {
                public const string NAME = "U_TORDENIA_LANG";
                public const string DESCR = "Language";
                public const SboFieldType TYPE = SboFieldType.Numeric;
            }
        }
    }
}
