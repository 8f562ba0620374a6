/*
 * Schema token and name of one stored procedure, plus two table names. These are exposed
 * separately as TMP_TABLE_BATCHES and TMP_TABLE_LOCATIONS because the procedure is paired with
 * more than one table.
 */
namespace Fensanix.Sbo.Logex.Data.Functions.Definitions
{
    public static class PrepareDataForAdHocPickingHanaProcedure
    {
        public const string SCHEMA = "{EXTRA-DB-SCHEMA}";
        public const string NAME = "TORDENIA_SP_PrepareDataForAdHocPickingInTmp";

        public const string TMP_TABLE_BATCHES = "TMP_ItemBatchQuantityBBD";
        public const string TMP_TABLE_LOCATIONS = "TMP_LocationsForItemForAdHocPickingDetails";
    }
}
