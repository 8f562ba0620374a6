using System.Data;
using Fensanix.Foundation.SlimScreen;

namespace Fensanix.Foundation.SlimScreen.Interfaces
{
    /// <summary>
    ///             Selects customer address
    ///             ============================================================================
    ///             Initialization data:
    ///             - title key (string)
    ///             - data set containing asked data (DataSet)
    ///             - error message key (string)
    ///
    ///             Reply channel:
    ///             -customer address selected (string, string, string, string, string)
    ///             -back is requested
    ///</summary>
    [Screen]
    public interface ISelectCustomerAddressScreen : IBaseScreen
    {
        /// <summary>
        /// Title key
        /// </summary>
        [ScreenInitialization]
        string TitleKey
        {
            // Key of the title text.
            set;
        }

        /// <summary>
        /// Customer address data set
        /// </summary>
        [ScreenInitialization]
        DataSet CustomerAddressDS
        {
            // Rows the user picks from; one row yields the five strings passed to
            // CustomerAddressSelected.
            set;
        }

        /// <summary>
        /// Error message key
        /// </summary>
        [ScreenInitialization]
        string InitialErrorKey
        {
            // Key of an error to show when the screen opens.
            set;
        }

        /// <summary>
        /// Reply channel
        /// </summary>
        [ScreenReplyInterface]
        ISelectCustomerAddressScreenReply ReplyChannel
        {
            // User actions come back through this channel.
            set;
        }
    }

    /// <summary>
    /// Reply channel for the address screen; a selection always carries customer and address
    /// together in one call.
    /// </summary>
    public interface ISelectCustomerAddressScreenReply
    {
        /// <summary>
        /// Customer address is selected
        /// </summary>
        /// <param name="customerCode">Customer code</param>
        /// <param name="customerName">Customer name</param>
        /// <param name="address">Customer address</param>
        /// <param name="addressCode">Address code</param>
        /// <param name="moveToWarehouse">Move to Warehouse code</param>
        void CustomerAddressSelected(string customerCode, string customerName, string address, string addressCode, string moveToWarehouse);

        /// <summary>
        /// User wants to back
        /// </summary>
        void BackRequested();
    }
}
