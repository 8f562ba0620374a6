/*
 * Print and preview events, held as the fixed numbers 90 and 91.
 */
namespace Fensanix.Foundation.SboGui
{
    public enum SboPrintEventType
    {
        PRINT = 90,
        PREVIEW = 91
    }
}
