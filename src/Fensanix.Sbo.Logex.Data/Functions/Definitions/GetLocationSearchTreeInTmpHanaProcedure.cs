/*
 * Schema token, procedure name and table name TMP_LocationSearch for one stored procedure, as
 * constants.
 */
namespace Fensanix.Sbo.Logex.Data.Functions.Definitions
{
    public static class GetLocationSearchTreeInTmpHanaProcedure
    {
        public const string SCHEMA = "{EXTRA-DB-SCHEMA}";
        public const string NAME = "TORDENIA_SP_GetLocationSearchTreeInTmp";

        public const string TMP_TABLE = "TMP_LocationSearch";
    }
}
