/*
 * Defines the TORDENIA_PRRP table, which pairs a report with an event type. For each pair it
 * states how many copies to print, an optional filter with a parameter, and whether to ask about
 * reprinting and printer choice. It follows the same pattern as the other table definitions:
 * names, an XML definition, the inherited base type and a Columns class with one class per column.
 * The XML has no archivable attribute and the class has no ARCHIVE_NAME constant.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;
using System;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    [SboCertificationDocGenColumnDescr(typeof(TordeniaDataInternalKeyColumnsV1Table.Columns))]
    public class TordeniaPrintReportEventTable
    {
        public const string NAME = "TORDENIA_PRRP";
        public const string DESCR = "List of reports that must be printed for a certain event.";

        /// <summary>
        /// The single foreign key, to TORDENIA_RPRT.InternalKey, carries no flags attribute. The
        /// keys in TORDENIA_PIOP and TORDENIA_PLHE all set flags="Default".
        /// </summary>
        public const string TableDefXml =
@"<TableDefXml name=""TORDENIA_PRRP"" objectName=""TordeniaPrintReportEvent"" descr=""List of reports that must be printed for a certain event."">
    <inherits>TordeniaDataInternalKeyColumnsV1</inherits>
    <columnDef name=""ReportKey"" type=""INTEGER"" propertyName=""ReportKey"" descr=""The report. Reference to TORDENIA_RPRT.InternalKey"" />
    <columnDef name=""EventTypeKey"" type=""INTEGER"" propertyName=""EventTypeKey"" descr=""The event."" />    
    <columnDef name=""NumberOfCopies"" type=""INTEGER"" propertyName=""NumberOfCopies"" descr=""The number of times the report has to be printed"" />
    <columnDef name=""FilterCode"" type=""NVARCHAR"" length=""8"" nullable=""true"" propertyName=""FilterCode"" descr=""The filter that checks if the reports has to be printed. Reference to TORDENIA_EXTE.Code"" />
    <columnDef name=""FilterParamValue"" type=""NVARCHAR"" length=""4000"" nullable=""true"" propertyName=""FilterParamValue"" descr=""A parameter value that can be filled for the selected filter."" />
    <columnDef name=""AskReprint"" type=""NVARCHAR"" length=""1"" default=""Y"" propertyName=""AskReprint"" descr=""Determines if the report will be asked to reprint.""/>
    <columnDef name=""AskChoosePrinter""  type=""NVARCHAR"" length=""1"" default=""N"" propertyName=""AskChoosePrinter"" descr=""Determines if the operator will be asked choose printer by a print event""/>
    <foreignKey referencedTable=""TORDENIA_RPRT""><column from=""ReportKey"" to=""InternalKey"" /></foreignKey>
</TableDefXml>";

        static public Type InheritedType = typeof(TordeniaDataInternalKeyColumnsV1Table);

        public class Columns : TordeniaDataInternalKeyColumnsV1Table.Columns
        {
            public class ReportKey
            {
                public const string NAME = "ReportKey";
                public const string DESCR = "The report. Reference to TORDENIA_RPRT.InternalKey";
            }

            /// <summary>
            /// A required INTEGER without any foreign key, so the event is identified by number
            /// alone.
            /// </summary>
            public class EventTypeKey
            {
                public const string NAME = "EventTypeKey";
                public const string DESCR = "The event.";
            }

            /// <summary>
            /// Required and without a default, so each row must state its copy count. The XML sets
            /// no lower bound, so zero or negative counts are not excluded here.
            /// </summary>
            public class NumberOfCopies
            {
                public const string NAME = "NumberOfCopies";
                public const string DESCR = "The number of times the report has to be printed";
            }

            /// <summary>
            /// Up to 8 characters and nullable, with no foreign key for the TORDENIA_EXTE reference
            /// in DESCR. The class has no LENGTH constant, so the length lives only in the XML.
            /// </summary>
            public class FilterCode
            {
                public const string NAME = "FilterCode";
                public const string DESCR = "The filter that checks if the reports has to be printed. Reference to TORDENIA_EXTE.Code";
            }

            /// <summary>
            /// Holds up to 4000 characters in the XML. Per DESCR it serves the selected filter, but
            /// nothing in the definition requires FilterCode to be set when this column is filled.
            /// </summary>
            public class FilterParamValue
            {
                public const string NAME = "FilterParamValue";
                public const string DESCR = "A parameter value that can be filled for the selected filter.";
            }

            /// <summary>
            /// The flags are NVARCHAR(1), unlike the CHAR(1) flags of TORDENIA_PLHE. AskReprint defaults
            /// to Y and AskChoosePrinter to N, and the classes carry no DEFAULT_VALUE constants for
            /// them.
            /// </summary>
            public class AskReprint
            {
                public const string NAME = "AskReprint";
                public const string DESCR = "Determines if the report will be asked to reprint.";
            }

			public class AskChoosePrinter
            {
                public const string NAME = "AskChoosePrinter";
                public const string DESCR = "Determines if the operator will be asked choose printer by a print event";
            }
        }
    }
}
