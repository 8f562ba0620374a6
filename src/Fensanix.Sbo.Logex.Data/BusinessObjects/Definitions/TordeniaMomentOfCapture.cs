/*
 * Capture at start or end; Start, being zero, is the default.
 */
namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions
{
	public enum TordeniaMomentOfCapture
	{
		Start = 0,
		End = 1
	}
}
