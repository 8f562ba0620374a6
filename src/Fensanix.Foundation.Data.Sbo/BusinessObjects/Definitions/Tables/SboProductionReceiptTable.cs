/*
 * Names the production receipt header table and the same ten columns as the production issue
 * header, with identical C# and SQL names; only the table NAME differs. The classes are declared
 * here rather than inherited from SboDocumentColumns, so the DESCR texts kept there, such as the
 * one on CardCode, cannot be reached through this class.
 */
namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
    public class SboProductionReceiptTable
    {
        public const string NAME = "OIGN";

        public class Columns
        {
            public static class Canceled
            {
                public const string NAME = "CANCELED";
            }

            public static class CardCode
            {
                public const string NAME = "CardCode";
            }

            public static class CardName
            {
                public const string NAME = "CardName";
            }

            public static class DocDate
            {
                public const string NAME = "DocDate";
            }

            public static class DocDueDate
            {
                public const string NAME = "DocDueDate";
            }

            public static class DocEntry
            {
                public const string NAME = "DocEntry";
            }

            public static class DocNum
            {
                public const string NAME = "DocNum";
            }

            public static class DocStatus
            {
                public const string NAME = "DocStatus";
            }
      
            /// <summary>
            /// ObjType uses its SQL name as its C# name here, while the production line definitions
            /// call the same column ObjectType.
            /// </summary>
            public static class ObjType
            {
                public const string NAME = "ObjType";
            }

            public static class Ref2
            {
                public const string NAME = "Ref2";
            }
        }
    }
}
