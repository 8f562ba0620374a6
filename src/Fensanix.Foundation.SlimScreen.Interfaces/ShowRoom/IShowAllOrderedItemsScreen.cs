using System.Data;
namespace Fensanix.Foundation.SlimScreen.Interfaces.ShowRoom
{
	/// <summary>
    /// A screen to show customers their all ordered items so far.
    /// Created on: 2015.07.08.
	/// </summary>
	[Screen]
	public interface IShowAllOrderedItemsScreen : IBaseScreen
	{
		/// <summary>
		/// Resource key of the screen title.
		/// </summary>
		[ScreenInitialization]
		string TitleKey { set; }

		/// <summary>
		/// Ordered items listed on the screen.
		/// </summary>
		[ScreenInitialization]
		DataSet OrderedItemsDS { set; }

		/// <summary>
		/// Reply channel for the button click events of the screen.
		/// </summary>
		[ScreenReplyInterface]
		IShowAllOrderedItemsScreenReply ReplyChannel { set; }
	}

	/// <summary>
    /// Interface for the IShowAllOrderedItemsScreen screen to connect it to the Core.
    /// Created on: 2015.07.08.
	/// </summary>
	public interface IShowAllOrderedItemsScreenReply
	{
		/// <summary>
		/// Returns the item set with the user's changes so the core can keep them when moving on.
		/// </summary>
		void ForwardRequested(DataSet dsOrderedItems);
		/// <summary>
		/// Also returns the item set, so going back does not drop what was shown.
		/// </summary>
		void BackRequested(DataSet dsOrderedItems);
	}
}
