/*
 * Holds the values describing one bulk shipment line as plain get/set pairs with no logic. Each
 * property only reads or writes its own backing field, with no checks or conversions, so null
 * strings, negative quantities and any enum value are stored as given. No property is computed
 * from another, and setting one never changes another, so a caller changing related values must
 * set each one.
 */
using System;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using SAPbobsCOM;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;



namespace Fensanix.Sbo.Logex.Data.DataObjects
{
    /// <summary>
    /// Serialization writes every field, including the hidden backing fields of the auto-properties
    /// at the bottom. BatchInfo, TordeniaItemInfo and any field added later must therefore be
    /// serializable too, or serializing throws at runtime. Renaming a field or auto-property
    /// changes the stored member names, so data serialized earlier no longer maps back.
    /// </summary>
    [Serializable]
    public class BulkShipItemInfo
    {
        /// <summary>
        /// Line number and document entry are nullable, so null stands for "not set yet" and stays
        /// distinct from a real value of 0.
        /// </summary>
        private Int32? m_lineNr = null;
        private Int32? m_docEntry = null;
        /// <summary>
        /// An instance whose base type is never assigned reports NoLink, not whatever the enum's
        /// zero value happens to be.
        /// </summary>
        private SboLinkDocumentType m_baseType = SboLinkDocumentType.NoLink;
        private string m_cardCode = null;
        private string m_licensePlate = null;
        private string m_driverName = null;
        private string m_trailerNumber = null;
        private string m_siloTankCode = null;
        /// <summary>
        /// Unlike QuantityUom2, this quantity is not nullable, so a line that was never given a
        /// quantity looks the same as one with a quantity of 0.
        /// </summary>
        private double m_quantity = 0;
        private string m_qualityStatusCode = null;
        /// <summary>
        /// The two warehouse codes are stored side by side with no mapping between them, so
        /// changing one leaves the other as it was.
        /// </summary>
        private string m_sboWarehouseCode = null;
        private string m_tordeniaWarehouseCode = null;
        private BatchInfo m_batchInfo = null;
        private TordeniaItemInfo m_itemInfo = null;
        /// <summary>
        /// Null until set, so callers can tell an unknown tree type from any actual enum value.
        /// </summary>
        private SboItemTreeType? m_itemTreeType = null;

        /// <summary>
        /// The getter and setter pass the value through unchanged, including null.
        /// </summary>
        public Int32? DocEntry
        {
            get
            {
                return m_docEntry;
            }
            set
            {
                m_docEntry = value;
            }
        }

        public Int32? LineNr
        {
            get
            {
                return m_lineNr;
            }
            set
            {
                m_lineNr = value;
            }
        }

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

        public SboItemTreeType? ItemTreeType
        {
            get
            {
                return m_itemTreeType;
            }
            set
            {
                m_itemTreeType = value;
            }
        }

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

        public string DriverName
        {
            get
            {
                return m_driverName;
            }
            set
            {
                m_driverName = value;
            }
        }

        public string LicensePlate
        {
            get
            {
                return m_licensePlate;
            }
            set
            {
                m_licensePlate = value;
            }
        }

        public string TrailerNumber
        {
            get
            {
                return m_trailerNumber;
            }
            set
            {
                m_trailerNumber = value;
            }
        }

        /// <summary>
        /// Returns the stored reference itself, not a copy, so changes made to the returned object
        /// show up in this instance too.
        /// </summary>
        public TordeniaItemInfo ItemInfo
        {
            get
            {
                return m_itemInfo;
            }
            set
            {
                m_itemInfo = value;
            }
        }
        /// <summary>
        /// Like ItemInfo, hands out and stores the same object reference, so two lines given one
        /// BatchInfo share it.
        /// </summary>
        public BatchInfo BatchInfo
        {
            get
            {
                return m_batchInfo;
            }
            set
            {
                m_batchInfo = value;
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

        public string SiloTankCode
        {
            get
            {
                return m_siloTankCode;
            }
            set
            {
                m_siloTankCode = value;
            }
        }

        public string TordeniaWarehouseCode
        {
            get
            {
                return m_tordeniaWarehouseCode;
            }
            set
            {
                m_tordeniaWarehouseCode = value;
            }
        }

        public string SboWarehouseCode
        {
            get
            {
                return m_sboWarehouseCode;
            }
            set
            {
                m_sboWarehouseCode = value;
            }
        }
        
        /// <summary>
        /// No validation happens here, so zero or negative values are accepted as they are.
        /// </summary>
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
        /// The nullable QuantityUom2 stays null until assigned, while the non-nullable
        /// QuantityPerUom starts at 0, so a reader cannot tell an unset factor from a real 0.
        /// </summary>
        public double? QuantityUom2 { get; set; }
        /// <summary>
        /// Nullable, so it stays null until assigned.
        /// </summary>
        public int? LUID { get; set; }
        public double QuantityPerUom { get; set; }
    }
}
