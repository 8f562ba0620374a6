using System.Data;
using Fensanix.Foundation.SlimScreen;

namespace Fensanix.Foundation.SlimScreen.Interfaces
{
    /// <summary>
    ///             Selects the license plate for receipt
    ///             ============================================================================
    ///             Initialization data:
    ///             - title key (string)
    ///             - data set containing asked data (DataSet)
    ///             - error message key (string)
    ///
    ///             Reply channel:
    ///             -license plate selected (string)
    ///             -back is requested
    ///</summary>
    [Screen]
    public interface ISelectLicensePlateScreen : IBaseScreen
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
        /// License plate data set
        /// </summary>
        [ScreenInitialization]
        DataSet LicensePlateDS
        {
            // License plate rows the user picks from.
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
        ISelectLicensePlateScreenReply ReplyChannel
        {
            // User actions come back through this channel.
            set;
        }

        /// <summary>
        /// Allow empty license plate
        /// </summary>
        [ScreenInitialization]
        bool AllowEmptyLicensePlate
        {
            // Governs whether an empty plate may be returned through LicensePlateSelected.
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
    /// Reply channel for the license plate screen; the plate is returned as a plain string.
    /// </summary>
    public interface ISelectLicensePlateScreenReply
    {
        /// <summary>
        /// License plate is selected
        /// </summary>
        /// <param name="licensePlate">License plate</param>
        void LicensePlateSelected(string licensePlate);

        /// <summary>
        /// User wants to back
        /// </summary>
        void BackRequested();
    }
}
