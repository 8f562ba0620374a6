/*
 * Extends SboStockTakingTable's definition with a free stock quantity and four UOM2 quantity
 * fields. The Columns class hides the base one and derives from it, so inherited columns remain
 * reachable alongside these.
 */
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    public class TordeniaStockTakingTable : Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables.SboStockTakingTable
    {
        #region Public Properties       

        /// <summary>
        /// Inherits Columns to Add
        /// </summary>
        public new class Columns : Foundation.Data.Sbo.BusinessObjects.Definitions.Tables.SboStockTakingTable.Columns
        {
            public static class FreeStock
            {
                public const string NAME = "U_TORDENIA_FREE";
                public const string DESCR = "TORDENIA free stock";
                /// <summary>
                /// Float with SIZE 0 and the Quantity subtype, the same shape as
                /// ProductionRunQuantity in TordeniaProductionReceiptTable.
                /// </summary>
                public const SboFieldType TYPE = SboFieldType.Float;
                public const int SIZE = 0;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.Quantity;
            }

            public static class Uom2QtyAvailable
            {
                /// <summary>
                /// The four UOM2 names share the U_TORDENIA_UOM2QTY_ stem and differ only by the
                /// suffix AV, CF, OR or WH.
                /// </summary>
                public const string NAME = "U_TORDENIA_UOM2QTY_AV";
                public const string DESCR = "UOM2 qty available";
                /// <summary>
                /// The UOM2 quantity fields are Alpha with SIZE 20, so they hold text of up to 20
                /// characters rather than a number. Any arithmetic on them needs the text parsed
                /// first.
                /// </summary>
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 20;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }

            public static class Uom2QtyConfirmed
            {
                public const string NAME = "U_TORDENIA_UOM2QTY_CF";
                public const string DESCR = "UOM2 qty confirmed";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 20;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }

            public static class Uom2QtyOrdered
            {
                public const string NAME = "U_TORDENIA_UOM2QTY_OR";
                public const string DESCR = "UOM2 qty ordered";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 20;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }

            public static class Uom2QtyWarehouse
            {
                public const string NAME = "U_TORDENIA_UOM2QTY_WH";
                public const string DESCR = "UOM2 qty warehouse";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 20;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }

        } // Columns.

        #endregion
    } // Table.
} // Namespace.
