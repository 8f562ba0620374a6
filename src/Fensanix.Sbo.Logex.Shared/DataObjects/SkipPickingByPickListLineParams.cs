/*
 * Request to skip picking on one pick list line, named with its Version, with the reason given in
 * ReasonInfo.
 */
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace Fensanix.Sbo.Logex.Shared.DataObjects
{
    [JsonObject]
    public class SkipPickingByPickListLineParams : ParamsBase
    {
        [Required]
        public PickListLineIdentificationByLineNum DocEntryAndLineNum;

        [Required]
        public ReasonInfo ReasonInfo;
    }
}
