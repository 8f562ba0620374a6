/*
 * Holds per-item transactional information in TORDENIA_ITRI: two batch numbers, an original copy
 * of the second batch number and of the best-before date, the item code, country of origin and
 * manufacturing date. The two best-before setters drop any time of day, so those values are kept
 * as dates only. Every other property, ManufacturingDate included, stores exactly what it is
 * given. Several property names differ from their columns (BatchNumber1 maps to BatchNumber,
 * BatchNumber2 to InternalBatchNumber), so queries must use the names given in the attributes.
 */
namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    using System;
    using Fensanix.Foundation.Data.Sbo.Attributes;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects;
    using Fensanix.Sbo.Logex.Data.Providers;
    using SAPbobsCOM;

    /// <summary>
    /// Class that represents transactional info of Item.
    /// </summary>
    [SboObjectType("TORDENIA_ITRI")]
    [SboTableDefinition("TORDENIA_ITRI")]
    [SboBusinessObject(typeof(TordeniaItemTransactionalInfoProvider), true)]
    public class TordeniaItemTransactionalInfo : TordeniaDataInternalKey
    {
        private string m_batchNumber1;
        private string m_batchNumber2;
        /// <summary>
        /// Holds the original of m_batchNumber2; this class never copies one into the other, so
        /// both must be assigned separately.
        /// </summary>
        private string m_batchNumber2Original;
        private DateTime? m_bestBeforeDate;
        /// <summary>
        /// Holds the original of m_bestBeforeDate, and again nothing here keeps the two in step.
        /// </summary>
        private DateTime? m_bestBeforeDateOrginal;
        private string m_itemCode;

        /// <summary>
        /// Constructor for TordeniaItemTransactionalInfo.
        /// </summary>
        public TordeniaItemTransactionalInfo() : base()
        {
        }

        /// <summary>
        /// First batch number.
        /// </summary>
        [SboColumnDefinition("BatchNumber", CanBeNull = true)]
        public string BatchNumber1
        {
            get { return m_batchNumber1; }
            set { m_batchNumber1 = value; }
        }

        /// <summary>
        /// Second batch number.
        /// </summary>
        [SboColumnDefinition("InternalBatchNumber", CanBeNull = true)]
        public string BatchNumber2
        {
            get { return m_batchNumber2; }
            set { m_batchNumber2 = value; }
        }

        /// <summary>
        /// Second batch number (original).
        /// </summary>
        [SboColumnDefinition("InternalBatchNumberOriginal", CanBeNull = true)]
        public string BatchNumber2Original
        {
            get { return m_batchNumber2Original; }
            set { m_batchNumber2Original = value; }
        }

        /// <summary>
        /// Best before date.
        /// </summary>
        [SboColumnDefinition("BestBeforeDate", CanBeNull = true)]
        public DateTime? BestBeforeDate
        {
            get { return m_bestBeforeDate; }
            // Keeps only the date part: a value at 14:30 on some day becomes midnight of that day
            // with its Kind unchanged, and null stays null.
            set { m_bestBeforeDate = value == null ? null : (DateTime?)value.Value.Date; }
        }

        /// <summary>
        /// Best before date (original).
        /// </summary>
        [SboColumnDefinition("BestBeforeDateOrginal", CanBeNull = true)]
        public DateTime? BestBeforeDateOrginal
        {
            get { return m_bestBeforeDateOrginal; }
            // Truncated the same way as BestBeforeDate, so comparing the current and original
            // dates ignores the time of day.
            set { m_bestBeforeDateOrginal = value == null ? null : (DateTime?)value.Value.Date; }
        }

        /// <summary>
        /// Item code (for performance reasons).
        /// </summary>
        [SboColumnDefinition("ItemCode", CanBeNull = false)]
        public string ItemCode
        {
            get { return m_itemCode; }
            // ItemCode is the only column of this class declared CanBeNull = false.
            set { m_itemCode = value; }
        }

        /// <summary>
        /// Country of origin.
        /// </summary>
        [SboColumnDefinition("CountryOfOrigin", CanBeNull = true)]
        public string CountryOfOrigin { get; set; }

        /// <summary>
        /// Manufacturing date.
        /// </summary>
        [SboColumnDefinition("ManufacturingDate", CanBeNull = true)]
        public DateTime? ManufacturingDate { get; set; }
    }
}
