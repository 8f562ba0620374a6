/*
 * Defines a screen for scanning serial numbers of one item line, one at a time, as a range or in
 * bulk. It is set up with a DataSet of serial numbers, the mode flags, an error key with
 * parameters and an is-error flag, and item, document, batch, best-before, SSCC and
 * still-to-quantity details with message keys. List-only and list-button options, uppercase, a
 * barcode controller and skip permission are also set. The reply receives single, range or bulk
 * scans, deletions, Stop, Forward, list requests, Skip and SkipAll.
 */
using System;
using System.Data;
using Fensanix.Foundation.Barcode;
using Fensanix.Foundation.Data.Sbo.Generators.BarcodeController;

namespace Fensanix.Foundation.SlimScreen.Interfaces
{
    [Screen]
    public interface IIdentifyMultipleSerialNumberScreen : IBaseScreen
    {
        [ScreenInitialization]
        string TitleKey { set; }

        [ScreenInitialization]
        DataSet SerialNumberDS { set; }

        /// <summary>
        /// Range and bulk modes are separate booleans, and nothing here stops both being true.
        /// </summary>
        [ScreenInitialization]
        bool UseSerialNumberRange { set; }

        [ScreenInitialization]
        bool UseSerialNumberBulk { set; }

        [ScreenInitialization]
        string InitialErrorKey { set; }

        [ScreenInitialization]
        object[] InitialErrorParams { set; }

        [ScreenInitialization]
        bool InitialErrorKeyIsError { set; }

        [ScreenReplyInterface]
        IIdentifyMultipleSerialNumberScreenReply ReplyChannel { set; }

        [ScreenInitialization]
        string UOM { set; }

        [ScreenInitialization]
        string ItemDescription { set; }

        [ScreenInitialization]
        string ItemCode { set; }

        [ScreenInitialization]
        string ItemBarcode { set; }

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
        bool OnlyShowList { set; }

        [ScreenInitialization]
        bool ShowListButton { set; }

        [ScreenInitialization]
        bool UseUppercase { set; }

        [ScreenInitialization]
        IBarcodeController BarcodeController { set; }

        /// <summary>
        /// Pairs with the Skip and SkipAll replies, which are separate callbacks for skipping one
        /// entry or all of them.
        /// </summary>
        [ScreenInitialization]
        bool AllowSerialNumberSkipping { set; }

    }

    public interface IIdentifyMultipleSerialNumberScreenReply
    {
        void SerialNumberScanned(string serialNumber, BarcodeContainer barcodeContainer);

        /// <summary>
        /// A range reply passes both end serial numbers plus a BarcodeContainer for each end.
        /// </summary>
        void SerialNumberRangeScanned(string startSerialNumber, string endSerialNumber, 
            BarcodeContainer barcodeContainerStart, BarcodeContainer barcodeContainerEnd);

        /// <summary>
        /// Bulk scans pass only the string, with no BarcodeContainer, unlike single and range
        /// scans.
        /// </summary>
        void SerialNumberBulkScanned(string serialNumber);

        void BackRequested();

        /// <summary>
        /// Deletion is by serial number string, so handlers find the entry by that value.
        /// </summary>
        void DeleteSerialNumber(string serialNumber);

        void StopRequested();

        void ForwardRequested();

        void ShowList();

        void Skip();

        void SkipAll();
    }
}
