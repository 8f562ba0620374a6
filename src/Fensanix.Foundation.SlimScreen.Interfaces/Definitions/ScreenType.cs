/*
 * Two screen kinds, where Default has value 0 and Menu has value 1 by declaration order.
 */
namespace Fensanix.Foundation.SlimScreen.Interfaces.Definitions
{
    public enum ScreenType
    {
        Default,
        Menu
    }
}
