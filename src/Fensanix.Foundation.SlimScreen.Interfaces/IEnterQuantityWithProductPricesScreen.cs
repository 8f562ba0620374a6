/*
 * Defines a quantity-entry screen that shows a ProductInfo. It takes the usual start value,
 * decimals, maximum, units, batch, barcode and best-before settings, an IBarcodeController and a
 * focus flag. It has no InitialErrorKey, and its reply offers only QuantityEntered with a double
 * and BackRequested, with no button callback.
 */
using Fensanix.Foundation.SlimScreen.Interfaces.Definitions.DataObjects;
using System;
using Fensanix.Foundation.Data.Sbo.Generators.BarcodeController;

namespace Fensanix.Foundation.SlimScreen.Interfaces
{
    [Screen]
    public interface IEnterQuantityWithProductPricesScreen : IBaseScreen
    {
        [ScreenReplyInterface]
        IEnterQuantityWithProductPricesScreenReply ReplyChannel { set; }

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
        string TitleKey { set; }

        [ScreenInitialization]
        string BatchNumber { set; }

        [ScreenInitialization]
        string ItemBarCode { set; }

        [ScreenInitialization]
        DateTime? BestBeforeDate { set; }

        /// <summary>
        /// The product and price details arrive as one ProductInfo object instead of as separate
        /// properties.
        /// </summary>
        [ScreenInitialization]
        ProductInfo ProductInfo { set; }

        [ScreenInitialization]
        IBarcodeController BarcodeController { set; }

        [ScreenInitialization]
        bool SetFocusToQuantityControl { set; }
    }

    public interface IEnterQuantityWithProductPricesScreenReply
    {
        void QuantityEntered(double quantity);

        void BackRequested();
    }
}
