using System.Data;
using System.Linq;
using Fensanix.Foundation.SlimScreen;

namespace Fensanix.Foundation.SlimScreen.Interfaces
{
    /// <summary>
    ///             Selects the container for production
    ///             ============================================================================
    ///             Initialization data:
    ///             - title key (string)
    ///             - button key (string)
    ///             - data set containing asked data (DataSet)
    ///             
    ///             Reply channel:
    ///             -container selected (int)
    ///             -refresh is requested
    ///             -back is requested
    ///             -button is clicked
    ///</summary>    
    [Screen]
    public interface ISelectContainerScreen : IBaseScreen
    {
        /// <summary>
        /// Title key
        /// </summary>
        [ScreenInitialization]
        string TitleKey
        {
            // Key of the title text, not the text itself.
            set;
        }

        /// <summary>
        /// Button key
        /// </summary>
        [ScreenInitialization]
        string ButtonKey
        {
            // Key of the button text; the click comes back with this key through ButtonClicked.
            set;
        }

        /// <summary>
        /// Container data set
        /// </summary>
        [ScreenInitialization]
        DataSet ContainerDS
        {
            // Rows the user picks from; the chosen container is returned by its integer document
            // entry.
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
        ISelectContainerScreenReply ReplyChannel
        {
            // User actions come back through this channel.
            set;
        }
    }

    /// <summary>
    /// Reply channel for the container screen; RefreshRequested lets the caller reload the data set
    /// and open the screen again.
    /// </summary>
    public interface ISelectContainerScreenReply
    {
        /// <summary>
        /// Container is selected
        /// </summary>
        /// <param name="docEntry">Document entry</param>
        void ContainerSelected(int docEntry);

        /// <summary>
        /// Button is clicked
        /// </summary>
        /// <param name="buttonKey">Button key</param>
        void ButtonClicked(string buttonKey);

        /// <summary>
        /// User wants to back
        /// </summary>
        void BackRequested();

        /// <summary>
        /// User pressed refresh from the screen
        /// </summary>
        void RefreshRequested();
    }
}
