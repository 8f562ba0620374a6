/*
 * Constants for one stored procedure whose table name, TMP_WhsLocationsSimple, matches the
 * parent-locations procedure definition.
 */
namespace Fensanix.Sbo.Logex.Data.Functions.Definitions
{
    public static class GetLocationsForRecursiveZonesInTmpHanaProcedure
    {
        public const string SCHEMA = "{EXTRA-DB-SCHEMA}";
        public const string NAME = "TORDENIA_SP_GetLocationsForRecursiveZonesInTmp";

        public const string TMP_TABLE = "TMP_WhsLocationsSimple";
    }
}
