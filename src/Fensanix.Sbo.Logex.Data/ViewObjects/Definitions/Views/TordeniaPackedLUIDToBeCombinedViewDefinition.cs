/*
 * Gives the view name, a readable description and the column names of the
 * packed-LUID-to-be-combined view as constants. The outer NAME and DESCR describe the view as a
 * whole, while each Columns.X.NAME holds one column string. Most class names equal their strings;
 * MasterLuid does not, because its string ends in upper-case LUID.
 */
namespace Fensanix.Sbo.Logex.Data.ViewObjects.Definitions.Views
{
    // ReSharper disable once InconsistentNaming
    public static class TordeniaPackedLUIDToBeCombinedViewDefinition
    {
        // ReSharper disable once InconsistentNaming
        public const string NAME = "TORDENIA_PACKED_LUID_TO_BE_COMBINED";
        /// <summary>
        /// DESCR is free text, separate from NAME. Only NAME is in the upper-case,
        /// underscore-separated form.
        /// </summary>
        public const string DESCR = "The Tordenia packed luid to be combined";

        /// <summary>
        /// The Base, Move and PickList groups each come as an entry column plus a line column:
        /// BaseEntry with BaseLine, MoveDocEntry with MoveLineNum, and PickListDocEntry with
        /// PickListLineNum. Code reading one member of a pair should take its partner from the same
        /// group.
        /// </summary>
        public static class Columns
        {
            public static class BaseEntry
            {
                public const string NAME = "BaseEntry";
            }

            public static class BaseLine
            {
                public const string NAME = "BaseLine";
            }

            public static class BaseType
            {
                public const string NAME = "BaseType";
            }

            public static class CardCode
            {
                public const string NAME = "CardCode";
            }

            public static class CardName
            {
                public const string NAME = "CardName";
            }

            public static class ItemCode
            {
                public const string NAME = "ItemCode";
            }

            public static class ItemTransactionalInfoKey
            {
                public const string NAME = "ItemTransactionalInfoKey";
            }

            public static class LUID
            {
                public const string NAME = "LUID";
            }

            public static class MasterLuid
            {
                /// <summary>
                /// The class is MasterLuid, but NAME holds MasterLUID. Only the string is the
                /// column name, so the class name's casing has no effect on what is read.
                /// </summary>
                public const string NAME = "MasterLUID";
            }

            public static class MasterSSCC
            {
                public const string NAME = "MasterSSCC";
            }

            public static class MoveDocEntry
            {
                public const string NAME = "MoveDocEntry";
            }

            public static class MoveLineNum
            {
                public const string NAME = "MoveLineNum";
            }

            public static class MoveToWarehouse
            {
                public const string NAME = "MoveToWarehouse";
            }

            public static class PickListDocEntry
            {
                public const string NAME = "PickListDocEntry";
            }

            public static class PickListLineNum
            {
                public const string NAME = "PickListLineNum";
            }

            /// <summary>
            /// Uses the short TordeniaWhsCode spelling, unlike the full TordeniaWarehouseCode used
            /// by the dock and storage-location definitions.
            /// </summary>
            public static class TordeniaWhsCode
            {
                public const string NAME = "TordeniaWhsCode";
            }

            public static class QualityStatus
            {
                public const string NAME = "QualityStatus";
            }

            public static class Quantity
            {
                public const string NAME = "Quantity";
            }

            public static class QuantityPerUom
            {
                public const string NAME = "QuantityPerUom";
            }

            public static class QuantityUom2
            {
                public const string NAME = "QuantityUom2";
            }

            public static class RouteEntry
            {
                public const string NAME = "RouteEntry";
            }

            /// <summary>
            /// SSCC and MasterSSCC are separate columns, as are LUID and MasterLUID, so a row
            /// carries both its own identifier and a master identifier.
            /// </summary>
            public static class SSCC
            {
                public const string NAME = "SSCC";
            }

            public static class Sequence
            {
                public const string NAME = "Sequence";
            }

            public static class ShipToAddress
            {
                public const string NAME = "ShipToAddress";
            }

            public static class ShipToCode
            {
                public const string NAME = "ShipToCode";
            }

            public static class StorLocCode
            {
                public const string NAME = "StorLocCode";
            }

            public static class Uom
            {
                public const string NAME = "Uom";
            }
        }
    }
}
