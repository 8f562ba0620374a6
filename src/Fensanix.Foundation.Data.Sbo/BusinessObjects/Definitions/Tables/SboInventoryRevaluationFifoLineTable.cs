/*
 * Names the MRV2 table and lists only its DocEntry and LineNum columns. The MRV1 and MRV3
 * definitions list the same two column names.
 */
namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
    public class SboInventoryRevaluationFifoLineTable
    {
        public const string NAME = "MRV2";

        public class Columns
        {
            public static class DocEntry
            {
                public const string NAME = "DocEntry";
            }

            public static class LineNum
            {
                public const string NAME = "LineNum";
            }
        }
    }
}
