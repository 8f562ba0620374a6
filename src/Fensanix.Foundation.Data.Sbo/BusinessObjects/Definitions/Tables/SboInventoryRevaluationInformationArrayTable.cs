/*
 * Names the MRV1 table and lists only DocEntry and LineNum, the same column names as the MRV2 and
 * MRV3 definitions.
 */
namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
    public class SboInventoryRevaluationInformationArrayTable
    {
        public const string NAME = "MRV1";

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
