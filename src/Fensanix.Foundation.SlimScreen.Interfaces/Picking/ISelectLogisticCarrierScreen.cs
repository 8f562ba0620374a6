/*
 * Describes a screen for choosing a logistic carrier from the DataSet in LogisticCarrierDS, with a
 * single button key and a barcode controller. The selection returns through
 * ISelectLogisticCarrierScreenReply with luid and SSCC values for the carrier and its master.
 */
namespace Fensanix.Foundation.SlimScreen.Interfaces.Picking
{
    using System.Data;
    using Fensanix.Foundation.Data.Sbo.Generators.BarcodeController;

    [Screen]
    public interface ISelectLogisticCarrierScreen : IBaseScreen
    {
        [ScreenInitialization]
        string TitleKey
        {
            set;
        }

        [ScreenInitialization]
        DataSet LogisticCarrierDS
        {
            set;
        }

        [ScreenInitialization]
        string InitialErrorKey
        {
            set;
        }

        [ScreenInitialization]
        string ButtonKey
        {
            set;
        }

        [ScreenReplyInterface]
        ISelectLogisticCarrierScreenReply ReplyChannel
        {
            set;
        }

        [ScreenInitialization]
        IBarcodeController BarcodeController
        {
            set;
        }
    }

    public interface ISelectLogisticCarrierScreenReply
    {
        /// <summary>
        /// The luid is not nullable but masterLuid is, so a selection always has a luid while its
        /// master may be absent. The argument order differs from
        /// ISelectSSCCToPackScreenReply.SSCCSelected.
        /// </summary>
        void LogisticCarrierSelected(int luid, string sscc, int? masterLuid, string masterSscc);

        void BackRequested();

        /// <summary>
        /// Takes no key, matching the single ButtonKey the screen is given.
        /// </summary>
        void ButtonClicked();
    }
}
