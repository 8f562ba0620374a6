/*
 * Describes an ad hoc GS1 picking screen. It takes GS1 data, item details, packaging types, a
 * batch number, an optional best-before date, a single LocationCodes string, an image path and a
 * barcode controller. It declares no reply interface of its own: ReplyChannel is typed
 * IIdentifyGS1DataPickingScreenReply, so any change to that reply affects this screen as well.
 * Unlike IIdentifyGS1DataPickingScreen, it has no quantity, SSCC, UOM or barcode inputs.
 */
namespace Fensanix.Foundation.SlimScreen.Interfaces.Picking
{
    using System;
    using Fensanix.Foundation.Data.Sbo.Generators.BarcodeController;
    using Fensanix.Foundation.GS1;

    [Screen]
    public interface IIdentifyGS1DataAdHocPickingScreen : IBaseScreen
    {
        /// <summary>
        /// Shares its reply type with IIdentifyGS1DataPickingScreen, so one handler class can
        /// answer either screen.
        /// </summary>
        [ScreenReplyInterface]
        IIdentifyGS1DataPickingScreenReply ReplyChannel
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
        string[] AllowedButtons
        {
            set;
        }

        [ScreenInitialization]
        GS1Data GS1DataObject
        {
            set;
        }

        [ScreenInitialization]
        Boolean ForceGS1_128
        {
            set;
        }

        [ScreenInitialization]
        string ItemCode
        {
            set;
        }
        
        [ScreenInitialization]
        string ItemDescription
        {
            set;
        }

        /// <summary>
        /// A single string, not a collection, so any list of packaging types arrives as one value.
        /// </summary>
        [ScreenInitialization]
        string ItemPackagingTypes
        {
            set;
        }

        [ScreenInitialization]
        string BatchNumber
        {
            set;
        }

        [ScreenInitialization]
        DateTime? BestBeforeDate
        {
            set;
        }


        /// <summary>
        /// Also a single string despite the plural name, in contrast to LocationCode on the
        /// non-ad-hoc screen.
        /// </summary>
        [ScreenInitialization]
        string LocationCodes
        {
            set;
        }

        [ScreenInitialization]
        string ImagePath
        {
            set;
        }

        [ScreenInitialization]
        IBarcodeController BarcodeController
        {
            set;
        }
    }
}
