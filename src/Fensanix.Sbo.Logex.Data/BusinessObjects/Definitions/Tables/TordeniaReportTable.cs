/*
 * Defines the TORDENIA_RPRT report list table twice: once as the TableDefXml string, and once as
 * nested constant classes that give code each added column's name, description and length. The XML
 * inherits the internal-key columns of the base table. It adds foreign keys from PageSizeCode to
 * TORDENIA_PGSZ.Code and from ReportTypeCode to TORDENIA_RPTY.Code, so a report row needs an
 * existing page size code and an existing report type code. The constants repeat values that also
 * appear in the XML, so a change to one has to be made in the other as well.
 */
using System;
using BasicTable = Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables.TordeniaDataInternalKeyColumnsV1Table;
using Fensanix.Foundation.Data.Sbo.Attributes;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables {
	[SboCertificationDocGenColumnDescrAttribute(typeof(BasicTable.Columns))]
	public class TordeniaReportTable {
		public const string NAME = "TORDENIA_RPRT";
		public const string DESCR = "List of reports";

		/// <summary>
		/// Name, PageSizeCode, Orientation, ReportTypeCode and ReportFormat are declared without
		/// nullable, unlike Path and the three print settings, so those five need a value on
		/// insert. ReportFormat takes U from its default when none is given.
		/// </summary>
		public const string TableDefXml = @"<TableDefXml name=""TORDENIA_RPRT"" objectName=""TordeniaReport"" descr=""List of reports""><inherits>TordeniaDataInternalKeyColumnsV1</inherits><columnDef name=""Name"" type=""NVARCHAR"" length=""100"" propertyName=""Name"" descr=""The unique name of the report"" /><columnDef name=""Path"" type=""NVARCHAR"" length=""100"" nullable=""true"" propertyName=""Path"" descr=""The path to the report"" /><columnDef name=""PageSizeCode"" type=""NVARCHAR"" length=""8"" propertyName=""PageSizeCode"" descr=""The page size. Reference to TORDENIA_PGSZ.Code"" /><columnDef name=""Orientation"" type=""CHAR"" length=""1"" propertyName=""Orientation"" descr=""The orientation of the report. P - Portrait. L - Landscape"" /><columnDef name=""ReportTypeCode"" type=""NVARCHAR"" length=""8"" propertyName=""ReportTypeCode"" descr=""The report type. Reference to TORDENIA_RPTY.Code"" /><columnDef name=""ReportFormat"" type=""CHAR"" length=""1"" default=""U"" propertyName=""ReportFormat"" descr=""The report format. C - Crystal report. S - Coresuite. U - Unknown"" /><columnDef name=""FormType"" type=""NVARCHAR"" length=""50"" nullable=""true"" propertyName=""FormType"" descr=""Form type"" /><columnDef name=""PrintDef"" type=""NVARCHAR"" length=""50"" nullable=""true"" propertyName=""PrintDef"" descr=""Print Definition"" /><columnDef name=""LayoutID"" type=""NVARCHAR"" length=""50"" nullable=""true"" propertyName=""LayoutID"" descr=""Layout ID"" /><foreignKey referencedTable=""TORDENIA_PGSZ"" flags=""Default""><column from=""PageSizeCode"" to=""Code"" /></foreignKey><foreignKey referencedTable=""TORDENIA_RPTY"" flags=""Default""><column from=""ReportTypeCode"" to=""Code"" /></foreignKey></TableDefXml>";

		/// <summary>
		/// Names the same base table as the inherits element of TableDefXml; it is a writable
		/// static field, not a constant.
		/// </summary>
		public static Type InheritedType = typeof(BasicTable);

		/// <summary>
		/// Deriving from the base Columns class makes the inherited column classes reachable
		/// through TordeniaReportTable.Columns alongside the added ones below.
		/// </summary>
		public class Columns : BasicTable.Columns {

			public class Name {
				public const string NAME = "Name";
				public const string DESCR = "The unique name of the report";
				public const int LENGTH = 100;
			}
			public class Path {
				public const string NAME = "Path";
				public const string DESCR = "The path to the report";
				public const int LENGTH = 100;
			}
			public class PageSizeCode {
				public const string NAME = "PageSizeCode";
				public const string DESCR = "The page size. Reference to TORDENIA_PGSZ.Code";
				/// <summary>
				/// This is 8 because it holds a TORDENIA_PGSZ code and has to match the length of that
				/// key.
				/// </summary>
				public const int LENGTH = 8;
			}
			public class Orientation {
				public const string NAME = "Orientation";
				public const string DESCR = "The orientation of the report. P - Portrait. L - Landscape";
				/// <summary>
				/// A single character, so a value such as P or L fits but a longer word does not.
				/// </summary>
				public const int LENGTH = 1;
			}
			public class ReportTypeCode {
				public const string NAME = "ReportTypeCode";
				public const string DESCR = "The report type. Reference to TORDENIA_RPTY.Code";
				/// <summary>
				/// This is 8 because it has to match the TORDENIA_RPTY code it references.
				/// </summary>
				public const int LENGTH = 8;
			}
			public class ReportFormat {
				public const string NAME = "ReportFormat";
				public const string DESCR = "The report format. C - Crystal report. S - Coresuite. U - Unknown";
				public const int LENGTH = 1;
				public const string DEFAULT_VALUE = "U";
			}
			public class FormType {
				public const string NAME = "FormType";
				public const string DESCR = "Form type";
				public const int LENGTH = 50;
			}
			public class PrintDef {
				public const string NAME = "PrintDef";
				public const string DESCR = "Print Definition";
				public const int LENGTH = 50;
			}
			public class LayoutID {
				public const string NAME = "LayoutID";
				public const string DESCR = "Layout ID";
				public const int LENGTH = 50;
			}
		}
	}
}
