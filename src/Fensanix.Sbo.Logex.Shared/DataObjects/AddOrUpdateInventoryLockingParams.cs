/*
 * Carries the input of ITordeniaSalesOrderProvider.AddOrUpdateInventoryLocking, serialized with
 * Newtonsoft.Json and built on ParamsBase.
 */
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;


namespace Fensanix.Sbo.Logex.Shared.DataObjects
{
    [JsonObject]
    public class AddOrUpdateInventoryLockingParams : ParamsBase
    {
        /// <summary>
        /// Qty is a non-nullable double, so if the JSON omits it, it stays 0 and [Required] still
        /// passes.
        /// </summary>
        [Required]
        public double Qty { get; set; }

        /// <summary>
        /// Nullable keys such as LockInternalKey stay null when not supplied, unlike the int fields
        /// below, which default to 0.
        /// </summary>
        public int? LockInternalKey { get; set; }

        public int LockLevel { get; set; }

        public int SalesOrderDocEntry { get; set; }

        public int SalesInvoiceDocEntry { get; set; }
        
        [Required]
        public string CardCodeParameter { get; set; }
        
        [Required]
        public string ItemCode { get; set; }
        
        public int? Luid { get; set; }
        
        public string LocationCode { get; set; }
        
        public string QualityStatusCode { get; set; }
        
        public string TordeniaWhsCode { get; set; }

        public int? ItriKey { get; set; }

        public string BaseType { get; set; }
    }
}
