/*
 * Adds the InternalKey column, marked as an auto-increment, non-null primary key, which derived
 * line types inherit; only derived types and this assembly can set it.
 */
using System;

using Fensanix.Foundation.Data.Sbo.Attributes;

namespace Fensanix.Foundation.Data.Sbo.BusinessObjects
{
    [Serializable]
    public class TordeniaBusinessObjectLine : SboBusinessObject
    {
        private int? m_internalKey;

        [SboColumnDefinition("InternalKey", IsAutoIncrement = true, IsPrimaryKey = true, CanBeNull = false)]
        public int? InternalKey
        {
            get { return m_internalKey; }
            protected internal set { m_internalKey = value; }
        }
    }
}
