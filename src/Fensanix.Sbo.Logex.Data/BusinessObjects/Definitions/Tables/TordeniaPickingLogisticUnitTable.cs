using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
	/// <summary>
	/// Details about the logistic unit that needs to be created for a pick list
	/// </summary>
	[SboCertificationDocGenColumnDescr(typeof(TordeniaDataInternalKeyColumnsV2Table.Columns))]
	public class TordeniaPickingLogisticUnitTable
	{
		public const string NAME = "TORDENIA_PILU";
		public const string DESCR = "Details about the logistic unit that needs to be created for a pick list";
		/// <summary>
		/// Only LogisticCarrierCode, PackageWeight, WeightUom, DestinationLUID, GroupingNumber and
		/// MovableLocationCode are nullable. ObjectType and DocEntry must always be given, and
		/// HasBeenPrepared falls back to N. No foreign key is defined for ObjectType and DocEntry,
		/// because the pair can point to a proposal, a pick list or a wave.
		/// </summary>
		public const string TableDefXml = "<TableDefXml name=\"TORDENIA_PILU\" objectName=\"TordeniaPickingLogisticUnit\" descr=\"Details about the logistic unit that needs to be created for a pick list\"><inherits>TordeniaDataInternalKeyColumnsV2</inherits><columnDef name=\"ObjectType\" type=\"NVARCHAR\" length=\"32\" propertyName=\"ObjectType\" descr=\"The object type. Can be linked to Proposal, Picklist, Wave\" /><columnDef name=\"DocEntry\" type=\"INTEGER\" propertyName=\"DocEntry\" descr=\"The doc entry where this Logistic unit is linked to. Can be linked to Proposal, Picklist, Wave\" /><columnDef name=\"LogisticCarrierCode\" type=\"NVARCHAR\" length=\"50\" nullable=\"true\" propertyName=\"LogisticCarrierCode\" descr=\"The logistic carrier code. Refers to OITM.ItemCode.\" /><columnDef name=\"PackageWeight\" type=\"DECIMAL\" precision=\"19\" scale=\"6\" nullable=\"true\" propertyName=\"PackageWeight\" descr=\"The package weight\" /><columnDef name=\"WeightUom\" type=\"NVARCHAR\" length=\"20\" nullable=\"true\" propertyName=\"WeightUom\" descr=\"The weight uom\" /><columnDef name=\"DestinationLUID\" type=\"INTEGER\" nullable=\"true\" propertyName=\"DestinationLUID\" descr=\"The destination LUID\" /><columnDef name=\"HasBeenPrepared\" type=\"NVARCHAR\" length=\"1\" default=\"N\" propertyName=\"HasBeenPrepared\" descr=\"Has the LUID been prepared? Y/N\" /><columnDef name=\"GroupingNumber\" type=\"NVARCHAR\" length=\"10\" nullable=\"true\" propertyName=\"GroupingNumber\" descr=\"Can be used as reference for other systems\" /><columnDef name=\"MovableLocationCode\" type=\"NVARCHAR\" length=\"20\" nullable=\"true\" propertyName=\"MovableLocationCode\" descr=\"The movable location assigned to this unit\" /></TableDefXml>";
		public static System.Type InheritedType = typeof(TordeniaDataInternalKeyColumnsV2Table);
		public class Columns : TordeniaDataInternalKeyColumnsV2Table.Columns
		{
			/// <summary>
			/// The object type. Can be linked to Proposal, Picklist, Wave
			/// </summary>
			public class ObjectType
			{
				public const string NAME = "ObjectType";
				public const string DESCR = "The object type. Can be linked to Proposal, Picklist, Wave";
				/// <summary>
				/// ObjectType names the kind of document and DocEntry its key; the two values are
				/// only meaningful together.
				/// </summary>
				public const int LENGTH = 32;
			}

			/// <summary>
			/// The doc entry where this Logistic unit is linked to. Can be linked to Proposal, Picklist, Wave
			/// </summary>
			public class DocEntry
			{
				public const string NAME = "DocEntry";
				public const string DESCR = "The doc entry where this Logistic unit is linked to. Can be linked to Proposal, Picklist, Wave";
			}

			/// <summary>
			/// The logistic carrier code. Refers to OITM.ItemCode.
			/// </summary>
			public class LogisticCarrierCode
			{
				public const string NAME = "LogisticCarrierCode";
				public const string DESCR = "The logistic carrier code. Refers to OITM.ItemCode.";
				public const int LENGTH = 50;
			}

			/// <summary>
			/// The package weight
			/// </summary>
			public class PackageWeight
			{
				public const string NAME = "PackageWeight";
				/// <summary>
				/// Stored as DECIMAL(19,6) and nullable. WeightUom gives the unit of this value.
				/// </summary>
				public const string DESCR = "The package weight";
			}

			/// <summary>
			/// The weight uom
			/// </summary>
			public class WeightUom
			{
				public const string NAME = "WeightUom";
				public const string DESCR = "The weight uom";
				public const int LENGTH = 20;
			}

			/// <summary>
			/// The destination LUID
			/// </summary>
			public class DestinationLUID
			{
				public const string NAME = "DestinationLUID";
				/// <summary>
				/// Nullable INTEGER; it stays empty until a destination logistic unit is known.
				/// </summary>
				public const string DESCR = "The destination LUID";
			}

			/// <summary>
			/// Has the LUID been prepared? Y/N
			/// </summary>
			public class HasBeenPrepared
			{
				public const string NAME = "HasBeenPrepared";
				public const string DESCR = "Has the LUID been prepared? Y/N";
				public const int LENGTH = 1;
				/// <summary>
				/// Holds Y or N, and the default N matches default="N" in TableDefXml.
				/// </summary>
				public const string DEFAULT_VALUE = "N";
			}

			/// <summary>
			/// Can be used as reference for other systems
			/// </summary>
			public class GroupingNumber
			{
				public const string NAME = "GroupingNumber";
				public const string DESCR = "Can be used as reference for other systems";
				/// <summary>
				/// Values are limited to 10 characters.
				/// </summary>
				public const int LENGTH = 10;
			}

			/// <summary>
			/// The movable location assigned to this unit
			/// </summary>
			public class MovableLocationCode
			{
				public const string NAME = "MovableLocationCode";
				public const string DESCR = "The movable location assigned to this unit";
				public const int LENGTH = 20;
			}
		}
	}
}
