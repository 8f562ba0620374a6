using System.Data;

namespace Fensanix.Foundation.SlimScreen.Interfaces.Shipping
{
	/// <summary>
	/// A screen to enter a shipping dock code.
	/// Created on: 2014.10.07.
	/// </summary>
	[Screen]
	public interface ISelectShippingDockScreen : IBaseScreen
	{
		/// <summary>
		/// Resource key of the screen title.
		/// </summary>
		[ScreenInitialization]
		string TitleKey { set; }

		/// <summary>
		/// Shipping docks the entered code is checked against.
		/// </summary>
		[ScreenInitialization]
		DataSet ShippingDockDS { set; }

		/// <summary>
		/// Key of the initially displayed message (errors, warnings, instructions...).
		/// Used to enforce the usage of exact message keys from the screen interface level.
		/// Currently there are 2 possible values:
		/// -InvalidShippingDock
		/// -EmptyShippingDock
		/// </summary>
		[ScreenInitialization]
		string InitialErrorKey { set; }

		/// <summary>
		/// Reply channel for the buttonclick events of the screen.
		/// </summary>
		[ScreenReplyInterface]
		ISelectShippingDockScreenReply ReplyChannel { set; }
	}

	/// <summary>
	/// Interface for the Select shipping dock screen to connect it to the Core.
	/// Created on: 2014.10.11.
	/// </summary>
	public interface ISelectShippingDockScreenReply
	{
		/// <summary>
		/// Reports the dock by its code as entered or chosen, not by a numeric key.
		/// </summary>
		void ShippingDockSelected(string shippingDockCode);
		/// <summary>
		/// Raised when the user leaves without choosing a dock.
		/// </summary>
		void BackRequested();
	}

}
