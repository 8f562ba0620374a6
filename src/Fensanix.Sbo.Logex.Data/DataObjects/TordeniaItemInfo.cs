/*
 * Holds the settings of one item as a serializable bag of fields and properties: units of measure
 * and their conversions, barcodes, batch, serial and expiry flags, quality status codes, label
 * printing, packaging and catch weight data. Nearly every member just stores what a caller sets,
 * so a new instance has null strings, false flags and zero numbers until it is filled. Three
 * collection getters are the exceptions: they replace a null field with an empty collection. The
 * purchase and sales barcode getters are also exceptions: they build their result by adding one
 * entry to the dictionary from BarcodesAndUomQuantities. No member validates values or checks one
 * setting against another.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Fensanix.Foundation.Collections;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.GS1;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;

namespace Fensanix.Sbo.Logex.Data.DataObjects
{
    /// <summary>
    /// [Serializable] covers every field, so a serializer that honors it writes the whole graph.
    /// That includes the chain through m_baseItemInfo, the packaging collection and each
    /// dictionary, whose types must be serializable too.
    /// </summary>
    [Serializable]
    public class TordeniaItemInfo
    {
        /// <summary>
        /// Backing fields for the explicit properties below. Most of those properties read and
        /// write only their own field with no conversion, so a field rename touches just its one
        /// property.
        /// </summary>
        private string m_itemCode;
        private bool m_isLogisticCarrier;
        private bool m_isLogisticUnit;
        private bool m_isReturnableItem;
        private string m_description;
        private bool m_hasBestBeforeDate;
        private bool m_isInventoryItem;
        private bool m_hasBatchnumber;
        private string m_codeBars;
        /// <summary>
        /// Nullable, so a new instance holds null, which stays distinct from a report key of 0.
        /// NumberOfCopiesItemLabel next to it is a plain int that starts at 0.
        /// </summary>
        private int? m_itemLabelReportKey;
        private int m_numberOfCopiesItemLabel;
        private bool m_needsReasonForPurchaseReturn;
        private bool m_needsReasonForSalesReturn;
        private string m_qualityStatusCodeProduction;
        /// <summary>
        /// Reception keeps two codes, quarantined and released, while production and sales return
        /// keep one each.
        /// </summary>
        private string m_quarantinedQualityStatusCodeReception;
        private string m_releasedQualityStatusCodeReception;
        private string m_qualityStatusCodeReceptionController;
        private string m_qualityStatusCodeSalesReturn;
        private bool m_scanBaseComponent;
        /// <summary>
        /// Another TordeniaItemInfo for the base item. The chain may be null, and nothing here guards
        /// against a cycle.
        /// </summary>
        private TordeniaItemInfo m_baseItemInfo;
        private int m_shelfLifeInDays;
        private string m_expiryDefinitionCodeForProduction;
        private string m_expiryDefinitionCodeForReception;
        private string m_inventoryUom;
        private string m_purchaseUom;
        private string m_salesUom;
        /// <summary>
        /// Starts at 0 and is stored unchecked. It is the value paired with PurchaseBarcode in
        /// PurchaseBarcodesAndUomQuantities, just as m_numberOfItemsPerSalesUnit is paired with
        /// SalesBarcode.
        /// </summary>
        private double m_numberOfItemsPerPurchaseUnit;
        private double m_numberOfItemsPerSalesUnit;
        private string m_salesBarcode;
        private string m_purchaseBarcode;
        private bool m_printItemLabel;
        private string m_uom2;
        /// <summary>
        /// Backs the property DefaultQuantityUom2ToUom, whose name differs from this field's, so
        /// search for both when tracing where the value is read or written.
        /// </summary>
        private double m_defaultQuantityUom2;
        private bool m_correctStockUom;
        private bool m_correctStockUom2;
        private bool m_useUom2;
        /// <summary>
        /// These three start at the value 0 of TordeniaUomToUse, whichever member that is, until a
        /// caller assigns them. Purchase, inventory transitions and sales each keep their own
        /// choice.
        /// </summary>
        private TordeniaUomToUse m_uomToUseForPurchase;
        private TordeniaUomToUse m_uomToUseForInventoryTransitions;
        private TordeniaUomToUse m_uomToUseForSales;
        /// <summary>
        /// Decimal counts for the two units. They are plain ints stored without a range check, so
        /// any int, 0 included, can reach code that formats quantities with them.
        /// </summary>
        private int m_uomDecimals;
        private int m_uom2Decimals;
        private bool m_hasSecondBatchNumber;
        private string m_pictureName;
        private string m_packingImage;
        private string m_packingRemarks;
        private string m_vendorItemDescription;
        private string m_customItemDescription;
        /// <summary>
        /// Created empty here. The setter accepts null, and the getter then puts a new empty
        /// collection back, so reads never see null.
        /// </summary>
        private Collection<TordeniaItemPackagingTypeInfo> m_listOfPackagingTypes = new Collection<TordeniaItemPackagingTypeInfo>();
        private bool m_hasNoValue;
        private string m_lowestSellablePackagingType;
        private int m_shelfLifeInDaysReception;
        private string m_serialNumberFormat;
        private bool m_createSsccOnReception;
        /// <summary>
        /// Map from barcode to quantity. The purchase and sales maps below are built from this very
        /// instance.
        /// </summary>
        private TordeniaDictionary<string, double> m_barcodesAndUomQuantities = new TordeniaDictionary<string, double>();
        /// <summary>
        /// These two start as empty instances, but each getter overwrites its field with the
        /// BarcodesAndUomQuantities instance on read. Neither has a setter.
        /// </summary>
        private TordeniaDictionary<string, double> m_purchaseBarcodesAndUomQuantities = new TordeniaDictionary<string, double>();
        private TordeniaDictionary<string, double> m_salesBarcodesAndUomQuantities = new TordeniaDictionary<string, double>();
        private TordeniaDictionary<string, string> m_defaultWarehouseLocationOrZone = new TordeniaDictionary<string, string>();

        #region PROPERTIES

        /// <summary>
        /// ShelfLifeInDays and ShelfLifeInDaysReception are separate int fields. Setting one never
        /// changes the other, and neither is checked against a range.
        /// </summary>
        public int ShelfLifeInDays
        {
            get { return m_shelfLifeInDays; }
            set { m_shelfLifeInDays = value; }
        }

        public int UomDecimals
        {
            get { return m_uomDecimals; }
            set { m_uomDecimals = value; }
        }

        public int Uom2Decimals
        {
            get { return m_uom2Decimals; }
            set { m_uom2Decimals = value; }
        }

        public bool IsInventoryItem
        {
            get { return m_isInventoryItem; }
            set { m_isInventoryItem = value; }
        }

        public bool HasBestBeforeDate
        {
            get { return m_hasBestBeforeDate; }
            set { m_hasBestBeforeDate = value; }
        }

        public bool HasBatchnumber
        {
            get { return m_hasBatchnumber; }
            set { m_hasBatchnumber = value; }
        }

        public string Description
        {
            get { return m_description; }
            set { m_description = value; }
        }

        public string ExpiryDefinitionCodeForProduction
        {
            get { return m_expiryDefinitionCodeForProduction; }
            set { m_expiryDefinitionCodeForProduction = value; }
        }

        public string ExpiryDefinitionCodeForReception
        {
            get { return m_expiryDefinitionCodeForReception; }
            set { m_expiryDefinitionCodeForReception = value; }
        }

        public bool IsReturnableItem
        {
            get { return m_isReturnableItem; }
            set { m_isReturnableItem = value; }
        }

        public bool IsLogisticUnit
        {
            get { return m_isLogisticUnit; }
            set { m_isLogisticUnit = value; }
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

        public string CodeBars
        {
            get { return m_codeBars; }
            set { m_codeBars = value; }
        }

        public int? ItemLabelReportKey
        {
            get { return m_itemLabelReportKey; }
            set { m_itemLabelReportKey = value; }
        }

        public int NumberOfCopiesItemLabel
        {
            get { return m_numberOfCopiesItemLabel; }
            set { m_numberOfCopiesItemLabel = value; }
        }

        public bool NeedsReasonForPurchaseReturn
        {
            get { return m_needsReasonForPurchaseReturn; }
            set { m_needsReasonForPurchaseReturn = value; }
        }

        public bool NeedsReasonForSalesReturn
        {
            get { return m_needsReasonForSalesReturn; }
            set { m_needsReasonForSalesReturn = value; }
        }

        public bool ScanBaseComponent
        {
            get { return m_scanBaseComponent; }
            set { m_scanBaseComponent = value; }
        }

        /// <summary>
        /// Per-item quality status codes, stored as given and null when unset. Nothing in this
        /// class substitutes a company default.
        /// </summary>
        public string QualityStatusCodeProduction
        {
            get { return m_qualityStatusCodeProduction; }
            set { m_qualityStatusCodeProduction = value; }
        }

        public string QuarantinedQualityStatusCodeReception
        {
            get { return m_quarantinedQualityStatusCodeReception; }
            set { m_quarantinedQualityStatusCodeReception = value; }
        }

        public string ReleasedQualityStatusCodeReception
        {
            get { return m_releasedQualityStatusCodeReception; }
            set { m_releasedQualityStatusCodeReception = value; }
        }

        public string QualityStatusCodeReceptionController
        {
            get { return m_qualityStatusCodeReceptionController; }
            set { m_qualityStatusCodeReceptionController = value; }
        }

        public string QualityStatusCodeSalesReturn
        {
            get { return m_qualityStatusCodeSalesReturn; }
            set { m_qualityStatusCodeSalesReturn = value; }
        }

        /// <summary>
        /// Stores the reference, not a copy, so later changes to the base object show through every
        /// item that points at it.
        /// </summary>
        public TordeniaItemInfo BaseItemInfo
        {
            get { return m_baseItemInfo; }
            set { m_baseItemInfo = value; }
        }

        public string InventoryUom
        {
            get { return m_inventoryUom; }
            set { m_inventoryUom = value; }
        }

        public string PurchaseUom
        {
            get { return m_purchaseUom; }
            set { m_purchaseUom = value; }
        }

        public string SalesUom
        {
            get { return m_salesUom; }
            set { m_salesUom = value; }
        }

        public double NumberOfItemsPerPurchaseUnit
        {
            get { return m_numberOfItemsPerPurchaseUnit; }
            set { m_numberOfItemsPerPurchaseUnit = value; }
        }

        public double NumberOfItemsPerSalesUnit
        {
            get { return m_numberOfItemsPerSalesUnit; }
            set { m_numberOfItemsPerSalesUnit = value; }
        }

        public string SalesBarcode
        {
            get { return m_salesBarcode; }
            set { m_salesBarcode = value; }
        }

        public string PurchaseBarcode
        {
            get { return m_purchaseBarcode; }
            set { m_purchaseBarcode = value; }
        }

        public bool PrintItemLabel
        {
            get { return m_printItemLabel; }
            set { m_printItemLabel = value; }
        }

        /// <summary>
        /// Auto-properties from here on keep their values the same way as the field-backed ones
        /// above, starting at null, false, 0 or the enum value 0.
        /// </summary>
        public bool PrintItemLabelPicking { get; set; }

        public double DefaultWeightForPiece { get; set; }

        public string Uom2
        {
            get { return m_uom2; }
            set { m_uom2 = value; }
        }

        /// <summary>
        /// Stored as a raw double. UseUom2, Uom2 and Uom2Decimals are separate settings that this
        /// property does not consult.
        /// </summary>
        public double DefaultQuantityUom2ToUom
        {
            get { return m_defaultQuantityUom2; }
            set { m_defaultQuantityUom2 = value; }
        }

        public bool CorrectStockUom
        {
            get { return m_correctStockUom; }
            set { m_correctStockUom = value; }
        }

        public bool CorrectStockUom2
        {
            get { return m_correctStockUom2; }
            set { m_correctStockUom2 = value; }
        }

        public bool UseUom2
        {
            get { return m_useUom2; }
            set { m_useUom2 = value; }
        }

        public TordeniaUomToUse UomToUseForPurchase
        {
            get { return m_uomToUseForPurchase; }
            set { m_uomToUseForPurchase = value; }
        }

        public TordeniaUomToUse UomToUseForInventoryTransitions
        {
            get { return m_uomToUseForInventoryTransitions; }
            set { m_uomToUseForInventoryTransitions = value; }
        }

        public TordeniaUomToUse UomToUseForSales
        {
            get { return m_uomToUseForSales; }
            set { m_uomToUseForSales = value; }
        }

        public bool HasSecondBatchNumber
        {
            get { return m_hasSecondBatchNumber; }
            set { m_hasSecondBatchNumber = value; }
        }

        public string PictureName
        {
            get { return m_pictureName; }
            set { m_pictureName = value; }
        }

        public string PackingRemarks
        {
            get { return m_packingRemarks; }
            set { m_packingRemarks = value; }
        }

        public string PackingImage
        {
            get { return m_packingImage; }
            set { m_packingImage = value; }
        }

        public string VendorItemDescription
        {
            get { return m_vendorItemDescription; }
            set { m_vendorItemDescription = value; }
        }

        public string CustomItemDescription
        {
            get { return m_customItemDescription; }
            set { m_customItemDescription = value; }
        }

        public Collection<TordeniaItemPackagingTypeInfo> ListOfPackagingTypes
        {
            get
            {
                // Never returns null. If the setter was given null, this read installs a fresh
                // empty Collection, so entries added to the returned collection stay on this item.
                if (m_listOfPackagingTypes == null) { m_listOfPackagingTypes = new Collection<TordeniaItemPackagingTypeInfo>(); }
                return m_listOfPackagingTypes;
            }
            set { m_listOfPackagingTypes = value; }
        }

        public bool HasNoValue
        {
            get { return m_hasNoValue; }
            set { m_hasNoValue = value; }
        }

        public string LowestSellablePackagingType
        {
            get { return m_lowestSellablePackagingType; }
            set { m_lowestSellablePackagingType = value; }
        }

        public int ShelfLifeInDaysReception
        {
            get { return m_shelfLifeInDaysReception; }
            set { m_shelfLifeInDaysReception = value; }
        }

        public bool HasSerialNumber { get; set; }

        public string DefaultLogisticCarrierPicking { get; set; }

        public string DefaultLogisticCarrierProduction { get; set; }

        /// <summary>
        /// Percentages held as whole ints. No range is enforced, so values below 0 or above 100 are
        /// kept as given.
        /// </summary>
        public int AdditionalPickForProductionPercentage { get; set; }

        public int AllowedProductionDeviationPercentage { get; set; }

        public double DefaultProductionQuantity { get; set; }

        public double DefaultQuantityOnLogisticUnit { get; set; }

        public string SerialNumberFormat
        {
            get { return m_serialNumberFormat; }
            set { m_serialNumberFormat = value; }
        }

        public bool HasSAPSerialNumber { get; set; }

        public bool TrackLocationSerialNumber { get; set; }

        public bool IsManagedByFensanix { get; set; }

        /// <summary>
        /// Starts at the value 0 of SboItemManageMethod until assigned. IsManagedByFensanix above
        /// is a separate flag and is not derived from it.
        /// </summary>
        public SboItemManageMethod ManageMethod { get; set; }

        public bool UseForTimeRegistration { get; set; }

        public bool AskQtyOnItemLabelPrinting { get; set; }

        public double BulkPickQuantity { get; set; }

        public bool CreateSsccOnReception
        {
            get { return m_createSsccOnReception; }
            set { m_createSsccOnReception = value; }
        }

        public int UomGroupEntry { get; set; }

        /// <summary>
        /// The catch weight settings are independent plain values. IsCatchWeightItem being false
        /// does not clear or mask the others in this class.
        /// </summary>
        public bool IsCatchWeightItem { get; set; }

        public bool CatchWeightScanWeightForEachCase { get; set; }

        public double CatchWeightQuantityInCase { get; set; }

        /// <summary>
        /// Each unit has its own GS1 measure type, and both start at the enum's value 0.
        /// </summary>
        public TordeniaItemGS1MeasureType UomGS1MeasureType { get; set; }

        public TordeniaItemGS1MeasureType Uom2GS1MeasureType { get; set; }

        public double ThreePLInboundPrice { get; set; }

        public double ThreePLOutboundPrice { get; set; }

        /// <summary>
        /// Tolerance is a double percentage and is stored unchecked.
        /// </summary>
        public double CatchWeightWeightTolerancePercentage { get; set; }

        public TordeniaCatchWeightPriceCalculation CatchWeightPriceCalculationForSales { get; set; }

        public TordeniaCatchWeightPriceCalculation CatchWeightPriceCalculationForPurchase { get; set; }

        public bool PrintItemLabelsBasedOnPackagingTypes { get; set; }

        public bool AddNonInventoryItemOnPickList { get; set; }

        public bool ForceSerialNumberCycleCount { get; set; }

        public TordeniaBarcodeTypes BarcodeType { get; set; }

        public string ItemStorageLocationType { get; set; }

        public bool PickingRecordsWeightDetails { get; set; }

        public TordeniaDictionary<string, double> BarcodesAndUomQuantities
        {
            get
            {
                // Builds a new empty dictionary when the field is null, so the purchase and sales
                // getters that start from this property always receive an instance.
                if (m_barcodesAndUomQuantities == null)
                {
                    m_barcodesAndUomQuantities = new TordeniaDictionary<string, double>();
                }
                return m_barcodesAndUomQuantities;
            }
            set { m_barcodesAndUomQuantities = value; }
        }


        /// <summary>
        /// Read-only. Each read recomputes the result from BarcodesAndUomQuantities,
        /// PurchaseBarcode and NumberOfItemsPerPurchaseUnit.
        /// </summary>
        public TordeniaDictionary<string, double> PurchaseBarcodesAndUomQuantities
        {
            get
            {
                // Takes the very instance from BarcodesAndUomQuantities, not a copy, so the entry
                // added below also lands in that dictionary. Example: with {"A": 1},
                // PurchaseBarcode "P" and NumberOfItemsPerPurchaseUnit 12, the result and
                // BarcodesAndUomQuantities both hold {"A": 1, "P": 12}.
                m_purchaseBarcodesAndUomQuantities = BarcodesAndUomQuantities;
                // A null or empty PurchaseBarcode adds nothing, so the result is simply
                // BarcodesAndUomQuantities.
                if (!string.IsNullOrEmpty(PurchaseBarcode))
                {
                    m_purchaseBarcodesAndUomQuantities.Add(PurchaseBarcode, NumberOfItemsPerPurchaseUnit);
                }
                return m_purchaseBarcodesAndUomQuantities;
            }
        }

        /// <summary>
        /// Follows the same steps as PurchaseBarcodesAndUomQuantities but uses SalesBarcode and
        /// NumberOfItemsPerSalesUnit. It likewise adds into the shared BarcodesAndUomQuantities
        /// instance.
        /// </summary>
        public TordeniaDictionary<string, double> SalesBarcodesAndUomQuantities
        {
            get
            {
                m_salesBarcodesAndUomQuantities = BarcodesAndUomQuantities;
                // Skipped when SalesBarcode is null or empty, which leaves the returned map
                // unchanged.
                if (!string.IsNullOrEmpty(SalesBarcode))
                {
                    m_salesBarcodesAndUomQuantities.Add(SalesBarcode, NumberOfItemsPerSalesUnit);
                }
                return m_salesBarcodesAndUomQuantities;
            }
        }

        public TordeniaDictionary<string, string> DefaultWarehouseLocationOrZone
        {
            get
            {
                // Uses the same null guard as the other dictionaries: a null left by the setter is
                // replaced by a new empty map on the next read.
                if (m_defaultWarehouseLocationOrZone == null) m_defaultWarehouseLocationOrZone = new TordeniaDictionary<string, string>();
                return m_defaultWarehouseLocationOrZone;
            }
            set { m_defaultWarehouseLocationOrZone = value; }
        }

        public bool WeightCaptureNeededPurchase { get; set; }

        /// <summary>
        /// Has no initializer, unlike the dictionaries above. ListOfZoneTypes and
        /// ListOfBatchAttributes stay null until assigned, so readers have to check for null.
        /// </summary>
        public List<string> ListOfZoneTypes { get; set; }

        public TordeniaDictionary<string, BatchAttributeInfo> ListOfBatchAttributes { get; set; }

        /// <summary>
        /// The setter is internal, so only code in this assembly can assign TreeType,
        /// IsBeasVersionedItem and RemainingQuantityByDefault. Everywhere else they are read-only.
        /// </summary>
        public string TreeType { get; internal set; }

        public bool IsBeasVersionedItem { get; internal set; }

        public bool WeightCaptureNeededProduction { get; set; }

        /// <summary>
        /// Typed as a string, not as a number like the other quantity settings.
        /// </summary>
        public string RemainingQuantityByDefault { get; internal set; }

        #endregion
    }
}
