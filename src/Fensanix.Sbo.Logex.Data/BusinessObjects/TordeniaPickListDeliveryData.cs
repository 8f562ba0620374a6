using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    /// <summary>
    /// Business object representation of a pick list entry for the delivery
    /// </summary>
    [SboTableDefinition("TORDENIA_PLDD")]
    public class TordeniaPickListDeliveryData : TordeniaBusinessObject
    {
        /// <summary>
        /// Initializes a new instance of <see cref="TordeniaPickListDeliveryData"/> class.
        /// </summary>
        public TordeniaPickListDeliveryData()
            : base()
        {
        }

        /// <summary>
        /// Internal key
        /// </summary>
        private int m_internalKey;
        /// <summary>
        /// Declared as an auto-increment primary key, so it is assigned on insert and callers don't
        /// choose it.
        /// </summary>
        [SboColumnDefinition("InternalKey", IsPrimaryKey = true, IsAutoIncrement = true, CanBeNull = false)]
        public int InternalKey
        {
            get { return m_internalKey; }
            set { m_internalKey = value; }
        }

        /// <summary>
        /// Delivery internal key
        /// </summary>
        private int m_docEntry;
        /// <summary>
        /// The same DocEntry can appear on many rows, one per named value of that delivery.
        /// </summary>
        [SboColumnDefinition("DocEntry", CanBeNull = false)]
        public int DocEntry
        {
            get { return m_docEntry; }
            set { m_docEntry = value; }
        }

        /// <summary>
        /// Name
        /// </summary>
        private string m_name;
        [SboColumnDefinition("Name", CanBeNull = false)]
        public string Name
        {
            get { return m_name; }
            internal set { m_name = value; }
        }

        /// <summary>
        /// Value
        /// </summary>
        private string m_value;
        [SboColumnDefinition("Value")]
        public string Value
        {
            get { return m_value; }
            set
            {
                m_value = value;
                // Clears the converted object so it can't keep a value derived from the previous
                // string. Setting ValueObject never touches Value, so the two can disagree until
                // Value is set again.
                m_valueObject = null;
            }
        }      

        /// <summary>
        /// Convertor code name
        /// </summary>
        private string m_convertorCode;
        [SboColumnDefinition("ConvertorCode")]
        public string ConvertorCode
        {
            get { return m_convertorCode; }
            internal set { m_convertorCode = value; }
        }

        /// <summary>
        /// Object value
        /// </summary>
        private object m_valueObject;
        /// <summary>
        /// This has no column attribute, so the object itself is never stored; only Value and
        /// ConvertorCode reach the table.
        /// </summary>
        public object ValueObject
        {
            get
            {
                return m_valueObject;
            }
            internal set
            {
                m_valueObject = value;
            }
        }
    }
}
