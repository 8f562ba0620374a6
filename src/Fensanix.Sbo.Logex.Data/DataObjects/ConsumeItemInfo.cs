/*
 * Serializable record of one item line being consumed: which item and stock it came from (batch
 * numbers, best-before date, location, quality status, logistic unit key, SSCC, warehouse) and how
 * much was used and wasted. Most properties wrap private fields with no checks, so any value,
 * including null or a negative quantity, is stored as given. Quantities start at 0 and both flags
 * start false, while the serial number maps and the second-unit quantities stay null until a
 * caller assigns them.
 */
using Fensanix.Foundation.Collections;
using System;

namespace Fensanix.Sbo.Logex.Data.DataObjects
{
    [Serializable]
    public class ConsumeItemInfo
    {
        private string m_itemCode;
        private DateTime? m_bestBeforeDate;
        private string m_batchNumber1;
        private string m_batchNumber2;
        private string m_locationCode;
        private string m_qualityStatusCode;
        private int? m_logisticUnitIdentKey;
        private string m_itemDescription;
        private string m_sscc;
        /// <summary>
        /// Both quantities start at 0 rather than null, so an untouched instance reads as nothing
        /// used and nothing wasted.
        /// </summary>
        private double m_quantityUsed = 0d;
        private double m_quantityWaste = 0d;
        private bool m_sboStockOnly = false;
        private bool m_isResource = false;
        public String ItemCode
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

        public Double QuantityWaste
        {
            get { return m_quantityWaste; }
            set { m_quantityWaste = value; }
        }

        public Double QuantityUsed
        {
            get { return m_quantityUsed; }
            set { m_quantityUsed = value; }
        }

        /// <summary>
        /// Unlike QuantityUsed and QuantityWaste, the second-unit quantities are nullable and stay
        /// null unless set, so readers must handle null.
        /// </summary>
        public double? QuantityUom2Waste { get; set; }

        public double? QuantityUom2Used { get; set; }
        /// <summary>
        /// Neither serial number map is created by this class, so both are null until assigned; the
        /// waste map holds an Int32 per key, while the used map holds SerialNumberDetails.
        /// </summary>
        public TordeniaDictionary<String, Int32> ListOfSerialNumbersWaste { get; set; }

        public TordeniaDictionary<String, SerialNumberDetails> ListOfSerialNumbersUsed { get; set; }

		public String SSCC
		{
			get { return m_sscc; }
			set { m_sscc = value; }
		}

        public String ItemDescription
        {
            get { return m_itemDescription; }
            set { m_itemDescription = value; }
        }

        public DateTime? BestBeforeDate
        {
            get { return m_bestBeforeDate; }
            set { m_bestBeforeDate = value; }
        }

        public string BatchNumber1
        {
            get { return m_batchNumber1; }
            set { m_batchNumber1 = value; }
        }

        public String BatchNumber2
        {
            get { return m_batchNumber2; }
            set { m_batchNumber2 = value; }
        }

        public String LocationCode
        {
            get { return m_locationCode; }
            set { m_locationCode = value; }
        }

        public String QualityStatusCode
        {
            get { return m_qualityStatusCode; }
            set { m_qualityStatusCode = value; }
        }

        public int? LogisticUnitIdentKey
        {
            get { return m_logisticUnitIdentKey; }
            set { m_logisticUnitIdentKey = value; }
        }

        /// <summary>
        /// Stock only items are items that exist in SAP but do not exist in Fensanix tables.
        /// </summary>
        public Boolean SboStockOnly
        {
            get
            {
                return m_sboStockOnly;
            }
            set
            {
                m_sboStockOnly = value;
            }
        }

        /// <summary>
        /// Item is resource.
        /// </summary>
        public bool IsResource
        {
            get { return m_isResource; }
            set { m_isResource = value; }
        }

        /// <summary>
        /// Nullable, so null when no line number was assigned.
        /// </summary>
        public int? LineNum { get; set; }

        /// <summary>
        /// Used in Logex Consumption as warehouse that was SELECTED in document, not the one specified by system
        /// </summary>
        public string Warehouse { get; set; }

        /// <summary>
        /// Leaves every member at its initial value, with no collections created.
        /// </summary>
        public ConsumeItemInfo()
        {
        }
    }
}
