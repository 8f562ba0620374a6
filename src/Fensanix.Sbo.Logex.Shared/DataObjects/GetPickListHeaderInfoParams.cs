/*
 * Paged query for pick list headers, with Offset and Limit inherited and the selection given by
 * PickListFilter.
 */
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace Fensanix.Sbo.Logex.Shared.DataObjects
{
    [JsonObject]
    public class GetPickListHeaderInfoParams : PageableParamsBase
    {
        [Required]
        public PickListFilter PickListFilter { get; set; }
    }
}
