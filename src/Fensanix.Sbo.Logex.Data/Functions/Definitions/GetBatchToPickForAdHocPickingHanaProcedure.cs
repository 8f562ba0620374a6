/*
 * Schema token, procedure name, table name and two column names for one stored procedure. The
 * schema is a braced token rather than dbo.
 */
namespace Fensanix.Sbo.Logex.Data.Functions.Definitions
{
    public static class GetBatchToPickForAdHocPickingHanaProcedure
    {
        public const string SCHEMA = "{EXTRA-DB-SCHEMA}";
        public const string NAME = "TORDENIA_SP_GetBatchToPickForAdHocPickingInTmp";

        public const string TMP_TABLE = "TMP_BatchToPickForAdHocPicking";

        public const string TMP_COLUMN_BATCH = "Batch";
        public const string TMP_COLUMN_ITEM_CODE = "ItemCode";
    }
}
