/*
 * Defines a date-entry screen. It is set up with a title, an information text, an optional default
 * date, an initial error key, an extra button key and toolbar settings. It reports a date, Back, a
 * time request or a button click.
 */
using System;

namespace Fensanix.Foundation.SlimScreen.Interfaces
{
    [Screen]
    public interface IEnterDateScreen : IBaseScreen
    {
        [ScreenInitialization]
        string TitleKey { set; }

        [ScreenInitialization]
        string Information { set; }

        [ScreenInitialization]
        DateTime? DefaultDate { set; }

        [ScreenInitialization]
        string InitialErrorKey { set; }

        [ScreenReplyInterface]
        IEnterDateScreenReply ReplyChannel { set; }

        [ScreenInitialization]
        bool AllowToGoBack { set; }

        [ScreenInitialization]
        int EnabledToolBarButtons { set; }

        [ScreenInitialization]
        string ButtonKey { set; }
    }

    public interface IEnterDateScreenReply
    {
        /// <summary>
        /// The date is nullable, so handlers must accept null as well as a value.
        /// </summary>
        void DateEntered(DateTime? date);
        void BackRequested();
        void TimeRequested();
        void ButtonClicked(string buttonKey);
    }
}
