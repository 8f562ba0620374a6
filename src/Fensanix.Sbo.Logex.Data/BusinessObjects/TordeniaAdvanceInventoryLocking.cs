/*
 * Holds one advance inventory locking record, mapped by its attributes to the SBO object and table
 * TORDENIA_AINL and tied to TordeniaAdvanceInventoryLockingProvider. The key comes from
 * TordeniaDataInternalKey. The record stores an item, a quantity, a sequence, a business partner
 * code and name, a unit of measure and a warehouse code, each in its own column. Every property
 * passes its value straight through with no checks, so the column attributes are the only place
 * that marks ItemCode and Quantity as non-nullable.
 */
namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    using Fensanix.Foundation.Data.Sbo.Attributes;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects;
    using Fensanix.Sbo.Logex.Data.Providers;

    /// <summary>
    /// Business Object class for Fensanix advance inventory record.
    /// </summary>
    [SboObjectType("TORDENIA_AINL")]
    [SboTableDefinition("TORDENIA_AINL")]
    [SboBusinessObject(typeof(TordeniaAdvanceInventoryLockingProvider), true, TordeniaBoStyleVersion = 2)]
    public class TordeniaAdvanceInventoryLocking : TordeniaDataInternalKey
    {
        #region fields

        /// <summary>
        /// These fields are never initialized in the class, so each stays null until it is set.
        /// That includes m_itemCode, even though its column is declared non-nullable.
        /// </summary>
        private string m_itemCode, m_cardCode, m_cardName, m_uom;        
        /// <summary>
        /// Defaults to 0 when never assigned, and the setter accepts any int, including negative
        /// values.
        /// </summary>
        private int m_sequence;        
        /// <summary>
        /// Quantity is a double, so fractional amounts such as 2.5 are kept exactly as given. Zero
        /// and negative values are accepted because no range check is applied.
        /// </summary>
        private double m_quantity;

        #endregion

        #region properties

        /// <summary>
        /// Item code.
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
                // CanBeUpdated = false on the column attribute is the only sign that this value
                // should not change after creation. The setter itself accepts any value, null
                // included, at any time.
                m_itemCode = value;
            }
        }
        
        /// <summary>
        /// Quantity.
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
        /// Sequence.
        /// </summary>
        [SboColumnDefinition("Sequence")]
        public int Sequence
        {
            get
            {
                return m_sequence;
            }
            set
            {
                m_sequence = value;
            }
        }
        
        /// <summary>
        /// Card code.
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
        
        /// <summary>
        /// Card name.
        /// </summary>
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
        
        /// <summary>
        /// Unit of measurement.
        /// </summary>
        [SboColumnDefinition("Uom")]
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
        /// Warehouse code.
        /// </summary>
        [SboColumnDefinition("SboWhsCode")]
        public string SboWhsCode { get; set; }

        #endregion
    }
}
