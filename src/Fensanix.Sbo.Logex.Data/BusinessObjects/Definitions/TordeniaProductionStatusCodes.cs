/*
 * Production status as powers of two; zero is not a member.
 */
namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions
{
	public enum TordeniaProductionStatusCodes
	{
		Planned = 1,
		Started = 2,
		OnHold = 4,
		Closed = 8
	}
}
