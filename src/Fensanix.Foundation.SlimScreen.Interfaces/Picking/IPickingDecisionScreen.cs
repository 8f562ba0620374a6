/*
 * Describes a yes/no decision screen for picking that shows a message key, an SSCC, card code and
 * name, and a shipping dock. The answer returns through IPickingDecisionScreenReply as either Yes
 * or No.
 */
namespace Fensanix.Foundation.SlimScreen.Interfaces.Picking
{
    [Screen]
    public interface IPickingDecisionScreen : IBaseScreen
    {
        [ScreenInitialization]
        string TitleKey
        {
            set;
        }

        [ScreenInitialization]
        string MessageKey
        {
            set;
        }

        [ScreenReplyInterface]
        IPickingDecisionScreenReply ReplyChannel
        {
            set;
        }

        [ScreenInitialization]
        string SSCC
        {
            set;
        }

        [ScreenInitialization]
        string CardCode
        {
            set;
        }

        [ScreenInitialization]
        string CardName
        {
            set;
        }

        [ScreenInitialization]
        string ShippingDock
        {
            set;
        }

    }

    /// <summary>
    /// Both methods take no arguments, so the handler learns only which of the two was chosen.
    /// </summary>
    public interface IPickingDecisionScreenReply
    {
        void Yes();

        void No();
    }
}
