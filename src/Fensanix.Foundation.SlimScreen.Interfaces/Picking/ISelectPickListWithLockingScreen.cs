/*
 * Describes a pick list selection screen that reuses ISelectPickListScreenReply instead of
 * declaring its own reply. It takes only a title key, an error key and the PickListDS DataSet,
 * with no ButtonKey or ShowDestinationLocation inputs.
 */
namespace Fensanix.Foundation.SlimScreen.Interfaces.Picking
{
    using System.Data;
    using Fensanix.Foundation.SlimScreen.Interfaces.Picking;

    [Screen]
    public interface ISelectPickListWithLockingScreen : IBaseScreen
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
        
        [ScreenReplyInterface]
        ISelectPickListScreenReply ReplyChannel
        {
            set;
        }
    }
}
