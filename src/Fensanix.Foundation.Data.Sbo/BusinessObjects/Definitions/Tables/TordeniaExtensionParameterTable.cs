/*
 * Defines the TORDENIA_EXPA table of extension parameters on top of the V2 user master data
 * columns. That base is named three times: in the <inherits> element, in InheritedType, and as the
 * parent of the Columns class, so inherited column constants can be reached through
 * TordeniaExtensionParameterTable.Columns. Each parameter row ties an extension to a convertor, a
 * general parameter code, a default value, a sequence, a grouping and a parameter set. The nested
 * classes repeat the XML names, lengths and defaults as constants, so a change to one must be
 * copied to the other.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
    /// <summary>
    /// Column descriptions for documentation come from TordeniaUserTableMasterDataV2Table.Columns,
    /// matching InheritedType and the &lt;inherits&gt; element.
    /// </summary>
    [SboCertificationDocGenColumnDescr(typeof(TordeniaUserTableMasterDataV2Table.Columns))]
    public class TordeniaExtensionParameterTable
    {
        public const string NAME = "TORDENIA_EXPA";
        public const string DESCR = "List of parameters for extensions";
        /// <summary>
        /// Code is set to length 20 by the columnRedef, and seven columns are added. Both foreign
        /// keys target TORDENIA_EXTE.Code, so ExtensionCode and ConvertorCode must each hold a code
        /// that exists in the extension table; a convertor is therefore itself registered as an
        /// extension row. Neither column is nullable, so neither can be left empty to skip its
        /// check.
        /// </summary>
        public const string TableDefXml = "<TableDefXml name=\"TORDENIA_EXPA\" objectName=\"TordeniaExtensionParameter\" descr=\"List of parameters for extensions\"><inherits>TordeniaUserTableMasterDataV2</inherits><columnRedef name=\"Code\" length=\"20\" /><columnDef name=\"ExtensionCode\" type=\"NVARCHAR\" length=\"8\" propertyName=\"ExtensionCode\" descr=\"Reference to TORDENIA_EXTE.Code\" /><columnDef name=\"ConvertorCode\" type=\"NVARCHAR\" length=\"8\" propertyName=\"ConvertorCode\" descr=\"Code of the convertor used to convert the parameter value to text and vice versa\" /><columnDef name=\"DefaultValue\" type=\"NVARCHAR\" length=\"254\" nullable=\"true\" propertyName=\"DefaultValue\" descr=\"Value to use when parameter has not explicitly been given a value\" /><columnDef name=\"GeneralParameterCode\" type=\"NVARCHAR\" length=\"8\" propertyName=\"GeneralParameterCode\" descr=\"The code of the general parameter\" /><columnDef name=\"Sequence\" type=\"INTEGER\" default=\"0\" propertyName=\"Sequence\" descr=\"The sequence\" /><columnDef name=\"Grouping\" type=\"NVARCHAR\" length=\"100\" nullable=\"true\" default=\"General\" propertyName=\"Grouping\" descr=\"Defines the group the parameter belongs to\" /><columnDef name=\"ParameterSet\" type=\"NVARCHAR\" length=\"100\" default=\"DEFAULT\" propertyName=\"ParameterSet\" descr=\"The parameter set\" /><foreignKey referencedTable=\"TORDENIA_EXTE\" flags=\"Default\"><column from=\"ExtensionCode\" to=\"Code\" /></foreignKey><foreignKey referencedTable=\"TORDENIA_EXTE\" flags=\"Default\"><column from=\"ConvertorCode\" to=\"Code\" /></foreignKey></TableDefXml>";

        public static System.Type InheritedType = typeof(TordeniaUserTableMasterDataV2Table);

        public class Columns : TordeniaUserTableMasterDataV2Table.Columns
        {
            /// <summary>
            /// Derives from the base Code so any other constants of that class remain reachable
            /// through it; only LENGTH is hidden with new to report 20, matching the columnRedef.
            /// </summary>
            public class Code : TordeniaUserTableMasterDataV2Table.Columns.Code
            {
                public new const int LENGTH = 20;
            }

            /// <summary>
            /// Reference to TORDENIA_EXTE.Code
            /// </summary>
            public class ExtensionCode
            {
                public const string NAME = "ExtensionCode";
                public const string DESCR = "Reference to TORDENIA_EXTE.Code";
                /// <summary>
                /// Eight characters, to fit the referenced TORDENIA_EXTE.Code values.
                /// </summary>
                public const int LENGTH = 8;
            }

            /// <summary>
            /// Code of the convertor used to convert the parameter value to text and vice versa
            /// </summary>
            public class ConvertorCode
            {
                public const string NAME = "ConvertorCode";
                public const string DESCR = "Code of the convertor used to convert the parameter value to text and vice versa";
                /// <summary>
                /// Eight characters, to fit the referenced TORDENIA_EXTE.Code values.
                /// </summary>
                public const int LENGTH = 8;
            }

            /// <summary>
            /// Value to use when parameter has not explicitly been given a value
            /// </summary>
            public class DefaultValue
            {
                public const string NAME = "DefaultValue";
                public const string DESCR = "Value to use when parameter has not explicitly been given a value";
                public const int LENGTH = 254;
            }

            /// <summary>
            /// The code of the general parameter
            /// </summary>
            public class GeneralParameterCode
            {
                public const string NAME = "GeneralParameterCode";
                public const string DESCR = "The code of the general parameter";
                /// <summary>
                /// Shares the length 8 of the two code columns above, but TableDefXml gives it no
                /// foreign key, so the schema does not check its values against another table.
                /// </summary>
                public const int LENGTH = 8;
            }

            /// <summary>
            /// The sequence
            /// </summary>
            public class Sequence
            {
                public const string NAME = "Sequence";
                public const string DESCR = "The sequence";
                /// <summary>
                /// The default is kept as the string "0" even though the column is INTEGER, as
                /// every DEFAULT_VALUE here is a string; code that needs the number must parse it.
                /// </summary>
                public const string DEFAULT_VALUE = "0";
            }

            /// <summary>
            /// Defines the group the parameter belongs to
            /// </summary>
            public class Grouping
            {
                public const string NAME = "Grouping";
                public const string DESCR = "Defines the group the parameter belongs to";
                public const int LENGTH = 100;
                /// <summary>
                /// The column is nullable yet has a default. An insert that omits it stores
                /// "General", while an explicit null stays null.
                /// </summary>
                public const string DEFAULT_VALUE = "General";
            }

            /// <summary>
            /// The parameter set
            /// </summary>
            public class ParameterSet
            {
                public const string NAME = "ParameterSet";
                public const string DESCR = "The parameter set";
                public const int LENGTH = 100;
                /// <summary>
                /// Not nullable and defaulting to "DEFAULT", so every row that does not name a set
                /// falls into that one.
                /// </summary>
                public const string DEFAULT_VALUE = "DEFAULT";
            }

        }

    }
}
