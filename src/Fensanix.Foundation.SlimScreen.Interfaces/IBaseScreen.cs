/*
 * Every screen interface below inherits these write-only members: the base reply channel, the
 * quick-access button map, and the calling workflow name.
 */
using Fensanix.Foundation.Collections;

namespace Fensanix.Foundation.SlimScreen.Interfaces
{
    public interface IBaseScreen
    {
        [ScreenReplyInterface]
        IBaseScreenReply BaseReplyChannel { set; }

        [ScreenInitialization]
        TordeniaDictionary<string, string[]> ListOfQuickAccessButtons { set; }

        [ScreenInitialization]
        string CallingWorkflow { set; }
    }
}
