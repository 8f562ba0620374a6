/*
 * Wave workload progress as powers of two; zero is not a member.
 */
namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions
{
	public enum TordeniaWaveWorkLoadStatusCodes
	{
		NotStarted = 1,
		InProgress = 2,
		Shipped = 4
	}
}
