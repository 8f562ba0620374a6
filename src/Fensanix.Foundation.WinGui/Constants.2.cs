/*
 * Holds UIAPrefix, an internal string constant shared within this assembly.
 */
namespace Fensanix.Foundation.WinGui
{
    class Constants
    {
        internal const string UIAPrefix = "uia_";
    }
}
