/*
 * Request to close one pick list proposal by DocEntry, which Json.NET leaves at 0 if absent.
 */
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace Fensanix.Sbo.Logex.Shared.DataObjects
{
    [JsonObject]
    public class ClosePickListProposalParams : ParamsBase
    {
        [Required]
        public int DocEntry { get; set; }
    }
}
