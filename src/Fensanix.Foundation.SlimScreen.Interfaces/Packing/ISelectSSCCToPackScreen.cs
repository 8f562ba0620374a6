/*
 * Describes a screen for choosing an SSCC to pack from the DataSet in SSCCDS, with a barcode
 * controller for scanning. The result returns through ISelectSSCCToPackScreenReply, which also
 * offers a back request and a request to start a new pallet.
 */
namespace Fensanix.Foundation.SlimScreen.Interfaces.Packing
{
    using System.Data;
    using Fensanix.Foundation.Data.Sbo.Generators.BarcodeController;

    [Screen]
    public interface ISelectSSCCToPackScreen : IBaseScreen
    {
        [ScreenReplyInterface]
        ISelectSSCCToPackScreenReply ReplyChannel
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
        DataSet SSCCDS
        {
            set;
        }

        [ScreenInitialization]
        IBarcodeController BarcodeController
        {
            set;
        }
    }

    public interface ISelectSSCCToPackScreenReply
    {
        /// <summary>
        /// The argument order is sscc, luid, masterSSCC, masterLuid, and both luids are nullable.
        /// ISelectLogisticCarrierScreenReply.LogisticCarrierSelected puts a non-nullable luid
        /// first, so code that bridges the two must reorder the arguments and supply a luid.
        /// </summary>
        void SSCCSelected(string sscc, int? luid, string masterSSCC, int? masterLuid);

        void BackRequested();
        
        void StartNewPallet();
    }
}
