using System.Data;
using Fensanix.Foundation.SlimScreen;

namespace Fensanix.Foundation.SlimScreen.Interfaces
{
    /// <summary>
    ///             Selects the customer for sales
    ///             ============================================================================
    ///             Initialization data:
    ///             - title key (string)
    ///             - data set containing asked data (DataSet)
    ///
    ///             Reply channel:
    ///             -customer code selected (string)
    ///             -back is requested
    ///</summary>
    [Screen]
    public interface ISelectCustomerScreen : IBaseScreen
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
        /// Customer data set
        /// </summary>
        [ScreenInitialization]
        DataSet CustomerDS
        {
            // Rows the user picks from; only the customer code is sent back.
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
        /// reply channel
        /// </summary>
        [ScreenReplyInterface]
        ISelectCustomerScreenReply ReplyChannel
        {
            // User actions come back through this channel, including StopRequested.
            set;
        }
        
        /// <summary>
        /// Show stop button
        /// </summary>
        [ScreenInitialization]
        bool ShowStopButton
        {
            // Governs whether the stop button is shown.
            set;
        }
    }

    /// <summary>
    /// Reply channel for the customer screen; StopRequested is distinct from BackRequested.
    /// </summary>
    public interface ISelectCustomerScreenReply
    {
        /// <summary>
        /// Customer is selected
        /// </summary>
        /// <param name="customerCode">Customer code</param>
        void CustomerSelected(string customerCode);

        /// <summary>
        /// User wants to back
        /// </summary>
        void BackRequested();

        /// <summary>
        /// Stop is requested by user
        /// </summary>
        void StopRequested();
    }
}
