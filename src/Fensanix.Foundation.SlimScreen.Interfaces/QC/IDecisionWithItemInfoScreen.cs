namespace Fensanix.Foundation.SlimScreen.Interfaces.QC
{
    /// <summary>
    /// Interface for the decision screen with info about the item in focus
    /// </summary>
    [Screen]
    public interface IDecisionWithItemInfoScreen : IBaseScreen
    {
        /// <summary>
        /// Title of the decision screen (language key)
        /// </summary>
        [ScreenInitialization]
        string TitleKey { set; }

        /// <summary>
        /// Message of the decision screen (language key)
        /// </summary>
        [ScreenInitialization]
        string MessageKey { set; }

        /// <summary>
        /// Reply channel for the decision screen
        /// </summary>
        [ScreenReplyInterface]
        IDecisionWithItemInfoScreenReply ReplyChannel { set; }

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

        /// <summary>
        /// Key of the yes button
        /// </summary>
        [ScreenInitialization]
        string ButtonKeyYes { set; }

        /// <summary>
        /// Key of the no button
        /// </summary>
        [ScreenInitialization]
        string ButtonKeyNo { set; }

        /// <summary>
        /// Allow to go forward
        /// </summary>
        [ScreenInitialization]
        bool AllowToGoForward { set; }

        /// <summary>
        /// Enables or disables the tool bar buttons.
        /// </summary>
        [ScreenInitialization]
        int EnabledToolBarButtons { set; }

        /// <summary>
        /// Initial focus for the screen. This is a nullable bool, so a caller can leave it unset
        /// (null) as well as pass true or false. How each of the three values is applied is decided
        /// by the screen that implements this interface. Like the other initialization values, it
        /// is write-only here.
        /// </summary>
        [ScreenInitialization]
        bool? DefaultFocus { set; }
    }

    /// <summary>
    /// Interface for the decision screen reply channel
    /// </summary>
    public interface IDecisionWithItemInfoScreenReply
    {
        /// <summary>
        /// Yes was chosen
        /// </summary>
        void Yes();

        /// <summary>
        /// No was chosen
        /// </summary>
        void No();

        /// <summary>
        /// Back was chosen
        /// </summary>
        void BackRequested();

        /// <summary>
        /// Forward button was clicked.
        /// </summary>
        void ForwardRequested();
    }
}
