using System;
using System.Collections.ObjectModel;

using Fensanix.Foundation.Utilities;
using Fensanix.Sbo.Logex.Data.BusinessObjects;

namespace Fensanix.Sbo.Logex.Data.DataObjects
{
    /// <summary>
    /// Message data for cycle count 
    /// </summary>
    [Serializable]
    public class CycleCountInventoryItemInfo
    {
        #region Properties

        /// <summary>
        /// Gets or sets the item code.
        /// </summary>
        /// <value>
        /// The item code.
        /// </value>
        public string ItemCode
        {
            get
            {
                return m_itemCode;
            }
            set
            {
                m_itemCode = value;
            }
        }

        /// <summary>
        /// Gets or sets the cycle count registration key.
        /// </summary>
        /// <value>
        /// The cycle count registration key.
        /// </value>
        public int? CycleCountRegistrationKey
        {
            get
            {
                return m_cycleCountRegistrationKey;
            }
            set
            {
                m_cycleCountRegistrationKey = value;
            }
        }

        /// <summary>
        /// Gets or sets the item cost.
        /// </summary>
        /// <value>
        /// The item cost.
        /// </value>
        public double ItemCost
        {
            get
            {
                return this.m_itemCost;
            }
            set
            {
                this.m_itemCost = value;
            }
        }

        /// <summary>
        /// Gets or sets the item info.
        /// </summary>
        /// <value>
        /// The item info.
        /// </value>
        public TordeniaItemInfo ItemInfo
        {
            get
            {
                return this.m_itemInfo;
            }
            set
            {
                this.m_itemInfo = value;
            }
        }

        /// <summary>
        /// Gets or sets the UOM.
        /// </summary>
        /// <value>
        /// The UOM.
        /// </value>
        public string Uom
        {
            get
            {
                return this.m_uom;
            }
            set
            {
                this.m_uom = value;
            }
        }

        /// <summary>
        /// Gets or sets the UOM2.
        /// </summary>
        /// <value>
        /// The UOM2.
        /// </value>
        public string Uom2 { get; set; }

        /// <summary>
        /// Gets or sets the SSCC.
        /// </summary>
        /// <value>
        /// The SSCC.
        /// </value>
        public string SSCC
        {
            get
            {
                return m_sscc;
            }
            set
            {
                m_sscc = value;
            }
        }

        /// <summary>
        /// Gets or sets the master SSCC.
        /// </summary>
        /// <value>
        /// The master SSCC.
        /// </value>
        public string MasterSSCC { get; set; }

        /// <summary>
        /// Gets or sets the description of the item.
        /// </summary>
        /// <value>
        /// The name of the item.
        /// </value>
        public string ItemDescription
        {
            get
            {
                return m_itemDescription;
            }
            set
            {
                m_itemDescription = value;
            }
        }

        /// <summary>
        /// Gets or sets the best before date.
        /// </summary>
        /// <value>
        /// The best before date.
        /// </value>
        public DateTime? BestBeforeDate
        {
            get
            {
                return m_bestBeforeDate;
            }
            set
            {
                m_bestBeforeDate = value;
            }
        }

        /// <summary>
        /// Gets or sets the batch number.
        /// </summary>
        /// <value>
        /// The batch number.
        /// </value>
        public string BatchNumber
        {
            get
            {
                return m_batchNumber;
            }
            set
            {
                m_batchNumber = value;
            }
        }

        /// <summary>
        /// Gets or sets the BEAS item version of the batch.
        /// </summary>
        public string BeasItemVersion { get; set; }

        /// <summary>
        /// Gets or sets the second batch number.
        /// </summary>
        /// <value>
        /// The second batch number.
        /// </value>
        public string SecondBatchNumber
        {
            get
            {
                return m_secondBatchNumber;
            }
            set
            {
                m_secondBatchNumber = value;
            }
        }

        /// <summary>
        /// Gets or sets the current stock.
        /// </summary>
        /// <value>
        /// The current stock.
        /// </value>
        public double CurrentStock
        {
            get
            {
                return m_currentStock;
            }
            set
            {
                m_currentStock = value;
            }
        }

