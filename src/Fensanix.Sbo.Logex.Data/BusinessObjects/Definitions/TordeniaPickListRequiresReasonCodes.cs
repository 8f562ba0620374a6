/*
 * Whether a pick list needs no reason, a free-text reason or one chosen from a list.
 */
namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions
{
	public static class TordeniaPickListRequiresReasonCodes
	{
		public const string REQUIRES_NO_REASON = "RequiresNoReason";
		public const string REQUIRES_REASON_FREE_TEXT = "RequiresReasonFreeText";
		public const string REQUIRES_SELECTED_REASON = "RequiresSelectedReason";
	}
}
