/*
 * Holds the column names for the free stock LUID result as NAME constants under Columns, without a
 * view NAME. Besides item, batch, quality and quantity data, it carries the unit key, SSCC, master
 * references, a full-pallet flag and the supplier pallet number.
 */
using Fensanix.Foundation.Data.Sbo.ViewObjects;

namespace Fensanix.Sbo.Logex.Data.ViewObjects.Definitions.Views
{
    public static class TordeniaFreeStockLUIDViewDefinition
    {
        public static class Columns
        {
            public static class BatchNumber
            {
                public const string NAME = "BatchNumber";
            }

            public static class BatchNumber2
            {
                public const string NAME = "BatchNumber2";
            }

            public static class BestBeforeDate
            {
                public const string NAME = "BestBeforeDate";
            }

            /// <summary>
            /// IsFullPallet appears here, but IsPickLoc does not, unlike the free stock detail
            /// view.
            /// </summary>
            public static class IsFullPallet
            {
                public const string NAME = "IsFullPallet";
            }

            public static class ItemCode
            {
                public const string NAME = "ItemCode";
            }

            public static class ItemName
            {
                public const string NAME = "ItemName";
            }

            /// <summary>
            /// LogUnitIdentKey, MasterLUID, SSCC and MasterSSCC are four separate identifier
            /// columns.
            /// </summary>
            public static class LogUnitIdentKey
            {
                public const string NAME = "LogUnitIdentKey";
            }

            public static class MasterLUID
            {
                public const string NAME = "MasterLUID";
            }

            public static class MasterSSCC
            {
                public const string NAME = "MasterSSCC";
            }

            public static class QualityStatusCode
            {
                public const string NAME = "QualityStatusCode";
            }

            public static class Quantity
            {
                public const string NAME = "Quantity";
            }

            public static class SSCC
            {
                public const string NAME = "SSCC";
            }

            /// <summary>
            /// SupplierPalletNumber is this view's supplier reference. The detailed inventory
            /// report names a similar column SupplierLogUnitID.
            /// </summary>
            public static class SupplierPalletNumber
            {
                public const string NAME = "SupplierPalletNumber";
            }

            /// <summary>
            /// There is no storage location or warehouse column in this view.
            /// </summary>
            public static class Uom
            {
                public const string NAME = "Uom";
            }
        }
    }
}
