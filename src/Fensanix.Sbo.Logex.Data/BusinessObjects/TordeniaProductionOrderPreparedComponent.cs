namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    using Fensanix.Foundation.Data.Sbo.Attributes;
    using Fensanix.Foundation.Data.Sbo.BusinessObjects;
    using Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors;
    using Fensanix.Sbo.Logex.Data.Providers;
    using SAPbobsCOM;

    /// <summary>
    /// Records which logistic unit was prepared for a production order, optionally narrowed to a
    /// line and batch.
    /// </summary>
    [SboObjectType("TORDENIA_POPC")]
    [SboTableDefinition("TORDENIA_POPC")]
    [SboBusinessObject(typeof(TordeniaProductionOrderPreparedComponentProvider), true)]
    public class TordeniaProductionOrderPreparedComponent : TordeniaDataInternalKey
    {
        /// <summary>
        /// Production order doc entry.
        /// </summary>
        [SboColumnDefinition("ProdOrderDocEntry", CanBeNull = false)]
        public int ProdOrderDocEntry { get; set; }

        /// <summary>
        /// Production order line number.
        /// </summary>
        [SboColumnDefinition("ProdOrderLineNum", CanBeNull = true)]
        public int? ProdOrderLineNum { get; set; }

        /// <summary>
        /// Production batch sequence number.
        /// </summary>
        [SboColumnDefinition("ProdBatchSeqNr", CanBeNull = true)]
        public int? ProdBatchSeqNr { get; set; }

        /// <summary>
        /// Log unit identification key.
        /// </summary>
        [SboColumnDefinition("LogUnitIdentKey", CanBeNull = false)]
        public int LogUnitIdentKey { get; set; }

        /// <summary>
        /// Component Item code.
        /// </summary>
        [SboColumnDefinition("ItemCode", CanBeNull = true)]
        public string ItemCode { get; set; }

        /// <summary>
        /// Component quantity.
        /// </summary>
        [SboColumnDefinition("Quantity", CanBeNull = true)]
        public double? Quantity { get; set; }
    }
}
