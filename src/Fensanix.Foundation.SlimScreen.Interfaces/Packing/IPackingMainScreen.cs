/*
 * Describes the main packing screen and its reply. The screen receives the packing DataSet, SSCC
 * and master SSCC, a collection of pick list numbers, several mode flags, a barcode controller, a
 * barcode lookup map and a map of shipping types, all through set-only properties.
 * IPackingMainScreenReply is the callback set handed over in ReplyChannel. Six of its ten calls
 * pass a DataSet back, so handlers receive the screen's data set rather than reading it from a
 * property.
 */
namespace Fensanix.Foundation.SlimScreen.Interfaces.Packing
{
    using System.Collections.Generic;
    using System.Data;
    using Fensanix.Foundation.Collections;
    using Fensanix.Foundation.Data.Sbo.Generators.BarcodeController;

    [Screen]
    public interface IPackingMainScreen : IBaseScreen
    {
        [ScreenInitialization]
        DataSet DSPackingData
        {
            set;
        }

        [ScreenInitialization]
        string SSCC
        {
            set;
        }

        [ScreenInitialization]
        string MasterSSCC
        {
            set;
        }

        [ScreenInitialization]
        string TitleKey
        {
            set;
        }

        /// <summary>
        /// A Collection&lt;int&gt; holds any number of pick list numbers, in contrast to the single
        /// int PickListDocNumber on IPackingMainCustomScreen.
        /// </summary>
        [ScreenInitialization]
        System.Collections.ObjectModel.Collection<int> PickListDocNumbers
        {
            set;
        }

        [ScreenInitialization]
        string CustomerName
        {
            set;
        }

        [ScreenInitialization]
        string ShipToAddress
        {
            set;
        }

        [ScreenInitialization]
        string InitialErrorKey
        {
            set;
        }

        [ScreenReplyInterface]
        IPackingMainScreenReply ReplyChannel
        {
            set;
        }

        [ScreenInitialization]
        string PickPackRemarks
        {
            set;
        }

        /// <summary>
        /// ConsolidationPacking, ItemPacking and CashRegisterPacking are independent bools, and
        /// nothing in this interface stops more than one from being set.
        /// </summary>
        [ScreenInitialization]
        bool ConsolidationPacking
        {
            set;
        }

        [ScreenInitialization]
        bool ItemPacking
        {
            set;
        }

        [ScreenInitialization]
        bool CashRegisterPacking
        {
            set;
        }

        [ScreenInitialization]
        bool ShowPackingDataGrouped
        {
            set;
        }

        [ScreenInitialization]
        bool ForceScanningOfItem
        {
            set;
        }
        
        [ScreenInitialization]
        string ScrollToItemCode
        {
            set;
        }
        
        [ScreenInitialization]
        IBarcodeController BarcodeController
        {
            set;
        }

        /// <summary>
        /// Keyed by string, and each value pairs a string with a double. FilterBarcodeScanned in
        /// the reply likewise reports a barcode string and an item code string.
        /// </summary>
        [ScreenInitialization]
        TordeniaDictionary<string, KeyValuePair<string, double>> ListOfItemByBarcode
        {
            set;
        }

        [ScreenInitialization]
        bool KeepOriginalSSCC
        {
            set;
        }

        /// <summary>
        /// The int keys share their type with SelectedShippingType and with the
        /// selectedShippingType argument of AddItems and FinishPallet.
        /// </summary>
        [ScreenInitialization]
        TordeniaDictionary<int, string> ListOfShippingTypes
        {
            set;
        }

        /// <summary>
        /// Nullable, so the screen can be opened with no shipping type chosen.
        /// </summary>
        [ScreenInitialization]
        int? SelectedShippingType
        {
            set;
        }
    }

    /// <summary>
    /// Calls that take a DataSet: AddItems, IdentifyCartManually, IdentifyCartByScanning,
    /// IdentifySSCCManually, FilterBarcodeScanned and SkipItems. FinishPallet, RefreshRequested,
    /// BackRequested and GroupingChangeRequested do not take one.
    /// </summary>
    public interface IPackingMainScreenReply
    {
        void AddItems(DataSet dsPackingData, int? selectedShippingType);

        /// <summary>
        /// Carries only the shipping type, which may be null, and no DataSet.
        /// </summary>
        void FinishPallet(int? selectedShippingType);

        void IdentifyCartManually(DataSet dsPackingData);

        /// <summary>
        /// Differs from IdentifyCartManually only by the scanned location code, which comes before
        /// the DataSet.
        /// </summary>
        void IdentifyCartByScanning(string scannedLocationCode, DataSet dsPackingData);

        void IdentifySSCCManually(DataSet dsPackingData);

        void RefreshRequested();

        void BackRequested();

        void GroupingChangeRequested();

        /// <summary>
        /// Both leading arguments are strings, so swapping barcodeText and itemCode still compiles.
        /// Keep their order.
        /// </summary>
        void FilterBarcodeScanned(string barcodeText, string itemCode, DataSet dsPackingData);

        void SkipItems(DataSet dsPackingData);
    }
}
