using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
	/// <summary>
	/// Item warehouse default location
	/// </summary>
	[SboCertificationDocGenColumnDescr(typeof(TordeniaDataInternalKeyColumnsV2Table.Columns))]
	public class TordeniaItemWarehouseDefaultLocationTable
	{
		public const string NAME = "TORDENIA_ITWL";
		public const string DESCR = "Item warehouse default location";
		/// <summary>
		/// The unique index on ItemCode and TordeniaWhsCode gives at most one default location or zone
		/// per item and warehouse. The foreign key requires TordeniaWhsCode to exist in TORDENIA_OSWH.Code.
		/// </summary>
		public const string TableDefXml = "<TableDefXml name=\"TORDENIA_ITWL\" objectName=\"TordeniaItemWarehouseDefaultLocation\" descr=\"Item warehouse default location\"><inherits>TordeniaDataInternalKeyColumnsV2</inherits><columnDef name=\"ItemCode\" type=\"NVARCHAR\" length=\"50\" propertyName=\"ItemCode\" descr=\"Item code\" /><columnDef name=\"TordeniaWhsCode\" type=\"NVARCHAR\" length=\"50\" propertyName=\"TordeniaWhsCode\" descr=\"Tordenia warehouse code\" /><columnDef name=\"DefaultLocationZone\" type=\"NVARCHAR\" length=\"50\" propertyName=\"DefaultLocationZone\" descr=\"Default location or zone\" /><foreignKey referencedTable=\"TORDENIA_OSWH\" flags=\"Default\"><column from=\"TordeniaWhsCode\" to=\"Code\" /></foreignKey><index unique=\"true\"><column name=\"ItemCode\" /><column name=\"TordeniaWhsCode\" /></index></TableDefXml>";
		public static System.Type InheritedType = typeof(TordeniaDataInternalKeyColumnsV2Table);
		public class Columns : TordeniaDataInternalKeyColumnsV2Table.Columns
		{
			/// <summary>
			/// Item code
			/// </summary>
			public class ItemCode
			{
				public const string NAME = "ItemCode";
				public const string DESCR = "Item code";
				public const int LENGTH = 50;
			}

			/// <summary>
			/// Tordenia warehouse code
			/// </summary>
			public class TordeniaWhsCode
			{
				public const string NAME = "TordeniaWhsCode";
				public const string DESCR = "Tordenia warehouse code";
				public const int LENGTH = 50;
			}

			/// <summary>
			/// Default location or zone
			/// </summary>
			public class DefaultLocationZone
			{
				public const string NAME = "DefaultLocationZone";
				public const string DESCR = "Default location or zone";
				/// <summary>
				/// One column holds either a location code or a zone code.
				/// </summary>
				public const int LENGTH = 50;
			}
		}
	}
}
