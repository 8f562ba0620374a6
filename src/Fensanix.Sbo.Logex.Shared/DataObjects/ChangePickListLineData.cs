/*
 * Editable pick list line flag; a JSON body that omits SentToWAS leaves it false.
 */
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;
using Fensanix.Sbo.Logex.Shared.Enums;

namespace Fensanix.Sbo.Logex.Shared.DataObjects
{
    [JsonObject]
    public class ChangePickListLineData
    {
        [Required]
        public bool SentToWAS { get; set; }
    }
}
