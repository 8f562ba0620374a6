/*
 * Defines the column names for stock transfer request lines by reusing the stock transfer line set
 * and redeclaring a few entries. The outer class extends SboStockTransferRequestLineTable. Its
 * nested Columns, marked new, hides the inherited Columns and derives from
 * TordeniaStockTransferLineTable.Columns instead, so any entry not redeclared here resolves to
 * that line table's definition. Redeclared entries take two forms: non-static classes that inherit
 * their constants from TordeniaDocumentLineColumns, and static classes that hold only the
 * constants written in them.
 */
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
	public class TordeniaStockTransferRequestLineTable : SboStockTransferRequestLineTable
	{
		#region Constructors and destructors

		public TordeniaStockTransferRequestLineTable()
		{
		}

		#endregion

		#region Columns

		public new class Columns : TordeniaStockTransferLineTable.Columns
		{

			public Columns()
			{
			}
			/// <summary>
			/// The batch attribute and minimum quantity classes rebind to the document line
			/// definitions. They add no constants, so all values come from TordeniaDocumentLineColumns.
			/// </summary>
			public new class BatchAttributeCode1 : TordeniaDocumentLineColumns.BatchAttributeCode1
			{
				#region Constructors and destructors

				/// <summary>
				/// The empty constructors only allow instances to be created. Every value these
				/// classes offer is a constant, read through the type name.
				/// </summary>
				public BatchAttributeCode1()
				{

				}
				#endregion
			}

			public new class BatchAttributeValue1 : TordeniaDocumentLineColumns.BatchAttributeValue1
			{
				public BatchAttributeValue1()
				{

				}
			}

			public new class BatchAttributeCode2 : TordeniaDocumentLineColumns.BatchAttributeCode2
			{
				#region Constructors and destructors

				public BatchAttributeCode2()
				{

				}
				#endregion
			}

			public new class BatchAttributeValue2 : TordeniaDocumentLineColumns.BatchAttributeValue2
			{
				public BatchAttributeValue2()
				{

				}
			}

			public new class BatchAttributeCode3 : TordeniaDocumentLineColumns.BatchAttributeCode3
			{
				#region Constructors and destructors

				public BatchAttributeCode3()
				{

				}
				#endregion
			}

			public new class BatchAttributeValue3 : TordeniaDocumentLineColumns.BatchAttributeValue3
			{
				public BatchAttributeValue3()
				{

				}
			}
			public new class MinimumQuantityUom2Required : TordeniaDocumentLineColumns.MinimumQuantityUom2Required
			{
				#region Constructors and destructors

				public MinimumQuantityUom2Required()
				{

				}
				#endregion
			}

			/// <summary>
			/// Static classes cannot inherit, so each new static class here hides any same-named
			/// entry reachable through the base Columns and exposes only what it declares. For
			/// example, Columns.AllowMultipleBatches.DESCR does not resolve through this path,
			/// because only NAME exists on this class.
			/// </summary>
			public new static class AllowMultipleBatches
			{
				public const string NAME = "U_TORDENIA_AMBA";
			}

			public new static class PackagingType
			{
				public const string NAME = "U_TORDENIA_PATY";
			}

			public new static class PackagingTypeQuantity
			{
				public const string NAME = "U_TORDENIA_PATQ";
			}

			/// <summary>
			/// ProductionOrderDocEntry and ProductionOrderLineNum also give a DESCR and a Numeric
			/// TYPE, but still no size or sub type.
			/// </summary>
			public new static class ProductionOrderDocEntry
			{
				public const string NAME = "U_TORDENIA_PRDE";

				public const string DESCR = "The PRD doc entry";

				public const SboFieldType TYPE = SboFieldType.Numeric;
			}

			public new static class ProductionOrderLineNum
			{
				public const string NAME = "U_TORDENIA_PRDL";

				public const string DESCR = "The PRD line num";

				public const SboFieldType TYPE = SboFieldType.Numeric;
			}

			/// <summary>
			/// ShippingQualityOption and SupplierPalletNumber, like the other NAME-only entries,
			/// give callers the field name and nothing more through this Columns.
			/// </summary>
			public new static class ShippingQualityOption
			{
				public const string NAME = "U_TORDENIA_SQOP";
			}

			public new static class SupplierPalletNumber
			{
				public const string NAME = "U_TORDENIA_SPNR";
			}
		}
		#endregion
	}
}
