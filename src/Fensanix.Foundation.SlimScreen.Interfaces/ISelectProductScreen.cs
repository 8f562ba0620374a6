using System.Data;
using Fensanix.Foundation.SlimScreen;

namespace Fensanix.Foundation.SlimScreen.Interfaces
{
    /// <summary>
    /// Screen to select product
    /// </summary>
    [Screen]
    public interface ISelectProductScreen : IBaseScreen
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
        /// Product data set
        /// </summary>
        [ScreenInitialization]
        DataSet ProductDS
        {
            // Product rows; a selection returns only the item code.
            set;
        }

        /// <summary>
        /// Error key
        /// </summary>
        [ScreenInitialization]
        string InitialErrorKey
        {
            // Key of an error to show when the screen opens.
            set;
        }

        /// <summary>
        /// Allow to go back without selecting a product
        /// </summary>
        [ScreenInitialization]
        bool AllowNoSelection
        {
            // When false, the user is expected to pick a product before leaving.
            set;
        }

        /// <summary>
        /// reply channel
        /// </summary>
        [ScreenReplyInterface]
        ISelectProductScreenReply ReplyChannel
        {
            // User actions come back through this channel.
            set;
        }

        /// <summary>
        /// Button key
        /// </summary>
        [ScreenInitialization]
        string ButtonKey
        {
            // Key of the button text; its click reports through ButtonClicked.
            set;
        }

        /// <summary>
        /// Flow type
        /// </summary>
        [ScreenInitialization]
        string FlowType
        {
            // Flow type passed in as a string.
            set;
        }
    }

    /// <summary>
    /// Reply channel for the product screen; stop and back are separate requests.
    /// </summary>
    public interface ISelectProductScreenReply
    {
        /// <summary>
        /// Product is selected
        /// </summary>
        /// <param name="itemCode">Item code</param>
        void ProductSelected(string itemCode);

        /// <summary>
        /// Button is clicked
        /// </summary>
        void ButtonClicked();

        /// <summary>
        /// User wants to back
        /// </summary>
        void BackRequested();

        /// <summary>
        /// User wants to stop the flow
        /// </summary>
        void StopRequested();
    }
}
