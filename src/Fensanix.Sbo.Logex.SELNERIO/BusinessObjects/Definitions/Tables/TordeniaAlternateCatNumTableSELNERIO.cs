using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.SELNERIO.BusinessObjects.Definitions.Tables
{
    /// <summary>
    /// Definition class of the TORDENIA_CATALOGUE_NO table
    /// </summary>
    public class TordeniaAlternateCatNumTableSELNERIO : TordeniaAlternateCatNumTable
    {
        /// <summary>
        /// Definition class of the TORDENIA_CATALOGUE_NO columns
        /// </summary>
        public new class Columns : TordeniaAlternateCatNumTable.Columns
        {
            /// <summary>
            /// Catalogue number field added to the OSCN table by the setup tool.
            /// </summary>
            public static class CatNum
            {
                public const string NAME = "U_TORDENIA_SELNERIO_ZPCAT";

                /// <summary>
                /// Matches the size of 30 used when the field is created.
                /// </summary>
                public const int LENGTH = 30;

                public const string DESCRIPTION = "Business Partner CatNum";

            }
        }
    }
}
