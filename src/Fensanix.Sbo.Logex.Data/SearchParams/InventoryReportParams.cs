/*
 * Collects the filter, range and grouping choices for an inventory report in one mutable object.
 * Most filters are From/To pairs or single codes, and a null member means that filter was not
 * given. The constructor leaves nearly everything null or false, but it turns on
 * IncludePurchaseDeliveryData and UseViewForDetailQuery, the only members that start true.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Fensanix.Foundation.Collections;
using Fensanix.Sbo.Logex.Data.DataObjects;

namespace Fensanix.Sbo.Logex.Data.SearchParams
{
    public class InventoryReportParams
    {
        /// <summary>
        /// m_locationTo and m_supplier are not listed here, but as reference fields they still
        /// start null. m_groupBy is not set either, so GroupBy starts at its enum type's zero
        /// value.
        /// </summary>
        public InventoryReportParams()
        {
            m_itemCodeFrom = null;
            m_itemCodeTo = null;
            m_itemGroups = null;
            m_barCode = null;
            m_locationFrom = null;
            m_sboWarehouses = null;
            m_batchNumberFrom = null;
            m_batchNumberTo = null;
            m_sscc = null;
            m_luid = null;
            m_supplierPalletNumber = null;
            m_qualityStatus = null;
            m_itemTransactionalInfoKey = null;
            m_masterLuid = null;
            m_masterSSCC = null;
            m_addIsColumnNull = false;
            m_listOfBatchAttributes = null;

            IncludePurchaseDeliveryData = true;
            UseViewForDetailQuery = true;
        }

        /// <summary>
        /// Starts null; it maps a string key to a collection of BatchAttributeSelectionInfo
        /// entries, so a single key can carry several selections.
        /// </summary>
        public TordeniaDictionary<string, Collection<BatchAttributeSelectionInfo>> ListOfBatchAttributes { get { return m_listOfBatchAttributes; } set { m_listOfBatchAttributes = value; } }
        public string ItemCodeFrom { get { return m_itemCodeFrom; } set { m_itemCodeFrom = value; } }
        public string ItemCodeTo { get { return m_itemCodeTo; } set { m_itemCodeTo = value; } }
        public IList<int> ItemGroups { get { return m_itemGroups; } set { m_itemGroups = value; } }
        public string BarCode { get { return m_barCode; } set { m_barCode = value; } }
        /// <summary>
        /// The From and To bounds are separate properties, with no check that both are set or that
        /// From sorts before To.
        /// </summary>
        public string StorageLocationFrom { get { return m_locationFrom; } set { m_locationFrom = value; } }
        public string StorageLocationTo { get { return m_locationTo; } set { m_locationTo = value; } }
        public IList<string> SboWarehouses { get { return m_sboWarehouses; } set { m_sboWarehouses = value; } }
        public string BatchNumberFrom { get { return m_batchNumberFrom; } set { m_batchNumberFrom = value; } }
        public string BatchNumberTo { get { return m_batchNumberTo; } set { m_batchNumberTo = value; } }
        /// <summary>
        /// Nullable dates with no backing fields; they start null and can be set independently of
        /// each other.
        /// </summary>
        public DateTime? BestBeforeDateFrom { get; set; }
        public DateTime? BestBeforeDateTo { get; set; }
        public string SSCC { get { return m_sscc; } set { m_sscc = value; } }
        /// <summary>
        /// LUID, ItemTransactionalInfoKey, MasterLUID and MasterSSCC are typed as strings here.
        /// GetFreeStockParams holds LogisticUnitIdentificationKey and ItemTransactionalInfoKey as
        /// nullable ints, so values passed between the two need conversion.
        /// </summary>
        public string LUID { get { return m_luid; } set { m_luid = value; } }
        public string Supplier { get { return m_supplier; } set { m_supplier = value; } }
        public string SupplierPalletNumber { get { return m_supplierPalletNumber; } set { m_supplierPalletNumber = value; } }
        public string QualityStatus { get { return m_qualityStatus; } set { m_qualityStatus = value; } }
        public bool UseViewForDetailQuery { get; set; }
        public InventoryReportGroupByParameter GroupBy { get { return m_groupBy; } set { m_groupBy = value; } }
        /// <summary>
        /// Plain bool defaulting to false, so unlike the nullable filters it has no unset state.
        /// </summary>
        public bool AddIsColumnNull { get { return m_addIsColumnNull; } set { m_addIsColumnNull = value; } }
        public string ItemTransactionalInfoKey { get { return m_itemTransactionalInfoKey; } set { m_itemTransactionalInfoKey = value; } }
        public string MasterLUID { get { return m_masterLuid; } set { m_masterLuid = value; } }
        public string MasterSSCC { get { return m_masterSSCC; } set { m_masterSSCC = value; } }
        public bool IncludePurchaseDeliveryData { get; set; }

        private string m_itemCodeFrom;
        private string m_itemCodeTo;
        private IList<int> m_itemGroups;
        private string m_barCode;
        private string m_locationFrom;
        private string m_locationTo;
        private IList<string> m_sboWarehouses;
        private string m_batchNumberFrom;
        private string m_batchNumberTo;
        private string m_sscc;
        private string m_luid;
        private string m_supplierPalletNumber;
        private string m_supplier;
        private string m_qualityStatus;
        private InventoryReportGroupByParameter m_groupBy;
        private bool m_addIsColumnNull;
        private string m_itemTransactionalInfoKey;
        private string m_masterLuid;
        private string m_masterSSCC;
        private TordeniaDictionary<string, Collection<BatchAttributeSelectionInfo>> m_listOfBatchAttributes;
    }
}
