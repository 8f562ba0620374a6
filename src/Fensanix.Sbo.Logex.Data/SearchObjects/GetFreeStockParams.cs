/*
 * Bundles the filters, ordering and grouping options for a free-stock lookup in one mutable
 * object. The constructor sets detail-level grouping, FIFO ordering, default serial-number
 * ordering and an empty quality-status list. Every other member starts as null, false or its
 * enum's zero value, so an unset nullable means no value was given. DateToGetExpiredStockToUse is
 * internal, so callers outside this assembly supply DateToGetExpiredStock and the shelf-life
 * switches, and the date to use is kept beside them.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Fensanix.Foundation.Collections;
using Fensanix.Sbo.Logex.Data.DataObjects;
using Fensanix.Sbo.Logex.Data.SearchParams;

namespace Fensanix.Sbo.Logex.Data.SearchObjects
{
    public class GetFreeStockParams
    {
        /// <summary>
        /// Only these four members get non-default starting values; a caller that needs different
        /// ordering or grouping overwrites them after construction.
        /// </summary>
        public GetFreeStockParams()
        {
            m_groupingLevel = InventoryGroupingLevel.Detail;
            m_orderBy = FreeStockOrderBy.FIFO;
            m_serialNumberOrderBy = FreeStockSerialNumberOrderBy.Default;
            // Starts empty rather than null so callers can add codes directly, but the setter
            // below still accepts null, so readers cannot assume a list is present.
            m_qualityStatusCodes = new List<string>();
        }

        public string CardCode { get { return m_cardCode; } set { m_cardCode = value; } }

        public string BatchNumberForTotalTable { get { return m_batchNumberForTotalTable; } set { m_batchNumberForTotalTable = value; } }

        public int? ItemTransactionalInfoKey { get { return m_itemTransactionalInfoKey; } set { m_itemTransactionalInfoKey = value; } }

        public bool? GetExpiredStock { get { return m_getExpiredStock; } set { m_getExpiredStock = value; } }

        public DateTime? DateToGetExpiredStock { get { return m_dateToGetExpiredStock; } set { m_dateToGetExpiredStock = value; } }

        public bool? AddShelfLifeToDateToGetExpiredStock { get { return m_addShelfLifeToDateToGetExpiredStock; } set { m_addShelfLifeToDateToGetExpiredStock = value; } }

        /// <summary>
        /// Both the getter and the setter are internal, which keeps this value out of the public
        /// API. It is stored apart from DateToGetExpiredStock, so the date as given and the date to
        /// use can differ; both start null.
        /// </summary>
        internal DateTime? DateToGetExpiredStockToUse { get { return m_dateToGetExpiredStockToUse; } set { m_dateToGetExpiredStockToUse = value; } }

        public int? IgnoreDocLine { get { return m_ignoreDocLine; } set { m_ignoreDocLine = value; } }

        public int? IgnoreDocEntry { get { return m_ignoreDocEntry; } set { m_ignoreDocEntry = value; } }

        public string IgnoreDocType { get { return m_ignoreDocType; } set { m_ignoreDocType = value; } }

        /// <summary>
        /// Auto-property with no backing field, unlike its neighbours; it starts null and is stored
        /// independently of the other Ignore members.
        /// </summary>
        public string IgnoreCardCode { get; set; }

        public int? LogisticUnitIdentificationKey { get { return m_logUnitIdentKey; } set { m_logUnitIdentKey = value; } }

        /// <summary>
        /// Plain bool, so it defaults to false and cannot express an unset state, unlike the
        /// nullable LogisticUnitIdentificationKey above.
        /// </summary>
        public bool ForceSpecificLogisticUnitIdentificationKey { get { return m_forceSpecificLogUnitIdentKey; } set { m_forceSpecificLogUnitIdentKey = value; } }

        public DateTime? BestBeforeDate { get { return m_bestBeforeDate; } set { m_bestBeforeDate = value; } }

        public string BatchNumber { get { return m_batchNumber; } set { m_batchNumber = value; } }

        public IList<string> QualityStatusCodes { get { return m_qualityStatusCodes; } set { m_qualityStatusCodes = value; } }

        /// <summary>
        /// No default is assigned, so this list is null until a caller sets it, unlike
        /// QualityStatusCodes.
        /// </summary>
        public IList<string> LocationTypes { get; set; }

        public string ItemCode { get { return m_itemCode; } set { m_itemCode = value; } }
        
        public string TordeniaWarehouseCode { get { return m_tordeniaWarehouseCode; } set { m_tordeniaWarehouseCode = value; } }
        
        public InventoryGroupingLevel GroupingLevel { get { return m_groupingLevel; } set { m_groupingLevel = value; } }
        
        public bool? IsPickLocation { get { return m_isPickLocation; } set { m_isPickLocation = value; } }
        
        public string StorageLocationCode { get { return m_storageLocationCode; } set { m_storageLocationCode = value; } }

        public FreeStockOrderBy OrderBy { get { return m_orderBy; } set { m_orderBy = value; } }

        public string OrderByCustomCode { get; set; }

        public string CustomOrderBy { get; set; }

        public FreeStockSerialNumberOrderBy SerialNumberOrderBy { get { return m_serialNumberOrderBy; } set { m_serialNumberOrderBy = value; } }

        public bool OnlyFromBinLocation { get { return m_onlyFromBinLocation; } set { m_onlyFromBinLocation = value; } }

        /// <summary>
        /// Keyed by string with nullable int values; it starts null, so readers must handle a
        /// missing dictionary as well as null entries.
        /// </summary>
        public TordeniaDictionary<string, int?> ListOfShelfLifes { get { return m_listOfShelfLifes; } set { m_listOfShelfLifes = value; } }

        public bool ExcludeLostAndFound { get; set; }

        public bool ExcludeDisallowedLocations { get; set; }

        public TordeniaDictionary<string, Collection<BatchAttributeSelectionInfo>> ListOfBatchAttributes { get; set; }

        public string CountryCode { get { return m_countryCode; } set { m_countryCode = value; } }

        public int? ShelfLifeOverride { get { return m_shelfLifeOverride; } set { m_shelfLifeOverride = value; } }

        public bool PrioritizeByPickLocations { get; set; }

        /// <summary>
        /// Starts null; when set, it holds the four processing values whose column names are listed
        /// in GetFreeStockConstantColumns.ColumnNames.
        /// </summary>
        public GetFreeStockConstantColumns ConstantColumns { get; set; }

        private string m_cardCode;
        private string m_itemCode;
        private IList<string> m_qualityStatusCodes;
        private string m_batchNumber;
        private DateTime? m_bestBeforeDate;
        private int? m_logUnitIdentKey;
        private bool m_forceSpecificLogUnitIdentKey;
        private string m_ignoreDocType;
        private int? m_ignoreDocEntry;
        private int? m_ignoreDocLine;
        private bool? m_getExpiredStock;
        private DateTime? m_dateToGetExpiredStock;
        private bool? m_addShelfLifeToDateToGetExpiredStock;
        private string m_tordeniaWarehouseCode;
        private InventoryGroupingLevel m_groupingLevel;
        private bool? m_isPickLocation;
        private DateTime? m_dateToGetExpiredStockToUse;
        private string m_storageLocationCode;
        private FreeStockOrderBy m_orderBy;
        private FreeStockSerialNumberOrderBy m_serialNumberOrderBy;
        private string m_batchNumberForTotalTable;
        private int? m_itemTransactionalInfoKey;
        private bool m_onlyFromBinLocation;
        private TordeniaDictionary<string, int?> m_listOfShelfLifes;
        private string m_countryCode;
        private int? m_shelfLifeOverride;
    }
}
