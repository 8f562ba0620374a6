/*
 * Request to mark one pick list ready by DocEntry; an absent DocEntry arrives as 0.
 */
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace Fensanix.Sbo.Logex.Shared.DataObjects
{
    [JsonObject]
    public class MakePickListReadyParams : ParamsBase
    {
        [Required]
        public int DocEntry { get; set; }
    }
}
