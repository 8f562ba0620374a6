/*
 * Describes a picking screen that identifies an item by barcode. It is given item, batch, location
 * and quantity details, an SSCC, an image path, a set of allowed button keys and a barcode
 * controller through set-only properties. Entered data returns as a raw string through
 * IIdentifyBarcodePickingScreenReply.
 */
namespace Fensanix.Foundation.SlimScreen.Interfaces.Picking
{
    using System;
    using Fensanix.Foundation.Data.Sbo.Generators.BarcodeController;

    [Screen]
    public interface IIdentifyBarcodePickingScreen : IBaseScreen
    {
        [ScreenReplyInterface]
        IIdentifyBarcodePickingScreenReply ReplyChannel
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

        /// <summary>
        /// A string array of keys. ButtonClicked in the reply passes a single string key of the
        /// same type.
        /// </summary>
        [ScreenInitialization]
        string[] AllowedButtons
        {
            set;
        }

        /// <summary>
        /// Named AllowGS1_128, whereas the quantity and GS1 screens take ForceGS1_128. The two are
        /// separate properties on separate interfaces.
        /// </summary>
        [ScreenInitialization]
        bool AllowGS1_128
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
        /// Nullable, so an item without a best-before date can be shown.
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
        /// StillToPick and TotalQuantityToPick are both plain doubles and must be supplied.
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
        string SSCC
        {
            set;
        }
        
        [ScreenInitialization]
        bool IsAlternate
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

    /// <summary>
    /// DataEntered receives the entry as a plain string, in contrast to
    /// IIdentifyGS1DataPickingScreenReply, which receives a BarcodeContainer.
    /// </summary>
    public interface IIdentifyBarcodePickingScreenReply
    {
        void DataEntered(string data);

        void BackRequested();

        void ButtonClicked(string buttonKey);
    }
}
