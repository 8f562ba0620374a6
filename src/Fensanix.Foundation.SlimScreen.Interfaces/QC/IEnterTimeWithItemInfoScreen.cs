using System;

namespace Fensanix.Foundation.SlimScreen.Interfaces.QC
{
    /// <summary>
    /// Interface for the time entry screen with information about the item in focus
    /// </summary>
    [Screen]
    public interface IEnterTimeWithItemInfoScreen : IBaseScreen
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
        /// The initial (default) time for the time edit dialog
        /// </summary>
        [ScreenInitialization]
        TimeSpan? DefaultTime { set; }

        /// <summary>
        /// Initial displayed error (language key)
        /// </summary>
        [ScreenInitialization]
        string InitialErrorKey { set; }

        /// <summary>
        /// Reply channel for the time edit screen
        /// </summary>
        [ScreenReplyInterface]
        IEnterTimeWithItemInfoScreenReply ReplyChannel { set; }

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
    /// Interface for the time edit screen reply channel
    /// </summary>
    public interface IEnterTimeWithItemInfoScreenReply
    {
        /// <summary>
        /// Time was entered
        /// </summary>
        /// <param name="time">The edited time</param>
        void TimeEntered(TimeSpan? time);

        /// <summary>
        /// Back was pressed.
        /// </summary>
        void BackRequested();
    }
}
