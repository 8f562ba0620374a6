using System.Data;
using Fensanix.Foundation.SlimScreen;

namespace Fensanix.Foundation.SlimScreen.Interfaces
{
    /// <summary>
    ///             Show remarks table
    ///             ============================================================================
    ///             Initialization data:
    ///             - remarks table (DataTable, name - remarksTable)
    ///
    ///             Reply channel:
    ///             -forward is requested
    ///             -back is requested
    ///</summary>
    [Screen]
    public interface IShowRemarksScreen : IBaseScreen
    {
        /// <summary>
        /// Remarks table
        /// </summary>
        [ScreenInitialization]
        DataTable RemarksTable
        {
            // Table named remarksTable.
            set;
        }

        /// <summary>
        /// Reply channel
        /// </summary>
        [ScreenReplyInterface]
        IShowRemarksScreenReply ReplyChannel
        {
            // User actions come back through this channel.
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
    }

    /// <summary>
    /// Reply channel for the remarks screen.
    /// </summary>
    public interface IShowRemarksScreenReply
    {
        /// <summary>
        /// The user wants to forward
        /// </summary>
        void ForwardRequested();

        /// <summary>
        /// The user wants to back
        /// </summary>
        void BackRequested();
    }
}
