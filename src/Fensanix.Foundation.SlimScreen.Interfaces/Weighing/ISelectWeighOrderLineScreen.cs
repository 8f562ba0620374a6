using System.Data;

namespace Fensanix.Foundation.SlimScreen.Interfaces.Weighing
{
    /// <summary>
    /// A screen to select the weigh order line to receive from.
    /// </summary>
    [Screen]
    public interface ISelectWeighOrderLineScreen : IBaseScreen
    {
        /// <summary>
        /// Resource key of the screen title.
        /// </summary>
        [ScreenInitialization]
        string TitleKey { set; }

        /// <summary>
        /// Weigh order lines offered for selection.
        /// </summary>
        [ScreenInitialization]
        DataSet WeighOrderLineDS { set; }


        /// <summary>
        /// Key of the message shown when the screen opens.
        /// </summary>
        [ScreenInitialization]
        string InitialErrorKey { set; }

        /// <summary>
        /// Reply channel for the events of the screen.
        /// </summary>
        [ScreenReplyInterface]
        ISelectWeighOrderLineScreenReply ReplyChannel { set; }
    }

    /// <summary>
    /// Interface for the ISelectWeighOrderLineScreen to connect it to the Core.
    /// </summary>
    public interface ISelectWeighOrderLineScreenReply
    {
        /// <summary>
        /// Reports the key of the chosen line, not its display number.
        /// </summary>
        void WeighOrderLineSelected(int weighOrderLineKey);
        void BackRequested();
        /// <summary>
        /// Asks the core to reload WeighOrderLineDS.
        /// </summary>
        void RefreshRequested();
    }
}
