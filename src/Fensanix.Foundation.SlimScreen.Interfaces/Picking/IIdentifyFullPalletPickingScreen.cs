/*
 * Describes a full-pallet picking screen given an SSCC, item, batch, location and quantity
 * details, an image path and an IsBeasReserved flag through set-only properties. It also takes
 * allowed button keys, a ShowFullNextItemData flag and a barcode controller. Replies return an
 * entered SSCC string, a back request or a button key.
 */
namespace Fensanix.Foundation.SlimScreen.Interfaces.Picking
{
    using System;
    using Fensanix.Foundation.Data.Sbo.Generators.BarcodeController;

    [Screen]
    public interface IIdentifyFullPalletPickingScreen : IBaseScreen
    {
        [ScreenReplyInterface]
        IIdentifyFullPalletPickingScreenReply ReplyChannel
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

        /// <summary>
        /// A bool fixed when the screen is set up. No reply call changes it.
        /// </summary>
        [ScreenInitialization]
        bool ShowFullNextItemData
        {
            set;
        }

        [ScreenInitialization]
        IBarcodeController BarcodeController
        {
            set;
        }

        [ScreenInitialization]
        string SSCC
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

        [ScreenInitialization]
        string ItemBarcode
        {
            set;
        }

        [ScreenInitialization]
        string Uom
        {
            set;
        }

        [ScreenInitialization]
        string BatchNumber
        {
            set;
        }

        /// <summary>
        /// Nullable, so no best-before date can be passed.
        /// </summary>
        [ScreenInitialization]
        DateTime? BestBeforeDate
        {
            set;
        }

        [ScreenInitialization]
        string LocationCode
        {
            set;
        }

        /// <summary>
        /// StillToPick and TotalQuantityToPick are plain doubles and so always carry a value.
        /// </summary>
        [ScreenInitialization]
        double StillToPick
        {
            set;
        }

        [ScreenInitialization]
        double TotalQuantityToPick
        {
            set;
        }

        [ScreenInitialization]
        string ImagePath
        {
            set;
        }

        /// <summary>
        /// The same flag also appears on the GS1, location and alternate-item screens in this
        /// namespace.
        /// </summary>
        [ScreenInitialization]
        bool IsBeasReserved
        {
            set;
        }
    }

    /// <summary>
    /// Every exit carries at most one string: the entered SSCC or the clicked button key.
    /// </summary>
    public interface IIdentifyFullPalletPickingScreenReply
    {
        void SSCCEntered(string sscc);

        void BackRequested();

        void ButtonClicked(string buttonKey);
    }
}
