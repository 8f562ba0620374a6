/*
 * Defines a GS1 data identification screen. It is set up with title, error key and parameters,
 * allowed buttons, Stop and Forward flags, a GS1Data object, ForceGS1_128, an image type, two
 * extra texts and a barcode controller. Scans come back as a BarcodeContainer, alongside Back,
 * Stop, Forward and button-key replies.
 */
using Fensanix.Foundation.Barcode;
using Fensanix.Foundation.Data.Sbo.Generators.BarcodeController;
using Fensanix.Foundation.GS1;

namespace Fensanix.Foundation.SlimScreen.Interfaces
{
    [Screen]
    public interface IIdentifyGS1DataScreen : IBaseScreen
    {
        [ScreenReplyInterface]
        IIdentifyGS1DataScreenReply ReplyChannel { set; }

        [ScreenInitialization]
        string TitleKey { set; }

        [ScreenInitialization]
        string InitialErrorKey { set; }

        [ScreenInitialization]
        object[] InitialErrorParams { set; }

        [ScreenInitialization]
        string[] AllowedButtons { set; }

        [ScreenInitialization]
        bool AllowStopButton { set; }

        /// <summary>
        /// Unlike the plain barcode screen, Forward here has its own enable flag, while
        /// ForwardRequested exists on both replies.
        /// </summary>
        [ScreenInitialization]
        bool EnableForwardButton { set; }

        [ScreenInitialization]
        GS1Data GS1DataObject { set; }

        [ScreenInitialization]
        bool ForceGS1_128 { set; }

        [ScreenInitialization]
        GS1ImageType ImageType { set; }

        [ScreenInitialization]
        string AdditionalText { set; }

        [ScreenInitialization]
        string AdditionalText2 { set; }

        [ScreenInitialization]
        IBarcodeController BarcodeController { set; }
    }

    public interface IIdentifyGS1DataScreenReply
    {
        /// <summary>
        /// The reply carries a BarcodeContainer instead of a raw string, so the handler gets the
        /// scan in that container type.
        /// </summary>
        void DataEntered(BarcodeContainer data);
        void BackRequested();
        void StopRequested();
        void ForwardRequested();
        void ButtonClicked(string buttonKey);
    }
}
