namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables {
    using System;
    using System.CodeDom.Compiler;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;
    using Fensanix.Foundation.Data.Sbo.Attributes;

    /// <summary>
    /// No description available
    /// </summary>
    [Fensanix.Foundation.Data.Sbo.Attributes.SboCertificationDocGenColumnDescrAttribute(typeof(Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables.TordeniaDataInternalKeyColumnsV2Table.Columns))]
    public partial class TordeniaClientUserDefaultScaleTable {

        /// <summary>
        /// The table XML definition.
        /// </summary>
        public const string TableDefXml = @"<TableDefXml name=""TORDENIA_CUDS"" objectName=""TordeniaClientUserDefaultScale"" descr=""Client User Default Scale""><inherits>TordeniaDataInternalKeyColumnsV2</inherits><columnDef name=""ClientCode"" type=""NVARCHAR"" length=""50"" propertyName=""ClientCode"" descr=""Reference to TORDENIA_OSTC.Code"" /><columnDef name=""UserId"" type=""SMALLINT"" propertyName=""UserId"" descr=""Reference to OUSR.USERID"" /><columnDef name=""DefaultScale"" type=""NVARCHAR"" length=""50"" propertyName=""DefaultScale"" descr=""Reference to TORDENIA_OSSC.Code"" /><foreignKey referencedTable=""TORDENIA_OSTC"" flags=""Default""><column from=""ClientCode"" to=""Code"" /></foreignKey><foreignKey referencedTable=""TORDENIA_OSSC"" flags=""Default""><column from=""DefaultScale"" to=""Code"" /></foreignKey></TableDefXml>";

        /// <summary>
        /// The table name.
        /// </summary>
        public const string NAME = "TORDENIA_CUDS";

        /// <summary>
        /// The table description.
        /// </summary>
        public const string DESCR = "Client User Default Scale";

        /// <summary>
        /// The inherited type.
        /// </summary>
        public static System.Type InheritedType = typeof(Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables.TordeniaDataInternalKeyColumnsV2Table);

        /// <summary>
        /// The table columns.
        /// </summary>
        public partial class Columns : Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables.TordeniaDataInternalKeyColumnsV2Table.Columns {
        
            /// <summary>
            /// No description available
            /// </summary>
            public partial class ClientCode {

                /// <summary>
                /// The column name.
                /// </summary>
                public const string NAME = "ClientCode";
        
                /// <summary>
                /// The column description.
                /// </summary>
                public const string DESCR = "Reference to TORDENIA_OSTC.Code";
        
                /// <summary>
                /// The column length.
                /// </summary>
                public const int LENGTH = 50;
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
                public const string DESCR = "Reference to OUSR.USERID";
            }

            /// <summary>
            /// No description available
            /// </summary>
            public partial class DefaultScale {

                /// <summary>
                /// The column name.
                /// </summary>
                public const string NAME = "DefaultScale";
        
                /// <summary>
                /// The column description.
                /// </summary>
                public const string DESCR = "Reference to TORDENIA_OSSC.Code";
        
                /// <summary>
                /// The column length.
                /// </summary>
                public const int LENGTH = 50;
            }
        }
    }
}
