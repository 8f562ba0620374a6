/*
 * Request to pick by item details instead of line number; both parts are public fields, which
 * Json.NET serializes like properties.
 */
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace Fensanix.Sbo.Logex.Shared.DataObjects
{
    [JsonObject]
    public class PickByItemCodeParams : ParamsBase
    {
        [Required]
        public PickListLineIdentificationByDetails DetailedLineIdentification;

        [Required]
        public PickingData PickingData;
    }
}
