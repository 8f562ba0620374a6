using System.Data;
using Fensanix.Foundation.Data.Sbo.Generators.BarcodeController;
using Fensanix.Foundation.SlimScreen;

namespace Fensanix.Foundation.SlimScreen.Interfaces
{
    /// <summary>
    /// Screen to select an stock item
    /// </summary>
    [Screen]
    public interface ISelectStockItemScreen : IBaseScreen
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
        /// Title key of button
        /// </summary>
        [ScreenInitialization]
        string ButtonKey
        {
            // Key of the first button text; its key comes back through ButtonClicked.
            set;
        }

        /// <summary>
        /// Title key of button
        /// </summary>
        [ScreenInitialization]
        string ButtonKey2
        {
            // Key of the second button text, told apart from the first by the key in
            // ButtonClicked.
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
        /// reply channel
        /// </summary>
        [ScreenReplyInterface]
        ISelectStockItemScreenReply ReplyChannel
        {
            // User actions come back through this channel.
            set;
        }

        /// <summary>
        /// DataSet StockItem - StockItem_KnownFields
        /// </summary>
        [ScreenInitialization]
        DataSet DSStockItem
        {
            // Stock item rows, laid out by StockItem_KnownFields.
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

        /// <summary>
        /// Master SSCC, if exists
        /// </summary>
        [ScreenInitialization]
        string MasterSSCC
        {
            // Master SSCC when one exists.
            set;
        }

        /// <summary>
        /// Controller for scanned barcodes on this screen.
        /// </summary>
        [ScreenInitialization]
        IBarcodeController BarcodeController
        {
            // Set together with the other start data.
            set;
        }

    }

    /// <summary>
    /// Reply channel for the stock item screen; items are identified by integer internal key.
    /// </summary>
    public interface ISelectStockItemScreenReply
    {
        /// <summary>
        /// The chosen stock item, by internal key.
        /// </summary>
        void StockItemSelected(int internalKey);

        /// <summary>
        /// User wants to go back.
        /// </summary>
        void BackRequested();

        /// <summary>
        /// User wants to go forward.
        /// </summary>
        void ForwardRequested();

        /// <summary>
        /// User wants to stop.
        /// </summary>
        void StopRequested();

        /// <summary>
        /// Asks to remove the content of the item with this internal key.
        /// </summary>
        void DeleteContentRequested(int internalKey);

        /// <summary>
        /// internalKey is null when no stock item is tied to the click.
        /// </summary>
        void ButtonClicked(string buttonKey, int? internalKey);
    }
}
