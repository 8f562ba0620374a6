/*
 * Describes a quantity-entry screen for picking that receives many picking values through set-only
 * properties. These include initial, maximum, still-to-pick, total and optional default
 * quantities, item and batch details, an SSCC, GS1 settings, a barcode controller and a
 * barcode-to-quantity map. Several values come paired with a message key: TotalQuantityToPick with
 * TotalQuantityToPickMessageKey, InfoValue with InfoMessageKey, and DefaultQuantity with
 * DefaultQuantityMessageKey. The reply returns two doubles or a back request.
 */
namespace Fensanix.Foundation.SlimScreen.Interfaces.Picking
{
    using System;
    using Fensanix.Foundation.Collections;
    using Fensanix.Foundation.Data.Sbo.Generators.BarcodeController;
    using Fensanix.Foundation.GS1;

    [Screen]
    public interface IEnterQuantityWithPickingInfoScreen : IBaseScreen
    {
        [ScreenReplyInterface]
        IEnterQuantityWithPickingInfoScreenReply ReplyChannel
        {
            set;
        }

        [ScreenInitialization]
        double InitialQuantity
        {
            set;
        }

        /// <summary>
        /// An int passed separately from the double quantities, so their precision is supplied
        /// apart from the values themselves.
        /// </summary>
        [ScreenInitialization]
        int NumberOfDigitsAfterDecimal
        {
            set;
        }

        /// <summary>
        /// A plain double, so a maximum is always supplied. Compare the nullable QtyEntered and
        /// DefaultQuantity, which may be absent.
        /// </summary>
        [ScreenInitialization]
        double MaximumQuantity
        {
            set;
        }

        [ScreenInitialization]
        string UOM
        {
            set;
        }

        /// <summary>
        /// InnerUOM and InnerQuantity form a second unit and amount, separate from UOM and
        /// InitialQuantity.
        /// </summary>
        [ScreenInitialization]
        string InnerUOM
        {
            set;
        }

        [ScreenInitialization]
        double InnerQuantity
        {
            set;
        }

        [ScreenInitialization]
        string TitleKey
        {
            set;
        }
        
        [ScreenInitialization]
        string ItemDescription
        {
            set;
        }

        [ScreenInitialization]
        string BatchNumber
        {
            set;
        }

        /// <summary>
        /// Nullable, so an item with no best-before date can be shown.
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

        /// <summary>
        /// Paired with TotalQuantityToPick above, which gives the value this key belongs with.
        /// </summary>
        [ScreenInitialization]
        string TotalQuantityToPickMessageKey
        {
            set;
        }

        [ScreenInitialization]
        string ItemBarcode
        {
            set;
        }

        [ScreenInitialization]
        string ItemCode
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
        
        /// <summary>
        /// A separate bool, so whether zero is accepted is decided per screen instance rather than
        /// fixed in the interface.
        /// </summary>
        [ScreenInitialization]
        bool AllowZero
        {
            set;
        }
        
        [ScreenInitialization]
        string InitialErrorKey
        {
            set;
        }
        
        /// <summary>
        /// Typed by the GS1 namespace's TordeniaItemGS1MeasureType, which is why that namespace is
        /// imported.
        /// </summary>
        [ScreenInitialization]
        TordeniaItemGS1MeasureType GS1WeightAI
        {
            set;
        }
        
        /// <summary>
        /// Declared as System.Boolean, which is the same type as bool.
        /// </summary>
        [ScreenInitialization]
        Boolean ForceGS1_128
        {
            set;
        }

        /// <summary>
        /// Nullable, so a screen can open with no quantity already entered.
        /// </summary>
        [ScreenInitialization]
        double? QtyEntered
        {
            set;
        }

        [ScreenInitialization]
        string UomToDisplayOnQtyProvider
        {
            set;
        }

        /// <summary>
        /// Keyed by string with a double per key. The same GS1 and barcode inputs also appear on
        /// the barcode and GS1 identify screens.
        /// </summary>
        [ScreenInitialization]
        TordeniaDictionary<string, double> BarcodesAndUomQuantities
        {
            set;
        }

        /// <summary>
        /// HidePickingLocation is a separate flag from LocationCode, so a location can be set and
        /// still be marked hidden.
        /// </summary>
        [ScreenInitialization]
        bool HidePickingLocation
        {
            set;
        }

        [ScreenInitialization]
        string InfoMessageKey
        {
            set;
        }

        /// <summary>
        /// Paired with InfoMessageKey above.
        /// </summary>
        [ScreenInitialization]
        string InfoValue
        {
            set;
        }

        [ScreenInitialization]
        IBarcodeController BarcodeController
        {
            set;
        }

        [ScreenInitialization]
        double? DefaultQuantity
        {
            // Nullable and paired with DefaultQuantityMessageKey, so both can be left unset
            // together.
            set;
        }

        [ScreenInitialization]
        string DefaultQuantityMessageKey
        {
            set;
        }

        /// <summary>
        /// Determines, if the cursor will be set in quantity control in screen.
        /// </summary>
        [ScreenInitialization]
        bool SetFocusToQuantityControl
        {
            set;
        }
    }

    /// <summary>
    /// QuantityEntered passes two doubles in a fixed order, the entered quantity first and the
    /// quantity by inventory UOM second. Swapping them compiles silently. BackRequested is the only
    /// other exit.
    /// </summary>
    public interface IEnterQuantityWithPickingInfoScreenReply
    {
        void QuantityEntered(double quantity, double quantityByInventoryUOM);

        void BackRequested();
    }
}
