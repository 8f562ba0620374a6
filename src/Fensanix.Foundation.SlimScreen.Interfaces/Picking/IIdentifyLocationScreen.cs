/*
 * Describes the picking location-entry screen. It receives button keys, item and batch details, a
 * location code, still-to-pick and total quantities, an SSCC with its own message key, flags and
 * an image path through set-only properties. Its reply, IIdentifyLocationScreenReply, has the same
 * simple name as the reply in the MoveOrder namespace but no ForwardRequested, so files importing
 * both namespaces must qualify which one they mean.
 */
namespace Fensanix.Foundation.SlimScreen.Interfaces.Picking
{
    using System;

    [Screen]
    public interface IIdentifyLocationScreen : IBaseScreen
    {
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

        /// <summary>
        /// Named ButtonKeys here, where the other picking screens use AllowedButtons. Both are
        /// string arrays, and ButtonClicked passes one string key.
        /// </summary>
        [ScreenInitialization]
        string[] ButtonKeys
        {
            set;
        }

        [ScreenReplyInterface]
        IIdentifyLocationScreenReply ReplyChannel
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
        string ItemBarcode
        {
            set;
        }

        [ScreenInitialization]
        string Uom
        {
            set;
        }

        [ScreenInitialization]
        string BatchNumber
        {
            set;
        }

        /// <summary>
        /// Nullable, so no best-before date can be passed.
        /// </summary>
        [ScreenInitialization]
        DateTime? BestBeforeDate
        {
            set;
        }

        [ScreenInitialization]
        string LocationCode
        {
            set;
        }

        [ScreenInitialization]
        double StillToPick
        {
            set;
        }

        [ScreenInitialization]
        double TotalQuantityToPick
        {
            set;
        }

        [ScreenInitialization]
        string SSCC
        {
            set;
        }

        /// <summary>
        /// A key paired with SSCC above, set separately from the SSCC value itself.
        /// </summary>
        [ScreenInitialization]
        string SSCCMessageKey
        {
            set;
        }

        [ScreenInitialization]
        bool IsAlternate
        {
            set;
        }

        [ScreenInitialization]
        bool IsBeasReserved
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
    /// LocationEntered returns the location code as a string, and ButtonClicked returns a string
    /// key from ButtonKeys.
    /// </summary>
    public interface IIdentifyLocationScreenReply
    {
        void LocationEntered(string locationCode);

        void BackRequested();

        void ButtonClicked(String buttonKey);
    }
}
