/*
 * Defines a button-choice screen. It is set up with the allowed buttons, a title key plus an array
 * of prefix title keys, an error key, a Stop flag, toolbar settings and a ScreenType.
 */
using Fensanix.Foundation.SlimScreen.Interfaces.Definitions;

namespace Fensanix.Foundation.SlimScreen.Interfaces
{
    [Screen]
    public interface ISelectButtonScreen : IBaseScreen
    {
        [ScreenReplyInterface]
        ISelectButtonScreenReply ReplyChannel { set; }

        [ScreenInitialization]
        string[] AllowedButtons { set; }

        [ScreenInitialization]
        string TitleKey { set; }

        /// <summary>
        /// An array of keys, unlike the single TitleKey, so several prefixes can be supplied.
        /// </summary>
        [ScreenInitialization]
        string[] PrefixTitleKey { set; }

        [ScreenInitialization]
        string InitialErrorKey { set; }

        [ScreenInitialization]
        bool ShowStopButton { set; }

        [ScreenInitialization]
        int EnabledToolBarButtons { set; }

        [ScreenInitialization]
        ScreenType ScreenType { set; }
    }
}
