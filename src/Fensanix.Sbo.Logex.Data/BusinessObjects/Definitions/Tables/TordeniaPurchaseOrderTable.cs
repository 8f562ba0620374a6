using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    /// <summary>
    /// The Tordenia purchase order table.
    /// </summary>
    public class TordeniaPurchaseOrderTable : SboPurchaseOrderTable
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TordeniaPurchaseOrderTable"/> class.
        /// </summary>
        public TordeniaPurchaseOrderTable()
            : base()
        {
        }

        /// <summary>
        /// The columns.
        /// </summary>
        public new class Columns : SboPurchaseOrderTable.Columns
        {
            /// <summary>
            /// Initializes a new instance of the <see cref="Columns"/> class.
            /// </summary>
            public Columns()
            {
            }

            /// <summary>
            /// Indicates whether the order is interfaced or not.
            /// </summary>
            /// <remarks>If an order is interfaced, the lines of it cannot be modified.</remarks>
            public static class IsInterfaced
            {
                /// <summary>
                /// The invoice header uses the same field name and default, so both document types
                /// can be checked the same way.
                /// </summary>
                public const string NAME = "U_TORDENIA_INFC";
                public const string DESCR = "Is the order interfaced?";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 1;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
                public const string DEFAULT_VALUE = "N";
            }
        }
    }
}
