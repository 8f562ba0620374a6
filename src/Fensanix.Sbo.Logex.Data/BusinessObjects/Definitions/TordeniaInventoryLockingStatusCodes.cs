/*
 * The three locking states stored for inventory, as upper-case string codes.
 */
namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions
{
	public static class TordeniaInventoryLockingStatusCodes
	{
		public const string FREE_CODE = "FREE";
		public const string RESERVED_CODE = "RESERVED";
		public const string LOCKED_CODE = "LOCKED";
	}
}
