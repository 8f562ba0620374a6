using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
	/// <summary>
	/// Definition of quality status for a specific item, business partner
	/// </summary>
	[SboCertificationDocGenColumnDescr(typeof(TordeniaDataInternalKeyColumnsV2Table.Columns))]
	public class TordeniaItemBusinessPartnerQualityStatusTable
	{
		public const string NAME = "TORDENIA_IBPQ";
		public const string DESCR = "Definition of quality status for a specific item, business partner";
		/// <summary>
		/// The unique index covers ItemCode, CardCode and QualityStatusCode, so one item and
		/// partner pair may carry several different status codes, but never the same code twice.
		/// The foreign key requires every QualityStatusCode to exist in TORDENIA_QYST.Code.
		/// </summary>
		public const string TableDefXml = "<TableDefXml name=\"TORDENIA_IBPQ\" objectName=\"TordeniaItemBusinessPartnerQualityStatus\" descr=\"Definition of quality status for a specific item, business partner\"><inherits>TordeniaDataInternalKeyColumnsV2</inherits><columnDef name=\"ItemCode\" type=\"NVARCHAR\" length=\"50\" propertyName=\"ItemCode\" descr=\"Item code. Reference to OITM.ItemCode\" /><columnDef name=\"CardCode\" type=\"NVARCHAR\" length=\"15\" propertyName=\"CardCode\" descr=\"Business partner code. Reference to OCRD.CardCode\" /><columnDef name=\"QualityStatusCode\" type=\"NVARCHAR\" length=\"8\" propertyName=\"QualityStatusCode\" descr=\"Quality status code. Reference to TORDENIA_QYST.Code\" /><foreignKey referencedTable=\"TORDENIA_QYST\" flags=\"Default\"><column from=\"QualityStatusCode\" to=\"Code\" /></foreignKey><index unique=\"true\"><column name=\"ItemCode\" /><column name=\"CardCode\" /><column name=\"QualityStatusCode\" /></index></TableDefXml>";
		public static System.Type InheritedType = typeof(TordeniaDataInternalKeyColumnsV2Table);
		public class Columns : TordeniaDataInternalKeyColumnsV2Table.Columns
		{
			/// <summary>
			/// Item code. Reference to OITM.ItemCode
			/// </summary>
			public class ItemCode
			{
				public const string NAME = "ItemCode";
				public const string DESCR = "Item code. Reference to OITM.ItemCode";
				public const int LENGTH = 50;
			}

			/// <summary>
			/// Business partner code. Reference to OCRD.CardCode
			/// </summary>
			public class CardCode
			{
				public const string NAME = "CardCode";
				public const string DESCR = "Business partner code. Reference to OCRD.CardCode";
				public const int LENGTH = 15;
			}

			/// <summary>
			/// Quality status code. Reference to TORDENIA_QYST.Code
			/// </summary>
			public class QualityStatusCode
			{
				public const string NAME = "QualityStatusCode";
				public const string DESCR = "Quality status code. Reference to TORDENIA_QYST.Code";
				/// <summary>
				/// The length of 8 must not exceed the length of the Code column in TORDENIA_QYST that
				/// the foreign key points to.
				/// </summary>
				public const int LENGTH = 8;
			}
		}
	}
}
