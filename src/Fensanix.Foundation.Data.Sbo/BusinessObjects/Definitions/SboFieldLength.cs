/*
 * Gives fixed int lengths for the code and name fields of items, business partners and warehouses.
 */
namespace Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions
{
	public class SboFieldLength
	{
		public const int ItemCode = 50;
		public const int ItemName = 200;
		public const int BusinessPartnerCode = 15;
		public const int BusinessPartnerName = 100;
		public const int WarehouseCode = 8;
		public const int WarehouseName = 100;
	}
}
