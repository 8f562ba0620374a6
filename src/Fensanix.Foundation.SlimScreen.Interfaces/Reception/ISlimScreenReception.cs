/*
 * Declares the goods-reception screens as screen interfaces with setter-only initialization
 * properties, each paired with a reply interface that is set through ReplyChannel. The selection
 * screens take DataSets of zone types, suppliers, order documents, transfer documents, order lines
 * or received products. Some of them also take an IBarcodeController. The batch, quantity and
 * best-before screens each take the same context values: PONumber, ItemCode, ItemDescription,
 * ItemBarcode, StillToReceive and CurrentSSCC. Since no property can be read back, the caller has
 * to set these values separately on each of those screens.
 */
using Fensanix.Foundation.Data.Sbo.Generators.BarcodeController;
using System;
using System.Data;
using System.Data.SqlTypes;

namespace Fensanix.Foundation.SlimScreen.Interfaces.Reception
{

    //ISelectZoneTypeScreen
    public interface ISelectZoneTypeScreenReply
    {
        void ForwardRequested();

        /// <summary>
        /// Here the button argument is named as a zone type code rather than a button key.
        /// </summary>
        void ButtonClicked(String zoneTypeCode);

        void BackRequested();
        void StopRequested();
        void RefreshRequested();
    }

    [Screen]
    public interface ISelectZoneTypeScreen : IBaseScreen
    {
        [ScreenInitialization]
        String TitleKey { set; }


        [ScreenInitialization]
        String InitialErrorKey { set; }


        [ScreenInitialization]
        DataSet ZoneTypeDS { set; }

        [ScreenReplyInterface]
        ISelectZoneTypeScreenReply ReplyChannel { set; }


        [ScreenInitialization]
        String ButtonKey { set; }


        /// <summary>
        /// Set next to the reply's StopRequested; the supplier screen takes the same flag.
        /// </summary>
        [ScreenInitialization]
        Boolean ShowStopButton { set; }
    }

    //ISelectSupplierScreen
    public interface ISelectSupplierScreenReply
    {
        void SupplierSelected(String supplierCode);
        void BackRequested();
        void StopRequested();
    }

    [Screen]
    public interface ISelectSupplierScreen : IBaseScreen
    {
        [ScreenInitialization]
        String TitleKey { set; }


        [ScreenInitialization]
        DataSet SupplierDS { set; }


        [ScreenInitialization]
        String InitialErrorKey { set; }

        [ScreenReplyInterface]
        ISelectSupplierScreenReply ReplyChannel { set; }


        [ScreenInitialization]
        Boolean ShowStopButton { set; }


        /// <summary>
        /// The supplier and order screens take a barcode controller, but the transfer screen below
        /// does not.
        /// </summary>
        [ScreenInitialization]
        IBarcodeController BarcodeController { set; }
    }

    //ISelectPOScreen
    public interface ISelectPOScreenReply
    {
        /// <summary>
        /// All three values are non-nullable, so a selection always carries an object type string,
        /// a document entry and a document number.
        /// </summary>
        void POSelected(String docObjType, Int32 docEntry, Int32 docNum);
        void ButtonClicked(String buttonKey);

        void BackRequested();
        void RefreshRequested();
    }

    [Screen]
    public interface ISelectPOScreen : IBaseScreen
    {
        [ScreenInitialization]
        String TitleKey { set; }


        [ScreenInitialization]
        String ButtonKey { set; }


        [ScreenInitialization]
        DataSet PODS { set; }


        [ScreenInitialization]
        String InitialErrorKey { set; }

        [ScreenReplyInterface]
        ISelectPOScreenReply ReplyChannel { set; }


        [ScreenInitialization]
        IBarcodeController BarcodeController { set; }
    }

    //ISelectWTRScreen
    public interface ISelectWTRScreenReply
    {
        /// <summary>
        /// Returns the document entry together with a source warehouse code.
        /// </summary>
        void WTRSelected(Int32 docEntry, String fromWhsCode);
        void ButtonClicked(String buttonKey);

