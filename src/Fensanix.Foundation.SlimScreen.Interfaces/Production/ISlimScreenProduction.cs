/*
 * Declares the production screens, each as a screen interface with setter-only initialization
 * properties plus a matching reply interface that is assigned through ReplyChannel. Several
 * screens take the same inputs. ProductionInfo goes to the task, info, line-up location and
 * quantity screens. IBarcodeController goes to the two SSCC screens. The same four scale values
 * (provider type, decimals, maximum weight and settings string) go to the combined quantity screen
 * and the interactive scale screen. ISelectProductionOrderScreen and
 * ISelectProductionOrderLineScreen also exist in the picking namespace under the same names, so a
 * caller must import the namespace whose version it means.
 */
using Fensanix.Foundation.Data.Sbo.Generators.BarcodeController;
using Fensanix.Foundation.SlimScreen.Interfaces.Definitions.DataObjects;
using System;
using System.Data;
using System.Data.SqlTypes;

namespace Fensanix.Foundation.SlimScreen.Interfaces.Production
{
    //ISelectProductionOrderScreen
    public interface ISelectProductionOrderScreenReply
    {
        void ProductionOrderSelected(Int32? productionOrderDocEntry);

        void BackRequested();
        void RefreshRequested();
        /// <summary>
        /// Unlike the picking version of this reply, it adds TimeRequested, which carries the same
        /// nullable document entry as a selection.
        /// </summary>
        void TimeRequested(Int32? productionOrderDocEntry);
    }

    [Screen]
    public interface ISelectProductionOrderScreen : IBaseScreen
    {
        [ScreenInitialization]
        string TitleKey { set; }


        [ScreenInitialization]
        DataSet ProductionOrderDS { set; }


        [ScreenInitialization]
        string InitialErrorKey { set; }

        [ScreenReplyInterface]
        ISelectProductionOrderScreenReply ReplyChannel { set; }

        /// <summary>
        /// Whether to use Refresh and Time Request functions.
        /// </summary>
        [ScreenInitialization]
        Int32 EnabledToolBarButtons { set; }
    }

    //ISelectProductionOrderByDocEntryScreen
    public interface ISelectProductionOrderByDocEntryScreenReply
    {
        /// <summary>
        /// Has the same members as ISelectProductionOrderScreenReply but is a separate type, so one
        /// reply class must implement both interfaces to serve both screens.
        /// </summary>
        void ProductionOrderSelected(Int32? productionOrderDocEntry);

        void BackRequested();
        void RefreshRequested();
        void TimeRequested(Int32? productionOrderDocEntry);
    }

    /// <summary>
    /// Takes the same title, error key, DataSet and toolbar value as ISelectProductionOrderScreen,
    /// plus ReferenceFieldOnScan, which only this screen has.
    /// </summary>
    [Screen]
    public interface ISelectProductionOrderByDocEntryScreen : IBaseScreen
    {
        [ScreenReplyInterface]
        ISelectProductionOrderByDocEntryScreenReply ReplyChannel { set; }

        [ScreenInitialization]
        string InitialErrorKey { set; }

        [ScreenInitialization]
        string TitleKey { set; }

        [ScreenInitialization]
        DataSet ProductionOrderDS { set; }

        [ScreenInitialization]
        String ReferenceFieldOnScan { set; }

        /// <summary>
        /// Whether to use Refresh and Time Request functions.
        /// </summary>
        [ScreenInitialization]
        Int32 EnabledToolBarButtons { set; }
    }


    //ISelectProductionOrderLineScreen
    public interface ISelectProductionOrderLineScreenReply
    {
        void ProductionOrderLineSelected(Int32? productionOrderLineNum);

        void BackRequested();
        void RefreshRequested();
    }

    [Screen]
    public interface ISelectProductionOrderLineScreen : IBaseScreen
    {
        [ScreenInitialization]
        string TitleKey { set; }


        [ScreenInitialization]
        DataSet ProductionOrderLineDS { set; }


