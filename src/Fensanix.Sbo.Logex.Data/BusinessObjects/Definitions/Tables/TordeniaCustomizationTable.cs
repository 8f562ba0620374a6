namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables {
    using System;
    using System.CodeDom.Compiler;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;
    using Fensanix.Foundation.Data.Sbo.Attributes;

    /// <summary>
    /// No description available
    /// </summary>
    [Fensanix.Foundation.Data.Sbo.Attributes.SboCertificationDocGenColumnDescrAttribute(typeof(Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables.TordeniaDataInternalKeyColumnsV2Table.Columns))]
    public partial class TordeniaCustomizationTable {

        /// <summary>
        /// The table XML definition.
        /// </summary>
        public const string TableDefXml = @"<TableDefXml name=""TORDENIA_CUHE"" objectName=""TordeniaCustomization"" descr=""Customization"" archivable=""false""><inherits>TordeniaDataInternalKeyColumnsV2</inherits><columnDef name=""WorkflowID"" type=""NVARCHAR"" length=""200"" nullable=""true"" propertyName=""WorkflowID"" descr=""Workflow ID"" /><columnDef name=""ScreenID"" type=""NVARCHAR"" length=""200"" nullable=""true"" propertyName=""ScreenID"" descr=""Screen ID"" /><columnDef name=""ControlID"" type=""NVARCHAR"" length=""200"" nullable=""true"" propertyName=""ControlID"" descr=""Control ID"" /></TableDefXml>";

        /// <summary>
        /// The table name.
        /// </summary>
        public const string NAME = "TORDENIA_CUHE";

        /// <summary>
        /// The table description.
        /// </summary>
        public const string DESCR = "Customization";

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
            public partial class WorkflowID {

                /// <summary>
                /// The column name.
                /// </summary>
                public const string NAME = "WorkflowID";
        
                /// <summary>
                /// The column description.
                /// </summary>
                public const string DESCR = "Workflow ID";
        
                /// <summary>
                /// The column length.
                /// </summary>
                public const int LENGTH = 200;
            }

            /// <summary>
            /// No description available
            /// </summary>
            public partial class ScreenID {

                /// <summary>
                /// The column name.
                /// </summary>
                public const string NAME = "ScreenID";
        
                /// <summary>
                /// The column description.
                /// </summary>
                public const string DESCR = "Screen ID";
        
                /// <summary>
                /// The column length.
                /// </summary>
                public const int LENGTH = 200;
            }

            /// <summary>
            /// No description available
            /// </summary>
            public partial class ControlID {

                /// <summary>
                /// The column name.
                /// </summary>
                public const string NAME = "ControlID";
        
                /// <summary>
                /// The column description.
                /// </summary>
                public const string DESCR = "Control ID";
        
                /// <summary>
                /// The column length.
                /// </summary>
                public const int LENGTH = 200;
            }
        }
    }
}
