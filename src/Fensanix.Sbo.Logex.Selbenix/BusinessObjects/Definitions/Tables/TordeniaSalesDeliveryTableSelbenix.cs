using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Selbenix.BusinessObjects.Definitions.Tables
{
    /// <summary>
    /// UDT description for JALRAVEX Dispatch UDT (+ TORDENIA_INTERNAL_KEY)
    /// </summary>
   /// <remarks>WARNING: COLUMN DO NOT CHANGE COLUMN ORDER OR REMOVE COLUMNS !!!</remarks>
    public class TordeniaSalesDeliveryTableSelbenix : TordeniaSalesDeliveryNoteTable
    {

        /// <summary>
        /// UDT columns for JALRAVEX Dispatch UDT
        /// </summary>
        public new class Columns : TordeniaSalesDeliveryNoteTable.Columns
        {
            /// <summary>
            /// Freight column added on top of the base delivery note table columns.
            /// </summary>
            public static class EVBERA_FREIGHT
            {
                public const string NAME = "U_EVBERA_FREIGHT";
            }
        }

    }
}
