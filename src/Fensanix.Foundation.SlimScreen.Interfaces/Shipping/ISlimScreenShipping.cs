/*
 * Declares one screen for entering a CMR number: the caller sets the title, error key and the
 * customer's name and address, and the screen answers with the entered number as a string or with
 * a back request.
 */
using System;

namespace Fensanix.Foundation.SlimScreen.Interfaces.Shipping
{

    //IEnterCMRNumberScreen
    public interface IEnterCMRNumberScreenReply
    {
        void CMRNumberEntered(string cmrNumber);

        void BackRequested();
    }

    [Screen]
    public interface IEnterCMRNumberScreen : IBaseScreen
    {
        [ScreenReplyInterface]
        IEnterCMRNumberScreenReply ReplyChannel { set; }


        [ScreenInitialization]
        String TitleKey { set; }


        [ScreenInitialization]
        String InitialErrorKey { set; }

        [ScreenInitialization]
        String CustomerName { set; }

        [ScreenInitialization]
        String CustomerAddress { set; }
    }
}
