/*
 * Schema token, procedure name and table for one stored procedure. The table name TMP_GGIX is not
 * unique to it.
 */
namespace Fensanix.Sbo.Logex.Data.Functions.Definitions
{
    public static class GetGroupedInfoOpenTordeniaSalesShippingDocsHanaProcedure
    {
        public const string SCHEMA = "{EXTRA-DB-SCHEMA}";
        public const string NAME = "TORDENIA_SP_GetGroupedInfoOpenTordeniaSalesShippingDocs";
        public const string TMP_TABLE = "TMP_GGIX";
    }
}
