using System.Data;
using Fensanix.Foundation.SlimScreen;

namespace Fensanix.Foundation.SlimScreen.Interfaces
{
    /// <summary>
    ///             Selects the reason for sales
    ///             ============================================================================
    ///             Initialization data:
    ///             - title key (string)
    ///             - message key (string)
    ///             - message params (object[])
    ///             - data set containing asked data (DataSet)
    ///             - error message key (string)
    ///
    ///             Reply channel:
    ///             -reason code selected (string)
    ///             -back is requested
    ///</summary>
    [Screen]
    public interface ISelectReasonScreen : IBaseScreen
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
        /// Message key
        /// </summary>
        [ScreenInitialization]
        string MessageKey
        {
            // Key of a message shown with the reasons, formatted with MessageParams.
            set;
        }

        /// <summary>
        /// Message params
        /// </summary>
        [ScreenInitialization]
        object[] MessageParams
        {
            // Values for the placeholders of MessageKey.
            set;
        }
            
        /// <summary>
        /// Reason data set
        /// </summary>
        [ScreenInitialization]
        DataSet ReasonDS
        {
            // Rows the user picks a reason from; only the reason code comes back.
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
        ISelectReasonScreenReply ReplyChannel
        {
            // User actions come back through this channel.
            set;
        }
    }

    /// <summary>
    /// Reply channel for the reason screen.
    /// </summary>
    public interface ISelectReasonScreenReply
    {
        /// <summary>
        /// Reason is selected
        /// </summary>
        /// <param name="reasonCode">Reason code</param>
        void ReasonSelected(string reasonCode);

        /// <summary>
        /// User wants to back
        /// </summary>
        void BackRequested();
    }
}
