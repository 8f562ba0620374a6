using System.Data;
using Fensanix.Foundation.Data.Sbo.Generators.BarcodeController;

namespace Fensanix.Foundation.SlimScreen.Interfaces.Shipping
{
    /// <summary>
	/// A screen to select a route for shipping.
	/// Created on: 2014.10.06.
	/// </summary>
	[Screen]
	public interface ISelectRouteScreen : IBaseScreen
	{
		/// <summary>
		/// Resource key of the screen title.
		/// </summary>
		[ScreenInitialization]
		string TitleKey { set; }

		/// <summary>
		/// Routes offered for selection.
		/// </summary>
		[ScreenInitialization]
		DataSet RouteDS { set; }

		/// <summary>
		/// Key of the message shown when the screen opens.
		/// </summary>
		[ScreenInitialization]
		string InitialErrorKey { set; }

        /// <summary>
		/// Reply channel for the button click events of the screen.
		/// </summary>
		[ScreenReplyInterface]
		ISelectRouteScreenReply ReplyChannel { set; }
	}

	/// <summary>
	/// Interface for the SelectRouteScreen screen to connect it to the Core.
	/// Created on: 2015.06.05.
	/// </summary>
	public interface ISelectRouteScreenReply
	{
		/// <summary>
		/// Reports the entry key of the chosen route, not its display number.
		/// </summary>
		void RouteSelected(int routeEntry);
		void BackRequested();
		/// <summary>
		/// Asks the core to reload RouteDS, for example after routes changed.
		/// </summary>
		void RefreshRequested();
	}
}
