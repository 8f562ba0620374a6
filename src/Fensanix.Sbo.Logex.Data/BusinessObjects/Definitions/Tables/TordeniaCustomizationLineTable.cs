namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables {
    using System;
    using System.CodeDom.Compiler;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;
    using Fensanix.Foundation.Data.Sbo.Attributes;

    /// <summary>
    /// No description available
    /// </summary>
    [Fensanix.Foundation.Data.Sbo.Attributes.SboCertificationDocGenColumnDescrAttribute(typeof(Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables.TordeniaDataInternalKeyLineTable.Columns))]
    public partial class TordeniaCustomizationLineTable {

        /// <summary>
        /// The table XML definition.
        /// </summary>
        public const string TableDefXml = @"<TableDefXml name=""TORDENIA_CULI"" objectName=""TordeniaCustomizationLine"" descr=""Customization Lines"" archivable=""false""><primaryKey clustered=""false"" /><inherits>TordeniaDataInternalKeyLine</inherits><columnDef name=""UserGroupId"" type=""INTEGER"" nullable=""true"" propertyName=""UserGroupId"" descr=""The user group ID (OUGR.GroupId)."" /><columnDef name=""UserId"" type=""INTEGER"" nullable=""true"" propertyName=""UserId"" descr=""The user ID (OUSR.USERID)."" /><columnDef name=""LineNum"" type=""INTEGER"" propertyName=""LineNum"" descr=""The sequence number of the customization line."" /><columnDef name=""Visible"" type=""CHAR"" length=""1"" nullable=""true"" propertyName=""Visible"" descr=""Visibility of the control: Y - Visible, N - Not Visible"" /><columnDef name=""DefaultButtonID"" type=""NVARCHAR"" length=""200"" nullable=""true"" propertyName=""DefaultButtonID"" descr=""Default Button ID"" /><columnDef name=""Timeout"" type=""INTEGER"" nullable=""true"" propertyName=""Timeout"" descr=""Timeout"" /><columnDef name=""UserQueryEventType"" type=""NVARCHAR"" length=""255"" nullable=""true"" propertyName=""UserQueryEventType"" descr=""The even type of the user query"" /><columnDef name=""UserQueryId"" type=""INTEGER"" nullable=""true"" propertyName=""UserQueryId"" descr=""The ID of the user query that references OUQR.IntrnalKey"" /><columnDef name=""Active"" type=""CHAR"" length=""1"" default=""Y"" propertyName=""Active"" descr=""The switch of the customization: Y - Active, N - Inactive"" /><foreignKey referencedTable=""TORDENIA_CUHE"" flags=""Default""><column from=""ParentKey"" to=""InternalKey"" /></foreignKey></TableDefXml>";

        /// <summary>
        /// The table name.
        /// </summary>
        public const string NAME = "TORDENIA_CULI";

        /// <summary>
        /// The table description.
        /// </summary>
        public const string DESCR = "Customization Lines";

        /// <summary>
        /// The inherited type.
        /// </summary>
        public static System.Type InheritedType = typeof(Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables.TordeniaDataInternalKeyLineTable);

        /// <summary>
        /// The table columns.
        /// </summary>
        public partial class Columns : Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables.TordeniaDataInternalKeyLineTable.Columns {
        
            /// <summary>
            /// No description available
            /// </summary>
            public partial class UserGroupId {

                /// <summary>
                /// The column name.
                /// </summary>
                public const string NAME = "UserGroupId";
        
                /// <summary>
                /// The column description.
                /// </summary>
                public const string DESCR = "The user group ID (OUGR.GroupId).";
            }

            /// <summary>
            /// No description available
            /// </summary>
            public partial class UserId {

                /// <summary>
                /// The column name.
                /// </summary>
                public const string NAME = "UserId";
        
                /// <summary>
                /// The column description.
                /// </summary>
                public const string DESCR = "The user ID (OUSR.USERID).";
            }

            /// <summary>
            /// No description available
            /// </summary>
            public partial class LineNum {

                /// <summary>
                /// The column name.
                /// </summary>
                public const string NAME = "LineNum";
        
                /// <summary>
                /// The column description.
                /// </summary>
                public const string DESCR = "The sequence number of the customization line.";
            }

            /// <summary>
            /// No description available
            /// </summary>
            public partial class Visible {

                /// <summary>
                /// The column name.
                /// </summary>
                public const string NAME = "Visible";
        
                /// <summary>
                /// The column description.
                /// </summary>
                public const string DESCR = "Visibility of the control: Y - Visible, N - Not Visible";
        
                /// <summary>
                /// The column length.
                /// </summary>
                public const int LENGTH = 1;
            }

            /// <summary>
            /// No description available
            /// </summary>
            public partial class DefaultButtonID {

                /// <summary>
                /// The column name.
                /// </summary>
                public const string NAME = "DefaultButtonID";
        
                /// <summary>
                /// The column description.
                /// </summary>
                public const string DESCR = "Default Button ID";
        
                /// <summary>
                /// The column length.
                /// </summary>
                public const int LENGTH = 200;
            }

            /// <summary>
            /// No description available
            /// </summary>
            public partial class Timeout {

                /// <summary>
                /// The column name.
                /// </summary>
                public const string NAME = "Timeout";
        
                /// <summary>
                /// The column description.
                /// </summary>
                public const string DESCR = "Timeout";
            }

            /// <summary>
            /// No description available
            /// </summary>
            public partial class UserQueryEventType {

                /// <summary>
                /// The column name.
                /// </summary>
                public const string NAME = "UserQueryEventType";
        
                /// <summary>
                /// The column description.
                /// </summary>
                public const string DESCR = "The even type of the user query";
        
                /// <summary>
                /// The column length.
                /// </summary>
                public const int LENGTH = 255;
            }

            /// <summary>
            /// No description available
            /// </summary>
            public partial class UserQueryId {

                /// <summary>
                /// The column name.
                /// </summary>
                public const string NAME = "UserQueryId";
        
                /// <summary>
                /// The column description.
                /// </summary>
                public const string DESCR = "The ID of the user query that references OUQR.IntrnalKey";
            }

            /// <summary>
            /// No description available
            /// </summary>
            public partial class Active {

                /// <summary>
                /// The column name.
                /// </summary>
                public const string NAME = "Active";
        
                /// <summary>
                /// The column description.
                /// </summary>
                public const string DESCR = "The switch of the customization: Y - Active, N - Inactive";
        
                /// <summary>
                /// The column length.
                /// </summary>
                public const int LENGTH = 1;
        
                /// <summary>
                /// The column default value.
                /// </summary>
                public const string DEFAULT_VALUE = "Y";
            }
        }
    }
}
