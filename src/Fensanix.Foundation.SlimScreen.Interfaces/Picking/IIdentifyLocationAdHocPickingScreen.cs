/*
 * Describes an ad hoc location-entry picking screen that shows item, packaging-type, batch,
 * best-before and location-code details and an image. It takes allowed button keys and a
 * MessageKeyLabelBatchNumber key. It has no barcode controller input. Its reply adds
 * ForwardRequested to the location, back and button calls found on the Picking
 * IIdentifyLocationScreenReply.
 */
namespace Fensanix.Foundation.SlimScreen.Interfaces.Picking
{
    using System;

    [Screen]
    public interface IIdentifyLocationAdHocPickingScreen : IBaseScreen
    {
        [ScreenReplyInterface]
        IIdentifyLocationAdHocPickingScreenReply ReplyChannel
        {
            set;
        }

        [ScreenInitialization]
        string TitleKey
        {
            set;
        }

        [ScreenInitialization]
        string InitialErrorKey
        {
            set;
        }

        [ScreenInitialization]
        string[] AllowedButtons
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
        /// A key kept separate from BatchNumber, so the label and the value are set independently.
        /// </summary>
        [ScreenInitialization]
        string MessageKeyLabelBatchNumber
        {
            set;
        }

        [ScreenInitialization]
        DateTime? BestBeforeDate
        {
            set;
        }

        /// <summary>
        /// A single string, not an array, holding whatever location codes are passed.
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
    /// The only picking location reply with ForwardRequested, matching the MoveOrder
    /// IIdentifyLocationScreenReply in shape but a separate type.
    /// </summary>
    public interface IIdentifyLocationAdHocPickingScreenReply
    {
        void LocationEntered(string locationCode);

        void BackRequested();

        void ForwardRequested();

        void ButtonClicked(string buttonKey);
    }
}
