/*
 * Declares the picking screens as pairs of interfaces: a screen interface whose setter-only
 * properties the caller fills in, and a reply interface through which the screen reports what the
 * user did. Each screen takes its matching reply object through its ReplyChannel property. The
 * caller sets the data and the reply channel, and the screen then calls back one of the reply
 * methods. None of the properties has a getter, so data only goes into a screen through them, and
 * results only come out through the reply calls.
 */
using System;
using System.Data;
using System.Data.SqlTypes;

namespace Fensanix.Foundation.SlimScreen.Interfaces.Picking
{

    //ISelectProductionOrderScreen
    public interface ISelectProductionOrderScreenReply
    {
        /// <summary>
        /// Takes Int32? rather than int, so a selection reply may carry no document entry;
        /// receivers must handle null before using the value.
        /// </summary>
        void ProductionOrderSelected(Int32? productionOrderDocEntry);

        void BackRequested();
        void RefreshRequested();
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
    }

    //ISelectProductionOrderLineScreen
    public interface ISelectProductionOrderLineScreenReply
    {
        /// <summary>
        /// Like the order reply above, the line number is nullable, so a reply can arrive without a
        /// line.
        /// </summary>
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

    //IShowNextItemScreen
    public interface IShowNextItemScreenReply
    {
        void BackRequested();

        /// <summary>
        /// The button is identified by a string key, which can be compared with the entries given
        /// to the screen through ButtonKeys.
        /// </summary>
        void ButtonClicked(string buttonKey);

        void ForwardRequested();
    }
    [Screen]
    public interface IShowNextItemScreen : IBaseScreen
    {
        [ScreenInitialization]
        string TitleKey { set; }


        [ScreenInitialization]
        string InitialErrorKey { set; }


        /// <summary>
        /// An array, so the screen can be given any number of button keys, including none.
        /// </summary>
        [ScreenInitialization]
        string[] ButtonKeys { set; }

        [ScreenReplyInterface]
        IShowNextItemScreenReply ReplyChannel { set; }


        [ScreenInitialization]
        string ItemCode { set; }

        [ScreenInitialization]
        string ItemDescription { set; }


        [ScreenInitialization]
        string ItemBarcode { set; }


        [ScreenInitialization]
        string BatchNumber { set; }

        /// <summary>
        /// Nullable, so an item without a best-before date can be shown; the interactive scale
        /// screen in production takes this value as a string instead.
        /// </summary>
        [ScreenInitialization]
        DateTime? BestBeforeDate { set; }

        [ScreenInitialization]
        string LocationCode { set; }

        /// <summary>
        /// Both quantities are doubles, so fractional amounts can be shown, for example 2.5 still
        /// to pick out of a total of 10.
        /// </summary>
        [ScreenInitialization]
        double StillToPick { set; }
        [ScreenInitialization]
        double TotalQuantityToPick { set; }

        [ScreenInitialization]
        string Uom { set; }

        [ScreenInitialization]
        string SSCC { set; }

        [ScreenInitialization]
        bool IsAlternate { set; }
    }

    //IShowPickedPalletScreen
    public interface IShowPickedPalletScreenReply
    {
        /// <summary>
        /// Forward is the only reply, so this screen gives its caller no back or refresh path.
        /// </summary>
        void Forward();
    }
    [Screen]
    public interface IShowPickedPalletScreen : IBaseScreen
    {
        [ScreenInitialization]
        string TitleKey { set; }


        [ScreenReplyInterface]
        IShowPickedPalletScreenReply ReplyChannel { set; }


        [ScreenInitialization]
        string SSCC { set; }

        [ScreenInitialization]
        string CardCode { set; }

        [ScreenInitialization]
        string CardName { set; }

        [ScreenInitialization]
        string ShippingDock { set; }

    }


    //ISelectWaveScreen
    public interface ISelectWaveScreenReply
    {
        /// <summary>
        /// Unlike the production order and line selections above, the wave key is a plain int and
        /// cannot be null.
        /// </summary>
        void WaveSelected(int waveKey);

        void BackRequested();
        void RefreshRequested();
    }
    [Screen]
    public interface ISelectWaveScreen : IBaseScreen
    {
        [ScreenInitialization]
        string TitleKey { set; }


        [ScreenInitialization]
        DataSet WaveDS { set; }


        [ScreenInitialization]
        string InitialErrorKey { set; }

        [ScreenReplyInterface]
        ISelectWaveScreenReply ReplyChannel { set; }
    }
}
