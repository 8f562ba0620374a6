/*
 * Names the columns of the pick list proposal manager view as constants, with no view NAME. Most
 * class names equal their strings, but ItemGroupCode maps to ItmsGrpCod. Many columns, including
 * the Open and Total price, quantity, volume and weight set and UniqueItems, repeat the strings of
 * the open-sales-orders view, while this view adds line-level columns such as LineNum, ItemCode
 * and DocLineShipDate.
 */
using System;

namespace Fensanix.Sbo.Logex.Data.ViewObjects.Definitions.Views
{
    /// <summary>
    /// The class name ends in Viewdefinition with a lower-case d, so references must use that exact
    /// spelling.
    /// </summary>
    public static class TordeniaPicklistProposalManagerViewdefinition
    {
        public static class Columns
        {
            public static class CardCode
            {
                public const string NAME = "CardCode";
            }

            public static class CardName
            {
                public const string NAME = "CardName";
            }

            public static class DocDueDate
            {
                public const string NAME = "DocDueDate";
            }

            public static class DocEntry
            {
                public const string NAME = "DocEntry";
            }

            /// <summary>
            /// DocLineShipDate and DocDueDate are separate date columns. Neither is derived from
            /// the other here.
            /// </summary>
            public static class DocLineShipDate
            {
                public const string NAME = "DocLineShipDate";
            }

            public static class DocNum
            {
                public const string NAME = "DocNum";
            }

            public static class ItemCode
            {
                public const string NAME = "ItemCode";
            }

            public static class ItemGroupCode
            {
                /// <summary>
                /// The class is ItemGroupCode, but the string is ItmsGrpCod. Only that exact string
                /// is the column name.
                /// </summary>
                public const string NAME = "ItmsGrpCod";
            }

            public static class ItemName
            {
                public const string NAME = "ItemName";
            }

            public static class LineNum
            {
                public const string NAME = "LineNum";
            }

            public static class NumAtCard
            {
                public const string NAME = "NumAtCard";
            }

            public static class ObjType
            {
                public const string NAME = "ObjType";
            }

            /// <summary>
            /// ObjType and ObjTypeString are two separate columns, and one cannot stand in for the
            /// other.
            /// </summary>
            public static class ObjTypeString
            {
                public const string NAME = "ObjTypeString";
            }

            public static class OpenPrice
            {
                public const string NAME = "OpenPrice";
            }

            public static class OpenQuantity
            {
                public const string NAME = "OpenQuantity";
            }

            public static class OpenVolume
            {
                public const string NAME = "OpenVolume";
            }

            public static class OpenWeight
            {
                public const string NAME = "OpenWeight";
            }

            /// <summary>
            /// OriginType and Type are two further columns besides ObjType and ObjTypeString, so
            /// this view carries four columns whose names mention a type.
            /// </summary>
            public static class OriginType
            {
                public const string NAME = "OriginType";
            }

            /// <summary>
            /// ProductionLineCode uses the same string as in the robot create-proposals view.
            /// </summary>
            public static class ProductionLineCode
            {
                public const string NAME = "ProductionLineCode";
            }

            public static class ShipToAddress
            {
                public const string NAME = "ShipToAddress";
            }

            public static class ShipToCode
            {
                public const string NAME = "ShipToCode";
            }

            public static class ShippingType
            {
                public const string NAME = "ShippingType";
            }

            public static class TotalPrice
            {
                public const string NAME = "TotalPrice";
            }

            public static class TotalQuantity
            {
                public const string NAME = "TotalQuantity";
            }

            public static class TotalVolume
            {
                public const string NAME = "TotalVolume";
            }

            public static class TotalWeight
            {
                public const string NAME = "TotalWeight";
            }

            public static class Type
            {
                public const string NAME = "Type";
            }

            public static class UniqueItems
            {
                public const string NAME = "UniqueItems";
            }

            /// <summary>
            /// This view uses the plain WhsCode column, not TordeniaWhsCode.
            /// </summary>
            public static class WhsCode
            {
                public const string NAME = "WhsCode";
            }
        }

    }
}
