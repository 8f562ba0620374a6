/*
 * Defines a screen that takes a scanned text value. It is set up with title, information and
 * addendum texts, an error key, a default value, allowed button keys, and flags for required
 * input, uppercase, Back and AIM identifier handling. It replies with the scanned string, a button
 * key or Back.
 */
namespace Fensanix.Foundation.SlimScreen.Interfaces
{
    [Screen]
    public interface IScanStringValueScreen : IBaseScreen
    {
        [ScreenInitialization]
        string TitleKey { set; }

        [ScreenInitialization]
        string InitialErrorKey { set; }

        [ScreenReplyInterface]
        IScanStringValueScreenReply ReplyChannel { set; }

        [ScreenInitialization]
        bool ForceDataEntry { set; }

        [ScreenInitialization]
        bool ForceUppercase { set; }

        [ScreenInitialization]
        bool AllowToGoBack { set; }

        [ScreenInitialization]
        string DefaultValue { set; }

        /// <summary>
        /// An array of keys; ButtonClicked reports which one was pressed.
        /// </summary>
        [ScreenInitialization]
        string[] AllowedButtonKeys { set; }

        [ScreenInitialization]
        string Information { set; }

        [ScreenInitialization]
        string MessageAddendum { set; }

        /// <summary>
        /// When true, the scanned value keeps its AIM symbology identifier prefix.
        /// </summary>
        [ScreenInitialization]
        bool DoNotStripAimID { set; }
    }

    public interface IScanStringValueScreenReply
    {
        void StringScanned(string stringValue);
        void ButtonClicked(string buttonKey);
        void BackRequested();
    }
}
