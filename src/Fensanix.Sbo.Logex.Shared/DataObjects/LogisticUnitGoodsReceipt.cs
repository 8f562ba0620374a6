/*
 * One logistic unit received into stock, holding its identifiers, the items on it and receipt
 * options; AddPurchaseDeliveryNoteListOfLogisticUnitsParams carries a collection of these in
 * LogisticUnits.
 */
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace Fensanix.Sbo.Logex.Shared.DataObjects
{
    [JsonObject]
    public class LogisticUnitGoodsReceipt
    {
        /// <summary>
        /// Backing fields are JsonIgnore; the JSON goes through the public properties.
        /// </summary>
        [JsonIgnore]
        private int? m_logisticUnitId;
        
        [JsonIgnore]
        private string m_sscc;
        
        [JsonIgnore]
        private string m_supplierPalletNumber;
        
        /// <summary>
        /// Starts as an empty collection, so a new unit, or a JSON body without
        /// ItemsOnLogisticUnit, gives an empty list; by default Json.NET adds incoming items to
        /// this instance.
        /// </summary>
        [JsonIgnore]
        private Collection<LogisticUnitItemGoodReceipt> m_itemsOnLogisticUnit = new Collection<LogisticUnitItemGoodReceipt>();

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

        /// <summary>
        /// The setter stores whatever it is given, null included, and the getter has no fallback,
        /// so a null assigned here is returned as null.
        /// </summary>
        [Required]
        public Collection<LogisticUnitItemGoodReceipt> ItemsOnLogisticUnit
        {
            get { return m_itemsOnLogisticUnit; }
            set { m_itemsOnLogisticUnit = value; }
        }

        public string SpecificLocationCode { get; set; }

        public bool IsMoveToLockedStockLocation { get; set; }

        public bool AllowReceptionWithoutLUID { get; set; }

        public ReasonInfo Reason { get; set; }

        /// <summary>
        /// Nullable, so an absent price stays null, kept apart from an explicit 0.
        /// </summary>
        public double? UnitPrice { get; set; }
    }
}
