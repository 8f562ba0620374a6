using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    /// <summary>
    /// A logistic unit (pallet, box) with its SSCC.
    /// </summary>
    [SboObjectType("TORDENIA_LUID")]
    [SboTableDefinition("TORDENIA_LUID")]
    [SboBusinessObject(typeof(TordeniaLogisticUnitIDProvider), true)]
    public class TordeniaLogisticUnitID : TordeniaDataInternalKey
    {
        private string m_sscc;
        private string m_logisticCarrierCode;
        private bool m_isGenerated;
        private string m_supplierLogisticUnitID;
        private bool m_isFullPallet;
        private TordeniaLogisticUnitSsccType m_ssccType;
        private int? m_shippingType;

        /// <summary>
        /// Gets or sets the SSCC of the unit.
        /// </summary>
        [SboColumnDefinition("SSCC", CanBeNull = false)]
        public string SSCC
        {
            get { return m_sscc; }
            set { m_sscc = value; }
        }

        /// <summary>
        /// Gets or sets the item code of the carrier (pallet) the unit is on.
        /// </summary>
        [SboColumnDefinition("LogisticCarrierCode", CanBeNull = true)]
        public string LogisticCarrierCode
        {
            get { return m_logisticCarrierCode; }
            set { m_logisticCarrierCode = value; }
        }

        /// <summary>
        /// Gets or sets whether the SSCC was generated rather than scanned.
        /// </summary>
        [SboColumnDefinition("IsGenerated", SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool IsGenerated
        {
            get { return m_isGenerated; }
            set { m_isGenerated = value; }
        }

        /// <summary>
        /// Gets or sets the supplier's own number of the unit.
        /// </summary>
        [SboColumnDefinition("SupplierLogisticUnitID", CanBeNull = true)]
        public string SupplierLogisticUnitID
        {
            get { return m_supplierLogisticUnitID; }
            set { m_supplierLogisticUnitID = value; }
        }

        /// <summary>
        /// Gets or sets whether the unit is a full pallet.
        /// </summary>
        [SboColumnDefinition("IsFullPallet", SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public bool IsFullPallet
        {
            get { return m_isFullPallet; }
            set { m_isFullPallet = value; }
        }

        /// <summary>
        /// Gets or sets whether the unit carries an SSCC.
        /// </summary>
        [SboColumnDefinition("SsccType", SboBOColumnConverterType = typeof(TordeniaLogisticUnitSsccTypeConvertor))]
        public TordeniaLogisticUnitSsccType SsccType
        {
            get { return m_ssccType; }
            set { m_ssccType = value; }
        }

        /// <summary>
        /// Gets or sets the shipping type (OSHP.TrnspCode); null when none is set.
        /// </summary>
        [SboColumnDefinition("ShippingType", CanBeNull = true)]
        public int? ShippingType
        {
            get { return m_shippingType; }
            set { m_shippingType = value; }
        }
    }
}
