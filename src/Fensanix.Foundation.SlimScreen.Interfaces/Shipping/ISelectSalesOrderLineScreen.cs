namespace Fensanix.Foundation.SlimScreen.Interfaces.Shipping
{
    using System.Data;

    /// <summary>
    /// Screen to select a Sales order line.
    /// Created on 2014.09.05.
    /// </summary>
    [Screen]
    public interface ISelectSalesOrderLineScreen : IBaseScreen
    {
        /// <summary>
        /// Resource key of the screen title.
        /// </summary>
        [ScreenInitialization]
        string TitleKey { set; }

        /// <summary>
        /// Sales order lines offered for selection.
        /// </summary>
        [ScreenInitialization]
        DataSet SalesOrderLineDS { set; }

        /// <summary>
        /// Reply channel for the button click events of the screen.
        /// </summary>
        [ScreenReplyInterface]
        ISelectSalesOrderLineScreenReply ReplyChannel { set; }

        /// <summary>
        /// Integer value telling which toolbar buttons are enabled.
        /// </summary>
        [ScreenInitialization]
        int EnabledToolBarButtons { set; }


		/// <summary>
		/// When true, the screen shows a stop button.
		/// </summary>
		[ScreenInitialization]
		bool ShowStopButton { set; }
    }

    /// <summary>
    /// Reply channel carrying the selected line back to the core.
    /// </summary>
    [Screen]
    public interface ISelectSalesOrderLineScreenReply
    {
        /// <summary>
        /// Both values are nullable, so the core must handle a reply with no line or no order
        /// chosen.
        /// </summary>
        void SalesOrderLineSelected(int? lineNumber, int? docEntry);
        void BackRequested();
        /// <summary>
        /// Moves on without picking a particular line.
        /// </summary>
        void ForwardRequested();
    }
}
