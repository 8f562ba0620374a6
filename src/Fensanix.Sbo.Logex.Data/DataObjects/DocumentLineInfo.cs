/*
 * Holds plain data for one document line (DocumentLineInfo) and for the results of generating
 * batch numbers and a best-before date (GeneratedBatchAndBestBeforeDateInfo). Most members only
 * store and return a value. DocumentLineInfo has two exceptions: ReasonInfo creates an empty
 * instance when it is read while null, and InventoryQuantity is computed from Quantity and
 * QuantityPerUom until a value is assigned to it. No property validates or updates another, so
 * callers must keep related fields consistent. Examples are the source and destination pairs, the
 * three base-type fields, and the Has flags with their values.
 */
using System;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Licensing;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Utilities;

namespace Fensanix.Sbo.Logex.Data.DataObjects
{
    /// <summary>
    /// With [Serializable], runtime serialization writes the private fields, including the hidden
    /// backing fields of auto-properties. Renaming or retyping a field therefore changes the
    /// serialized form. Referenced types such as ReasonInfo and the two dictionaries must also be
    /// serializable for the whole object to serialize.
    /// </summary>
    [Serializable]
    public class DocumentLineInfo
    {
        #region Private variables
        /// <summary>
        /// Destination or target warehouse of the line, stored separately from FromWarehouseCode;
        /// neither is filled from the other.
        /// </summary>
        private string m_warehouseCode;
        /// <summary>
        /// Starts as NoLink, so a line without a base document needs no assignment here, while
        /// BaseEntry and BaseLine stay null.
        /// </summary>
        private SboLinkDocumentType m_baseType = SboLinkDocumentType.NoLink;
        private string m_itemCode;
        /// <summary>
        /// Nullable, so a line without a best-before date is stored as null rather than as
        /// DateTime.MinValue.
        /// </summary>
        private DateTime? m_bestBeforeDate;
        private string m_batchNumber1;
        private string m_batchNumber2;
        /// <summary>
        /// Together with m_quantityPerUom, this supplies the computed InventoryQuantity while no
        /// explicit value has been set.
        /// </summary>
        private double m_quantity;
        private string m_storageLocationCode;
        private string m_qualityStatusCode;
        /// <summary>
        /// Stored independently of m_masterLUID; setting one never fills or checks the other.
        /// </summary>
        private int? m_logisticUnitIdentKey;
        private int? m_masterLUID;
        private bool m_isLogisticCarrier;
        private string m_itemDescription;
        private int? m_baseLine;
        private int? m_baseEntry;
        private string m_uom;
        /// <summary>
        /// Defaults to 0, so if no conversion factor is assigned, the computed InventoryQuantity is
        /// 0 whatever Quantity holds.
        /// </summary>
        private double m_quantityPerUom;
        private string m_accountCode;
        /// <summary>
        /// Nullable so that "no price given" (null) stays distinct from an explicit price of 0.
        /// </summary>
        private double? m_unitPrice;
        private string m_uom2;
        /// <summary>
        /// Nullable, unlike m_quantity, so a missing second-unit quantity can be told apart from
        /// zero.
        /// </summary>
        private double? m_quantityUom2;
        private int? m_itemTransactionalInfoKey;
        private double? m_rate;
        private ReasonInfo m_reasonInfo;
        private string m_usage;
        private int? m_lineNum;
        /// <summary>
        /// Null means no explicit inventory quantity has been assigned, and the getter then
        /// computes one.
        /// </summary>
        private double? m_inventoryQuantity;
        #endregion

        #region Public parameters
        public string WarehouseCode
        {
            get
            {
                return m_warehouseCode;
            }
            set
            {
                m_warehouseCode = value;
            }
        }
        /// <summary>
        /// Independent of WarehouseCode; the class neither copies nor compares the two codes.
        /// </summary>
        public string FromWarehouseCode
        {
            get; set;
        }
        /// <summary>
        /// Three states: null when no choice was made, true or false when one was.
        /// </summary>
        public bool? AllowMultipleBatches { get; set; }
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
        public ReasonInfo ReasonInfo
        {
            get
            {
                // When the field is null on read, an empty ReasonInfo is created and kept, so this
                // getter never returns null. Callers can therefore set members on it directly.
                // Assigning null is accepted, and the next read creates a fresh empty instance.
                if (m_reasonInfo == null)
                {
                    m_reasonInfo = new ReasonInfo();
                }
                return m_reasonInfo;
            }
            set
            {
                if (m_reasonInfo == null)
                {
                    m_reasonInfo = new ReasonInfo();
                }
                m_reasonInfo = value;
            }
        }

