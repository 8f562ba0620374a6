namespace Fensanix.Foundation.SlimScreen.Interfaces.Weighing
{
	/// <summary>
	/// A screen to enter weight.
	/// Created on 2014.03.18.
	/// </summary>
	[Screen]
	public interface IEnterWeightWithInfoScreen : IBaseScreen
	{
		/// <summary>
		/// Resource key of the screen title.
		/// </summary>
		[ScreenInitialization]
		string TitleKey { set; }

		/// <summary>
		/// Each label is paired with the info value of the same number.
		/// </summary>
		[ScreenInitialization]
		string Label1 { set; }

		[ScreenInitialization]
		string Info1 { set; }

		[ScreenInitialization]
		string Label2 { set; }

		[ScreenInitialization]
		string Info2 { set; }

		[ScreenInitialization]
		string Label3 { set; }

		[ScreenInitialization]
		string Info3 { set; }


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

		/// <summary>
		/// Key of the message shown when the screen opens.
		/// </summary>
		[ScreenInitialization]
		string InitialErrorKey { set; }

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
		IEnterWeightWithInfoScreenReply ReplyChannel { set; }
	}

	/// <summary>
	/// Interface for the IEnterWeightWithInfoScreen screen to connect it to the Core.
	/// Created on: 2014.03.19.
	/// </summary>
	public interface IEnterWeightWithInfoScreenReply
	{
		/// <summary>
		/// Weight is reported in ScaleUom.
		/// </summary>
		void WeightEntered(double weight);
		/// <summary>
		/// Asks the core to switch to another scale.
		/// </summary>
		void SelectScale();
		void BackRequested();
	}
}
