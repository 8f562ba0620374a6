using System.Data;
using Fensanix.Foundation.SlimScreen;

namespace Fensanix.Foundation.SlimScreen.Interfaces
{
    /// <summary>
    ///             Selects the location for production
    ///             ============================================================================
    ///             Initialization data:
    ///             - title key (string)
    ///             - button key (string)
    ///             - data set containing asked data (DataSet)
    ///             
    ///             Reply channel:
    ///             -location selected (string)
    ///             -refresh is requested
    ///             -back is requested
    ///             -stop is requested
    ///             -button is clicked
    ///</summary>
    [Screen]
    public interface ISelectLocationScreen : IBaseScreen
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
        /// Location data set
        /// </summary>
        [ScreenInitialization]
        DataSet LocationDS
        {
            // Location rows; a selection returns both location and warehouse code.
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
        /// Button key 
        /// </summary>
        [ScreenInitialization]
        string ButtonKey
        {
            // Key of the button text; its click reports through ButtonClicked with no arguments.
            set;
        }

        /// <summary>
        /// Show stop button
        /// </summary>
        [ScreenInitialization]
        bool ShowStopButton
        {
            // Governs whether the stop button is shown.
            set;
        }

        /// <summary>
        /// Show refresh button
        /// </summary>
        [ScreenInitialization]
        bool ShowRefreshButton
        {
            // Governs whether the refresh button is shown.
            set;
        }

        /// <summary>
        /// Reply channel
        /// </summary>
        [ScreenReplyInterface]
        ISelectLocationScreenReply ReplyChannel
        {
            // User actions come back through this channel.
            set;
        }
    }

    /// <summary>
    /// Reply channel for the location screen; LocationSelected always passes the warehouse code
    /// beside the location code.
    /// </summary>
    public interface ISelectLocationScreenReply
    {
        /// <summary>
        /// Location is selected
        /// </summary>
        /// <param name="locationCode">Location code</param>
        /// <param name="warehouseCode">Warehouse code</param>
        void LocationSelected(string locationCode, string warehouseCode);

        /// <summary>
        /// Button is clicked
        /// </summary>
        void ButtonClicked();

        /// <summary>
        /// User wants to back
        /// </summary>
        void BackRequested();

        /// <summary>
        /// User pressed refresh from the screen
        /// </summary>
        void RefreshRequested();

        /// <summary>
        /// User want to stop
        /// </summary>
        void StopRequested();
    }
}
