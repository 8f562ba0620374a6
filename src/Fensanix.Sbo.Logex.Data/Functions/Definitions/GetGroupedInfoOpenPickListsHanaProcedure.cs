/*
 * Constants for one stored procedure whose table name, TMP_GGIX, recurs in three other
 * definitions.
 */
namespace Fensanix.Sbo.Logex.Data.Functions.Definitions
{
    public static class GetGroupedInfoOpenPickListsHanaProcedure
    {
        public const string SCHEMA = "{EXTRA-DB-SCHEMA}";
        public const string NAME = "TORDENIA_SP_GetGroupedInfoOpenPickLists";
        public const string TMP_TABLE = "TMP_GGIX";
    }
}