        [ScreenInitialization]
        string InitialErrorKey { set; }

        [ScreenReplyInterface]
        ISelectProductionOrderLineScreenReply ReplyChannel { set; }
    }

    //ISelectProductionTaskScreen
    public interface ISelectProductionTaskScreenReply
    {
        /// <summary>
        /// Button presses come back as string keys, which can be matched against the entries passed
        /// in AllowedButtons.
        /// </summary>
        void ButtonClicked(string buttonKey);

        void BackRequested();
        void RefreshRequested();
        /// <summary>
        /// Takes no argument, unlike TimeRequested on the order selection replies, so the receiver
        /// must already know which order it concerns.
        /// </summary>
        void TimeRequested();
    }

    [Screen]
    public interface ISelectProductionTaskScreen : IBaseScreen
    {
        [ScreenInitialization]
        string TitleKey { set; }


        /// <summary>
        /// Set together with DSPickItemsForProduction, so the screen receives both the
        /// ProductionInfo object and a separate DataSet of pick items.
        /// </summary>
        [ScreenInitialization]
        ProductionInfo ProductionInfo { set; }


        [ScreenInitialization]
        DataSet DSPickItemsForProduction { set; }


        [ScreenInitialization]
        string InitialErrorKey { set; }


        [ScreenInitialization]
        string[] AllowedButtons { set; }

        [ScreenReplyInterface]
        ISelectProductionTaskScreenReply ReplyChannel { set; }
    }

    //IShowProductionInfoScreen
    public interface IShowProductionInfoScreenReply
    {
        /// <summary>
        /// Same string-key button pattern as the task screen; this screen has no refresh reply.
        /// </summary>
        void ButtonClicked(string buttonKey);

        void BackRequested();
    }

    [Screen]
    public interface IShowProductionInfoScreen : IBaseScreen
    {
        [ScreenInitialization]
        string TitleKey { set; }


        [ScreenInitialization]
        ProductionInfo ProductionInfo { set; }


        [ScreenInitialization]
        string InitialErrorKey { set; }


        [ScreenInitialization]
        string[] AllowedButtons { set; }

        [ScreenReplyInterface]
        IShowProductionInfoScreenReply ReplyChannel { set; }
    }

    //ISelectLineUpLocationScreen
    public interface ISelectLineUpLocationScreenReply
    {
        /// <summary>
        /// This reply carries only the location code; the ingredient and ProductionInfo shown on
        /// the screen are not echoed back.
        /// </summary>
        void LocationSelected(string locationCode);

        void BackRequested();
    }

    [Screen]
    public interface ISelectLineUpLocationScreen : IBaseScreen
    {
        [ScreenInitialization]
        string TitleKey { set; }


        [ScreenInitialization]
        string IngredientCode { set; }

        [ScreenInitialization]
        string IngredientDescription { set; }


        [ScreenInitialization]
        string IngredientBarcode { set; }


        [ScreenInitialization]
        ProductionInfo ProductionInfo { set; }

        [ScreenInitialization]
        string InitialErrorKey { set; }

        /// <summary>
        /// The DataSet of locations the user picks from; the selection returns as the string passed
        /// to LocationSelected.
        /// </summary>
        [ScreenInitialization]
        DataSet DSLocations { set; }

        [ScreenReplyInterface]
        ISelectLineUpLocationScreenReply ReplyChannel { set; }
    }

    //ISelectItemToPrepareScreen
    [Screen]
    public interface ISelectItemToPrepareScreenReply
    {
        void BackRequested();
        void RefreshRequested();
        /// <summary>
        /// All three Int32? arguments are nullable, so an item can be selected with any of itriKey,
        /// luid or lineNum missing, and receivers must check each one.
        /// </summary>
        void ItemSelected(string itemCode, Int32? itriKey, Int32? luid, Int32? lineNum);
        void TimeRequested();
        void ButtonClicked(string buttonKey);
    }

    [Screen]
    public interface ISelectItemToPrepareScreen : IBaseScreen
    {
        [ScreenInitialization]
        string InitialErrorKey { set; }


