namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables {
    using System;
    using System.CodeDom.Compiler;

    /// <summary>
    /// No description available
    /// </summary>
    public partial class TordeniaLogTimeTable {

        /// <summary>
        /// The table XML definition.
        /// </summary>
        public const string TableDefXml = @"<TableDefXml name=""TORDENIA_LOGT"" objectName=""TordeniaLogTime"" descr=""Time logging table""><columnDef name=""Date"" type=""TIMESTAMP"" propertyName=""Date"" descr=""The timestamp of the logging."" /><columnDef name=""Thread"" type=""NTEXT"" nullable=""true"" propertyName=""Thread"" descr=""The thread."" /><columnDef name=""Level"" type=""NVARCHAR"" length=""50"" nullable=""true"" propertyName=""Level"" descr=""The level."" /><columnDef name=""Logger"" type=""NTEXT"" nullable=""true"" propertyName=""Logger"" descr=""The logger."" /><columnDef name=""Message"" type=""NTEXT"" nullable=""true"" propertyName=""Message"" descr=""The message."" /><columnDef name=""Exception"" type=""NTEXT"" nullable=""true"" propertyName=""Exception"" descr=""The exception."" /><columnDef name=""DomainName"" type=""NVARCHAR"" length=""50"" nullable=""true"" propertyName=""DomainName"" descr=""The domain name."" /><columnDef name=""UserName"" type=""NVARCHAR"" length=""50"" nullable=""true"" propertyName=""UserName"" descr=""The user name."" /><columnDef name=""SessionName"" type=""NVARCHAR"" length=""50"" nullable=""true"" propertyName=""SessionName"" descr=""The session name."" /><columnDef name=""StartDate"" type=""TIMESTAMP"" propertyName=""StartDate"" descr=""The start timestamp of the running."" /></TableDefXml>";

        /// <summary>
        /// The table name.
        /// </summary>
        public const string NAME = "TORDENIA_LOGT";

        /// <summary>
        /// The table description.
        /// </summary>
        public const string DESCR = "Time logging table";

        /// <summary>
        /// The table columns.
        /// </summary>
        public partial class Columns {
        
            /// <summary>
            /// No description available
            /// </summary>
            public partial class Date {

                /// <summary>
                /// The column name.
                /// </summary>
                public const string NAME = "Date";
        
                /// <summary>
                /// The column description.
                /// </summary>
                public const string DESCR = "The timestamp of the logging.";
            }

            /// <summary>
            /// No description available
            /// </summary>
            public partial class Thread {

                /// <summary>
                /// The column name.
                /// </summary>
                public const string NAME = "Thread";
        
                /// <summary>
                /// The column description.
                /// </summary>
                public const string DESCR = "The thread.";
            }

            /// <summary>
            /// No description available
            /// </summary>
            public partial class Level {

                /// <summary>
                /// The column name.
                /// </summary>
                public const string NAME = "Level";
        
                /// <summary>
                /// The column description.
                /// </summary>
                public const string DESCR = "The level.";
        
                /// <summary>
                /// The column length.
                /// </summary>
                public const int LENGTH = 50;
            }

            /// <summary>
            /// No description available
            /// </summary>
            public partial class Logger {

                /// <summary>
                /// The column name.
                /// </summary>
                public const string NAME = "Logger";
        
                /// <summary>
                /// The column description.
                /// </summary>
                public const string DESCR = "The logger.";
            }

            /// <summary>
            /// No description available
            /// </summary>
            public partial class Message {

                /// <summary>
                /// The column name.
                /// </summary>
                public const string NAME = "Message";
        
                /// <summary>
                /// The column description.
                /// </summary>
                public const string DESCR = "The message.";
            }

            /// <summary>
            /// No description available
            /// </summary>
            public partial class Exception {

                /// <summary>
                /// The column name.
                /// </summary>
                public const string NAME = "Exception";
        
                /// <summary>
                /// The column description.
                /// </summary>
                public const string DESCR = "The exception.";
            }

            /// <summary>
            /// No description available
            /// </summary>
            public partial class DomainName {

                /// <summary>
                /// The column name.
                /// </summary>
                public const string NAME = "DomainName";
        
                /// <summary>
                /// The column description.
                /// </summary>
                public const string DESCR = "The domain name.";
        
                /// <summary>
                /// The column length.
                /// </summary>
                public const int LENGTH = 50;
            }

            /// <summary>
            /// No description available
            /// </summary>
            public partial class UserName {

                /// <summary>
                /// The column name.
                /// </summary>
                public const string NAME = "UserName";
        
                /// <summary>
                /// The column description.
                /// </summary>
                public const string DESCR = "The user name.";
        
                /// <summary>
                /// The column length.
                /// </summary>
                public const int LENGTH = 50;
            }

            /// <summary>
            /// No description available
            /// </summary>
            public partial class SessionName {

                /// <summary>
                /// The column name.
                /// </summary>
                public const string NAME = "SessionName";
        
                /// <summary>
                /// The column description.
                /// </summary>
                public const string DESCR = "The session name.";
        
                /// <summary>
                /// The column length.
                /// </summary>
                public const int LENGTH = 50;
            }

            /// <summary>
            /// No description available
            /// </summary>
            public partial class StartDate {

                /// <summary>
                /// The column name.
                /// </summary>
                public const string NAME = "StartDate";
        
                /// <summary>
                /// The column description.
                /// </summary>
                public const string DESCR = "The start timestamp of the running.";
            }
        }
    }
}
