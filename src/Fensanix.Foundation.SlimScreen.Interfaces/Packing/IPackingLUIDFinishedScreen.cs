/*
 * Describes a packing screen shown with a storage location, a shipping type, an additional-info
 * DataSet and an int MaxTimeForMessage, all set through set-only properties. Its reply offers only
 * OK, so the screen has a single way back to its caller.
 */
namespace Fensanix.Foundation.SlimScreen.Interfaces.Packing
{
    using System.Data;

    [Screen]
    public interface IPackingLUIDFinishedScreen : IBaseScreen
    {
        [ScreenInitialization]
        string StorageLocation
        {
            set;
        }

        [ScreenInitialization]
        string TitleKey
        {
            set;
        }

        [ScreenInitialization]
        string ShippingType
        {
            set;
        }

        [ScreenInitialization]
        DataSet AdditionalInfoDS
        {
            set;
        }

        [ScreenInitialization]
        int MaxTimeForMessage
        {
            set;
        }

        [ScreenReplyInterface]
        IPackingLUIDFinishedScreenReply ReplyChannel
        {
            set;
        }
    }

    /// <summary>
    /// OK takes no arguments, so nothing entered on the screen travels back through this reply.
    /// </summary>
    public interface IPackingLUIDFinishedScreenReply
    {
        void OK();
    }
}