        [ScreenInitialization]
        string TitleKey { set; }


        [ScreenInitialization]
        DataSet ItemsDS { set; }

        [ScreenReplyInterface]
        ISelectItemToPrepareScreenReply ReplyChannel { set; }


        /// <summary>
        /// A single button key, together with the DisableButton string and the AlwaysEnableNext
        /// flag set below.
        /// </summary>
        [ScreenInitialization]
        string ButtonKey { set; }

        [ScreenInitialization]
        string DisableButton { set; }
        [ScreenInitialization]
        Boolean AlwaysEnableNext { set; }
    }

    //ISelectSSCCToConsumeScreen
    public interface ISelectSSCCToConsumeScreenReply
    {
        /// <summary>
        /// The luid is nullable, so an SSCC can be reported without one.
        /// </summary>
        void SSCCSelected(string sscc, Int32? luid);

        /// <summary>
        /// Unlike the ButtonClicked(string) replies elsewhere, the argument is an object, so
        /// receivers must cast it to whatever type the caller used.
        /// </summary>
        void ButtonPressed(object tag);

        void BackRequested();
        void StopRequested();
        void RefreshRequested();
    }

    [Screen]
    public interface ISelectSSCCToConsumeScreen : IBaseScreen
    {
        [ScreenInitialization]
        string InitialErrorKey { set; }

        [ScreenReplyInterface]
        ISelectSSCCToConsumeScreenReply ReplyChannel { set; }


        [ScreenInitialization]
        string TitleKey { set; }


        [ScreenInitialization]
        string ProductionOrder { set; }


        [ScreenInitialization]
        bool ShowBarcodeBox { set; }


        /// <summary>
        /// Button texts are given as an array, and presses come back through ButtonPressed.
        /// </summary>
        [ScreenInitialization]
        string[] ButtonTexts { set; }


        [ScreenInitialization]
        DataSet SSCCDS { set; }


        [ScreenInitialization]
        IBarcodeController BarcodeController { set; }
    }

    //IEnterItemQuantityCombinedScreen
    public interface IEnterItemQuantityCombinedScreenReply
    {
        /// <summary>
        /// The reply identifies the item, line number and document entry itself, as non-nullable
        /// ints, along with the quantity.
        /// </summary>
        void ItemQuantityEntered(double quantity, string itemCode, int productionOrderLineNum, int prodOrderDocEntry);

        void BackRequested();
        void ButtonClicked(string buttonKey);
    }

    [Screen]
    public interface IEnterItemQuantityCombinedScreen : IBaseScreen
    {
        [ScreenInitialization]
        string InitialErrorKey { set; }

        [ScreenReplyInterface]
        IEnterItemQuantityCombinedScreenReply ReplyChannel { set; }


        [ScreenInitialization]
        double InitialQuantity { set; }

        [ScreenInitialization]
        int NumberOfDigitsAfterDecimal { set; }

        /// <summary>
        /// Nullable, so the caller can leave out the upper bound; InitialQuantity, by contrast, is
        /// always a value.
        /// </summary>
        [ScreenInitialization]
        Nullable<double> MaximumQuantity { set; }

        [ScreenInitialization]
        string UOM { set; }


        /// <summary>
        /// A second unit and quantity, set next to UOM and InitialQuantity.
        /// </summary>
        [ScreenInitialization]
        string InnerUOM { set; }

        [ScreenInitialization]
        double InnerQuantity { set; }


        [ScreenInitialization]
        string TitleKey { set; }


        [ScreenInitialization]
        string ButtonKey { set; }


        /// <summary>
        /// A separate flag, so whether the entered quantity may go below zero is decided per
        /// screen.
        /// </summary>
        [ScreenInitialization]
        bool AllowNegative { set; }


        [ScreenInitialization]
        DataSet ProductionOrderLineDS { set; }


