/*
 * Explicitly implements the IBaseScreen setters, each passing its value straight to the same-named
 * BaseScreen property, so these interface members can be set only through an IBaseScreen
 * reference, never directly on a SelectButtonScreen variable.
 */
using Fensanix.Foundation.SlimScreen.Interfaces;
using Fensanix.Foundation.Collections;

namespace Fensanix.Foundation.SlimScreen.WinGui.PocketSize
{
    /// <summary>
    /// A general IBaseScreen.
    /// </summary>
    public partial class SelectButtonScreen : ISelectButtonScreen, IBaseScreen
    {
        IBaseScreenReply IBaseScreen.BaseReplyChannel
        {
            set { base.BaseReplyChannel = value; }
        }

        TordeniaDictionary<string, string[]> IBaseScreen.ListOfQuickAccessButtons
        {
            set { base.ListOfQuickAccessButtons = value; }
        }

        string IBaseScreen.CallingWorkflow
        {
            set { base.CallingWorkflow = value; }
        }
    }

}
