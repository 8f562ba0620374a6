/*
 * Filter for pick list line queries: DocEntry is Required and fixes the pick list, while every
 * other criterion is nullable or a string that can be left null.
 */
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;
using Fensanix.Sbo.Logex.Shared.Enums;

namespace Fensanix.Sbo.Logex.Shared.DataObjects
{
    [JsonObject]
    public class PickListLineFilter
    {
        /// <summary>
        /// A plain int, so an omitted DocEntry arrives as 0.
        /// </summary>
        [Required]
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
}
