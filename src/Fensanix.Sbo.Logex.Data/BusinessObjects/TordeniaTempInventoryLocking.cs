using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    /// <summary>
    /// Business object representing a temporary inventory locking
    /// </summary>
    [SboBusinessObject(typeof(TordeniaTempInventoryLockingProvider), logHistoryAllowed:true)]
    [SboObjectType("TORDENIA_TINL")]
    [SboTableDefinition("TORDENIA_TINL")]
    public class TordeniaTempInventoryLocking: TordeniaDataInternalKey
    {
        /// <summary>
        /// Document type
        /// </summary>
        private string m_baseType;
        /// <summary>
        /// The Base fields name the document line being locked, and the LockedBy fields further
        /// down name the document that created the lock. All six are required and fixed after
        /// insert, so moving a lock to another line means writing a new row.
        /// </summary>
        [SboColumnDefinition("BaseType", CanBeUpdated = false, CanBeNull = false)]
        public string BaseType
        {
            get { return m_baseType; }
            set { m_baseType = value; }
        }

        /// <summary>
        /// Base document entry
        /// </summary>
        private int m_baseEntry;
        [SboColumnDefinition("BaseEntry", CanBeUpdated = false, CanBeNull = false)]
        public int BaseEntry
        {
            get { return m_baseEntry; }
            set { m_baseEntry = value; }
        }

        /// <summary>
        /// Base document line
        /// </summary>
        private int m_baseLine;
        [SboColumnDefinition("BaseLine", CanBeUpdated = false, CanBeNull = false)]
        public int BaseLine
        {
            get { return m_baseLine; }
            set { m_baseLine = value; }
        }

        /// <summary>
        /// Item code
        /// </summary>
        private string m_itemCode;
        [SboColumnDefinition("ItemCode", CanBeUpdated = false, CanBeNull = false)]
        public string ItemCode
        {
            get { return m_itemCode; }
            set { m_itemCode = value; }
        }
        
        /// <summary>
        /// Lock qty
        /// </summary>
        private double m_quantity;
        /// <summary>
        /// The locked amount is required. QuantityUom2 and Uom2 below are optional, so a lock can
        /// exist without a second unit. Nothing here derives one quantity from the other.
        /// </summary>
        [SboColumnDefinition("Quantity", CanBeNull = false)]
        public double Quantity
        {
            get { return m_quantity; }
            set { m_quantity = value; }
        }

        /// <summary>
        /// Lock qty in Uom2
        /// </summary>
        [SboColumnDefinition("QuantityUom2", CanBeNull = true)]
        public double? QuantityUom2 { get; set; }

        /// <summary>
        /// Uom2 code
        /// </summary>
        [SboColumnDefinition("Uom2", CanBeNull = true)]
        public string Uom2 { get; set; }

        /// <summary>
        /// Logistic Unit identifications key
        /// </summary>
        private int? m_logisticUnitIdentificationKey;
        /// <summary>
        /// Property and column names differ here and in several columns below: LogUnitIdentKey,
        /// InvLockStatusCode and StorLocCode. Database queries must use the column names, not the
        /// property names.
        /// </summary>
        [SboColumnDefinition("LogUnitIdentKey")]
        public int? LogisticUnitIdentKey
        {
            get { return m_logisticUnitIdentificationKey; }
            set { m_logisticUnitIdentificationKey = value; }
        }

        /// <summary>
        /// Item transactional info key
        /// </summary>
        private int? m_itemTransactionalInfoKey;
        [SboColumnDefinition("ItemTransactionalInfoKey")]
        public int? ItemTransactionalInfoKey
        {
            get { return m_itemTransactionalInfoKey; }
            set { m_itemTransactionalInfoKey = value; }
        }

        /// <summary>
        /// Sn
        /// </summary>
        private string m_serialNumber;
        [SboColumnDefinition("SerialNum")]
        public string SerialNumber
        {
            get { return m_serialNumber; }
            set { m_serialNumber = value; }
        }

        /// <summary>
        /// Inventory lock status code
        /// </summary>
        private string m_invLockStatusCode;
        [SboColumnDefinition("InvLockStatusCode")]
        public string InventoryLockStatusCode
        {
            get { return m_invLockStatusCode; }
            set { m_invLockStatusCode = value; }
        }

        /// <summary>
        /// Quality status code
        /// </summary>
        private string m_qualityStatusCode;
        [SboColumnDefinition("QualityStatusCode")]
        public string QualityStatusCode
        {
            get { return m_qualityStatusCode; }
            set { m_qualityStatusCode = value; }
        }

        /// <summary>
        /// Storage Location code
        /// </summary>
        private string m_storageLocationCode;
        [SboColumnDefinition("StorLocCode")]
        public string StorageLocationCode
        {
            get { return m_storageLocationCode; }
            set { m_storageLocationCode = value; }
        }

        /// <summary>
        /// Locking level
        /// </summary>
        private TordeniaInventoryLockingLevel m_lockingLevel;
        /// <summary>
        /// This is required, and TordeniaInventoryLockingLevelConvertor maps the enum to the stored
        /// value. Enum members and stored codes must stay in step through that convertor.
        /// </summary>
        [SboColumnDefinition("InvLockLevel", CanBeNull = false, SboBOColumnConverterType = typeof(TordeniaInventoryLockingLevelConvertor))]
        public TordeniaInventoryLockingLevel InventoryLockingLevel
        {
            get { return m_lockingLevel; }
            set { m_lockingLevel = value; }
        }

        /// <summary>
        /// Warehouse code
        /// </summary>
        private string m_tordeniaWhsCode;
        [SboColumnDefinition("TordeniaWhsCode")]
        public string TordeniaWhsCode
        {
            get { return m_tordeniaWhsCode; }
            set { m_tordeniaWhsCode = value; }
        }

        /// <summary>
        /// Card code
        /// </summary>
        private string m_cardCode;
        [SboColumnDefinition("CardCode")]
        public string CardCode
        {
            get { return m_cardCode; }
            set { m_cardCode = value; }
        }

        /// <summary>
        /// Card name
        /// </summary>
        private string m_cardName;
        [SboColumnDefinition("CardName")]
        public string CardName
        {
            get { return m_cardName; }
            set { m_cardName = value; }
        }

        /// <summary>
        /// Shows if lock was applied by the system
        /// </summary>
        private bool m_isSystem;
        /// <summary>
        /// This is required and stored through SboBooleanConvertor. An unset flag is false, which
        /// records the lock as not applied by the system.
        /// </summary>
        [SboColumnDefinition("IsSystem", CanBeNull = false, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool IsSystem
        {
            get { return m_isSystem; }
            set { m_isSystem = value; }
        }

        /// <summary>
        /// Type of document that created locking
        /// </summary>
        private string m_lockedByType;
        /// <summary>
        /// The creator of a lock is kept apart from the locked base line, so the two may refer to
        /// different documents. Both are fixed once the lock is written.
        /// </summary>
        [SboColumnDefinition("LockedByType", CanBeUpdated = false, CanBeNull = false)]
        public string LockedByType
        {
            get { return m_lockedByType; }
            set { m_lockedByType = value; }
        }

        /// <summary>
        /// Base entry of document that created locking
        /// </summary>
        private int m_lockedByEntry;
        [SboColumnDefinition("LockedByEntry", CanBeUpdated = false, CanBeNull = false)]
        public int LockedByEntry
        {
            get { return m_lockedByEntry; }
            set { m_lockedByEntry = value; }
        }

        /// <summary>
        /// Base line of document that created locking
        /// </summary>
        private int m_lockedByLine;
        [SboColumnDefinition("LockedByLine", CanBeUpdated = false, CanBeNull = false)]
        public int LockedByLine
        {
            get { return m_lockedByLine; }
            set { m_lockedByLine = value; }
        }
    }
}
