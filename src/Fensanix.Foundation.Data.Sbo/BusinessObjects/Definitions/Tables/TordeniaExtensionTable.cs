/*
 * Describes TORDENIA_EXTE, the list of extensions, on top of the V1 user master data columns. Each
 * row pairs a Code and Name with a .NET type reference held as text of up to 254 characters, and
 * with an ExtensionTypeCode. TORDENIA_EXPA rows refer back to this table's Code.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
    /// <summary>
    /// Sends documentation to the V1 base Columns for inherited column descriptions; the
    /// redescribed Code and Name texts are kept in the nested classes below.
    /// </summary>
    [SboCertificationDocGenColumnDescr(typeof(TordeniaUserTableMasterDataV1Table.Columns))]
    public class TordeniaExtensionTable
    {
        public const string NAME = "TORDENIA_EXTE";
        public const string DESCR = "List of extensions";
        /// <summary>
        /// Code and Name are only redescribed, with no length change. ExtensionTypeCode must exist
        /// in TORDENIA_EXTY.Code.
        /// </summary>
        public const string TableDefXml = "<TableDefXml name=\"TORDENIA_EXTE\" objectName=\"TordeniaExtension\" descr=\"List of extensions\"><inherits>TordeniaUserTableMasterDataV1</inherits><columnRedef name=\"Code\" descr=\"Code of the extension\" /><columnRedef name=\"Name\" descr=\"Name of the extension\" /><columnDef name=\"Type\" type=\"NVARCHAR\" length=\"254\" propertyName=\"Type\" descr=\".Net type reference\" /><columnDef name=\"ExtensionTypeCode\" type=\"NVARCHAR\" length=\"8\" propertyName=\"ExtensionTypeCode\" descr=\"Reference to {TordeniaExtensionTypeTable}.{Code}\" /><foreignKey referencedTable=\"TORDENIA_EXTY\"><column from=\"ExtensionTypeCode\" to=\"Code\" /></foreignKey></TableDefXml>";

        public static System.Type InheritedType = typeof(TordeniaUserTableMasterDataV1Table);

        public class Columns : TordeniaUserTableMasterDataV1Table.Columns
        {
            /// <summary>
            /// Hidden with new so that Columns.Code.DESCR returns the extension-specific text from
            /// the columnRedef, while the inherited column itself is unchanged.
            /// </summary>
            public new class Code : TordeniaUserTableMasterDataV1Table.Columns.Code
            {
                public new const string DESCR = "Code of the extension";
            }

            public new class Name : TordeniaUserTableMasterDataV1Table.Columns.Name
            {
                public new const string DESCR = "Name of the extension";
            }

            /// <summary>
            /// .Net type reference
            /// </summary>
            public class Type
            {
                public const string NAME = "Type";
                public const string DESCR = ".Net type reference";
            }

            /// <summary>
            /// Reference to {TordeniaExtensionTypeTable}.{Code}
            /// </summary>
            public class ExtensionTypeCode
            {
                /// <summary>
                /// Stored as NVARCHAR of length 8 per TableDefXml, the same length TORDENIA_EXPA
                /// uses for its references into this table's Code.
                /// </summary>
                public const string NAME = "ExtensionTypeCode";
                public const string DESCR = "Reference to {TordeniaExtensionTypeTable}.{Code}";
            }

        }

    }
}
