namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
    /// <summary>
    /// Stands alone with no &lt;inherits&gt;: it declares its own identity key and creation stamp
    /// columns.
    /// </summary>
    public class TordeniaHistoryTable
    {
        public const string NAME = "TORDENIA_HIST";
        public const string DESCR = "History log";
        /// <summary>
        /// Each row records one column change. TableName, ColumnName and PrimaryKey locate the
        /// value, and OperationType gives A, U or D.
        /// </summary>
        public const string TableDefXml = "<TableDefXml name=\"TORDENIA_HIST\" objectName=\"TordeniaHistory\" descr=\"History log\"><columnDef name=\"InternalKey\" type=\"INTEGER\" identity=\"true\" primaryKey=\"true\" propertyName=\"InternalKey\" descr=\"Unique key identifying the record\" /><columnDef name=\"UserSign\" type=\"INTEGER\" nullable=\"true\" propertyName=\"UserSign\" descr=\"Key of the user that last updated the record\" /><columnDef name=\"DatabaseUserName\" type=\"NVARCHAR\" length=\"255\" propertyName=\"DatabaseUserName\" descr=\"The database usern name that did the operation\" /><columnDef name=\"HostName\" type=\"NVARCHAR\" length=\"255\" nullable=\"true\" propertyName=\"HostName\" descr=\"The host name that dit the operation\" /><columnDef name=\"CreateDate\" type=\"TIMESTAMP\" propertyName=\"CreateDate\" descr=\"Date of creation of the record\" /><columnDef name=\"CreateTime\" type=\"SMALLINT\" propertyName=\"CreateTime\" descr=\"Time of creation of the record\" /><columnDef name=\"TableName\" type=\"NVARCHAR\" length=\"255\" propertyName=\"TableName\" descr=\"Name of the table to which this history line applies\" /><columnDef name=\"ColumnName\" type=\"NVARCHAR\" length=\"255\" propertyName=\"ColumnName\" descr=\"Name of the table column to which this history line applies\" /><columnDef name=\"PrimaryKey\" type=\"NVARCHAR\" length=\"255\" propertyName=\"PrimaryKey\" descr=\"Primary key values of record of logged table column\" /><columnDef name=\"OperationType\" type=\"CHAR\" length=\"1\" propertyName=\"OperationType\" descr=\"Action causing the log. A - Add, U - Update, D - Delete\" /><columnDef name=\"OldValue\" type=\"NVARCHAR\" length=\"-1\" nullable=\"true\" propertyName=\"OldValue\" descr=\"Column value before update or delete\" /><columnDef name=\"NewValue\" type=\"NVARCHAR\" length=\"-1\" nullable=\"true\" propertyName=\"NewValue\" descr=\"Column value after add or update\" /></TableDefXml>";

        public class Columns
        {
            /// <summary>
            /// Unique key identifying the record
            /// </summary>
            public class InternalKey
            {
                public const string NAME = "InternalKey";
                public const string DESCR = "Unique key identifying the record";
            }

            /// <summary>
            /// Key of the user that last updated the record
            /// </summary>
            public class UserSign
            {
                public const string NAME = "UserSign";
                public const string DESCR = "Key of the user that last updated the record";
            }

            /// <summary>
            /// The database usern name that did the operation
            /// </summary>
            public class DatabaseUserName
            {
                public const string NAME = "DatabaseUserName";
                /// <summary>
                /// The DESCR text must keep its exact spelling to stay identical to the descr in
                /// TableDefXml.
                /// </summary>
                public const string DESCR = "The database usern name that did the operation";
                public const int LENGTH = 255;
            }

            /// <summary>
            /// The host name that dit the operation
            /// </summary>
            public class HostName
            {
                public const string NAME = "HostName";
                /// <summary>
                /// The DESCR text must keep its exact spelling to stay identical to the descr in
                /// TableDefXml.
                /// </summary>
                public const string DESCR = "The host name that dit the operation";
                public const int LENGTH = 255;
            }

            /// <summary>
            /// Date of creation of the record
            /// </summary>
            public class CreateDate
            {
                public const string NAME = "CreateDate";
                public const string DESCR = "Date of creation of the record";
            }

            /// <summary>
            /// Time of creation of the record
            /// </summary>
            public class CreateTime
            {
                public const string NAME = "CreateTime";
                public const string DESCR = "Time of creation of the record";
            }

            /// <summary>
            /// Name of the table to which this history line applies
            /// </summary>
            public class TableName
            {
                public const string NAME = "TableName";
                public const string DESCR = "Name of the table to which this history line applies";
                public const int LENGTH = 255;
            }

            /// <summary>
            /// Name of the table column to which this history line applies
            /// </summary>
            public class ColumnName
            {
                public const string NAME = "ColumnName";
                public const string DESCR = "Name of the table column to which this history line applies";
                public const int LENGTH = 255;
            }

            /// <summary>
            /// Primary key values of record of logged table column
            /// </summary>
            public class PrimaryKey
            {
                public const string NAME = "PrimaryKey";
                public const string DESCR = "Primary key values of record of logged table column";
                /// <summary>
                /// All key values of the logged record must fit into this single 255-character
                /// text.
                /// </summary>
                public const int LENGTH = 255;
            }

            /// <summary>
            /// Action causing the log. A - Add, U - Update, D - Delete
            /// </summary>
            public class OperationType
            {
                public const string NAME = "OperationType";
                public const string DESCR = "Action causing the log. A - Add, U - Update, D - Delete";
                /// <summary>
                /// One-character code: A, U or D.
                /// </summary>
                public const int LENGTH = 1;
            }

            /// <summary>
            /// Column value before update or delete
            /// </summary>
            public class OldValue
            {
                public const string NAME = "OldValue";
                public const string DESCR = "Column value before update or delete";
                /// <summary>
                /// -1 means unbounded NVARCHAR, so full column values of any length fit.
                /// </summary>
                public const int LENGTH = -1;
            }

            /// <summary>
            /// Column value after add or update
            /// </summary>
            public class NewValue
            {
                public const string NAME = "NewValue";
                public const string DESCR = "Column value after add or update";
                /// <summary>
                /// -1 means unbounded NVARCHAR, so full column values of any length fit.
                /// </summary>
                public const int LENGTH = -1;
            }
        }
    }
}
