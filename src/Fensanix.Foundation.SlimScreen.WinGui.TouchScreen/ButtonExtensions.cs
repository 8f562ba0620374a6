using Fensanix.Foundation.SlimScreen.WinGui.TouchScreen;
using Fensanix.Foundation.WinGui;
using Fensanix.Foundation.WinGui.TouchScreen;

namespace Fensanix.Foundation.SlimScreen.WinGui.TouchScreen
{
    /// <summary>
    /// Extensions for Button
    /// </summary>
    public static class ButtonExtensions
    {
        /// <summary>
        /// Sets the hide key and language specific text.
        /// </summary>
        /// <param name="button">The button.</param>
        /// <param name="screen">The screen that provides the language specific text.</param>
        /// <param name="key">The key used for parameters and language specific text.</param>
        /// <param name="data">Optional. Text appended after the language specific text.</param>
        public static void SetHideKeyAndButtonText(this Fensanix.Foundation.WinGui.Button button, BaseScreen screen, string key, string data = null)
        {
            //Set the hide key so we can easily identify which button is which also setting on the technical name
            button.HideKey = key;
            //Set the displayed text
            button.Text = screen.GetMessage(key) + (data != null ? " " + data : "");
        }   
    }
}
