/*
 * Defines the TORDENIA_RTLI route line table as a TableDefXml string and as nested constants for
 * each added column. Lines inherit the document-line base table and belong to a route header
 * through a foreign key from DocEntry to TORDENIA_RTHE.DocEntry. A unique index on DocEntry and
 * LineNum stops two lines of one route from sharing a line number. BaseType, BaseEntry and
 * BaseLine together point at a line of another document. The table is marked archivable, and
 * ARCHIVE_NAME gives the name of its archive table. Quantities are held in a primary Uom and,
 * optionally, in a second one.
 */
using System;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Table = Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables.TordeniaDocumentLineTable;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables {

	[SboCertificationDocGenColumnDescrAttribute(typeof(Table.Columns))]
	public class TordeniaRouteLineTable {
		public const string NAME = "TORDENIA_RTLI";
		public const string DESCR = "Lines of the route";
		/// <summary>
		/// Pairs with archivable="true" in TableDefXml; TordeniaRouteTable carries the matching
		/// archive name for the header.
		/// </summary>
		public const string ARCHIVE_NAME = "TORDENIA_AR_RTLI";

		/// <summary>
		/// DocEntry and LineNum are not declared among the columnDef elements here, so the foreign
		/// key and the unique index rely on the inherited document-line columns for them. Version
		/// and Sequence are the only added columns without nullable, so they are the added columns
		/// that must be filled on insert.
		/// </summary>
		public const string TableDefXml = @"<TableDefXml name=""TORDENIA_RTLI"" objectName=""TordeniaRouteLine"" descr=""Lines of the route"" archivable=""true""><inherits>TordeniaDocumentLine</inherits><columnDef name=""BaseType"" type=""NVARCHAR"" length=""20"" nullable=""true"" propertyName=""BaseType"" descr=""The type of the document this line is linking to."" /><columnDef name=""BaseEntry"" type=""INTEGER"" nullable=""true"" propertyName=""BaseEntry"" descr=""The docentry of the document this line is linking to."" /><columnDef name=""BaseLine"" type=""INTEGER"" nullable=""true"" propertyName=""BaseLine"" descr=""The linenum of the document line this line is linking to."" /><columnDef name=""LineStatus"" type=""CHAR"" length=""1"" nullable=""true"" default=""O"" propertyName=""LineStatus"" descr=""Status of the line: O - Open, C - Closed"" /><columnDef name=""ItemCode"" type=""NVARCHAR"" length=""50"" nullable=""true"" propertyName=""ItemCode"" descr=""The item code. Reference to OITM.ItemCode"" /><columnDef name=""Dscription"" type=""NVARCHAR"" length=""200"" nullable=""true"" propertyName=""Dscription"" descr=""The description of the item involved"" /><columnDef name=""OpenQty"" type=""DECIMAL"" precision=""19"" scale=""6"" nullable=""true"" propertyName=""OpenQty"" descr=""The quantity that is still open on the line"" /><columnDef name=""Quantity"" type=""DECIMAL"" precision=""19"" scale=""6"" nullable=""true"" propertyName=""Quantity"" descr=""Quantity of items measured in Uom"" /><columnDef name=""Uom"" type=""NVARCHAR"" length=""20"" nullable=""true"" propertyName=""Uom"" descr=""Unit-of-measurement for this entry"" /><columnDef name=""QuantityPerUom"" type=""DECIMAL"" precision=""19"" scale=""6"" nullable=""true"" propertyName=""QuantityPerUom"" descr=""Quantity of items per Uom"" /><columnDef name=""Version"" type=""INTEGER"" propertyName=""Version"" descr=""Version of the record, increased on update"" /><columnDef name=""Sequence"" type=""INTEGER"" propertyName=""Sequence"" descr=""Ordering sequence of this line within the route document"" /><columnDef name=""QuantityUom2"" type=""DECIMAL"" precision=""19"" scale=""6"" nullable=""true"" propertyName=""QuantityUom2"" descr=""Quantity of items measured in Uom2"" /><columnDef name=""Uom2"" type=""NVARCHAR"" length=""20"" nullable=""true"" propertyName=""Uom2"" descr=""The secondary unit-of-measurement"" /><columnDef name=""OpenQtyUom2"" type=""DECIMAL"" precision=""19"" scale=""6"" nullable=""true"" propertyName=""OpenQtyUom2"" descr=""The quantity that is still open on the line for the second UOM."" /><foreignKey referencedTable=""TORDENIA_RTHE"" flags=""Default""><column from=""DocEntry"" to=""DocEntry"" /></foreignKey><index unique=""true""><column name=""DocEntry"" /><column name=""LineNum"" /></index></TableDefXml>";

		public static Type InheritedType = typeof(Table);

		public class Columns : Table.Columns {
			public class BaseType {
				public const string NAME = "BaseType";
				public const string DESCR = "The type of the document this line is linking to.";
				public const int LENGTH = 20;
			}
			/// <summary>
			/// BaseEntry and BaseLine are INTEGER in the XML, which is why they have no LENGTH
			/// constant; the same holds for the DECIMAL and other numeric columns below.
			/// </summary>
			public class BaseEntry {
				public const string NAME = "BaseEntry";
				public const string DESCR = "The docentry of the document this line is linking to.";
			}
			public class BaseLine {
				public const string NAME = "BaseLine";
				public const string DESCR = "The linenum of the document line this line is linking to.";
			}
			/// <summary>
			/// The database default O marks a new line as open when no status is given.
			/// </summary>
			public class LineStatus {
				public const string NAME = "LineStatus";
				public const string DESCR = "Status of the line: O - Open, C - Closed";
				public const int LENGTH = 1;
				public const string DEFAULT_VALUE = "O";
			}
			public class ItemCode {
				public const string NAME = "ItemCode";
				public const string DESCR = "The item code. Reference to OITM.ItemCode";
				public const int LENGTH = 50;
			}
			public class Dscription {
				public const string NAME = "Dscription";
				public const string DESCR = "The description of the item involved";
				public const int LENGTH = 200;
			}
			/// <summary>
			/// OpenQty, Quantity, QuantityPerUom and the Uom2 quantities are DECIMAL(19,6): up to
			/// 13 digits before the point and 6 after, so 1234567890123.123456 fits while
			/// 12345678901234 does not.
			/// </summary>
			public class OpenQty {
				public const string NAME = "OpenQty";
				public const string DESCR = "The quantity that is still open on the line";
			}
			public class Quantity {
				public const string NAME = "Quantity";
				public const string DESCR = "Quantity of items measured in Uom";
			}
			public class Uom {
				public const string NAME = "Uom";
				public const string DESCR = "Unit-of-measurement for this entry";
				public const int LENGTH = 20;
			}
			public class QuantityPerUom {
				public const string NAME = "QuantityPerUom";
				public const string DESCR = "Quantity of items per Uom";
			}
			public class Version {
				public const string NAME = "Version";
				public const string DESCR = "Version of the record, increased on update";
			}
			/// <summary>
			/// Sequence is a column separate from the inherited LineNum; the unique index shown
			/// covers DocEntry and LineNum, not Sequence.
			/// </summary>
			public class Sequence {
				public const string NAME = "Sequence";
				public const string DESCR = "Ordering sequence of this line within the route document";
			}
			/// <summary>
			/// QuantityUom2, Uom2 and OpenQtyUom2 are all nullable, so a line can carry no second
			/// unit at all.
			/// </summary>
			public class QuantityUom2 {
				public const string NAME = "QuantityUom2";
				public const string DESCR = "Quantity of items measured in Uom2";
			}
			public class Uom2 {
				public const string NAME = "Uom2";
				public const string DESCR = "The secondary unit-of-measurement";
				public const int LENGTH = 20;
			}
			public class OpenQtyUom2 {
				public const string NAME = "OpenQtyUom2";
				public const string DESCR = "The quantity that is still open on the line for the second UOM.";
			}
		}
	}
}
