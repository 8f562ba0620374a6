using System;
using System.Data;

namespace Fensanix.Foundation.SlimScreen.Interfaces.Weighing
{
	/// <summary>
	/// A screen to enter item to weigh storage unit. This screen is an extended version of IEnterWeightWithInfoScreen.
	/// Created on: 2015.12.10 
	/// </summary>
	[Screen]
	public interface IEnterWeightItemQuantityCombinedScreen : IBaseScreen
	{
		/// <summary>
		/// Resource key of the screen title.
		/// </summary>
		[ScreenInitialization]
		string TitleKey { set; }

		/// <summary>
		/// Item fields below are shown for information only.
		/// </summary>
		[ScreenInitialization]
		string ItemDescription { set; }

		[ScreenInitialization]
		string DocumentNumber { set; }

		[ScreenInitialization]
		string BatchNumber { set; }

		[ScreenInitialization]
		DateTime? BestBeforeDate { set; }

		/// <summary>
		/// Null when there is no remaining quantity to show.
		/// </summary>
		[ScreenInitialization]
		double? StillToReceiveQuantity { set; }
		
		/// <summary>
		/// Unit of the order quantity, which can differ from ScaleUom.
		/// </summary>
		[ScreenInitialization]
		string Uom { set; }

        /// <summary>
        /// Not marked for initialization, unlike the surrounding properties.
        /// </summary>
        int? UomDecimals { set; }

		/// <summary>
		/// Unit the scale reports weights in.
		/// </summary>
		[ScreenInitialization]
		string ScaleUom { set; }

		/// <summary>
		/// Number of decimals shown for scale readings; null leaves the screen default.
		/// </summary>
		[ScreenInitialization]
		int? ScaleUomDecimals { set; }

		/// <summary>
		/// Raw command strings sent to the scale; their format depends on ScaleProviderType.
		/// </summary>
		[ScreenInitialization]
		string TareCommand { set; }

		[ScreenInitialization]
		string ZeroCommand { set; }

		[ScreenInitialization]
		string WeighCommand { set; }

		/// <summary>
		/// Format used to parse the scale's reply into a weight.
		/// </summary>
		[ScreenInitialization]
		string WeighResultFormat { set; }

		/// <summary>
		/// Connection settings for the scale, in the format its provider expects.
		/// </summary>
		[ScreenInitialization]
		string ScaleSettings { set; }

		[ScreenInitialization]
		string ScaleProviderType { set; }

		[ScreenInitialization]
		string InitialErrorKey { set; }

		/// <summary>
		/// Key of the message shown next to the remaining quantity.
		/// </summary>
		[ScreenInitialization]
		string MessageKeyStillQuantity { set; }

		/// <summary>
		/// Number of connected scales the user can switch between with SelectScale.
		/// </summary>
		[ScreenInitialization]
		int NumberOfScales { set; }

		/// <summary>
		/// Code of the scale currently in use.
		/// </summary>
		[ScreenInitialization]
		string CurrentScaleCode { set; }

        /// <summary>
        /// Production order lines the weighed item can be assigned to.
        /// </summary>
        [ScreenInitialization]
        DataSet ProductionOrderLineDS { set; }

        /// <summary>
        /// Key of an extra button; a click is reported through ButtonClicked.
        /// </summary>
        [ScreenInitialization]
        string ButtonKey { set; }

        /// <summary>
        /// Reply channel for the events of the screen.
        /// </summary>
        [ScreenReplyInterface]
		IEnterWeightItemQuantityCombinedScreenReply ReplyChannel { set; }
	}

	/// <summary>
	/// Interface for the IEnterWeightItemQuantityCombinedScreen screen to connect it to the Core.
	/// Created on: 2015.05.26.
	/// </summary>
	public interface IEnterWeightItemQuantityCombinedScreenReply
	{
		/// <summary>
		/// Quantity is reported together with the chosen item and production order line, so one
		/// call identifies the whole booking.
		/// </summary>
		void WeightEntered(double quantity, string itemCode, int productionOrderLineNum, int prodOrderDocEntry);
		void BackRequested();
        void ButtonClicked(string buttonKey);
		/// <summary>
		/// Asks the core to switch to another scale.
		/// </summary>
		void SelectScale();
	}
}
