/*
 * Carries one cycle-count line: where the stock is (warehouse, container), what it is (product,
 * lot, serial number, owner, quality and product attributes), and the count itself (sign, reason,
 * description, quantity). It also holds related order codes, a line number and a lot count. Every
 * number and date is nullable, so a value the source leaves out stays null instead of 0 or
 * DateTime.MinValue. The class is a plain data holder with no behaviour or checks.
 */
using System;
namespace Fensanix.Sbo.Logex.BelriLor.DataObjects.Interfacing
{
    public class TordeniaCycleCountLineData
    {        
        public string WarehouseCode { get; set; }
        public string ProductCode { get; set; }
        public string LotCode { get; set; }
        public string SerialNr { get; set; }
        public DateTime? ExpiryDate { get; set; }
        public string OwnerCode { get; set; }
        public string ContainerNr { get; set; }        
        public string Sign { get; set; }        
        public int? Reason { get; set; }        
        public string Description { get; set; }        
        public string SorderCode { get; set; }        
        public int? LineNumber { get; set; }        
        public string RecOrderCode { get; set; }        
        public double? Quantity { get; set; }        
        public string Quality { get; set; }        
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
        public int? LotCount { get; set; }
    }
}
