/*
 * One batch attribute value for an item, with optional keys, converter and flags;
 * BatchAttributeCode and AttributeValue are the Required strings.
 */
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace Fensanix.Sbo.Logex.Shared.DataObjects
{
    [JsonObject]
    public class ItemTransactionalBatchAttributeInfo
    {
        public string ItemCode { get; set; }

        [Required]
        public string BatchAttributeCode { get; set; }

        public string ValueConvertor { get; set; }

        [Required]
        public string AttributeValue { get; set; }

        public int? ItriKey { get; set; }

        public int? InternalKey { get; set; }

        /// <summary>
        /// A plain bool, so an omitted IsLinkedToBatch arrives as false.
        /// </summary>
        [Required]
        public bool IsLinkedToBatch { get; set; }

        public bool CheckForExisting { get; set; }
    }
}
