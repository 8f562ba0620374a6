/*
 * Constants for one stored procedure: the braced schema token, the procedure name and the table
 * TMP_GetLocationTree.
 */
namespace Fensanix.Sbo.Logex.Data.Functions.Definitions
{
    public static class GetLocationTreeInTmpHanaProcedure
    {
        public const string SCHEMA = "{EXTRA-DB-SCHEMA}";
        public const string NAME = "TORDENIA_SP_GetLocationTreeInTmp";

        public const string TMP_TABLE = "TMP_GetLocationTree";
    }
}
