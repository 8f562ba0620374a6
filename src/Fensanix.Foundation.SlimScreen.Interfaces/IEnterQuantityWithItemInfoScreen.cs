/*
 * Defines a quantity-entry screen that also shows item and document details. Beyond the usual
 * start value, decimals, maximum and units, it takes a GS1 weight identifier, an already entered
 * quantity, an optional default quantity with its message key, an info key and value, and a unit
 * label for the quantity provider. It also takes a map of barcodes to double values and the batch,
 * best-before, SSCC and still-to-quantity lines, each with its message key. The reply returns the
 * entered quantity together with a second figure by inventory unit, or Back.
 */
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo.Generators.BarcodeController;
using Fensanix.Foundation.GS1;
using System;

namespace Fensanix.Foundation.SlimScreen.Interfaces
{
    [Screen]
    public interface IEnterQuantityWithItemInfoScreen : IBaseScreen
    {
        [ScreenReplyInterface]
        IEnterQuantityWithItemInfoScreenReply ReplyChannel { set; }

        [ScreenInitialization]
        string InitialErrorKey { set; }

        [ScreenInitialization]
        string TitleKey { set; }

        [ScreenInitialization]
        double InitialQuantity { set; }

        [ScreenInitialization]
        int NumberOfDigitsAfterDecimal { set; }

        [ScreenInitialization]
        double MaximumQuantity { set; }

        [ScreenInitialization]
        string UOM { set; }

        [ScreenInitialization]
        string InnerUOM { set; }

        [ScreenInitialization]
        double InnerQuantity { set; }

        [ScreenInitialization]
        bool AllowZero { set; }

        [ScreenInitialization]
        TordeniaItemGS1MeasureType GS1WeightAI { set; }

        [ScreenInitialization]
        bool ForceGS1_128 { set; }

        /// <summary>
        /// Nullable, unlike InitialQuantity, so the screen can tell an absent earlier entry apart
        /// from a value of 0.
        /// </summary>
        [ScreenInitialization]
        double? QtyEntered { set; }

        [ScreenInitialization]
        string InfoMessageKey { set; }

        [ScreenInitialization]
        string InfoValue { set; }

        [ScreenInitialization]
        string UomToDisplayOnQtyProvider { set; }

        /// <summary>
        /// Also nullable and paired with DefaultQuantityMessageKey, which labels it; leaving it
        /// null supplies no default.
        /// </summary>
        [ScreenInitialization]
        double? DefaultQuantity { set; }

        [ScreenInitialization]
        string DefaultQuantityMessageKey { set; }

        [ScreenInitialization]
        string DocNum { set; }

        [ScreenInitialization]
        string ItemDescription { set; }

        [ScreenInitialization]
        string ItemCode { set; }

        [ScreenInitialization]
        string ItemBarcode { set; }

        /// <summary>
        /// Maps barcode strings to double quantities; the reply's two quantity arguments let the
        /// screen report a figure in a second unit.
        /// </summary>
        [ScreenInitialization]
        TordeniaDictionary<string, double> BarcodesAndUomQuantities { set; }

        [ScreenInitialization]
        string BatchNumber { set; }

        [ScreenInitialization]
        DateTime? BestBeforeDate { set; }

        [ScreenInitialization]
        double StillToQuantity { set; }

        [ScreenInitialization]
        string SSCC { set; }

        [ScreenInitialization]
        string MessageKeyStillQuantity { set; }

        [ScreenInitialization]
        string MessageKeyBatchnumber { set; }

        [ScreenInitialization]
        string MessageKeySSCC { set; }

        [ScreenInitialization]
        string MessageKeyBestBeforeDate { set; }

        [ScreenInitialization]
        IBarcodeController BarcodeController { set; }

        [ScreenInitialization]
        string AdditionalInfo { set; }

        [ScreenInitialization]
        bool SetFocusToQuantityControl { set; }
    }

    public interface IEnterQuantityWithItemInfoScreenReply
    {
        /// <summary>
        /// Two figures come back: the quantity as entered and the same amount by inventory UOM, so
        /// handlers must pick the one their unit expects.
        /// </summary>
        void QuantityEntered(double quantity, double quantityByInventoryUOM);

        void BackRequested();
    }
}
