/*
 * Braced schema token, procedure name and table name TMP_WhsLocations for one stored procedure.
 */
namespace Fensanix.Sbo.Logex.Data.Functions.Definitions
{
    public static class GetWhsLocationsInTmpHanaProcedure
    {
        public const string SCHEMA = "{EXTRA-DB-SCHEMA}";
        public const string NAME = "TORDENIA_SP_GetWhsLocationsInTmp";

        public const string TMP_TABLE = "TMP_WhsLocations";
    }
}
