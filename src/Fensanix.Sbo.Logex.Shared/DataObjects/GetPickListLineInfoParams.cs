/*
 * Paged query for the lines of one pick list, selected by PickListLineFilter, with Offset and
 * Limit inherited.
 */
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace Fensanix.Sbo.Logex.Shared.DataObjects
{
    [JsonObject]
    public class GetPickListLineInfoParams : PageableParamsBase
    {
        [Required]
        public PickListLineFilter PickListLineFilter { get; set; }
    }
}
