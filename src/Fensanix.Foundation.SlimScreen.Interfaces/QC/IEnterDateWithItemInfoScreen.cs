using System;

namespace Fensanix.Foundation.SlimScreen.Interfaces.QC
{
    /// <summary>
    /// Interface for the date entry screen with info about the item in focus
    /// </summary>
    [Screen]
    public interface IEnterDateWithItemInfoScreen : IBaseScreen
    {
        /// <summary>
        /// Title key of the dialog
        /// </summary>
        [ScreenInitialization]
        string TitleKey { set; }

        /// <summary>
        /// Text of the information field
        /// </summary>
        [ScreenInitialization]
        string Information { set; }

        /// <summary>
        /// The initial (default) date for the date edit dialog
        /// </summary>
        [ScreenInitialization]
        DateTime? DefaultDate { set; }

        /// <summary>
        /// Initial displayed error (language key)
        /// </summary>
        [ScreenInitialization]
        string InitialErrorKey { set; }

        /// <summary>
        /// Reply channel for the date edit screen
        /// </summary>
        [ScreenReplyInterface]
        IEnterDateWithItemInfoScreenReply ReplyChannel { set; }

        /// <summary>
        /// Allow to go back
        /// </summary>
        [ScreenInitialization]
        bool AllowToGoBack { set; }

        /// <summary>
        /// Enables or disables the tool bar buttons.
        /// </summary>
        [ScreenInitialization]
        int EnabledToolBarButtons { set; }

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
    /// Interface for the date edit screen reply channel
    /// </summary>
    public interface IEnterDateWithItemInfoScreenReply
    {
        /// <summary>
        /// Date was entered
        /// </summary>
        /// <param name="date">The edited date</param>
        void DateEntered(DateTime? date);

        /// <summary>
        /// Back was pressed.
        /// </summary>
        void BackRequested();
    }
}
