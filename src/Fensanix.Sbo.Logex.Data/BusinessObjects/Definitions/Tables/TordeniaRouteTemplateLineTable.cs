/*
 * Defines the TORDENIA_RTTL route template line table, which, unlike the other tables here,
 * inherits nothing. It declares its own identity primary key, InternalKey, and has no
 * InheritedType field or column-description attribute. Each line ties a business partner, with an
 * optional ship-to address, to a route template through ParentCode, and Sequence orders the lines
 * within that template.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables {
	public class TordeniaRouteTemplateLineTable {
		public const string NAME = "TORDENIA_RTTL";
		public const string DESCR = "Lines of the route template";

		/// <summary>
		/// InternalKey is an identity column, so the database assigns it on insert. ParentCode,
		/// CardCode and Sequence are required, ShipToCode is the only nullable column, and Canceled
		/// defaults to N.
		/// </summary>
		public const string TableDefXml = @"<TableDefXml name=""TORDENIA_RTTL"" objectName=""TordeniaRouteTemplateLine"" descr=""Lines of the route template""><columnDef name=""InternalKey"" type=""INTEGER"" identity=""true"" primaryKey=""true"" propertyName=""InternalKey"" descr=""Unique key identifying the record"" /><columnDef name=""ParentCode"" type=""NVARCHAR"" length=""8"" propertyName=""ParentCode"" descr=""Reference to TORDENIA_RTTH.Code"" /><columnDef name=""Canceled"" type=""CHAR"" length=""1"" default=""N"" propertyName=""Canceled"" descr=""Specifies whether the record was canceled. N - Not canceled, Y - Canceled"" /><columnDef name=""CardCode"" type=""NVARCHAR"" length=""15"" propertyName=""CardCode"" descr=""Reference to OCRD.CardCode"" /><columnDef name=""Sequence"" type=""INTEGER"" propertyName=""Sequence"" descr=""Ordering sequence of this line within the route template"" /><columnDef name=""ShipToCode"" type=""NVARCHAR"" length=""50"" nullable=""true"" propertyName=""ShipToCode"" descr=""Reference to CRD1.Address"" /><foreignKey referencedTable=""TORDENIA_RTTH""><column from=""ParentCode"" to=""Code"" /></foreignKey></TableDefXml>";

		/// <summary>
		/// Columns here derives from nothing and none of its classes carries a LENGTH constant, so
		/// sizes such as CardCode's 15 come only from the XML.
		/// </summary>
		public class Columns {
			public class InternalKey {
				public const string NAME = "InternalKey";
				public const string DESCR = "Unique key identifying the record";
			}
			public class ParentCode {
				public const string NAME = "ParentCode";
				/// <summary>
				/// This is 8 long in the XML to match the TORDENIA_RTTH code.
				/// </summary>
				public const string DESCR = "Reference to TORDENIA_RTTH.Code";
			}
			public class Canceled {
				public const string NAME = "Canceled";
				public const string DESCR = "Specifies whether the record was canceled. N - Not canceled, Y - Canceled";
			}
			public class CardCode {
				public const string NAME = "CardCode";
				public const string DESCR = "Reference to OCRD.CardCode";
			}
			public class Sequence {
				public const string NAME = "Sequence";
				public const string DESCR = "Ordering sequence of this line within the route template";
			}
			public class ShipToCode {
				public const string NAME = "ShipToCode";
				public const string DESCR = "Reference to CRD1.Address";
			}
		}
	}
}
