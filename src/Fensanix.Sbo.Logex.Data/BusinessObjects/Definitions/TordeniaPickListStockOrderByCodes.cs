/*
 * Order-by codes for stock on pick lists and for stock replenishment.
 */
namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions
{
	public static class TordeniaPickListStockOrderByCodes
	{
		public const string DEFAULT = "*DEFAULT*";
		/// <summary>
		/// Unlike the starred markers, this value is a literal column list with quoted identifiers,
		/// in ORDER BY form.
		/// </summary>
		public const string LOWEST_QUANTITY_FIRST = "\"Quantity\", \"IsPickLoc\" DESC, \"LogUnitIdentKey_IsNull\" DESC, \"LogUnitIdentKey\", \"InternalKey\"";
		public const string BIGGEST_PALLET_FIRST = "*BIGGEST PALLET FIRST*";
	}
	public static class TordeniaReplenishStockOrderByCodes
	{
		public const string FEFO = "FEFO";
		public const string FIFO = "FIFO";
		public const string FEFO_ITRI = "FEFO_ITRI";
	}
}
