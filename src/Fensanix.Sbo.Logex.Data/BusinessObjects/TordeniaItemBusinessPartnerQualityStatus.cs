using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    /// <summary>
    /// Define the default quality status assigned to businesspartner/item pairs, when acceptance is made.
    /// </summary>
    [SboObjectType("TORDENIA_IBPQ")]
    [SboTableDefinition("TORDENIA_IBPQ")]
    [SboBusinessObject(typeof(TordeniaItemBusinessPartnerQualityStatusProvider), true, TordeniaBoStyleVersion = 2)]
    public class TordeniaItemBusinessPartnerQualityStatus : TordeniaDataInternalKey
    {
        /// <summary>
        /// Default quality status for an item, and optionally a business partner, applied when
        /// acceptance is made. CardCode can be null while ItemCode cannot.
        /// </summary>
        private string m_itemCode;
        private string m_cardCode;

        /// <summary>
        /// Quality status to be applied
        /// </summary>
        [SboColumnDefinition("QualityStatusCode", CanBeNull = false)]
        public string QualityStatusCode { get; set; }

        /// <summary>
        /// Business partner code this setting applies to.
        /// </summary>
        [SboColumnDefinition("CardCode", CanBeNull = true)]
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

        [SboColumnDefinition("ItemCode", CanBeNull = false)]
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
    }
}
