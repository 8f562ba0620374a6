namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    public class TordeniaLoggingTable
    {
        /// <summary>
        /// This name has no "@" prefix, unlike the user tables, so it is not created as a SAP
        /// Business One user table.
        /// </summary>
        public const string NAME = "TORDENIA_LOGG";
        /// <summary>
        /// The description is a fixed text marker rather than a readable description.
        /// </summary>
        public const string DESCR = "<void>";

        /// <summary>
        /// Initializes a new instance of the <see cref="TordeniaLoggingTable"/> class.
        /// </summary>
        public TordeniaLoggingTable()
        {
        }

        /// <summary>
        /// Represents the columns in the table.
        /// </summary>
        public class Columns
        {
            /// <summary>
            /// Represents the column name.
            /// </summary>
            public static class BaseEntry
            {
                /// <summary>
                /// BaseEntry, BaseLine and BaseType together point to the document and line that
                /// caused a log row.
                /// </summary>
                public const string NAME = "BaseEntry";
                public const string DESCR = "DocEntry of the document causing the log";
            }

            /// <summary>
            /// Represents the column name.
            /// </summary>
            public static class BaseLine
            {
                public const string NAME = "BaseLine";
                public const string DESCR = "LineNum for the line in the document linked to the log";
            }

            /// <summary>
            /// Represents the column name.
            /// </summary>
            public static class BaseType
            {
                public const string NAME = "BaseType";
                public const string DESCR = "Code for the type of document causing the log";
            }

            /// <summary>
            /// Represents the column name.
            /// </summary>
            public static class CreateDateTime
            {
                /// <summary>
                /// The audit columns below give only a name, without a description.
                /// </summary>
                public const string NAME = "CreateDateTime";
            }

            /// <summary>
            /// Represents the column name.
            /// </summary>
            public static class InternalKey
            {
                public const string NAME = "InternalKey";
            }

            /// <summary>
            /// Represents the column name.
            /// </summary>
            public static class Message
            {
                public const string NAME = "Message";
                public const string DESCR = "The message to log";
            }

            /// <summary>
            /// Represents the column name.
            /// </summary>
            public static class UpdateDateTime
            {
                public const string NAME = "UpdateDateTime";
            }

            /// <summary>
            /// Represents the column name.
            /// </summary>
            public static class UserSign
            {
                public const string NAME = "UserSign";
            }
        }
    }
}