        public bool IsLogisticCarrier
        {
            get
            {
                return m_isLogisticCarrier;
            }
            set
            {
                m_isLogisticCarrier = value;
            }
        }

        public int? BaseEntry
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

        /// <summary>
        /// One of three independent base-type fields, with BaseTypeForInv and TordeniaBaseType.
        /// Setting one leaves the others unchanged.
        /// </summary>
        public SboLinkDocumentType BaseType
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

        public SboInventoryLinkType BaseTypeForInv
        {
            get; set;
        }

        public int? BaseLine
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

        public string BatchNumber1
        {
            get
            {
                return m_batchNumber1;
            }
            set
            {
                m_batchNumber1 = value;
            }
        }

        public string BatchNumber2
        {
            get
            {
                return m_batchNumber2;
            }
            set
            {
                m_batchNumber2 = value;
            }
        }

        public string AccountCode
        {
            get
            {
                return m_accountCode;
            }
            set
            {
                m_accountCode = value;
            }
        }

        public double? UnitPrice
        {
            get
            {
                return m_unitPrice;
            }
            set
            {
                m_unitPrice = value;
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

        public int? MasterLUID
        {
            get
            {
                return m_masterLUID;
            }
            set
            {
                m_masterLUID = value;
            }
        }

        public double InventoryQuantity
        {
            get
            {
                // Returns the stored value once anything has been assigned. The setter takes a
                // non-nullable double, so after any assignment the computation below is never used
                // again for this instance, even if Quantity or QuantityPerUom change later.
                if (m_inventoryQuantity.HasValue)
                {
                    return m_inventoryQuantity.Value;
                }
                // The product is recalculated on every read and passed with 6 to
                // FormattingHelper.RoundSAPDecimal. For example, Quantity 2.5 and QuantityPerUom
                // 12 give 30. With QuantityPerUom left at its default of 0, the result is 0.
                return FormattingHelper.RoundSAPDecimal(Quantity * QuantityPerUom, 6);
            }
            set
            {
                m_inventoryQuantity = value;
            }
        }

        public double QuantityPerUom
        {
            get
            {
                return m_quantityPerUom;
            }
            set
            {
                m_quantityPerUom = value;
            }
        }

        public double? QuantityUom2
        {
            get
            {
                return m_quantityUom2;
            }
            set
            {
                m_quantityUom2 = value;
            }
        }

        public string Uom2
        {
            get
            {
                return m_uom2;
            }
            set
            {
                m_uom2 = value;
            }
        }

        public double? Rate
        {
            get
            {
                return m_rate;
            }
            set
            {
                m_rate = value;
            }
        }

        public string SSCC { get; set; }

        /// <summary>
        /// The class never creates this dictionary, so it is null until assigned, unlike
        /// ReasonInfo, which appears on demand.
        /// </summary>
        public TordeniaDictionary<string, SerialNumberDetails> ListOfSerialNumbers { get; set; }

        /// <summary>
        /// Also null until assigned; it holds ReasonInfo entries by string key, separate from the
        /// single ReasonInfo property.
        /// </summary>
        public TordeniaDictionary<string, ReasonInfo> ListOfReasonsByZoneTypes { get; set; }

        /// <summary>
        /// These Source* values are stored next to QualityStatusCode, StorageLocationCode and
        /// LogisticUnitIdentKey without being compared with them or derived from them.
        /// </summary>
        public string SourceQualityStatus { get; set; }
        public string SourceStorageLocationCode { get; set; }
        public int? SourceLogisticUnitIdentificationKey { get; set; }
        /// <summary>
        /// A string, unlike the SboLinkDocumentType enum of BaseType and the SboInventoryLinkType
        /// of BaseTypeForInv, so values must be converted when moving between these fields.
        /// </summary>
        public string TordeniaBaseType { get; set; }
        public int? TordeniaBaseEntry { get; set; }
        public int? TordeniaBaseLine { get; set; }

        public string Usage
        {
            get
            {
                return m_usage;
            }
            set
            {
                m_usage = value;
            }
        }

        /// <summary>
        /// Acts as OWOR.DocEntry on production order confirmation.
        /// </summary>
        public Int32? ProductionRun { get; set; }

        /// <summary>
        /// Acts as WOR1.NumA on production order confirmation.
        /// </summary>
        public Int32? ProductionBatch { get; set; }

        /// <summary>
        /// Marks if item was label manually created in Fensanix or it is waste
        /// </summary>
        public Boolean? IsWaste { get; set; }
        #endregion

        /// <summary>
        /// Null until assigned; nothing in the class numbers lines itself.
        /// </summary>
        public int? LineNum {
            get
            {
                return m_lineNum;
            }
            set
            {
                m_lineNum = value;
            }
        }

        /// <summary>
        /// The version of item in case of batch entities.
        /// </summary>
        public string BeasItemVersion { get; set; }

        /// <summary>
        /// Used in BOM WtH disassembly to differentiate the '66' IG for consumed and produced items.
        /// </summary>
        public int? TrnsCode { get; set; }

        /// <summary>
        /// When set, lines of the same item with the same key are merged on one document line.
        /// </summary>
        public string GroupingKey { get; set; }

        /// <summary>
        /// The line is the sales item (kit) of a sales BOM, not one of its components.
        /// </summary>
        public bool IsSalesItem { get; set; }
    }

    /// <summary>
    /// Used to bring the batch and/or best before date generation results on the app layer
    /// </summary>
    public class GeneratedBatchAndBestBeforeDateInfo
    {
        /// <summary>
        /// All three permission flags default to false, so a new instance lets the user change
        /// neither batch number nor the best-before date until a caller grants it.
        /// </summary>
        private bool m_isUserAllowedToChangeBatchNumber;
        private bool m_isUserAllowedToChangeBatchNumber2;
        private bool m_isUserAllowedToChangeBestBeforeDate;

        /// <summary>
        /// Generated values are held apart from the Has flags, so a value can be present while its
        /// flag is false, and the reverse.
        /// </summary>
        private string m_batchNumber;
        private string m_batchNumber2;
        private DateTime? m_bestBeforeDate;

        /// <summary>
        /// Defaults to false; like the other flags, it is only stored and read here.
        /// </summary>
        private bool m_generateBBDOnEveryReceipt;

        /// <summary>
        /// Setting BatchNumber, BatchNumber2 or BestBeforeDate does not update these flags. Readers
        /// that need a value must check the flag and the value.
        /// </summary>
        public bool HasBatchNumber { get; set; }
        public bool HasBatchNumber2 { get; set; }
        public bool HasBestBeforeDate { get; set; }

        /// <summary>
        /// Independent switches, all false by default, stored separately for each of the three
        /// generated values.
        /// </summary>
        public bool SaveBatchNumberOnProductionOrder { get; set; }
        public bool SaveBatchNumber2OnProductionOrder { get; set; }
        public bool SaveBestBeforeDateOnProductionOrder { get; set; }

        public bool IsUserAllowedToChangeBatchNumber
        {
            get
            {
                return m_isUserAllowedToChangeBatchNumber;
            }
            set
            {
                m_isUserAllowedToChangeBatchNumber = value;
            }
        }
        public bool IsUserAllowedToChangeBatchNumber2
        {
            get
            {
                return m_isUserAllowedToChangeBatchNumber2;
            }
            set
            {
                m_isUserAllowedToChangeBatchNumber2 = value;
            }
        }
        public bool IsUserAllowedToChangeBestBeforeDate
        {
            get
            {
                return m_isUserAllowedToChangeBestBeforeDate;
            }
            set
            {
                m_isUserAllowedToChangeBestBeforeDate = value;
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
        public string BatchNumber2
        {
            get
            {
                return m_batchNumber2;
            }
            set
            {
                m_batchNumber2 = value;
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

        public bool GenerateBBDOnEveryReceipt
        {
            get
            {
                return m_generateBBDOnEveryReceipt;
            }
            set
            {
                m_generateBBDOnEveryReceipt = value;
            }
        }
    }

}
