/*
 * Passes codes to a form that is about to open through static one-shot slots: a caller sets a
 * code, and the first read returns it and clears the slot, so later reads return null until it is
 * set again.
 */
namespace Fensanix.Sbo.Logex.Gui
{
    public static class TordeniaFormOpeningParameters
    {
        private static string m_InventoryReport_StorageLocationCode;
        public static string InventoryReport_StorageLocationCode
        {
            get
            {
                string result = null;
                // An empty string counts as unset: the read returns null and leaves the empty
                // value stored.
                if (!string.IsNullOrEmpty(m_InventoryReport_StorageLocationCode))
                {
                    result = m_InventoryReport_StorageLocationCode;
                    // Clearing on read keeps an old code from being applied to the next form that
                    // opens.
                    m_InventoryReport_StorageLocationCode = null;
                }
                return result;
            }
            set
            {
                m_InventoryReport_StorageLocationCode = value;
            }
        }

        private static string m_InventoryReport_WarehouseCode;
        public static string InventoryReport_WarehouseCode
        {
            get
            {
                string result = null;
                // Same one-shot rule as the storage location code.
                if (!string.IsNullOrEmpty(m_InventoryReport_WarehouseCode))
                {
                    result = m_InventoryReport_WarehouseCode;
                    m_InventoryReport_WarehouseCode = null;
                }
                return result;
            }
            set
            {
                m_InventoryReport_WarehouseCode = value;
            }
        }
    }
}
