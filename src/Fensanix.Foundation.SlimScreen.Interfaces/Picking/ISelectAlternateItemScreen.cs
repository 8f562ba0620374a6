/*
 * Describes a screen for choosing an alternate item from the DataSet in DSAlternateItem, with a
 * second DataSet for recount and a RecountMode flag. It also takes one button key, an int
 * EnabledToolBarButtons and several bools through set-only properties. Replies identify items by
 * an int internal key.
 */
namespace Fensanix.Foundation.SlimScreen.Interfaces.Picking
{
    using System.Data;
    using Fensanix.Foundation.Collections;
    using Fensanix.Foundation.Data.Sbo.Generators.BarcodeController;
    using Fensanix.Foundation.GS1;

    [Screen]
    public interface ISelectAlternateItemScreen : IBaseScreen
    {
        [ScreenInitialization]
        string TitleKey
        {
            set;
        }

        [ScreenInitialization]
        string ButtonKey
        {
            set;
        }

        [ScreenInitialization]
        string InitialErrorKey
        {
            set;
        }

        [ScreenReplyInterface]
        ISelectAlternateItemScreenReply ReplyChannel
        {
            set;
        }

        [ScreenInitialization]
        DataSet DSAlternateItem
        {
            set;
        }
        
        /// <summary>
        /// A second DataSet, separate from DSAlternateItem, that goes with RecountMode.
        /// </summary>
        [ScreenInitialization]
        DataSet DSAlternateItemForRecount
        {
            set;
        }

        [ScreenInitialization]
        int EnabledToolBarButtons
        {
            set;
        }

        /// <summary>
        /// UseSearchBox, IsBoxPickAndPack and IsBeasReserved are independent bools.
        /// </summary>
        [ScreenInitialization]
        bool UseSearchBox
        {
            set;
        }

        [ScreenInitialization]
        bool IsBoxPickAndPack
        {
            set;
        }

        [ScreenInitialization]
        bool IsBeasReserved
        {
            set;
        }
        
        /// <summary>
        /// Shows which mode is in use. 
        /// true if PS is in recount mode; false if not.
        /// </summary>
        [ScreenInitialization]
        bool RecountMode
        {
            set;
        }
    }

    /// <summary>
    /// AlternateItemSelected and DeleteContentRequested both take an int internalKey, so a handler
    /// uses the same key to find the row in either case.
    /// </summary>
    public interface ISelectAlternateItemScreenReply
    {
        void AlternateItemSelected(int internalKey);

        void BackRequested();

        void ForwardRequested();

        void StopRequested();

        void DeleteContentRequested(int internalKey);

        /// <summary>
        /// Passes a string key, although the screen is given only one ButtonKey.
        /// </summary>
        void ButtonClicked(string buttonKey);
    }
}
