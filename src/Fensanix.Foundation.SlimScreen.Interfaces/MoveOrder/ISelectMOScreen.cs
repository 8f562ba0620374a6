/*
 * Describes a move-order selection screen that is fed a DataSet in MODS and an int
 * EnabledToolBarButtons through set-only properties.
 */
namespace Fensanix.Foundation.SlimScreen.Interfaces.MoveOrder
{
    using System.Data;

    [Screen]
    public interface ISelectMOScreen : IBaseScreen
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
        ISelectMOScreenReply ReplyChannel
        {
            set;
        }

        [ScreenInitialization]
        int EnabledToolBarButtons
        {
            set;
        }
    }

    /// <summary>
    /// Compared with ISelectMOHeaderScreenReply, MOSelected adds a line ID, StopRequested takes the
    /// place of RefreshRequested, and both selection arguments are nullable and may arrive empty
    /// independently.
    /// </summary>
    public interface ISelectMOScreenReply
    {
        void MOSelected(int? moDocEntry, int? lineID);

        void BackRequested();

        void StopRequested();
    }
}
