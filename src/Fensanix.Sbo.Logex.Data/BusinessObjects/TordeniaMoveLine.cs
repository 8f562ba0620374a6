using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions.Tables;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    /// <summary>
    /// Represents a move line BO.
    /// </summary>
    [SboTableDefinitionAttribute("TORDENIA_MVLI", TableDefType = typeof(TordeniaMoveLineTable))]
    public class TordeniaMoveLine : TordeniaDocumentLine
    {
        /// <summary>
        /// Source and destination each carry location, logistic unit and quality status, so one
        /// line can change all three in a single move.
        /// </summary>
        private string m_sourceStorageLocationCode;
        private int? m_sourceLogisticUnitIdentificationKey;
        private string m_destinationStorageLocationCode;
        private int? m_destinationLogisticUnitIdentificationKey;
        private string m_sourceQualityStatusCode;
        private string m_destinationQualityStatusCode;
        /// <summary>
        /// Stored through SboBooleanConvertor with CanBeNull = false, so false is written when
        /// unset.
        /// </summary>
        private bool m_isLogisticCarrier;
        private int? m_itemTransactionalInfoKey;
        private string m_reasonCode;
        private string m_reasonFreeText;
        private string m_reasonLocationCode;

        /// <summary>
        /// Gets or sets the source logistic unit identification key.
        /// </summary>
        [SboColumnDefinitionAttribute("SrcLogUnitIdentKey")]
        public int? SourceLogisticUnitIdentKey
        {
            // Null when the stock being moved is not on a logistic unit.
            get { return this.m_sourceLogisticUnitIdentificationKey; }
            set { this.m_sourceLogisticUnitIdentificationKey = value; }
        }

        /// <summary>
        /// Gets or sets the destination logistic unit identification key.
        /// </summary>
        [SboColumnDefinitionAttribute("DestLogUnitIdentKey")]
        public int? DestinationLogisticUnitIdentKey
        {
            get { return this.m_destinationLogisticUnitIdentificationKey; }
            set { this.m_destinationLogisticUnitIdentificationKey = value; }
        }

        /// <summary>
        /// Gets or sets the source storage location code.
        /// </summary>
        [SboColumnDefinitionAttribute("SrcStorLocCode")]
        public string SourceStorageLocationCode
        {
            get { return this.m_sourceStorageLocationCode; }
            set { this.m_sourceStorageLocationCode = value; }
        }

        /// <summary>
        /// Gets or sets the destination storage location code.
        /// </summary>
        [SboColumnDefinitionAttribute("DestStorLocCode")]
        public string DestinationStorageLocationCode
        {
            get { return this.m_destinationStorageLocationCode; }
            set { this.m_destinationStorageLocationCode = value; }
        }

        /// <summary>
        /// Gets or sets the item transactional info key.
        /// </summary>
        [SboColumnDefinitionAttribute("ItemTransactionalInfoKey")]
        public int? ItemTransactionalInfoKey
        {
            get { return this.m_itemTransactionalInfoKey; }
            set
            {
                this.m_itemTransactionalInfoKey = value;
            }
        }

        /// <summary>
        /// Gets or sets the item description.
        /// </summary>
        [SboColumnDefinitionAttribute("Dscription")]
        public new string ItemDescription
        {
            // Redeclared with "new" only to attach the "Dscription" column mapping; the value is
            // kept in the base class.
            get { return base.ItemDescription; }
            set { base.ItemDescription = value; }
        }

        /// <summary>
        /// Gets or sets the source quality status code.
        /// </summary>
        [SboColumnDefinitionAttribute("SrcQualityStatusCode")]
        public string SourceQualityStatusCode
        {
            get { return this.m_sourceQualityStatusCode; }
            set { this.m_sourceQualityStatusCode = value; }
        }

        /// <summary>
        /// Gets or sets the destination quality status code.
        /// </summary>
        [SboColumnDefinitionAttribute("DestQualityStatusCode")]
        public string DestinationQualityStatusCode
        {
            get { return this.m_destinationQualityStatusCode; }
            set { this.m_destinationQualityStatusCode = value; }
        }

        /// <summary>
        /// Gets or sets whether the entry is a logistic unit carrier.
        /// </summary>
        [SboColumnDefinitionAttribute("IsLogisticCarrier", SboBOColumnConverterType = typeof(SboBooleanConvertor), CanBeNull = false)]
        public bool IsLogisticCarrier
        {
            get { return this.m_isLogisticCarrier; }
            set { this.m_isLogisticCarrier = value; }
        }

        /// <summary>
        /// Gets or sets the reason code.
        /// </summary>
        [SboColumnDefinitionAttribute("ReasonCode")]
        public string ReasonCode
        {
            get
            {
                // An empty string is returned as null, so "" and null look the same to readers and
                // are written to the column as null.
                return string.IsNullOrEmpty(this.m_reasonCode) ? null : this.m_reasonCode;
            }
            set { this.m_reasonCode = value; }
        }

        /// <summary>
        /// Gets or sets the reason free text.
        /// </summary>
        [SboColumnDefinitionAttribute("ReasonFreeText")]
        public string ReasonFreeText
        {
            get
            {
                // Same normalisation as ReasonCode: "" reads back as null.
                return string.IsNullOrEmpty(this.m_reasonFreeText) ? null : this.m_reasonFreeText;
            }
            set { this.m_reasonFreeText = value; }
        }

        /// <summary>
        /// Gets or sets the reason location code.
        /// </summary>
        [SboColumnDefinitionAttribute("ReasonLocationCode")]
        public string ReasonLocationCode
        {
            get
            {
                // Same normalisation as ReasonCode: "" reads back as null.
                return string.IsNullOrEmpty(this.m_reasonLocationCode) ? null : this.m_reasonLocationCode;
            }
            set { this.m_reasonLocationCode = value; }
        }

        /// <summary>
        /// Gets or sets the box code
        /// </summary>
        [SboColumnDefinitionAttribute("BoxCode")]
        public string BoxCode { get; set; }

        /// <summary>
        /// Gets or sets the compartment.
        /// </summary>
        [SboColumnDefinitionAttribute("Compartment", CanBeNull = true)]
        public int? Compartment { get; set; }

        /// <summary>
        /// Gets or sets LUIDKey of Master LUID
        /// </summary>
        [SboColumnDefinitionAttribute("MasterLUID", CanBeNull = true)]
        public int? MasterLUID { get; set; }

        /// <summary>
        /// Free text information
        /// </summary>
        [SboColumnDefinitionAttribute("Information1", CanBeNull = true)]
        public string Information1 { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="TordeniaMoveLine"/> class.
        /// </summary>
        public TordeniaMoveLine()
        {
        }
    }
}
