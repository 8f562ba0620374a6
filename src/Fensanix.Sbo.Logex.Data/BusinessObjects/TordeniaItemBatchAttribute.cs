/*
 * Declares the business object with object type TORDENIA_IBAT, served by
 * TordeniaItemBatchAttributeProvider, that links an item to a batch attribute. It inherits its key
 * from TordeniaDataInternalKey and adds the item code and the batch attribute code. It also stores
 * a value entry option and a flag saying whether the attribute is linked to the batch.
 */
using System;
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    [SboObjectType("TORDENIA_IBAT")]
    [SboTableDefinition("TORDENIA_IBAT")]
    [SboBusinessObject(typeof(TordeniaItemBatchAttributeProvider), true, TordeniaBoStyleVersion = 2)]
    public class TordeniaItemBatchAttribute : TordeniaDataInternalKey
    {
        private String m_itemCode;
        private String m_batchAttributeCode;
        private TordeniaValueEntryOption m_valueEntryOption;
        private Boolean m_isLinkedToBatch;

        /// <summary>
        /// ItemCode may not be null and may not be changed once stored, so moving an attribute to
        /// another item takes a new row rather than an update of this one.
        /// </summary>
        [SboColumnDefinition("ItemCode", CanBeUpdated = false, CanBeNull = false)]
        public String ItemCode
        {
            get { return m_itemCode; }
            set { m_itemCode = value; }
        }

        /// <summary>
        /// Must be non-null but, unlike ItemCode, may be updated, so an existing row can be pointed
        /// at another attribute code.
        /// </summary>
        [SboColumnDefinition("BatchAttributeCode", CanBeNull = false)]
        public String BatchAttributeCode
        {
            get { return m_batchAttributeCode; }
            set { m_batchAttributeCode = value; }
        }

        /// <summary>
        /// Stored through TordeniaValueEntryOptionConvertor, so the column holds the converter's text
        /// form and not the enum's numeric value.
        /// </summary>
        [SboColumnDefinition("ValueEntryOption", SboBOColumnConverterType = typeof(TordeniaValueEntryOptionConvertor))]
        public TordeniaValueEntryOption ValueEntryOption
        {
            get { return m_valueEntryOption; }
            set { m_valueEntryOption = value; }
        }

        /// <summary>
        /// SboBooleanConvertor maps the bool to and from its stored column form; the property
        /// itself is a plain bool that is false until set.
        /// </summary>
        [SboColumnDefinition("IsLinkedToBatch", SboBOColumnConverterType = typeof(SboBooleanConvertor))]
        public Boolean IsLinkedToBatch
        {
            get { return m_isLinkedToBatch; }
            set { m_isLinkedToBatch = value; }
        }
    }
}
