/*
 * Schema token, procedure name, table name and three column names for one stored procedure.
 */
namespace Fensanix.Sbo.Logex.Data.Functions.Definitions
{
    public static class GetAllLocationsForItemForAdHocPickingHanaProcedure
    {
        public const string SCHEMA = "{EXTRA-DB-SCHEMA}";
        public const string NAME = "TORDENIA_SP_GetAllLocationsForItemForAdHocPickingInTmp";

        public const string TMP_TABLE = "TMP_LocationsForItemForAdHocPicking";

        /// <summary>
        /// Batch and ItemCode here have the same values as in two other procedure definitions.
        /// </summary>
        public const string TMP_COLUMN_LOCATION_CODES = "LocationCodes";
        public const string TMP_COLUMN_BATCH = "Batch";
        public const string TMP_COLUMN_ITEM_CODE = "ItemCode";
    }
}
