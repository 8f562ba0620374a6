using Newtonsoft.Json;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;

namespace Fensanix.Sbo.Logex.Shared.DataObjects
{
    /// <summary>
    /// Counts one item on one location; each entry in ItemsToCount is one batch, serial set or
    /// logistic unit variant of that item.
    /// </summary>
    [JsonObject]
    public class DirectCycleCountItemOnLocationParams : ParamsBase
    {
        /// <summary>
        /// Location Code for which count will be registered.
        /// </summary>
        [Required]
        public string LocationCode { get; set; }

        /// <summary>
        /// Item Code which is tagged. 
        /// </summary>
        [Required]
        public string ItemCode { get; set; }

        /// <summary>
        /// Detailed information for ItemOnLocation items that will be registered to Fensanix system.
        /// </summary>
        [Required]
        public Collection<ItemInfoForDirectCycleCountItemOnLocation> ItemsToCount { get; set; } = new Collection<ItemInfoForDirectCycleCountItemOnLocation>();
    }

    /// <summary>
    /// Counts a single stock record. Unlike the item-on-location request, the item and location are
    /// carried inside ItemToCount.
    /// </summary>
    [JsonObject]
    public class DirectCycleCountStockRecordParams : ParamsBase
    {
        /// <summary>
        /// Detailed information for StockRecord item that will be registered to Fensanix system.
        /// </summary>
        [Required]
        public ItemInfoForDirectCycleCountStockRecord ItemToCount { get; set; }
    }

    /// <summary>
    /// One counted line for DirectCycleCountItemOnLocationParams; the item and location come from
    /// the parent request.
    /// </summary>
    [JsonObject]
    public class ItemInfoForDirectCycleCountItemOnLocation
    {
        // private members
        private Collection<string> m_listOfSerialNumbers;

        /// <summary>
        /// Best Before Date of the Batch.
        /// </summary>
        public DateTime? BestBeforeDate { get; set; }

        /// <summary>
        /// Preferably ManagedBy batch 1.
        /// </summary>
        public string BatchNumber { get; set; }

        /// <summary>
        /// Preferably ManagedBy batch 2.
        /// </summary>
        public string SecondBatchNumber { get; set; }

        /// <summary>
        /// The quantity of CountedItemCode item(s). 
        /// </summary>
        [Required]
        public double CurrentStock { get; set; }

        /// <summary>
        /// Internal key of Luid on which CountedItemCode item(s) were counted.
        /// </summary>
        public int? LogisticUnitIdentKey { get; set; }

        /// <summary>
        /// The quantity of CountedItemCode item(s) in Uom2. 
        /// </summary>
        public double? CurrentStockUom2 { get; set; }

        /// <summary>
        /// Object containing Fensanix object reference and the reason for the transaction.
        /// </summary>
        public ReasonInfo ReasonInfo { get; set; }

        /// <summary>
        /// List of Serial numbers.
        /// </summary>
        public Collection<string> ListOfSerialNumbers
        {
            get
            {
                // Creates the list on first read, so callers can add serial numbers without a null
                // check. The getter never returns null.
                if (m_listOfSerialNumbers == null)
                {
                    m_listOfSerialNumbers = new Collection<string>();
                }
                return m_listOfSerialNumbers;
            }
            set
            {
                // Assigning null is allowed. The next read then replaces it with a new empty list.
                m_listOfSerialNumbers = value;
            }
        }
    }


    /// <summary>
    /// Full description of one counted stock record, including the location and item that the
    /// item-on-location variant takes from its parent.
    /// </summary>
    [JsonObject]
    public class ItemInfoForDirectCycleCountStockRecord
    {
        // private members
        private Collection<string> m_listOfSerialNumbers;

        /// <summary>
        /// Item which is counted. 
        /// </summary>
        [Required]
        public string ItemCode { get; set; }

        /// <summary>
        /// Fensanix StorageLocation for which the transaction will be done.
        /// </summary>
        [Required]
        public string LocationCode { get; set; }

        /// <summary>
        /// Best Before Date of the Batch.
        /// </summary>
        public DateTime? BestBeforeDate { get; set; }

        /// <summary>
        /// Preferably ManagedBy batch 1.
        /// </summary>
        public string BatchNumber { get; set; }

        /// <summary>
        /// Preferably ManagedBy batch 2.
        /// </summary>
        public string SecondBatchNumber { get; set; }

        /// <summary>
        /// The quantity of CountedItemCode item(s) in Uom. 
        /// </summary>
        [Required]
        public double CurrentStock { get; set; }

        /// <summary>
        /// Internal key of Luid on which CountedItemCode item(s) were counted.
        /// </summary>
        public int? LogisticUnitIdentKey { get; set; }

        /// <summary>
        /// The quantity of CountedItemCode item(s) in Uom2. 
        /// </summary>
        public double? CurrentStockUom2 { get; set; }

        /// <summary>
        /// Object containing Fensanix object reference and the reason for the transaction.
        /// </summary>
        public ReasonInfo ReasonInfo { get; set; }

        /// <summary>
        /// QualityStatusCode.
        /// </summary>
        public string QualityStatusCode { get; set; }

        /// <summary>
        /// List of Serial numbers.
        /// </summary>
        public Collection<string> ListOfSerialNumbers
        {
            get
            {
                // Same lazy creation as ItemInfoForDirectCycleCountItemOnLocation: reading never
                // yields null, even after null was assigned.
                if (m_listOfSerialNumbers == null)
                {
                    m_listOfSerialNumbers = new Collection<string>();
                }
                return m_listOfSerialNumbers;
            }
            set
            {
                m_listOfSerialNumbers = value;
            }
        }
    }
}
