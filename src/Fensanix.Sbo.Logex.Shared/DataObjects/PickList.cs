/*
 * Defines the JSON data objects for querying and returning pick lists, pick list lines and move
 * orders, plus a sales order payload. Each request type derives from PageableRequestBase, which
 * adds Offset and Limit and a method that checks them. Each response type derives from
 * VersionedResponseBase, which adds a Version string. SboSalesOrderData exposes its addresses,
 * user fields and lines through properties without setters, backed by objects created when the
 * instance is built.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Fensanix.Sbo.Logex.Shared.Enums;
using Fensanix.Sbo.Logex.Shared.DataObjects;

namespace Fensanix.Sbo.Garratec.Shared.DataObjects
{
  /// <summary>
  /// DocEntry is a non-nullable int, so a line request always carries a value, and 0 when unset.
  /// The other fields are nullable or strings and can be left empty.
  /// </summary>
  [JsonObject]
  public class PickListLineRequest: PageableRequestBase
  {
    public int DocEntry { get; set; }
    public int? LineNum { get; set; }
    public DocumentLineStatus? LineStatus { get; set; }
    public string ItemCode { get; set; }
    public string StorLocCode { get; set; }
    public int? LogUnitIdentKey { get; set; }
    public string SSCC { get; set; }
    public string QualityStatusCode { get; set; }
    public PickListStatus? PickListLineStatus { get; set; }
    public int? ItemTransactionalInfoKey { get; set; }
    public string BatchNumber { get; set; }
  }

  [JsonObject]
  public class PickListRequest: PageableRequestBase
  {
    /// <summary>
    /// Unlike the line request, DocEntry here is nullable, so a pick list request can be sent with
    /// no document number at all.
    /// </summary>
    public int? DocEntry { get; set; }
    public DocumentStatus? DocStatus { get; set; }
    public string CardCode { get; set; }
    public int? Priority { get; set; }
    public string DestStorLocCode { get; set; }
    public PickListStatus? PickListStatus { get; set; }
    public int? WaveKey { get; set; }
    public string PickListType { get; set; }
  }

  /// <summary>
  /// These fields are non-nullable except LockedBy and the strings, so a deserialized response gets
  /// default values for any that are missing from the JSON.
  /// </summary>
  [JsonObject]
  public class MoveOrderResponse : VersionedResponseBase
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
  }

  /// <summary>
  /// Every field mirrors MoveOrderResponse, but value types are made nullable so each one can be
  /// left unset.
  /// </summary>
  [JsonObject]
  public class MoveOrderRequest: PageableRequestBase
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
  }

  [JsonObject]
  public class PickListResponse: VersionedResponseBase
  {
    public int DocEntry { get; set; }
    public int WaveKey { get; set; }
    public string PickListType { get; set; }
    public int Priority { get; set; }
    public DocumentStatus DocStatus { get; set; }
    public PickListStatus PickListStatus { get; set; }
    public string CardCode { get; set; }
    public string ShipToCode { get; set; }
    public string DestStorLocCode { get; set; }
    public string PickPackRemarks { get; set; }
  }

  [JsonObject]
  public class PickListLineResponse: VersionedResponseBase
  {
    public int DocEntry { get; set; }
    public int LineNum { get; set; }
    public DocumentLineStatus LineStatus { get; set; }
    public PickListStatus PickListLineStatus { get; set; }
    public string ItemCode { get; set; }
    public string StorLocCode { get; set; }
    public string QualityStatusCode { get; set; }
    public int? LogUnitIdentKey { get; set; }
    public string SSCC { get; set; }
    public int? ItemTransactionalInfoKey { get; set; }
    public string BatchNumber { get; set; }
    public DateTime? BestBeforeDate { get; set; }
    /// <summary>
    /// The primary-unit quantities are plain doubles, while the second-unit quantities below are
    /// nullable and can be absent.
    /// </summary>
    public double Quantity { get; set; }
    public double OpenQty { get; set; }
    public double QtyPicked { get; set; }
    public double QtyPacked { get; set; }
    public string Uom { get; set; }
    public double QuantityPerUom { get; set; }
    public double? QuantityUom2 { get; set; }
    public double? OpenQtyUom2 { get; set; }
    public double? QtyPickedUom2 { get; set; }
    public double? QtyPackedUom2 { get; set; }
    public string Uom2 { get; set; }
    public bool SentToWAS { get; set; }
  }

  /// <summary>
  /// Response types that need a Version string derive from this class rather than from ResponseBase
  /// directly.
  /// </summary>
  [JsonObject]
  public abstract class VersionedResponseBase : ResponseBase
  {
    public string Version { get; set; }
  }

  /// <summary>
  /// Offset and Limit must be set together; ValidatePagingParameters enforces this and throws a
  /// plain Exception when the rule is broken.
  /// </summary>
  [JsonObject]
  public abstract class PageableRequestBase: RequestBase
  {
    /// <summary>
    /// First element in the resultset is given by this field.
    /// </summary>
    public int? Offset { get; set; }

    /// <summary>
    /// Maximum number of data objects returned.
    /// </summary>
    public int? Limit { get; set; }

    /// <summary>
    /// Validates paging parameters that were properly set.
    /// </summary>
    public void ValidatePagingParameters()
    {
      // When neither value is set, the request is not paged and counts as valid. For example,
      // Offset = 0 and Limit = 10 passes, and Offset = 0 with Limit = null throws the Limit error.
      if (Offset == null && Limit == null)
        return;

      // The explicit null test is needed because a lifted comparison such as Offset < 0 is false
      // for null. Without it, Limit = 10 with no Offset would pass.
      if (Offset == null || Offset < 0)
        throw new Exception("Offset should be non-negative integer.");

      // Limit = 0 is rejected, so at least one object is requested. Offset = 0 is allowed.
      if (Limit == null || Limit <= 0)
        throw new Exception("Limit should be positive integer.");
    }
  }

  /// <summary>
  /// ResponseBase and RequestBase have no members and serve only as common base types.
  /// </summary>
  [JsonObject]
  public abstract class ResponseBase
  {
  }

  [JsonObject]
  public abstract class RequestBase
  {
  }

  [JsonObject]
  public class SboSalesOrderData
  {
    public int DocEntry { get; set; }
    public int DocNum { get; set; }
    /// <summary>
    /// Because ManagedBP is initialized to true, JSON that omits it leaves it true rather than
    /// false.
    /// </summary>
    public bool ManagedBP { get; set; } = true;
    public DateTime? DocDate { get; set; }
    public DateTime DocDueDate { get; set; }
    public string CardCode { get; set; }
    public string CardName { get; set; }
    public string FederalTaxID { get; set; }
    public string NumAtCard { get; set; }
    public int? TransportCode { get; set; }
    public bool? AllowMultipleDeliveries { get; set; }
    public string Comments { get; set; }
    public string GLN { get; set; }
    public string PickPackRemarks { get; set; }
    public string PaymentTerms { get; set; }
    public int? ContactPersonCode { get; set; }
    public string LanguageShortName { get; set; }
    /// <summary>
    /// The backing fields are excluded from serialization, and the public ShipTo and BillTo
    /// properties are serialized instead. With no setter, Newtonsoft.Json fills these existing
    /// instances when deserializing.
    /// </summary>
    [JsonIgnore]
    private SboBusinessPartnerAddressData m_shipTo = new SboBusinessPartnerAddressData();
    [JsonIgnore]
    private SboBusinessPartnerAddressData m_billTo = new SboBusinessPartnerAddressData();
    public SboBusinessPartnerAddressData ShipTo { get { return m_shipTo; } }
    public SboBusinessPartnerAddressData BillTo { get { return m_billTo; } }
    public string DocCurrency { get; set; }

    /// <summary>
    /// User field values are stored as object, so any JSON type can be kept under each key.
    /// </summary>
    [JsonIgnore]
    private Dictionary<string, object> m_userFields = new Dictionary<string, object>();
    public Dictionary<string, object> UserFields { get { return m_userFields; }}

    /// <summary>
    /// Lines has no setter, so callers add to this list instead of replacing it, and it is never
    /// null.
    /// </summary>
    [JsonIgnore]
    private List<SboSalesOrderLineData> m_lines = new List<SboSalesOrderLineData>();
    public List<SboSalesOrderLineData> Lines { get { return m_lines; } }
  }
}
