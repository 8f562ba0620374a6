/*
 * Defines a screen for entering quantities per packaging type for one item. It is set up with the
 * packaging types, the unit, the item's description, code and barcode, and the document, batch,
 * best-before, SSCC and still-to-produce context, each with its own message key. Limits come from
 * AllowZero and MaximumQuantity, and an IBarcodeController is also passed in. Entered quantities
 * come back as a PackagingTypeInfos value through QuantitiesEntered, or the user goes back.
 */
using Fensanix.Foundation.SlimScreen.Interfaces.Definitions.DataObjects;
using System;
using System.Collections.ObjectModel;
using Fensanix.Foundation.Data.Sbo.Generators.BarcodeController;

namespace Fensanix.Foundation.SlimScreen.Interfaces
{
    [Screen]
    public interface IEnterPackagingQuantityScreen : IBaseScreen
    {
        [ScreenReplyInterface]
        IEnterPackagingQuantityScreenReply ReplyChannel { set; }

        /// <summary>
        /// The input is a Collection&lt;PackagingTypeInfo&gt;, while QuantitiesEntered hands back a
        /// PackagingTypeInfos, so handlers work with a different type from the one set here.
        /// </summary>
        [ScreenInitialization]
        Collection<PackagingTypeInfo> ListOfPackagingTypeInfos { set; }

        [ScreenInitialization]
        string UOM { set; }

        [ScreenInitialization]
        string TitleKey { set; }

        [ScreenInitialization]
        string InitialErrorKey { set; }

        [ScreenInitialization]
        string ItemDescription { set; }

        [ScreenInitialization]
        string ItemCode { set; }

        [ScreenInitialization]
        string ItemBarcode { set; }

        [ScreenInitialization]
        bool IsForEnteringDefaultPackagingQuantity { set; }

        [ScreenInitialization]
        string DocNum { set; }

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
        bool AllowZero { set; }

        /// <summary>
        /// The cap has its own unit in MaximumUOM, separate from UOM, so the two must be read
        /// together.
        /// </summary>
        [ScreenInitialization]
        double MaximumQuantity { set; }

        [ScreenInitialization]
        string MaximumUOM { set; }

        /// <summary>
        /// Decides whether the InitialErrorKey message is presented as an error or not, so the same
        /// key field can carry either kind of message.
        /// </summary>
        [ScreenInitialization]
        bool InitialErrorKeyIsError { set; }

        [ScreenInitialization]
        IBarcodeController BarcodeController { set; }

        [ScreenInitialization]
        string AdditionalInfo { set; }

        [ScreenInitialization]
        bool SetFocusToQuantityControl { set; }
    }

    public interface IEnterPackagingQuantityScreenReply
    {
        void QuantitiesEntered(PackagingTypeInfos listOfPackagingTypeInfos);

        void BackRequested();
    }
}
