/*
 * Holds the names and default descriptions of the stamp and version columns as constants. Each
 * nested static class pairs a column NAME with its DESCR, so callers can refer to one place and
 * need not repeat the strings.
 */
namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
    /// <summary>
    /// The columns the providers fill in themselves on every Fensanix table that has them, with the
    /// descriptions the documentation takes when a table gives none.
    /// </summary>
    public class TordeniaSpecialColumns
    {
        public static class CreateDate
        {
            /// <summary>
            /// These are const values, so they are copied into each calling assembly when it
            /// compiles. A changed NAME or DESCR takes effect there only after that assembly is
            /// rebuilt.
            /// </summary>
            public const string NAME = "CreateDate";
            public const string DESCR = "Date the record was created";
        }

        public static class CreateTime
        {
            public const string NAME = "CreateTime";
            /// <summary>
            /// HHMM puts hours and minutes into one value, so a record created at 14:05 holds 1405.
            /// </summary>
            public const string DESCR = "Time the record was created (HHMM)";
        }

        public static class CreateDateTime
        {
            public const string NAME = "CreateDateTime";
            public const string DESCR = "Date and time the record was created";
        }

        public static class CreatedBy
        {
            public const string NAME = "CreatedBy";
            public const string DESCR = "The number of the user who created the record";
        }

        public static class UpdateDate
        {
            public const string NAME = "UpdateDate";
            public const string DESCR = "Date the record was last updated";
        }

        public static class UpdateTime
        {
            public const string NAME = "UpdateTime";
            public const string DESCR = "Time the record was last updated (HHMM)";
        }

        public static class UpdateDateTime
        {
            public const string NAME = "UpdateDateTime";
            public const string DESCR = "Date and time the record was last updated";
        }

        public static class UserSign
        {
            /// <summary>
            /// UserSign names the user who made the last update, while CreatedBy keeps the user who
            /// created the record.
            /// </summary>
            public const string NAME = "UserSign";
            public const string DESCR = "The number of the user who last updated the record";
        }

        public static class Version
        {
            public const string NAME = "Version";
            public const string DESCR = "Version of the record, raised by one on every update";
        }
    }
}
