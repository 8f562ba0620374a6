/*
 * Request to close one production order by DocEntry, which stays 0 if the JSON omits it.
 */
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace Fensanix.Sbo.Logex.Shared.DataObjects
{
    [JsonObject]
    public class CloseProductionOrderParams : ParamsBase
    {
        [Required]
        public int DocEntry { get; set; }
    }
}
