/*
 * Names columns of RPC1, SAP Business One's A/P credit memo line table. DocEntry and LineNum
 * identify a line, and U_TORDENIA_LOCO is the add-on's storage location user field.
 */
namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    public static class TordeniaPurchaseCreditMemoLineTable
    {
        public const string NAME = "RPC1";

        public static class Columns
        {
            public static class DocEntry
            {
                public const string NAME = "DocEntry";
            }
            public static class LineNum
            {
                public const string NAME = "LineNum";
            }
            public static class StorageLocationCode
            {
                public const string NAME = "U_TORDENIA_LOCO";
            }
        }
    }
}
