/*
 * One pick list line as a line query returns it, deriving from VersionedObjectBase. It carries
 * line and pick status, stock identification, and quantities in a first unit of measure as plain
 * doubles, with the matching second-unit quantities as nullable doubles.
 */
using Newtonsoft.Json;
using System;
using Fensanix.Sbo.Logex.Shared.Enums;

namespace Fensanix.Sbo.Logex.Shared.DataObjects
{
    [JsonObject]
    public class PickListLineObject : VersionedObjectBase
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

        public double Quantity { get; set; }

        public double OpenQty { get; set; }

        public double QtyPicked { get; set; }

        public double QtyPacked { get; set; }

        public string Uom { get; set; }

        public double QuantityPerUom { get; set; }

        /// <summary>
        /// The second-unit quantities are nullable, so each can be null, while the first-unit
        /// quantities above always hold a number.
        /// </summary>
        public double? QuantityUom2 { get; set; }

        public double? OpenQtyUom2 { get; set; }

        public double? QtyPickedUom2 { get; set; }

        public double? QtyPackedUom2 { get; set; }

        public string Uom2 { get; set; }

        public bool SentToWAS { get; set; }
    }
}
