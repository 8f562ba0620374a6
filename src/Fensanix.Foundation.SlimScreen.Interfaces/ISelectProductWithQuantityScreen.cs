using System.Data;
using Fensanix.Foundation.SlimScreen;

namespace Fensanix.Foundation.SlimScreen.Interfaces
{
    /// <summary>
    /// Screen to select product with quantity
    /// </summary>
    [Screen]
    public interface ISelectProductWithQuantityScreen : IBaseScreen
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
        /// Product data set
        /// </summary>
        [ScreenInitialization]
        DataSet ProductDS
        {
            // Product rows with quantities.
            set;
        }

        /// <summary>
        /// Error screen key
        /// </summary>
        [ScreenInitialization]
        string InitialErrorKey
        {
            // Key of an error to show when the screen opens.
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
        /// Allow to go back without selecting a product
        /// </summary>
        [ScreenInitialization]
        bool AllowNoSelection
        {
            // When false, the user is expected to pick a product before leaving.
            set;
        }

        /// <summary>
        /// reply channel
        /// </summary>
        [ScreenReplyInterface]
        ISelectProductWithQuantityScreenReply ReplyChannel
        {
            // User actions come back through this channel.
            set;
        }

        /// <summary>
        /// Button key
        /// </summary>
        [ScreenInitialization]
        string ButtonKey
        {
            // Key of the button text; its click reports through ButtonClicked.
            set;
        }

        /// <summary>
        /// Allow to send entered text
        /// </summary>
        [ScreenInitialization]
        bool AllowToSendEnteredText
        {
            // When true, typed text comes back through TextEntered.
            set;
        }

        /// <summary>
        /// Provide to send back the selected row
        /// </summary>
        [ScreenInitialization]
        bool SendBackSelectedRow
        {
            // When true, the chosen DataRow comes back through RowSelected instead of
            // ProductSelected.
            set;
        }

    }

    /// <summary>
    /// Reply channel for products with quantity; unlike the info screen, no barcode container is
    /// passed.
    /// </summary>
    public interface ISelectProductWithQuantityScreenReply
    {
        /// <summary>
        /// Product is selected
        /// </summary>
        /// <param name="itemCode">Item code</param>
        void ProductSelected(string itemCode);

        /// <summary>
        /// Row is selected
        /// </summary>
        /// <param name="row">DataRow</param>
        void RowSelected(DataRow row);

        /// <summary>
        /// Text is entered
        /// </summary>
        /// <param name="text">Text</param>
        void TextEntered(string text);

        /// <summary>
        /// Button is clicked
        /// </summary>
        void ButtonClicked();
        
        /// <summary>
        /// User wants to back
        /// </summary>
        void BackRequested();

        /// <summary>
        /// User wants to stop
        /// </summary>
        void StopRequested();
    }
}
