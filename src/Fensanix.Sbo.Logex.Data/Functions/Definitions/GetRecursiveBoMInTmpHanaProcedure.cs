/*
 * Braced schema token, procedure name and table name TMP_RecursiveBoM for one stored procedure.
 */
namespace Fensanix.Sbo.Logex.Data.Functions.Definitions
{
    public static class GetRecursiveBoMInTmpHanaProcedure
    {
        public const string SCHEMA = "{EXTRA-DB-SCHEMA}";
        public const string NAME = "TORDENIA_SP_GetRecursiveBoMInTmp";

        public const string TMP_TABLE = "TMP_RecursiveBoM";
    }
}
