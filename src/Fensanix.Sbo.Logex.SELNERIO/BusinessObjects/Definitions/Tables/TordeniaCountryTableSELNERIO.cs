using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.SELNERIO.BusinessObjects.Definitions.Tables
{
    /// <summary>
    /// Definition class of the country table
    /// </summary>
    public class TordeniaCountryTableSELNERIO : SboCountryTable
    {
        /// <summary>
        /// Definition class of the country table columns
        /// </summary>
        public new class Columns : SboCountryTable.Columns
        {
            /// <summary>
            /// Numeric country code field added to OCRY by the setup tool, at most 3 characters.
            /// </summary>
            public static class NumericCountryCode
            {
                public const string NAME = "U_TORDENIA_SELNERIO_LAND";

                public const int LENGTH = 3;

                public const string DESCRIPTION = "Numerieke landcode";

            }
        }
    }
}
