namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    using System;
    using Fensanix.Foundation.Data.Sbo.Attributes;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

    /// <summary>
    /// The Tordenia configuration business object definition. Values are not strongly typed, they should be converted using a <see cref="TordeniaConvertorExtensionTable">convertor</see> to text and back.
    /// </summary>
    [SboCertificationDocGenColumnDescr(typeof(TordeniaUserTableMasterDataV2Table.Columns))]
    public class TordeniaConfigTable
    {
        /// <summary>
        /// The table name.
        /// </summary>
        public const string NAME = "TORDENIA_CNFG";

        /// <summary>
        /// The table description shown to the user.
        /// </summary>
        public const string DESCR = "Tordenia configuration";

        /// <summary>
        /// The table definition.
        /// </summary>
        public const string TableDefXml = @"<TableDefXml name=""TORDENIA_CNFG"" objectName=""TordeniaConfig"" descr=""Tordenia configuration""><inherits>TordeniaUserTableMasterDataV2</inherits><columnRedef name=""Code"" length=""20"" /><columnDef name=""ConvertorCode"" type=""NVARCHAR"" length=""8"" propertyName=""ConvertorCode"" descr=""Code of the convertor used to convert the config value to text and vice versa"" /><columnDef name=""ConfigValue"" type=""NVARCHAR"" length=""2048"" nullable=""true"" propertyName=""ConfigValue"" descr=""The value of the configuration"" /><columnDef name=""IsSystemConfig"" type=""CHAR"" length=""1"" nullable=""true"" default=""N"" propertyName=""IsSystemConfig"" descr=""Is the configuration a system configuration"" /><foreignKey referencedTable=""TORDENIA_EXTE""><column from=""ConvertorCode"" to=""Code"" /></foreignKey></TableDefXml>";

        /// <summary>
        /// The table inherits its base columns from TordeniaUserTableMasterDataV2Table, and the inherits
        /// element of TableDefXml names the same base, TordeniaUserTableMasterDataV2, so the two must be
        /// changed together. The Code column comes from that base, but the columnRedef in the XML
        /// narrows it to a length of 20 characters for this table. ConvertorCode holds up to 8
        /// characters and must match a Code in TORDENIA_EXTE through the foreign key. ConfigValue is
        /// stored as text of at most 2048 characters and may be null, so any value whose text form
        /// is longer than that cannot be stored here. IsSystemConfig is a single character that
        /// defaults to N when no value is given.
        /// </summary>
        public static Type InheritedType = typeof(TordeniaUserTableMasterDataV2Table);

        /// <summary>
        /// The column definitions.
        /// </summary>
        public class Columns : TordeniaUserTableMasterDataV2Table.Columns
        {
            /// <summary>
            /// The <see cref="TordeniaConfigTable"/> business object column 'Code' information.
            /// </summary>
            public new class Code : TordeniaUserTableMasterDataV2Table.Columns.Code
            {
            }

            /// <summary>
            /// The <see cref="TordeniaConfigTable"/> business object column 'ConvertorCode' information.
            /// </summary>
            public class ConvertorCode
            {
                /// <summary>
                /// The column name.
                /// </summary>
                public const string NAME = "ConvertorCode";

                /// <summary>
                /// The column description shown to the user.
                /// </summary>
                public const string DESCR = "Code of the convertor used to convert the config value to text and vice versa";
            }

            /// <summary>
            /// The <see cref="TordeniaConfigTable"/> business object column 'ConfigValue' information.
            /// </summary>
            public class ConfigValue
            {
                /// <summary>
                /// The column name.
                /// </summary>
                public const string NAME = "ConfigValue";

                /// <summary>
                /// The column description shown to the user.
                /// </summary>
                public const string DESCR = "The value of the configuration";
            }

            /// <summary>
            /// The <see cref="TordeniaConfigTable"/> business object column 'IsSystemConfig' information.
            /// </summary>
            public class IsSystemConfig
            {
                /// <summary>
                /// The column name.
                /// </summary>
                public const string NAME = "IsSystemConfig";

                /// <summary>
                /// The column description shown to the user.
                /// </summary>
                public const string DESCR = "Is the configuration a system configuration";
            }
        }
    }
}
