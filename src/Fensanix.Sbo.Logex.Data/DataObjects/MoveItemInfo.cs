/*
 * Describes one move of an item as plain data. Item, quantity and unit data are shared, while
 * location code, quality status code, logistic unit key and warehouse code come in separate source
 * and destination variants. Optional base-document fields, a reason, serial numbers, box,
 * compartment and several flags travel with it. The class performs no validation and never relates
 * source values to destination values.
 */
using System;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using System.Collections.ObjectModel;
using Fensanix.Foundation.Collections;

namespace Fensanix.Sbo.Logex.Data.DataObjects
{
    /// <summary>
    /// [Serializable] writes private fields and auto-property backing fields, so Reason and
    /// ListOfSerialNumbers must be of serializable types for the object to serialize.
    /// </summary>
    [Serializable]
    public class MoveItemInfo
    {
        #region Private variables
        private string m_itemCode;
        private int? m_itemTransactionalInfoKey;
        private double m_quantity;
        private string m_sourceLocationCode;
        private string m_sourceQualityStatusCode;
        private string m_destinationQualityStatusCode;
        private int? m_sourceLogisticUnitIdentKey;
        private string m_itemDescription;
        private string m_destinationLocationCode;
        private int? m_destinationLogisticUnitIdentKey;
        private string m_uom;
		/// <summary>
		/// Defaults to 0. Nothing here combines it with Quantity, unlike DocumentLineInfo, which
		/// computes an inventory quantity from the same pair.
		/// </summary>
		private double m_quantityPerUom;
        private bool m_isLogisticCarrier;
        /// <summary>
        /// A string here, not the SboLinkDocumentType enum of DocumentLineInfo.BaseType, so data
        /// moved between them must be converted. Unassigned, it is null rather than a NoLink
        /// default.
        /// </summary>
        private string m_baseType;
        private int? m_baseEntry;
        private int? m_baseLine;
        #endregion

        /// <summary>
        /// Both stay null until assigned. Unlike DocumentLineInfo.ReasonInfo, Reason is not created
        /// on demand.
        /// </summary>
        public Collection<string>ListOfSerialNumbers { get; set; }
        public ReasonInfo Reason { get; set; }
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

        public string SourceLocationCode
        {
            get
            {
                return m_sourceLocationCode;
            }
            set
            {
                m_sourceLocationCode = value;
            }
        }

        public string DestinationLocationCode
        {
            get
            {
                return m_destinationLocationCode;
            }
            set
            {
                m_destinationLocationCode = value;
            }
        }

        public string SourceQualityStatusCode
        {
            get
            {
                return m_sourceQualityStatusCode;
            }
            set
            {
                m_sourceQualityStatusCode = value;
            }
        }

        public string DestinationQualityStatusCode
        {
            get
            {
                return m_destinationQualityStatusCode;
            }
            set
            {
                m_destinationQualityStatusCode = value;
            }
        }

        /// <summary>
        /// The source and destination logistic unit keys are independent nullable values; null
        /// means no unit on that side.
        /// </summary>
        public int? SourceLogisticUnitIdentKey
        {
            get
            {
                return m_sourceLogisticUnitIdentKey;
            }
            set
            {
                m_sourceLogisticUnitIdentKey = value;
            }
        }

        public int? DestinationLogisticUnitIdentKey
        {
            get
            {
                return m_destinationLogisticUnitIdentKey;
            }
            set
            {
                m_destinationLogisticUnitIdentKey = value;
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

        public string Uom2 { get; set; }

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

        #region base document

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
        #endregion

        /// <summary>
        /// Warehouse codes are kept apart from SourceLocationCode and DestinationLocationCode; none
        /// of them is filled from another.
        /// </summary>
        public string SourceTordeniaWhsCode { get; set; }
        public string DestinationTordeniaWhsCode { get; set; }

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
        public string BoxCode { get; set; }
        /// <summary>
        /// Nullable, so "no compartment" is null rather than 0.
        /// </summary>
        public int? Compartment { get; set; }

        /// <summary>
        /// Nullable, unlike Quantity, so an absent second-unit quantity stays distinct from zero.
        /// </summary>
        public double? QuantityUom2 { get; set; }

        public int? MasterLUID { get; set; }

        public string Information1 { get; set; }

        /// <summary>
        /// Stored next to DestinationLogisticUnitIdentKey but not applied to it. Setting it true
        /// leaves the key unchanged, so the code consuming this object must act on it.
        /// </summary>
        public bool ClearDestinationLUID { get; set; }

        /// <summary>
        /// False unless a caller sets it; the class itself never reads it.
        /// </summary>
        public bool IsBeasReserved { get; set; }
    }
}
