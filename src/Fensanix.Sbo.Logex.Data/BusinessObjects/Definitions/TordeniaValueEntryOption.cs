/*
 * Entry options for a value; Required, being zero, is the default.
 */
namespace Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions
{
	public enum TordeniaValueEntryOption
	{
		Required = 0,
		Optional = 1,
		Hidden = 2
	}
}
