/*
 * Declares a weighing screen that is filled through write-only properties marked
 * ScreenInitialization and reports user actions back through IWeighingScreenReply. Every setter
 * has no getter, so order, item, batch, quantity, scale and button settings flow one way into the
 * screen before it is shown. Results return only through the reply methods, which pass a nullable
 * target luid and, for SelectStock, Weigh and Finish, the captured weight.
 */
using System.Data;

namespace Fensanix.Foundation.SlimScreen.Interfaces.Weighing
{
	/// <summary>
	/// A screen to capture a weigh order.
	/// Created on 2015.10.15.
	/// </summary>
	[Screen]
	public interface IWeighCaptureWeighOrderScreen : IBaseScreen
	{
		[ScreenInitialization]
		string InitialErrorKey { set; }

		[ScreenInitialization]
		string TitleKey { set; }

		[ScreenInitialization]
		int ProdOrderDocNum { set; }

		[ScreenInitialization]
		string ProductionItemCode { set; }

		[ScreenInitialization]
		string ProductionItemDescr { set; }

		[ScreenInitialization]
		string OrderLineItemCode { set; }

		[ScreenInitialization]
		string OrderLineItemDescr { set; }

		[ScreenInitialization]
		int WeighOrderNum { set; }

		[ScreenInitialization]
		int WeighOrderLineNum { set; }

		[ScreenInitialization]
		string BatchNum { set; }

		[ScreenInitialization]
		string BatchNum2 { set; }

		/// <summary>
		/// Declared as a string, not a DateTime? as on the other weighing screens, so the date
		/// arrives already as text.
		/// </summary>
		[ScreenInitialization]
		string BestBeforeDate { set; }

		[ScreenInitialization]
		string StockSSCC { set; }

		[ScreenInitialization]
		string Uom { set; }

        [ScreenInitialization]
        int? UomDecimals { set; }

		[ScreenInitialization]
		double QtyPlanned { set; }

		[ScreenInitialization]
		double QtyAvailable { set; }

		[ScreenInitialization]
		double QtyToDo { set; }

		[ScreenInitialization]
		DataSet TargetLuidDS { set; }

        /// <summary>
        /// Nullable, matching the int? targetLuid parameter that SelectScale, SelectStock, Weigh
        /// and Finish send back.
        /// </summary>
        [ScreenInitialization]
        int? SelectedLuid { set; }

        [ScreenInitialization]
        double[] WeighingTarget { set; }

        /// <summary>
        /// Button keys are supplied per screen instead of fixed in the interface, so the Core
        /// chooses the keys for weigh, finish, other stock, scale switch, tare and zero.
        /// </summary>
        [ScreenInitialization]
        string ButtonWeighKey { set; }

        [ScreenInitialization]
        string ButtonFinishKey { set; }

        [ScreenInitialization]
        string ButtonOtherStockKey { set; }

        [ScreenInitialization]
        string ButtonSwitchScaleKey { set; }

        [ScreenInitialization]
        string ButtonTareKey { set; }

        [ScreenInitialization]
        string ButtonZeroKey { set; }

		[ScreenInitialization]
		int NumberOfScales { set; }

		[ScreenInitialization]
		string ScaleName { set; }

		[ScreenInitialization]
		string ScaleProviderType { set; }

		/// <summary>
		/// Tare, zero and weigh commands are plain strings handed to the provider named by
		/// ScaleProviderType.
		/// </summary>
		[ScreenInitialization]
		string TareCommand { set; }

		[ScreenInitialization]
		string ZeroCommand { set; }

		[ScreenInitialization]
		string WeighCommand { set; }

		[ScreenInitialization]
		string WeighResultFormat { set; }

		[ScreenInitialization]
		string ScaleSettings { set; }

		[ScreenInitialization]
		double? UomCoefficient { set; }

        /// <summary>
		/// Reply channel for the events of the screen.
		/// </summary>
		[ScreenReplyInterface]
        IWeighingScreenReply ReplyChannel { set; }
	}

    /// <summary>
    /// Interface for the IWeighCaptureWeighOrderScreen to connect it to the Core.
    /// Created on 2015.10.16.
    /// </summary>
    public interface IWeighingScreenReply
    {
        void BackRequested();
        void SelectScale(int? targetLuid);
        /// <summary>
        /// The only reply with a flag; weight, target luid and removeRemainingStock reach the Core
        /// in one call.
        /// </summary>
        void SelectStock(double weight, int? targetLuid, bool removeRemainingStock);
        void Weigh(double weight, int? targetLuid);
        /// <summary>
        /// Weigh and Finish share one signature, so the Core tells them apart only by which method
        /// the screen calls.
        /// </summary>
        void Finish(double weight, int? targetLuid);
    }
}
