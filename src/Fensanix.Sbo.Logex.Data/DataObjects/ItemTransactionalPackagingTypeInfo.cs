/*
 * Holds a packaging type code and quantity for an item transactional record, and converts
 * implicitly from the class of the same name in the Shared.DataObjects namespace.
 */
using System;

namespace Fensanix.Sbo.Logex.Data.DataObjects
{
    [Serializable]
    public class ItemTransactionalPackagingTypeInfo
    {
        /// <summary>
        /// Backing fields for the four properties below, which read and write them directly with no
        /// checks.
        /// </summary>
        private String m_itemCode;
        private String m_packagingTypeCode;
        private Double m_quantity;
        private Int32? m_itriKey;

        public String ItemCode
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
        public String PackagingTypeCode
        {
            get
            {
                return m_packagingTypeCode;
            }
            set
            {
                m_packagingTypeCode = value;
            }
        }
        public Double Quantity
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

        public Int32? ItriKey
        {
            get
            {
                return m_itriKey;
            }
            set
            {
                m_itriKey = value;
            }
        }

        /// <summary>
        /// Builds a new instance copying ItemCode, ItriKey, PackagingTypeCode and Quantity, so
        /// later changes to the result do not touch the source; null in gives null out. Being
        /// implicit, it runs on plain assignment, and a property added to both classes must be
        /// copied here too or it is dropped.
        /// </summary>
        public static implicit operator ItemTransactionalPackagingTypeInfo(Fensanix.Sbo.Logex.Shared.DataObjects.ItemTransactionalPackagingTypeInfo itemTransactionalPackagingTypeInfo)
        {
            if (itemTransactionalPackagingTypeInfo != null)
            {
                return new ItemTransactionalPackagingTypeInfo
                       {
                           ItemCode = itemTransactionalPackagingTypeInfo.ItemCode,
                           ItriKey = itemTransactionalPackagingTypeInfo.ItriKey,
                           PackagingTypeCode = itemTransactionalPackagingTypeInfo.PackagingTypeCode,
                           Quantity = itemTransactionalPackagingTypeInfo.Quantity
                       };
            }
            return null;
        }
    }
}
