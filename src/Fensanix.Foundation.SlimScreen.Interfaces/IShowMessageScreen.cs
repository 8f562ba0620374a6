using Fensanix.Foundation.SlimScreen;

namespace Fensanix.Foundation.SlimScreen.Interfaces
{
    /// <summary>
    /// Screen to show the message and wait for the action of the user
    /// </summary>
    [Screen]
    public interface IShowMessageScreen : IBaseScreen
    {
        /// <summary>
        /// Message key
        /// </summary>
        [ScreenInitialization]
        string MessageKey
        {
            // Key of the message, looked up unless NoTranslationOfMessageKey is set.
            set;
        }

        /// <summary>
        /// No translation of message key
        /// </summary>
        [ScreenInitialization]
        bool NoTranslationOfMessageKey
        {
            // When true, MessageKey is shown as given instead of being translated.
            set;
        }

        /// <summary>
        /// Message addendum
        /// </summary>
        [ScreenInitialization]
        string MessageAddendum
        {
            // Extra text added to the message.
            set;
        }

        /// <summary>
        /// Initial value of FensaNix error
        /// </summary>
        [ScreenInitialization]
        Foundation.FensanixError TordeniaError
        {
            // Error object handed in as start data.
            set;
        }

        /// <summary>
        /// Show button
        /// </summary>
        [ScreenInitialization]
        bool ShowButton
        {
            // Governs whether the confirm button is shown.
            set;
        }

        /// <summary>
        /// Max time for message in mS
        /// 0 = no limitation
        /// </summary>
        [ScreenInitialization]
        int MaxTimeForMessage
        {
            // Milliseconds, so 3000 is three seconds; 0 means no limit.
            set;
        }

        /// <summary>
        /// Reply channel
        /// </summary>
        [ScreenReplyInterface]
        IShowMessageScreenReply ReplyChannel
        {
            // User actions come back through this channel.
            set;
        }

        /// <summary>
        /// Is error message
        /// </summary>
        [ScreenInitialization]
        bool IsError
        {
            // Marks the message as an error.
            set;
        }

        /// <summary>
        /// Parameters for string.Format
        /// </summary>
        [ScreenInitialization]
        object[] Parameters
        {
            // Values put into the placeholders of the message by string.Format, for example {0}.
            set;
        }
    }

    /// <summary>
    /// Reply channel for the message screen; OK is its only reply.
    /// </summary>
    public interface IShowMessageScreenReply
    {
        /// <summary>
        /// User confirms message
        /// </summary>
        void OK();
    }
}
