using System.Data;
using Fensanix.Foundation.SlimScreen;

namespace Fensanix.Foundation.SlimScreen.Interfaces.CycleCounting
{
    /// <summary>
    /// Screen to show the list of counted items
    /// </summary>
    [Screen]
    public interface IShowCountedItemsScreen : IBaseScreen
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
        /// Counted items data
        /// </summary>
        [ScreenInitialization]
        DataSet ItemsForCycleCountingDS
        {
            // Data set of counted items.
            set;
        }

        /// <summary>
        /// Title key of button
        /// </summary>
        [ScreenInitialization]
        string ButtonKey
        {
            // Key of the first button text.
            set;
        }

        /// <summary>
        /// Title key of button
        /// </summary>
        [ScreenInitialization]
        string ButtonKey2
        {
            // Key of the second button text; the pressed key comes back through ButtonClicked.
            set;
        }

        /// <summary>
        /// Error key
        /// </summary>
        [ScreenInitialization]
        string InitialErrorKey
        {
            // Key of an error to show when the screen opens.
            set;
        }

        /// <summary>
        /// Show location Code
        /// </summary>
        [ScreenInitialization]
        bool ShowLocationCode
        {
            // Governs whether location codes are shown.
            set;
        }

        /// <summary>
        /// reply channel
        /// </summary>
        [ScreenReplyInterface]
        IShowCountedItemsScreenReply ReplyChannel
        {
            // User actions come back through this channel.
            set;
        }
    }

    /// <summary>
    /// Reply channel for the counted items screen.
    /// </summary>
    public interface IShowCountedItemsScreenReply
    {
        /// <summary>
        /// User wants to forward
        /// </summary>
        void ForwardRequested();

        /// <summary>
        /// User wants to back
        /// </summary>
        void BackRequested();

        /// <summary>
        /// The chosen counted item, by internal key.
        /// </summary>
        void StockItemSelected(int internalKey);

        /// <summary>
        /// internalKey is null when no item is tied to the click.
        /// </summary>
        void ButtonClicked(string buttonKey, int? internalKey);
    }
}
