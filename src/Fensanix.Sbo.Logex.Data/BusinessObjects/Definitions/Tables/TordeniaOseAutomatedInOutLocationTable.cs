namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables {
    using System;
    using System.CodeDom.Compiler;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;
    using Fensanix.Foundation.Data.Sbo.Attributes;

    /// <summary>
    /// No description available
    /// </summary>
    [Fensanix.Foundation.Data.Sbo.Attributes.SboCertificationDocGenColumnDescrAttribute(typeof(Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables.TordeniaUserTableMasterDataLineTable.Columns))]
    public partial class TordeniaOseAutomatedInOutLocationTable {

        /// <summary>
        /// The table XML definition.
        /// </summary>
        public const string TableDefXml = @"<TableDefXml name=""TORDENIA_OSAL"" objectName=""TordeniaOseAutomatedInOutLocation"" descr=""Location - Automatd Storage Input/Output location""><inherits>TordeniaUserTableMasterDataLine</inherits><columnRedef name=""ParentCode"" length=""50"" descr=""Reference to TORDENIA_OSSL.Code"" /><columnDef name=""LocationCode"" type=""NVARCHAR"" length=""50"" propertyName=""LocationCode"" descr=""Set location name"" /><columnDef name=""Direction"" type=""NVARCHAR"" length=""6"" propertyName=""Direction"" descr=""Define if location is Input or Output"" /><columnDef name=""IsDefault"" type=""CHAR"" length=""1"" default=""N"" propertyName=""IsDefault"" descr=""Set locations to default"" /><foreignKey referencedTable=""TORDENIA_OSSL"" flags=""Default""><column from=""ParentCode"" to=""Code"" /></foreignKey></TableDefXml>";

        /// <summary>
        /// The table name.
        /// </summary>
        public const string NAME = "TORDENIA_OSAL";

        /// <summary>
        /// The table description.
        /// </summary>
        public const string DESCR = "Location - Automated Storage Input/Output location";

        /// <summary>
        /// The inherited type.
        /// </summary>
        public static System.Type InheritedType = typeof(Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables.TordeniaUserTableMasterDataLineTable);

        /// <summary>
        /// The table columns.
        /// </summary>
        public partial class Columns : Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables.TordeniaUserTableMasterDataLineTable.Columns {

            /// <summary>
            /// No description available
            /// </summary>
            public new partial class ParentCode : Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables.TordeniaUserTableMasterDataLineTable.Columns.ParentCode {

                /// <summary>
                /// The column description.
                /// </summary>
                public new const string DESCR = "Reference to TORDENIA_OSSL.Code";

                /// <summary>
                /// The column length.
                /// </summary>
                public new const int LENGTH = 50;
            }

            /// <summary>
            /// No description available
            /// </summary>
            public partial class LocationCode {

                /// <summary>
                /// The column name.
                /// </summary>
                public const string NAME = "LocationCode";
        
                /// <summary>
                /// The column description.
                /// </summary>
                public const string DESCR = "Set location code";
        
                /// <summary>
                /// The column length.
                /// </summary>
                public const int LENGTH = 50;
            }

            /// <summary>
            /// No description available
            /// </summary>
            public partial class Direction {

                /// <summary>
                /// The column name.
                /// </summary>
                public const string NAME = "Direction";
        
                /// <summary>
                /// The column description.
                /// </summary>
                public const string DESCR = "Define if location is Input or Output";
        
                /// <summary>
                /// The column length.
                /// </summary>
                public const int LENGTH = 6;
            }

            /// <summary>
            /// No description available
            /// </summary>
            public partial class IsDefault {

                /// <summary>
                /// The column name.
                /// </summary>
                public const string NAME = "IsDefault";
        
                /// <summary>
                /// The column description.
                /// </summary>
                public const string DESCR = "Set locations to default";
        
                /// <summary>
                /// The column length.
                /// </summary>
                public const int LENGTH = 1;
        
                /// <summary>
                /// The column default value.
                /// </summary>
                public const string DEFAULT_VALUE = "N";
            }
        }
    }
}
