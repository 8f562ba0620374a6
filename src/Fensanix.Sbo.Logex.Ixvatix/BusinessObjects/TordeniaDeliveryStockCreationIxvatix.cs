/*
 * Maps one delivery stock record of table TORDENIA_Q_DESC. Each record holds the sales order line
 * and pick list it belongs to, the quantity and open quantity, the storage location, an optional
 * logistic unit key and a line status. The attributes tie each property to its column and name the
 * provider that loads and saves the record. The sales delivery controller reads these records
 * through that provider and closes each one once its quantity is put on a delivery.
 */
using Fensanix.Foundation.Data.Sbo.Attributes;
using Fensanix.Foundation.Data.Sbo.BusinessObjects;
using Fensanix.Foundation.Data.Sbo.BusinessObjects.Convertors;

namespace Fensanix.Sbo.Logex.Ixvatix.BusinessObjects
{
    [SboObjectType("TORDENIA_Q_DESC")]
    [SboTableDefinition("TORDENIA_Q_DESC")]
    [SboBusinessObject(typeof(Providers.TordeniaDeliveryStockCreationIxvatixProvider), true, TordeniaBoStyleVersion = 2)]
    public class TordeniaDeliveryStockCreationIxvatix : TordeniaDataInternalKey
    {
        public TordeniaDeliveryStockCreationIxvatix()
        {

        }

        [SboColumnDefinition("SalesOrderDocEntry", ColumnDescription = "Reference to RDR1.DocEntry", CanBeNull = false, LinkedTable = "ORDR")]
        public int SalesOrderDocEntry { get; set; }

        [SboColumnDefinition("SalesOrderLineNum", ColumnDescription = "Reference to RDR1.LineNum", CanBeNull = false, LinkedTable = "ORDR")]
        public int SalesOrderLineNumber { get; set; }

        [SboColumnDefinition("PickListDocEntry", ColumnDescription = "Reference to TORDENIA_PLHE.DocEntry", CanBeNull = false, LinkedTable = "TORDENIA_PLHE")]
        public int PickListDocEntry { get; set; }

        [SboColumnDefinition("Quantity", CanBeNull = false)]
        public double? Quantity { get; set; }

        [SboColumnDefinition("OpenQuantity", CanBeNull = false)]
        public double? OpenQuantity { get; set; }

        [SboColumnDefinition("LocationCode", FieldSize = Definitions.Tables.TordeniaDeliveryStockCreationIxvatixTable.Columns.LocationCode.LENGTH, CanBeNull = false)]
        public string LocationCode { get; set; }

        [SboColumnDefinition("LUID", CanBeNull = true)]
        public int? LUID { get; set; }

        /// <summary>
        /// Stored through TordeniaDocumentLineStatusConvertor. The delivery query selects only rows
        /// whose stored status is 'O'.
        /// </summary>
        [SboColumnDefinition("LineStatus", CanBeNull = false, SboBOColumnConverterType = typeof(TordeniaDocumentLineStatusConvertor))]
        public TordeniaDocumentLineStatus LineStatus { get; set; }
    }
}
