/*
 * Declares two selection screens for returns, one for purchase delivery notes and one for sales
 * delivery notes. Each is filled from a DataSet and answers through its reply interface with a
 * nullable document entry or a back request. Neither reply has a refresh or stop call.
 */
using System;
using System.Data;
using System.Data.SqlTypes;

namespace Fensanix.Foundation.SlimScreen.Interfaces.Retour
{
    //ISelectPurchaseDeliveryNoteScreen
    public interface ISelectPurchaseDeliveryNoteScreenReply
    {
        /// <summary>
        /// A nullable doc entry, so a selection can arrive without one.
        /// </summary>
        void PurchaseDeliveryNoteSelected(Int32? docEntry);
        void BackRequested();
    }
    [Screen]
    public interface ISelectPurchaseDeliveryNoteScreen : IBaseScreen
    {
        [ScreenInitialization]
        String TitleKey { set; }


        [ScreenInitialization]
        DataSet PurchaseDeliveryNoteDS { set; }


        [ScreenInitialization]
        String InitialErrorKey { set; }

        [ScreenReplyInterface]
        ISelectPurchaseDeliveryNoteScreenReply ReplyChannel { set; }
    }

    //ISelectSalesDeliveryNoteScreen
    public interface ISelectSalesDeliveryNoteScreenReply
    {
        void SalesDeliveryNoteSelected(Int32? docEntry);
        void BackRequested();
    }
    [Screen]
    public interface ISelectSalesDeliveryNoteScreen : IBaseScreen
    {
        [ScreenInitialization]
        String TitleKey { set; }


        [ScreenInitialization]
        DataSet SalesDeliveryNoteDS { set; }


        [ScreenInitialization]
        String InitialErrorKey { set; }

        [ScreenReplyInterface]
        ISelectSalesDeliveryNoteScreenReply ReplyChannel { set; }
    }
}
