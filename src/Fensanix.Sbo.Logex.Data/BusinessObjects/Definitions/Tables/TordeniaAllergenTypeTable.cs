using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    /// <summary>
    /// Data class for the table which contains the Fensanix allergen types
    /// </summary>
    [SboCertificationDocGenColumnDescr(typeof(SboUserTableMasterDataColumns))]
    public class TordeniaAllergenTypeTable
    {
        #region TableDef

        /// <summary>
        /// Its Code is referenced by name from the item allergen table, and its width of 50 matches
        /// that table's AllergenCode.
        /// </summary>
        public const string NAME = "@TORDENIA_ALLE";

        public const string DESCR = "Fensanix allergen types.";

        public const string LOG_TABLE_NAME = "@APMX_ALLE";

        #endregion

        #region columns

        public class Columns
        {
            /// <summary>
            /// Must stay at 50 to fit the AllergenCode column of TORDENIA_ITAL, which has LENGTH 50.
            /// </summary>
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
            /// Name has no SIZE here, so only Code has a declared width.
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
