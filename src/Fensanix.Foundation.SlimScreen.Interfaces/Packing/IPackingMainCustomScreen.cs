/*
 * Describes a packing screen that takes the packing DataSet, one SSCC and a single int pick list
 * number, plus customer, ship-to and remark strings. Compared with IPackingMainScreen it has an
 * IsForFinish flag and no shipping-type, barcode or grouping inputs. Replies return through
 * IPackingMainCustomScreenReply.
 */
namespace Fensanix.Foundation.SlimScreen.Interfaces.Packing
{
    using System.Data;

    [Screen]
    public interface IPackingMainCustomScreen : IBaseScreen
    {
        [ScreenInitialization]
        DataSet DSPackingData
        {
            set;
        }

        [ScreenInitialization]
        string SSCC
        {
            set;
        }

        [ScreenInitialization]
        string TitleKey
        {
            set;
        }

        [ScreenInitialization]
        int PickListDocNumber
        {
            set;
        }

        [ScreenInitialization]
        string CustomerName
        {
            set;
        }

        [ScreenInitialization]
        string ShipToAddress
        {
            set;
        }

        [ScreenInitialization]
        string InitialErrorKey
        {
            set;
        }

        [ScreenReplyInterface]
        IPackingMainCustomScreenReply ReplyChannel
        {
            set;
        }

        [ScreenInitialization]
        string PickPackRemarks
        {
            set;
        }

        [ScreenInitialization]
        bool IsForFinish
        {
            set;
        }
    }

    /// <summary>
    /// AddItems and Finish each receive a DataSet from the screen at the time of the call.
    /// RefreshRequested and BackRequested carry nothing.
    /// </summary>
    public interface IPackingMainCustomScreenReply
    {
        void AddItems(DataSet dsPackingData);

        void Finish(DataSet dsPackingData);

        void RefreshRequested();

        void BackRequested();
    }
}
