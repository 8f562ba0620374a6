/*
 * Quality status codes, each at most eight characters long; the quarantine code is cut to
 * QUARANTI, so match it exactly as written.
 */
namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions
{
	public static class TordeniaQualityStatusCodes
	{
		public const string RELEASED_CODE = "RELEASED";
		public const string REJECTED_CODE = "REJECTED";
		public const string QUARANTINE_CODE = "QUARANTI";
		public const string RETURNED_CODE = "RETURNED";
		public const string BLOCKED_CODE = "BLOCKED";
		public const string SHIPPING_UNDER_QUARANTINE_CODE = "SUQ";
	}
}
