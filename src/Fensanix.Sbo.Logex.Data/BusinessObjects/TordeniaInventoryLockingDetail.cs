/*
 * Maps one record of the TORDENIA_INLD table to an object with one property per column. Class
 * attributes bind the type to its table, object type and provider, and each property's column
 * attribute gives the column name, whether it may be null and whether it may change after insert.
 * Most properties wrap a private field with no logic in the accessors, so every rule about the
 * data lives in the attributes. The locking level and the system flag pass through converters
 * between the property value and the column value. The nested Fields class gives string constants
 * for some column names.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    /// <summary>
    /// The object type and the table definition use the same name, and the provider type given to
    /// SboBusinessObject is tied to this class by the attribute alone.
    /// </summary>
    [SboObjectType("TORDENIA_INLD")]
    [SboTableDefinition("TORDENIA_INLD")]
    [SboBusinessObject(typeof(TordeniaInventoryLockingDetailProvider), true)]
    public class TordeniaInventoryLockingDetail : TordeniaDataInternalKey
    {
        private string m_baseType;
        /// <summary>
        /// The base reference and ItemCode are marked not updatable, so a detail cannot be moved to
        /// another line or item; it must be replaced.
        /// </summary>
        [SboColumnDefinition("BaseType", CanBeUpdated = false, CanBeNull = false)]
        public string BaseType
        {
            get
            {
                return m_baseType;
            }
            set
            {
                m_baseType = value;
            }
        }

        private int m_baseEntry;
        /// <summary>
        /// BaseType, BaseEntry and BaseLine are all non-null and not updatable, so they must be
        /// right before the first save; as ints, BaseEntry and BaseLine stay 0 if never assigned,
        /// and 0 is still a non-null value.
        /// </summary>
        [SboColumnDefinition("BaseEntry", CanBeUpdated = false, CanBeNull = false)]
        public int BaseEntry
        {
            get
            {
                return m_baseEntry;
            }
            set
            {
                m_baseEntry = value;
            }
        }

        private int m_baseLine;
        [SboColumnDefinition("BaseLine", CanBeUpdated = false, CanBeNull = false)]
        public int BaseLine
        {
            get
            {
                return m_baseLine;
            }
            set
            {
                m_baseLine = value;
            }
        }

        private string m_itemCode;
        /// <summary>
        /// ItemCode is a string that starts as null, so with CanBeNull = false it must be assigned
        /// before a new detail is saved.
        /// </summary>
        [SboColumnDefinition("ItemCode", CanBeUpdated = false, CanBeNull = false)]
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

        private int? m_itemTransactionalInfoKey;
        /// <summary>
        /// Columns without CanBeNull rely on the attribute's default for nullability; the nullable
        /// types here show they can be empty.
        /// </summary>
        [SboColumnDefinition("ItemTransactionalInfoKey")]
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

        private double m_quantity;
        /// <summary>
        /// Quantity is non-null and starts at 0.0, but unlike the base reference and ItemCode it is
        /// not marked CanBeUpdated = false, so it can be changed on an existing detail.
        /// </summary>
        [SboColumnDefinition("Quantity", CanBeNull = false)]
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

        /// <summary>
        /// Null when the item has no second unit of measure; Uom2 names that unit.
        /// </summary>
        [SboColumnDefinition("QuantityUom2", CanBeNull = true)]
        public double? QuantityUom2 { get; set; }

        /// <summary>
        /// Uom2 and QuantityUom2 are auto-properties with CanBeNull = true, and they are the only
        /// properties here without an explicit backing field.
        /// </summary>
        [SboColumnDefinition("Uom2", CanBeNull = true)]
        public string Uom2 { get; set; }

        private int? m_logisticUnitIdentificationKey;
        /// <summary>
        /// The column name is shortened, so the property and column names differ; queries must use
        /// the column name.
        /// </summary>
        [SboColumnDefinition("LogUnitIdentKey")]
        public int? LogisticUnitIdentKey
        {
            get
            {
                return m_logisticUnitIdentificationKey;
            }
            set
            {
                m_logisticUnitIdentificationKey = value;
            }
        }

        private string m_serialNumber;
        /// <summary>
        /// The column is named SerialNum while the property is SerialNumber, and Fields has no
        /// constant for it, so a hand-built query must spell the column name itself.
        /// </summary>
        [SboColumnDefinition("SerialNum")]
        public string SerialNumber
        {
            get
            {
                return m_serialNumber;
            }
            set
            {
                m_serialNumber = value;
            }
        }

        private string m_invLockStatusCode;
        /// <summary>
        /// InventoryLockStatusCode and QualityStatusCode give no CanBeNull, so their nullability
        /// comes from the attribute's default and not from this class.
        /// </summary>
        [SboColumnDefinition("InvLockStatusCode")]
        public string InventoryLockStatusCode
        {
            get
            {
                return m_invLockStatusCode;
            }
            set
            {
                m_invLockStatusCode = value;
            }
        }

        private string m_qualityStatusCode;
        [SboColumnDefinition("QualityStatusCode")]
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

        private string m_storageLocationCode;
        /// <summary>
        /// As with SerialNum, the column StorLocCode differs from the property name
        /// StorageLocationCode, and Fields has no constant for it.
        /// </summary>
        [SboColumnDefinition("StorLocCode")]
        public string StorageLocationCode
        {
            get
            {
                return m_storageLocationCode;
            }
            set
            {
                m_storageLocationCode = value;
            }
        }

        /// <summary>
        /// A new object holds the enum's zero value here until it is set, and with CanBeNull =
        /// false that value is what gets saved.
        /// </summary>
        private TordeniaInventoryLockingLevel m_lockingLevel;
        /// <summary>
        /// Stored through its own converter, so the column holds the converter's code and not the
        /// enum number.
        /// </summary>
        [SboColumnDefinition("InvLockLevel", CanBeNull = false, SboBOColumnConverterType = typeof(TordeniaInventoryLockingLevelConvertor))]
        public TordeniaInventoryLockingLevel InventoryLockingLevel
        {
            get
            {
                return m_lockingLevel;
            }
            set
            {
                m_lockingLevel = value;
            }
        }

        private string m_tordeniaWhsCode;
        [SboColumnDefinition("TordeniaWhsCode")]
        public string TordeniaWhsCode
        {
            get
            {
                return m_tordeniaWhsCode;
            }
            set
            {
                m_tordeniaWhsCode = value;
            }
        }

        private string m_cardCode;
        /// <summary>
        /// CardCode and CardName are stored as two separate columns, and this class does not keep
        /// them in step with each other.
        /// </summary>
        [SboColumnDefinition("CardCode")]
        public string CardCode
        {
            get
            {
                return m_cardCode;
            }
            set
            {
                m_cardCode = value;
            }
        }

        private string m_cardName;
        [SboColumnDefinition("CardName")]
        public string CardName
        {
            get
            {
                return m_cardName;
            }
            set
            {
                m_cardName = value;
            }
        }

        private bool m_isSystem;
        /// <summary>
        /// Non-null flag, false by default for new objects.
        /// </summary>
        [SboColumnDefinition("IsSystem", CanBeNull = false, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool IsSystem
        {
            get
            {
                return m_isSystem;
            }
            set
            {
                m_isSystem = value;
            }
        }

        /// <summary>
        /// Column names of the TORDENIA_INLD table, for queries built by hand.
        /// </summary>
        public static class Fields
        {
            /// <summary>
            /// Fields holds only eight names, and InternalKey is not declared by any property in
            /// this class; BaseLine, SerialNum, StorLocCode and the other columns have no constant
            /// here. Each value must match the string in its column attribute exactly, or a
            /// hand-built query will name a column that does not exist.
            /// </summary>
            public const string InternalKey = "InternalKey";
            public const string BaseType = "BaseType";
            public const string BaseEntry = "BaseEntry";
            public const string ItemCode = "ItemCode";
            public const string Quantity = "Quantity";
            public const string QuantityUom2 = "QuantityUom2";
            public const string CardCode = "CardCode";
            public const string CardName = "CardName";
        }
    }
}
