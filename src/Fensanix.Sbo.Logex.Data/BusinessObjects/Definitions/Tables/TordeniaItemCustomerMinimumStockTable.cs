/*
 * Describes the TORDENIA_ICMS table, which holds a minimum stock quantity reserved for one
 * customer for each item and warehouse. TableDefXml carries the full layout: it inherits the
 * internal key columns of TordeniaDataInternalKeyColumnsV2, adds four columns and declares a
 * unique index. The nested Columns classes repeat each column's name, description and length as
 * constants and must stay in step with the XML.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
	/// <summary>
	/// The minimum stock reservation for a certain customer
	/// </summary>
	[SboCertificationDocGenColumnDescr(typeof(TordeniaDataInternalKeyColumnsV2Table.Columns))]
	public class TordeniaItemCustomerMinimumStockTable
	{
		public const string NAME = "TORDENIA_ICMS";
		public const string DESCR = "The minimum stock reservation for a certain customer";
		/// <summary>
		/// The unique index over ItemCode, CardCode and SboWhsCode allows one reservation row for
		/// each item, customer and warehouse, so a second row with the same three codes is
		/// rejected. No foreignKey is declared, so the OITM, OCRD and OWHS references are not
		/// enforced by this definition.
		/// </summary>
		public const string TableDefXml = "<TableDefXml name=\"TORDENIA_ICMS\" objectName=\"TordeniaItemCustomerMinimumStock\" descr=\"The minimum stock reservation for a certain customer\"><inherits>TordeniaDataInternalKeyColumnsV2</inherits><columnDef name=\"ItemCode\" type=\"NVARCHAR\" length=\"50\" propertyName=\"ItemCode\" descr=\"Reference to OITM.ItemCode\" /><columnDef name=\"CardCode\" type=\"NVARCHAR\" length=\"15\" propertyName=\"CardCode\" descr=\"The business partner especially the customer. Reference to OCRD.CardCode\" /><columnDef name=\"SboWhsCode\" type=\"NVARCHAR\" length=\"8\" propertyName=\"SboWhsCode\" descr=\"SBO Warehouse code. Reference to OWHS.WhsCode\" /><columnDef name=\"Quantity\" type=\"DECIMAL\" precision=\"19\" scale=\"6\" propertyName=\"Quantity\" descr=\"The quantity\" /><index unique=\"true\"><column name=\"ItemCode\" /><column name=\"CardCode\" /><column name=\"SboWhsCode\" /></index></TableDefXml>";
		/// <summary>
		/// The base type named here is the same one that Columns extends and that the inherits
		/// element refers to.
		/// </summary>
		public static System.Type InheritedType = typeof(TordeniaDataInternalKeyColumnsV2Table);
		public class Columns : TordeniaDataInternalKeyColumnsV2Table.Columns
		{
			/// <summary>
			/// Reference to OITM.ItemCode
			/// </summary>
			public class ItemCode
			{
				public const string NAME = "ItemCode";
				public const string DESCR = "Reference to OITM.ItemCode";
				public const int LENGTH = 50;
			}

			/// <summary>
			/// The business partner especially the customer. Reference to OCRD.CardCode
			/// </summary>
			public class CardCode
			{
				public const string NAME = "CardCode";
				public const string DESCR = "The business partner especially the customer. Reference to OCRD.CardCode";
				public const int LENGTH = 15;
			}

			/// <summary>
			/// SBO Warehouse code. Reference to OWHS.WhsCode
			/// </summary>
			public class SboWhsCode
			{
				public const string NAME = "SboWhsCode";
				public const string DESCR = "SBO Warehouse code. Reference to OWHS.WhsCode";
				public const int LENGTH = 8;
			}

			/// <summary>
			/// The quantity
			/// </summary>
			public class Quantity
			{
				/// <summary>
				/// Quantity has no LENGTH constant because the XML declares it as DECIMAL(19,6),
				/// which allows up to 13 digits before the decimal point and 6 after it, so 1250.5
				/// is stored as 1250.500000.
				/// </summary>
				public const string NAME = "Quantity";
				public const string DESCR = "The quantity";
			}
		}
	}
}
