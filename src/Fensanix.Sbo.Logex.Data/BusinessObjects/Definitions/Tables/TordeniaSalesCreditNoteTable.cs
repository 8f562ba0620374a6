using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    /// <summary>
    /// The Tordenia sales credit note table.
    /// </summary>
    public class TordeniaSalesCreditNoteTable : SboSalesCreditNoteTable
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TordeniaSalesCreditNoteTable"/> class.
        /// </summary>
        public TordeniaSalesCreditNoteTable()
            : base()
        {
        }

        /// <summary>
        /// The columns.
        /// </summary>
        public new class Columns : SboSalesCreditNoteTable.Columns
        {
            /// <summary>
            /// Initializes a new instance of the <see cref="Columns"/> class.
            /// </summary>
            public Columns()
            {
            }

            /// <summary>
            /// The return date.
            /// </summary>
            public static class ReturnDate
            {
                /// <summary>
                /// This field has the same name as the return date on the sales invoice header;
                /// changing one without the other breaks shared code that uses the name.
                /// </summary>
                public const string NAME = "U_TORDENIA_REDA";
                public const string DESCR = "Return date";
                public const SboFieldType TYPE = SboFieldType.Date;
            }
        }
    }
}
