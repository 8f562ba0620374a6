using System.Data;
using Fensanix.Foundation.SlimScreen;

namespace Fensanix.Foundation.SlimScreen.Interfaces
{
    /// <summary>
    ///             Show global SSCC informations of receipt
    ///             ============================================================================
    ///             Initialization data:
    ///             - initial error key (string)
    ///             - title key (string)
    ///             - picklist ds (dataset)
    ///             - SSCC qty (double)
    ///             - items qty (double)
    ///
    ///             Reply channel:
    ///             -back is requested
    ///</summary>
    [Screen]
    public interface IShowGlobalSSCCInformationScreen : IBaseScreen
    {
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
        IShowGlobalSSCCInformationScreenReply ReplyChannel
        {
            // User actions come back through this channel.
            set;
        }

        /// <summary>
        /// SSCC qty
        /// </summary>
        [ScreenInitialization]
        double QtySSCC
        {
            // SSCC quantity.
            set;
        }

        /// <summary>
        /// Items qty
        /// </summary>
        [ScreenInitialization]
        double QtyItems
        {
            // Item quantity.
            set;
        }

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
        /// Pickilist ds
        /// </summary>
        [ScreenInitialization]
        DataSet PicklistDS
        {
            // Picklist data set.
            set;
        }
    }

    /// <summary>
    /// Reply channel for the SSCC information screen.
    /// </summary>
    public interface IShowGlobalSSCCInformationScreenReply
    {
        /// <summary>
        /// User wants to back
        /// </summary>
        void BackRequested();

        /// <summary>
        /// User wants to forward
        /// </summary>
        void Forward();
    }
}
