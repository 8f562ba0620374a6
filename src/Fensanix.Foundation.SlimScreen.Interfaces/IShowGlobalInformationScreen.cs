using System;
using Fensanix.Foundation.SlimScreen;

namespace Fensanix.Foundation.SlimScreen.Interfaces
{
    /// <summary>
    ///             Show global informations of receipt
    ///             ============================================================================
    ///             Initialization data:
    ///             - initial error key (string)
    ///             - title key (string)
    ///             - button key (string)
    ///             - item description (string)
    ///             - item barcode (string)
    ///             - warehouse name (string)
    ///             - warehouse code (string)
    ///             - qty stock (double)
    ///             - qty SO (double)
    ///             - qty picklist proposal (double)
    ///             - qty PO (double)
    ///             - first ship date (datetime)
    ///             - free qty (double)
    ///             - standard location or zone (string)
    ///
    ///             Reply channel:
    ///             -back is requested
    ///</summary>
    [Screen]
    public interface IShowGlobalInformationScreen : IBaseScreen
    {
        /// <summary>
        /// Error message key
        /// </summary>
        [ScreenInitialization]
        string InitialErrorKey
        {
            // Key of an error to show when the screen opens.
            set;
        }

        /// <summary>
        /// reply channel
        /// </summary>
        [ScreenReplyInterface]
        IShowGlobalInformationScreenReply ReplyChannel
        {
            // User actions come back through this channel.
            set;
        }

        /// <summary>
        /// Warehouse name
        /// </summary>
        [ScreenInitialization]
        string WhsName
        {
            // Warehouse name, shown beside WhsCode.
            set;
        }

        /// <summary>
        /// Warehouse code
        /// </summary>
        [ScreenInitialization]
        string WhsCode
        {
            // Warehouse code the quantities belong to.
            set;
        }

        /// <summary>
        /// Quantity in stock
        /// </summary>
        [ScreenInitialization]
        double QtyStock
        {
            // Stock quantity, shown with NumberOfDigitsAfterDecimal decimals.
            set;
        }

        /// <summary>
        /// Quantity in SO
        /// </summary>
        [ScreenInitialization]
        double QtySO
        {
            // Sales order quantity.
            set;
        }

        /// <summary>
        /// Quantity in picklist proposal
        /// </summary>
        [ScreenInitialization]
        double QtyPicklistProposal
        {
            // Quantity on picklist proposals.
            set;
        }

        /// <summary>
        /// Title key
        /// </summary>
        [ScreenInitialization]
        string TitleKey
        {
            // Key of the title text.
            set;
        }

        /// <summary>
        /// Quantity on PO
        /// </summary>
        [ScreenInitialization]
        double QtyPO
        {
            // Purchase order quantity.
            set;
        }
        
        /// <summary>
        /// First ship date
        /// </summary>
        [ScreenInitialization]
        DateTime? FirstShipDate
        {
            // Nullable: null when there is no first ship date.
            set;
        }

        /// <summary>
        /// Free Quantity 
        /// </summary>
        [ScreenInitialization]
        double FreeQty
        {
            // Free quantity, passed in as given and not derived here.
            set;
        }

        /// <summary>
        /// Standard location or zone
        /// </summary>
        [ScreenInitialization]
        string StandardLocationOrZone
        {
            // Standard location or zone as text.
            set;
        }

        /// <summary>
        /// Button key 
        /// </summary>
        [ScreenInitialization]
        string ButtonKey
        {
            // Key of the button text.
            set;
        }

        /// <summary>
        /// Number of digits after decimal
        /// </summary>
        [ScreenInitialization]
        int NumberOfDigitsAfterDecimal
        {
            // Decimals used for the quantities, for example 2 shows 12.5 as 12.50.
            set;
        }

        /// <summary>
        /// Item description
        /// </summary>
        [ScreenInitialization]
        string ItemDescription
        {
            // Item description text.
            set;
        }

        /// <summary>
        /// Item barcode
        /// </summary>
        [ScreenInitialization]
        string ItemBarcode
        {
            // Item barcode text.
            set;
        }

        /// <summary>
        /// Item code
        /// </summary>
        [ScreenInitialization]
        string ItemCode
        {
            // Item code of the item shown.
            set;
        }

        /// <summary>
        /// UOM of GoodsIssue
        /// </summary>
        [ScreenInitialization]
        string UOM
        {
            // Unit of measure text for the quantities.
            set;
        }
    }

    /// <summary>
    /// Reply channel for the information screen; it uses Forward, not ForwardRequested.
    /// </summary>
    public interface IShowGlobalInformationScreenReply
    {
        /// <summary>
        /// User wants to back
        /// </summary>
        void BackRequested();

        /// <summary>
        /// User wants to forward
        /// </summary>
        void Forward();
    }
}
