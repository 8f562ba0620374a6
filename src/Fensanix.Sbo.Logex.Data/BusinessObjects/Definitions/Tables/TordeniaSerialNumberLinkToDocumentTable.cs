/*
 * Describes the TORDENIA_SELD table. Each row ties one serial number, by its TORDENIA_SENU key, to
 * a document given by type, entry and optional line, and carries a one-character link status. The
 * definition exists both as a TableDefXml string and as nested constant classes, and builds on the
 * TordeniaDataInternalKeyColumnsV2 column set.
 */
using System;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    [SboCertificationDocGenColumnDescr(typeof(TordeniaDataInternalKeyColumnsV2Table.Columns))]
    public class TordeniaSerialNumberLinkToDocumentTable
    {
        public const String NAME = "TORDENIA_SELD";
        public const String DESCR = "Tordenia serial number link to document";
        public const String ARCHIVE_NAME = "TORDENIA_AR_SELD";

        /// <summary>
        /// The first index serves lookups by document: its keys BaseType, BaseEntry and BaseLine
        /// find the serial links of a document or line, and its included columns let such a query
        /// read the link without going to the table. The second index, keyed by SerialKey then
        /// BaseType, finds the documents a serial number is linked to. Neither index is unique, so
        /// nothing in this definition stops the same serial from being linked to one document more
        /// than once. Canceled, UserSign, CreateDateTime, UpdateDateTime and Version are not
        /// declared here; they come from the inherited column set.
        /// </summary>
        public const String TableDefXml = @"<TableDefXml name=""TORDENIA_SELD"" objectName=""TordeniaSerialNumberLinkToDocument"" descr=""Tordenia serial number link to document"">" +
                                          @"<inherits>TordeniaDataInternalKeyColumnsV2</inherits>" +
                                          @"<columnDef name=""SerialKey"" type=""INTEGER"" propertyName=""SerialKey"" descr=""Serial number key"" />" +
                                          @"<columnDef name=""BaseType"" type=""NVARCHAR"" length=""20"" propertyName=""BaseType"" descr=""Base type"" />" +
                                          @"<columnDef name=""BaseEntry"" type=""INTEGER"" propertyName=""BaseEntry"" descr=""Base entry"" />" +
                                          @"<columnDef name=""BaseLine"" type=""INTEGER"" nullable=""true"" propertyName=""BaseLine"" descr=""Base line"" />" +
                                          @"<columnDef name=""LinkStatus"" type=""CHAR"" length=""1"" nullable=""true"" default=""N"" propertyName=""LinkStatus"" descr=""Link Status"" />" +
                                          @"<foreignKey referencedTable=""TORDENIA_SENU"" flags=""Default"">" +
                                          @"<column from=""SerialKey"" to=""InternalKey"" />" +
                                          @"</foreignKey>" +
                                          @"<index>" +
                                          @"<column name=""BaseType"" />" +
                                          @"<column name=""BaseEntry"" />" +
                                          @"<column name=""BaseLine"" />" +
                                          @"<includeColumn name=""InternalKey"" />" +
                                          @"<includeColumn name=""Canceled"" />" +
                                          @"<includeColumn name=""UserSign"" />" +
                                          @"<includeColumn name=""CreateDateTime"" />" +
                                          @"<includeColumn name=""UpdateDateTime"" />" +
                                          @"<includeColumn name=""Version"" />" +
                                          @"<includeColumn name=""SerialKey"" />" +
                                          @"<includeColumn name=""LinkStatus"" />" +
                                          @"</index>" +
                                          @"<index>" +
                                          @"<column name=""SerialKey"" />" +
                                          @"<column name=""BaseType"" />" +
                                          @"<includeColumn name=""InternalKey"" />" +
                                          @"<includeColumn name=""BaseEntry"" />" +
                                          @"<includeColumn name=""BaseLine"" />" +
                                          @"</index>" +
                                          @"</TableDefXml>";

        /// <summary>
        /// Must agree with the &lt;inherits&gt; element in the XML and with the base class of
        /// Columns below.
        /// </summary>
        public static Type InheritedType = typeof(TordeniaDataInternalKeyColumnsV2Table);

        public class Columns : TordeniaDataInternalKeyColumnsV2Table.Columns
        {
            /// <summary>
            /// Not nullable; it always carries the key of a TORDENIA_SENU row.
            /// </summary>
            public class SerialKey
            {
                public const String NAME = "SerialKey";
                public const String DESCR = "Serial number key";
            }

            /// <summary>
            /// BaseType and BaseEntry are required columns, while BaseLine is nullable, so a link
            /// can name a whole document without naming a line.
            /// </summary>
            public class BaseType
            {
                public const String NAME = "BaseType";
                public const String DESCR = "Base type";
                public const Int32 LENGTH = 20;
            }

            public class BaseEntry
            {
                public const String NAME = "BaseEntry";
                public const String DESCR = "Base entry";
            }

            public class BaseLine
            {
                public const String NAME = "BaseLine";
                public const String DESCR = "Base line";
            }

            /// <summary>
            /// Nullable but defaulting to "N"; LENGTH and DEFAULT_VALUE repeat length="1" and
            /// default="N" from the XML.
            /// </summary>
            public class LinkStatus
            {
                public const String NAME = "LinkStatus";
                public const String DESCR = "Link Status";
                public const Int32 LENGTH = 1;
                public const String DEFAULT_VALUE = "N";
            }
        }
    }
}
