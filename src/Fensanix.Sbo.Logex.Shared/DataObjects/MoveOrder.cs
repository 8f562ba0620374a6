/*
 * Request and response shapes for move orders, serialized with Newtonsoft.Json and checked with
 * DataAnnotations: creating an order from lines, closing one by DocEntry, and reading headers or
 * lines page by page through a filter. Each filter class repeats the fields of the object it
 * queries as nullable types, so a caller can leave any of them unset, while the returned objects
 * use plain value types and inherit from VersionedObjectBase. CreateMoveOrderResult and
 * MoveOrderObject carry the DocEntry that CloseMoveOrderParams and both filters take.
 */
using Fensanix.Sbo.Logex.Shared.Enums;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace Fensanix.Sbo.Logex.Shared.DataObjects
{
    [JsonObject]
    public class CloseMoveOrderParams : ParamsBase
    {
        /// <summary>
        /// RequiredAttribute only rejects null and empty strings, so a DocEntry left out of the
        /// JSON arrives as 0 and still passes validation.
        /// </summary>
        [Required]
        public int DocEntry { get; set; }
    }

    [JsonObject]
    public class CreateMoveOrderParams : ParamsBase
    {
        /// <summary>
        /// Required only rules out null, so an empty list still passes; with no initializer, an
        /// omitted Lines stays null and fails.
        /// </summary>
        [Required]
        public List<MoveOrderLine> Lines { get; set; }

        /// <summary>
        /// Being a non-nullable DateTime, an omitted due date deserializes to DateTime.MinValue
        /// rather than null, which Required does not catch.
        /// </summary>
        [Required]
        public DateTime DueDate { get; set; }

        [Required]
        public string FromTordeniaWhsCode { get; set; }

        [Required]
        public string ToTordeniaWhsCode { get; set; }

        public string Remarks { get; set; }

        /// <summary>
        /// Not marked Required and not nullable, so an omitted value falls back to the enum's zero
        /// member.
        /// </summary>
        public MoveInOneTime MoveLogUnitIn1Time { get; set; }
    }

    [JsonObject]
    public class CreateMoveOrderResult : ResultBase
    {
        public int DocEntry { get; set; }
    }

    [JsonObject]
    public class GetMoveOrderHeadersParams : PageableParamsBase
    {
        /// <summary>
        /// The filter object itself must be present, but an empty filter with every property null
        /// passes validation.
        /// </summary>
        [Required]
        public MoveOrderFilter MoveOrderFilter { get; set; }
    }

    [JsonObject]
    public class GetMoveOrderHeadersResult : ResultBase
    {
        public List<MoveOrderObject> MoveOrders { get; set; }
    }

    [JsonObject]
    public class GetMoveOrderLinesParams : PageableParamsBase
    {
        [Required]
        public MoveOrderLineFilter MoveOrderLineFilter { get; set; }
    }

    [JsonObject]
    public class GetMoveOrderLinesResult : ResultBase
    {
        public List<MoveOrderLineObject> MoveOrderLines { get; set; }
    }

    /// <summary>
    /// Has one nullable counterpart for each of the thirteen properties declared on
    /// MoveOrderObject, so any of them can be left unset.
    /// </summary>
    [JsonObject]
    public class MoveOrderFilter
    {
        public int? DocEntry { get; set; }

        public MoveOrderStatus? MoveOrderStatus { get; set; }

        public DateTime? DueDate { get; set; }

        public int? Priority { get; set; }

        public MoveOrderType? MoveOrderType { get; set; }

        public MoveInOneTime? MoveLogUnitIn1Time { get; set; }

        public int? LockedBy { get; set; }

        public string FromTordeniaWhsCode { get; set; }

        public string ToTordeniaWhsCode { get; set; }

        public string Remarks { get; set; }

        public DocumentStatus? DocStatus { get; set; }

        public bool? Canceled { get; set; }

        public int? UserSign { get; set; }
    }

    /// <summary>
    /// One line of a new order; unlike MoveOrderLineObject it names batches by BatchNumber,
    /// BatchNumber2 and BestBeforeDate rather than by ItemTransactionalInfoKey.
    /// </summary>
    [JsonObject]
    public class MoveOrderLine
    {
        public int? SourceLogisticUnitIdentKey { get; set; }

        public int? DestinationLogisticUnitIdentKey { get; set; }

        public string SourceStorageLocationCode { get; set; }

        public string QualityStatusCode { get; set; }

        public string DestinationStorageLocationCode { get; set; }

        [Required]
        public string ItemCode { get; set; }

        [Required]
        public double Quantity { get; set; }

        /// <summary>
        /// Has no initializer, so it stays null when omitted, unlike the lazily created serial
        /// lists of the direct cycle-count item classes.
        /// </summary>
        public List<string> ListOfSerialNumbers { get; set; }

        public string BatchNumber { get; set; }

        public string BatchNumber2 { get; set; }

        public DateTime? BestBeforeDate { get; set; }

        /// <summary>
        /// Non-nullable here, so an omitted stock level becomes the enum's zero member; the line
        /// filter uses MoveOrderStockLevel? instead.
        /// </summary>
        public MoveOrderStockLevel StockLevel { get; set; }

        public string Uom { get; set; }

        public string Uom2 { get; set; }
    }

    /// <summary>
    /// Mirrors each property of MoveOrderLineObject declared in this file as a nullable type, so
    /// any subset can be set.
    /// </summary>
    [JsonObject]
    public class MoveOrderLineFilter
    {
        public int? DocEntry { get; set; }

        public int? LineNum { get; set; }

        public MoveOrderStatus? MoveOrderLineStatus { get; set; }

        public int? SourceLogisticUnitIdentKey { get; set; }

        public int? SourceMasterLogisticUnitIdentKey { get; set; }

        public int? DestinationLogisticUnitIdentKey { get; set; }

        public string SourceStorageLocationCode { get; set; }

        public string QualityStatusCode { get; set; }

        public string DestinationStorageLocationCode { get; set; }

        public double? OpenQuantity { get; set; }

        public double? OpenQuantityUom2 { get; set; }

        public string ItemDescription { get; set; }

        public int? ItemTransactionalInfoKey { get; set; }

        public MoveOrderStockLevel? StockLevel { get; set; }

        public string WaBoxCode { get; set; }

        public DocumentLineStatus? LineStatus { get; set; }

        public string BaseType { get; set; }

        public int? BaseEntry { get; set; }

        public int? BaseLine { get; set; }

        public string ItemCode { get; set; }

        public double? Quantity { get; set; }

        public string Uom { get; set; }

        public double? QuantityPerUom { get; set; }

        public string Uom2 { get; set; }

        public double? QuantityUom2 { get; set; }
    }

    /// <summary>
    /// Element type of GetMoveOrderLinesResult.MoveOrderLines, carrying the DocEntry and LineNum of
    /// the line alongside its stock, location and quantity data.
    /// </summary>
    [JsonObject]
    public class MoveOrderLineObject : VersionedObjectBase
    {
        public int DocEntry { get; set; }

        public int LineNum { get; set; }

        public MoveOrderStatus MoveOrderLineStatus { get; set; }

        /// <summary>
        /// from_wms.
        /// </summary>
        public int? SourceLogisticUnitIdentKey { get; set; }

        /// <summary>
        /// from_wms.
        /// </summary>
        public int? SourceMasterLogisticUnitIdentKey { get; set; }

        /// <summary>
        /// to_wms.
        /// </summary>
        public int? DestinationLogisticUnitIdentKey { get; set; }

        /// <summary>
        /// from_bin
        /// </summary>
        public string SourceStorageLocationCode { get; set; }

        /// <summary>
        /// invty_sts.
        /// </summary>
        public string QualityStatusCode { get; set; }

        /// <summary>
        /// to_bin
        /// </summary>
        public string DestinationStorageLocationCode { get; set; }

        /// <summary>
        /// OpenQuantity and Quantity are separate values; only their Uom2 counterparts are
        /// nullable.
        /// </summary>
        public double OpenQuantity { get; set; }

        public double? OpenQuantityUom2 { get; set; }

        public string ItemDescription { get; set; }

        /// <summary>
        /// batch_num
        /// </summary>
        public int? ItemTransactionalInfoKey { get; set; }

        public MoveOrderStockLevel StockLevel { get; set; }

        public string WaBoxCode { get; set; }

        /// <summary>
        /// Status of the document line
        /// </summary>
        public DocumentLineStatus LineStatus { get; set; }

        /// <summary>
        /// SAP document type ref
        /// </summary>
        public string BaseType { get; set; }

        /// <summary>
        /// SAP document entry ref
        /// </summary>
        public int? BaseEntry { get; set; }

        /// <summary>
        /// SAP document line number ref
        /// </summary>
        public int? BaseLine { get; set; }

        public string ItemCode { get; set; }

        public double Quantity { get; set; }

        public string Uom { get; set; }

        /// <summary>
        /// Non-nullable here, unlike the double? used for it in MoveOrderLineFilter.
        /// </summary>
        public double QuantityPerUom { get; set; }

        public string Uom2 { get; set; }

        public double? QuantityUom2 { get; set; }
    }

    /// <summary>
    /// Header of a move order as listed in GetMoveOrderHeadersResult; LockedBy is the only nullable
    /// property declared here.
    /// </summary>
    [JsonObject]
    public class MoveOrderObject : VersionedObjectBase
    {
        public int DocEntry { get; set; }

        public MoveOrderStatus MoveOrderStatus { get; set; }

        public DateTime DueDate { get; set; }

        public int Priority { get; set; }

        public MoveOrderType MoveOrderType { get; set; }

        public MoveInOneTime MoveLogUnitIn1Time { get; set; }

        public int? LockedBy { get; set; }

        public string FromTordeniaWhsCode { get; set; }

        public string ToTordeniaWhsCode { get; set; }

        public string Remarks { get; set; }

        public DocumentStatus DocStatus { get; set; }

        public bool Canceled { get; set; }

        public int UserSign { get; set; }
    }
}
