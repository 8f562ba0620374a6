/*
 * Carries one stock header: warehouse, product, lot or serial number, owner, container, location,
 * pack, line number, quantity, quality, status, dates and product attributes, plus a DetailCount.
 * TordeniaSTOLineData holds the available and unavailable amounts per unit of measure. Numbers and
 * dates are nullable, so an absent value stays null instead of 0 or DateTime.MinValue.
 */
using System;
namespace Fensanix.Sbo.Logex.BelriLor.DataObjects.Interfacing
{
    public class TordeniaSTOHeaderData
    {
        public string WarehouseCode { get; set; }
        public string ProductCode { get; set; }
        public string LotCode { get; set; }        
        public string SerialNr { get; set; }
        public DateTime? ExpiryDate { get; set; }
        public string OwnerCode { get; set; }
        public string ContainerNr { get; set; }
        public string Description { get; set; }
        public string LocationLabel { get; set; }
        public string Pack { get; set; }
        public int? LineNumber { get; set; }
        public double? Quantity { get; set; }
        public string Quality { get; set; }
        public string StatusCode { get; set; }
        public DateTime? BestBeforeDate { get; set; }        
        public DateTime? ProductionDate { get; set; }        
        public double? ShelfLife { get; set; }        
        public DateTime? DateDaysOfLife { get; set; }        
        public string SizeCode { get; set; }        
        public string ColorCode { get; set; }        
        public string Source { get; set; }        
        public string VersionCode { get; set; }        
        public string ProductionMethod { get; set; }        
        public string PostProductionTreatment { get; set; }        
        public int? DetailCount { get; set; }
    }
}
