/*
 * Defines a screen that asks for a poi value and an optional folio range, replying with them or
 * with Back.
 */
namespace Fensanix.Foundation.SlimScreen.Interfaces
{
    [Screen]
    public interface IEnterPOIScreen : IBaseScreen
    {
        [ScreenInitialization]
        string TitleKey { set; }

        [ScreenReplyInterface]
        IEnterPOIScreenReply ReplyChannel { set; }

        [ScreenInitialization]
        bool AllowToGoBack { set; }

        [ScreenInitialization]
        int EnabledToolBarButtons { set; }
    }

    public interface IEnterPOIScreenReply
    {
        void BackRequested();
        /// <summary>
        /// folioFrom and folioTo are nullable ints, so either end of the range can be missing.
        /// </summary>
        void POIEntered(string poi, int? folioFrom, int? folioTo);
    }
}
