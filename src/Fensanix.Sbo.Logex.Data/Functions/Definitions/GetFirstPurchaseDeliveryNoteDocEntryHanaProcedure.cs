/*
 * Schema token, procedure name and the name of the table TMP_IntInt used with this stored
 * procedure.
 */
namespace Fensanix.Sbo.Logex.Data.Functions.Definitions
{
    public static class GetFirstPurchaseDeliveryNoteDocEntryHanaProcedure
    {
        public const string SCHEMA = "{EXTRA-DB-SCHEMA}";
        public const string NAME = "TORDENIA_SP_GetFirstPurchaseDeliveryNoteDocEntryInTmp";

        public const string TMP_TABLE = "TMP_IntInt";
    }
}
