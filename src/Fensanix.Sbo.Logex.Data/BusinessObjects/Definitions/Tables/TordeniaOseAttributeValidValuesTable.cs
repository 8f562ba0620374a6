namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables {
    using System.CodeDom.Compiler;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;
    using Fensanix.Foundation.Data.Sbo.Attributes;

    /// <summary>
    /// No description available
    /// </summary>
    [Fensanix.Foundation.Data.Sbo.Attributes.SboCertificationDocGenColumnDescrAttribute(typeof(Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables.SboUserTableMasterDataColumns))]
    public partial class TordeniaOseAttributeValidValuesTable {

        /// <summary>
        /// The table name.
        /// </summary>
        public const string NAME = "@TORDENIA_OAVV";

        /// <summary>
        /// The table description.
        /// </summary>
        public const string DESCR = "Valid Values for Fensanix Location Attributes";

        /// <summary>
        /// The log table name.
        /// </summary>
        public const string LOG_TABLE_NAME = "@APMX_OAVV";

        /// <summary>
        /// The table columns.
        /// </summary>
        public partial class Columns {
        
            /// <summary>
            /// No description available
            /// </summary>
            public partial class OseAttributeType {

                /// <summary>
                /// The column name.
                /// </summary>
                public const string NAME = "U_OseAttributeType";
        
                /// <summary>
                /// The column description.
                /// </summary>
                public const string DESCR = "OSE attribute type";
        
                /// <summary>
                /// The column type.
                /// </summary>
                public const Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldType TYPE = Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldType.Alpha;
        
                /// <summary>
                /// The column size.
                /// </summary>
                public const int SIZE = 50;
        
                /// <summary>
                /// The column sub-type.
                /// </summary>
                public const Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldSubType SUB_TYPE = Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldSubType.None;
        
                /// <summary>
                /// The column linked table.
                /// </summary>
                public const string LINKED_TABLE = "@TORDENIA_OSAT";
            }

            /// <summary>
            /// No description available
            /// </summary>
            public partial class Value {

                /// <summary>
                /// The column name.
                /// </summary>
                public const string NAME = "U_Value";
        
                /// <summary>
                /// The column description.
                /// </summary>
                public const string DESCR = "Value";
        
                /// <summary>
                /// The column type.
                /// </summary>
                public const Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldType TYPE = Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldType.Alpha;
        
                /// <summary>
                /// The column size.
                /// </summary>
                public const int SIZE = 254;
        
                /// <summary>
                /// The column sub-type.
                /// </summary>
                public const Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldSubType SUB_TYPE = Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldSubType.None;
            }

            /// <summary>
            /// No description available
            /// </summary>
            public static partial class Code {

                /// <summary>
                /// The column name.
                /// </summary>
                public const string NAME = "Code";
        
                /// <summary>
                /// The column description.
                /// </summary>
                public const string DESCR = "Code";
        
                /// <summary>
                /// The column type.
                /// </summary>
                public const Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldType TYPE = Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldType.Alpha;
        
                /// <summary>
                /// The column size.
                /// </summary>
                public const int SIZE = 50;
            }

            /// <summary>
            /// No description available
            /// </summary>
            public static partial class Name {

                /// <summary>
                /// The column name.
                /// </summary>
                public const string NAME = "Name";
        
                /// <summary>
                /// The column description.
                /// </summary>
                public const string DESCR = "Name";
        
                /// <summary>
                /// The column type.
                /// </summary>
                public const Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldType TYPE = Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.SboFieldType.Alpha;
            }
        }
    }
}
