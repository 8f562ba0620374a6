/*
 * Schema token, procedure name, table name and three column names for one stored procedure.
 */
namespace Fensanix.Sbo.Logex.Data.Functions.Definitions
{
    public static class GetFirstSequenceForLocationsForItemForAdHocPickingHanaProcedure
    {
        public const string SCHEMA = "{EXTRA-DB-SCHEMA}";
        public const string NAME = "TORDENIA_SP_GetFirstSequenceForLocationsForItemForAdHocPicking";

        public const string TMP_TABLE = "TMP_FirstSequencesForItemForAdHocPicking";

        /// <summary>
        /// Seq is the only column unique to this definition. Batch and ItemCode repeat the values
        /// of two sibling definitions.
        /// </summary>
        public const string TMP_COLUMN_SEQUENCE = "Seq";
        public const string TMP_COLUMN_BATCH = "Batch";
        public const string TMP_COLUMN_ITEM_CODE = "ItemCode";
    }
}
