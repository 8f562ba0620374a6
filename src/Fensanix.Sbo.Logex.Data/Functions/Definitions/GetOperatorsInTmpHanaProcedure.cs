/*
 * Constants for one stored procedure. Its table name TMP_GGIX is shared with three grouped-info
 * definitions.
 */
namespace Fensanix.Sbo.Logex.Data.Functions.Definitions
{
    public static class GetOperatorsInTmpHanaProcedure
    {
        public const string SCHEMA = "{EXTRA-DB-SCHEMA}";
        public const string NAME = "TORDENIA_SP_GetOperatorsInTmp";
        public const string TMP_TABLE = "TMP_GGIX";
    }
}
