namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables {
    using System;
    using System.CodeDom.Compiler;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;
    using Fensanix.Foundation.Data.Sbo.Attributes;

    /// <summary>
    /// No description available
    /// </summary>
    [Fensanix.Foundation.Data.Sbo.Attributes.SboCertificationDocGenColumnDescrAttribute(typeof(Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables.TordeniaDataInternalKeyColumnsV2Table.Columns))]
    public partial class TordeniaOseAttributesTable {

        /// <summary>
        /// The table XML definition.
        /// </summary>
        public const string TableDefXml = @"<TableDefXml name=""TORDENIA_OSAV"" objectName=""TordeniaOseAttributes"" descr=""Assigned attribute values to OSE code and OSE attribute code""><inherits>TordeniaDataInternalKeyColumnsV2</inherits><columnDef name=""OseCode"" type=""NVARCHAR"" length=""50"" propertyName=""OseCode"" descr=""The OSE (Bin/Zone) code. Reference to TORDENIA_OSEL.Code"" /><columnDef name=""AttributeCode"" type=""NVARCHAR"" length=""50"" propertyName=""AttributeCode"" descr=""The OSE attribute code. Reference to @TORDENIA_OSAT.Code"" /><columnDef name=""IsInheritedAttribute"" type=""CHAR"" length=""1"" default=""N"" propertyName=""IsInheritedAttribute"" descr=""Indicates that the same attribute has been defined for the parent object (zone). Y - has been defined, N - otherwise"" /><columnDef name=""AttributeValue"" type=""NVARCHAR"" length=""254"" propertyName=""AttributeValue"" descr=""The attribute value."" /><columnDef name=""IsInheritedAttributeValue"" type=""CHAR"" length=""1"" default=""N"" propertyName=""IsInheritedAttributeValue"" descr=""Indicates that the value has been inherited from the parent object (zone). Y - inherited value, N - manually overridden"" /><columnDef name=""ValueConvertor"" type=""NVARCHAR"" length=""8"" propertyName=""ValueConvertor"" descr=""The value convertor."" /><foreignKey referencedTable=""TORDENIA_OSEL"" flags=""Default""><column from=""OseCode"" to=""Code"" /></foreignKey><index unique=""true""><column name=""OseCode"" /><column name=""AttributeCode"" /></index></TableDefXml>";

        /// <summary>
        /// The table name.
        /// </summary>
        public const string NAME = "TORDENIA_OSAV";

        /// <summary>
        /// The table description.
        /// </summary>
        public const string DESCR = "Assigned attribute values to OSE code and OSE attribute code";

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
            public partial class OseCode {

                /// <summary>
                /// The column name.
                /// </summary>
                public const string NAME = "OseCode";
        
                /// <summary>
                /// The column description.
                /// </summary>
                public const string DESCR = "The OSE (Bin/Zone) code. Reference to TORDENIA_OSEL.Code";
        
                /// <summary>
                /// The column length.
                /// </summary>
                public const int LENGTH = 50;
            }

            /// <summary>
            /// No description available
            /// </summary>
            public partial class AttributeCode {

                /// <summary>
                /// The column name.
                /// </summary>
                public const string NAME = "AttributeCode";
        
                /// <summary>
                /// The column description.
                /// </summary>
                public const string DESCR = "The OSE attribute code. Reference to @TORDENIA_OSAT.Code";
        
                /// <summary>
                /// The column length.
                /// </summary>
                public const int LENGTH = 50;
            }

            /// <summary>
            /// No description available
            /// </summary>
            public partial class IsInheritedAttribute {

                /// <summary>
                /// The column name.
                /// </summary>
                public const string NAME = "IsInheritedAttribute";
        
                /// <summary>
                /// The column description.
                /// </summary>
                public const string DESCR = "Indicates that the same attribute has been defined for the parent object (zone). Y - has been defined, N - otherwise";
        
                /// <summary>
                /// The column length.
                /// </summary>
                public const int LENGTH = 1;
        
                /// <summary>
                /// The column default value.
                /// </summary>
                public const string DEFAULT_VALUE = "N";
            }

            /// <summary>
            /// No description available
            /// </summary>
            public partial class AttributeValue {

                /// <summary>
                /// The column name.
                /// </summary>
                public const string NAME = "AttributeValue";
        
                /// <summary>
                /// The column description.
                /// </summary>
                public const string DESCR = "The attribute value.";
        
                /// <summary>
                /// The column length.
                /// </summary>
                public const int LENGTH = 254;
            }

            /// <summary>
            /// No description available
            /// </summary>
            public partial class IsInheritedAttributeValue {

                /// <summary>
                /// The column name.
                /// </summary>
                public const string NAME = "IsInheritedAttributeValue";
        
                /// <summary>
                /// The column description.
                /// </summary>
                public const string DESCR = "Indicates that the value has been inherited from the parent object (zone). Y - inherited value, N - manually overridden";
        
                /// <summary>
                /// The column length.
                /// </summary>
                public const int LENGTH = 1;
        
                /// <summary>
                /// The column default value.
                /// </summary>
                public const string DEFAULT_VALUE = "N";
            }

            /// <summary>
            /// No description available
            /// </summary>
            public partial class ValueConvertor {

                /// <summary>
                /// The column name.
                /// </summary>
                public const string NAME = "ValueConvertor";
        
                /// <summary>
                /// The column description.
                /// </summary>
                public const string DESCR = "The value convertor.";
        
                /// <summary>
                /// The column length.
                /// </summary>
                public const int LENGTH = 8;
            }
        }
    }
}
