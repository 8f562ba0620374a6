/*
 * Declares the production order batch business object, object type TORDENIA_POBA, served by
 * TordeniaProductionOrderBatchProvider and keyed through TordeniaDataInternalKey. Each row holds a
 * document entry, a sequence number, a planned quantity and a weighing status.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Convertors;
using Fensanix.Sbo.Logex.Data.BusinessObjects.Definitions;
using Fensanix.Sbo.Logex.Data.Providers;

namespace Fensanix.Sbo.Logex.Data.BusinessObjects
{
    [SboObjectType("TORDENIA_POBA")]
    [SboTableDefinition("TORDENIA_POBA")]
    [SboBusinessObject(typeof(TordeniaProductionOrderBatchProvider), true, TordeniaBoStyleVersion = 2)]
    public class TordeniaProductionOrderBatch : TordeniaDataInternalKey
    {
        /// <summary>
        /// DocEntry, SeqNr and PlannedQty are all required and fixed once written; of the columns
        /// declared here, only WeighingStatus is left updatable.
        /// </summary>
        [SboColumnDefinition("DocEntry", CanBeNull = false, CanBeUpdated = false)]
        public int DocEntry { get; set; }

        [SboColumnDefinition("SeqNr", CanBeNull = false, CanBeUpdated = false)]
        public int SeqNr { get; set; }

        [SboColumnDefinition("PlannedQty", CanBeNull = false, CanBeUpdated = false)]
        public double PlannedQty { get; set; }

        /// <summary>
        /// New rows start with the code "P", which TordeniaProductionStatusConvertor turns into a
        /// TordeniaProductionStatusCodes value.
        /// </summary>
        [SboColumnDefinition("WeighingStatus", CanBeNull = false, DefaultValue = "P",
            SboBOColumnConverterType = typeof(TordeniaProductionStatusConvertor))]
        public TordeniaProductionStatusCodes WeighingStatus { get; set; }
    }
}
