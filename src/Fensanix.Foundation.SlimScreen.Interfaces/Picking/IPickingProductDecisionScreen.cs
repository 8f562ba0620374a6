/*
 * Describes a yes/no decision screen about a product. It shows item, packaging-type, batch,
 * best-before, location-code and image details from set-only properties. The answer returns
 * through IPickingProductDecisionScreenReply. That reply has the same two methods as
 * IPickingDecisionScreenReply, yet it is a distinct type, so a handler must implement each
 * interface to serve both screens.
 */
namespace Fensanix.Foundation.SlimScreen.Interfaces.Picking
{
    using System;
    using Fensanix.Foundation.Data.Sbo.Generators.BarcodeController;

    [Screen]
    public interface IPickingProductDecisionScreen : IBaseScreen
    {
        [ScreenInitialization]
        string TitleKey
        {
            set;
        }

        [ScreenInitialization]
        string MessageKey
        {
            set;
        }

        [ScreenReplyInterface]
        IPickingProductDecisionScreenReply ReplyChannel
        {
            set;
        }

        [ScreenInitialization]
        string ItemCode
        {
            set;
        }

        [ScreenInitialization]
        string ItemDescription
        {
            set;
        }

        [ScreenInitialization]
        string ItemPackagingTypes
        {
            set;
        }

        [ScreenInitialization]
        string BatchNumber
        {
            set;
        }

        /// <summary>
        /// Nullable, so a product with no best-before date can be passed.
        /// </summary>
        [ScreenInitialization]
        DateTime? BestBeforeDate
        {
            set;
        }

        /// <summary>
        /// A single string, not a collection, as on the ad hoc picking screens.
        /// </summary>
        [ScreenInitialization]
        string LocationCodes
        {
            set;
        }

        [ScreenInitialization]
        string ImagePath
        {
            set;
        }
    }

    /// <summary>
    /// Neither answer carries data, so any context must come from what the handler passed to the
    /// screen.
    /// </summary>
    public interface IPickingProductDecisionScreenReply
    {
        void Yes();

        void No();
    }

}
