/*
 * Names toolbar menu entry identifiers as digit strings. Several of them share values with
 * constants in SboMenuUID.
 */
namespace Fensanix.Foundation.SboGui
{
    public static class SboToolbarMenuUID
    {
        public const string SAVE = "516";
        /// <summary>
        /// PRINT_PREVIEW "519" and PRINT "520" are adjacent values but separate entries, so a
        /// handler for one does not match the other.
        /// </summary>
        public const string PRINT_PREVIEW = "519";
        public const string PRINT = "520";
        public const string SEND_EMAIL = "6657";
        public const string SEND_SMS = "6658";
        public const string SEND_FAX = "6659";
        public const string EXPORT_TO_EXCEL = "7169";
        public const string EXPORT_TO_WORD = "7170";
        public const string LAUNCH_APPLICATION = "523";
        public const string LOCK_SCREEN = "524";
        public const string FIND = "1281";
        public const string ADD = "1282";
        /// <summary>
        /// Record navigation runs FIRST_RECORD "1290", PREVIOUS_RECORD "1289", NEXT_RECORD "1288"
        /// and LAST_RECORD "1291", so the numbers do not rise with position. Compare the strings
        /// for equality and never rely on their order.
        /// </summary>
        public const string FIRST_RECORD = "1290";
        public const string PREVIOUS_RECORD = "1289";
        public const string NEXT_RECORD = "1288";
        public const string LAST_RECORD = "1291";
        public const string ADD_TO_USER_MENU = "4877";
        public const string ORGANIZE_USER_MENU = "4878";
        /// <summary>
        /// F1_KEY is held as a menu UID string like the rest, not as a key code.
        /// </summary>
        public const string F1_KEY = "275";
        public const string DOCUMENT_EDITING = "5895";
        public const string TRANSACTION_JOURNAL = "5894";
        public const string PAYMENT_MEANS = "5892";
        public const string GROSS_PROFIT = "5891";
        public const string VOLUME_WEIGHT_CALCULATION = "5893";
        public const string BASE_DOCUMENT = "5898";
        public const string TARGET_DOCUMENT = "5899";
        public const string SETTINGS = "5890";
        public const string SORT_TABLE = "4869";
        public const string SAVED_QUERIES = "4865";
        /// <summary>
        /// DELETE_ROW and REFRESH hold the same values as the SboMenuUID constants of those names.
        /// </summary>
        public const string DELETE_ROW = "1293";
        public const string REMOVE = "1283";
        public const string ADD_ROW = "1292";
        public const string SAVE_AS_DRAFT = "5907";
        public const string REFRESH = "1304";
    }
}
