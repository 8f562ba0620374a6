using System.Data;
using Fensanix.Foundation.Data.Sbo.Generators.BarcodeController;

namespace Fensanix.Foundation.SlimScreen.Interfaces.Shipping
{
    /// <summary>
    /// A screen to enter an SSCC code, used for example at LU (SSCC) picking.
    /// Created on: 2016.09.02.
    /// </summary>
    [Screen]
    public interface IIdentifySSCCScreen : IBaseScreen
    {
        /// <summary>
		/// Reply channel for the events of the screen.
		/// </summary>
		[ScreenReplyInterface]
		IIdentifySSCCScreenReply ReplyChannel { set; }

		/// <summary>
		/// Resource key of the screen title, not the displayed text itself.
		/// </summary>
		[ScreenInitialization]
		string TitleKey { set; }

		[ScreenInitialization]
		string InitialErrorKey { set; }

		/// <summary>
		/// Known SSCC codes the entered code is checked against.
		/// </summary>
		[ScreenInitialization]
		DataSet SSCCDS { set; }

		[ScreenInitialization]
		string ButtonKey { set; }

        [ScreenInitialization]
        string[] ButtonKeys { set; }

		/// <summary>
		/// Barcode controller used to read and parse scanned codes on this screen.
		/// </summary>
		[ScreenInitialization]
		IBarcodeController BarcodeController { set; }

        /// <summary>
        /// When true, a code not found in SSCCDS is reported through UnknownSSCCEntered instead of
        /// being refused.
        /// </summary>
        [ScreenInitialization]
        bool AllowUnknownSsccToEnter { set; }
    }

    /// <summary>
    /// Interface for the IIdentifySSCCScreen screen to connect it to the Core.
    /// Created on: 2016.09.02.
    /// </summary>
    public interface IIdentifySSCCScreenReply
    {
        /// <summary>
        /// Identify SSCC existing in DB
        /// </summary>
        /// <param name="sscc"></param>
        void SSCCEntered(string sscc);
        /// <summary>
        /// Identify SSCC does not exist in DB
        /// </summary>
        /// <param name="sscc"></param>
        void UnknownSSCCEntered(string sscc);

        /// <summary>
        /// Raised when the user leaves the screen without entering a code.
        /// </summary>
        void BackRequested();

        /// <summary>
        /// Carries the code currently entered, so an extra button can act on it without a second
        /// call.
        /// </summary>
        void ButtonClicked(string buttonKey, string sscc);
    }
}
