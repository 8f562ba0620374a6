using System.Data;
using Fensanix.Foundation.Barcode;
using Fensanix.Foundation.Data.Sbo.Generators.BarcodeController;
using Fensanix.Foundation.SlimScreen;

namespace Fensanix.Foundation.SlimScreen.Interfaces
{
    /// <summary>
    ///             Select SSCC
    ///             ============================================================================
    ///             Initialization data:
    ///             - screen title (string)
    ///             - SSCC data set (DataSet)
    ///             - initial error key (string)
    ///             - show button No SSCC (bool)
    ///
    ///             Reply channel:
    ///             - SSCC selected (string, int)
    ///             - back requested
    ///             - no SSCC requested
    ///</summary>
    [Screen]
    public interface ISelectSSCCScreen : IBaseScreen
    {
        /// <summary>
        /// Title key
        /// </summary>
        [ScreenInitialization]
        string TitleKey
        {
            // Key of the title text.
            set;
        }
            
        /// <summary>
        /// SSCC data set
        /// </summary>
        [ScreenInitialization]
        DataSet SSCCDS
        {
            // SSCC rows; a selection returns the SSCC string with its integer LUID.
            set;
        }

        /// <summary>
        /// Error message key
        /// </summary>
        [ScreenInitialization]
        string InitialErrorKey
        {
            // Key of an error to show when the screen opens.
            set;
        }

        /// <summary>
        /// Reply channel
        /// </summary>
        [ScreenReplyInterface]
        ISelectSSCCScreenReply ReplyChannel
        {
            // User actions come back through this channel.
            set;
        }

        /// <summary>
        /// Show No SSCC button
        /// </summary>
        [ScreenInitialization]
        bool ShowButtonNoSSCC
        {
            // Governs whether the No SSCC button is shown; pressing it calls NoSSCC.
            set;
        }

        /// <summary>
        /// Button key
        /// </summary>
        [ScreenInitialization]
        string ButtonKey
        {
            // Key of the button text; the click returns the key through ButtonClicked.
            set;
        }

        /// <summary>
        /// Barcode controller to detect correct media types
        /// </summary>
        [ScreenInitialization]
        IBarcodeController BarcodeController
        {
            // Used to detect the media types of scanned barcodes.
            set;
        }

        /// <summary>
        /// Identify if quantity value is used
        /// </summary>
        [ScreenInitialization]
        bool HasQuantity
        {
            // Identifies whether a quantity value is used.
            set;
        }
    }

    /// <summary>
    /// Reply channel for the SSCC screen; NoSSCC continues without one rather than going back.
    /// </summary>
    public interface ISelectSSCCScreenReply
    {
        /// <summary>
        /// SSCC is selected
        /// </summary>
        /// <param name="sscc">SSCC</param>
        /// <param name="luid">LUID</param>
        void SSCCSelected(string sscc, int luid);

        /// <summary>
        /// User wants to back
        /// </summary>
        void BackRequested();

        /// <summary>
        /// User wants to continue with no SSCC
        /// </summary>
        void NoSSCC();

        /// <summary>
        /// Button is clicked
        /// </summary>
        /// <param name="buttonKey">Button key</param>
        void ButtonClicked(string buttonKey);
    }
}
