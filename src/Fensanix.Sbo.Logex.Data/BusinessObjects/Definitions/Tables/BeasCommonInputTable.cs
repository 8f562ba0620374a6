namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables {
    using System;
    using System.CodeDom.Compiler;

    /// <summary>
    /// No description available
    /// </summary>
    public partial class BeasCommonInputTable {

        /// <summary>
        /// The table XML definition.
        /// </summary>
        public const string TableDefXml = @"<TableDefXml name=""BEAS_COMMON_INPUT"" objectName=""BeasCommonInput"" descr=""BEAS Common Input""><columnDef name=""COUNTID"" type=""INTEGER"" identity=""true"" primaryKey=""true"" propertyName=""CountId"" descr=""Unique code identifying the record"" /><columnDef name=""COMMONTYP"" type=""NVARCHAR"" length=""20"" propertyName=""CommonType"" descr=""Common Type"" /><columnDef name=""PARAMETER1"" type=""NVARCHAR"" length=""255"" propertyName=""Parameter1"" descr=""Parameter 1"" /><columnDef name=""TEXTPARAMETER"" type=""NTEXT"" propertyName=""TextParameter"" descr=""Text Parameter"" /><columnDef name=""DATEPARAM1"" type=""TIMESTAMP"" propertyName=""DateParam1"" descr=""Creation Timestamp"" /><columnDef name=""REQUESTID"" type=""NVARCHAR"" length=""50"" propertyName=""RequestId"" descr=""Request ID"" /></TableDefXml>";

        /// <summary>
        /// The table name.
        /// </summary>
        public const string NAME = "BEAS_COMMON_INPUT";

        /// <summary>
        /// The table description.
        /// </summary>
        public const string DESCR = "BEAS Common Input";

        /// <summary>
        /// The table columns.
        /// </summary>
        public partial class Columns {
        
            /// <summary>
            /// No description available
            /// </summary>
            public partial class CountId {

                /// <summary>
                /// The column name.
                /// </summary>
                public const string NAME = "COUNTID";
        
                /// <summary>
                /// The column description.
                /// </summary>
                public const string DESCR = "Unique code identifying the record";
            }

            /// <summary>
            /// No description available
            /// </summary>
            public partial class CommonType {

                /// <summary>
                /// The column name.
                /// </summary>
                public const string NAME = "COMMONTYP";
        
                /// <summary>
                /// The column description.
                /// </summary>
                public const string DESCR = "Common Type";
        
                /// <summary>
                /// The column length.
                /// </summary>
                public const int LENGTH = 20;
            }

            /// <summary>
            /// No description available
            /// </summary>
            public partial class Parameter1 {

                /// <summary>
                /// The column name.
                /// </summary>
                public const string NAME = "PARAMETER1";
        
                /// <summary>
                /// The column description.
                /// </summary>
                public const string DESCR = "Parameter 1";
        
                /// <summary>
                /// The column length.
                /// </summary>
                public const int LENGTH = 255;
            }

            /// <summary>
            /// No description available
            /// </summary>
            public partial class TextParameter {

                /// <summary>
                /// The column name.
                /// </summary>
                public const string NAME = "TEXTPARAMETER";
        
                /// <summary>
                /// The column description.
                /// </summary>
                public const string DESCR = "Text Parameter";
            }

            /// <summary>
            /// No description available
            /// </summary>
            public partial class DateParam1 {

                /// <summary>
                /// The column name.
                /// </summary>
                public const string NAME = "DATEPARAM1";
        
                /// <summary>
                /// The column description.
                /// </summary>
                public const string DESCR = "Creation Timestamp";
            }

            /// <summary>
            /// No description available
            /// </summary>
            public partial class RequestId {

                /// <summary>
                /// The column name.
                /// </summary>
                public const string NAME = "REQUESTID";
        
                /// <summary>
                /// The column description.
                /// </summary>
                public const string DESCR = "Request ID";
        
                /// <summary>
                /// The column length.
                /// </summary>
                public const int LENGTH = 50;
            }
        }
    }
}
