/*
 * Holds settings for one warehouse as plain mutable values: SboWarehouseCode beside
 * TordeniaWarehouseCode, a name, several storage location codes and two flags. No member has
 * logic, so every string starts as null and both flags as false until a caller sets them.
 */
namespace Fensanix.Sbo.Logex.Data.DataObjects
{
    public class TordeniaOseWarehouseInfo
    {
        #region Private Data Members

        private string m_tordeniaWarehouseCode;

        private string m_storageLocationCodeLogisticCarriers;

        private string m_sboWarehouseCode;

        #endregion

        #region Public Properties

        public string StorageLocationCodeReturnableItem { get; set; }

        public bool IsManagedByFensanix { get; set; }

        public string StorageLocationCodeLostAndFound { get; set; }

        /// <summary>
        /// Nothing here links this code to TordeniaWarehouseCode; whoever fills the object must set
        /// both consistently.
        /// </summary>
        public string SboWarehouseCode {
            get { return m_sboWarehouseCode; }
            set { m_sboWarehouseCode = value; }
        }

        public string StorageLocationCodeLogisticCarriers {
            get { return m_storageLocationCodeLogisticCarriers; }
            set { m_storageLocationCodeLogisticCarriers = value; }
        }

        public string TordeniaWarehouseCode {
            get { return m_tordeniaWarehouseCode; }
            set { m_tordeniaWarehouseCode = value; }
        }

        public string WarehouseName { get; set; }

        public bool UseLocationSuggestions { get; set; }

        #endregion
    }
}
