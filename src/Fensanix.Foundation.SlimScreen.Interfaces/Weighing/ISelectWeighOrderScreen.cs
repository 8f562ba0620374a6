using System.Data;

namespace Fensanix.Foundation.SlimScreen.Interfaces.Weighing
{
    /// <summary>
    /// A screen to select the weigh order to receive from.
    /// </summary>
    [Screen]
    public interface ISelectWeighOrderScreen : IBaseScreen
    {
        /// <summary>
        /// Resource key of the screen title.
        /// </summary>
        [ScreenInitialization]
        string TitleKey { set; }

        /// <summary>
        /// Weigh orders offered for selection.
        /// </summary>
        [ScreenInitialization]
        DataSet WeighOrderDS { set; }


        /// <summary>
        /// Key of the message shown when the screen opens.
        /// </summary>
        [ScreenInitialization]
        string InitialErrorKey { set; }

        /// <summary>
        /// Reply channel for the events of the screen.
        /// </summary>
        [ScreenReplyInterface]
        ISelectWeighOrderScreenReply ReplyChannel { set; }
    }

    /// <summary>
    /// Interface for the ISelectWeighOrderScreen to connect it to the Core.
    /// </summary>
    public interface ISelectWeighOrderScreenReply
    {
        /// <summary>
        /// Reports the key of the chosen weigh order.
        /// </summary>
        void WeighOrderSelected(int weighOrderKey);
        void BackRequested();
        /// <summary>
        /// Asks the core to reload WeighOrderDS.
        /// </summary>
        void RefreshRequested();
    }
}