        /// <summary>
        /// These four scale values have the same names and types as the ones on
        /// IInteractiveScaleScreen.
        /// </summary>
        [ScreenInitialization]
        string ScaleProviderType { set; }

        [ScreenInitialization]
        int ScaleDecimals { set; }

        [ScreenInitialization]
        double ScaleMaxWeight { set; }

        [ScreenInitialization]
        string ScaleSettings { set; }

    }

    //IIdentifyMultipleSSCCScreen
    public interface IIdentifyMultipleSSCCScreenReply
    {
        /// <summary>
        /// SSCCScanned and ForwardRequested both pass an SSCC string, so a scan and a forward
        /// request can each carry a code.
        /// </summary>
        void SSCCScanned(string sscc);

        void BackRequested();
        void ForwardRequested(string sscc);
    }
    [Screen]
    public interface IIdentifyMultipleSSCCScreen : IBaseScreen
    {
        [ScreenInitialization]
        string TitleKey { set; }


        [ScreenInitialization]
        DataSet SSCCDS { set; }


        [ScreenInitialization]
        string InitialErrorKey { set; }

        [ScreenReplyInterface]
        IIdentifyMultipleSSCCScreenReply ReplyChannel { set; }


        /// <summary>
        /// A boolean set at initialization, next to the DataSet of SSCCs and the barcode
        /// controller.
        /// </summary>
        [ScreenInitialization]
        bool ForceDataEntry { set; }


        [ScreenInitialization]
        IBarcodeController BarcodeController { set; }
    }

    //IShowProductionPickItemsScreen
    public interface IShowProductionPickItemsScreenReply
    {
        void ForwardRequested();
        void BackRequested();
    }
    [Screen]
    public interface IShowProductionPickItemsScreen : IBaseScreen
    {
        [ScreenInitialization]
        string TitleKey { set; }


        [ScreenInitialization]
        DataSet PickItemsForProductionDS { set; }


        [ScreenInitialization]
        string InitialErrorKey { set; }

        [ScreenReplyInterface]
        IShowProductionPickItemsScreenReply ReplyChannel { set; }
    }

    //IEnterConsumeItemsScreen
    public interface IEnterConsumeItemsScreenReply
    {
        /// <summary>
        /// The result comes back as a whole DataSet rather than as single values, so every consumed
        /// line travels in one call.
        /// </summary>
        void DataEntered(DataSet dsConsumedItems);
        void BackRequested();
    }
    [Screen]
    public interface IEnterConsumeItemsScreen : IBaseScreen
    {
        [ScreenInitialization]
        string TitleKey { set; }


        [ScreenInitialization]
        DataSet DSConsumeItems { set; }

        /// <summary>
        /// Lower limit of total quantity to consume. If 0 then limit is not defined.
        /// </summary>
        [ScreenInitialization]
        double TotalQuantityToConsumeLowerLimit { set; }

        /// <summary>
        /// Set together with the lower and upper limits described above; for example, a lower limit
        /// of 8 with an upper limit of 0 leaves only the lower bound in force.
        /// </summary>
        [ScreenInitialization]
        double TotalQuantityToConsume { set; }

        /// <summary>
        /// A total in the second unit of measure, which has its own decimal precision set through
        /// NumbersOfDigitsAfterDecimalUom2.
        /// </summary>
        [ScreenInitialization]
        double TotalQuantityUom2ToConsume { set; }

        /// <summary>
        /// Upper limit of total quantity to consume. If 0 then limit is not defined.
        /// </summary>
        [ScreenInitialization]
        double TotalQuantityToConsumeUpperLimit { set; }


        [ScreenInitialization]
        int NumbersOfDigitsAfterDecimal { set; }


        [ScreenInitialization]
        string InitialErrorKey { set; }

        [ScreenReplyInterface]
        IEnterConsumeItemsScreenReply ReplyChannel { set; }

        [ScreenInitialization]
        bool UseWaste { set; }

