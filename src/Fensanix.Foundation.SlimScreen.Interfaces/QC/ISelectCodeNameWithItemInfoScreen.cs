using System.Data;

namespace Fensanix.Foundation.SlimScreen.Interfaces.QC
{
    /// <summary>
    /// Interface for the select code name screen
    /// </summary>
    [Screen]
    public interface ISelectCodeNameWithItemInfoScreen : IBaseScreen
    {
        /// <summary>
        /// Title key of the dialog
        /// </summary>
        [ScreenInitialization]
        string TitleKey { set; }

        /// <summary>
        /// Code name dataset
        /// </summary>
        [ScreenInitialization]
        DataSet CodeNameDS { set; }

        /// <summary>
        /// The initial (default) string value for the dialog
        /// </summary>
        [ScreenInitialization]
        string DefaultValue { set; }

        /// <summary>
        /// Initial displayed error (language key)
        /// </summary>
        [ScreenInitialization]
        string InitialErrorKey { set; }

        /// <summary>
        /// Reply channel for the select codename screen
        /// </summary>
        [ScreenReplyInterface]
        ISelectCodeNameWithItemInfoScreenReply ReplyChannel { set; }

        /// <summary>
        /// Document number of the item in focus
        /// </summary>
        [ScreenInitialization]
        int DocNum { set; }

        /// <summary>
        /// Item code of the item in focus
        /// </summary>
        [ScreenInitialization]
        string ItemCode { set; }

        /// <summary>
        /// Item description of the item in focus
        /// </summary>
        [ScreenInitialization]
        string ItemDescription { set; }

        /// <summary>
        /// Batch number of the item in focus
        /// </summary>
        [ScreenInitialization]
        string BatchNumber { set; }
    }


    /// <summary>
    /// Interface for the codename select screen reply channel
    /// </summary>
    public interface ISelectCodeNameWithItemInfoScreenReply
    {
        /// <summary>
        /// Code and name were chosen
        /// </summary>
        /// <param name="code">The selected code</param>
        /// <param name="name">The selected name</param>
        void CodeNameSelected(string code, string name);

        /// <summary>
        /// Back was pressed.
        /// </summary>
        void BackRequested();
    }
}
