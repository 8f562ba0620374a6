/*
 * Describes a pick list selection screen fed the DataSet in PickListDS, a single button key and a
 * ShowDestinationLocation flag. Its reply, ISelectPickListScreenReply, is also used by
 * ISelectPickListWithLockingScreen.
 */
namespace Fensanix.Foundation.SlimScreen.Interfaces.Picking
{
    using System.Data;

    [Screen]
    public interface ISelectPickListScreen : IBaseScreen
    {
        [ScreenInitialization]
        string TitleKey
        {
            set;
        }

        [ScreenInitialization]
        DataSet PickListDS
        {
            set;
        }

        [ScreenInitialization]
        string InitialErrorKey
        {
            set;
        }

        [ScreenInitialization]
        string ButtonKey
        {
            set;
        }

        [ScreenInitialization]
        bool ShowDestinationLocation
        {
            set;
        }

        [ScreenReplyInterface]
        ISelectPickListScreenReply ReplyChannel
        {
            set;
        }
    }

    /// <summary>
    /// Serves two screens, this one and ISelectPickListWithLockingScreen, so a change to any
    /// signature affects the handlers of both.
    /// </summary>
    public interface ISelectPickListScreenReply
    {
        void PickListSelected(int pickListDocEntry);

        void BackRequested();

        void RefreshRequested();

        void ButtonClicked(string buttonKey);
    }
}
