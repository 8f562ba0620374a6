/*
 * Describes the cycle count log line table TORDENIA_CCLL in two forms that repeat the same values.
 * TableDefXml defines the columns with their types, sizes, nullability and defaults. The nested
 * Columns classes expose each column's name, description and, where set, length and default as
 * constants for code to use. The table inherits the document line columns and changes only
 * DocEntry's description. It adds a link to a base document line, a parent line, item and batch
 * data, and quantity, current stock and difference columns, each with a Uom2 counterpart. Each
 * nested class is named after the XML propertyName, while its NAME holds the database column name.
 */
using System;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
    /// <summary>
    /// Column descriptions for the inherited document line columns come from
    /// TordeniaDocumentLineTable.Columns. Only the columns declared below add to or redefine them.
    /// </summary>
    [SboCertificationDocGenColumnDescr(typeof(TordeniaDocumentLineTable.Columns))]
	public class TordeniaCycleCountLogLineTable
	{
		/// <summary>
		/// Equals the name attribute in TableDefXml, but the XML spells the table name out as a
		/// literal instead of using this constant, so renaming the table means editing both places.
		/// </summary>
		public const string NAME = "TORDENIA_CCLL";
		public const string DESCR = "Cycle Count Log Lines";
		/// <summary>
		/// Every decimal column uses precision 19 and scale 6, which allows up to 13 digits before
		/// the point (19 - 6) and 6 after. Those sizes exist only in this XML; the matching Columns
		/// classes carry no size constants for them.
		/// </summary>
		public const string TableDefXml = "<TableDefXml name=\"TORDENIA_CCLL\" objectName=\"TordeniaCycleCountLogLine\" descr=\"Cycle Count Log Lines\"><inherits>TordeniaDocumentLine</inherits><columnRedef name=\"DocEntry\" descr=\"The move this line belongs to. Reference to TORDENIA_MVHE.DocEntry\" /><columnDef name=\"BaseType\" type=\"NVARCHAR\" length=\"20\" nullable=\"true\" propertyName=\"BaseType\" descr=\"The type of the document this line is linking to.\" /><columnDef name=\"BaseEntry\" type=\"INTEGER\" nullable=\"true\" propertyName=\"BaseEntry\" descr=\"The docentry of the document this line is linking to.\" /><columnDef name=\"BaseLine\" type=\"INTEGER\" nullable=\"true\" propertyName=\"BaseLine\" descr=\"The linenum of the document line this line is linking to.\" /><columnDef name=\"LineStatus\" type=\"CHAR\" length=\"1\" default=\"O\" propertyName=\"LineStatus\" descr=\"Status of the line: O - Open, C - Closed\" /><columnDef name=\"ParentKey\" type=\"INTEGER\" nullable=\"true\" propertyName=\"ParentKey\" descr=\"The parent log line of the recount log line\" /><columnDef name=\"Dscription\" type=\"NVARCHAR\" length=\"254\" nullable=\"true\" propertyName=\"ItemDescription\" descr=\"The description of the item involved\" /><columnDef name=\"OpenQty\" type=\"DECIMAL\" precision=\"19\" scale=\"6\" propertyName=\"OpenQty\" descr=\"The quantity that is still open on the line\" /><columnDef name=\"Quantity\" type=\"DECIMAL\" precision=\"19\" scale=\"6\" propertyName=\"Quantity\" descr=\"Quantity of items measured in Uom\" /><columnDef name=\"OpenQtyUom2\" type=\"DECIMAL\" precision=\"19\" scale=\"6\" nullable=\"true\" propertyName=\"OpenQtyUom2\" descr=\"The quantity that is still open on the line for the second UOM.\" /><columnDef name=\"QuantityUom2\" type=\"DECIMAL\" precision=\"19\" scale=\"6\" nullable=\"true\" propertyName=\"QuantityUom2\" descr=\"Quantity of items measured in Uom2\" /><columnDef name=\"QuantityPerUom\" type=\"DECIMAL\" precision=\"19\" scale=\"6\" nullable=\"true\" propertyName=\"QuantityPerUom\" descr=\"Quantity of items per Uom\" /><columnDef name=\"Status\" type=\"NVARCHAR\" length=\"20\" default=\"New\" propertyName=\"Status\" descr=\"Status of the process line\" /><columnDef name=\"DeviceID\" type=\"NVARCHAR\" length=\"50\" propertyName=\"DeviceID\" descr=\"Thin client ID\" /><columnDef name=\"ItemCode\" type=\"NVARCHAR\" length=\"50\" propertyName=\"ItemCode\" descr=\"The item code. Reference to OITM.ItemCode\" /><columnDef name=\"BatchNumber\" type=\"NVARCHAR\" length=\"36\" nullable=\"true\" propertyName=\"BatchNumber\" descr=\"Batch number\" /><columnDef name=\"InternalBatchNumber\" type=\"NVARCHAR\" length=\"36\" nullable=\"true\" propertyName=\"BatchNumber2\" descr=\"Secondary batch number\" /><columnDef name=\"BestBeforeDate\" type=\"TIMESTAMP\" nullable=\"true\" propertyName=\"BestBeforeDate\" descr=\"Best before date\" /><columnDef name=\"CurrentStock\" type=\"DECIMAL\" precision=\"19\" scale=\"6\" propertyName=\"CurrentStock\" descr=\"Current stock\" /><columnDef name=\"CurrentStockUom2\" type=\"DECIMAL\" precision=\"19\" scale=\"6\" nullable=\"true\" propertyName=\"CurrentStockInUom2\" descr=\"Current stock in Uom2\" /><columnDef name=\"Difference\" type=\"DECIMAL\" precision=\"19\" scale=\"6\" propertyName=\"Difference\" descr=\"Difference\" /><columnDef name=\"DifferenceUom2\" type=\"DECIMAL\" precision=\"19\" scale=\"6\" nullable=\"true\" propertyName=\"DifferenceInUom2\" descr=\"Difference in Uom2\" /><columnDef name=\"Uom\" type=\"NVARCHAR\" length=\"20\" nullable=\"true\" propertyName=\"Uom\" descr=\"Unit of measurement\" /><columnDef name=\"Uom2\" type=\"NVARCHAR\" length=\"20\" nullable=\"true\" propertyName=\"Uom2\" descr=\"Secondary unit of measurement\" /><columnDef name=\"SSCC\" type=\"NVARCHAR\" length=\"18\" nullable=\"true\" propertyName=\"SSCC\" descr=\"SSCC\" /><columnDef name=\"SerialNumbers\" type=\"VARCHAR\" length=\"-1\" nullable=\"true\" propertyName=\"SerialNumbers\" descr=\"Serial numbers\" /><columnDef name=\"QualityStatusCode\" type=\"NVARCHAR\" length=\"8\" propertyName=\"QualityStatusCode\" descr=\"Quality status\" /><columnDef name=\"ProcessedDifferences\" type=\"NVARCHAR\" length=\"254\" default=\"\" propertyName=\"ProcessedDifferences\" descr=\"Processed differences\" /><columnDef name=\"ProcessedDifferencesUom2\" type=\"NVARCHAR\" length=\"254\" nullable=\"true\" default=\"\" propertyName=\"ProcessedDifferencesUom2\" descr=\"Processed differences in Uom2\" /><columnDef name=\"Version\" type=\"INTEGER\" propertyName=\"Version\" descr=\"Version of the record, increased on update\" /></TableDefXml>";

		/// <summary>
		/// Names the same base as the XML inherits element, but as a Type rather than a name. It is
		/// a static field and not a const because a Type value cannot be a compile-time constant.
		/// </summary>
		public static Type InheritedType = typeof(TordeniaDocumentLineTable);

		/// <summary>
		/// Deriving from the base Columns makes the inherited column classes reachable through this
		/// class as well, next to the ones declared here.
		/// </summary>
		public class Columns : TordeniaDocumentLineTable.Columns
		{
		    /// <summary>
		    /// Inherits the members of the base DocEntry column class and declares its own DESCR,
		    /// in line with the XML columnRedef, which changes only the description.
		    /// </summary>
		    public class DocEntry : TordeniaDocumentLineTable.Columns.DocEntry
			{
				public const string DESCR = "The move this line belongs to. Reference to TORDENIA_MVHE.DocEntry";
			}

			/// <summary>
			/// BaseType, BaseEntry and BaseLine are all nullable, so a line can have no base
			/// document. BaseType is a 20-character string, while BaseEntry and BaseLine are
			/// integers.
			/// </summary>
			public class BaseType
			{
				public const string NAME = "BaseType";
				public const string DESCR = "The type of the document this line is linking to.";
				public const int LENGTH = 20;
			}

			public class BaseEntry
			{
				public const string NAME = "BaseEntry";
				public const string DESCR = "The docentry of the document this line is linking to.";
			}

			public class BaseLine
			{
				public const string NAME = "BaseLine";
				public const string DESCR = "The linenum of the document line this line is linking to.";
			}

			/// <summary>
			/// CHAR(1) column whose XML default is "O", the same value as DEFAULT_VALUE, so a row
			/// inserted without a LineStatus starts as "O".
			/// </summary>
			public class LineStatus
			{
				public const string NAME = "LineStatus";
				public const string DESCR = "Status of the line: O - Open, C - Closed";
				public const int LENGTH = 1;
				public const string DEFAULT_VALUE = "O";
			}

			/// <summary>
			/// Nullable integer, so a line does not need a parent line.
			/// </summary>
			public class ParentKey
			{
				public const string NAME = "ParentKey";
				public const string DESCR = "The parent log line of the recount log line";
			}

			/// <summary>
			/// The class name differs from the column name "Dscription". SQL that refers to this
			/// column needs NAME, not the class name.
			/// </summary>
			public class ItemDescription
			{
				public const string NAME = "Dscription";
				public const string DESCR = "The description of the item involved";
				public const int LENGTH = 254;
			}

			/// <summary>
			/// OpenQty and Quantity are non-nullable decimals with no LENGTH, because the XML sizes
			/// them by precision and scale. Their Uom2 counterparts are nullable.
			/// </summary>
			public class OpenQty
			{
				public const string NAME = "OpenQty";
				public const string DESCR = "The quantity that is still open on the line";
			}

			public class Quantity
			{
				public const string NAME = "Quantity";
				public const string DESCR = "Quantity of items measured in Uom";
			}

			public class OpenQtyUom2
			{
				public const string NAME = "OpenQtyUom2";
				public const string DESCR = "The quantity that is still open on the line for the second UOM.";
			}

			public class QuantityUom2
			{
				public const string NAME = "QuantityUom2";
				public const string DESCR = "Quantity of items measured in Uom2";
			}

            /// <summary>
            /// Nullable decimal. The XML gives it no Uom2 counterpart.
            /// </summary>
            public class QuantityPerUom
            {
                public const string NAME = "QuantityPerUom";
                public const string DESCR = "Quantity of items per Uom";
            }

            /// <summary>
            /// Line-level process status: NVARCHAR(20) with default "New". It is a separate column
            /// from the one-character LineStatus.
            /// </summary>
            public class Status
			{
				public const string NAME = "Status";
				public const string DESCR = "Status of the process line";
				public const int LENGTH = 20;
				public const string DEFAULT_VALUE = "New";
			}

			/// <summary>
			/// Non-nullable with no default in the XML, so every insert has to supply a DeviceID.
			/// </summary>
			public class DeviceID
			{
				public const string NAME = "DeviceID";
				public const string DESCR = "Thin client ID";
				public const int LENGTH = 50;
			}

			/// <summary>
			/// Non-nullable, 50 characters, with no default, so every line carries an item code.
			/// </summary>
			public class ItemCode
			{
				public const string NAME = "ItemCode";
				public const string DESCR = "The item code. Reference to OITM.ItemCode";
				public const int LENGTH = 50;
			}

			/// <summary>
			/// Nullable, 36 characters, the same length as BatchNumber2.
			/// </summary>
			public class BatchNumber
			{
				public const string NAME = "BatchNumber";
				public const string DESCR = "Batch number";
				public const int LENGTH = 36;
            }

            /// <summary>
            /// The class name BatchNumber2 differs from the column name "InternalBatchNumber", and
            /// the XML propertyName is BatchNumber2.
            /// </summary>
            public class BatchNumber2
            {
                public const string NAME = "InternalBatchNumber";
                public const string DESCR = "Secondary batch number";
                public const int LENGTH = 36;
            }

            /// <summary>
            /// Nullable TIMESTAMP, so no LENGTH is defined.
            /// </summary>
            public class BestBeforeDate
			{
				public const string NAME = "BestBeforeDate";
				public const string DESCR = "Best before date";
			}

			public class CurrentStock
			{
				public const string NAME = "CurrentStock";
				public const string DESCR = "Current stock";
			}

			/// <summary>
			/// The class name ends in InUom2, but the column name NAME is "CurrentStockUom2".
			/// DifferenceInUom2 follows the same pattern.
			/// </summary>
			public class CurrentStockInUom2
			{
				public const string NAME = "CurrentStockUom2";
				public const string DESCR = "Current stock in Uom2";
			}

			public class Difference
			{
				public const string NAME = "Difference";
				public const string DESCR = "Difference";
			}

			public class DifferenceInUom2
			{
				public const string NAME = "DifferenceUom2";
				public const string DESCR = "Difference in Uom2";
            }

            public class Uom
			{
				public const string NAME = "Uom";
				public const string DESCR = "Unit of measurement";
				public const int LENGTH = 20;
			}

			public class Uom2
			{
				public const string NAME = "Uom2";
				public const string DESCR = "Secondary unit of measurement";
				public const int LENGTH = 20;
			}

			/// <summary>
			/// Nullable NVARCHAR(18).
			/// </summary>
			public class SSCC
			{
				public const string NAME = "SSCC";
				public const string DESCR = "SSCC";
				public const int LENGTH = 18;
			}

			/// <summary>
			/// LENGTH -1 copies the XML length="-1". This is the only VARCHAR column in the table;
			/// the other text columns are NVARCHAR.
			/// </summary>
			public class SerialNumbers
			{
				public const string NAME = "SerialNumbers";
				public const string DESCR = "Serial numbers";
				public const int LENGTH = -1;
			}

            /// <summary>
            /// Non-nullable NVARCHAR(8) with no default, so every insert has to supply a quality
            /// status code.
            /// </summary>
            public class QualityStatusCode
            {
                public const string NAME = "QualityStatusCode";
                public const string DESCR = "Quality status";
                public const int LENGTH = 8;
            }

			/// <summary>
			/// A text column of 254 characters, not a decimal like Difference. The main column is
			/// non-nullable, while its Uom2 counterpart is nullable.
			/// </summary>
			public class ProcessedDifferences
			{
				public const string NAME = "ProcessedDifferences";
				public const string DESCR = "Processed differences";
				public const int LENGTH = 254;
			}

            public class ProcessedDifferencesUom2
            {
                public const string NAME = "ProcessedDifferencesUom2";
                public const string DESCR = "Processed differences in Uom2";
                public const int LENGTH = 254;
            }

		    /// <summary>
		    /// Non-nullable integer with no default in the XML.
		    /// </summary>
		    public class Version {
		        public const string NAME = "Version";
		        public const string DESCR = "Version of the record, increased on update";
            }
		
        }
    }
}
