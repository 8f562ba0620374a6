/*
 * Identifies a pick list line by its content instead of its line number: DocEntry and ItemCode are
 * Required, and the other stock details are optional and may be null. PickByItemCodeParams uses
 * it.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace Fensanix.Sbo.Logex.Shared.DataObjects
{
    [JsonObject]
    public class PickListLineIdentificationByDetails
    {
        [Required]
        public int DocEntry { get; set; }

        [Required]
        public string ItemCode { get; set; }

        public string StorLocCode { get; set; }

        public int? LogisticUnitID { get; set; }

        public string SSCC { get; set; }

        public int? ItemTransactionalInfoKey { get; set; }

        public string BatchNumber { get; set; }

        public DateTime? BestBeforeDate { get; set; }

        public string QualityStatusCode { get; set; }
    }
}
