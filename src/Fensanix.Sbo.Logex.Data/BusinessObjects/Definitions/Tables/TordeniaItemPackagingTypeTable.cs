/*
 * Describes the item packaging type table in two parallel forms: one XML table definition string,
 * and nested constant classes that give each column's name, description, length and default.
 * Nothing links the two, so a column changed in one must be changed by hand in the other. Columns
 * declared on the base table are pulled in three ways: through InheritedType, the inherits element
 * in the XML, and the base class of Columns.
 */
using System;
namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
	using Fensanix.Foundation.Data.Sbo.Attributes;
	using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

   	[SboCertificationDocGenColumnDescrAttribute(typeof(TordeniaDataInternalKeyColumnsV2Table.Columns))]
	public class TordeniaItemPackagingTypeTable
	{
		/// <summary>
		/// Must equal the name attribute of the TableDefXml root, which repeats it literally.
		/// </summary>
		public const string NAME = "TORDENIA_IPTY";
		public const string DESCR = "Item packaging type";

		/// <summary>
		/// Names the same base as the XML inherits element and the base class of Columns, so keep
		/// all three aligned.
		/// </summary>
		public static Type InheritedType = typeof(TordeniaDataInternalKeyColumnsV2Table);
		/// <summary>
		/// The unique index on ItemCode plus PackagingTypeCode allows at most one row per packaging
		/// type for each item. Quantity as DECIMAL(19,6) holds up to 13 integer digits and 6
		/// decimals, for example 1234567890123.123456. Only BarcodeType, Barcode and the two report
		/// columns are nullable.
		/// </summary>
		public const string TableDefXml =
@"<TableDefXml name=""TORDENIA_IPTY"" objectName=""TordeniaItemPackagingType"" descr=""Item packaging type""><inherits>TordeniaDataInternalKeyColumnsV2</inherits><columnDef name=""ItemCode"" type=""NVARCHAR"" length=""50"" propertyName=""ItemCode"" descr=""Reference to OITM.ItemCode"" /><columnDef name=""PackagingTypeCode"" type=""NVARCHAR"" length=""20"" propertyName=""PackagingTypeCode"" descr=""The Packaging Type Code"" /><columnDef name=""Quantity"" type=""DECIMAL"" precision=""19"" scale=""6"" propertyName=""Quantity"" descr=""The Quantity"" /><columnDef name=""BarcodeType"" type=""CHAR"" length=""1"" nullable=""true"" propertyName=""BarcodeType"" descr=""The Barcode Type"" /><columnDef name=""Barcode"" type=""NVARCHAR"" length=""254"" nullable=""true"" propertyName=""Barcode"" descr=""The barcode"" /><columnDef name=""AskDuringReception"" type=""CHAR"" length=""1"" default=""N"" propertyName=""AskDuringReception"" descr=""Does the user need to enter pack qty during reception"" /><columnDef name=""HideDuringEnteringQuantity"" type=""CHAR"" length=""1"" default=""N"" propertyName=""HideDuringEnteringQuantity"" descr=""Hide packaging type when entering qty"" /><columnDef name=""ItemLabelReportKey"" type=""INTEGER"" nullable=""true"" propertyName=""ItemLabelReportKey"" descr=""The key of the item label report to print"" /><columnDef name=""ItemLabelReportNumberOfCopies"" type=""INTEGER"" nullable=""true"" propertyName=""ItemLabelReportNumberOfCopies"" descr=""The number of copies of the item label report to print"" /><index unique=""true""><column name=""ItemCode"" /><column name=""PackagingTypeCode"" /></index></TableDefXml>";


		
		
		
		/// <summary>
		/// Deriving from the base Columns lets callers reach the inherited column constants through
		/// this class as well.
		/// </summary>
		public class Columns : TordeniaDataInternalKeyColumnsV2Table.Columns
		{
			public class ItemCode
			{
				public const string NAME = "ItemCode";
				public const string DESCR = "Reference to OITM.ItemCode";
				/// <summary>
				/// Mirrors length 50 in the XML, so values longer than this will not fit the
				/// column.
				/// </summary>
				public const int LENGTH = 50;
			}
			
			public class PackagingTypeCode
			{
				public const string NAME = "PackagingTypeCode";
				public const string DESCR = "The Packaging Type Code";
				public const int LENGTH = 20;
			}
			
			/// <summary>
			/// No LENGTH here because its size is set by precision and scale in the XML instead.
			/// </summary>
			public class Quantity
			{
				public const string NAME = "Quantity";
				public const string DESCR = "The Quantity";
			}
			
			public class BarcodeType
			{
				public const string NAME = "BarcodeType";
				public const string DESCR = "The Barcode Type";
				public const int LENGTH = 1;
			}
			
			public class Barcode
			{
				public const string NAME = "Barcode";
				public const string DESCR = "The barcode";
				public const int LENGTH = 254;
			}
			
			public class AskDuringReception
			{
				public const string NAME = "AskDuringReception";
				public const string DESCR = "Does the user need to enter pack qty during reception";
				public const int LENGTH = 1;
				/// <summary>
				/// Mirrors default N in the XML, which applies when a row is written without this
				/// column.
				/// </summary>
				public const string DEFAULT_VALUE = "N";
			}
			
			public class HideDuringEnteringQuantity
			{
				public const string NAME = "HideDuringEnteringQuantity";
				public const string DESCR = "Hide packaging type when entering qty";
				public const int LENGTH = 1;
				public const string DEFAULT_VALUE = "N";
			}
			
			/// <summary>
			/// Integer columns carry no LENGTH, and both report columns are nullable, so a row may
			/// name no label report at all.
			/// </summary>
			public class ItemLabelReportKey
			{
				public const string NAME = "ItemLabelReportKey";
				public const string DESCR = "The key of the item label report to print";
			}
			
			public class ItemLabelReportNumberOfCopies
			{
				public const string NAME = "ItemLabelReportNumberOfCopies";
				public const string DESCR = "The number of copies of the item label report to print";
			}
		} // class Columns
	} // class TordeniaItemPackagingTypeTable
} // namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
