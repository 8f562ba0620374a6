using System;

namespace Fensanix.Foundation.SlimScreen.Interfaces.Weighing
{
	/// <summary>
	/// A screen to enter weight for a pick. This screen is a copy of IEnterWeightWithInfoScreen, but has extra information fields for items.
	/// Created on: 2015.05.26.
	/// </summary>
	[Screen]
	public interface IEnterWeightWithItemInfoScreen : IBaseScreen
	{
		/// <summary>
		/// Resource key of the screen title.
		/// </summary>
		[ScreenInitialization]
		string TitleKey { set; }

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
		/// Number of connected scales the user can switch between.
		/// </summary>
		[ScreenInitialization]
		int NumberOfScales { set; }

		/// <summary>
		/// Code of the scale currently in use.
		/// </summary>
		[ScreenInitialization]
		string CurrentScaleCode { set; }

		/// <summary>
		/// Reply channel for the events of the screen.
		/// </summary>
		[ScreenReplyInterface]
		IEnterWeightWithItemInfoScreenReply ReplyChannel { set; }
	}

	/// <summary>
	/// Interface for the IEnterWeightWithItemInfoScreen screen to connect it to the Core.
	/// Created on: 2015.05.26.
	/// </summary>
	public interface IEnterWeightWithItemInfoScreenReply
	{
		/// <summary>
		/// Weight is reported in ScaleUom.
		/// </summary>
		void WeightEntered(double weight);
		void BackRequested();
		/// <summary>
		/// Asks the core to switch to another scale.
		/// </summary>
		void SelectScale();
	}

}
