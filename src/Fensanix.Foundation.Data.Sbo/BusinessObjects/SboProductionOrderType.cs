/*
 * Production order kinds, numbered standard 0, special 1, disassembly 2.
 */
namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
	public enum SboProductionOrderType
	{
		Standard = 0,
		Special = 1,
		Disassembly = 2
	}
}
