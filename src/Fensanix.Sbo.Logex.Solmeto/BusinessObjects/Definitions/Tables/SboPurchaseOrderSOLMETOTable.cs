/*
 * Extends the purchase order table definition with constants for one numeric user field; the
 * nested Columns hides the base Columns with new yet inherits from it, so base column names stay
 * reachable.
 */
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Solmeto.BusinessObjects.Definitions.Tables
{
    public class SboPurchaseOrderSOLMETOTable : SboPurchaseOrderTable
    {
        public SboPurchaseOrderSOLMETOTable()
            : base()
        {
        }

        public new class Columns : SboPurchaseOrderTable.Columns
        {
            public Columns()
                : base()
            {
            }
            
            /// <summary>
            /// Program passes these five constants to the user-field provider for the "OPOR" table.
            /// </summary>
            public static class NumberOfEnteredLabels
            {
                public const string NAME = "U_TORDENIA_SUM_NRLA";
                public const string DESCR = "Number of entered labels";
                public const SboFieldType TYPE = SboFieldType.Numeric;
                public const int SIZE = 4;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }
        }
    }
}
