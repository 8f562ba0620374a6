/*
 * Describes a move-order SSCC scanning screen. It is given the move-order DataSet in MODS, a
 * barcode controller and a ShowStopButton flag through set-only properties. Its reply has three
 * exits: a scanned SSCC string, a back request and a stop request.
 */
namespace Fensanix.Foundation.SlimScreen.Interfaces.MoveOrder
{
    using System.Data;
    using Fensanix.Foundation.Data.Sbo.Generators.BarcodeController;

    [Screen]
    public interface IIdentifySSCCScreen : IBaseScreen
    {
        [ScreenInitialization]
        string TitleKey
        {
            set;
        }

        [ScreenInitialization]
        DataSet MODS
        {
            set;
        }

        [ScreenInitialization]
        string InitialErrorKey
        {
            set;
        }

        [ScreenReplyInterface]
        IIdentifySSCCScreenReply ReplyChannel
        {
            set;
        }

        [ScreenInitialization]
        bool ShowStopButton
        {
            set;
        }

        [ScreenInitialization]
        IBarcodeController BarcodeController
        {
            set;
        }
    }

    /// <summary>
    /// Of the three exits, only SSCCScanned carries data, and that data is the SSCC as a string.
    /// </summary>
    public interface IIdentifySSCCScreenReply
    {
        void SSCCScanned(string sscc);

        void BackRequested();

        void StopRequested();
    }
}
