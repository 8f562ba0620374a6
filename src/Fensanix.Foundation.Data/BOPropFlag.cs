/*
 * Declares a byte-sized flags enum of three single-bit values that can be combined.
 */
namespace Fensanix.Foundation.Data
{
	[System.Flags]
	public enum BOPropFlag : byte
	{
		OldValue = 0x01,
		NewValue = 0x02,
		/// <summary>
		/// Written as decimal 4, the third bit, so setting all three flags gives 7.
		/// </summary>
		Implicit = 4,
	}
}
