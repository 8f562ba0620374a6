/*
 * Adds to DocumentLineInfo the inputs for checking or proposing stock on a document line:
 * warehouse, business partner, country, due date, shelf life settings, batch attribute filters, a
 * document line to ignore and the free stock and serial number ordering. Every property except
 * QuantityOnProposal is a plain wrapper over a private field, and QuantityOnProposal is
 * auto-implemented, so setting any value runs no check and no side effect. No constructor is
 * declared, so every member starts at its type default.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Fensanix.Sbo.Logex.Data.SearchParams;
using Fensanix.Foundation.Collections;

namespace Fensanix.Sbo.Logex.Data.DataObjects
{
    [Serializable]
    public class CheckProposalInfo : DocumentLineInfo
    {
        /// <summary>
        /// Stays null until set, like every reference-typed field here, so readers must check for
        /// null or callers must assign first.
        /// </summary>
        private IList<String> m_qualityStatusesThatCanBeShipped;
        private string m_tordeniaWarehouseCode;
        private string m_cardCode;
        private string m_countryCode;
        private int? m_shelfLifeOverride;
        /// <summary>
        /// A plain DateTime, so an unset due date reads as DateTime.MinValue rather than null,
        /// unlike the int? fields around it.
        /// </summary>
        private DateTime m_docDueDate;
        private int? m_LUID;
        private bool m_notExpiredStock;
        /// <summary>
        /// This and m_listOfShelfLifes have the same key and value types but are separate fields,
        /// so filling one leaves the other null.
        /// </summary>
        private TordeniaDictionary<string, int?> m_listOfShelfLife;
        private FreeStockOrderBy m_orderBy;
        private FreeStockSerialNumberOrderBy m_serialNumberOrderBy;
        /// <summary>
        /// Null means no value was given; the ignore entry, line and type are stored independently
        /// with no check that they are set together.
        /// </summary>
        private int? m_ignoreDocEntry;
        private int? m_ignoreDocLine;
        private string m_ignoreDocType;
        private int? m_docEntry;
        /// <summary>
        /// Maps a string key to range selections; nothing here keeps it in step with the three
        /// numbered code/value pairs below, so both can be filled at once.
        /// </summary>
        private TordeniaDictionary<String, Collection<BatchAttributeSelectionInfo>> m_listOfBatchAttributes;
        private string m_batchAttributeCode1;
        private string m_batchAttributeCode2;
        private string m_batchAttributeCode3;
        private string m_batchAttributeValue1;
        private string m_batchAttributeValue2;
        private string m_batchAttributeValue3;
        private int m_docNum;
        private string m_supplierPalletNumber;
        /// <summary>
        /// int? and System.Nullable&lt;int&gt; are the same type, so this matches listOfShelfLife
        /// in shape but is stored on its own.
        /// </summary>
        private TordeniaDictionary<string, System.Nullable<int>> m_listOfShelfLifes;
        private string m_objectType;
        private int m_visOrder;
        private string m_fullStockStatus;

        public IList<String> QualityStatusesThatCanBeShipped { get { return m_qualityStatusesThatCanBeShipped; } set { m_qualityStatusesThatCanBeShipped = value; } }
        public string TordeniaWarehouseCode { get { return m_tordeniaWarehouseCode; } set { m_tordeniaWarehouseCode = value; } }
        public string CardCode { get { return m_cardCode; } set { m_cardCode = value; } }
        public string CountryCode { get { return m_countryCode; } set { m_countryCode = value; } }
        public int? ShelfLifeOverride { get { return m_shelfLifeOverride; } set { m_shelfLifeOverride = value; } }
        public DateTime DocDueDate { get { return m_docDueDate; } set { m_docDueDate = value; } }
        public int? LUID { get { return m_LUID; } set { m_LUID = value; } }
        public bool NotExpiredStock { get { return m_notExpiredStock; } set { m_notExpiredStock = value; } }
        public int? DocEntry { get { return m_docEntry; } set { m_docEntry = value; } }
        public TordeniaDictionary<string, int?> listOfShelfLife { get { return m_listOfShelfLife; } set { m_listOfShelfLife = value; } }
        public FreeStockOrderBy OrderBy { get { return m_orderBy; } set { m_orderBy = value; } }
        public FreeStockSerialNumberOrderBy SerialNumberOrderBy { get { return m_serialNumberOrderBy; } set { m_serialNumberOrderBy = value; } }
        public int? IgnoreDocEntry { get { return m_ignoreDocEntry; } set { m_ignoreDocEntry = value; } }
        public int? IgnoreDocLine { get { return m_ignoreDocLine; } set { m_ignoreDocLine = value; } }
        public string IgnoreDocType { get { return m_ignoreDocType; } set { m_ignoreDocType = value; } }
        public TordeniaDictionary<string, Collection<BatchAttributeSelectionInfo>> ListOfBatchAttributes { get { return m_listOfBatchAttributes; } set { m_listOfBatchAttributes = value; } }
        public string BatchAttributeCode1 { get { return m_batchAttributeCode1; } set { m_batchAttributeCode1 = value; } }
        public string BatchAttributeCode2 { get { return m_batchAttributeCode2; } set { m_batchAttributeCode2 = value; } }
        public string BatchAttributeCode3 { get { return m_batchAttributeCode3; } set { m_batchAttributeCode3 = value; } }
        public string BatchAttributeValue1 { get { return m_batchAttributeValue1; } set { m_batchAttributeValue1 = value; } }
        public string BatchAttributeValue2 { get { return m_batchAttributeValue2; } set { m_batchAttributeValue2 = value; } }
        public string BatchAttributeValue3 { get { return m_batchAttributeValue3; } set { m_batchAttributeValue3 = value; } }
        public int DocNum { get { return m_docNum; } set { m_docNum = value; } }
        public string SupplierPalletNumber { get { return m_supplierPalletNumber; } set { m_supplierPalletNumber = value; } }
        public TordeniaDictionary<string, System.Nullable<int>> ListOfShelfLifes { get { return m_listOfShelfLifes; } set { m_listOfShelfLifes = value; } }
        public string ObjectType { get { return m_objectType; } set { m_objectType = value; } }
        public int VisOrder { get { return m_visOrder; } set { m_visOrder = value; } }
        /// <summary>
        /// Auto-implemented with no backing field of its own; it starts at 0.
        /// </summary>
        public double QuantityOnProposal { get; set; }
        public string FullStockStatus { get { return m_fullStockStatus; } set { m_fullStockStatus = value; } }
    }
}
