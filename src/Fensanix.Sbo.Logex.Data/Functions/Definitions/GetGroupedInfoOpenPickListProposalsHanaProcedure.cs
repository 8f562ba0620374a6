/*
 * Schema token, procedure name and table name. TMP_GGIX is also named by three other procedure
 * definitions.
 */
namespace Fensanix.Sbo.Logex.Data.Functions.Definitions
{
    public static class GetGroupedInfoOpenPickListProposalsHanaProcedure
    {
        public const string SCHEMA = "{EXTRA-DB-SCHEMA}";
        public const string NAME = "TORDENIA_SP_GetGroupedInfoOpenPickListProposals";
        public const string TMP_TABLE = "TMP_GGIX";
    }
}
