/*
 * Column name constants for purchase return lines, under the table name constant. Unlike the other
 * line tables here, Columns derives from no base class, so every column it exposes is declared in
 * this file, and names added to SboDocumentLineColumns do not appear here. Each nested class name
 * is the C# name, while its NAME constant is the stored column name, and the two often differ in
 * spelling.
 */
namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
    public static class SboPurchaseReturnLineTable
    {
        public const string NAME = "RPD1";

        public class Columns
        {
            public static class BaseDocNum
            {
                public const string NAME = "BaseDocNum";
            }

            public static class BaseEntry
            {
                public const string NAME = "BaseEntry";
            }

            public static class BaseLine
            {
                public const string NAME = "BaseLine";
            }

            public static class BaseRef
            {
                public const string NAME = "BaseRef";
            }

            public static class BaseType
            {
                public const string NAME = "BaseType";
            }

            public static class CodeBars
            {
                public const string NAME = "CodeBars";
            }

            public static class Currency
            {
                public const string NAME = "Currency";
            }

            /// <summary>
            /// The class is named DiscountPct but the stored column is DiscPrcnt, so code should
            /// use NAME rather than the class name.
            /// </summary>
            public static class DiscountPct
            {
                public const string NAME = "DiscPrcnt";
            }

            public static class DocEntry
            {
                public const string NAME = "DocEntry";
            }

            public static class DocNum
            {
                public const string NAME = "DocNum";
            }

            public static class ItemCode
            {
                public const string NAME = "ItemCode";
            }

            /// <summary>
            /// The stored spelling is Dscription, the same as ItemDescription in
            /// SboPurchaseDeliveryNoteLineTable.
            /// </summary>
            public static class ItemDescription
            {
                public const string NAME = "Dscription";
            }

            public static class LineNum
            {
                public const string NAME = "LineNum";
            }

            public static class LineTotal
            {
                public const string NAME = "LineTotal";
            }

            public static class LineVat
            {
                public const string NAME = "LineVat";
            }

            public static class NumPerMsr
            {
                public const string NAME = "NumPerMsr";
            }

            /// <summary>
            /// ObjectType maps to the shorter stored name ObjType.
            /// </summary>
            public static class ObjectType
            {
                public const string NAME = "ObjType";
            }

            public static class Price
            {
                public const string NAME = "Price";
            }

            /// <summary>
            /// The stored name, PriceBefDi, is much shorter than the class name.
            /// </summary>
            public static class PriceBeforeDiscount
            {
                public const string NAME = "PriceBefDi";
            }

            public static class Quantity
            {
                public const string NAME = "Quantity";
            }

            public static class Rate
            {
                public const string NAME = "Rate";
            }

            /// <summary>
            /// This is the only stored name here that starts in lower case, which matters wherever
            /// names are compared case-sensitively.
            /// </summary>
            public static class Uom
            {
                public const string NAME = "unitMsr";
            }

            public static class VatPrcnt
            {
                public const string NAME = "VatPrcnt";
            }

            /// <summary>
            /// WarehouseCode maps to the stored name WhsCode.
            /// </summary>
            public static class WarehouseCode
            {
                public const string NAME = "WhsCode";
            }
        }
    }
}
