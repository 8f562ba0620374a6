/*
 * Serializable data objects for receiving a logistic unit into stock. The outer class carries
 * unit-level data (unit id, master id, SSCC, supplier pallet number, location and reason settings)
 * and a collection of item records. Each item record carries quantities, batch numbers, a purchase
 * document reference, packaging types and reasons. Both classes have an implicit conversion from
 * the same-named types in the Shared.DataObjects namespace. These conversions copy scalars
 * directly, send collections, dictionaries and document references through Mapper helpers, and
 * cast reason objects explicitly. The unit conversion hands its item list to a Mapper helper, and
 * both conversions turn a null source into null.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Fensanix.Foundation;
using Fensanix.Foundation.Data;
using Fensanix.Foundation.Data.Sbo.DataObjects;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.SlimScreen.Interfaces.Definitions.DataObjects;
using Fensanix.Sbo.Logex.Shared.DataObjects;
using DocumentRef = Fensanix.Foundation.Data.Sbo.DataObjects.DocumentRef;
using PackagingTypeInfo = Fensanix.Foundation.SlimScreen.Interfaces.Definitions.DataObjects.PackagingTypeInfo;

namespace Fensanix.Sbo.Logex.Data.DataObjects
{
    /// <summary>
    /// One line of goods on a received logistic unit; instances are held in
    /// LogisticUnitGoodsReceipt.ItemsOnLogisticUnit.
    /// </summary>
    [Serializable]
    public class LogisticUnitItemGoodReceipt
    {
        private string m_itemCode;

        private DateTime? m_bestBeforeDate;
        private string m_batchNumber1;
        private string m_batchNumber2;
        private double m_quantity;
        private DocumentRef m_purchaseDocRef;
        private bool m_isLogisticCarrierForLogisticUnit;
        private bool m_isLogisticCarrier;
        private double? m_quantityUom2;
        private string m_uom2;
        /// <summary>
        /// Starts at 1 rather than the default 0, so an item built without setting QuantityPerUom
        /// still has a non-zero factor. The conversion below always overwrites it with the source
        /// value.
        /// </summary>
        private double m_quantityPerUom = 1;
        private ReasonInfo m_reasonInfo;
        private string m_usage;

        private string m_overrideLocationCode;

        /// <summary>
        /// Backing field for a lazily created collection; see the ListOfPackagingTypes getter.
        /// </summary>
        private Collection<ItemTransactionalPackagingTypeInfo> m_listOfPackagingTypes;

	    /// <summary>
	    /// Unlike the two collections around it, this dictionary is never created on read, so
	    /// ListOfReasonsByZoneType can return null.
	    /// </summary>
	    private TordeniaDictionary<string, ReasonInfo> m_listOfReasonsByZoneType;
        private Collection<ItemTransactionalBatchAttributeInfo> m_listOfBatchAttributes;

        /// <summary>
        /// Has no lazy initialisation, so it stays null until assigned.
        /// </summary>
        public Collection<string> ListOfSerialNumbers { get; set; }

        public bool AutoSelectPO { get; set; }

        public Collection<PackagingTypeInfo> FullListOfPackagingTypes { get; set; }

        public ReasonInfo ReasonInfo
        {
            get { return m_reasonInfo; }
            set { m_reasonInfo = value; }
        }

        public double? UnitPrice { get; set; }

        public bool IsLogisticCarrierForLogisticUnit
        {
            get { return m_isLogisticCarrierForLogisticUnit; }
            set { m_isLogisticCarrierForLogisticUnit = value; }
        }

        public bool IsLogisticCarrier
        {
            get { return m_isLogisticCarrier; }
            set { m_isLogisticCarrier = value; }
        }

        public string ItemCode
        {
            get { return m_itemCode; }
            set { m_itemCode = value; }
        }
        public DateTime? BestBeforeDate
        {
            get { return m_bestBeforeDate; }
            set { m_bestBeforeDate = value; }
        }
        public string BatchNumber1
        {
            get { return m_batchNumber1; }
            set { m_batchNumber1 = value; }
        }
        public string BatchNumber2
        {
            get { return m_batchNumber2; }
            set { m_batchNumber2 = value; }
        }
        public double Quantity
        {
            get { return m_quantity; }
            set { m_quantity = value; }
        }
        public DocumentRef PurchaseDocRef
        {
            get { return m_purchaseDocRef; }
            set { m_purchaseDocRef = value; }
        }

        public int? PurchaseDocumentLineNum { get; set; }

        public double? QuantityUom2
        {
            get { return m_quantityUom2; }
            set { m_quantityUom2 = value; }
        }

        public List<double> QuantitiesForUom2 { get; set; }

        public string Uom2
        {
            get { return m_uom2; }
            set { m_uom2 = value; }
        }

        public Collection<ItemTransactionalPackagingTypeInfo> ListOfPackagingTypes
        {
            // The first read creates an empty collection, so callers can add entries without a
            // null check. Assigning null only resets the field; the next read creates a fresh
            // empty collection. This also covers a null result from Mapper during conversion.
            get { return m_listOfPackagingTypes ?? (m_listOfPackagingTypes = new Collection<ItemTransactionalPackagingTypeInfo>()); }
            set { m_listOfPackagingTypes = value; }
        }

        public Collection<ItemTransactionalBatchAttributeInfo> ListOfBatchAttributes
        {
            // Same lazy pattern as ListOfPackagingTypes: the getter never returns null.
            get { return m_listOfBatchAttributes ?? (m_listOfBatchAttributes = new Collection<ItemTransactionalBatchAttributeInfo>()); }
            set { m_listOfBatchAttributes = value; }
        }

        public double QuantityPerUom
        {
            get { return m_quantityPerUom; }
            set { m_quantityPerUom = value; }
        }

        public string OverrideLocationCode
        {
            get { return m_overrideLocationCode; }
            set { m_overrideLocationCode = value; }
        }

        public TordeniaDictionary<string, ReasonInfo> ListOfReasonsByZoneType
        {
            // Returns the field as stored, which is null unless it was set, for example by the
            // conversion below.
            get { return m_listOfReasonsByZoneType; }
            set { m_listOfReasonsByZoneType = value; }
        }

        public string Usage
        {
            get { return m_usage; }
            set { m_usage = value; }
        }

        public string BeasItemVersion { get; set; }

        /// <summary>
        /// Being implicit, this runs whenever a shared-namespace item is assigned or passed where
        /// this type is expected, with no cast in the calling code.
        /// </summary>
        public static implicit operator LogisticUnitItemGoodReceipt(Fensanix.Sbo.Logex.Shared.DataObjects.LogisticUnitItemGoodReceipt logisticUnitItemGoodReceipt)
        {
            if (logisticUnitItemGoodReceipt != null)
            {
                // Packaging types, batch attributes, reasons by zone type and the purchase
                // document reference go through Mapper helpers because their element types differ
                // between the two namespaces. Serial numbers and QuantitiesForUom2 are assigned
                // directly. The ReasonInfo cast depends on a conversion existing between the two
                // ReasonInfo types.
                return new LogisticUnitItemGoodReceipt
                           {
                               AutoSelectPO = logisticUnitItemGoodReceipt.AutoSelectPO,
                               BatchNumber1 = logisticUnitItemGoodReceipt.BatchNumber1,
                               BatchNumber2 = logisticUnitItemGoodReceipt.BatchNumber2,
                               BeasItemVersion = logisticUnitItemGoodReceipt.BeasItemVersion,
                               BestBeforeDate = logisticUnitItemGoodReceipt.BestBeforeDate,
                               FullListOfPackagingTypes = Mapper.LocalCollectionOfPackagingTypeInfos(logisticUnitItemGoodReceipt.FullListOfPackagingTypes),
                               IsLogisticCarrier = logisticUnitItemGoodReceipt.IsLogisticCarrier,
                               IsLogisticCarrierForLogisticUnit = logisticUnitItemGoodReceipt.IsLogisticCarrierForLogisticUnit,
                               ItemCode = logisticUnitItemGoodReceipt.ItemCode,
                               ListOfBatchAttributes = Mapper.LocalCollectionOfItemTransactionalBatchAttributeInfos(logisticUnitItemGoodReceipt.ListOfBatchAttributes),
                               ListOfPackagingTypes = Mapper.LocalCollectionOfItemTransactionalPackagingTypeInfos(logisticUnitItemGoodReceipt.ListOfPackagingTypes),
                               ListOfReasonsByZoneType = Mapper.LocalDictionaryOfReasonInfos(logisticUnitItemGoodReceipt.ListOfReasonsByZoneType),
                               ListOfSerialNumbers = logisticUnitItemGoodReceipt.ListOfSerialNumbers,
                               OverrideLocationCode = logisticUnitItemGoodReceipt.OverrideLocationCode,
                               PurchaseDocRef = Mapper.LocalDocumentRef(logisticUnitItemGoodReceipt.PurchaseDocRef),
                               PurchaseDocumentLineNum = logisticUnitItemGoodReceipt.PurchaseDocumentLineNum,
                               QuantitiesForUom2 = logisticUnitItemGoodReceipt.QuantitiesForUom2,
                               Quantity = logisticUnitItemGoodReceipt.Quantity,
                               QuantityPerUom = logisticUnitItemGoodReceipt.QuantityPerUom,
                               QuantityUom2 = logisticUnitItemGoodReceipt.QuantityUom2,
                               ReasonInfo = (ReasonInfo)logisticUnitItemGoodReceipt.ReasonInfo,
                               UnitPrice = logisticUnitItemGoodReceipt.UnitPrice,
                               Uom2 = logisticUnitItemGoodReceipt.Uom2,
                               Usage = logisticUnitItemGoodReceipt.Usage
                           };
            }
            // A null source gives null, not an empty item, so callers must still check the result.
            return null;
        }
    }

    /// <summary>
    /// Receipt of one logistic unit: its identifiers, its target location options and the items it
    /// carries.
    /// </summary>
    [Serializable]
    public class LogisticUnitGoodsReceipt
    {
        private Collection<LogisticUnitItemGoodReceipt> m_itemsOnLogisticUnit;
        private int? m_logisticUnitId;
        private string m_sscc;
        private string m_supplierPalletNumber;

        public LogisticUnitGoodsReceipt()
        {
            // Creating the collection here lets a new receipt take items at once. The property has
            // no lazy fallback, though, so assigning null later leaves ItemsOnLogisticUnit null.
            m_itemsOnLogisticUnit = new Collection<LogisticUnitItemGoodReceipt>();
        }

        public int? LogisticUnitId
        {
            get { return m_logisticUnitId; }
            set { m_logisticUnitId = value; }
        }

        public int? MasterLUID { get; set; }

        public string SSCC
        {
            get { return m_sscc; }
            set { m_sscc = value; }
        }
        public string SupplierPalletNumber
        {
            get { return m_supplierPalletNumber; }
            set { m_supplierPalletNumber = value; }
        }
        public Collection<LogisticUnitItemGoodReceipt> ItemsOnLogisticUnit
        {
            get { return m_itemsOnLogisticUnit; }
            set { m_itemsOnLogisticUnit = value; }
        }

        public string SpecificLocationCode { get; set; }
        public bool IsMoveToLockedStockLocation { get; set; }

        public bool AllowReceptionWithoutLUID { get; set; }

        public ReasonInfo Reason { get; set; }
        public double? UnitPrice { get; set; }

        /// <summary>
        /// Implicit conversion from the shared-namespace receipt; it is applied automatically at
        /// assignment, like the item conversion above.
        /// </summary>
        public static implicit operator LogisticUnitGoodsReceipt(Fensanix.Sbo.Logex.Shared.DataObjects.LogisticUnitGoodsReceipt logisticUnitGoodsReceipt)
        {
            if (logisticUnitGoodsReceipt != null)
            {
                // The object initializer runs after the constructor. The empty collection created
                // there is therefore replaced by whatever the Mapper helper returns for the item
                // list, including null. Reason is cast through the ReasonInfo conversion, the same
                // way as in the item conversion.
                return new LogisticUnitGoodsReceipt
                           {
                               AllowReceptionWithoutLUID = logisticUnitGoodsReceipt.AllowReceptionWithoutLUID,
                               IsMoveToLockedStockLocation = logisticUnitGoodsReceipt.IsMoveToLockedStockLocation,
                               ItemsOnLogisticUnit = Mapper.LocalCollectionOfLogisticUnitItemGoodReceipts(logisticUnitGoodsReceipt.ItemsOnLogisticUnit),
                               LogisticUnitId = logisticUnitGoodsReceipt.LogisticUnitId,
                               MasterLUID = logisticUnitGoodsReceipt.MasterLUID,
                               Reason = (ReasonInfo)logisticUnitGoodsReceipt.Reason,
                               SpecificLocationCode = logisticUnitGoodsReceipt.SpecificLocationCode,
                               SSCC = logisticUnitGoodsReceipt.SSCC,
                               SupplierPalletNumber = logisticUnitGoodsReceipt.SupplierPalletNumber,
                               UnitPrice = logisticUnitGoodsReceipt.UnitPrice
                           };
            }
            // A null source receipt gives null rather than a receipt with an empty item list.
            return null;
        }
    }
}
