/*
 * Names the open sales order lines view and its columns as constants. The view comes from its
 * embedded script, the PR-OSOLV parameter defaults to its name, and the PR-OSOLO order-by default
 * uses the DocEntry, DocLineShipDate and ItemCode column names.
 */
namespace Fensanix.Sbo.Logex.LanroNix.ViewObjects.Definitions.Views {
    /// <summary>
    /// The view that holds information about open sales order lines
    /// </summary>
    public static class TordeniaOpenSalesOrderLinesTT {
        public const string NAME = "TORDENIA_TT_OPEN_SALES_ORDER_LINES";
        public const string DESCR = "The open sales order lines TT";

        /// <summary>
        /// Class name and NAME usually match, but CreditAppv and ItemGroupCode map to
        /// U_EVBERA_CREDITAPPV and ItmsGrpCod, so look a column up by its NAME value when editing
        /// the view script.
        /// </summary>
        public static class Columns {
            public static class CardCode {
                public const string NAME = "CardCode";
            }

            public static class CardName {
                public const string NAME = "CardName";
            }

            /// <summary>
            /// The credit approval field that the setup program adds to OCRD as a one-character
            /// alpha with default N.
            /// </summary>
            public static class CreditAppv {
                public const string NAME = "U_EVBERA_CREDITAPPV";
            }

            public static class DocDueDate {
                public const string NAME = "DocDueDate";
            }

            /// <summary>
            /// DocEntry, DocLineShipDate and ItemCode, in that order, form the default order-by
            /// list.
            /// </summary>
            public static class DocEntry {
                public const string NAME = "DocEntry";
            }

            public static class DocLineShipDate {
                public const string NAME = "DocLineShipDate";
            }

            public static class DocNum {
                public const string NAME = "DocNum";
            }

            public static class ItemCode {
                public const string NAME = "ItemCode";
            }

            /// <summary>
            /// ItmsGrpCod is the item group column name as it appears in SAP Business One item
            /// data.
            /// </summary>
            public static class ItemGroupCode {
                public const string NAME = "ItmsGrpCod";
            }

            public static class ItemName {
                public const string NAME = "ItemName";
            }

            public static class LineNum {
                public const string NAME = "LineNum";
            }

            public static class NumAtCard {
                public const string NAME = "NumAtCard";
            }

            public static class ObjType {
                public const string NAME = "ObjType";
            }

            public static class ObjTypeString {
                public const string NAME = "ObjTypeString";
            }

            public static class OpenPrice {
                public const string NAME = "OpenPrice";
            }

            /// <summary>
            /// Named OpenQuantity here, while the create pick lists view uses OpenQty for its open
            /// quantity column.
            /// </summary>
            public static class OpenQuantity {
                public const string NAME = "OpenQuantity";
            }

            public static class OpenVolume {
                public const string NAME = "OpenVolume";
            }

            public static class OpenWeight {
                public const string NAME = "OpenWeight";
            }

            public static class OriginType {
                public const string NAME = "OriginType";
            }

            public static class ProductionLineCode {
                public const string NAME = "ProductionLineCode";
            }

            /// <summary>
            /// Same column name as ShipToAddress in the create pick lists view.
            /// </summary>
            public static class ShipToAddress {
                public const string NAME = "ShipToAddress";
            }

            public static class ShipToCode {
                public const string NAME = "ShipToCode";
            }

            public static class ShippingType {
                public const string NAME = "ShippingType";
            }

            public static class TotalPrice {
                public const string NAME = "TotalPrice";
            }

            public static class TotalQuantity {
                public const string NAME = "TotalQuantity";
            }

            public static class TotalVolume {
                public const string NAME = "TotalVolume";
            }

            public static class TotalWeight {
                public const string NAME = "TotalWeight";
            }

            /// <summary>
            /// Inside Columns, the simple name Type refers to this class rather than System.Type,
            /// so code placed there has to write System.Type in full.
            /// </summary>
            public static class Type {
                public const string NAME = "Type";
            }

            public static class UniqueItems {
                public const string NAME = "UniqueItems";
            }

            public static class WhsCode {
                public const string NAME = "WhsCode";
            }
        }
    }
}
