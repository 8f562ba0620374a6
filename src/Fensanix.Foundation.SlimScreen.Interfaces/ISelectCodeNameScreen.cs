using System.Data;
using Fensanix.Foundation.SlimScreen;

namespace Fensanix.Foundation.SlimScreen.Interfaces
{
    /// <summary>
    ///             Selects a code and name
    ///             ============================================================================
    ///             Initialization data:
    ///             - title key (string)
    ///             - data set containing asked data (DataSet)
    ///
    ///             Reply channel:
    ///             -code and name selected (string, string)
    ///             -back is requested
    ///</summary>
    [Screen]
    public interface ISelectCodeNameScreen : IBaseScreen
    {
        /// <summary>
        /// Title key
        /// </summary>
        [ScreenInitialization]
        string TitleKey
        {
            // Write-only like every member here: the screen receives its start data and never
            // hands it back, so the caller keeps its own copy.
            set;
        }

        /// <summary>
        /// Code and name data set
        /// </summary>
        [ScreenInitialization]
        DataSet CodeNameDS
        {
            // Rows of this data set are what the user picks from; CodeNameSelected returns one
            // row's code and name.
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
        ISelectCodeNameScreenReply ReplyChannel
        {
            // All user actions come back through this channel.
            set;
        }

        /// <summary>
        /// Button key text
        /// </summary>
        [ScreenInitialization]
        string ButtonKey
        {
            // Text key for the extra button, which reports through ButtonClicked or
            // ButtonClickedWithParameters.
            set;
        }

        /// <summary>
        /// Use button with parameters
        /// </summary>
        [ScreenInitialization]
        bool UseButtonWithParameters
        {
            // Chooses which of the two button callbacks fires: with parameters, the current code
            // and name are passed along.
            set;
        }

        /// <summary>
        /// Button text data
        /// </summary>
        [ScreenInitialization]
        string ButtonTextData
        {
            // Text data for the button, set next to ButtonKey.
            set;
        }
    }

    /// <summary>
    /// Reply channel for the code and name screen; exactly one of these calls answers each user
    /// action.
    /// </summary>
    public interface ISelectCodeNameScreenReply
    {
        /// <summary>
        /// Code and name are selected
        /// </summary>
        /// <param name="code">Code</param>
        /// <param name="name">Name</param>
        void CodeNameSelected(string code, string name);

        /// <summary>
        /// User wants to back
        /// </summary>
        void BackRequested();

        /// <summary>
        /// Button is clicked
        /// </summary>
        void ButtonClicked();

        /// <summary>
        /// Button with parameters is clicked
        /// </summary>
        /// <param name="code">Code</param>
        /// <param name="name">Name</param>
        void ButtonClickedWithParameters(string code, string name);
    }
}
