/*
 * Names the production issue header table and ten of its columns. The column set matches the
 * production receipt header exactly, and each SQL name also appears in SboDocumentColumns. This
 * class declares its own copies instead of inheriting them, so none of the DESCR texts from the
 * shared document columns are available here.
 */
namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
    public class SboProductionIssueTable
    {
        public const string NAME = "OIGE";

        public class Columns
        {
            public static class Canceled
            {
                /// <summary>
                /// CANCELED is upper-case, the same spelling as the shared document header column.
                /// </summary>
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
