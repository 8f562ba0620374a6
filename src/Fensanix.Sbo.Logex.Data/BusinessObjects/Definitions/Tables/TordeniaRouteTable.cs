/*
 * Defines the TORDENIA_RTHE route header table as a TableDefXml string and nested column
 * constants. The header inherits the document base table, which supplies the DocEntry that
 * TORDENIA_RTLI lines point back to. Three foreign keys tie a route to other tables: TemplateCode
 * to TORDENIA_RTTH.Code, LoadingDock to TORDENIA_OSEL.Code and ReasonCodeNotFullShipping to
 * TORDENIA_REAS.Code. Like its lines, the header is archivable under ARCHIVE_NAME.
 */
using System;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Table = Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables.TordeniaDocumentTable;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables {
	[SboCertificationDocGenColumnDescrAttribute(typeof(Table.Columns))]
	public class TordeniaRouteTable {
		public const string NAME = "TORDENIA_RTHE";
		public const string DESCR = "List of routes";
		public const string ARCHIVE_NAME = "TORDENIA_AR_RTHE";

		/// <summary>
		/// LoadingDock, DocStatus, RouteStatus and IsPOD are declared without nullable. DocStatus,
		/// RouteStatus and IsPOD fall back to their defaults, but LoadingDock has no default, so
		/// every route must be given an existing dock code. TemplateCode and the reason columns are
		/// nullable, so a route can stand without a template and without a reason for partial
		/// shipping.
		/// </summary>
		public const string TableDefXml = @"<TableDefXml name=""TORDENIA_RTHE"" objectName=""TordeniaRoute"" descr=""List of routes"" archivable=""true""><inherits>TordeniaDocument</inherits><columnDef name=""ObjType"" type=""NVARCHAR"" length=""20"" nullable=""true"" propertyName=""ObjType"" descr=""The type of this document. For Fensanix documents this is the table name where the header is stored. For SAP documents this is the object type (BoObjectTypes)"" /><columnDef name=""DocStatus"" type=""CHAR"" length=""1"" default=""O"" propertyName=""DocStatus"" descr=""The document status. O - Open, C - Closed"" /><columnDef name=""RouteDate"" type=""TIMESTAMP"" nullable=""true"" propertyName=""RouteDate"" descr=""Date of route execution."" /><columnDef name=""TemplateCode"" type=""NVARCHAR"" length=""8"" nullable=""true"" propertyName=""TemplateCode"" descr=""The template this route is based on. Reference to TORDENIA_RTTH.Code."" /><columnDef name=""LoadingDock"" type=""NVARCHAR"" length=""50"" propertyName=""LoadingDock"" descr=""The dock where the route must be shipped. Reference to TORDENIA_OSDO.Code."" /><columnDef name=""Description"" type=""NVARCHAR"" length=""100"" nullable=""true"" propertyName=""Description"" descr=""The description that is given to the route."" /><columnDef name=""ReasonCodeNotFullShipping"" type=""NVARCHAR"" length=""8"" nullable=""true"" propertyName=""ReasonCodeNotFullShipping"" descr=""Reason code that is filled in if the complete route is not shipped. Reference to TORDENIA_REAS.Code."" /><columnDef name=""ReasonFreeTextNotFullShipping"" type=""NVARCHAR"" length=""254"" nullable=""true"" propertyName=""ReasonFreeTextNotFullShipping"" descr=""Reason free text that is filled in if the complete route is not shipped."" /><columnDef name=""RouteStatus"" type=""CHAR"" length=""1"" default=""N"" propertyName=""RouteStatus"" descr=""O - Open, R - Released, P - POD Pending, C - Closed"" /><columnDef name=""IsPOD"" type=""CHAR"" length=""1"" default=""N"" propertyName=""IsPOD"" descr=""Y - This route is for POD. N - This route is NOT for POD."" /><foreignKey referencedTable=""TORDENIA_RTTH"" flags=""Default""><column from=""TemplateCode"" to=""Code"" /></foreignKey><foreignKey referencedTable=""TORDENIA_OSEL"" flags=""Default""><column from=""LoadingDock"" to=""Code"" /></foreignKey><foreignKey referencedTable=""TORDENIA_REAS"" flags=""Default""><column from=""ReasonCodeNotFullShipping"" to=""Code"" /></foreignKey></TableDefXml>";

		/// <summary>
		/// Names the same base table as the inherits element of TableDefXml.
		/// </summary>
		public static Type InheritedType = typeof(Table);

		public class Columns : Table.Columns {
			/// <summary>
			/// Length 20 has to hold either a table name or an object type, according to the
			/// description.
			/// </summary>
			public class ObjType {
				public const string NAME = "ObjType";
				public const string DESCR = "The type of this document. For Fensanix documents this is the table name where the header is stored. For SAP documents this is the object type (BoObjectTypes)";
				public const int LENGTH = 20;
			}
			/// <summary>
			/// DEFAULT_VALUE O matches default="O" in the XML, so a new route document starts open.
			/// </summary>
			public class DocStatus {
				public const string NAME = "DocStatus";
				public const string DESCR = "The document status. O - Open, C - Closed";
				public const int LENGTH = 1;
				public const string DEFAULT_VALUE = "O";
			}
			/// <summary>
			/// TIMESTAMP in the XML, so it has no LENGTH constant.
			/// </summary>
			public class RouteDate {
				public const string NAME = "RouteDate";
				public const string DESCR = "Date of route execution.";
			}
			public class TemplateCode {
				public const string NAME = "TemplateCode";
				public const string DESCR = "The template this route is based on. Reference to TORDENIA_RTTH.Code.";
				/// <summary>
				/// This is 8 because it has to match the TORDENIA_RTTH code it references.
				/// </summary>
				public const int LENGTH = 8;
			}
			/// <summary>
			/// Length 50 equals StandardLoadingDock on TORDENIA_RTTH, and both columns carry a
			/// foreign key to TORDENIA_OSEL.Code, so a template's default dock fits this column
			/// unchanged.
			/// </summary>
			public class LoadingDock {
				public const string NAME = "LoadingDock";
				public const string DESCR = "The dock where the route must be shipped. Reference to TORDENIA_OSDO.Code.";
				public const int LENGTH = 50;
			}
			public class Description {
				public const string NAME = "Description";
				public const string DESCR = "The description that is given to the route.";
				public const int LENGTH = 100;
			}
			public class ReasonCodeNotFullShipping {
				public const string NAME = "ReasonCodeNotFullShipping";
				public const string DESCR = "Reason code that is filled in if the complete route is not shipped. Reference to TORDENIA_REAS.Code.";
				/// <summary>
				/// This is 8 because it has to match the TORDENIA_REAS code it references.
				/// </summary>
				public const int LENGTH = 8;
			}
			/// <summary>
			/// Free text that sits beside the coded reason; both are nullable and separate, so
			/// either may be filled without the other.
			/// </summary>
			public class ReasonFreeTextNotFullShipping {
				public const string NAME = "ReasonFreeTextNotFullShipping";
				public const string DESCR = "Reason free text that is filled in if the complete route is not shipped.";
				public const int LENGTH = 254;
			}
			/// <summary>
			/// DEFAULT_VALUE N repeats default="N" in the XML, so a new route gets N unless a
			/// status is set.
			/// </summary>
			public class RouteStatus {
				public const string NAME = "RouteStatus";
				public const string DESCR = "O - Open, R - Released, P - POD Pending, C - Closed";
				public const int LENGTH = 1;
				public const string DEFAULT_VALUE = "N";
			}
			/// <summary>
			/// Takes Y or N, with N applied by the database default when no value is given.
			/// </summary>
			public class IsPOD {
				public const string NAME = "IsPOD";
				public const string DESCR = "Y - This route is for POD. N - This route is NOT for POD.";
				public const int LENGTH = 1;
				public const string DEFAULT_VALUE = "N";
			}
		}
	}
}
