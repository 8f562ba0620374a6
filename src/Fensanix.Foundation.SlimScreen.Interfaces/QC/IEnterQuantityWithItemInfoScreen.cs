using System.Linq;
using Fensanix.Foundation.GS1;

namespace Fensanix.Foundation.SlimScreen.Interfaces.QC
{
    /// <summary>
    /// Interface for the quantity entry screen with info about the item in focus
    /// </summary>
    [Screen]
    public interface IEnterQuantityWithItemInfoScreen : IBaseScreen
    {
        /// <summary>
        /// Reply channel for the quantity edit screen
        /// </summary>
        [ScreenReplyInterface]
        IEnterQuantityWithItemInfoScreenReply ReplyChannel { set; }

        /// <summary>
        /// The initial (default) quantity for the quantity edit dialog
        /// </summary>
        [ScreenInitialization]
        double InitialQuantity { set; }

        /// <summary>
        /// The number of digits allowed after the decimal point.
        /// </summary>
        [ScreenInitialization]
        int NumberOfDigitsAfterDecimal { set; }

        /// <summary>
        /// The maximum value allowed for entry.
        /// </summary>
        [ScreenInitialization]
        double MaximumQuantity { set; }

        /// <summary>
        /// Unit of measure for of the quantity field
        /// </summary>
        [ScreenInitialization]
        string UOM { set; }

        /// <summary>
        /// Title key of the dialog.
        /// </summary>
        [ScreenInitialization]
        string TitleKey { set; }

        /// <summary>
        /// Initial displayed error (language key)
        /// </summary>
        [ScreenInitialization]
        string InitialErrorKey { set; }


        /// <summary>
        /// Text of the additional info message
        /// </summary>
        [ScreenInitialization]
        string InfoMessageKey { set; }

        /// <summary>
        /// Additional info value to be displayed
        /// </summary>
        [ScreenInitialization]
        string InfoValue { set; }

        /// <summary>
        /// Value of quantity that will be showed.
        /// </summary>
        [ScreenInitialization]
        double? DefaultQuantity { set; }

        /// <summary>
        /// Key of the message that will be showed in status bar when DefaultQuantity is set.
        /// </summary>
        [ScreenInitialization]
        string DefaultQuantityMessageKey { set; }

        /// <summary>
        /// Zero can be entered (and is allowed)
        /// </summary>
        [ScreenInitialization]
        bool AllowZero { set; }

        /// <summary>
        /// Negative value can be entered (and is allowed)
        /// </summary>
        [ScreenInitialization]
        bool AllowNegative { set; }

        /// <summary>
        /// Gets or sets measuement type for weight from GS1 barcode (Product Item)
        /// </summary>
        [ScreenInitialization]
        TordeniaItemGS1MeasureType GS1WeightAI { set; }

        /// <summary>
        /// The minimum value allowed for entry.
        /// </summary>
        [ScreenInitialization]
        double? MinQuantity { set; }

        /// <summary>
        /// Key of the message that will be showed in screen body when MinQuantity is set
        /// </summary>
        [ScreenInitialization]
        string MinQuantityMessageKey { set; }

        /// <summary>
        /// Document number of the item in focus
        /// </summary>
        [ScreenInitialization]
        int DocNum { set; }

        /// <summary>
        /// Item code of the item in focus
        /// </summary>
        [ScreenInitialization]
        string ItemCode { set; }

        /// <summary>
        /// Item description of the item in focus
        /// </summary>
        [ScreenInitialization]
        string ItemDescription { set; }

        /// <summary>
        /// Batch number of the item in focus
        /// </summary>
        [ScreenInitialization]
        string BatchNumber { set; }
    }

    /// <summary>
    /// Interface for the quantity edit screen reply channel
    /// </summary>
    public interface IEnterQuantityWithItemInfoScreenReply
    {
        /// <summary>
        /// Quantity was entered
        /// </summary>
        /// <param name="quantity">The edited quantity</param>
        void QuantityEntered(double quantity);

        /// <summary>
        /// Back was pressed.
        /// </summary>
        void BackRequested();
    }
}
