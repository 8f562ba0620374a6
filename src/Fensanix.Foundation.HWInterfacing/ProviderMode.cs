/*
 * Lists provider modes with fixed numeric values: disabled, simulated or enabled.
 */
namespace Fensanix.Foundation.HWInterfacing
{
    public enum ProviderMode
    {
        Disabled = 0,

        Simulated = 1,

        Enabled = 2
    }
}
