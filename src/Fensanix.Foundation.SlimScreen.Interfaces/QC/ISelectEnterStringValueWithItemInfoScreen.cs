using System;
using System.Data;

namespace Fensanix.Foundation.SlimScreen.Interfaces.QC
{
    /// <summary>
    /// Interface for the select string value screen with info about the item in focus
    /// </summary>
    [Screen]
    public interface ISelectEnterStringValueWithItemInfoScreen : IBaseScreen
    {
        /// <summary>
        /// Title key of the dialog
        /// </summary>
        [ScreenInitialization]
        string TitleKey { set; }

        /// <summary>
        /// String value dataset
        /// </summary>
        [ScreenInitialization]
        DataSet StringValueDS { set; }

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
        /// Reply channel for the select string value screen
        /// </summary>
        [ScreenReplyInterface]
        ISelectEnterStringValueWithItemInfoScreenReply ReplyChannel { set; }


        /// <summary>
        /// Allows empty string value.
        /// </summary>
        [ScreenInitialization]
        bool AllowEmptyStringValue { set; }

        /// <summary>
        /// Only selection of the string value is allowed. New values are not accepted
        /// </summary>
        [ScreenInitialization]
        bool OnlySelectStringValue { set; }

        /// <summary>
        /// Allow to go back
        /// </summary>
        [ScreenInitialization]
        bool AllowToGoBack { set; }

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
    /// Interface for the string value select screen reply channel
    /// </summary>
    public interface ISelectEnterStringValueWithItemInfoScreenReply
    {
        /// <summary>
        /// String value was chosen
        /// </summary>
        /// <param name="stringValue">The selected string value</param>
        void StringValueSelected(string stringValue);

        /// <summary>
        /// Back was pressed.
        /// </summary>
        void BackRequested();
    }
}
