/*
 * Names the MRV3 table and again lists only DocEntry and LineNum, so only the table NAME sets it
 * apart from the MRV1 and MRV2 definitions.
 */
namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
    public class SboInventoryRevaluationSnbLineTable
    {
        public const string NAME = "MRV3";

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
