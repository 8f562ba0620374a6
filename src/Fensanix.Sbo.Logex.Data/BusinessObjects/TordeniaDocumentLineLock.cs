/*
 * Represents one row of the TORDENIA_DOLL table: a quantity locked against a document line, given
 * by its object type, document entry and line number. The row can also hold a quantity in a second
 * unit, that unit and a batch number. The class attributes give the object type and table name and
 * register TordeniaDocumentLineLockProvider for the type. Each property pairs a private field with
 * a column attribute that names its column and says whether it may be null.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    [SboObjectType("TORDENIA_DOLL")]
    [SboTableDefinition("TORDENIA_DOLL")]
    [SboBusinessObject(typeof(TordeniaDocumentLineLockProvider), true)]
    public class TordeniaDocumentLineLock : TordeniaDataInternalKey
    {
        public TordeniaDocumentLineLock()
            : base()
        {
        }

        /// <summary>
        /// ObjType, DocEntry and LineNum are all declared non-nullable, so every lock row must
        /// carry the full line reference.
        /// </summary>
        private string m_objType;
        /// <summary>
        /// Gets or sets the m_objType
        /// </summary>
        [SboColumnDefinition("ObjType", CanBeNull = false)]
        public string ObjType
        {
            get { return m_objType; }
            set { m_objType = value; }
        }

        private int m_docEntry;
        /// <summary>
        /// Gets or sets the m_docEntry
        /// </summary>
        [SboColumnDefinition("DocEntry", CanBeNull = false)]
        public int DocEntry
        {
            get { return m_docEntry; }
            set { m_docEntry = value; }
        }

        private int m_lineNum;
        /// <summary>
        /// Gets or sets the m_lineNum
        /// </summary>
        [SboColumnDefinition("LineNum", CanBeNull = false)]
        public int LineNum
        {
            get { return m_lineNum; }
            set { m_lineNum = value; }
        }

        /// <summary>
        /// As a plain double this defaults to 0, so a lock created without setting it records a
        /// locked quantity of zero rather than no value.
        /// </summary>
        private double m_lockedQuantity;
        /// <summary>
        /// Gets or sets the m_lockedQuantity
        /// </summary>
        [SboColumnDefinition("LockedQuantity", CanBeNull = false)]
        public double LockedQuantity
        {
            get { return m_lockedQuantity; }
            set { m_lockedQuantity = value; }
        }

        /// <summary>
        /// Nullable, unlike LockedQuantity, so null can stand for a lock that has no second-unit
        /// quantity.
        /// </summary>
        private double? m_lockedQuantityUom2;
        /// <summary>
        /// Gets or sets the m_lockedQuantityUom2
        /// </summary>
        [SboColumnDefinition("LockedQuantityUom2", CanBeNull = true)]
        public double? LockedQuantityUom2
        {
            get { return m_lockedQuantityUom2; }
            set { m_lockedQuantityUom2 = value; }
        }

        private string m_uom2;
        [SboColumnDefinition("Uom2", CanBeNull = true)]
        public string Uom2
        {
            get { return m_uom2; }
            set { m_uom2 = value; }
        }

        private string m_batchNum;
        [SboColumnDefinition("BatchNum", CanBeNull = true)]
        public string BatchNum
        {
            get { return m_batchNum; }
            set { m_batchNum = value; }
        }

    }
}
