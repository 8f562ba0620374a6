/*
 * Names the TORDENIA_INVENTORY_REPORT_DETAIL view and, under Columns, each of its column names as
 * a NAME constant. Rows combine item, batch, LUID, location, warehouse, business partner and
 * document data. Readers of the view pick fields by these constants rather than by literal
 * strings.
 */
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.ViewObjects;

namespace Fensanix.Sbo.Logex.Data.ViewObjects.Definitions.Views
{
    public static class TordeniaDetailedInventoryReportViewDefinition
    {
        public const string NAME = "TORDENIA_INVENTORY_REPORT_DETAIL";
        public const string DESCR = "The default view to query data for the detailed inventory report";

        public static class Columns
        {
            /// <summary>
            /// Batches appear as BatchNumber1 and BatchNumber2, matching the add sales delivery
            /// note and cycle count process views.
            /// </summary>
            public static class BatchNumber1
            {
                public const string NAME = "BatchNumber1";
            }

            public static class BatchNumber2
            {
                public const string NAME = "BatchNumber2";
            }

            public static class BestBeforeDate
            {
                public const string NAME = "BestBeforeDate";
            }

            public static class CardCode
            {
                public const string NAME = "CardCode";
            }

            public static class CardName
            {
                public const string NAME = "CardName";
            }

            public static class CodeBars
            {
                public const string NAME = "CodeBars";
            }

            /// <summary>
            /// DocDate, DocEntry and DocNum are three separate document columns. DocEntry and
            /// DocNum are not interchangeable strings.
            /// </summary>
            public static class DocDate
            {
                public const string NAME = "DocDate";
            }

            public static class DocEntry
            {
                public const string NAME = "DocEntry";
            }

            public static class DocNum
            {
                public const string NAME = "DocNum";
            }

            public static class InternalKey
            {
                public const string NAME = "InternalKey";
            }

            /// <summary>
            /// The units are InvntryUom and Uom2. Unlike the free stock views, this view has no
            /// plain Uom column.
            /// </summary>
            public static class InvntryUom
            {
                public const string NAME = "InvntryUom";
            }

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

            public static class ItmsGrpCod
            {
                public const string NAME = "ItmsGrpCod";
            }

            /// <summary>
            /// This view uses ItriKey, while the free stock batch definition uses
            /// ItemTransactionalInfoKey.
            /// </summary>
            public static class ItriKey
            {
                public const string NAME = "ItriKey";
            }

            /// <summary>
            /// LUID, MasterLUID, SSCC and MasterSSCC form two pairs, each plain column matched by a
            /// Master column, and each has its own string.
            /// </summary>
            public static class LUID
            {
                public const string NAME = "LUID";
            }

            public static class MasterLUID
            {
                public const string NAME = "MasterLUID";
            }

            public static class MasterSSCC
            {
                public const string NAME = "MasterSSCC";
            }

            /// <summary>
            /// TordeniaWarehouse and Warehouse are two distinct warehouse columns. The free stock
            /// detail view calls its warehouse TordeniaWhsCode instead.
            /// </summary>
            public static class TordeniaWarehouse
            {
                public const string NAME = "TordeniaWarehouse";
            }

            public static class QualityStatus
            {
                public const string NAME = "QualityStatus";
            }

            public static class Quantity
            {
                public const string NAME = "Quantity";
            }

            public static class QuantityUom2
            {
                public const string NAME = "QuantityUom2";
            }

            public static class SSCC
            {
                public const string NAME = "SSCC";
            }

            /// <summary>
            /// StorLocCode and StorLocName are separate columns, as are CardCode and CardName.
            /// </summary>
            public static class StorLocCode
            {
                public const string NAME = "StorLocCode";
            }

            public static class StorLocName
            {
                public const string NAME = "StorLocName";
            }

            /// <summary>
            /// SupplierLogUnitID differs from the SupplierPalletNumber column in the free stock
            /// LUID view. Each string follows its own view.
            /// </summary>
            public static class SupplierLogUnitID
            {
                public const string NAME = "SupplierLogUnitID";
            }

            public static class Uom2
            {
                public const string NAME = "Uom2";
            }

            public static class Warehouse
            {
                public const string NAME = "Warehouse";
            }
        }
    }
}
