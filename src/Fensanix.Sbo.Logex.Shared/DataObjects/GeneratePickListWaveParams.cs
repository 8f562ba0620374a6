/*
 * Request to build a pick list wave from a required collection of proposal entry numbers.
 */
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace Fensanix.Sbo.Logex.Shared.DataObjects
{
    [JsonObject]
    public class GeneratePickListWaveParams : ParamsBase
    {
        [Required]
        public Collection<int> ListOfProposals { get; set; }
    }
}
