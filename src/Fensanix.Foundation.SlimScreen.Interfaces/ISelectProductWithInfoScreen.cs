using System.Data;
using Fensanix.Foundation.Barcode;
using Fensanix.Foundation.Data.Sbo.Generators.BarcodeController;
using Fensanix.Foundation.SlimScreen;

namespace Fensanix.Foundation.SlimScreen.Interfaces
{
    /// <summary>
    ///         Select product with additional info
    ///             ============================================================================
    ///             Initialization data:
    ///             - titlle key (string)
    ///             - product ds (DataSet, name: tableProduct) with minimum columns: 
    ///                                              - ItemCode
    ///                                              - ItemName
    ///                                              - Quantity
    ///                                              - BestBeforeDate
    ///                                              - BatchNumber
    ///                                              - SerialNumber
    ///                                              - DocEntry
    ///                                              - DocLineNum      
    ///                                              - ListOfExtraInfoForScanning
    ///                                              - ListOfExtraInfoColumnNamesForScanning
    ///                                              - Status
    ///                                              - GroupSortKey
    ///             - error screen key (string, if empy dialog is not displayed)
    ///             - allow to go back without selecting product (bool)
    ///             - button key (string)
    ///             - allow to send entered text (bool)
    ///             - send back selected row (bool)
    ///
    ///             Reply channel:
    ///             -product selected (string)
    ///             -button clicked (string)
    ///             -text entered (string)
    ///             -back is requested
    ///             -stop is requested
    ///</summary>
    [Screen]
    public interface ISelectProductWithInfoScreen : IBaseScreen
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
            // Table tableProduct with at least the columns listed in the type summary; fewer
            // columns break the screen's contract.
            set;
        }

        /// <summary>
        /// Error screen key
        /// </summary>
        [ScreenInitialization]
        string InitialErrorKey
        {
            // If empty, no error dialog is displayed.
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
        ISelectProductWithInfoScreenReply ReplyChannel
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
            // When true, text typed by the user comes back through TextEntered.
            set;
        }

        /// <summary>
        /// Provide to send back the selected row
        /// </summary>
        [ScreenInitialization]
        bool SendBackSelectedRow
        {
            // When true, a selection is reported as the whole DataRow through RowSelected instead
            // of the item code alone.
            set;
        }

        /// <summary>
        /// Barcode controller to detect properties of the barcode
        /// </summary>
        [ScreenInitialization]
        IBarcodeController BarcodeController
        {
            // Detects barcode properties; the result is the BarcodeContainer sent with each
            // selection.
            set;
        }

    }

    /// <summary>
    /// Reply channel for products with extra info; which selection call fires follows
    /// SendBackSelectedRow.
    /// </summary>
    public interface ISelectProductWithInfoScreenReply
    {
        /// <summary>
        /// Product is selected
        /// </summary>
        /// <param name="itemCode">Item code</param>
        /// <param name="barcodeContainer">Barcode container</param>
        void ProductSelected(string itemCode, BarcodeContainer barcodeContainer);

        /// <summary>
        /// Row is selected
        /// </summary>
        /// <param name="row">DataRow</param>
        /// <param name="barcodeContainer">Barcode container</param>
        void RowSelected(DataRow row, BarcodeContainer barcodeContainer);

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
