using System;

namespace Fensanix.Foundation.SlimScreen.Interfaces.QC
{
    /// <summary>
    /// Interface for the string value entry screen with info about the item in focus
    /// </summary>
    [Screen]
    public interface IEnterStringValueWithItemInfoScreen : IBaseScreen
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
        /// Message that will be appended to the message for reporting error
        /// </summary>
        [ScreenInitialization]
        string MessageAddendum { set; }

        /// <summary>
        /// Initial displayed error (language key)
        /// </summary>
        [ScreenInitialization]
        string InitialErrorKey { set; }

        /// <summary>
        /// Forces user to enter his his string data into the text field.
        /// </summary>
        [ScreenInitialization]
        bool ForceDataEntry { set; }

        /// <summary>
        /// Reply channel for the string entered screen
        /// </summary>
        [ScreenReplyInterface]
        IEnterStringValueWithItemInfoScreenReply ReplyChannel { set; }

        /// <summary>
        /// Allow to force to upper
        /// </summary>
        [ScreenInitialization]
        bool ForceUppercase { set; }
        
        /// <summary>
        /// Allow to go back
        /// </summary>
        [ScreenInitialization]
        bool AllowToGoBack { set; }

        /// <summary>
        /// The initial (default) string value for the dialog
        /// </summary>
        [ScreenInitialization]
        string DefaultValue { set; }

        /// <summary>
        /// Allow multi-line
        /// </summary>
        [ScreenInitialization]
        bool AllowMultiLine { set; }

        /// <summary>
        /// Minimum number of character that are required for the string to be entered.
        /// If set to zero any number of characters can be entered.
        /// </summary>
        [ScreenInitialization]
        int MinimumNumberOfCharacters { set; }


        /// <summary>
        /// Parameters that server as key-value pairs for localized message creation.
        /// </summary>
        [ScreenInitialization]
        object[] Parameters { set; }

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
    /// Interface for the string value edit screen reply channel
    /// </summary>
    public interface IEnterStringValueWithItemInfoScreenReply
    {
        /// <summary>
        /// String value was entered
        /// </summary>
        /// <param name="stringValue">The edited string value</param>
        void StringEntered(string stringValue);
        
        /// <summary>
        /// Button was clicked. Notify about click of Button A or Button B on Enter screen
        /// </summary>
        /// <param name="buttonKey">Button key</param>
        void ButtonClicked(string buttonKey);

        /// <summary>
        /// Back was pressed.
        /// </summary>
        void BackRequested();

        /// <summary>
        /// User requests for time
        /// </summary>
        void TimeRequested();
    }
}
