using System.Data;
using Fensanix.Foundation.SlimScreen;

namespace Fensanix.Foundation.SlimScreen.Interfaces
{
    /// <summary>
    ///             Selects the driver for sales
    ///             ============================================================================
    ///             Initialization data:
    ///             - title key (string)
    ///             - data set containing asked data (DataSet)
    ///             - error message key (string)
    ///
    ///             Reply channel:
    ///             -driver name selected (string)
    ///             -back is requested
    ///</summary>
    [Screen]
    public interface ISelectDriverScreen : IBaseScreen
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
        /// Driver data set
        /// </summary>
        [ScreenInitialization]
        DataSet DriverDS
        {
            // Driver rows the user picks from.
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
        /// reply channel
        /// </summary>
        [ScreenReplyInterface]
        ISelectDriverScreenReply ReplyChannel
        {
            // User actions come back through this channel.
            set;
        }

        /// <summary>
        /// Allow empty driver name
        /// </summary>
        [ScreenInitialization]
        bool AllowEmptyDriverName
        {
            // Governs whether an empty driver name may be returned through DriverSelected.
            set;
        }

        /// <summary>
        /// Allow to go back
        /// </summary>
        [ScreenInitialization]
        bool AllowToGoBack
        {
            // Governs whether back navigation is allowed.
            set;
        }

    }

    /// <summary>
    /// Reply channel for the driver screen; the driver is identified by name, not by code.
    /// </summary>
    public interface ISelectDriverScreenReply
    {
        /// <summary>
        /// Driver is selected
        /// </summary>
        /// <param name="driverName">Driver name</param>
        void DriverSelected(string driverName);

        /// <summary>
        /// User wants to back
        /// </summary>
        void BackRequested();
    }
}
