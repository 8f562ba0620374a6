using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    /// <summary>
    /// Business object representing advance shipping notice lines
    /// </summary>
    [SboBusinessObject(typeof(TordeniaAdvanceShippingNoticeProvider), logHistoryAllowed: true, TordeniaBoStyleVersion = 2)]
    [SboObjectType("TORDENIA_ASND")]
    [SboTableDefinition("TORDENIA_ASND")]
    public class TordeniaAdvanceShippingNotice : TordeniaDataInternalKey
    {
        /// <summary>
        /// Document type
        /// </summary>
        private string m_baseType;
        /// <summary>
        /// BaseType, BaseEntry, BaseLine and ItemCode are declared non-updatable, so they fix the
        /// line's origin once it is written. To change them, write a new line rather than editing
        /// this one. BaseType is required while BaseEntry and BaseLine may be null, so a line can
        /// name a document type without pointing at a base document line.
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
        private int? m_baseEntry;
        [SboColumnDefinition("BaseEntry", CanBeUpdated = false, CanBeNull = true)]
        public int? BaseEntry
        {
            get { return m_baseEntry; }
            set { m_baseEntry = value; }
        }

        /// <summary>
        /// Base document line
        /// </summary>
        private int? m_baseLine;
        [SboColumnDefinition("BaseLine", CanBeUpdated = false, CanBeNull = true)]
        public int? BaseLine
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
        /// Quantity
        /// </summary>
        private double m_quantity;
        /// <summary>
        /// The property is InventoryQuantity but the column is Quantity, so queries and filters
        /// must use the column name. The column is required, and an unset value is 0.
        /// </summary>
        [SboColumnDefinition("Quantity", CanBeNull = false)]
        public double InventoryQuantity
        {
            get { return m_quantity; }
            set { m_quantity = value; }
        }

        /// <summary>
        /// SSCC code
        /// </summary>
        private string m_sscc;
        /// <summary>
        /// SSCC and LUID are separate columns from MasterSSCC and MasterLUID further down. Nothing
        /// in this class keeps the two pairs consistent with each other.
        /// </summary>
        [SboColumnDefinition("SSCC")]
        public string SSCC
        {
            get { return m_sscc; }
            set { m_sscc = value; }
        }

        private int? m_itemTransactionalInfoKey;
        [SboColumnDefinition("ItemTransactionalInfoKey")]
        public int? ItemTransactionalInfoKey
        {
            get { return m_itemTransactionalInfoKey; }
            set { m_itemTransactionalInfoKey = value; }
        }

        /// <summary>
        /// SerialNumber
        /// </summary>
        private string m_serialNumber;
        [SboColumnDefinition("SerialNum")]
        public string SerialNumber
        {
            get { return m_serialNumber; }
            set { m_serialNumber = value; }
        }

        /// <summary>
        /// LUID
        /// </summary>
        private int? m_luid;
        /// <summary>
        /// The property is LUID but the column is LogUnitIdentKey.
        /// </summary>
        [SboColumnDefinition("LogUnitIdentKey")]
        public int? LUID
        {
            get { return m_luid; }
            set { m_luid = value; }
        }

        /// <summary>
        /// Master LUID
        /// </summary>
        [SboColumnDefinition("MasterLogUnitIdentKey")]
        public int? MasterLUID { get; set; }

        /// <summary>
        /// Master SSCC
        /// </summary>
        [SboColumnDefinition("MasterSSCC")]
        public string MasterSSCC { get; set; }

        /// <summary>
        /// Logistic carrier
        /// </summary>
        private string m_logisticCarrierCode;
        [SboColumnDefinition("LogisticCarrierCode")]
        public string LogisticCarrierCode
        {
            get { return m_logisticCarrierCode; }
            set { m_logisticCarrierCode = value; }
        }

        /// <summary>
        /// Storage location code
        /// </summary>
        private string m_storLocCode;
        [SboColumnDefinition("StorLocCode")]
        public string StorLocCode
        {
            get { return m_storLocCode; }
            set { m_storLocCode = value; }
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
        /// Grouping attribute
        /// </summary>
        [SboColumnDefinition("GroupBy")]
        public int? GroupBy { get; set; }

        /// <summary>
        /// Status of line
        /// </summary>
        [SboColumnDefinition("LineStatus", FieldSize = 1, CanBeNull = false, SboBOColumnConverterType = typeof(TordeniaDocumentLineStatusConvertor), DefaultValue = "O")]
        public TordeniaDocumentLineStatus LineStatus { get; set; }

        /// <summary>
        /// User field 1
        /// </summary>
        private string m_uf1;
        /// <summary>
        /// LineStatus above is stored as a single character through
        /// TordeniaDocumentLineStatusConvertor and defaults to "O" when no value is given. UF1 to
        /// UF3 have no size or null rule declared here.
        /// </summary>
        [SboColumnDefinition("UF1")]
        public string UF1
        {
            get { return m_uf1; }
            set { m_uf1 = value; }
        }

        /// <summary>
        /// User field 2
        /// </summary>
        private string m_uf2;
        [SboColumnDefinition("UF2")]
        public string UF2
        {
            get { return m_uf2; }
            set { m_uf2 = value; }
        }

        /// <summary>
        /// User field 3
        /// </summary>
        private string m_uf3;
        [SboColumnDefinition("UF3")]
        public string UF3
        {
            get { return m_uf3; }
            set { m_uf3 = value; }
        }

        /// <summary>
        /// Unit of measurement
        /// </summary>
        [SboColumnDefinition("Uom")]
        public string Uom { get; set; }

        /// <summary>
        /// Second unit of measurement
        /// </summary>
        [SboColumnDefinition("Uom2")]
        public string Uom2 { get; set; }

        /// <summary>
        /// Quantity in second unit of measurement
        /// </summary>
        [SboColumnDefinition("QuantityUom2")]
        public double? QuantityUom2 { get; set; }

        /// <summary>
        /// Reason code
        /// </summary>
        [SboColumnDefinition("ReasonCode")]
        public string ReasonCode { get; set; }

        /// <summary>
        /// Free text reason
        /// </summary>
        [SboColumnDefinition("ReasonFreeText")]
        public string ReasonFreetext { get; set; }

        /// <summary>
        /// Quantity per unit of measurement
        /// </summary>
        [SboColumnDefinition("QuantityPerUom", CanBeNull = false)]
        public double QuantityPerUom { get; set; }

        /// <summary>
        /// Item usage description
        /// </summary>
        [SboColumnDefinition("Usage", CanBeNull = true)]
        public string Usage { get; set; }

        /// <summary>
        /// Unit price
        /// </summary>
        private double? m_unitPrice;
        /// <summary>
        /// UnitPrice is nullable, so "no price" stays distinct from a price of 0. Below,
        /// QuantityPerUom is required while Uom2 and QuantityUom2 elsewhere may be null. POINumber
        /// is sized to 5 characters, BeasItemVersion to 20, and SupplierRefNo (column NumAtCard) to
        /// 100, and longer values don't fit their columns. IsLogisticCarrier is required and stored
        /// through the boolean convertor.
        /// </summary>
        [SboColumnDefinition("UnitPrice", CanBeNull = true)]
        public double? UnitPrice
        {
            get { return m_unitPrice; }
            set { m_unitPrice = value; }
        }

        /// <summary>
        /// Is logistic carrier
        /// </summary>
        [SboColumnDefinition("IsLogisticCarrier", CanBeNull = false, SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool IsLogisticCarrier { get; set; }

        /// <summary>
        /// PO number
        /// </summary>
        [SboColumnDefinition("POINumber", CanBeNull = true, FieldSize = 5)]
        public string POINumber { get; set; }

        /// <summary>
        /// FolioNumberFrom
        /// </summary>
        [SboColumnDefinition("FolioFrom", CanBeNull = true)]
        public int? FolioNumberFrom { get; set; }

        /// <summary>
        /// FolioNumberTo
        /// </summary>
        [SboColumnDefinition("FolioTo", CanBeNull = true)]
        public int? FolioNumberTo { get; set; }

        /// <summary>
        /// BEAS item version
        /// </summary>
        [SboColumnDefinition("BeasItemVersion", CanBeNull = true, FieldSize = 20)]
        public string BeasItemVersion { get; set; }

        /// <summary>
        /// Supplier Ref. No. on AP delivery
        /// </summary>
        [SboColumnDefinition("NumAtCard", CanBeNull = true, FieldSize = 100)]
        public string SupplierRefNo { get; set; }
    }
}
