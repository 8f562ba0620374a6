using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace Fensanix.Sbo.Logex.Shared.DataObjects
{
    /// <summary>
    /// Executes one line of a move order, optionally for less than its open quantity. Destination
    /// values given here are optional.
    /// </summary>
    [JsonObject]
    public class MakeMoveFromMoveOrderLineParams : ParamsBase
    {
        [Required]
        public int MoveOrderDocEntry { get; set; }

        [Required]
        public int MoveOrderLineNum { get; set; }

        /// <summary>
        /// Quantity is in the line's Uom. QuantityUom2 only applies when the line has a second
        /// unit.
        /// </summary>
        [Required]
        public double Quantity { get; set; }

        /// <summary>
        /// Quantity Uom2 to be moved.
        /// </summary>
        public double? QuantityUom2 { get; set; }

        public int? DestinationLUID { get; set; }

        public string DestinationLocationCode { get; set; }

        public ReasonInfo ReasonInfo { get; set; }
    }

    /// <summary>
    /// Executes every line of the move order identified by MoveOrderDocEntry.
    /// </summary>
    [JsonObject]
    public class MakeMoveFromMoveOrderParams : ParamsBase
    {
        [Required]
        public int MoveOrderDocEntry { get; set; }

        public int? DestinationLUID { get; set; }

        public string DestinationLocationCode { get; set; }

        public ReasonInfo ReasonInfo { get; set; }
    }

    /// <summary>
    /// Executes the move order as a warehouse transfer. Destination location and logistic unit are
    /// optional, as with MakeMoveFromMoveOrderParams.
    /// </summary>
    [JsonObject]
    public class MakeWarehouseTransferFromMoveOrderParams : ParamsBase
    {
        [Required]
        public int MoveOrderDocEntry { get; set; }

        public string DestinationLocationCode { get; set; }

        public int? DestinationLUID { get; set; }

        public ReasonInfo ReasonInfo { get; set; }
    }

    /// <summary>
    /// Moves a whole logistic unit, with all its contents, to the destination location.
    /// </summary>
    [JsonObject]
    public class MoveFullLuidParams : ParamsBase
    {
        /// <summary>
        /// Logistic Unit Identifier of Logistic Unit which contains quantity that will be moved.
        /// </summary>
        [Required]
        public int LUID { get; set; }

        /// <summary>
        /// Fensanix Location code of Storage Location where Logistic Unit identified by LUID is going to be moved.
        /// </summary>
        [Required]
        public string DestinationLocationCode { get; set; }

        /// <summary>
        /// <see cref="MoveItemInfoForMoveFullLuid"/> Collection containing detailed information for Items on given LUID that are going to be moved.
        /// </summary>
        public Collection<MoveItemInfoForMoveFullLuid> MoveItemInfosForMoveFullLuid { get; set; }
    }

    [JsonObject]
    public class MoveFullLuidResult : ResultBase
    {
        /// <summary>
        /// <see cref="DocumentRef"/> object containing Fensanix SAP Business One document reference.
        /// </summary>
        public DocumentRef Document { get; set; }
    }

    /// <summary>
    /// Part of an inventory line to be switched to DestinationQualityStatus. The line itself is
    /// named by the InventoryKey of the enclosing request.
    /// </summary>
    [JsonObject]
    public class MoveItemInfoForChangeQualityPartialStockLine
    {
        /// <summary>
        /// Quantity Fensanix Item that will be moved.
        /// </summary>
        [Required]
        public double Quantity { get; set; }

        /// <summary>
        /// Quantity Fensanix Item that will be moved in Uom2
        /// </summary>
        public double? QuantityUom2 { get; set; }

        /// <summary>
        /// Fensanix Quality Status code of Quality status where Item is going to be changed.
        /// </summary>
        [Required]
        public string DestinationQualityStatus { get; set; }

        /// <summary>
        /// Object containing Fensanix object reference and the reason for the transaction.
        /// </summary>
        public ReasonInfo ReasonInfo { get; set; }
    }

    /// <summary>
    /// Adds a base document line reference to the partial quality change. Here all three base
    /// fields are required, unlike the optional ones on the move variants.
    /// </summary>
    [JsonObject]
    public class MoveItemInfoForChangeQualityPartialStockLineWithBaseDoc : MoveItemInfoForChangeQualityPartialStockLine
    {
        /// <summary>
        /// SAP Business One document type code. 
        /// </summary>
        [Required]
        public string BaseType { get; set; }

        /// <summary>
        /// SAP Business One internal key of the document referred.
        /// </summary>
        [Required]
        public int BaseEntry { get; set; }

        /// <summary>
        /// SAP Business One document line number of the line referred.
        /// </summary>
        [Required]
        public int BaseLine { get; set; }
    }

    /// <summary>
    /// Identifies one item on the logistic unit being moved; it has no quantity because the full
    /// unit moves.
    /// </summary>
    [JsonObject]
    public class MoveItemInfoForMoveFullLuid
    {
        /// <summary>
        /// ListOfSerialNumbers.
        /// </summary>
        [Required]
        public Collection<string> ListOfSerialNumbers { get; set; }

        /// <summary>
        /// Fensanix Item Code which is going to be moved.
        /// </summary>
        [Required]
        public string ItemCode { get; set; }

        /// <summary>
        /// Identifier of row referencing batch/serial information (uniquely identifying it).
        /// </summary>
        [Required]
        public int? ItemTransactionalInfoKey { get; set; }
    }

    /// <summary>
    /// Moves a quantity of one item from SourceLocationCode. SourceLogisticUnitIdentKey is set only
    /// when the stock sits on a logistic unit.
    /// </summary>
    [JsonObject]
    public class MoveItemInfoForMovePartialItemToLocation
    {
        /// <summary>
        /// List of Serial numbers (Optional).
        /// </summary>
        public Collection<string> ListOfSerialNumbers { get; set; }

        /// <summary>
        /// Fensanix Item Code which is going to be moved. 
        /// </summary>
        [Required]
        public string ItemCode { get; set; }

        /// <summary>
        /// Identifier of row referencing batch/serial information (uniquely identifying it).
        /// </summary>
        public int? ItemTransactionalInfoKey { get; set; }

        /// <summary>
        /// Quantity Fensanix Item that will be moved. 
        /// </summary>
        [Required]
        public double Quantity { get; set; }

        /// <summary>
        /// Quantity Fensanix Item that will be moved in Uom2
        /// </summary>
        public double? QuantityUom2 { get; set; }

        /// <summary>
        /// Fensanix Location code in Storage Location which is source where Item will be moved.
        /// </summary>
        [Required]
        public string SourceLocationCode { get; set; }

        /// <summary>
        /// Fensanix Item Quantity Status which is source where Item will be moved (Optional).
        /// </summary>
        public string SourceQualityStatusCode { get; set; }

        /// <summary>
        /// Fensanix Item Quantity Status which is destination where Item will be moved (Optional).
        /// </summary>
        public string DestinationQualityStatusCode { get; set; }

        /// <summary>
        /// Internal Key of source Logistic Unit where Logistic Unit will be created (Optional).
        /// </summary>
        public int? SourceLogisticUnitIdentKey { get; set; }

        /// <summary>
        /// New SSCC flag (Optional).
        /// </summary>
        public bool NewSSCC { get; set; }
    }

    /// <summary>
    /// Optional base document line reference. All three fields are nullable here and carry no
    /// [Required].
    /// </summary>
    [JsonObject]
    public class MoveItemInfoForMovePartialItemToLocationWithBaseDoc : MoveItemInfoForMovePartialItemToLocation
    {
        /// <summary>
        /// SAP Business One document type code. 
        /// </summary>
        public string BaseType { get; set; }

        /// <summary>
        /// SAP Business One internal key of the document referred.
        /// </summary>
        public int? BaseEntry { get; set; }

        /// <summary>
        /// SAP Business One document line number of the line referred.
        /// </summary>
        public int? BaseLine { get; set; }
    }

    /// <summary>
    /// Moves a quantity of one item from a location onto a logistic unit.
    /// </summary>
    [JsonObject]
    public class MoveItemInfoForMovePartialItemToLuid
    {
        /// <summary>
        /// List of Serial numbers (Optional).
        /// </summary>
        public Collection<string> ListOfSerialNumbers { get; set; }

        /// <summary>
        /// Fensanix Item Code which is going to be moved. 
        /// </summary>
        [Required]
        public string ItemCode { get; set; }

        /// <summary>
        /// Identifier of row referencing batch/serial information (uniquely identifying it).
        /// </summary>
        public int? ItemTransactionalInfoKey { get; set; }

        /// <summary>
        /// Quantity Fensanix Item that will be moved. 
        /// </summary>
        [Required]
        public double Quantity { get; set; }

        /// <summary>
        /// Quantity Uom2 Fensanix Item that will be moved. 
        /// </summary>
        [Required]
        public double? QuantityUom2 { get; set; }

        /// <summary>
        /// Fensanix Location code in Storage Location which is source where Item will be moved.
        /// </summary>
        [Required]
        public string SourceLocationCode { get; set; }

        /// <summary>
        /// Fensanix Item Quantity Status which is source where Item will be moved (Optional).
        /// </summary>
        public string SourceQualityStatusCode { get; set; }

        /// <summary>
        /// Fensanix Item Quantity Status which is destination where Item will be moved (Optional).
        /// </summary>
        public string DestinationQualityStatusCode { get; set; }

        /// <summary>
        /// Internal Key of source Logistic Unit where Logistic Unit will be created (Optional).
        /// </summary>
        public int? SourceLogisticUnitIdentKey { get; set; }
    }

    /// <summary>
    /// Moves part of the contents of the logistic unit SourceLogisticUnitIdentKey to a location.
    /// ItemCode is optional here.
    /// </summary>
    [JsonObject]
    public class MoveItemInfoForMovePartialLuidToLocation
    {
        /// <summary>
        /// List of Serial numbers (Optional).
        /// </summary>
        public Collection<string> ListOfSerialNumbers { get; set; }

        /// <summary>
        /// Fensanix Item Code which is going to be moved. 
        /// </summary>
        public string ItemCode { get; set; }

        /// <summary>
        /// Identifier of row referencing batch/serial information (uniquely identifying it).
        /// </summary>
        public int? ItemTransactionalInfoKey { get; set; }

        /// <summary>
        /// Quantity Fensanix Item that will be moved. 
        /// </summary>
        [Required]
        public double Quantity { get; set; }

        /// <summary>
        /// Fensanix Item Quantity Status which is source where Item will be moved (Optional).
        /// </summary>
        public string SourceQualityStatusCode { get; set; }

        /// <summary>
        /// Fensanix Item Quantity Status which is destination where Item will be moved (Optional).
        /// </summary>
        public string DestinationQualityStatusCode { get; set; }

        /// <summary>
        /// Internal Key of Logistic Unit which will be moved.
        /// </summary>
        [Required]
        public int SourceLogisticUnitIdentKey { get; set; }

        /// <summary>
        /// New SSCC flag (Optional).
        /// </summary>
        public bool NewSSCC { get; set; }

        /// <summary>
        /// Quantity Fensanix Item that will be moved in Uom2.
        /// </summary>
        public double? QuantityUom2 { get; set; }
    }

    /// <summary>
    /// Optional base document line reference for a partial logistic unit move; the fields are
    /// nullable and not required.
    /// </summary>
    [JsonObject]
    public class MoveItemInfoForMovePartialLuidToLocationWithBaseDoc : MoveItemInfoForMovePartialLuidToLocation
    {
        /// <summary>
        /// SAP Business One document type code. 
        /// </summary>
        public string BaseType { get; set; }

        /// <summary>
        /// SAP Business One internal key of the document referred.
        /// </summary>
        public int? BaseEntry { get; set; }

        /// <summary>
        /// SAP Business One document line number of the line referred.
        /// </summary>
        public int? BaseLine { get; set; }
    }

    /// <summary>
    /// Partial move of a stock line that must reference a base document line. The stock line itself
    /// is named by the enclosing request.
    /// </summary>
    [JsonObject]
    public class MoveItemInfoForMovePartialStockLine
    {
        /// <summary>
        /// Quantity Fensanix Item that will be moved.
        /// </summary>
        [Required]
        public double Quantity { get; set; }

        /// <summary>
        /// Quantity Fensanix Item that will be moved in Uom2
        /// </summary>
        public double? QuantityUom2 { get; set; }

        /// <summary>
        /// Internal Identifier of Logistic Unit to which will be given quantity moved (Optional).
        /// </summary>
        public int? DestinationLogisticUnitIdentKey { get; set; }

        /// <summary>
        /// SAP Business One document type code. 
        /// </summary>
        [Required]
        public string BaseType { get; set; }

        /// <summary>
        /// SAP Business One internal key of the document referred.
        /// </summary>
        [Required]
        public int BaseEntry { get; set; }

        /// <summary>
        /// SAP Business One document line number of the line referred.
        /// </summary>
        [Required]
        public int BaseLine { get; set; }

        /// <summary>
        /// New SSCC flag.
        /// </summary>
        public bool NewSSCC { get; set; }
    }

    /// <summary>
    /// Moves part of an item's stock to DestinationLocationCode; the item, quantity and source are
    /// given in the nested object.
    /// </summary>
    [JsonObject]
    public class MovePartialItemToLocationParams : ParamsBase
    {
        /// <summary>
        /// Fensanix Location code in Storage Location which is destination where Item will be moved.
        /// </summary>
        [Required]
        public string DestinationLocationCode { get; set; }

        /// <summary>
        /// Carries no [Required], so validation passes even when the whole move description is
        /// null.
        /// </summary>
        public MoveItemInfoForMovePartialItemToLocation MoveItemInfoForMovePartialItemToLocation { get; set; }
    }

    [JsonObject]
    public class MovePartialItemToLocationResult : ResultBase
    {
        /// <summary>
        /// <see cref="DocumentRef"/> object containing Fensanix SAP Business One document reference.
        /// </summary>
        public DocumentRef Document { get; set; }
    }

    /// <summary>
    /// Same as MovePartialItemToLocationParams, with an optional base document reference carried in
    /// the nested object.
    /// </summary>
    [JsonObject]
    public class MovePartialItemToLocationWithBaseDocParams : ParamsBase
    {
        [Required]
        public string DestinationLocationCode { get; set; }

        /// <summary>
        /// Not marked [Required]; a null value is not rejected by validation.
        /// </summary>
        public MoveItemInfoForMovePartialItemToLocationWithBaseDoc MoveItemInfoForMovePartialItemToLocationWithBaseDoc { get; set; }
    }
}
