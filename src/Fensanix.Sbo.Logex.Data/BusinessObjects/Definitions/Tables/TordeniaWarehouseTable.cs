/*
 * Extends the standard warehouse table definition with two one-character Alpha flags and their
 * default values. Columns hides the inherited Columns but derives from it, so the standard
 * warehouse column names remain reachable alongside the two flags.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables
{
	public class TordeniaWarehouseTable : SboWarehouseTable
	{
		#region Constructors and destructors

		public TordeniaWarehouseTable()
		{
		}
		#endregion

		#region Columns

		public new class Columns : SboWarehouseTable.Columns
		{
			public Columns()
			{
			}

			public static class IsManagedByFensanix
			{
				public const string NAME = "U_TORDENIA_IMBP";

				public const string DESCR = "Is managed by Fensanix?";

				public const SboFieldType TYPE = SboFieldType.Alpha;

				public const int SIZE = 1;

				public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;

				/// <summary>
				/// Defaults to Y, whereas IsTransitWarehouse defaults to N. Both flags hold a
				/// single character with no sub type.
				/// </summary>
				public const string DEFAULT_VALUE = "Y";
			}

			/// <summary>
			/// A one-character field can hold only a single letter, so a value such as Yes exceeds
			/// its SIZE of 1.
			/// </summary>
			public static class IsTransitWarehouse
			{
				public const string NAME = "U_TORDENIA_ITWH";

				public const string DESCR = "Is transit WHS?";

				public const SboFieldType TYPE = SboFieldType.Alpha;

				public const int SIZE = 1;

				public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;

				public const string DEFAULT_VALUE = "N";
			}

		}
		#endregion
	}
}