        /// <summary>
        /// Gets or sets the current stock UOM2.
        /// </summary>
        /// <value>
        /// The current stock UOM2.
        /// </value>
        public double? CurrentStockUom2
        {
            get
            {
                if (m_currentStockUom2.HasValue == false)
                {
                    return m_currentStockUom2;
                }

                // A null value passes through unrounded. Otherwise it is rounded to the item's
                // UOM2 decimals, or to 6 when no ItemInfo is set. Rounding happens on every read,
                // so the stored value keeps full precision.
                return FormattingHelper.RoundSAPDecimal(m_currentStockUom2.Value, m_itemInfo == null ? 6 : m_itemInfo.Uom2Decimals);
            }

            set
            {
                m_currentStockUom2 = value;
            }
        }

        /// <summary>
        /// Gets or sets the system stock.
        /// </summary>
        /// <value>
        /// The system stock.
        /// </value>
        public double SystemStock
        {
            get
            {
                // When no system stock was ever set, the current stock stands in for it. Setting
                // CurrentStock therefore also moves SystemStock until a system value is assigned.
                if (m_systemStock.HasValue == false)
                {
                    return m_currentStock;
                }

                return m_systemStock.Value;
            }
            set
            {
                m_systemStock = value;
            }
        }

        /// <summary>
        /// Gets or sets the system stock UOM2.
        /// </summary>
        /// <value>
        /// The system stock UOM2.
        /// </value>
        public double? SystemStockUom2
        {
            get
            {
                // Falls back to the raw current UOM2 stock, which is not rounded here, unlike the
                // CurrentStockUom2 getter.
                if (m_systemStockUom2.HasValue == false)
                {
                    return m_currentStockUom2;
                }

                return m_systemStockUom2;
            }
            set
            {
                m_systemStockUom2 = value;
            }
        }

        /// <summary>
        /// Gets or sets the difference.
        /// </summary>
        /// <value>
        /// The difference.
        /// </value>
        public double Difference
        {
            get
            {
                return m_difference;
            }

            set
            {
                // Rounded when written, using the decimals of the ItemInfo present at that moment.
                // Set ItemInfo before Difference, or the value is rounded to 6 decimals, e.g.
                // 1.23456789 becomes 1.234568 instead of 1.23 for an item with 2 UOM decimals.
                m_difference = FormattingHelper.RoundSAPDecimal(value, m_itemInfo == null ? 6 : m_itemInfo.UomDecimals);
            }
        }

        /// <summary>
        /// Gets or sets the difference UOM2.
        /// </summary>
        /// <value>
        /// The difference UOM2.
        /// </value>
        public double? DifferenceUom2
        {
            get
            {
                return m_differenceUom2;
            }

            set
            {
                // Same order rule as Difference: the UOM2 decimals come from ItemInfo at set time,
                // falling back to 6. A null value is stored as null.
                m_differenceUom2 = value.HasValue ? FormattingHelper.RoundSAPDecimal(value.Value, m_itemInfo == null ? 6 : m_itemInfo.Uom2Decimals) : value;
            }
        }

        /// <summary>
        /// Gets or sets the location code.
        /// </summary>
        /// <value>
        /// The location code.
        /// </value>
        public string LocationCode
        {
            get
            {
                return m_locationCode;
            }
            set
            {
                m_locationCode = value;
            }
        }

        /// <summary>
        /// Gets or sets the quality status code.
        /// </summary>
        /// <value>
        /// The quality status code.
        /// </value>
        public string QualityStatusCode
        {
            get
            {
                return m_qualityStatusCode;
            }
            set
            {
                m_qualityStatusCode = value;
            }
        }

        /// <summary>
        /// Gets or sets the logistic unit ident key.
        /// </summary>
        /// <value>
        /// The logistic unit ident key.
        /// </value>
        public int? LogisticUnitIdentKey
        {
            get
            {
                return m_logisticUnitIdentKey;
            }
            set
            {
                m_logisticUnitIdentKey = value;
            }
        }

