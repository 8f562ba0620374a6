/*
 * Describes the TORDENIA_SSHH header table of a sales shipping, both as a TableDefXml string and
 * as nested constant classes that repeat each column's name, description and length. It extends
 * the TordeniaDocument2 column set with a status, the business partner code, and optional
 * transport details: license plate, driver, trailer and track number.
 */
using System;
using Fensanix.Foundation.Data.Sbo;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    /// <summary>
    /// Points at TordeniaDocument2Table.Columns, the same base that the Columns class below derives
    /// from.
    /// </summary>
    [SboCertificationDocGenColumnDescr(typeof(TordeniaDocument2Table.Columns))]
    public class TordeniaSalesShippingTable
    {
        /// <summary>
        /// Lines in TORDENIA_SSHL reference this table's DocEntry.
        /// </summary>
        public const String NAME = "TORDENIA_SSHH";
        public const String DESCR = "Fensanix Sales Shipping (header)";
        /// <summary>
        /// Archive table name, matching archivable="true" in the XML.
        /// </summary>
        public const String ARCHIVE_NAME = "TORDENIA_AR_SSHH";

        /// <summary>
        /// DocStatus and CardCode lack the nullable="true" that all four transport columns have.
        /// DocStatus defaults to "O", and CardCode is limited to 15 characters. Unlike the line
        /// table, this definition declares no foreign key or index.
        /// </summary>
        public const String TableDefXml = @"<TableDefXml name=""TORDENIA_SSHH"" objectName=""TordeniaSalesShipping"" descr=""Fensanix Sales Shipping (header)"" archivable=""true"">" +
                                          @"<inherits>TordeniaDocument2</inherits>" +
                                          @"<columnDef name=""DocStatus"" type=""CHAR"" length=""1"" default=""O"" propertyName=""DocStatus"" descr=""The document status. O - Open, C - Closed"" />" +
                                          @"<columnDef name=""CardCode"" type=""NVARCHAR"" length=""15"" propertyName=""CardCode"" descr=""The business partner for who the delivery is. Reference to OCRD.CardCode"" />" +
                                          @"<columnDef name=""U_TORDENIA_LIPL"" type=""NVARCHAR"" length=""20"" nullable=""true"" propertyName=""LicensePlate"" descr=""The license plate"" />" +
                                          @"<columnDef name=""U_TORDENIA_DRNA"" type=""NVARCHAR"" length=""100"" nullable=""true"" propertyName=""DriverName"" descr=""The name of the driver"" />" +
                                          @"<columnDef name=""U_TORDENIA_TRNR"" type=""NVARCHAR"" length=""100"" nullable=""true"" propertyName=""TrailerNumber"" descr=""The trailer number"" />" +
                                          @"<columnDef name=""TrackNo"" type=""NVARCHAR"" length=""100"" nullable=""true"" propertyName=""TrackNo"" descr=""The TrackNumber"" />" +
                                          @"</TableDefXml>";
        
        /// <summary>
        /// Columns of TordeniaDocument2 are inherited, so DocEntry is declared there, not here.
        /// </summary>
        public static Type InheritedType = typeof(TordeniaDocument2Table);

        /// <summary>
        /// Inherits the column classes of TordeniaDocument2Table.Columns and adds one class for
        /// each column defined in the XML, each carrying the same length as the XML.
        /// </summary>
        public class Columns : TordeniaDocument2Table.Columns
        {
            public class DocStatus
            {
                public const String NAME = "DocStatus";
                public const String DESCR = "The document status. O - Open, C - Closed";
                public const Int32 LENGTH = 1;
                public const String DEFAULT_VALUE = "O";
            }

            public class CardCode
            {
                public const String NAME = "CardCode";
                public const String DESCR = "The business partner for who the delivery is. Reference to OCRD.CardCode";
                public const Int32 LENGTH = 15;
            }

            /// <summary>
            /// LicensePlate, DriverName and TrailerNumber are named after their properties, while
            /// NAME holds the U_TORDENIA_ database column, so queries must use NAME.
            /// </summary>
            public class LicensePlate
            {
                public const String NAME = "U_TORDENIA_LIPL";
                public const String DESCR = "The license plate";
                public const Int32 LENGTH = 20;
            }

            public class DriverName
            {
                public const String NAME = "U_TORDENIA_DRNA";
                public const String DESCR = "The name of the driver";
                public const Int32 LENGTH = 100;
            }

            public class TrailerNumber
            {
                public const String NAME = "U_TORDENIA_TRNR";
                public const String DESCR = "The trailer number";
                public const Int32 LENGTH = 100;
            }

            /// <summary>
            /// TrackNo uses the same name for the column and the property, unlike the three classes
            /// above.
            /// </summary>
            public class TrackNo
            {
                public const String NAME = "TrackNo";
                public const String DESCR = "The TrackNumber";
                public const Int32 LENGTH = 100;
            }
        }
    }
}
