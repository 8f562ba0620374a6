/*
 * Identifies one pick list line by DocEntry and LineNum with a Version string;
 * PickByPickListLineParams, SetPickListLineInfoParams and SkipPickingByPickListLineParams use it.
 */
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace Fensanix.Sbo.Logex.Shared.DataObjects
{
    [JsonObject]
    public class PickListLineIdentificationByLineNum
    {
        [Required]
        public int DocEntry { get; set; }

        [Required]
        public int LineNum { get; set; }

        [Required]
        public string Version { get; set; }
    }
}
