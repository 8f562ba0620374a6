/*
 * Describes a move-order screen that works over many SSCCs held in the DataSet passed in SSCCDS.
 * It also takes a barcode controller and two flags, DisableDeleteButton and ForceDataEntry,
 * through set-only properties. Outcomes return through IIdentifyMultipleSSCCScreenReply.
 */
namespace Fensanix.Foundation.SlimScreen.Interfaces.MoveOrder
{
    using System.Data;
    using Fensanix.Foundation.Data.Sbo.Generators.BarcodeController;

    [Screen]
    public interface IIdentifyMultipleSSCCScreen : IBaseScreen
    {
        [ScreenInitialization]
        string TitleKey
        {
            set;
        }

        [ScreenInitialization]
        DataSet SSCCDS
        {
            set;
        }

        [ScreenInitialization]
        string InitialErrorKey
        {
            set;
        }

        [ScreenReplyInterface]
        IIdentifyMultipleSSCCScreenReply ReplyChannel
        {
            set;
        }

        [ScreenInitialization]
        bool DisableDeleteButton
        {
            set;
        }   

        [ScreenInitialization]
        bool ForceDataEntry
        {
            set;
        }

        [ScreenInitialization]
        IBarcodeController BarcodeController
        {
            set;
        }
    }

    public interface IIdentifyMultipleSSCCScreenReply
    {
        void SSCCScanned(string sscc);

        void BackRequested();

        /// <summary>
        /// Unlike the other reply calls, which name an entry by its SSCC string, deletion takes an
        /// int luid, so a handler must resolve entries by luid here.
        /// </summary>
        void DeleteSSCC(int luid);

        void ForwardRequested(string sscc);
    }
}
