/*
 * Describes TORDENIA_EXTY, the list of extension types, which inherits the V1 user master data
 * columns. It adds InterfaceType, text of up to 254 characters naming the interface that applies
 * to extensions of that type. The table sits at the root of a chain: TORDENIA_EXTE rows point here
 * by ExtensionTypeCode, and TORDENIA_EXPA rows point at TORDENIA_EXTE.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables
{
    [SboCertificationDocGenColumnDescr(typeof(TordeniaUserTableMasterDataV1Table.Columns))]
    public class TordeniaExtensionTypeTable
    {
        public const string NAME = "TORDENIA_EXTY";
        public const string DESCR = "List of types for extensions";
        /// <summary>
        /// The TORDENIA_EXTE foreign key points at Code here, so deleting or renaming a code affects the
        /// extensions that use it.
        /// </summary>
        public const string TableDefXml = "<TableDefXml name=\"TORDENIA_EXTY\" objectName=\"TordeniaExtensionType\" descr=\"List of types for extensions\"><inherits>TordeniaUserTableMasterDataV1</inherits><columnRedef name=\"Code\" descr=\"Code of the extension type\" /><columnRedef name=\"Name\" descr=\"Name of the extension type\" /><columnDef name=\"InterfaceType\" type=\"NVARCHAR\" length=\"254\" propertyName=\"InterfaceType\" descr=\"Reference to the interface applicable for this type of extension\" /></TableDefXml>";

        public static System.Type InheritedType = typeof(TordeniaUserTableMasterDataV1Table);

        public class Columns : TordeniaUserTableMasterDataV1Table.Columns
        {
            /// <summary>
            /// Code and Name are nested with new so that their DESCR matches the columnRedef text;
            /// the columns themselves stay as inherited.
            /// </summary>
            public new class Code : TordeniaUserTableMasterDataV1Table.Columns.Code
            {
                public new const string DESCR = "Code of the extension type";
            }

            public new class Name : TordeniaUserTableMasterDataV1Table.Columns.Name
            {
                public new const string DESCR = "Name of the extension type";
            }

            /// <summary>
            /// Reference to the interface applicable for this type of extension
            /// </summary>
            public class InterfaceType
            {
                public const string NAME = "InterfaceType";
                public const string DESCR = "Reference to the interface applicable for this type of extension";
            }

        }

    }
}
