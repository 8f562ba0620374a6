/*
 * Defines a time-entry screen with an optional default time, replying with the time or Back.
 */
using System;

namespace Fensanix.Foundation.SlimScreen.Interfaces
{
    [Screen]
    public interface IEnterTimeScreen : IBaseScreen
    {
        [ScreenInitialization]
        string TitleKey { set; }

        [ScreenInitialization]
        string Information { set; }

        [ScreenInitialization]
        TimeSpan? DefaultTime { set; }

        [ScreenInitialization]
        string InitialErrorKey { set; }

        [ScreenReplyInterface]
        IEnterTimeScreenReply ReplyChannel { set; }

        [ScreenInitialization]
        bool AllowToGoBack { set; }

        [ScreenInitialization]
        int EnabledToolBarButtons { set; }
    }

    public interface IEnterTimeScreenReply
    {
        /// <summary>
        /// The time is a nullable TimeSpan, so handlers must accept null.
        /// </summary>
        void TimeEntered(TimeSpan? time);
        void BackRequested();
    }
}