        /// <summary>
        /// Gets or sets the item transactional info key.
        /// </summary>
        /// <value>
        /// The item transactional info key.
        /// </value>
        public int? ItemTransactionalInfoKey
        {
            get
            {
                return m_itemTransactionalInfoKey;
            }
            set
            {
                m_itemTransactionalInfoKey = value;
            }
        }

        /// <summary>
        /// Gets or sets the reason info.
        /// </summary>
        /// <value>
        /// The reason info.
        /// </value>
        public ReasonInfo ReasonInfo
        {
            get
            {
                // Never returns null: a missing reason is replaced by an empty ReasonInfo on first
                // read.
                if (m_reasonInfo == null)
                {
                    m_reasonInfo = new ReasonInfo();
                }
                return m_reasonInfo;
            }
            set
            {
                // The object created here is overwritten right away, so assigning null still
                // leaves the field null until the next read recreates it.
                if (m_reasonInfo == null)
                {
                    m_reasonInfo = new ReasonInfo();
                }
                m_reasonInfo = value;
            }
        }


        /// <summary>
        /// Gets or sets the list of packaging types.
        /// </summary>
        /// <value>
        /// The list of packaging types.
        /// </value>
        public Collection<ItemTransactionalPackagingTypeInfo> ListOfPackagingTypes
        {
            get
            {
                // Created on first read so callers can add to the list without a null check.
                // Assigning null is allowed and is undone by the next read.
                if (m_listOfPackagingTypes == null)
                {
                    m_listOfPackagingTypes = new Collection<ItemTransactionalPackagingTypeInfo>();
                }

                return m_listOfPackagingTypes;
            }

            set
            {
                m_listOfPackagingTypes = value;
            }
        }

        /// <summary>
        /// Gets or sets the list of serial numbers.
        /// </summary>
        /// <value>
        /// The list of serial numbers.
        /// </value>
        public Collection<string> ListOfSerialNumbers
        {
            get
            {
                // Created on first read, so callers can always add serial numbers without a null
                // check.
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

        /// <summary>
        /// Gets or sets the total price.
        /// </summary>
        /// <value>
        /// The total price.
        /// </value>
        public double? TotalPrice { get; set; }

        /// <summary>
        /// Gets or sets the original difference.
        /// </summary>
        /// <value>
        /// The original difference.
        /// </value>
        public double? OriginalDifference
        {
            get
            {
                return m_originalDifference;
            }
            set
            {
                // Write-once: only the first non-null value assigned is kept, and later
                // assignments are ignored. This keeps the difference as first recorded even after
                // Difference is edited.
                if (m_originalDifference.HasValue == false)
                {
                    m_originalDifference = value;
                }
            }
        }

        /// <summary>
        /// The original registration key.
        /// </summary>
        public int? OriginalRegistrationKey;

        /// <summary>
        /// Gets or sets the cycle count registration.
        /// </summary>
        /// <value>
        /// The cycle count registration.
        /// </value>
        public TordeniaCycleCountRegistration CycleCountRegistration { get; set; }
        
        #endregion
        #region Private members

        private string m_itemCode;
        private DateTime? m_bestBeforeDate;
        private string m_batchNumber;
        private string m_secondBatchNumber;
        private double m_difference;
        private double m_currentStock;
        private string m_locationCode;
        private string m_qualityStatusCode;
        private int? m_logisticUnitIdentKey;
        private string m_itemDescription;
        private string m_sscc;
        private int? m_itemTransactionalInfoKey;
        private string m_uom;
        private double m_itemCost;
        private ReasonInfo m_reasonInfo;
        private TordeniaItemInfo m_itemInfo;
        private int? m_cycleCountRegistrationKey;
        private Collection<ItemTransactionalPackagingTypeInfo> m_listOfPackagingTypes;
        private Collection<string> m_listOfSerialNumbers;
        private double? m_currentStockUom2;
        private double? m_systemStock;
        private double? m_systemStockUom2;
        private double? m_differenceUom2;
        private double? m_originalDifference;

        #endregion
    }
}
