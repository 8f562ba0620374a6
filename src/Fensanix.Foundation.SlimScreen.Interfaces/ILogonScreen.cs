/*
 * Defines a logon screen. It is set up with an image, error key, title, which of user name and
 * password to ask for, a default user name and a credential-check flag. It replies with the
 * credentials, Canceled or BackRequested.
 */
namespace Fensanix.Foundation.SlimScreen.Interfaces
{
    [Screen]
    public interface ILogonScreen : IBaseScreen
    {
        [ScreenInitialization]
        string ImageLocation { set; }

        [ScreenInitialization]
        string InitialErrorKey { set; }

        [ScreenInitialization]
        bool RequestUserName { set; }

        [ScreenInitialization]
        string DefaultUserName { set; }

        [ScreenInitialization]
        bool RequestPassword { set; }

        [ScreenInitialization]
        string TitleKey { set; }

        [ScreenInitialization]
        bool IsForCredentialCheck { set; }

        [ScreenReplyInterface]
        ILogonScreenReply ReplyChannel { set; }
    }

    public interface ILogonScreenReply
    {
        void CredentialsEntered(string userName, string password);
        /// <summary>
        /// Canceled and BackRequested are separate replies, so handlers must deal with both.
        /// </summary>
        void Canceled();
        void BackRequested();
    }
}
