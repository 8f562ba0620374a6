/*
 * One item line on a received logistic unit, held in LogisticUnitGoodsReceipt.ItemsOnLogisticUnit.
 * It carries batch and date data, quantities in two units of measure, the source purchase
 * document, and lists of packaging types, batch attributes, serial numbers and reasons. Most
 * values sit in JsonIgnore private fields behind public properties, so the JSON names are the
 * property names; the others are auto-properties. Two of the lists create their collection on
 * first read, and QuantityPerUom starts at 1.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace Fensanix.Sbo.Logex.Shared.DataObjects
{
    [JsonObject]
    public class LogisticUnitItemGoodReceipt
    {
        /// <summary>
        /// Private backing fields; JsonIgnore keeps them out of the JSON, which goes through the
        /// properties below.
        /// </summary>
        [JsonIgnore]
        private string m_itemCode;
        
        [JsonIgnore]
        private DateTime? m_bestBeforeDate;
        
        [JsonIgnore]
        private string m_batchNumber1;
        
        [JsonIgnore]
        private string m_batchNumber2;
        
        [JsonIgnore]
        private double m_quantity;
        
        /// <summary>
        /// Starts at 1 instead of 0, so a new object, or a JSON body without QuantityPerUom,
        /// reports 1; an explicit JSON value replaces it.
        /// </summary>
        [JsonIgnore]
        private double m_quantityPerUom = 1;
        
        [JsonIgnore]
        private DocumentRef m_purchaseDocRef;
        
        [JsonIgnore]
        private bool m_isLogisticCarrierForLogisticUnit;
        
        [JsonIgnore]
        private bool m_isLogisticCarrier;
        
        [JsonIgnore]
        private double? m_quantityUom2;
        
        [JsonIgnore]
        private string m_uom2;
        
        [JsonIgnore]
        private ReasonInfo m_reasonInfo;
        
        [JsonIgnore]
        private string m_usage;
        
        [JsonIgnore]
        private string m_overrideLocationCode;
        
        /// <summary>
        /// Null until ListOfPackagingTypes is first read; the getter creates it at that point.
        /// </summary>
        [JsonIgnore]
        private Collection<ItemTransactionalPackagingTypeInfo> m_listOfPackagingTypes;
        
        /// <summary>
        /// No lazy creation here: ListOfReasonsByZoneType returns null until something assigns a
        /// dictionary.
        /// </summary>
        [JsonIgnore]
        private Dictionary<string, ReasonInfo> m_listOfReasonsByZoneType;
        
        [JsonIgnore]
        private Collection<ItemTransactionalBatchAttributeInfo> m_listOfBatchAttributes;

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

        [Required]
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

        /// <summary>
        /// Plain double, so an omitted Quantity arrives as 0; the nullable QuantityUom2 is kept
        /// apart from it.
        /// </summary>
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

        /// <summary>
        /// Nullable, so an absent line number is null, not 0.
        /// </summary>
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

        /// <summary>
        /// The getter never returns null: a read after construction or after a null assignment
        /// creates an empty collection and keeps it. By default Json.NET reads this getter and adds
        /// incoming items to the returned instance.
        /// </summary>
        [Required]
        public Collection<ItemTransactionalPackagingTypeInfo> ListOfPackagingTypes
        {
            get
            {
                if (m_listOfPackagingTypes == null)
                {
                    m_listOfPackagingTypes = new Collection<ItemTransactionalPackagingTypeInfo>();
                }
                return m_listOfPackagingTypes;
            }
            set { m_listOfPackagingTypes = value; }
        }

        /// <summary>
        /// Same lazy pattern as ListOfPackagingTypes: a null field becomes an empty collection on
        /// read, so a read that follows setting null gives an empty list.
        /// </summary>
        [Required]
        public Collection<ItemTransactionalBatchAttributeInfo> ListOfBatchAttributes
        {
            get
            {
                if (m_listOfBatchAttributes == null)
                {
                    m_listOfBatchAttributes = new Collection<ItemTransactionalBatchAttributeInfo>();
                }
                return m_listOfBatchAttributes;
            }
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

        public Dictionary<string, ReasonInfo> ListOfReasonsByZoneType
        {
            get { return m_listOfReasonsByZoneType; }
            set { m_listOfReasonsByZoneType = value; }
        }

        public string Usage
        {
            get { return m_usage; }
            set { m_usage = value; }
        }

        public string BeasItemVersion { get; set; }
    }
}
