/*
 * Adds storage location, transactional-info key, quality status, logistic unit and price columns
 * to a document line. It re-declares ItemDescription only to bind it to the Dscription column.
 */
namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    using Fensanix.Foundation.Data.Sbo.Attributes;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects;
    /// <summary>
    /// Maps the shipping line to the TORDENIA_SSHL table; columns inherited from TordeniaDocumentLine keep
    /// their base mapping.
    /// </summary>
    [SboTableDefinition("TORDENIA_SSHL")]
    public class TordeniaSalesShippingLine : TordeniaDocumentLine
    {
        private string m_storageLocationCode;
        private string m_qualityStatusCode;
        private int? m_LogisticUnitIdentificationKey;
        /// <summary>
        /// The new property hides the base one but reads and writes through base.ItemDescription,
        /// so both names see the same value and only the column mapping differs.
        /// </summary>
        [SboColumnDefinition("Dscription")]
        public new string ItemDescription { get => base.ItemDescription; set => base.ItemDescription = value; }
        [SboColumnDefinition("StorLocCode")]
        public string StorageLocationCode { get => this.m_storageLocationCode; set => this.m_storageLocationCode = value; }
        /// <summary>
        /// ItriKey is nullable with CanBeNull = true, so a line without transactional info keeps
        /// null rather than 0.
        /// </summary>
        [SboColumnDefinition("ItriKey", CanBeNull = true)]
        public int? ItriKey { get; set; }
        [SboColumnDefinition("QualityStatusCode")]
        public string QualityStatusCode { get => this.m_qualityStatusCode; set => this.m_qualityStatusCode = value; }
        [SboColumnDefinition("LogUnitIdentKey")]
        public int? LogisticUnitIdentKey { get => this.m_LogisticUnitIdentificationKey; set => this.m_LogisticUnitIdentificationKey = value; }
        /// <summary>
        /// Nullable with CanBeNull = true, so a line without a price keeps null instead of 0; the
        /// returnable-items price below is for a single item.
        /// </summary>
        [SboColumnDefinition("Price", CanBeNull = true)]
        public double? UnitPrice { get; set; }
        /// <summary>
        /// Price of returnable items for one item.
        /// </summary>
        [SboColumnDefinition("U_TORDENIA_RIPI", CanBeNull = true)]
        public double? ReturnableItemsPriceForOneItem { get; set; }
    }
}
