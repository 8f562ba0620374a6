using System;

using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    /// <summary>
    /// Class representing not standard user table TordeniaTempAllowedItriKey.
    /// </summary>
    [SboObjectType("TORDENIA_TAIK")]
    [SboTableDefinition("TORDENIA_TAIK")]
    [SboBusinessObject(typeof(TordeniaTempAllowedItriKeyProvider), logHistoryAllowed: true)]
    public class TordeniaTempAllowedItriKey : TordeniaDataInternalKey
    {
        /// <summary>
        /// BaseType column field
        /// </summary>
        /// <remarks>BaseType can't be changed, after BO is newly created</remarks>
        [SboColumnDefinition("BaseType", CanBeUpdated = false, CanBeNull = false)]
        public string BaseType
        {
            // BaseType, BaseEntry and BaseLine are fixed after creation, so link the key to the
            // right base document and line before the first save.
            get { return m_baseType; }
            set { m_baseType = value; }
        }

        /// <summary>
        /// BaseEntry column field value
        /// </summary>
        /// <remarks>BaseEntry can't be changed, after BO is newly created</remarks>
        [SboColumnDefinition("BaseEntry", CanBeUpdated = false, CanBeNull = false)]
        public int BaseEntry
        {
            get { return m_baseEntry; }
            set { m_baseEntry = value; }
        }

        /// <summary>
        /// BaseLine column field
        /// </summary>
        /// <remarks>BaseLine can't be changed, after BO is newly created</remarks>
        [SboColumnDefinition("BaseLine", CanBeUpdated = false, CanBeNull = true)]
        public Int32? BaseLine
        {
            // BaseLine may be null, which lets a row refer to a whole base document and not to one
            // of its lines.
            get { return m_baseLine; }
            set { m_baseLine = value; }
        }

        /// <summary>
        /// ItemTransactionalInfoKey column field value
        /// </summary>
        [SboColumnDefinition("ItriKey")]
        public Int32? ItriKey
        {
            // ItriKey is the only field here that stays updatable and may be null, so the allowed
            // key can be set or cleared after the base reference is fixed.
            get { return m_itemTransactionalInfoKey; }
            set { m_itemTransactionalInfoKey = value; }
        }

        private string m_baseType;
        /// <summary>
        /// BaseEntry is a plain int, so an unset value is stored as 0 rather than null.
        /// </summary>
        private int m_baseEntry;
        private int? m_baseLine;
        private int? m_itemTransactionalInfoKey;
    }
}
