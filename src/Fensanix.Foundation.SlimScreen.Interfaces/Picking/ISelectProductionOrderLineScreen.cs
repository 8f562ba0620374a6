/*
 * Describes a screen that is given a DataSet of production order lines, title and error keys, and
 * a reply channel typed ISelectProductionOrderLineScreenReply.
 */
namespace Fensanix.Foundation.SlimScreen.Interfaces.Picking
{
    using System.Data;

    [Screen]
    public interface ISelectProductionOrderLineScreen : IBaseScreen
    {
        [ScreenInitialization]
        string TitleKey
        {
            set;
        }

        [ScreenInitialization]
        DataSet ProductionOrderLineDS
        {
            set;
        }

        [ScreenInitialization]
        string InitialErrorKey
        {
            set;
        }

        [ScreenReplyInterface]
        ISelectProductionOrderLineScreenReply ReplyChannel
        {
            set;
        }
    }
}
