/*
 * Describes the revision numbers user table: its name, its description, its archive name, and an
 * XML definition. That definition inherits the V2 master data table and adds columns for the pick
 * list entry, the item code and the diversion number. The nested column classes keep each column's
 * name, description and length. Columns extends the inherited table's columns, so the base column
 * constants stay reachable through it.
 */
using System;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.QualaRex.BusinessObjects.Definitions.Tables
{
    /// <summary>
    /// Revision numbers UDT
    /// </summary>
    [SboCertificationDocGenColumnDescr(typeof(TordeniaUserTableMasterDataV2Table.Columns))]
    public class TordeniaRevisionNumbersTable
    {
        public const String NAME = "TORDENIA_RENU_RS";
        public const String DESCR = "Revision Numbers";

        public const String ARCHIVE_NAME = "TORDENIA_AR_RENU_RS";

        /// <summary>
        /// The XML repeats NAME, DESCR and the column constants as literals, so changing one
        /// without the other leaves the two definitions out of step; its lengths of 50 match
        /// ItemCode.LENGTH and DiversionNumber.LENGTH.
        /// </summary>
        public const string TableDefXml = "<TableDefXml name=\"TORDENIA_RENU_RS\" objectName=\"TordeniaRevisionNumbers\" descr=\"Revision Numbers\" archivable=\"true\"><inherits>TordeniaUserTableMasterDataV2</inherits>" +
                "<columnDef name=\"PickListDocEntry\" type=\"INTEGER\" propertyName=\"PickListDocEntry\" descr=\"Pick List Doc. Entry\" />" +
                "<columnDef name=\"ItemCode\" type=\"NVARCHAR\" length=\"50\" propertyName=\"ItemCode\" descr=\"Item Code\" />" +
                "<columnDef name=\"DiversionNumber\" type=\"NVARCHAR\" length=\"50\" propertyName=\"DiversionNumber\" descr=\"Diversion Number\" />" +
                "</TableDefXml>";

        /// <summary>
        /// The same parent type named in the inherits element of the XML.
        /// </summary>
        public static Type InheritedType = typeof(TordeniaUserTableMasterDataV2Table);

        public class Columns : TordeniaUserTableMasterDataV2Table.Columns
        {
            public Columns()
                : base()
            {
            }

            /// <summary>
            /// Has no LENGTH, since the XML declares this column as INTEGER.
            /// </summary>
            public class PickListDocEntry
            {
                public const String NAME = "PickListDocEntry";
                public const String DESCR = "Pick List Doc. Entry";
            }

            public class ItemCode
            {
                public const String NAME = "ItemCode";
                public const String DESCR = "Item Code";
                public const Int32 LENGTH = 50;
            }

            public class DiversionNumber
            {
                public const String NAME = "DiversionNumber";
                public const String DESCR = "Diversion Number";
                public const Int32 LENGTH = 50;
            }
        }
    }
}
