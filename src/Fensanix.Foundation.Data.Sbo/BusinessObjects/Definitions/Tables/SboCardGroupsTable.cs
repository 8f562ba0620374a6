/*
 * Names the card group table and its GroupCode and GroupName columns. GroupCode has the same SQL
 * name as the GroupCode column of the business partner table.
 */
namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
    public class SboCardGroupsTable
    {
        public const string NAME = "OCRG";

        public class Columns
        {
            public static class GroupCode
            {
                public const string NAME = "GroupCode";
            }

            public static class GroupName
            {
                public const string NAME = "GroupName";
            }
        }
    }
}
