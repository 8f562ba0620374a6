/*
 * Holds one cycle count registration row of the TORDENIA_CCRE table, with the counted item, its
 * optional transactional info and logistic unit keys, stock and difference figures, storage
 * location, line status and an optional parent count key. Each property carrying
 * SboColumnDefinition is tied to the named column, with its null and update rules declared in the
 * attribute. ListOfSerialNumbers has no such attribute and is kept on the object itself, created
 * on first read.
 */
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    /// <summary>
    /// Business object representing of the cycle count.
    /// </summary>
    [SboBusinessObject(typeof(TordeniaCycleCountRegistrationProvider), logHistoryAllowed: true, TordeniaBoStyleVersion = 2)]
    [SboObjectType("TORDENIA_CCRE")]
    [SboTableDefinition("TORDENIA_CCRE")]
    public class TordeniaCycleCountRegistration : TordeniaDataInternalKey
    {
        /// <summary>
        /// Item code
        /// </summary>
        private string m_itemCode;
        /// <summary>
        /// Declared not null and not updatable, so the item of a registration is set when the row
        /// is first written and the declaration forbids changing it later.
        /// </summary>
        [SboColumnDefinition("ItemCode", CanBeUpdated = false, CanBeNull = false)]
        public string ItemCode
        {
            get { return m_itemCode; }
            set { m_itemCode = value; }
        }

        private int? m_itemTransactionalInfoKey;
        /// <summary>
        /// ItemTransactionalInfoKey
        /// </summary>
        [SboColumnDefinition("ItemTransactionalInfoKey")]
        public int? ItemTransactionalInfoKey
        {
            get { return m_itemTransactionalInfoKey; }
            set { m_itemTransactionalInfoKey = value; }
        }

        /// <summary>
        /// Difference.
        /// </summary>
        private double m_difference;
        /// <summary>
        /// Difference and CurrentStock are required plain doubles, so an unset value is 0 rather
        /// than null; their Uom2 counterparts below are nullable.
        /// </summary>
        [SboColumnDefinition("Difference", CanBeNull = false)]
        public double Difference
        {
            get { return m_difference; }
            set { m_difference = value; }
        }

        /// <summary>
        /// current stock.
        /// </summary>
        private double m_currentStock;
        [SboColumnDefinition("CurrentStock", CanBeNull = false)]
        public double CurrentStock
        {
            get { return m_currentStock; }
            set { m_currentStock = value; }
        }

        /// <summary>
        /// Difference in Uom2
        /// </summary>
        private double? m_differenceUom2;
        /// <summary>
        /// Null is allowed here, so a line can carry figures in the first unit only.
        /// </summary>
        [SboColumnDefinition("DifferenceUom2", CanBeNull = true)]
        public double? DifferenceUom2
        {
            get { return m_differenceUom2; }
            set { m_differenceUom2 = value; }
        }

        /// <summary>
        /// current stock in Uom2
        /// </summary>
        private double? m_currentStockUom2;
        [SboColumnDefinition("CurrentStockUom2", CanBeNull = true)]
        public double? CurrentStockUom2
        {
            get { return m_currentStockUom2; }
            set { m_currentStockUom2 = value; }
        }

        /// <summary>
        /// The field, the property and the LogUnitIdentKey column each use a different name;
        /// renaming one does not change the others.
        /// </summary>
        private int? m_logisticUnitIdentificationKey;
        /// <summary>
        /// Logistic Unit identifications key
        /// </summary>
        [SboColumnDefinition("LogUnitIdentKey")]
        public int? LogisticUnitIdentKey
        {
            get { return m_logisticUnitIdentificationKey; }
            set { m_logisticUnitIdentificationKey = value; }
        }

        /// <summary>
        /// Storage location hierarchy code
        /// </summary>
        private string m_storageLocationCode;
        [SboColumnDefinition("StorLocCode")]
        public string StorageLocationCode
        {
            get { return m_storageLocationCode; }
            set { m_storageLocationCode = value; }
        }

        private TordeniaDictionary<string, SerialNumberDetails> m_listOfSerialNumbers;
        /// <summary>
        /// Cycle count serial number list
        /// </summary>
        public TordeniaDictionary<string, SerialNumberDetails> ListOfSerialNumbers
        {
            // The getter never returns null: the first read after construction, or after the
            // setter stores null, creates an empty dictionary and keeps it, so later reads and
            // additions go to that same instance. For example, setting the property to null and
            // then reading it twice gives two references to one new empty dictionary.
            get
            {
                if (m_listOfSerialNumbers == null)
                {
                    m_listOfSerialNumbers = new TordeniaDictionary<string, SerialNumberDetails>();
                }
                return m_listOfSerialNumbers;
            }
            set { m_listOfSerialNumbers = value; }
        }

        /// <summary>
        /// Cycle count registration line status
        /// </summary>
        [SboColumnDefinition("LineStatus", CanBeNull = false, SboBOColumnConverterType = typeof(TordeniaCycleCountRegistrationLineStatusConvertor))]
        public TordeniaCycleCountRegistrationLineStatusCodes LineStatus { get; set; }

        /// <summary>
        /// The ID of the parent cycle count.
        /// </summary>
        [SboColumnDefinition("ParentCountKey", CanBeNull = true)]
        public int? ParentCountKey { get; set; }
    }
}
