/*
 * Wave ordering codes: priority before due date, or the reverse, then wave key.
 */
namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions
{
	public static class TordeniaWaveOrderByCodes
	{
		public const string PRIORITY_DUE_KEY = "PriorityDueDateWaveKey";
		public const string DUE_PRIORITY_KEY = "DueDatePriorityWaveKey";
	}
}
