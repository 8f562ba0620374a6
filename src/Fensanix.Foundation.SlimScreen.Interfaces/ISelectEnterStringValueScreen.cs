using System.Data;
using Fensanix.Foundation.SlimScreen;

namespace Fensanix.Foundation.SlimScreen.Interfaces
{
    /// <summary>
    ///             Selects string value for screen
    ///             ============================================================================
    ///             Initialization data:
    ///             - title key (string)
    ///             - data set containing asked data (DataSet)
    ///
    ///             Reply channel:
    ///             -string value selected (string)
    ///             -back is requested
    ///</summary>
    [Screen]
    public interface ISelectEnterStringValueScreen : IBaseScreen
    {
        /// <summary>
        /// Title key suffix
        /// </summary>
        [ScreenInitialization]
        string TitleKeySuffix
        {
            // Suffix used together with TitleKey in building the title.
            set;
        }
            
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
        /// String value data set
        /// </summary>
        [ScreenInitialization]
        DataSet StringValueDS
        {
            // Rows of values the user may pick.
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
        ISelectEnterStringValueScreenReply ReplyChannel
        {
            // User actions come back through this channel.
            set;
        }

        /// <summary>
        /// Allow empty string value
        /// </summary>
        [ScreenInitialization]
        bool AllowEmptyStringValue
        {
            // Governs whether an empty string may be returned through StringValueSelected.
            set;
        }

        /// <summary>
        /// Only select string value
        /// </summary>
        [ScreenInitialization]
        bool OnlySelectStringValue
        {
            // Governs whether the value must come from the data set rather than be typed freely.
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

        /// <summary>
        /// Item description
        /// </summary>
        [ScreenInitialization]
        string ItemDescription
        {
            // Item description text for the screen.
            set; 
        }

        /// <summary>
        /// Batch number
        /// </summary>
        [ScreenInitialization]
        string BatchNumber
        {
            // Batch number passed in as start data.
            set;
        }

        /// <summary>
        /// Serial number
        /// </summary>
        [ScreenInitialization]
        string SerialNumber
        {
            // Serial number passed in as start data.
            set;
        }
    }

    /// <summary>
    /// Reply channel for entering or choosing a string value.
    /// </summary>
    public interface ISelectEnterStringValueScreenReply
    {
        /// <summary>
        /// String value is selected
        /// </summary>
        /// <param name="stringValue">String value</param>
        void StringValueSelected(string stringValue);

        /// <summary>
        /// User wants to back
        /// </summary>
        void BackRequested();
    }
}
