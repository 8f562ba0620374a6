/*
 * Defines the TORDENIA_RPTY report types table as an XML string plus name and description
 * constants; it inherits the master-data base table's columns and adds only Locked.
 */
using System;
using BasicTable = Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables.TordeniaUserTableMasterDataV1Table;
using Fensanix.Foundation.Data.Sbo.Attributes;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables {
	[SboCertificationDocGenColumnDescrAttribute(typeof(BasicTable.Columns))]
	public class TordeniaReportTypeTable {
		public const string NAME = "TORDENIA_RPTY";
		public const string DESCR = "Report types";

		/// <summary>
		/// Report types add only Locked to the inherited master-data columns. Their codes are what
		/// TORDENIA_RPRT.ReportTypeCode points to.
		/// </summary>
		public const string TableDefXml = @"<TableDefXml name=""TORDENIA_RPTY"" objectName=""TordeniaReportType"" descr=""Report types""><inherits>TordeniaUserTableMasterDataV1</inherits><columnDef name=""Locked"" type=""CHAR"" length=""1"" propertyName=""Locked"" descr=""Not used anymore."" /></TableDefXml>";

		public static Type InheritedType = typeof(BasicTable);
		public class Columns : BasicTable.Columns {
			public class Locked {
				/// <summary>
				/// Locked is CHAR of length 1 in TableDefXml, but this class carries no LENGTH
				/// constant, so code that needs its size must take it from the XML.
				/// </summary>
				public const string NAME = "Locked";
				public const string DESCR = "Not used anymore.";
			}
		}
	}
}
