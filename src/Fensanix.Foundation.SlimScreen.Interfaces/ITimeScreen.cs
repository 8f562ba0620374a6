using Fensanix.Foundation.SlimScreen;

namespace Fensanix.Foundation.SlimScreen.Interfaces
{
    /// <summary>
    ///             Time screen - has no ForwardRequested and BackRequested buttons
    ///             ============================================================================
    ///             Initialization data:
    ///             - message key (string)
    ///
    ///             Reply channel:
    ///             -time clicked by user
    ///</summary>
    [Screen]
    public interface ITimeScreen : IBaseScreen
    {
        /// <summary>
        /// Message key
        /// </summary>
        [ScreenInitialization]
        string MessageKey
        {
            // Key of the message text.
            set;
        }

        /// <summary>
        /// Reply channel
        /// </summary>
        [ScreenReplyInterface]
        ITimeScreenReply ReplyChannel
        {
            // Only a time click comes back through this channel.
            set;
        }
    }

    /// <summary>
    /// Reply channel for the time screen; it has no back or forward request.
    /// </summary>
    public interface ITimeScreenReply
    {
        /// <summary>
        /// User clicked time in this screen
        /// </summary>
        void TimeClicked();
    }
}
