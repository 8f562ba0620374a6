namespace Fensanix.Foundation.SlimScreen.Interfaces.Shipping
{
    using System.Data;
    /// <summary>
    /// A screen to select a sales order line and a sales order.
    /// Created on: 2015.06.08.
    /// </summary>
    [Screen]
    public interface ISelectSalesOrderScreen : IBaseScreen
    {
        /// <summary>
        /// Resource key of the screen title.
        /// </summary>
        [ScreenInitialization]
        string TitleKey { set; }

        /// <summary>
        /// Sales orders offered for selection.
        /// </summary>
        [ScreenInitialization]
        DataSet SalesOrderDS { set; }

        /// <summary>
        /// Key of the message shown when the screen opens.
        /// </summary>
        [ScreenInitialization]
        string InitialErrorKey { set; }

        /// <summary>
        /// Reply channel for the button click events of the screen.
        /// </summary>
        [ScreenReplyInterface]
        ISelectSalesOrderScreenReply ReplyChannel { set; }
    }

    /// <summary>
    /// Reply channel carrying the selected order back to the core.
    /// </summary>
    [Screen]
    public interface ISelectSalesOrderScreenReply
    {
        /// <summary>
        /// A null docEntry means no order was chosen; the core must not treat it as a valid key.
        /// </summary>
        void SalesOrderSelected(int? docEntry);
        void BackRequested();
        /// <summary>
        /// Asks the core to reload SalesOrderDS.
        /// </summary>
        void RefreshRequested();
    }
}
