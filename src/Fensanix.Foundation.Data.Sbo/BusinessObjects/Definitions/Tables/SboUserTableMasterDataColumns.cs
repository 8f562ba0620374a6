/*
 * Collects the names and descriptions of the default columns described here, and for some of them
 * their field types and sizes. Each column is a nested static class of constants, so callers can
 * write SboUserTableMasterDataColumns.Code.NAME instead of a literal. Only some entries declare
 * TYPE or SIZE; the others give just a name and a description. Code that needs TYPE or SIZE must
 * therefore use an entry that declares it.
 */
namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
    public class SboUserTableMasterDataColumns
    {
        /// <summary>
        /// A SIZE of 1 holds a single Y or N character, the same two codes that SboBooleanConvertor
        /// reads and writes.
        /// </summary>
        public static class Canceled
        {
            public const string NAME = "Canceled";
            public const string DESCR = "Is the record canceled? N - Not canceled, Y - Canceled";
            public const SboFieldType TYPE = SboFieldType.Alpha;
            public const int SIZE = 1;
        }

        /// <summary>
        /// Code is the key column: an Alpha field of up to 50 characters with no subtype. It is the
        /// only entry here that sets SUB_TYPE, and DESCR holds its short label while LONG_DESCR
        /// holds the fuller text.
        /// </summary>
        public static class Code
        {
            public const string NAME = "Code";
            public const string DESCR = "Code";
            public const string LONG_DESCR = "Default SAP: A unique record ID (primary key)";
            public const SboFieldType TYPE = SboFieldType.Alpha;
            public const int SIZE = 50;
            public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
        }

        /// <summary>
        /// Creation is split into two columns, CreateDate and CreateTime, and updates likewise into
        /// UpdateDate and UpdateTime. Neither pair declares a TYPE here.
        /// </summary>
        public static class CreateDate
        {
            public const string NAME = "CreateDate";
            public const string DESCR = "Default SAP: Date the record was created";
        }

        public static class CreateTime
        {
            public const string NAME = "CreateTime";
            public const string DESCR = "Default SAP: Time the record was created";
        }

        public static class DPPStatus
        {
            public const string NAME = "DPPStatus";
            public const string DESCR = "Default SAP: Data Protection Status. N - None, D - Erased, B - Blocked, U - Unblocked";
        }

        /// <summary>
        /// The letters listed in DESCR are the same codes that SboDataSourceConvertor maps to
        /// SboDataSource values.
        /// </summary>
        public static class DataSource
        {
            public const string NAME = "DataSource";
            public const string DESCR = "Default SAP: Specifies the data source of the record, which can be one of the following: I - UI, O - Observer, P - Implementation DLL, U – Upgrade, M – Import, A - Auto summary, D - Data document, N - Unknown";
        }

        /// <summary>
        /// DocEntry is the only entry typed Numeric, and it has no SIZE.
        /// </summary>
        public static class DocEntry
        {
            public const string NAME = "DocEntry";
            public const string DESCR = "Default SAP: An automatically generated sequence number";
            public const SboFieldType TYPE = SboFieldType.Numeric;
        }

        public static class EncryptIV
        {
            public const string NAME = "EncryptIV";
            public const string DESCR = "Default SAP: Encrypt IV";
        }

        public static class LogInst
        {
            public const string NAME = "LogInst";
            public const string DESCR = "Default SAP: This field is used in the history table for this table (if the Log service was specified when registering the UDO). The field is a sequence number indicating a revision in the master data table of the record with the specified Code. In the master data table, this field is set to null.";
        }

        /// <summary>
        /// Name allows 100 characters, twice the 50 allowed for Code.
        /// </summary>
        public static class Name
        {
            public const string NAME = "Name";
            public const string DESCR = "Name";
            public const string LONG_DESCR = "Default SAP: A record name";
            public const SboFieldType TYPE = SboFieldType.Alpha;
            public const int SIZE = 100;
        }

        public static class NaturalPer
        {
            public const string NAME = "NaturalPer";
            public const string DESCR = "Default SAP: Shows whether the business partner is natural person or not. Y - Yes natural person, N - No";
        }

        /// <summary>
        /// Object has an Alpha TYPE but, unlike Code and Name, no SIZE.
        /// </summary>
        public static class Object
        {
            public const string NAME = "Object";
            public const string DESCR = "Default SAP: The UDO that created this record";
            public const SboFieldType TYPE = SboFieldType.Alpha;
        }

        public static class Transfered
        {
            public const string NAME = "Transfered";
            public const string DESCR = "Default SAP: Specifies whether the record was transferred in a year transfer. N - Not transferred, Y - Transferred";
        }

        public static class UpdateDate
        {
            public const string NAME = "UpdateDate";
            public const string DESCR = "Default SAP: Date the record was last updated";
        }

        public static class UpdateTime
        {
            public const string NAME = "UpdateTime";
            public const string DESCR = "Default SAP: Time the record was last updated";
        }

        public static class UserSign
        {
            public const string NAME = "UserSign";
            public const string DESCR = "Default SAP: The number of the user who last updated the record";
        }

        // ***** TABLE DEFINITION END *****
    }
}
