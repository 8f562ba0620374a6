using System.Data;
using Fensanix.Foundation.SlimScreen;

namespace Fensanix.Foundation.SlimScreen.Interfaces
{
    /// <summary>
    ///             Selects the user for Program
    ///             ============================================================================
    ///             Initialization data:
    ///             - title key (string)
    ///             - data set containing asked data (DataSet)
    ///             - error message key (string)
    ///
    ///             Reply channel:
    ///             -user sign selected (int)
    ///             -back is requested
    ///</summary>
    [Screen]
    public interface ISelectUserScreen : IBaseScreen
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
        /// User data set
        /// </summary>
        [ScreenInitialization]
        DataSet UserDS
        {
            // User rows the user picks from; users are returned by integer user sign.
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
        ISelectUserScreenReply ReplyChannel
        {
            // User actions come back through this channel.
            set;
        }

        /// <summary>
        /// Allow multi select
        /// </summary>
        [ScreenInitialization]
        bool AllowMultiSelect
        {
            // When true, picks come back as an array through UsersSelected rather than one
            // UserSelected call.
            set;
        }
    }

    /// <summary>
    /// Reply channel for the user screen; which selection call fires follows AllowMultiSelect.
    /// </summary>
    public interface ISelectUserScreenReply
    {
        /// <summary>
        /// User is selected
        /// </summary>
        /// <param name="userSign">User sign</param>
        void UserSelected(int userSign);

        /// <summary>
        /// Users are selected
        /// </summary>
        /// <param name="userSigns">User sign</param>
        void UsersSelected(int[] userSigns);

        /// <summary>
        /// User wants to back
        /// </summary>
        void BackRequested();
    }
}