        /// <summary>
        /// Kept separate from NumbersOfDigitsAfterDecimal, so the two units can be shown with
        /// different precision, for example 3 and 0.
        /// </summary>
        [ScreenInitialization]
        int NumbersOfDigitsAfterDecimalUom2 { set; }

        [ScreenInitialization]
        bool IsCatchWeight { set; }

        [ScreenInitialization]
        double WeightByPiece { set; }
    }

    //IEnterQuantityProductionScreen
    public interface IEnterQuantityProductionScreenReply
    {
        /// <summary>
        /// Only the quantity comes back; the ProductionInfo given to the screen is not returned.
        /// </summary>
        void QuantityEntered(double quantity);

        void BackRequested();
    }

    [Screen]
    public interface IEnterQuantityProductionScreen : IBaseScreen
    {
        [ScreenReplyInterface]
        IEnterQuantityProductionScreenReply ReplyChannel { set; }

        [ScreenInitialization]
        double InitialQuantity { set; }

        [ScreenInitialization]
        int NumberOfDigitsAfterDecimal { set; }

        /// <summary>
        /// Nullable, as on the combined quantity screen, whereas the reception quantity screen
        /// takes a plain double.
        /// </summary>
        [ScreenInitialization]
        Nullable<double> MaximumQuantity { set; }

        [ScreenInitialization]
        string UOM { set; }


        [ScreenInitialization]
        string TitleKey { set; }


        [ScreenInitialization]
        string InitialErrorKey { set; }

        [ScreenInitialization]
        ProductionInfo ProductionInfo { set; }
    }

    //IInteractiveScaleScreen
    public interface IInteractiveScaleScreenReply
    {
        void BackRequested();
        /// <summary>
        /// Reports the weight, two flags and a nullable targetLuid, so a weighing can finish
        /// without a target being chosen.
        /// </summary>
        void WeighingDone(double weight, bool partial, bool theoQtyCorrection, Int32? targetLuid);
    }

    [Screen]
    public interface IInteractiveScaleScreen : IBaseScreen
    {
        [ScreenInitialization]
        string InitialErrorKey { set; }

        [ScreenInitialization]
        string TitleKey { set; }

        [ScreenInitialization]
        string BaseDocInfo { set; }

        [ScreenInitialization]
        string ItemCode { set; }

        [ScreenInitialization]
        string ItemDescr { set; }

        [ScreenInitialization]
        string BatchNum { set; }

        /// <summary>
        /// Passed as a string, not as DateTime? as on IShowNextItemScreen, so the caller supplies
        /// text rather than a date value.
        /// </summary>
        [ScreenInitialization]
        string BestBeforeDate { set; }

        [ScreenInitialization]
        string Uom { set; }

        /// <summary>
        /// Nullable and separate from ScaleDecimals, so the unit precision can be left unset while
        /// the scale precision is always an int.
        /// </summary>
        [ScreenInitialization]
        Int32? UomDecimals { set; }

        [ScreenInitialization]
        double QtyPlanned { set; }

        /// <summary>
        /// An array of doubles, so more than one target value can be given to a single weighing.
        /// </summary>
        [ScreenInitialization]
        double[] WeighingTarget { set; }

        [ScreenInitialization]
        double QtyAvailable { set; }

        /// <summary>
        /// Two separate button keys are set; WeighingDone carries a bool named partial.
        /// </summary>
        [ScreenInitialization]
        string ButtonPartialKey { set; }

        [ScreenInitialization]
        string ButtonCompleteKey { set; }

        /// <summary>
        /// The DataSet of targets; the chosen one returns as the Int32? targetLuid in WeighingDone.
        /// </summary>
        [ScreenInitialization]
        DataSet TargetLuidDS { set; }

        [ScreenInitialization]
        int ScaleDecimals { set; }

        [ScreenInitialization]
        double ScaleMaxWeight { set; }

        [ScreenInitialization]
        string ScaleProviderType { set; }

        [ScreenInitialization]
        string ScaleSettings { set; }

        [ScreenReplyInterface]
        IInteractiveScaleScreenReply ReplyChannel { set; }
    }
}
