/*
 * Schema token, procedure name and table name. TMP_WhsLocationsSimple is also used by the
 * recursive-zones definition.
 */
namespace Fensanix.Sbo.Logex.Data.Functions.Definitions
{
    public static class GetLocationsForParentInTmpHanaProcedure
    {
        public const string SCHEMA = "{EXTRA-DB-SCHEMA}";
        public const string NAME = "TORDENIA_SP_GetLocationsForParentInTmp";

        public const string TMP_TABLE = "TMP_WhsLocationsSimple";
    }
}
