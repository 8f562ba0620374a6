/*
 * Holds one inventory item entry as plain data: identification, two batch numbers, best-before
 * date, quantities in two units, location, quality status, logistic unit, transactional key, item
 * info and serial numbers. Every member only stores and returns a value, and nullable members use
 * null for "not set".
 */
using System;
using System.Collections.ObjectModel;

namespace Fensanix.Sbo.Logex.Data.DataObjects
{
    /// <summary>
    /// [Serializable] makes runtime serialization write the private fields and auto-property
    /// backing fields, including ItemInfo and ListOfSerialNumbers. Their types must also be
    /// serializable for the object to serialize.
    /// </summary>
    [Serializable]
    public class InventoryItemInfo
    {
        #region Private variables
        private string m_itemCode;
        private string m_uom;
        private string m_sscc;
        private string m_itemDescription;
        private DateTime? m_bestBeforeDate;
        private string m_batchNumber;
        /// <summary>
        /// Named SecondBatchNumber here, while DocumentLineInfo and
        /// GeneratedBatchAndBestBeforeDateInfo use BatchNumber2, so code copying between these
        /// classes must pair the names explicitly.
        /// </summary>
        private string m_secondBatchNumber;
        /// <summary>
        /// A non-nullable double that defaults to 0, while QuantityUom2 is nullable, so only the
        /// second-unit quantity can be marked absent.
        /// </summary>
        private double m_quantity;
        private string m_locationCode;
        private string m_qualityStatusCode;
        private int? m_logisticUnitIdentKey;
        private int? m_itemTransactionalInfoKey;
        #endregion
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

        public string Uom
        {
            get
            {
                return m_uom;
            }
            set
            {
                m_uom = value;
            }
        }

        /// <summary>
        /// Auto-property, so unlike Uom it has no named private field; serialization still stores
        /// its hidden backing field.
        /// </summary>
        public string Uom2 { get; set;}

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

        public double Quantity
        {
            get
            {
                return m_quantity;
            }
            set
            {
                m_quantity = value;
            }
        }

        public double? QuantityUom2 { get; set; }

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
        /// Both are null until a caller assigns them, so readers must check before iterating.
        /// Serial numbers here are a Collection of strings rather than the dictionary of details
        /// used in DocumentLineInfo.
        /// </summary>
        public TordeniaItemInfo ItemInfo { get; set; }
        public Collection<string> ListOfSerialNumbers { get; set; }
    }
}
