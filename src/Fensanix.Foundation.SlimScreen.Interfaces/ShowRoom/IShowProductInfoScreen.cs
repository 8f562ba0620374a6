using Fensanix.Foundation.SlimScreen.Interfaces.Definitions.DataObjects;

namespace Fensanix.Foundation.SlimScreen.Interfaces.ShowRoom
{
	/// <summary>
	/// A screen to show product informations.
	/// Created on : 2017 mar. 06.
	/// </summary>
	[Screen]
	public interface IShowProductInfoScreen : IBaseScreen
	{
		/// <summary>
		/// Resource key of the screen title.
		/// </summary>
		[ScreenInitialization]
		string TitleKey { set; }

		/// <summary>
		/// Product details displayed on the screen.
		/// </summary>
		[ScreenInitialization]
		ProductInfo ProductInfo { set; }

		/// <summary>
		/// Key of the initially displayed message (errors, warnings, instructions...).
		/// Used to enforce the usage of exact message keys from the screen interface level.
		/// Currently there are 2 possible values:
		/// -InvalidItem
		/// -EmptyItem
		/// </summary>
		[ScreenInitialization]
		string InitialErrorKey { set; }

		/// <summary>
		/// The buttons which are allowed to show. If null, all defined buttons are shown on the screen.
		/// </summary>
		[ScreenInitialization]
		string[] AllowedButtons { set; }

		/// <summary>
		/// Reply channel for the button click events of the screen.
		/// </summary>
		[ScreenReplyInterface]
		IShowProductInfoScreenReply ReplyChannel { set; }
	}

	/// <summary>
	/// Interface for the IShowProductInfoScreen screen to connect it to the Core.
	/// Created on : 2017 mar. 06.
	/// </summary>
	public interface IShowProductInfoScreenReply
	{
		/// <summary>
		/// Reports which of the allowed buttons was pressed, by its key.
		/// </summary>
		void ButtonClicked(string buttonKey);
		/// <summary>
		/// Raised when the user leaves the product screen.
		/// </summary>
		void BackRequested();
	}
}