        void BackRequested();
        void RefreshRequested();
    }
    [Screen]
    public interface ISelectWTRScreen : IBaseScreen
    {
        [ScreenInitialization]
        String TitleKey { set; }


        [ScreenInitialization]
        String ButtonKey { set; }


        [ScreenInitialization]
        DataSet WTRDS { set; }


        [ScreenInitialization]
        String InitialErrorKey { set; }

        [ScreenReplyInterface]
        ISelectWTRScreenReply ReplyChannel { set; }
    }

    //ISelectPOLineScreen
    public interface ISelectPOLineScreenReply
    {
        /// <summary>
        /// Takes Int32?, so a reply can carry no line; the screen is also given an AllowNoSelection
        /// flag.
        /// </summary>
        void POLineSelected(Int32? lineNr);

        /// <summary>
        /// Takes no key, so it reports just one button, the one set through ButtonKey.
        /// </summary>
        void ButtonClicked();

        void BackRequested();
        void StopRequested();
    }

    [Screen]
    public interface ISelectPOLineScreen : IBaseScreen
    {
        [ScreenInitialization]
        String TitleKey { set; }


        [ScreenInitialization]
        DataSet POLineDS { set; }


        [ScreenInitialization]
        String InitialErrorKey { set; }


        [ScreenInitialization]
        Boolean AllowNoSelection { set; }

        [ScreenReplyInterface]
        ISelectPOLineScreenReply ReplyChannel { set; }


        [ScreenInitialization]
        String ButtonKey { set; }
    }

    //IShowReceivingItemsScreen
    public interface IShowReceivingItemsScreenReply
    {
        void ForwardRequested();

        void BackRequested();
        void ButtonClicked(String buttonKey);
    }
    [Screen]
    public interface IShowReceivingItemsScreen : IBaseScreen
    {
        [ScreenInitialization]
        String TitleKey { set; }


        [ScreenInitialization]
        DataSet ProductDS { set; }


        [ScreenInitialization]
        String InitialErrorKey { set; }

        [ScreenReplyInterface]
        IShowReceivingItemsScreenReply ReplyChannel { set; }


        [ScreenInitialization]
        String ButtonKey { set; }
    }

    //IIdentifyBatchNumberScreen
    public interface IIdentifyBatchNumberScreenReply
    {
        void BatchNumberEntered(String batchNumber);
        void BackRequested();
    }
    [Screen]
    public interface IIdentifyBatchNumberScreen : IBaseScreen
    {
        [ScreenInitialization]
        String TitleKey { set; }


        [ScreenInitialization]
        String InitialErrorKey { set; }

        [ScreenReplyInterface]
        IIdentifyBatchNumberScreenReply ReplyChannel { set; }


        /// <summary>
        /// Set alongside BatchDS, the DataSet of batches, and InitialBatchNumber, the text preset
        /// for entry.
        /// </summary>
        [ScreenInitialization]
        Boolean AllowToSelect { set; }


        [ScreenInitialization]
        DataSet BatchDS { set; }
        [ScreenInitialization]
        Int32 PONumber { set; }
        [ScreenInitialization]
        String ItemDescription { set; }
        [ScreenInitialization]
        String ItemCode { set; }
        [ScreenInitialization]
        String ItemBarcode { set; }
        [ScreenInitialization]
        Double StillToReceive { set; }
        [ScreenInitialization]
        String CurrentSSCC { set; }
        [ScreenInitialization]
        String InitialBatchNumber { set; }
        /// <summary>
        /// Lowercase string here, but the same kind of value as the String-typed fields above it.
        /// </summary>
        [ScreenInitialization]
        string Uom { set; }
    }



    //IIdentifySSCCScreen
    public interface IIdentifySSCCScreenReply
    {
        /// <summary>
        /// This reply has seven ways out: a keyed button, an entered SSCC, two answers without a
        /// scanned code, and back, forward and stop.
        /// </summary>
        void ButtonClicked(String buttonKey);

        void SSCCEntered(String sscc);

        void NoSSCC();

        void SameSSCC();

