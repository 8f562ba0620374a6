/*
 * Describes a GS1 picking screen that receives a GS1Data object, a ForceGS1_128 flag, item, batch,
 * location and quantity details, an SSCC, an image path and a barcode controller through set-only
 * properties. Its reply, IIdentifyGS1DataPickingScreenReply, also serves
 * IIdentifyGS1DataAdHocPickingScreen. DataEntered hands back a BarcodeContainer rather than a raw
 * string.
 */
namespace Fensanix.Foundation.SlimScreen.Interfaces.Picking
{
    using System;
    using Fensanix.Foundation.Data.Sbo.Generators.BarcodeController;
    using Fensanix.Foundation.GS1;

    [Screen]
    public interface IIdentifyGS1DataPickingScreen : IBaseScreen
    {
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

        /// <summary>
        /// Typed GS1Data from the imported GS1 namespace. The ad hoc screen takes the same type.
        /// </summary>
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
        /// Nullable, so an item without a best-before date can be passed.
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

        /// <summary>
        /// IsAlternate and IsBeasReserved are independent bools and can both be set.
        /// </summary>
        [ScreenInitialization]
        bool IsAlternate
        {
            set;
        }

        [ScreenInitialization]
        bool IsBeasReserved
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
    /// Implemented once for two screens, this one and IIdentifyGS1DataAdHocPickingScreen, so a
    /// handler cannot tell from these signatures which screen called it.
    /// </summary>
    public interface IIdentifyGS1DataPickingScreenReply
    {
        /// <summary>
        /// The parameter type is written fully qualified because the Barcode namespace is not
        /// imported by a using directive here.
        /// </summary>
        void DataEntered(Fensanix.Foundation.Barcode.BarcodeContainer data);

        void BackRequested();

        void ButtonClicked(string buttonKey);
    }
}
