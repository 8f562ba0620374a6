/*
 * Holds one batch attribute value for an item transactional record in table TORDENIA_ITBA,
 * registered with its provider and with history logging allowed. Each row pairs a batch attribute
 * code with a value string and a ValueConvertor string, and all four columns are declared
 * not-null.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    /// <summary>
    ///     TORDENIA_ITBA
    ///     Item transactional batch attribute
    /// </summary>
    [SboObjectType("TORDENIA_ITBA")]
    [SboTableDefinition("TORDENIA_ITBA")]
    [SboBusinessObject(typeof(TordeniaItemTransactionalBatchAttributeProvider), logHistoryAllowed: true, TordeniaBoStyleVersion = 2)]
    public class TordeniaItemTransactionalBatchAttribute : TordeniaDataInternalKey
    {
        #region Fields
        /// <summary>
        /// The key and ValueConvertor are declared CanBeUpdated = false, unlike the attribute code
        /// and value, which carry no such restriction.
        /// </summary>
        private int m_itemTransactionalInfoKey;
        private string m_batchAttributeCode;
        private string m_attributeValue;
        private string m_valueConvertor;
        #endregion


        #region Public Properties
        /// <summary>
        /// The property name differs from its column name ItriKey. It is a plain int, so an unset
        /// key reads as 0.
        /// </summary>
        [SboColumnDefinition("ItriKey", CanBeUpdated = false, CanBeNull = false)]
        public int ItemTransactionalInfoKey
        {
            get { return m_itemTransactionalInfoKey; }
            set { m_itemTransactionalInfoKey = value; }
        }

        [SboColumnDefinition("BatchAttributeCode", CanBeNull = false)]
        public string BatchAttributeCode
        {
            get { return m_batchAttributeCode; }
            set { m_batchAttributeCode = value; }
        }

        [SboColumnDefinition("AttributeValue", CanBeNull = false)]
        public string AttributeValue
        {
            get { return m_attributeValue; }
            set { m_attributeValue = value; }
        }

        [SboColumnDefinition("ValueConvertor", CanBeNull = false, CanBeUpdated = false)]
        public string ValueConvertor
        {
            get { return m_valueConvertor; }
            set { m_valueConvertor = value; }
        }
        #endregion
    }
}
