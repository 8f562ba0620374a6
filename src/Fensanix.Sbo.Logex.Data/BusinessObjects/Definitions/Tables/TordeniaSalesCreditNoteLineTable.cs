using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    /// <summary>
    /// This class inherits the standard credit note line columns and adds only the "U_TORDENIA_" field
    /// names the add-on reads.
    /// </summary>
    public class TordeniaSalesCreditNoteLineTable : SboSalesCreditNoteLineTable
    {
        public TordeniaSalesCreditNoteLineTable()
            : base()
        {
        }

        /// <summary>
        /// "new" hides the base Columns class, so references through this table see both the base
        /// columns and the extra ones.
        /// </summary>
        public new class Columns : SboSalesCreditNoteLineTable.Columns
        {
            /// <summary>
            /// Initializes a new instance of the <see cref="Columns"/> class.
            /// </summary>
            public Columns()
            {
            }

            /// <summary>
            /// These fields give only NAME, so this class can address the fields but cannot
            /// describe how to create them.
            /// </summary>
            public static class AllowMultipleBatches
            {
                public const string NAME = "U_TORDENIA_AMBA";
            }

            public static class ReasonFreeText
            {
                public const string NAME = "U_TORDENIA_UFTX";
            }
            public static class StorageLocationCode
            {
                public const string NAME = "U_TORDENIA_LOCO";
            }
            public static class SupplierPalletNumber
            {
                public const string NAME = "U_TORDENIA_SPNR";
            }
        }
    }
}
