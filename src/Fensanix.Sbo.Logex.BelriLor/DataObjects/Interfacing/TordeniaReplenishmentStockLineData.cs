/*
 * Carries one stock line of a replenishment: product, unit, quantity, replenishment line number,
 * owner, lot or serial number, weight, dates, supplier, quality, status, reception quantity and
 * product attributes. Numbers and dates are nullable, so a missing value stays null rather than
 * defaulting to 0 or DateTime.MinValue. There is no behaviour or validation, only properties.
 */
using System;

namespace Fensanix.Sbo.Logex.BelriLor.DataObjects.Interfacing
{
    public class TordeniaReplenishmentStockLineData
    {
        public string ProductCode { get; set; }
        public string UomCode { get; set; }
        public double? Quantity { get; set; }
        public int? ReplenishLineNr { get; set; }
        public string OwnerCode { get; set; }
        public string LotCode { get; set; }
        public string SerialNr { get; set; }
        public double? Weight { get; set; }
        public DateTime? ExpDate { get; set; }
        public string SupplierCode { get; set; }
        public string Quality { get; set; }
        public DateTime? BestBeforeDate { get; set; }
        public DateTime? ProductionDate { get; set; }
        public double? ShelfLife { get; set; }
        public string StatusCode { get; set; }
        public double? ReceptionQuantity { get; set; }
        public DateTime? DateDaysOfLife { get; set; }
        public string SizeCode { get; set; }
        public string ColorCode { get; set; }
        public string Source { get; set; }
        public string VersionCode { get; set; }
        public string ProductionMethod { get; set; }
        public string PostProductionTreatment { get; set; }
    }
}
