/*
 * Request to change one pick list line, named by DocEntry, LineNum and Version, with the new
 * values in ChangePickListLineInfo.
 */
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace Fensanix.Sbo.Logex.Shared.DataObjects
{
    [JsonObject]
    public class SetPickListLineInfoParams : ParamsBase
    {
        [Required]
        public PickListLineIdentificationByLineNum DocEntryAndLineNum;

        [Required]
        public ChangePickListLineData ChangePickListLineInfo;
    }
}
