/*
 * Defines a yes/no question screen. It is set up with title and message keys, Parameters for the
 * message, label keys for both buttons and whether Back is allowed. It replies through Yes, No or
 * BackRequested.
 */
namespace Fensanix.Foundation.SlimScreen.Interfaces
{
    [Screen]
    public interface IDecisionScreen : IBaseScreen
    {
        [ScreenInitialization]
        string TitleKey { set; }

        [ScreenInitialization]
        string MessageKey { set; }

        [ScreenReplyInterface]
        IDecisionScreenReply ReplyChannel { set; }

        /// <summary>
        /// The values paired with MessageKey; the array is untyped, so the screen receives whatever
        /// objects the caller passes.
        /// </summary>
        [ScreenInitialization]
        object[] Parameters { set; }

        [ScreenInitialization]
        string ButtonKeyYes { set; }

        [ScreenInitialization]
        string ButtonKeyNo { set; }

        [ScreenInitialization]
        bool AllowToGoBack { set; }
    }

    public interface IDecisionScreenReply
    {
        void Yes();
        void No();
        void BackRequested();
    }
}
