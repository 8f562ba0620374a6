/*
 * Declares the schema of the move header table TORDENIA_MVHE, archived under TORDENIA_AR_MVHE.
 * TableDefXml inherits the TordeniaDocument columns and adds only ObjType and DocStatus, with the
 * same type, length, default and description they have in TordeniaMoveOrderTable. The Columns
 * classes repeat those values as constants, and InheritedType names the base definition by its
 * table class.
 */
using System;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    /// <summary>
    /// Documents the inherited header columns of TordeniaDocument.
    /// </summary>
    [SboCertificationDocGenColumnDescr(typeof(TordeniaDocumentTable.Columns))]
    public class TordeniaMoveTable
    {
        public const string NAME = "TORDENIA_MVHE";
        public const string DESCR = "List of moves. A move is a Fensanix document.";

        public const string ARCHIVE_NAME = "TORDENIA_AR_MVHE";

        /// <summary>
        /// Adds only ObjType and DocStatus on top of TordeniaDocument.
        /// </summary>
        public const string TableDefXml = @"<TableDefXml name=""TORDENIA_MVHE"" objectName=""TordeniaMove"" descr=""List of moves. A move is a Fensanix document."" archivable=""true"">
        <inherits>TordeniaDocument</inherits>
       
         <columnDef name=""ObjType"" type=""NVARCHAR"" length=""20"" nullable=""true"" propertyName=""ObjType"" descr=""The type of this document. For Fensanix documents this is the table name where the header is stored. For SAP documents this is the object type (BoObjectTypes)"" />

         <columnDef name=""DocStatus"" type=""CHAR"" length=""1"" default=""O"" propertyName=""DocStatus"" descr=""The document status. O - Open, C - Closed""/>

        </TableDefXml>";

        /// <summary>
        /// Code-side counterpart of the inherits element TordeniaDocument.
        /// </summary>
        public static Type InheritedType = typeof(TordeniaDocumentTable);

        /// <summary>
        /// ObjType and DocStatus are the only classes here; every other header column comes through
        /// the base Columns.
        /// </summary>
        public class Columns : TordeniaDocumentTable.Columns
        {
            public class ObjType
            {
                public const string NAME = "ObjType";
                public const string DESCR = "The type of this document. For Fensanix documents this is the table name where the header is stored. For SAP documents this is the object type (BoObjectTypes)";
                public const int LENGTH = 20;
            }

            /// <summary>
            /// Defaults to O, the same text as the XML default attribute, so a new move starts
            /// open.
            /// </summary>
            public class DocStatus
            {
                public const string NAME = "DocStatus";
                public const string DESCR = "The document status. O - Open, C - Closed";
                public const int LENGTH = 1;
                public const string DEFAULT_VALUE = "O";
            }
        }
    }
}
