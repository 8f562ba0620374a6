/*
 * Defines a screen that lists locked items from a DataSet, replying with the chosen key, Back or a
 * refresh request.
 */
using System.Data;

namespace Fensanix.Foundation.SlimScreen.Interfaces
{
    [Screen]
    public interface ISelectBeasLockedItemScreen : IBaseScreen
    {
        [ScreenInitialization]
        string TitleKey { set; }

        [ScreenInitialization]
        DataSet BeasLockedItemDS { set; }

        [ScreenInitialization]
        string InitialErrorKey { set; }

        [ScreenReplyInterface]
        ISelectBeasLockedItemScreenReply ReplyChannel { set; }
    }

    [Screen]
    public interface ISelectBeasLockedItemScreenReply
    {
        /// <summary>
        /// The locking key is nullable, so handlers must accept a selection that carries no key.
        /// </summary>
        void BeasLockedItemSelected(int? lockingKey);
        void BackRequested();
        void RefreshRequested();
    }
}
