/*
 * Request to generate a pick list from the proposal whose entry number is PickListProposalEntry.
 */
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace Fensanix.Sbo.Logex.Shared.DataObjects
{
    [JsonObject]
    public class GeneratePickListParams : ParamsBase
    {
        [Required]
        public int PickListProposalEntry { get; set; }
    }
}
