/*
 * Carries one received product line of a container reception: product, unit, received quantity,
 * owner, lot or serial number, weight, dates, supplier, quality and product attributes. Numeric
 * and date fields are nullable, so an absent value stays null rather than becoming 0 or
 * DateTime.MinValue. Strings also default to null. The class has no behaviour and no checks.
 */
using System;
using Fensanix.Foundation.Diagnostics;
using Fensanix.Foundation.Data.Sbo.Attributes;

namespace Fensanix.Sbo.Logex.BelriLor.DataObjects.Interfacing
{
    public class TordeniaContainerReceptionLineData
    {
        public string ProductCode { get; set; }
        public string UomCode { get; set; }
        public double? QuantityRecep { get; set; }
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
        public DateTime? DateDaysOfLife { get; set; }
        public string SizeCode { get; set; }
        public string ColorCode { get; set; }
        public string Source { get; set; }
        public string VersionCode { get; set; }
        public string ProductionMethod { get; set; }
        public string PostProductionTreatment { get; set; }
    }
}
