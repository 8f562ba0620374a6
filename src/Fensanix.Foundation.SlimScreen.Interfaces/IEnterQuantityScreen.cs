/*
 * Defines a general quantity-entry screen. It is set up with a starting value, the number of
 * decimals, a maximum, the outer and inner unit with the inner quantity, batch, barcode and
 * best-before context, and GS1 settings. It also takes an optional extra button, a Back flag and
 * three label/info pairs. The entered value, Back or a button click return through ReplyChannel.
 */
using Fensanix.Foundation.Data.Sbo.Generators.BarcodeController;
using Fensanix.Foundation.GS1;
using System;

namespace Fensanix.Foundation.SlimScreen.Interfaces
{
    [Screen]
    public interface IEnterQuantityScreen : IBaseScreen
    {
        [ScreenInitialization]
        string InitialErrorKey { set; }

        [ScreenReplyInterface]
        IEnterQuantityScreenReply ReplyChannel { set; }

        [ScreenInitialization]
        double InitialQuantity { set; }

        [ScreenInitialization]
        int NumberOfDigitsAfterDecimal { set; }

        [ScreenInitialization]
        double MaximumQuantity { set; }

        [ScreenInitialization]
        string UOM { set; }

        [ScreenInitialization]
        string InnerUOM { set; }

        [ScreenInitialization]
        double InnerQuantity { set; }

        [ScreenInitialization]
        string TitleKey { set; }

        [ScreenInitialization]
        string BatchNumber { set; }

        [ScreenInitialization]
        string ItemBarCode { set; }

        [ScreenInitialization]
        DateTime? BestBeforeDate { set; }

        /// <summary>
        /// The GS1 application identifier tied to the quantity; it is set independently of
        /// ForceGS1_128, which is a separate flag.
        /// </summary>
        [ScreenInitialization]
        GS1ApplicationIdentifier ApplicationIdentifierForQuantity { set; }

        [ScreenInitialization]
        bool ForceGS1_128 { set; }

        [ScreenInitialization]
        string ButtonKey { set; }

        /// <summary>
        /// QuantityEntered takes a plain double, so with this flag the sign reaches the handler
        /// unchanged and no null reply is possible.
        /// </summary>
        [ScreenInitialization]
        bool AllowNegative { set; }

        [ScreenInitialization]
        IBarcodeController BarcodeController { set; }

        [ScreenInitialization]
        bool SetFocusToQuantityControl { set; }

        /// <summary>
        /// Label1/Info1 through Label3/Info3 are three independent label and value pairs, each set
        /// on its own.
        /// </summary>
        [ScreenInitialization]
        string Label1 { set; }

        [ScreenInitialization]
        string Info1 { set; }

        [ScreenInitialization]
        string Label2 { set; }

        [ScreenInitialization]
        string Info2 { set; }

        [ScreenInitialization]
        string Label3 { set; }

        [ScreenInitialization]
        string Info3 { set; }

        [ScreenInitialization]
        bool AllowToGoBack { set; }
    }

    public interface IEnterQuantityScreenReply
    {
        void QuantityEntered(double quantity);

        void BackRequested();

        void ButtonClicked(string buttonKey);
    }
}
