/*
 * Describes a move-order location-entry screen as a pair of interfaces. IIdentifyLocationScreen
 * takes its inputs through set-only properties, so a caller cannot read any value back through it.
 * IIdentifyLocationScreenReply is the callback set handed over in ReplyChannel, and results return
 * only through its methods. The reply shares its simple name with the Picking namespace's
 * IIdentifyLocationScreenReply, which has no ForwardRequested, so code that imports both
 * namespaces must qualify the name.
 */
namespace Fensanix.Foundation.SlimScreen.Interfaces.MoveOrder
{
    using System;

    [Screen]
    public interface IIdentifyLocationScreen : IBaseScreen
    {
        [ScreenReplyInterface]
        IIdentifyLocationScreenReply ReplyChannel
        {
            set;
        }

        [ScreenInitialization]
        string TitleKey
        {
            set;
        }

        [ScreenInitialization]
        string InitialErrorKey
        {
            set;
        }

        [ScreenInitialization]
        string DefaultLocation
        {
            set;
        }

        [ScreenInitialization]
        bool HideDefaultLocation
        {
            set;
        }

        [ScreenInitialization]
        String[] AllowedButtons
        {
            set;
        }

        [ScreenInitialization]
        int EnabledToolBarButtons
        {
            set;
        }

        /// <summary>
        /// Both stock figures are nullable, so either can be passed without a value.
        /// </summary>
        [ScreenInitialization]
        double? LocationCurrentStock
        {
            set;
        }

        [ScreenInitialization]
        double? LocationMaximumStock
        {
            set;
        }

        [ScreenInitialization]
        String Uom
        {
            set;
        }
    }

    /// <summary>
    /// Every exit from the screen is one of these four calls. Only LocationEntered and
    /// ButtonClicked carry data, and both carry a string.
    /// </summary>
    public interface IIdentifyLocationScreenReply
    {
        void LocationEntered(string locationCode);

        void BackRequested();

        void ForwardRequested();

        /// <summary>
        /// The button key is a string, the same type as the entries given in AllowedButtons.
        /// </summary>
        void ButtonClicked(String buttonKey);
    }
}
