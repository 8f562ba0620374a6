/*
 * Defines the TORDENIA_RTTH route template table, whose inherited master-data Code is the key that
 * route headers and template lines reference. It adds a usual weekday and a required standard
 * loading dock, with a foreign key from that dock to TORDENIA_OSEL.Code.
 */
using System;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Table = Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables.TordeniaUserTableMasterDataV1Table;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables {
	[SboCertificationDocGenColumnDescrAttribute(typeof(Table.Columns))]
	public class TordeniaRouteTemplateTable {
		public const string NAME = "TORDENIA_RTTH";
		public const string DESCR = "List of route templates";

		public const string TableDefXml = @"<TableDefXml name=""TORDENIA_RTTH"" objectName=""TordeniaRouteTemplate"" descr=""List of route templates""><inherits>TordeniaUserTableMasterDataV1</inherits><columnDef name=""WeekDay"" type=""SMALLINT"" nullable=""true"" propertyName=""Weekday"" descr=""The day in the week this route is normally done. 1 - Sunday, 2 - Monday, ..."" /><columnDef name=""StandardLoadingDock"" type=""NVARCHAR"" length=""50"" propertyName=""StandardLoadingDock"" descr=""The default loading dock for this route. Reference to TORDENIA_OSDO.Code"" /><foreignKey referencedTable=""TORDENIA_OSEL""><column from=""StandardLoadingDock"" to=""Code"" /></foreignKey></TableDefXml>";

		public static Type InheritedType = typeof(Table);

		public class Columns : Table.Columns {
			/// <summary>
			/// The database column is WeekDay while the class and propertyName are Weekday, so SQL
			/// must use NAME rather than the class name. It is a nullable SMALLINT, with 1 for
			/// Sunday.
			/// </summary>
			public class Weekday {
				public const string NAME = "WeekDay";
				public const string DESCR = "The day in the week this route is normally done. 1 - Sunday, 2 - Monday, ...";
			}
			public class StandardLoadingDock {
				public const string NAME = "StandardLoadingDock";
				public const string DESCR = "The default loading dock for this route. Reference to TORDENIA_OSDO.Code";
				public const int LENGTH = 50;
			}
		}
	}
}