        void BackRequested();
        void ForwardRequested();
        void StopRequested();
    }

    [Screen]
    public interface IIdentifySSCCScreen : IBaseScreen
    {
        [ScreenReplyInterface]
        IIdentifySSCCScreenReply ReplyChannel { set; }


        [ScreenInitialization]
        String[] AllowedButtons { set; }


        [ScreenInitialization]
        String TitleKey { set; }


        [ScreenInitialization]
        String InitialErrorKey { set; }


        /// <summary>
        /// Set alongside InitialErrorKey; no other screen in these files takes parameters for its
        /// error key.
        /// </summary>
        [ScreenInitialization]
        Object[] InitialErrorParams { set; }


        [ScreenInitialization]
        String InformationKey { set; }


        /// <summary>
        /// Set together with ButtonSameSSCC; the reply has matching NoSSCC and SameSSCC methods.
        /// </summary>
        [ScreenInitialization]
        Boolean ButtonNoSSCC { set; }

        [ScreenInitialization]
        Boolean ButtonSameSSCC { set; }

        /// <summary>
        /// Named AllowStopButton here and ShowStopButton on the zone type and supplier screens.
        /// </summary>
        [ScreenInitialization]
        bool AllowStopButton { set; }


        [ScreenInitialization]
        IBarcodeController BarcodeController { set; }
    }

    //IEnterReceivedQuantityScreen
    public interface IEnterReceivedQuantityScreenReply
    {
        void QuantityEntered(double quantity);

        void BackRequested();
    }

    [Screen]
    public interface IEnterReceivedQuantityScreen : IBaseScreen
    {
        [ScreenReplyInterface]
        IEnterReceivedQuantityScreenReply ReplyChannel { set; }

        [ScreenInitialization]
        double InitialQuantity { set; }

        /// <summary>
        /// A plain double, unlike the Nullable&lt;double&gt; maximum on the production quantity
        /// screens, so a value is always supplied.
        /// </summary>
        [ScreenInitialization]
        double MaximumQuantity { set; }

        [ScreenInitialization]
        string UOM { set; }


        [ScreenInitialization]
        string TitleKey { set; }

        [ScreenInitialization]
        Int32 PONumber { set; }

        [ScreenInitialization]
        String ItemDescription { set; }

        [ScreenInitialization]
        String ItemCode { set; }

        [ScreenInitialization]
        String ItemBarcode { set; }

        [ScreenInitialization]
        double StillToReceive { set; }

        [ScreenInitialization]
        String CurrentSSCC { set; }

    }

    //IEnterBestBeforeDateScreen
    public interface IEnterBestBeforeDateScreenReply
    {
        /// <summary>
        /// Nullable, so a reply can carry no best-before date.
        /// </summary>
        void BestBeforDateEntered(DateTime? bestBeforeDate);
        void BackRequested();
        /// <summary>
        /// Takes no key, so it reports just the one button set through ButtonKey.
        /// </summary>
        void ButtonClicked();
    }
    [Screen]
    public interface IEnterBestBeforeDateScreen : IBaseScreen
    {
        [ScreenInitialization]
        string TitleKey { set; }


        [ScreenInitialization]
        string InitialErrorKey { set; }

        [ScreenReplyInterface]
        IEnterBestBeforeDateScreenReply ReplyChannel { set; }


        /// <summary>
        /// Nullable, so the screen can start without a preset date.
        /// </summary>
        [ScreenInitialization]
        DateTime? DefaultDateTime { set; }


        [ScreenInitialization]
        string ButtonKey { set; }

        [ScreenInitialization]
        Int32 PONumber { set; }
        [ScreenInitialization]
        String ItemDescription { set; }
        [ScreenInitialization]
        String ItemCode { set; }
        [ScreenInitialization]
        String ItemBarcode { set; }
        [ScreenInitialization]
        Double StillToReceive { set; }
        [ScreenInitialization]
        string CurrentSSCC { set; }
        [ScreenInitialization]
        string BatchNumber { set; }
        [ScreenInitialization]
        string Uom { set; }
    }
}
