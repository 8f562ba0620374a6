/*
 * Defines a barcode-scanning screen. It is set up with title and error key with parameters,
 * allowed buttons, a Stop flag, whether GS1-128 is allowed, which image to show and a barcode
 * controller. It reports the raw data, Back, Stop, Forward or a button key.
 */
using Fensanix.Foundation.Data.Sbo.Generators.BarcodeController;

namespace Fensanix.Foundation.SlimScreen.Interfaces
{
    [Screen]
    public interface IIdentifyBarcodeScreen : IBaseScreen
    {
        [ScreenReplyInterface]
        IIdentifyBarcodeScreenReply ReplyChannel { set; }

        [ScreenInitialization]
        string TitleKey { set; }

        [ScreenInitialization]
        string InitialErrorKey { set; }

        /// <summary>
        /// The values paired with InitialErrorKey, as an untyped object array.
        /// </summary>
        [ScreenInitialization]
        object[] InitialErrorParams { set; }

        [ScreenInitialization]
        string[] AllowedButtons { set; }

        [ScreenInitialization]
        bool AllowStopButton { set; }

        [ScreenInitialization]
        bool AllowGS1_128 { set; }

        [ScreenInitialization]
        GS1ImageType ImageType { set; }

        [ScreenInitialization]
        IBarcodeController BarcodeController { set; }
    }

    public interface IIdentifyBarcodeScreenReply
    {
        /// <summary>
        /// The scan arrives as a plain string, unlike the GS1 screen, which passes a
        /// BarcodeContainer.
        /// </summary>
        void DataEntered(string data);
        void BackRequested();
        void StopRequested();
        void ForwardRequested();
        void ButtonClicked(string buttonKey);
    }
}
