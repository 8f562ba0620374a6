/*
 * Defines a screen that lists SSCCs from a DataSet, replying with a chosen SSCC, Back or a button
 * key.
 */
using System.Data;
using Fensanix.Foundation.Data.Sbo.Generators.BarcodeController;

namespace Fensanix.Foundation.SlimScreen.Interfaces
{
	[Screen]
	public interface IIdentifySSCCListScreen : IBaseScreen
	{
		[ScreenReplyInterface]
		IIdentifySSCCListScreenReply ReplyChannel { set; }

		[ScreenInitialization]
		string TitleKey { set; }

		[ScreenInitialization]
		string InitialErrorKey { set; }

		[ScreenInitialization]
		DataSet SSCCDS { set; }

		[ScreenInitialization]
		string ButtonKey { set; }

		[ScreenInitialization]
		IBarcodeController BarcodeController { set; }
	}

	public interface IIdentifySSCCListScreenReply
	{
		/// <summary>
		/// Beyond the SSCC string, the reply passes an int luid and a location code.
		/// </summary>
		void SSCCEntered(string sscc, int luid, string ssccLocationCode);

		void BackRequested();

		void ButtonClicked(string buttonKey);
	}
}
