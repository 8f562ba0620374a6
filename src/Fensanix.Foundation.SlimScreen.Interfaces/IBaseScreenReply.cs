/*
 * A screen calls this to report a quick-access menu button click, passing that button's keys.
 */
namespace Fensanix.Foundation.SlimScreen.Interfaces
{
    public interface IBaseScreenReply
    {
        void QuickAccessMenuButtonClicked(string[] buttonKeys);
    }
}
