/*
 * Extends the Tordenia shipping type table definition with a delivery-time text column and two
 * single-character flag columns. The flags say whether a shipping type may be used for box
 * shipments or for pallet shipments.
 */
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.CalvaRex.BusinessObjects.Definitions.Tables
{
	public class TordeniaShippingTypeTablePL : TordeniaShippingTypeTable
	{
		/// <summary>
		/// Hidden with new so callers reach both these columns and the inherited ones through one
		/// nested class.
		/// </summary>
		public new class Columns : TordeniaShippingTypeTable.Columns
		{
			public static class DeliveryTime
			{
				public const string NAME = "U_TORDENIA_PL_DelTime";
				public const string DESCR = "Delivery Time";
				public const SboFieldType TYPE = SboFieldType.Alpha;
				public const int SIZE = 20;
				/// <summary>
				/// Nullable and given no DEFAULT_VALUE, unlike the two flag columns below.
				/// </summary>
				public const bool ISNULL = true;
				public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
			}

			public static class BoxShipping
			{
				public const string NAME = "U_TORDENIA_PL_CUBS";
				public const string DESCR = "Can be used for box (colis) shipping?";
				public const SboFieldType TYPE = SboFieldType.Alpha;
				public const int SIZE = 1;
				/// <summary>
				/// Not nullable and paired with the default "N", the same pair PalletShipping uses.
				/// </summary>
				public const bool ISNULL = false;
				public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
				public const string DEFAULT_VALUE = "N";
			}

			public static class PalletShipping
			{
				public const string NAME = "U_TORDENIA_PL_CUPS";
				public const string DESCR = "Can be used for pallet shipping?";
				public const SboFieldType TYPE = SboFieldType.Alpha;
				public const int SIZE = 1;
				public const bool ISNULL = false;
				public const SboFieldSubType SUB_TYPE = SboFieldSubType.None;
				public const string DEFAULT_VALUE = "N";
			}
		}
	}
}
