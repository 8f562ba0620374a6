/*
 * Names, types and sizes for a user table that lists actions tied to events. Each row is
 * identified by Code and Name. It holds five 50-character alpha fields: the event it reacts to,
 * the action type, the object type, and a table name and column name. Every field class follows
 * one pattern: NAME is the database column, DESCR its caption, TYPE and SUB_TYPE the field kind,
 * and SIZE its length.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    [SboCertificationDocGenColumnDescrAttribute(typeof(SboUserTableMasterDataColumns))]
    public static class TordeniaEventActionTable
    {
        public const string NAME = "@TORDENIA_EVAC";
        public const string DESCR = "List of actions for certain events.";

        public static class Columns
        {
            /// <summary>
            /// ActionType and the other U_TORDENIA_ fields declare SIZE and SUB_TYPE. Code and Name
            /// declare only NAME, DESCR and TYPE, so code that reads SIZE must not assume every
            /// column class has one.
            /// </summary>
            public static class ActionType
            {
                public const string NAME = "U_TORDENIA_ACTY";
                public const string DESCR = "Action Type";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 50;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }

            public static class Code
            {
                public const string NAME = "Code";
                public const string DESCR = "Code";
                public const SboFieldType TYPE = SboFieldType.Alpha;
            }

            /// <summary>
            /// Holds a column name as plain text of up to 50 characters. These constants create no
            /// link to the table named in TableName, so the pair is only as consistent as the data
            /// entered.
            /// </summary>
            public static class ColumnName
            {
                public const string NAME = "U_TORDENIA_CLMN";
                public const string DESCR = "Colomn name";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 50;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }

            /// <summary>
            /// ForEvent and ObjectType are free text of up to 50 characters with SUB_TYPE None, so
            /// these definitions enforce no format on them.
            /// </summary>
            public static class ForEvent
            {
                public const string NAME = "U_TORDENIA_EVEN";
                public const string DESCR = "For event";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 50;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }

            public static class Name
            {
                public const string NAME = "Name";
                public const string DESCR = "The name of the event action";
                public const SboFieldType TYPE = SboFieldType.Alpha;
            }

            public static class ObjectType
            {
                public const string NAME = "U_TORDENIA_OBJT";
                public const string DESCR = "Object Type";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 50;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }

            public static class TableName
            {
                public const string NAME = "U_TORDENIA_TBLN";
                public const string DESCR = "Table name";
                public const SboFieldType TYPE = SboFieldType.Alpha;
                public const int SIZE = 50;
                public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
            }
        }
    }
}
