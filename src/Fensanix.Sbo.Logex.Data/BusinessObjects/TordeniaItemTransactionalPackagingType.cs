/*
 * Holds one packaging type code and quantity linked to an item transactional info record in the
 * TORDENIA_ITPT table, and turns them into an ItemTransactionalPackagingTypeInfo data object for
 * callers that also know the item code.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    /// <summary>
    /// Business object representing a packaging type
    /// </summary>
    [SboBusinessObject(typeof(TordeniaItemTransactionalPackagingTypeProvider), logHistoryAllowed: true, TordeniaBoStyleVersion = 2)]
    [SboObjectType("TORDENIA_ITPT")]
    [SboTableDefinition("TORDENIA_ITPT")]
    public class TordeniaItemTransactionalPackagingType: TordeniaDataInternalKey
    {
        /// <summary>
        /// Itri internal key
        /// </summary>
        private int m_itemTransactionalInfoKey;
        /// <summary>
        /// Stored in the ItriKey column, required and not updatable; as a plain int it is 0 until
        /// set.
        /// </summary>
        [SboColumnDefinition("ItriKey", CanBeUpdated = false, CanBeNull = false)]
        public int ItemTransactionalInfoKey
        {
            get { return m_itemTransactionalInfoKey; }
            set { m_itemTransactionalInfoKey = value; }
        }

        /// <summary>
        /// Packaging type code
        /// </summary>
        private string m_packagingTypeCode;
        [SboColumnDefinition("PackagingTypeCode", CanBeNull = false)]
        public string PackagingTypeCode
        {
            get { return m_packagingTypeCode; }
            set { m_packagingTypeCode = value; }
        }

        /// <summary>
        /// Packaging type quantity
        /// </summary>
        private double m_quantity;
        [SboColumnDefinition("Quantity", CanBeNull = false)]
        public double Quantity
        {
            get { return m_quantity; }
            set { m_quantity = value; }
        }

        /// <summary>
        /// Creates the ItemTransactionalPackagingTypeInfo information.
        /// </summary>
        /// <param name="itemCode">Item code.</param>
        public ItemTransactionalPackagingTypeInfo GetItemTransactionalPackagingTypeInfo(string itemCode)
        {
            // A new object is built on each call, so changes to the returned info do not reach
            // this row. The item code is not a column here, so the caller supplies it and it is
            // copied as given, null included; the other three values come from this row, so key
            // 12, code BOX and quantity 4 give an info with those same three values.
            return new ItemTransactionalPackagingTypeInfo()
            {
                ItemCode = itemCode,
                ItriKey = ItemTransactionalInfoKey,
                PackagingTypeCode = PackagingTypeCode,
                Quantity = Quantity,
            };
        }
    }
}
