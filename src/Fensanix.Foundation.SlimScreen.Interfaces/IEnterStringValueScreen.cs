/*
 * Defines a free-text entry screen. It is set up with title, information and addendum texts, an
 * error key, a default value, Parameters, and rules for required input, uppercase, multiple lines
 * and character counts. It also takes one ButtonKey plus a ButtonKeys array. It replies with the
 * text, a button key, Back or a time request.
 */
namespace Fensanix.Foundation.SlimScreen.Interfaces
{
    [Screen]
    public interface IEnterStringValueScreen : IBaseScreen
    {
        [ScreenInitialization]
        string TitleKey { set; }

        [ScreenInitialization]
        string Information { set; }

        [ScreenInitialization]
        string MessageAddendum { set; }

        [ScreenInitialization]
        string InitialErrorKey { set; }

        [ScreenReplyInterface]
        IEnterStringValueScreenReply ReplyChannel { set; }

        [ScreenInitialization]
        bool ForceDataEntry { set; }

        [ScreenInitialization]
        bool ForceUppercase { set; }

        [ScreenInitialization]
        bool AllowToGoBack { set; }

        [ScreenInitialization]
        string DefaultValue { set; }

        [ScreenInitialization]
        string ButtonKey { set; }

        /// <summary>
        /// Every extra button reports through the single ButtonClicked(string), so buttons are told
        /// apart only by their key.
        /// </summary>
        [ScreenInitialization]
        string[] ButtonKeys { set; }

        [ScreenInitialization]
        bool AllowMultiLine { set; }

        /// <summary>
        /// Minimum and maximum are separate ints with nothing here requiring minimum ≤ maximum.
        /// </summary>
        [ScreenInitialization]
        int MinimumNumberOfCharacters { set; }

        [ScreenInitialization]
        int MaximumNumberOfCharacters { set; }

        [ScreenInitialization]
        object[] Parameters { set; }

        [ScreenInitialization]
        int EnabledToolBarButtons { set; }
    }

    public interface IEnterStringValueScreenReply
    {
        void StringEntered(string stringValue);
        void ButtonClicked(string buttonKey);
        void BackRequested();
        void TimeRequested();
    }
}
