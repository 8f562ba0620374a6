using Fensanix.Foundation.Data.Sbo.Generators.BarcodeController;
using Fensanix.Foundation.SlimScreen;

namespace Fensanix.Foundation.SlimScreen.Interfaces
{
    /// <summary>
    /// Screen to show the image according the image paths
    /// </summary>
    [Screen]
    public interface IShowImageScreen : IBaseScreen
    {
        /// <summary>
        /// Title
        /// </summary>
        [ScreenInitialization]
        string TitleKey
        {
            // Key of the title text.
            set;
        }

        /// <summary>
        /// Message
        /// </summary>
        [ScreenInitialization]
        string MessageKey
        {
            // Key of the message text.
            set;
        }

        /// <summary>
        /// Image path
        /// </summary>
        [ScreenInitialization]
        string ImagePath
        {
            // Path of the image to show.
            set;
        }

        /// <summary>
        /// Allow to scan
        /// </summary>
        [ScreenInitialization]
        bool AllowToScan
        {
            // When true, scans are reported through BarcodeScanned.
            set;
        }

        /// <summary>
        /// Scan label
        /// </summary>
        [ScreenInitialization]
        string ScanLabelKey
        {
            // Key of the label beside the scan field.
            set;
        }

        /// <summary>
        /// Barcode controller
        /// </summary>
        [ScreenInitialization]
        IBarcodeController BarcodeController
        {
            // Turns scans into the BarcodeContainer passed to BarcodeScanned.
            set;
        }

        /// <summary>
        /// Enabled tool bar buttons see <see cref="KnownToolBarButtonsEnabled"/>
        /// </summary>
        [ScreenInitialization]
        int EnabledToolBarButtons
        {
            // Flag set from KnownToolBarButtonsEnabled, held in an int.
            set;
        }

        /// <summary>
        /// reply channel
        /// </summary>
        [ScreenReplyInterface]
        IShowImageScreenReply ReplyChannel
        {
            // User actions come back through this channel.
            set;
        }
    }

    /// <summary>
    /// Reply channel for the image screen.
    /// </summary>
    public interface IShowImageScreenReply
    {
        /// <summary>
        /// User wants to back
        /// </summary>
        void BackRequested();

        /// <summary>
        /// User wants to forward
        /// </summary>
        void ForwardRequested();

        /// <summary>
        /// Barcode is scanned
        /// </summary>
        /// <param name="barcode">Barcode container</param>
        void BarcodeScanned(Barcode.BarcodeContainer barcode);
    }
}
