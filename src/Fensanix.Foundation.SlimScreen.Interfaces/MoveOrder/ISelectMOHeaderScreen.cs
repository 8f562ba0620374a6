/*
 * Describes a screen that is fed the move-order DataSet in MODS together with title and error
 * keys. Choices return through ISelectMOHeaderScreenReply.
 */
namespace Fensanix.Foundation.SlimScreen.Interfaces.MoveOrder
{
    using System.Data;

    [Screen]
    public interface ISelectMOHeaderScreen : IBaseScreen
    {
        [ScreenInitialization]
        string TitleKey
        {
            set;
        }

        [ScreenInitialization]
        DataSet MODS
        {
            set;
        }

        [ScreenInitialization]
        string InitialErrorKey
        {
            set;
        }

        [ScreenReplyInterface]
        ISelectMOHeaderScreenReply ReplyChannel
        {
            set;
        }
    }

    public interface ISelectMOHeaderScreenReply
    {
        /// <summary>
        /// The doc entry is nullable, so a handler must accept a selection that carries no value.
        /// </summary>
        void MOSelected(int? moDocEntry);

        void BackRequested();

        void RefreshRequested();
    }
}
