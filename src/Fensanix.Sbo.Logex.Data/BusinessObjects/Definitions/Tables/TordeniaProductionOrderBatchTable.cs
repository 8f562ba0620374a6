/*
 * Defines the TORDENIA_POBA table of production order batches on the V2 internal key base. Each
 * row holds a DocEntry, a sequence number, a nullable planned quantity and a one-letter weighing
 * status that defaults to P. The constants repeat the XML so other code can name the table and its
 * columns without parsing the XML.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;
using System;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    /// <summary>
    /// This table uses the V2 base. The attribute, InheritedType, the Columns base and the XML
    /// inherits element must all stay on V2 together.
    /// </summary>
    [SboCertificationDocGenColumnDescr(typeof(TordeniaDataInternalKeyColumnsV2Table.Columns))]
    public class TordeniaProductionOrderBatchTable
    {
        public const string NAME = "TORDENIA_POBA";
        public const string DESCR = "Production Order Batches (TORDENIA)";
        /// <summary>
        /// DocEntry and SeqNr share one composite index that is not declared unique, and the XML
        /// declares no foreign key from DocEntry to OWOR.
        /// </summary>
        public const string TableDefXml =
@"<TableDefXml name=""TORDENIA_POBA"" objectName=""TordeniaProductionOrderBatch"" descr=""Production Order Batches (TORDENIA)"">
    <inherits>TordeniaDataInternalKeyColumnsV2</inherits>
    <columnDef name=""DocEntry"" type=""INTEGER"" propertyName=""DocEntry"" descr=""Reference to OWOR.DocEntry"" />
    <columnDef name=""SeqNr"" type=""INTEGER"" propertyName=""SeqNr"" descr=""The production order batch seq nr"" />
    <columnDef name=""PlannedQty"" type=""DECIMAL"" precision=""19"" scale=""6"" nullable=""true"" propertyName=""PlannedQty"" descr=""Planned qty"" />
    <columnDef name=""WeighingStatus"" type=""CHAR"" length=""1"" default=""P"" propertyName=""WeighingStatus"" descr=""Weighing status"" />
    <index><column name=""DocEntry"" /><column name=""SeqNr"" /></index>
</TableDefXml>";

        static public Type InheritedType = typeof(TordeniaDataInternalKeyColumnsV2Table);

        public class Columns : TordeniaDataInternalKeyColumnsV2Table.Columns
        {
            public class DocEntry
            {
                public const string NAME = "DocEntry";
                public const string DESCR = "Reference to OWOR.DocEntry";
            }

            public class SeqNr
            {
                public const string NAME = "SeqNr";
                public const string DESCR = "The production order batch seq nr";
            }

            public class PlannedQty
            {
                /// <summary>
                /// DECIMAL(19,6) and nullable in the XML, so a batch may have no planned quantity.
                /// </summary>
                public const string NAME = "PlannedQty";
                public const string DESCR = "Planned qty";
            }

            public class WeighingStatus
            {
                public const string NAME = "WeighingStatus";
                public const string DESCR = "Weighing status";
                public const int LENGTH = 1;
                /// <summary>
                /// The text P matches the XML default; the XML lists no other weighing status
                /// values.
                /// </summary>
                public const string DEFAULT_VALUE = "P";
            }
        }
    }
}
