using Fensanix.Foundation.SlimScreen;

namespace Fensanix.Foundation.SlimScreen.Interfaces
{
    /// <summary>
    /// Reply channel for a screen of selectable buttons; the key passed to ButtonClicked tells the
    /// caller which button was pressed.
    /// </summary>
    public interface ISelectButtonScreenReply
    {
        /// <summary>
        /// Button is clicked
        /// </summary>
        /// <param name="buttonKey">Button key</param>
        void ButtonClicked(string buttonKey);

        /// <summary>
        /// User wants to back
        /// </summary>
        void BackRequested();

        /// <summary>
        /// Stop is requested by user
        /// </summary>
        void StopRequested();

        /// <summary>
        /// User wants to forward
        /// </summary>
        void ForwardRequested();
    }
}
