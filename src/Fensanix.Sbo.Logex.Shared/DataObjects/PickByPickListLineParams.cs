/*
 * Request to pick against a pick list line given by DocEntry, LineNum and Version, with the picked
 * quantities in PickingData.
 */
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace Fensanix.Sbo.Logex.Shared.DataObjects
{
    [JsonObject]
    public class PickByPickListLineParams : ParamsBase
    {
        [Required]
        public PickListLineIdentificationByLineNum DocEntryAndLineNum;

        [Required]
        public PickingData PickingData;
    }
}
