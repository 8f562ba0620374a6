using System.Data;
using Fensanix.Foundation.SlimScreen;

namespace Fensanix.Foundation.SlimScreen.Interfaces
{
    /// <summary>
    ///             Selects the scale for production
    ///             ============================================================================
    ///             Initialization data:
    ///             - title key (string)
    ///             - data set containing asked data (DataSet)
    ///             
    ///             Reply channel:
    ///             -scale selected (string[])
    ///             -back is requested
    ///</summary>
    [Screen]
    public interface ISelectScaleScreen : IBaseScreen
    {
        /// <summary>
        /// Reply channel
        /// </summary>
        [ScreenReplyInterface]
        ISelectScaleScreenReply ReplyChannel
        {
            // User actions come back through this channel.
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
        /// Error message key
        /// </summary>
        [ScreenInitialization]
        string InitialErrorKey
        {
            // Key of an error to show when the screen opens.
            set;
        }

        /// <summary>
        /// Scale data set
        /// </summary>
        [ScreenInitialization]
        DataSet ScaleDS
        {
            // Scale rows; several may be chosen and come back as one array.
            set;
        }
    }

    /// <summary>
    /// Reply channel for the scale screen; ScalesSelected passes every chosen code at once.
    /// </summary>
    public interface ISelectScaleScreenReply
    {
        /// <summary>
        /// Scales are selected
        /// </summary>
        /// <param name="scaleCodes">Scales codes</param>
        void ScalesSelected(string[] scaleCodes);

        /// <summary>
        /// User wants to back
        /// </summary>
        void BackRequested();
    }
}
