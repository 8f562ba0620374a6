/*
 * Stores a key on a button and sets its text from screen.GetMessage for that key, with optional
 * data appended.
 */
using Fensanix.Foundation.SlimScreen.WinGui;
using Fensanix.Foundation.WinGui;
using Fensanix.Foundation.WinGui.PocketSize;
using Button = Fensanix.Foundation.WinGui.Button;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize
{
    public static class ButtonExtensions
    {
        public static void SetHideKeyAndButtonText(this Button button, BaseScreen screen, string key, string data = null)
        {
            button.HideKey = key;
            // A null data appends nothing; a message "Next" with data "3" gives "Next 3".
            button.Text = screen.GetMessage(key) + (data != null ? " " + data : null);
        }
    }
}
