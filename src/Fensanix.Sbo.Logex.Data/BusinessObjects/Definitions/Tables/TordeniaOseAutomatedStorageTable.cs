namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables {
    using System;
    using System.CodeDom.Compiler;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;
    using Fensanix.Foundation.Data.Sbo.Attributes;

    /// <summary>
    /// No description available
    /// </summary>
    [Fensanix.Foundation.Data.Sbo.Attributes.SboCertificationDocGenColumnDescrAttribute(typeof(Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables.TordeniaUserTableMasterDataV1Table.Columns))]
    public partial class TordeniaOseAutomatedStorageTable {

        /// <summary>
        /// The table XML definition.
        /// </summary>
        public const string TableDefXml = @"<TableDefXml name=""TORDENIA_OSAS"" objectName=""TordeniaOseAutomatedStorage"" descr=""OSE - List of automted storages""><inherits>TordeniaUserTableMasterDataV1</inherits><columnRedef name=""Code"" length=""50"" /><columnDef name=""IsActive"" type=""CHAR"" length=""1"" nullable=""true"" default=""Y"" propertyName=""Active"" descr=""Indication if the Automated storage is available. Y - Automated storage is available, N - Automated storage is not available."" /><columnDef name=""WMSExportFolder"" type=""NVARCHAR"" length=""150"" nullable=""true"" propertyName=""WMSExportFolder"" descr=""Path of folder where WMS can export files"" /><columnDef name=""WMSImportFolder"" type=""NVARCHAR"" length=""150"" nullable=""true"" propertyName=""WMSImportFolder"" descr=""Path of folder from WMS can import files"" /><columnDef name=""ASRSExportFolder"" type=""NVARCHAR"" length=""150"" nullable=""true"" propertyName=""ASRSExportFolder"" descr=""Path of folder where ASRS can export files"" /><columnDef name=""ASRSImportFolder"" type=""NVARCHAR"" length=""150"" nullable=""true"" propertyName=""ASRSImportFolder"" descr=""Path of folder from ASRS can import files"" /><foreignKey referencedTable=""TORDENIA_OSEL"" flags=""Default""><column from=""Code"" to=""Code"" /></foreignKey></TableDefXml>";

        /// <summary>
        /// The table name.
        /// </summary>
        public const string NAME = "TORDENIA_OSAS";

        /// <summary>
        /// The table description.
        /// </summary>
        public const string DESCR = "OSE - List of automted storages";

        /// <summary>
        /// The inherited type.
        /// </summary>
        public static System.Type InheritedType = typeof(Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables.TordeniaUserTableMasterDataV1Table);

        /// <summary>
        /// The table columns.
        /// </summary>
        public partial class Columns : Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables.TordeniaUserTableMasterDataV1Table.Columns {

            /// <summary>
            /// No description available
            /// </summary>
            public new partial class Code : Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables.TordeniaUserTableMasterDataV1Table.Columns.Code {

                /// <summary>
                /// The column length.
                /// </summary>
                public new const int LENGTH = 50;
            }

            /// <summary>
            /// No description available
            /// </summary>
            public partial class Active {

                /// <summary>
                /// The column name.
                /// </summary>
                public const string NAME = "IsActive";
        
                /// <summary>
                /// The column description.
                /// </summary>
                public const string DESCR = "Indication if the Automated storage is available. Y - Automated storage is available, N - Automated storage is not available.";
        
                /// <summary>
                /// The column length.
                /// </summary>
                public const int LENGTH = 1;
        
                /// <summary>
                /// The column default value.
                /// </summary>
                public const string DEFAULT_VALUE = "Y";
            }

            /// <summary>
            /// No description available
            /// </summary>
            public partial class WMSExportFolder {

                /// <summary>
                /// The column name.
                /// </summary>
                public const string NAME = "WMSExportFolder";
        
                /// <summary>
                /// The column description.
                /// </summary>
                public const string DESCR = "Path of folder where WMS can export files";
        
                /// <summary>
                /// The column length.
                /// </summary>
                public const int LENGTH = 150;
            }

            /// <summary>
            /// No description available
            /// </summary>
            public partial class WMSImportFolder {

                /// <summary>
                /// The column name.
                /// </summary>
                public const string NAME = "WMSImportFolder";
        
                /// <summary>
                /// The column description.
                /// </summary>
                public const string DESCR = "Path of folder from WMS can import files";
        
                /// <summary>
                /// The column length.
                /// </summary>
                public const int LENGTH = 150;
            }

            /// <summary>
            /// No description available
            /// </summary>
            public partial class ASRSExportFolder {

                /// <summary>
                /// The column name.
                /// </summary>
                public const string NAME = "ASRSExportFolder";
        
                /// <summary>
                /// The column description.
                /// </summary>
                public const string DESCR = "Path of folder where ASRS can export files";
        
                /// <summary>
                /// The column length.
                /// </summary>
                public const int LENGTH = 150;
            }

            /// <summary>
            /// No description available
            /// </summary>
            public partial class ASRSImportFolder {

                /// <summary>
                /// The column name.
                /// </summary>
                public const string NAME = "ASRSImportFolder";
        
                /// <summary>
                /// The column description.
                /// </summary>
                public const string DESCR = "Path of folder from ASRS can import files";
        
                /// <summary>
                /// The column length.
                /// </summary>
                public const int LENGTH = 150;
            }
        }
    }
}
