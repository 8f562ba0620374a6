/*
 * Names the production receipt line table and its columns. Its fourteen C# names and SQL names are
 * identical to the production issue line definition, and only the table NAME tells the two apart.
 * It declares its own classes instead of inheriting SboDocumentLineColumns, so a column added to
 * one line definition does not appear in the other.
 */
namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
    public class SboProductionReceiptLineTable
    {
        public const string NAME = "IGN1";

        public class Columns
        {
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

            public static class DocEntry
            {
                public const string NAME = "DocEntry";
            }

            public static class ItemCode
            {
                public const string NAME = "ItemCode";
            }

            /// <summary>
            /// ItemDescription resolves to Dscription, the same column that the line columns class
            /// calls Description.
            /// </summary>
            public static class ItemDescription
            {
                public const string NAME = "Dscription";
            }

            public static class LineNum
            {
                public const string NAME = "LineNum";
            }

            public static class ObjectType
            {
                public const string NAME = "ObjType";
            }

            public static class OpenQty
            {
                public const string NAME = "OpenQty";
            }

            public static class Quantity
            {
                public const string NAME = "Quantity";
            }

            /// <summary>
            /// Uom resolves to unitMsr, starting with a lower-case letter as in the other line
            /// definitions.
            /// </summary>
            public static class Uom
            {
                public const string NAME = "unitMsr";
            }

            public static class WarehouseCode
            {
                public const string NAME = "WhsCode";
            }
        }
    }
}
