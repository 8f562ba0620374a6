/*
 * Describes a picking screen for identifying a master SSCC. It shows the master SSCC, a location
 * code and a DataSet of sub items, and takes allowed button keys and a barcode controller. Its
 * reply reports an entered SSCC string, a back request or a clicked button key.
 */
namespace Fensanix.Foundation.SlimScreen.Interfaces.Picking
{
    using System.Data;
    using Fensanix.Foundation.Data.Sbo.Generators.BarcodeController;

    [Screen]
    public interface IIdentifyFullMasterSSCCPickingScreen : IBaseScreen
    {
        [ScreenReplyInterface]
        IIdentifyFullMasterSSCCPickingScreenReply ReplyChannel
        {
            set;
        }

        [ScreenInitialization]
        string TitleKey
        {
            set;
        }

        [ScreenInitialization]
        string InitialErrorKey
        {
            set;
        }
        
        [ScreenInitialization]
        string[] AllowedButtons
        {
            set;
        }

        [ScreenInitialization]
        string MasterSSCC
        {
            set;
        }

        [ScreenInitialization]
        string LocationCode
        {
            set;
        }

        /// <summary>
        /// The only DataSet on this screen. It holds the sub items that go with MasterSSCC.
        /// </summary>
        [ScreenInitialization]
        DataSet DSSubItems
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
    /// Has the same three methods and signatures as IIdentifyFullPalletPickingScreenReply, yet is a
    /// separate type, so one handler must implement each interface to serve both screens.
    /// </summary>
    public interface IIdentifyFullMasterSSCCPickingScreenReply
    {
        void SSCCEntered(string sscc);

        void BackRequested();

        void ButtonClicked(string buttonKey);
    }
}
