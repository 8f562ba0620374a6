using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.SYROTO.BusinessObjects.Definitions.Tables
{
    /// <summary>
    /// Defines the <see cref="TordeniaSalesOrderSYROTOTable" />
    /// </summary>
    public class TordeniaSalesOrderSYROTOTable : TordeniaSalesOrderTable
    {
        /// <summary>
        /// Defines the <see cref="Columns" />
        /// </summary>
        public new class Columns : TordeniaSalesOrderTable.Columns
        {
            /// <summary>
            /// Defines the <see cref="blockCreationPL" />
            /// </summary>
            public static class blockCreationPL
            {
                /// <summary>
                /// Defines the NAME
                /// </summary>
                public const string NAME = "U_TORDENIA_SYROTO_BCPL";

                /// <summary>
                /// Defines the DESCR
                /// </summary>
                public const string DESCR = "Block creation of Pick list?";

                /// <summary>
                /// Defines the TYPE
                /// </summary>
                public const SboFieldType TYPE = SboFieldType.Alpha;

                /// <summary>
                /// Defines the SIZE
                /// </summary>
                public const int SIZE = 1;

                /// <summary>
                /// Defines the SUB_TYPE
                /// </summary>
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }
        }
    }
}
